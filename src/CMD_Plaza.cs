/*
 * Hall server messages for marshalling: the request sub-command numbers, the small enums used
 * inside messages, and one struct for each request or reply body, grouped by feature in the
 * regions below. A list travels as a count field beside an array whose ByValArray SizeConst fixes
 * how many slots are always present. Because of that, a message's size does not change with its
 * count. A few headers instead announce entries that follow them outside the struct. Structs with
 * no fields stand for empty bodies.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Hall (plaza) protocol: request sub-commands the client sends and the request and reply layouts
/// of the hall server. Reply sub-commands are in GlobalDef; struct field order and sizes are the
/// wire layout.
/// </summary>
public class CMD_Plaza
{
	/// <summary>
	/// If Define.KIND_ID is an int constant, it must lie in 0..65535 for this implicit conversion
	/// to ushort to compile.
	/// </summary>
	public const ushort GAME_KIND_ID = Define.KIND_ID;				//捕鱼游戏标识

	//保险柜
	public const ushort MDM_GP_BANK = (ushort)GlobalDef.enMainCmdBank.MDM_GP_BANK;
	/// <summary>
	/// Every sub code in this class, 401 through 421, is used once. Only 420 and 421 sit with the
	/// bank's main command.
	/// </summary>
	public const ushort SUB_GP_BANK_STORAGE = 420;				//存入保险柜
	public const ushort SUB_GP_BANK_GET = 421;					//取出保险柜

	//MDM_GP_USER 请求(回复在 GlobalDef)
	public const ushort SUB_GP_REQ_QIANDAO_CONFIG = 401;		//请求签到配置
	public const ushort SUB_GP_REQ_QIANDAO = 402;				//请求签到
	public const ushort SUB_GP_REQ_QIANDAOLX = 403;				//请求连续签到奖励
	public const ushort SUB_GP_PHONE_REQ_QIANDAOLJ = 404;		//请求累计签到奖励
	public const ushort SUB_GP_PHONE_YUEKA_LOGON_REWARD = 405;	//月卡登录奖励
	public const ushort SUB_GP_PHONE_REQ_VIP_CONFIG = 406;		//请求VIP配置
	public const ushort SUB_GP_PHONE_REQ_GUNLOCK_CONFIG = 407;	//请求解锁炮配置
	public const ushort SUB_GP_PHONE_REQ_QUICK_UNLOCK = 408;	//请求一键解锁
	public const ushort SUB_GP_PHONE_REQ_DIAMOND_GOLD_LIST = 409;//钻石兑换金币列表
	public const ushort SUB_GP_GET_SHARE_REWARD = 410;			//领取分享奖励

	public const ushort SUB_GP_VIP_REWARD = 411;				//领取VIP奖励
	public const ushort SUB_GP_PHONE_BANK_REFRESH = 412;		//刷新保险柜
	public const ushort SUB_GP_GET_FRESHER_QIRI_CONFIG = 413;	//起航礼包配置
	public const ushort SUB_GP_GET_FRESHER_QIRI = 414;			//领取起航礼包
	public const ushort SUB_GP_GET_FRESHER_GUIDE = 415;			//获取新手引导
	public const ushort SUB_GP_SET_FRESHER_GUIDE = 416;			//修改新手引导

	public const ushort SUB_GP_FESTIVAL_ACTIVITIES_CONFIG = 417;//活动配置(MDM_GP_SYSTEM)
	public const ushort SUB_GP_TOP_INFO = 418;					//排行榜(MDM_GF_TOP_INFO)
	public const ushort SUB_GP_SERVER_UPDATE_USER_GOLD = 419;	//更新玩家金币(MDM_GP_IPSERVER)

	//排行榜类型
	public enum enTopType
	{
		enTop_Gold,			//金币
		enTop_Exp,			//经验
		enTop_Warhead,		//弹头
		enTop_Pay,			//充值
		enTop_Diamond,		//钻石
		enTop_Max,
	}

	//邮件类型
	public enum enMailType
	{
		mt_common = 2,		//普通邮件(赠送金币)
		mt_torpedo = 3,		//赠送鱼雷
	}

	//道具状态
	public enum enPROP_STATUS
	{
		PROP_NORMAL,
		PROP_IN_USE,
	}

	//红包来源
	public enum RPGetWayType
	{
		RPGetWayType_Game = 1,	//游戏任务
		/// <summary>
		/// Ad takes GlobalDef.EnPacketsType.Free's numeric value. If that value were 1, both
		/// members would share it, and Enum.ToString on 1 could return either name.
		/// </summary>
		RPGetWayType_Ad = (int)GlobalDef.EnPacketsType.Free,	//广告(免费红包)
	}

	#region 登录
	//登录成功
	public struct CMD_GP_PhoneLogonSuccess
	{
		public uint dwUserID;					//用户 I D
		public uint dwGameID;					//游戏 I D
		public int iProtectType;				//防护等级
		public byte cbGender;					//用户性别
		public ushort wFaceID;					//头像索引
		public uint dwCustomFaceVer;			//头像版本
		public byte cbMember;					//会员等级
		public byte cbMasterOrder;				//管理等级
		public uint dwExperience;				//用户经验
		public int lGoldEgg;					//金蛋数
		/// <summary>
		/// lGameGold, lInsureGold and lFirstFillGold are 64-bit, while lGoldEgg, lMatchProve and
		/// lRedPackage are 32-bit despite the shared l prefix.
		/// </summary>
		public long lGameGold;					//游戏金币
		public long lInsureGold;				//银行金币
		public int lMatchProve;					//比赛准证
		public uint dwLoveliness;				//用户魅力
		public int lRedPackage;					//红包券
		public uint dwShared;					//每日分享标识
		public uint nDayFlag;					//每日签到标志
		public long lFirstFillGold;				//充值首元礼包
		public byte bGetVipMonthRewardFlag;		//领取月卡奖励标志
		public uint dwChannelId;				//渠道
	}

	//登录成功附加：签到(DTP 1400)
	public struct CMD_GP_PhoneLogonSuccessAddQianDao
	{
		public uint nDayLXSum;
		public uint nDayLXFlag;
		public uint nDayLJSum;
		public uint nDayLJFlag;
	}

	//登录成功附加：首次登录(DTP 1402)
	public struct CMD_GP_PhoneLogonSuccessAddFirstLogon
	{
		public uint nFirstLogon;
		public uint nRegisterDate;
		public uint nFresherQiRiFlag;
	}

	//登录成功附加：账号类型(DTP 1403)
	public struct CMD_GP_PhoneLogonSuccessAddAccountType
	{
		public byte cbAccountType;
		public byte cbHasQiRiLiBao;
	}

	//登录失败
	public struct CMD_GP_LogonError
	{
		public int lErrorCode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szErrorDescribe;
	}

	//在线人数
	public struct CMD_CS_ServerOnLineCount
	{
		public ushort wKindID;
		public ushort wServerID;
		public uint dwOnLineCount;
		public uint dwJoinMatchCount;
	}

	//系统消息
	public struct CMD_CS_AllServerMessage
	{
		public uint dwGameID;
		public ushort wType;
		public byte cbPop;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
		public byte[] szSystemMessage;
	}

	/// <summary>
	/// An empty struct is not zero-sized in .NET: sizeof and Marshal.SizeOf both report 1. Code
	/// that sizes a body from this type therefore handles one byte, and the same holds for every
	/// field-less struct below.
	/// </summary>
	public struct CMD_GP_EveryDayLogonReward
	{
	}
	#endregion

	#region 签到
	//签到配置
	public struct CMD_GP_PhoneGetQianDaoConfig
	{
		public int nCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public uint[] nDay;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public uint[] nSendGold;
	}

	//签到结果
	public struct CMD_GP_PhoneGetQianDao
	{
		public uint nDay;
		public uint nSendGold;
	}

	//连续签到配置
	public struct CMD_GP_PhoneGetQianDaoLXConfig
	{
		/// <summary>
		/// QianDaoItem always carries 10 slots. dwCount is a uint, while the daily config's nCount
		/// is an int.
		/// </summary>
		public uint dwCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GlobalDef.tagQianDaoItem[] QianDaoItem;
	}

	//累计签到配置
	public struct CMD_GP_PhoneGetQianDaoLJConfig
	{
		public uint dwCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GlobalDef.tagQianDaoItem[] QianDaoItem;
	}

	//连续签到结果
	public struct CMD_GP_PhoneGetQianDaoLX
	{
		public uint dwDay;
		public uint dwDayLJ;
		public uint dwLJReward;
		/// <summary>
		/// The 256-byte szReward buffer has the same size as the cumulative result's szReward
		/// below.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] szReward;
	}

	//累计签到结果
	public struct CMD_GP_PhoneGetQianDaoLJ
	{
		public uint dwDay;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] szReward;
	}

	//请求累计签到奖励
	public struct CMD_GP_PhoneReqQianDaoLJ
	{
		public uint dwUserID;
		public uint dwDay;
	}
	#endregion

	#region 解锁炮 VIP
	//解锁炮配置
	public struct CMD_GP_PhoneGetGunlockConfig
	{
		/// <summary>
		/// Always 30 tagLockInfo slots on the wire.
		/// </summary>
		public int nCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public GlobalDef.tagLockInfo[] LockInfo;
	}

	//请求一键解锁
	public struct CMD_GP_PhoneReqUnlock
	{
		public ushort wServerID;
	}

	//一键解锁结果
	public struct CMD_GP_PhoneGetReqUnlock
	{
		public int lLockLevel;
		public long lLockAward;
		public long lAfterGold;
		public long lAfterDiamond;
	}

	//VIP经验列表
	public struct CMD_GP_Vip2_Experience_List
	{
		/// <summary>
		/// Always 32 int slots, whatever nCount holds.
		/// </summary>
		public int nCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public int[] nExperience;
	}

	//领取VIP奖励
	public struct CMD_GP_GetVipReward
	{
		public uint dwVipLevel;
	}

	public struct CMD_GP_GetVipReward_Result
	{
		public uint dwVipLevel;
		public long lRewardGold;
		public long lRewardDiamond;
	}

	//月卡奖励配置
	public struct CMD_GP_VipMonthRewardConfig
	{
		/// <summary>
		/// The layout is a level, then wCount, then 8 tagPropItemInfo slots. The share reward
		/// config further down has the same ushort count and 8-item shape.
		/// </summary>
		public ushort wVipMonthLevel;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public GlobalDef.tagPropItemInfo[] PropItem;
	}

	//领取月卡奖励结果
	public struct CMD_GP_GetVipMonthRewardResult
	{
		public int lCode;
		/// <summary>
		/// szDescribe is always DESCRIBE_LEN bytes on the wire, whatever wLength holds.
		/// </summary>
		public ushort wLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szDescribe;
	}

	//捕鱼玩家参数
	public struct CMD_GP_Fish_Param_Result
	{
		public uint dwUserID;
		public int nGameLevel;					//游戏等级
		public int nExperience;					//当前经验
		public int nUpValue;					//升级经验
		public int nLockLevel;					//解锁等级
		public int nBulletValue;				//炮倍
		public int nVipOrder;					//VIP等级
		public int nVipMonth;					//月卡等级
		public int nVip2;
		public int nVip2Experience;
		public int nVipOneTimeRewardType;		//VIP一次性奖励领取标志
		/// <summary>
		/// Viptime is the only double in these layouts, 8 bytes at the end of the struct.
		/// </summary>
		public double Viptime;					//月卡到期时间
	}

	//捕鱼玩家参数增加(后跟DTP描述)
	public struct CMD_GP_Fish_Param_ResultAdd
	{
		/// <summary>
		/// Only the user id is in the struct. The DTP descriptors announced above come after it and
		/// are not fields.
		/// </summary>
		public uint dwUserID;
	}

	public struct CMD_GP_Fish_Param_ResultAdd_CannonLevel
	{
		public int nCannonLevel;
		public int nVipPlus;
		public int nCannonType;
	}

	//当日可赠送鱼雷数量
	public struct CMD_GP_Fish_Send_Yulei_Result
	{
		/// <summary>
		/// Five uint counts followed by a DESCRIBE_LEN-byte description buffer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public uint[] nCanSendYuLeiCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szDescribe;
	}

	//等级经验表
	public struct CMD_GP_FishGameLevelList
	{
		/// <summary>
		/// wLevel and iUpExp each hold exactly 25 entries and have no count field, so all 25 slots
		/// are sent every time.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public ushort[] wLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
		public int[] iUpExp;
	}

	public struct CMD_GP_Diamond_Gold_Exchange
	{
	}

	public struct CMD_GP_Diamond_Gold_Exchange_cs
	{
	}
	#endregion

	#region 活动 引导 分享
	//请求活动配置
	public struct CMD_GP_FestivalConfig
	{
		public ushort wFestivalActivitiesID;
	}

	public struct CMD_GP_FestivalConfigResult
	{
		public ushort wFestivalActivitiesID;
		public ushort wType;
		public byte cbStatus;
		public uint dwStartDate;
		public uint dwEndDate;
		public uint dwRewardEndDate;
		public uint dwDrawEndDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.NAME_LEN)]
		public byte[] szName;
	}

	//排行榜请求
	public struct CMD_GP_GetTopInfoList
	{
		/// <summary>
		/// wType is a ushort, so an enTopType value needs an explicit cast. The reply
		/// CMD_GP_TopInfoList starts with the same wType and wStartIndex, then wCount and 20
		/// tagTopInfo slots.
		/// </summary>
		public ushort wType;
		public ushort wStartIndex;
	}

	public struct tagTopInfo
	{
		public ushort wFaceID;
		public ushort wVipOrder;
		public int nGameLevel;
		/// <summary>
		/// nScore is 64-bit whatever the ranking type.
		/// </summary>
		public long nScore;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.NAME_LEN)]
		public byte[] szNickname;
	}

	public struct CMD_GP_TopInfoList
	{
		public ushort wType;
		public ushort wStartIndex;
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public tagTopInfo[] TopInfo;
	}

	//起航(新手签到)
	public struct CMD_GP_GetQiHang_Result
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] szReward;
	}

	//七日礼包配置：每天4个道具
	public struct CMD_GP_FresherQiRiLiBaoConfig
	{
		/// <summary>
		/// Seven days at 4 items each fill 28 entries, well under the 60 slots every message
		/// carries.
		/// </summary>
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
		public GlobalDef.tagPropItemInfo[] RewardList;
	}

	public struct CMD_GP_GetFresherQiRi
	{
		public uint dwUserID;
		public int nDay;
	}

	public struct CMD_GP_GetFresherQiRi_Result
	{
		public int nDay;
		public int nResult;
	}

	public struct CMD_GP_GetFresherGuide
	{
		public uint dwUserID;
	}

	public struct CMD_GP_GetFresherGuideResult
	{
		/// <summary>
		/// The modify request repeats these four values after dwUserID in the same order, and its
		/// result has no fields.
		/// </summary>
		public int nFishGuideNew;
		public int nFishGuide1;
		public int nFishGuide2;
		public int nFishGuide3;
	}

	public struct CMD_GP_ModifyFresherGuide
	{
		public uint dwUserID;
		public int nFishGuideNew;
		public int nFishGuide1;
		public int nFishGuide2;
		public int nFishGuide3;
	}

	public struct CMD_GP_ModifyFresherGuideResult
	{
	}

	//分享奖励
	public struct CMD_GP_GetShareReward
	{
		/// <summary>
		/// Both buffer lengths come from Define constants, so changing either constant changes this
		/// message's size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.MAX_WX_OPENID)]
		public byte[] szOpenID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.PHONE_MOBILE_MAXLENGTH)]
		public byte[] szMobileCode;
	}

	public struct CMD_GP_GetShareRewardResult
	{
		public int lCode;
	}

	public struct CMD_GP_ShareRewardConfig
	{
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public GlobalDef.tagPropItemInfo[] PropItem;
	}
	#endregion

	#region 保险柜
	public struct CMD_GP_BankStorage
	{
		public uint dwUserID;
		/// <summary>
		/// Storage and withdrawal amounts are 64-bit. Only the withdrawal carries a password,
		/// PASS_LEN bytes.
		/// </summary>
		public long iStorageValue;
	}

	public struct CMD_GP_BankGet
	{
		public uint dwUserID;
		public long iGetValue;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
		public byte[] szInsurePass;
	}

	public struct CMD_GP_BankStorageGetResul
	{
		public int lCode;						//0成功
		public long iScore;
		public long lDiamond;
		public long lMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szDescribe;
	}
	#endregion

	#region 道具
	public struct CMD_GP_PropInfo
	{
		public GlobalDef.tagPropInfo PropInfo;
	}

	public struct CMD_GP_UserPropInfo
	{
	}

	public struct CMD_GP_GetUserPropItem
	{
		public GlobalDef.tagUserPropItem UserPropItem;
	}

	public struct CMD_GP_PropError
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.DESCRIBE_LEN)]
		public byte[] szErrorDescribe;
	}

	//购买道具(后跟dwBuyTypeCount个tagPropBuySys)
	public struct CMD_GP_UserPropBuySys
	{
		/// <summary>
		/// Only the header is here. The dwBuyTypeCount tagPropBuySys entries are not fields, so
		/// this struct's marshalled size is the offset at which they follow.
		/// </summary>
		public uint dwUserID;
		public uint dwBuyTypeCount;
	}

	//购买道具结果(后跟dwBuyTypeCount个tagPropBuySysGet)
	public struct CMD_GP_UserPropBuySysGet
	{
		public uint dwBuyTypeCount;
		public long nDiamond;
	}

	public struct CMD_GP_UserPropBuySysByGold
	{
		public uint dwUserID;
		/// <summary>
		/// The by-gold purchase repeats the same two-field header, and its result has nGold where
		/// the other has nDiamond.
		/// </summary>
		public uint dwBuyTypeCount;
	}

	public struct CMD_GP_UserPropBuySysByGoldGet
	{
		public uint dwBuyTypeCount;
		public long nGold;
	}

	//赠送道具
	public struct CMD_GP_UserPropLargess
	{
		public uint dwUserID;
		public uint dwPropID;
		public uint dwPropStatus;
		public uint dwLargessPropCount;
		public uint dwToUserID;
		public uint dwToPropStatus;
		public ushort wKindID;
		public ushort wRoomID;
	}

	public struct CMD_GP_UserPropLargessGet
	{
		public uint dwUserID;
		public uint dwPropID;
		public uint dwPropCount;				//赠送后剩余
		public uint dwLargessPropCount;
		public uint dwToUserID;
		public uint dwToPropCount;				//对方现有
	}

	//卖还系统
	public struct CMD_GP_UserPropSaleSys
	{
		public uint dwUserID;
		public uint dwPropID;
		public uint dwPropStatus;
		public uint dwPropCount;
	}

	public struct CMD_GP_UserPropSaleSysGet
	{
		public uint dwPropID;
		public uint dwPropCount;				//剩余数量
		public uint dwSalePropCount;
		public long nSaleMoney;
		public long nScore;						//卖出后金币
	}

	public struct CMD_GP_UserPropUse
	{
	}

	public struct CMD_GP_UserPropUseGet
	{
	}

	public struct CMD_GP_UserPropCost
	{
	}

	public struct CMD_GP_UserPropCostGet
	{
	}

	public struct CMD_GP_UserPropAdd
	{
	}

	//奖励道具结果(后跟dwAddTypeCount个tagUserPropAddGet)
	public struct CMD_GP_UserPropAddGet
	{
		/// <summary>
		/// As with the purchase header, the dwAddTypeCount tagUserPropAddGet entries follow outside
		/// the struct.
		/// </summary>
		public uint dwAddTypeCount;
	}
	#endregion

	#region 好友
	public struct CMD_GP_FriendList
	{
		/// <summary>
		/// Always 50 tagFriendInfo slots on the wire; dwFriendCount is a uint.
		/// </summary>
		public uint dwFriendCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
		public GlobalDef.tagFriendInfo[] FriendInfo;
	}

	public struct CMD_GP_FriendAdd
	{
		public uint dwFriendID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
		public byte[] szProvingString;
	}

	public struct CMD_PS_FriendAddResult
	{
		public int lCode;
		public GlobalDef.tagProvingInfo ProvingInfo;
	}

	public struct CMD_GP_FriendDelete
	{
		public uint dwFriendID;
	}

	public struct CMD_GP_FriendLikes
	{
		public uint dwFriendID;
	}

	public struct CMD_GP_FriendMSG
	{
		public uint dwFriendID;
		/// <summary>
		/// The chat buffer stays 1024 bytes whatever wChatLength holds.
		/// </summary>
		public ushort wChatLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
		public byte[] szChatMessage;
	}

	public struct CMD_GP_FriendSearch
	{
		public uint dwGameID;
	}

	public struct CMD_GP_FriendSearchResult
	{
		public GlobalDef.tagFriendInfo FriendInfo;
	}

	public struct CMD_GP_RandFriendList
	{
		public ushort wCount;
		/// <summary>
		/// Always 10 tagFriendInfo slots here.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GlobalDef.tagFriendInfo[] FriendInfo;
	}

	public struct CMD_GP_FriendProvingList
	{
		public uint dwCount;
		/// <summary>
		/// Always 30 tagProvingInfo slots.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public GlobalDef.tagProvingInfo[] ProvingInfo;
	}

	//处理好友验证
	public struct CMD_GP_FriendProving
	{
		public uint dwFriendID;
		public ushort wType;					//2同意
		public ushort wAllFlag;
	}

	public struct CMD_PS_FriendProvingResult
	{
		public ushort wType;
		public GlobalDef.tagFriendInfo FriendInfo;
	}

	public struct CMD_GP_Friend_Proving_Ignore
	{
		public uint dwUserID;
	}

	//验证内容，每条33字节
	public struct CMD_GP_ProvingContentList
	{
		/// <summary>
		/// Ten entries of PASS_LEN bytes lie end to end. With the 33 bytes noted above, entry i
		/// starts at byte 33 × i, so entry 3 spans bytes 99..131 of the 330.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN * 10)]
		public byte[] szContent;
	}

	public struct CMD_GP_ErrorMSG
	{
		/// <summary>
		/// lLength is a signed 32-bit value next to a buffer fixed at 256 bytes.
		/// </summary>
		public int lLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] szDescribe;
	}
	#endregion

	#region 邮件
	public struct CMD_GP_UserMailList
	{
		public uint dwMailCount;
		/// <summary>
		/// Ten mail slots per message; dwMailCount is a uint.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GlobalDef.tagMailInfo[] MailInfo;
	}

	public struct CMD_GP_UserMailSend
	{
		public uint dwRecvUserID;
		public ushort wType;
		/// <summary>
		/// The send result repeats dwRecvUserID, wType, wItemCount and PropItem in this order,
		/// without title or content.
		/// </summary>
		public ushort wItemCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.MAIL_PROP_COUNT)]
		public GlobalDef.tagPropItemInfo[] PropItem;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.MAIL_TITLE_LEN)]
		public byte[] szMailTitle;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.MAIL_CONTANT_LEN)]
		public byte[] szMailContant;
	}

	public struct CMD_GP_SendUserMailSendResult
	{
		public uint dwRecvUserID;
		public ushort wType;
		public ushort wItemCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.MAIL_PROP_COUNT)]
		public GlobalDef.tagPropItemInfo[] PropItem;
	}

	public struct CMD_GP_UserMailRead
	{
		public uint dwID;
		public ushort wType;
	}

	public struct CMD_GP_UserMailReadResult
	{
		public uint dwID;
		/// <summary>
		/// Example: a value of 0x03 means the mail is both read and claimed.
		/// </summary>
		public ushort wReadGetFlag;				//0x01已读 0x02已领取
	}

	public struct CMD_GP_UserMailDeleteResult
	{
		/// <summary>
		/// The fixed capacity of this list, used both for the marshalled array size and for the
		/// padding in the setter.
		/// </summary>
		const int c_nMaxCount = 50;
		public ushort wItemCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = c_nMaxCount)]
		private CMD_GP_UserMailRead[] m_UserMailRead;
		// A shorter list (one mail) is padded to the fixed size the layout needs.
		public CMD_GP_UserMailRead[] UserMailRead
		{
			// The getter returns the stored array itself, so writes through it change this
			// struct's list.
			get { return m_UserMailRead; }
			set
			{
				m_UserMailRead = value;
				// An array shorter than 50 is replaced by a resized copy of 50 whose extra slots
				// are all zero; null and arrays of 50 or more are stored as given. Example: one
				// mail gives slot 0 that mail and slots 1..49 zero. After a resize the stored
				// array is new, so later edits to the caller's array don't reach it. wItemCount is
				// not set here.
				if (value != null && value.Length < c_nMaxCount)
					System.Array.Resize(ref m_UserMailRead, c_nMaxCount);
			}
		}
	}
	#endregion

	#region 红包
	public struct CMD_GP_RedPacketsList
	{
		/// <summary>
		/// Always 20 red packet slots.
		/// </summary>
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public GlobalDef.tagRedPacketsInfo[] RedPacketsInfo;
	}

	public struct CMD_GP_RedPacketsUnLock
	{
		public uint dwID;
	}

	public struct CMD_GP_RedPacketsUnLockResult
	{
		public uint dwID;
		/// <summary>
		/// Both times are 32-bit values. The diamond variant adds dwDiamond ahead of the same two
		/// times.
		/// </summary>
		public uint dwStartUnLockTime;
		public uint dwUnLockTime;
	}

	public struct CMD_GP_RedPacketsDiamondUnLockResult
	{
		public uint dwID;
		public uint dwDiamond;
		public uint dwStartUnLockTime;
		public uint dwUnLockTime;
	}

	public struct CMD_GP_RedPacketsOpen
	{
		public uint dwID;
	}

	public struct CMD_GP_RedPacketsOpenResult
	{
		public uint dwID;
		/// <summary>
		/// Up to 8 tagPropItemInfo, the same 8-slot shape as the VIP month and share reward
		/// configs.
		/// </summary>
		public ushort wCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public GlobalDef.tagPropItemInfo[] PropItem;
	}
	#endregion
}
