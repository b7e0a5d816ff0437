using System.Runtime.InteropServices;

/// <summary>
/// Help server protocol: the version and news requests sent at login and their replies.
/// </summary>
public class CMD_Help
{
	public const ushort MDM_CS_UPDATE = 1;				//更新命令
	public const ushort SUB_CS_GET_UPDATE = 1;			//获取版本号
	public const ushort SUB_CS_GET_NEWS = 2;			//获取更新内容

	public struct CMD_CS_GetVersion
	{
		public ushort wKindID;
		public ushort wType;
	}

	public struct CMD_SC_VersionResult
	{
		public uint dwVersion;
	}

	public struct CMD_CS_GetNews
	{
		public ushort wKindID;
		public ushort wType;
		public uint dwOldVersion;
	}

	public struct CMD_SC_News
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
		public byte[] szNews;
	}
}
