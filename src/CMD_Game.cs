using System.Runtime.InteropServices;

/// <summary>
/// Room (game server) protocol: the frame command codes and the room reply layouts the room view
/// and the dispatcher read; field order and sizes are the wire layout.
/// </summary>
public class CMD_Game
{
	public const ushort INVALID_TABLE = (ushort)CMD_GameScene.INVALID_TABLE;	//无效桌子
	public const ushort INVALID_CHAIR = (ushort)CMD_GameScene.INVALID_CHAIR;	//无效椅子

	//框架命令码
	public class net
	{
		public class module
		{
			public enum SOCKET_GF : ushort
			{
				MDM_GF_GAME = GlobalFrame.MDM_GF_GAME,			//游戏命令
				MDM_GF_FRAME = GlobalFrame.MDM_GF_FRAME,		//框架命令
				SUB_GF_INFO = GlobalFrame.SUB_GF_INFO,			//游戏信息
				SUB_GF_USER_READY = GlobalFrame.SUB_GF_USER_READY,	//用户准备
			}
		}
	}

	//登录成功
	public struct CMD_GR_LogonSuccess
	{
		public uint dwOnlineRewardFlag;			//在线奖励可领取标志(按位)
		public int lGetReliefGoldTimes;			//已领救济金次数
		public int lMaxGetReliefGoldTimes;		//救济金最多次数
	}

	//登录失败
	public struct CMD_GR_LogonError
	{
		public int lErrorCode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szErrorDescribe;
	}

	//用户状态
	public struct CMD_GR_UserStatus
	{
		public uint dwUserID;
		public ushort wTableID;
		public ushort wChairID;
		public byte cbUserStatus;
		public byte cbUserStatusEx;
	}

	//用户分数
	public struct CMD_GR_UserScore
	{
		public uint dwUserID;
		public int lLoveliness;
		public GlobalDef.tagUserScore UserScore;
	}

	//系统消息
	public struct CMD_GR_Message
	{
		public ushort wMessageType;
		public ushort wMessageLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
		public byte[] szContent;
	}

	//领取在线奖励结果
	public struct CMD_GR_GetOneLineReward
	{
		public uint dwSubFlag;					//领取的奖励(按位)
		public uint dwVIPplus;					//VIP加成倍数
	}
}
