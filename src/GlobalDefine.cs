/*
 * Defines the hall protocol: its command and reply codes, the fixed-size records the network layer
 * reads and writes, a few lookup arrays, and holder classes for web configuration. Commands come
 * in main/sub pairs. The main code picks a service and the sub code an action within it. Several
 * services reuse the same sub numbers, 300 and up, so a sub code only has meaning together with
 * its main code. Many values alias numbers owned by GlobalFrame, CMD_GameScene, GlobalField and
 * GameScene, so those stay the single source. The two byte maps are built when the type
 * initializes, and the receive map is derived from the send map.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Hall protocol shared with the server: main/sub command codes, the en* reply codes that the
/// dispatchers switch on, and the binary records of users, rooms, props, mail, friends and red
/// packets. Struct field order and sizes are the wire layout; a number is defined once here.
/// </summary>
public class GlobalDef
{
    /// <summary>
    /// Both are copied from the frame and game-scene definitions, so the hall and those layers
    /// cannot disagree on the packet size or the no-table marker.
    /// </summary>
    public const int SOCKET_PACKET = GlobalFrame.SOCKET_PACKET;
    public const uint INVALID_TABLE = CMD_GameScene.INVALID_TABLE;

    /// <summary>
    /// These are buffer lengths in bytes, used as SizeConst on the byte arrays below. Changing one
    /// resizes every record that embeds it and moves every offset after it; for example, NAME_LEN
    /// makes each name field 32 bytes.
    /// </summary>
    public const int NAME_LEN = 32;         //名字长度
    public const int PASS_LEN = 33;         //验证串长度
    public const int CHAT_LEN = 128;        //聊天长度
    public const int DESCRIBE_LEN = 128;    //描述块长度
    /// <summary>
    /// The title (21) and content (256) lengths together size tagMailInfo's 277-byte text block,
    /// and MAIL_PROP_COUNT fixes that record's attachment slots at four.
    /// </summary>
    public const int MAIL_TITLE_LEN = 21;   //邮件标题
    public const int MAIL_CONTANT_LEN = 256;//邮件内容
    public const int MAIL_PROP_COUNT = 4;   //邮件附件数

    #region 大厅主命令
    /// <summary>
    /// MDM_GP_BANK (6) and MDM_GP_FRIEND (11) are one-member enums further down, and MDM_GP_MAIL
    /// (12) sits inside enSubCmdFish, so main codes are read from those places as well as from
    /// here.
    /// </summary>
    public const ushort MDM_GP_SYSTEM = 3;          //系统命令
    public const ushort MDM_GP_USER = 4;            //用户服务
    public const ushort MDM_GP_PROTECT = 5;         //密保
    /// <summary>
    /// This resolves to 7, the same value as enSubCmdFish.MDM_GP_PROP, so prop requests and prop
    /// replies share one main command number.
    /// </summary>
    public const ushort MDM_GP_PROP_SERVICE = (ushort)enSubCmdFish.MDM_GP_PROP;  //道具服务
    public const ushort MDM_GF_TOP_INFO = 8;        //排行榜
    public const ushort MDM_GP_IPSERVER = 9;        //金币刷新
    public const ushort MDM_GP_RED_PACKETS = 13;    //红包
    #endregion

    #region 大厅子命令
    //登录主命令下的回复
    public const ushort SUB_GP_FISH_PARAM_RESULT = 320;         //捕鱼玩家参数结果
    public const ushort SUB_GP_FISH_PARAM_ADD_RESULT = 321;     //捕鱼玩家参数增加结果
    public const ushort SUB_GP_VIP_MONTH_REWARD_CONFIG = 322;   //月卡奖励配置
    public const ushort SUB_GP_VIP_MONTH_REWARD_GET = 323;      //月卡奖励领取
    public const ushort SUB_GP_SHARE_REWARD_CONFIG = 324;       //分享奖励配置
    public const ushort SUB_GP_SHARE_REWARD_GET = 325;          //分享奖励领取
    /// <summary>
    /// The request for fish parameters and its result share sub code 320 because this is an alias,
    /// not a separate number.
    /// </summary>
    public const ushort SUB_GP_GET_USER_FISH_PARAM = SUB_GP_FISH_PARAM_RESULT;  //请求捕鱼玩家参数(用户服务)
    /// <summary>
    /// Taking the value from GlobalField keeps the cannon-level tag number defined in one place.
    /// </summary>
    public const ushort DTP_GF_FISH_PARAM_CANNONLEVEL = GlobalField.DTP_FISH_PARAM_ADD_CANNONLEVEL;

    //道具服务请求
    public const ushort SUB_GP_PROP_INFO = (ushort)enSubCmdFish.SUB_GP_PROP_INFO_START;        //请求道具配置
    public const ushort SUB_GP_PROP_QUERY = (ushort)enSubCmdFish.SUB_GP_USER_PROP_INFO;        //请求玩家道具
    public const ushort SUB_GP_USER_PROP_LARGESS = (ushort)enSubCmdFish.SUB_GP_USER_PROP_LARGESS;
    public const ushort SUB_GP_USER_PROP_SALE_SYS = (ushort)enSubCmdFish.SUB_GP_USER_PROP_SALE_SYS;
    public const ushort SUB_GP_USER_PROP_USE = (ushort)enSubCmdFish.SUB_GP_USER_PROP_USE;
    public const ushort SUB_GP_USER_PROP_USE_COST = (ushort)enSubCmdFish.SUB_GP_USER_PROP_COST;
    public const ushort SUB_GP_USER_PROP_BUY_SYS = (ushort)enSubCmdFish.SUB_GP_USER_PROP_BUY_SYS;
    public const ushort SUB_GP_USER_PROP_BUY_SYS_BY_GOLD = (ushort)enSubCmdFish.SUB_GP_USER_PROP_BUY_SYS_BY_GOLD;
    public const ushort SUB_GP_USER_PROP_ADD = (ushort)enSubCmdFish.SUB_GP_USER_PROP_ADD;

    //好友(请求与回复同号)
    public const ushort SUB_GP_FRIEND_LIST = 300;
    public const ushort SUB_GP_FRIEND_ADD = 301;
    public const ushort SUB_GP_FRIEND_DELETE = 302;
    public const ushort SUB_GP_FRIEND_LIKES = 303;
    public const ushort SUB_GP_FRIEND_MSG = 304;
    public const ushort SUB_GP_FRIEND_SEARCH_RESULT = 305;
    public const ushort SUB_GP_FRIEND_RAND = 306;
    public const ushort SUB_GP_FRIEND_PROVING_LIST = 307;
    public const ushort SUB_GP_FRIEND_PROVING = 308;
    public const ushort SUB_GP_PROVING_CONTENT = 309;
    public const ushort SUB_GP_FRIEND_PROVING_IGNORE = 310;
    public const ushort SUB_GP_ERROR_MSG = 311;

    //邮件(请求与回复同号)
    public const ushort SUB_GP_USER_MAIL_LIST = 300;
    public const ushort SUB_GP_USER_MAIL_SEND_RESULT = 301;
    public const ushort SUB_GP_USER_MAIL_READ_RESULT = 302;
    public const ushort SUB_GP_USER_MAIL_GET_PROP_RESULT = 303;
    public const ushort SUB_GP_USER_MAIL_DELETE_RESULT = 304;
    public const ushort SUB_GP_USER_MAIL_DELETE_ALL_RESULT = 305;
    public const ushort SUB_GP_USER_MAIL_RECEIVE_RESULT = 306;
    public const ushort SUB_GP_USER_MAIL_ERROR_MSG_RESULT = 307;

    //红包(请求与回复同号)
    public const ushort SUB_GP_RP_RED_PACKETS_LIST = 300;
    public const ushort SUB_GP_RP_RED_PACKETS_UNLOCK = 301;
    public const ushort SUB_GP_RP_RED_PACKETS_OPEN_RESULT = 302;
    public const ushort SUB_GP_RP_RED_PACKETS_GET = 303;
    public const ushort SUB_GP_RP_RED_PACKETS_DIAMOND_UNLOCK = 304;
    public const ushort SUB_GP_RP_RED_PACKETS_SHOW_LEVEL_CONFIG = 305;
    #endregion

    #region 回复码
    /// <summary>
    /// Reply codes are grouped into small enums by the service they answer. Values repeat across
    /// these enums (100 appears in seven of them), so a received value must be matched against the
    /// enum of the main command it came with.
    /// </summary>
    public enum enMainCmdRet
    {
        SUB_GP_PHONE_LOGON_SUCCESS = 100,                   //手机登录成功
        SUB_GP_PHONE_LOGON_ERROR = 101,                     //手机登录失败
        SUB_GP_PHONE_LOGON_FINISH = 102,                    //手机登录完成
    }
    /// <summary>
    /// This enum mixes 103, a logon error, with the 300..313 sign-in, VIP, gun-unlock and exchange
    /// replies. The numbers 300..311 are also the friend sub codes above.
    /// </summary>
    public enum enSubCmdRet
    {
        SUB_GP_PHONE_LOGON_TOKEN_ERR = 103,                 //登录令牌错误
        SUB_GP_PHONE_LOGON_GET_QIANDAO_CONFIG_RESULT = 300, //签到配置
        SUB_GP_PHONE_LOGON_GET_QIANDAO_RESULT = 301,        //签到结果
        SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_CONFIG_RESULT = 302,//连续签到配置
        SUB_GP_PHONE_LOGON_GET_QIANDAO_LJ_CONFIG_RESULT = 303,//累计签到配置
        SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_RESULT = 304,     //连续签到奖励结果
        SUB_GP_PHONE_GET_QIANDAO_LJ_RESULT = 305,           //累计签到奖励结果
        SUB_GP_PHONE_LOGON_VIP_START_CONFIG = 306,          //VIP配置开始
        SUB_GP_PHONE_LOGON_VIP_1_CONFIG = 307,              //VIP配置项
        SUB_GP_PHONE_LOGON_GUNLOCK_CONFIG = 308,            //解锁炮配置
        SUB_GP_LOAD_VIP2_EXPERIENCE_LIST = 309,             //VIP经验列表
        SUB_GP_PHONE_LOGON_QUICK_UNLOCK = 310,              //快速解锁
        SUB_GP_PHONE_GET_DIAMOND_GOLD_EXCHANGE_LIST = 311,  //钻石兑换金币列表
        SUB_GP_PHONE_GET_DIAMOND_GOLD_EXCHANGE = 312,       //钻石兑换金币
        SUB_GP_FISH_SEND_YULEI_RESULT = 313,                //赠送鱼雷结果
    }
    public enum enMainCmdListRet
    {
        SUB_GP_LIST_TYPE = 100,                             //类型列表
        SUB_GP_LIST_KIND = 101,                             //种类列表
        SUB_GP_LIST_NODE = 102,                             //节点列表
        SUB_GP_LIST_SERVER = 103,                           //房间列表
        SUB_GP_LIST_FINISH = 104,                           //列表发送完成
        SUB_GP_LIST_CONFIG_COLUMN = 105,                    //列表配置
        SUB_GP_LIST_CONFIG_SERVER = 106,                    //房间配置
        SUB_GP_LOAD_PRIVATE_NUMBER_RESULT = 107,            //私人号码
        SUB_GP_LIST_UPDATE_ONLINE = 108,                    //更新在线人数
        SUB_GP_LIST_UPDATE_KINDVER = 109,                   //更新种类版本
    }
    public enum enMainCmdSystemRet
    {
        SUB_GP_VERSION = 100,                               //版本信息
        SUB_GP_CUSTOM_FACE_DELETE = 101,                    //删除头像
        SUB_GP_SYSTEM_MESSAGE = 102,                        //系统消息
    }
    /// <summary>
    /// User-service replies run from 200 to 218 and continue at 219 in enSubCmdRet1.
    /// </summary>
    public enum enMainCmdUserRet
    {
        SUB_GP_USER_FACE_INFO = 200,                        //头像信息
        SUB_GP_USER_INDIVIDUAL = 201,                       //个人资料
        SUB_GP_USER_INDIVIDUAL_RESULT = 202,                //修改资料结果
        SUB_GP_USER_MEMBER_CHECK_RESULT = 203,              //会员检查结果
        SUB_GR_USER_RETURN_INFO_RESULT = 204,               //用户信息返回
        SUB_GP_USER_RANKING_LIST_CHANGE_RESULT = 205,       //排行榜变更
        SUB_GP_USER_DAY_SIGN_RESULT = 206,                  //每日签到结果
        SUB_GP_USER_SCORE_SEAL_RESULT = 207,                //分数封存结果
        SUB_GP_USER_EVERY_DAY_LOGON_REWARD_RESULT = 208,    //每日登录奖励结果
        SUB_GP_USER_CONFIG_VIP_RESULT = 209,                //VIP配置
        SUB_GP_FESTIVAL_CONFIG_RESULT = 210,                //节日配置
        SUB_GP_TOP_GET_RESULT = 211,                        //排行榜
        SUB_GP_GET_VIP_REWARD_RESULT = 212,                 //VIP奖励领取结果
        SUB_GP_LOAD_FISH_GAME_LEVEL_RESULT = 213,           //捕鱼等级配置
        SUB_GP_GET_QIHANG_RESULT = 214,                     //启航奖励结果
        SUB_GP_GET_QIRI_CONFIG_RESULT = 215,                //七日礼包配置
        SUB_GP_GET_QIRI_REWARD_RESULT = 216,                //七日礼包领取结果
        SUB_GP_GET_FRESHER_GUIDE_RESULT = 217,              //新手引导进度
        SUB_GP_MODIFY_FRESHER_GUIDE_RESULT = 218,           //修改新手引导结果
    }
    public enum enSubCmdRet1 { SUB_GP_USER_CHECKIN = 219 }  //用户签到
    public enum enProtectCmdRet { SUB_GP_PROTECT_ACCOUNTS_ERROR = 100 }//密保帐号错误
    public enum enProtectCmdResult
    {
        SUB_GP_PROTECT_QUESTIONISTS_RESULT = 101,           //密保问题
        SUB_GP_PROTECT_CANCEL_RESULT = 102,                 //取消密保结果
        SUB_GP_PROTECT_ANSWER_SINGLE_RESULT = 103,          //密保答案结果
    }
    /// <summary>
    /// MDM_GP_BANK and MDM_GP_FRIEND are main codes held in enums, so they must be cast to ushort
    /// before being compared with wMainCmdID.
    /// </summary>
    public enum enMainCmdBank { MDM_GP_BANK = 6 }           //银行命令
    public enum enBankCmdRet
    {
        SUB_GP_USER_INSURE_SUCCESS = 100,                   //银行操作成功
        SUB_GP_USER_INSURE_FAILURE = 101,                   //银行操作失败
    }
    public enum enMainCmdFriend { MDM_GP_FRIEND = 11 }      //好友命令
    /// <summary>
    /// Prop replies under MDM_GP_PROP; the prop requests under MDM_GP_PROP_SERVICE use the same numbers.
    /// </summary>
    public enum enSubCmdFish
    {
        /// <summary>
        /// Two main codes, 7 and 12, sit in this enum beside the sub codes 100..114. Whether a
        /// member is a main or a sub code depends on which CMD_Command field it is compared with.
        /// </summary>
        MDM_GP_PROP = 7,                                    //道具命令
        MDM_GP_MAIL = 12,                                   //邮件命令
        SUB_GP_PROP_INFO_START = 100,                       //道具配置开始
        SUB_GP_PROP_TYPE_INFO = 101,                        //道具类型
        SUB_GP_PROP_ITEM_INFO = 102,                        //道具配置项
        SUB_GP_PROP_INFO_END = 103,                         //道具配置结束
        SUB_GP_USER_PROP_INFO = 104,                        //玩家道具开始
        SUB_GP_GET_USER_PROP_ITEM = 105,                    //玩家道具项
        SUB_GP_GET_USER_PROP_END = 106,                     //玩家道具结束
        SUB_GP_USER_PROP_LARGESS = 107,                     //赠送道具
        SUB_GP_USER_PROP_SALE_SYS = 108,                    //卖出道具
        SUB_GP_USER_PROP_USE = 109,                         //使用道具
        SUB_GP_USER_PROP_COST = 110,                        //消耗道具
        SUB_GP_USER_PROP_BUY_SYS = 111,                     //钻石购买道具
        SUB_GP_USER_PROP_BUY_SYS_BY_GOLD = 112,             //金币购买道具
        SUB_GP_USER_PROP_ADD = 113,                         //增加道具
        SUB_GP_PROP_ERROR = 114,                            //道具错误
    }
    public enum enMessageRet { SUB_GR_MESSAGE = 100 }       //系统消息
    /// <summary>
    /// Each member is its own bit (0x0100..0x1000), so one message type can carry several at once.
    /// For example, Close | ForceOut is 0x0A00, and (type &amp; MessageType_ForceOut) != 0 tests
    /// for one of them.
    /// </summary>
    [Flags]
    public enum enMessageType
    {
        MessageType_ClientClose = 0x0100,                   //关闭客户端
        MessageType_Close = 0x0200,                         //关闭房间
        MessageType_AffiliationClientClose = 0x0400,        //关闭附属客户端
        MessageType_ForceOut = 0x0800,                      //强制离开
        MessageType_HallClientClose = 0x1000,               //关闭大厅客户端
    }
    /// <summary>
    /// The members alias GlobalField tag numbers, so this enum follows GlobalField instead of
    /// fixing values of its own.
    /// </summary>
    public enum enTagDesc1400
    {
        DTP_QIANDAO_1400 = GlobalField.DTP_DAY_LJ_FLAG,     //连续登陆奖励标记
        DTP_FIRSTLOGON_1402 = GlobalField.DTP_FRESHER,      //新手礼包
        DTP_ACCOUNTTYPE_1403 = GlobalField.DTP_ACCOUNTTYPE, //账号类型
    }
    /// <summary>
    /// Only the empty and free states are named here; PACKET_NDESC_4 adds US_PLAYING (5) as a byte
    /// constant.
    /// </summary>
    public enum enUserStatus
    {
        US_NULL = 0,                                        //没有状态
        US_FREE = 1,                                        //站立状态
    }
    #endregion

    #region 其他枚举
    /// <summary>
    /// UI scene ids of the message dispatchers; the numbers are GameScene's.
    /// </summary>
    public static class enCurUIScene
    {
        /// <summary>
        /// These are int constants in a static class, so they compare with GameScene's int scene
        /// ids without a cast.
        /// </summary>
        public const int UIStartScene = GameScene.c_iSceneLoginID;
        public const int UIHall = GameScene.c_iSceneHallID;
        public const int UIRoom = GameScene.c_iSceneGameID;
    }
    /// <summary>
    /// These are the ids of the two currencies, 0 and 1, and are separate from the prop type ids in
    /// EmPropTypeID.
    /// </summary>
    public enum enPropId
    {
        yu_bi = 0,                                          //鱼币
        yun_zuan = 1,                                       //云钻
    }
    public enum EmPropTypeID
    {
        /// <summary>
        /// The first four prop types take their numbers from CMD_GameScene.EmItemType, so room
        /// items and hall props share those ids; the rest are fixed here.
        /// </summary>
        PROP_MISSILE_GUANGQU = (int)CMD_GameScene.EmItemType.FOCUS,//聚焦
        PROP_MISSILE_BINGDONG = (int)CMD_GameScene.EmItemType.FREEZE,//冰冻
        PROP_MISSILE_MAOBEN = (int)CMD_GameScene.EmItemType.LUCKY,//幸运
        PROP_MISSILE_TIEMA = (int)CMD_GameScene.EmItemType.ENERGY,//能量
        PROP_MISSILE_FANGYU = 7,                            //防御
        PROP_MISSILE_XIAOER = 8,                            //小二
        PROP_MISSILE_YINGGUANG = 9,                         //荧光
        PROP_MISSILE_ZHADAN = 10,                           //炸弹
        PROP_MISSILE_TIANLEI = 11,                          //天雷
        PROP_MISSILE_DENGLONG = 12,                         //灯笼
        PROP_MISSILE_JINSHA = 13,                           //金沙
        PROP_MISSILE_YUMANGZHONG = 15,                      //鱼芒种
    }
    public enum EmPropOrder
    {
        /// <summary>
        /// These also alias EmItemType members, so each order value equals the room's id for that
        /// item.
        /// </summary>
        HengZhangDaPao = (int)CMD_GameScene.EmItemType.FOCUS,//聚焦
        RedPacket = (int)CMD_GameScene.EmItemType.HONG_BAO, //红包
        QianNengSaoDang = (int)CMD_GameScene.EmItemType.JIANG_QUAN,//奖券
    }
    public enum PROPSTATUS { }
    public enum EnPacketsType { Free = 0 }                  //免费
    public enum EnWebReturnValue { WebResultSuccess = 10000 }//网页请求成功
    public enum EPUBLIC_OR_IAP { E_IAP = 2 }                //苹果内购
    public enum lBaoLevel { B5 = 1 }                        //高级场
    public enum enFestivalType
    {
        enFtv_SpringDay = 1,                                //春节
        enFtv_YuanXiao = 2,                                 //元宵
    }
    public enum enFestivalStatus { enFtvStatus_Enable = 1 } //开启
    public enum enFestivalCfgType { enFtvCfgType_RedBao = 1 }//红包
    #endregion

    /// <summary>
    /// Online-reward task i is bit i of the request mask (17 tasks, 0x1FFFF asks for all).
    /// </summary>
    public static readonly uint[] g_dwOnlineRewardType = {
        1u << 0, 1u << 1, 1u << 2, 1u << 3, 1u << 4, 1u << 5, 1u << 6, 1u << 7, 1u << 8,
        1u << 9, 1u << 10, 1u << 11, 1u << 12, 1u << 13, 1u << 14, 1u << 15, 1u << 16 };
    /// <summary>
    /// One-time VIP gift flag of each VIP level (index = level, level 0 has none).
    /// </summary>
    public static readonly int[] g_dwVipOneTimeReward = {
        0, 1 << 0, 1 << 1, 1 << 2, 1 << 3, 1 << 4, 1 << 5, 1 << 6, 1 << 7, 1 << 8, 1 << 9 };

    /// <summary>
    /// Byte substitution of the packet cipher: g_RecvByteMap[g_SendByteMap[i]] == i.
    /// </summary>
    public static readonly byte[] g_SendByteMap = MakeSendByteMap();
    /// <summary>
    /// Static initializers run in textual order, so g_SendByteMap is already built when this line
    /// runs. Declaring this field first would pass MakeRecvByteMap a null array and make type
    /// initialization throw.
    /// </summary>
    public static readonly byte[] g_RecvByteMap = MakeRecvByteMap(g_SendByteMap);
    static byte[] MakeSendByteMap()
    {
        // The (byte) cast keeps only the low 8 bits of i * 167 + 73. The int product never
        // overflows for i below 256, so no checked arithmetic is needed.
        byte[] map = new byte[256];
        for (int i = 0; i < 256; i++) map[i] = (byte)(i * 167 + 73);  //167 is odd, so this is a bijection
        return map;
    }
    static byte[] MakeRecvByteMap(byte[] send)
    {
        // This inverts the send table: slot send[i] receives i, so g_RecvByteMap[g_SendByteMap[b]]
        // == b for every b. All 256 slots are filled only because the send table produces each
        // byte exactly once; a repeated value would overwrite a slot and leave another at 0.
        byte[] map = new byte[256];
        for (int i = 0; i < 256; i++) map[send[i]] = (byte)i;
        return map;
    }

    #region 数据包
    //网络命令(引用类型：读包失败时为 null)
    [StructLayout(LayoutKind.Sequential)]
    public class CMD_Command
    {
        /// <summary>
        /// With sequential layout the main code precedes the sub code, giving 4 bytes in all.
        /// </summary>
        public ushort wMainCmdID;   //主命令码
        public ushort wSubCmdID;    //子命令码
    };

    //游戏聊天
    public struct CMD_GF_UserChat
    {
        public ushort wChatLength;  //信息长度
        /// <summary>
        /// A ByValArray field is marshaled as exactly SizeConst inline elements, 128 bytes here.
        /// When writing a record, Marshal rejects a managed array whose length differs from
        /// SizeConst, so each such array must be allocated at that size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = CHAT_LEN)]
        public byte[] szChatMessage;    //聊天信息
    };

    //游戏类型
    public struct TagGameType
    {
        public ushort wTypeID;      //类型号码
    };

    //游戏种类
    public struct TagGameKind
    {
        public ushort wKindID;      //名称号码
        public uint dwMaxVersion;   //最新版本
    };

    //游戏房间
    public struct TagGameServer
    {
        /// <summary>
        /// The fields are in wire order: six ushorts, three address words, three uint counters, the
        /// score limits and cannon multipliers, and the 32-byte name last.
        /// </summary>
        public ushort wSortID;          //排序号码
        public ushort wKindID;          //名称号码
        public ushort wServerID;        //房间号码
        public ushort wServerPort;      //房间端口
        public ushort wServerType;      //房间类型
        public ushort wMaxConnect;      //最大连接
        /// <summary>
        /// Three uints take 12 bytes, one address per index.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public uint[] dwServerAddr;     //房间地址(按运营商 0/1/2)
        public uint dwOnLineCount;      //在线人数
        public uint dwMatchJoinCount;   //报名人数
        public uint dwAttributeEx;      //扩展属性
        public long lLessScore;         //最低金币
        public long lMaxScore;          //最高金币
        public int lMatchDraw;          //最低炮倍
        public int lMatchDraw2;         //高级场炮倍上限
        public long lMatchDraw3;        //高级场金币上限
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szServerName;     //房间名称
    };

    //游戏辅助设置
    public struct TagGameServiceOptionEx
    {
    };

    //用户积分
    public struct tagUserScore
    {
        /// <summary>
        /// This record is embedded whole at the end of TagUserInfoHead. A change here leaves that
        /// record's earlier offsets alone but changes its total size.
        /// </summary>
        public long lScore;             //用户分数
        public long lGameGold;          //游戏金币
        public long lInsureScore;       //银行金币
        public int lWinCount;           //胜利盘数
        public int lLostCount;          //失败盘数
        public int lDrawCount;          //和局盘数
        public int lFleeCount;          //断线数目
        public int lExperience;         //用户经验
        public int lGoldEgg;            //金蛋数
        public int lMatchProve;         //比赛准证
        public uint dwLevelScore;       //等级积分
        public ushort wSortID;          //排序
        /// <summary>
        /// TagUserData holds the same kind of count as lDiamond, placed right after lInsureScore
        /// instead of at the end.
        /// </summary>
        public long nDiamond;           //钻石
    };

    //用户状态
    public struct tagUserStatus
    {
        /// <summary>
        /// These five fields have the same names and types as the table, chair, team and status
        /// fields of TagUserData.
        /// </summary>
        public ushort wTableID;         //桌子号码
        public ushort wChairID;         //椅子位置
        public ushort wTeamID;          //队伍
        public byte cbUserStatus;       //用户状态
        public byte cbUserStatusEx;     //扩展状态
    };

    //用户进入房间的头部
    public struct TagUserInfoHead
    {
        /// <summary>
        /// This header describes a user entering a room: ids and rank bytes, then fish-game levels
        /// and VIP state, then the nested score record. Unlike TagUserData, it carries no name
        /// strings.
        /// </summary>
        public uint dwUserID;           //用户 I D
        public uint dwGameID;           //游戏 I D
        public uint dwGroupID;          //社团 I D
        public uint dwUserRight;        //用户等级
        public uint dwCustomFaceVer;    //头像版本
        public ushort wFaceID;          //头像索引
        public ushort wTableID;         //桌子号码
        public ushort wChairID;         //椅子位置
        public byte cbGender;           //用户性别
        public byte cbMemberOrder;      //会员等级
        public byte cbMasterOrder;      //管理等级
        public byte cbUserStatus;       //用户状态
        public int nMissionID;          //任务
        public int lGameLevel;          //游戏等级
        public int lGunLockLevel;       //解锁炮等级
        public int lVipMonth;           //月卡等级
        public int lVipOrder;           //VIP等级
        public double dVipEndTime;      //VIP到期时间
        public int lLevelUpValue;       //升级值
        public int lGetReliefGoldTimes; //已领救济金次数
        public int lMaxGetReliefGoldTimes;  //救济金次数上限
        public int nVip2;               //VIP2等级
        public int nVip2Experience;     //VIP2经验
        public tagUserScore UserScoreInfo;  //积分信息
    };

    //用户信息
    public struct TagUserData
    {
        /// <summary>
        /// This is the flat record of a room user that IUserItem returns and accepts. It repeats
        /// the score fields inline instead of nesting tagUserScore, adds lLoveliness, and ends with
        /// three 32-byte strings, 96 bytes of text in all.
        /// </summary>
        public uint dwUserID;           //用户 I D
        public uint dwGameID;           //游戏 I D
        public uint dwGroupID;          //社团 I D
        public uint dwUserRight;        //用户等级
        public uint dwCustomFaceVer;    //头像版本
        public uint dwLevelScore;       //等级积分
        public ushort wFaceID;          //头像索引
        public ushort wTableID;         //桌子号码
        public ushort wChairID;         //椅子位置
        public ushort wTeamID;          //队伍
        public ushort wSortID;          //排序
        public byte cbGender;           //用户性别
        public byte cbMemberOrder;      //会员等级
        public byte cbMasterOrder;      //管理等级
        public byte cbUserStatus;       //用户状态
        public byte cbUserStatusEx;     //扩展状态
        public long lScore;             //用户分数
        public long lGameGold;          //游戏金币
        public long lInsureScore;       //银行金币
        public long lDiamond;           //钻石
        public int lWinCount;           //胜利盘数
        public int lLostCount;          //失败盘数
        public int lDrawCount;          //和局盘数
        public int lFleeCount;          //断线数目
        public int lExperience;         //用户经验
        public int lLoveliness;         //用户魅力
        public int lGoldEgg;            //金蛋数
        public int lMatchProve;         //比赛准证
        public int nMissionID;          //任务
        public int lGameLevel;          //游戏等级
        public int lGunLockLevel;       //解锁炮等级
        public int nVipMonth;           //月卡等级
        public int nVipOrder;           //VIP等级
        public double dVipEndTime;      //VIP到期时间
        public int lLevelUpValue;       //升级值
        public int lGetReliefGoldTimes; //已领救济金次数
        public int lMaxGetReliefGoldTimes;  //救济金次数上限
        public int nVip2;               //VIP2等级
        public int nVip2Experience;     //VIP2经验
        /// <summary>
        /// The text fields are fixed byte buffers, not strings, so text has to be encoded into, and
        /// decoded out of, exactly 32 bytes by whoever fills or reads them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szNickName;       //用户昵称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szUnderWrite;     //个性签名
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szGroupName;      //社团名字
    };

    //在线奖励配置
    public struct tagOnlineRewardInfo
    {
        public uint dwPropID;           //道具
        public uint dwCount;            //数量
    };

    //解锁炮配置
    public struct tagLockInfo
    {
        public int lLockLevel;          //解锁等级
        public int lLockCost;           //解锁消耗(钻石)
        public int lLockAward;          //解锁奖励(金币)
        public int lGunValue;           //炮倍
    };

    //VIP描述
    public struct tagVIPDescribeInfo
    {
        /// <summary>
        /// This is one VIP level's entry: five uint amounts and counts, followed by two blocks of
        /// fixed 128-byte descriptions.
        /// </summary>
        public uint nVipLevel;              //VIP等级
        public uint nVipPlus;               //加速器
        public uint nReliefGold;            //救济金
        public uint nAwardOneTimeGold;      //一次性金币
        public uint nAwardOneTimeDiamond;   //一次性钻石
        public uint nTeQuanCount;           //特权数目
        /// <summary>
        /// Ten descriptions share one 1280-byte block: description k starts at byte k * 128, so the
        /// third (k = 2) starts at byte 256.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESCRIBE_LEN * 10)]
        public byte[] szTeQuanDescribe;     //特权描述，每条128字节
        /// <summary>
        /// Five 128-byte slots take 640 bytes and are laid out the same way as the block above.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESCRIBE_LEN * 5)]
        public byte[] szSendYuLeiDescribe;  //赠送鱼雷描述，每条128字节
    };

    //道具(物品)数量
    public struct tagPropItemInfo
    {
        /// <summary>
        /// Two uints take 8 bytes; four of these form the attachment block of tagMailInfo.
        /// </summary>
        public uint dwPropID;           //道具标识
        public uint dwCount;            //道具数量
    };

    //道具配置开始(版本)
    public struct tagPropInfo
    {
    };

    //道具类型
    public struct tagPropType
    {
        public uint dwTypeID;           //类型标识
    };

    //道具配置
    public struct tagPropItem
    {
        public uint dwPropID;           //道具标识
        public uint dwSortID;           //排序
        public byte cbCanBuySys;        //可钻石购买
        public byte cbCanBuySysByGold;  //可金币购买
        public byte cbCanSaleSys;       //可卖给系统
        public byte cbCanLargess;       //可赠送
        public byte cbCanOverDate;      //会过期
        public byte cbVIPUse;           //VIP才可用
        public int nVIPLevel;           //VIP等级
        public int nBuySysDiamond;      //钻石价格
        public int nBuySysByGold;       //金币价格
        public int nBuySysCountMin;     //最少购买数
        public int nSaleSysMoney;       //卖出价格
        public int nOverTimes;          //有效次数
        public int nDefaultPara;        //默认参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szOverDate;       //过期时间
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szDefaultPara;    //默认参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szName;           //名称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szUnitName;       //单位
        /// <summary>
        /// szDescribe is sized by MAIL_CONTANT_LEN, so changing the mail content length also
        /// changes every prop description, which is 256 bytes now.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIL_CONTANT_LEN)]
        public byte[] szDescribe;       //描述
    };

    //玩家道具
    public struct tagUserPropItem
    {
        /// <summary>
        /// This record is embedded whole in tagPropBuySysGet and tagUserPropAddGet, so any change
        /// here resizes both reply items.
        /// </summary>
        public uint dwPropID;           //道具标识
        public uint dwPropStatus;       //道具状态
        public uint dwPropPos;          //位置
        public uint dwPropCount;        //数量
        public byte cbCanOverDate;      //会过期
        public int nOverTimes;          //有效次数
        public int nDefaultPara;        //默认参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szOverDate;       //过期时间
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szDefaultPara;    //默认参数
    };

    //购买道具(请求项)
    public struct tagPropBuySys
    {
        /// <summary>
        /// nCostDiamond is a long (8 bytes) while the other three fields are uints, so the record
        /// is 20 bytes of fields before any alignment.
        /// </summary>
        public uint dwPropID;           //道具标识
        public uint dwPropStatus;       //道具状态
        public uint dwBuyCount;         //购买数量
        public long nCostDiamond;       //花费
    };

    //购买道具(回复项)
    public struct tagPropBuySysGet
    {
        /// <summary>
        /// The bought count comes first, followed by the full prop record as it stands after the
        /// purchase.
        /// </summary>
        public uint dwBuyCount;             //购买数量
        public tagUserPropItem UserPropItem;//购买后的道具
    };

    //奖励道具(回复项)
    public struct tagUserPropAddGet
    {
        /// <summary>
        /// This has the same shape as tagPropBuySysGet, with the added count in place of the bought
        /// count.
        /// </summary>
        public uint dwAddCount;             //增加数量
        public tagUserPropItem UserPropItem;//增加后的道具
    };

    //邮件
    public struct tagMailInfo
    {
        public uint dwID;               //邮件标识
        public ushort wType;            //邮件类型
        /// <summary>
        /// Both bits can be set at once: 0x03 means a mail that has been read and collected. Test
        /// each bit with &amp; rather than comparing for equality.
        /// </summary>
        public ushort wReadGetFlag;     //已读0x01，已领0x02
        public int iSendTime;           //发送时间
        public ushort wItemCount;       //附件数
        /// <summary>
        /// The array always has four 8-byte slots, 32 bytes, whatever wItemCount holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIL_PROP_COUNT)]
        public tagPropItemInfo[] PropItem;  //附件
        /// <summary>
        /// This is one 277-byte block: the title is in bytes 0..20 and the content in bytes
        /// 21..276, so a reader splits it at MAIL_TITLE_LEN.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIL_TITLE_LEN + MAIL_CONTANT_LEN)]
        public byte[] szMailTitleContant;   //标题(21)与内容(256)
    };

    //好友
    public struct tagFriendInfo
    {
        public uint dwUserID;           //用户 I D
        public uint dwGameID;           //游戏 I D
        public ushort wFaceID;          //头像
        public ushort wVipLevel;        //VIP等级
        public uint dwSendCount;        //今日赠送
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szNickname;       //昵称
    };

    //好友申请
    public struct tagProvingInfo
    {
        public uint dwUserID;           //用户 I D
        public uint dwAddUserID;        //被申请者 I D
        public uint dwGameID;           //游戏 I D
        public ushort wFaceID;          //头像
        public ushort wVipLevel;        //VIP等级
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
        public byte[] szNickname;       //昵称
        /// <summary>
        /// The request text is sized by PASS_LEN, 33 bytes, the same length as the verification
        /// strings.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = PASS_LEN)]
        public byte[] szProvingString;  //验证信息
    };

    //红包
    public struct tagRedPacketsInfo
    {
        public uint dwID;               //红包标识
        public ushort wType;            //来源
        public ushort wRedLevel;        //等级
        public ushort wStatus;          //状态
        public uint dwStartUnLockTime;  //开始解锁时间
        public uint dwUnLockTime;       //解锁时长
    };

    //红包免费显示等级
    public enum enRedPacketsType { }    //红包类型(即 wType)
    public struct tagRedPacketsShowLevelItem
    {
        public ushort wType;            //红包类型
        public ushort wShowUnLockLevel; //显示等级
    };
    public struct tagRedPacketsShowLevelConfig
    {
        /// <summary>
        /// The record always holds exactly three type/level pairs, 12 bytes; the count is fixed by
        /// SizeConst and is not sent with the data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public tagRedPacketsShowLevelItem[] LevelConfig;
    };

    //签到奖励项
    public struct tagQianDaoItem
    {
        /// <summary>
        /// The reward list is a single 128-byte text buffer sized by DESCRIBE_LEN, not an array of
        /// items.
        /// </summary>
        public uint dwDay;              //天数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = DESCRIBE_LEN)]
        public byte[] szRewardList;     //奖励列表
    };
    #endregion

    #region 本地数据(网页配置)
    /// <summary>
    /// The classes in this region are not part of the binary protocol: they have no MarshalAs
    /// sizes, some hold strings, and instances are shared by reference. The two price-info classes
    /// have identical fields but are separate types.
    /// </summary>
    public class tagTeHuiLiBaoPriceInfo
    {
        public int nCommodityID;
        public int nNowPrice;
        public int nOriginalPrice;
    }
    public class tagZhiShengLiBaoPriceInfo
    {
        public int nCommodityID;
        public int nNowPrice;
        public int nOriginalPrice;
    }
    public class tagHuaFeiDuiHuanInfo
    {
        public int nPropID;
        public int nCost;
        public int nCount;
        public int nKucun;
        public string strName;
        public string strVip;
    }
    public class tagHuaFeiLingQuInfo
    {
        public int ID;
        public string Name;
        public int PropID;
        public int PropCount;
        public int RedPrice;
        public int VIP;
    }
    public class tagPropItemInfoForHuaFeiQuan
    {
        public int nPropID;
        public int nCount;
        public int nCost;
    }
    public class tagHuaFeiLingQuJiLuInfo
    {
        public int gid;
        public string Name;
        public int VoucherPrice;
        public string AddTime;
        public int State;
    }
    public class LuckyRingInfo
    {
        /// <summary>
        /// This field holds a live UnityEngine object, so an instance refers to a scene object
        /// rather than to plain data.
        /// </summary>
        public UnityEngine.GameObject goLuckyRing;
        public int nLuckyNum;
        public int nOriNum;
    }
    #endregion
}
