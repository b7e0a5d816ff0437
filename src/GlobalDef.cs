/*
 * Holds the shared numeric vocabulary of the client's network protocol. GlobalField lists the
 * UInt16 tags that name each kind of user or device datum. GlobalFrame lists socket sizes, main
 * and sub command codes, and the packet and user-data structs. Nothing here runs: other code
 * compares incoming command numbers against these constants and enums, and fills or reads the
 * structs. Several enums are built from the constants, so changing a constant also renumbers every
 * enum member that refers to it.
 */
using System;
using System.Runtime.InteropServices;

     /// <summary>
     /// Tags fall into separate ranges: 0 to 21 for basic and newer profile fields, 300 to 305 for
     /// older ones, 999 and 1000 for the machine, and 1001 upward for pages, options, phone data,
     /// kind, filter and per-user flags. A new tag needs a value that no range already uses.
     /// </summary>
     public class GlobalField
     {
          /// <summary>
          /// Zero is reserved as the invalid tag, and the real tags start at 1.
          /// </summary>
          public const System.UInt16 DTP_NULL = 0;                //无效数据
          public const System.UInt16 DTP_USER_ID = 1;                //用户 I D
          public const System.UInt16 DTP_GAME_ID = 2;                //游戏 I D
          public const System.UInt16 DTP_USER_ACCOUNTS = 3;                //用户帐号
          public const System.UInt16 DTP_USER_PASS = 4;                //用户密码
          public const System.UInt16 DTP_USER_GENDER = 5;                //用户性别
          public const System.UInt16 DTP_USER_FACE = 6;                //小头像
          public const System.UInt16 DTP_USER_RIGHT = 7;                //玩家权限
          public const System.UInt16 DTP_MASTER_RIGHT = 8;                //管理员权限
          public const System.UInt16 DTP_UNDER_WRITE = 9;                //个性签名
          public const System.UInt16 DTP_LOVE_LINESS = 10;               //添加魅力

          //新属性
          public const System.UInt16 DTP_USER_NICKNAME = 11;		 //用户昵称
          public const System.UInt16 DTP_USER_STATE = 12;		        //州-国家
          public const System.UInt16 DTP_USER_PROVINCE = 13;		    //省
          public const System.UInt16 DTP_USER_CITY = 14;     		    //市
          public const System.UInt16 DTP_USER_USERNAME = 15;		    //真实姓名
          public const System.UInt16 DTP_USER_IDCARD = 16;		        //身份证号
          public const System.UInt16 DTP_USER_ADDRESS = 17;     	    //详细地址
          public const System.UInt16 DTP_USER_PHONE = 18;		        //用户电话
          public const System.UInt16 DTP_USER_MOBILEPHONE = 19;		    //手机号码
          public const System.UInt16 DTP_USER_QQ = 20;		            //Q Q号码
          public const System.UInt16 DTP_USER_EMAIL = 21;		        //用户邮箱

          //旧属性
          public const System.UInt16 DTP_USER_GROUP_ID = 300; //组位标识
          public const System.UInt16 DTP_USER_GROUP_NAME = 301; //所属部门
          public const System.UInt16 DTP_USER_NOTE = 302; //用户备注
          public const System.UInt16 DTP_USER_DESCRIBE = 303; //用户说明
          public const System.UInt16 DTP_USER_COMPANION = 304; //用户关系
          public const System.UInt16 DTP_USER_SORT = 305; //排序方式


          //计算机属性
          public const System.UInt16 DTP_COMPUTER_GUID = 999; //机器序列
          public const System.UInt16 DTP_COMPUTER_ID = 1000; //机器标识

          //数据属性
          public const System.UInt16 DTP_STATION_PAGE = 1001;              //功能页面
          public const System.UInt16 DTP_OPTION_BUFFER = 1002;              //配置信息
          /// <summary>
          /// /后台
          /// </summary>
          public const System.UInt16 DTP_PHONE_OSVERSION = 1100;        //OSVersion
          public const System.UInt16 DTP_PHONE_SN = 1101;

          /// <summary>
          /// Stands apart from the phone tags at 1121, so 1102 to 1120 are not used anywhere in
          /// this list.
          /// </summary>
          public const System.UInt16 DTP_KIND_ID = 1121;//游戏标识


          //牌桌条件
          public const System.UInt16 DTP_FILTER_STRING = 1200;              //过滤字符春

          //用户数据
          public const System.UInt16 DTP_DAY_LJ_FLAG = 1400;              //连续登陆奖励标记
          public const System.UInt16 DTP_FISH_PARAM_ADD_CANNONLEVEL = 1401;//炮倍参数计算增加字段,许权力
          public const System.UInt16 DTP_FRESHER = 1402;                   //新手礼包

          public const System.UInt16 DTP_ACCOUNTTYPE = 1403;               //账号类型
          //用户数据描述(大厅与房间)
          public enum enTagUserData
          {
               /// <summary>
               /// Each member reuses a GlobalField tag rather than a new number. DTP_GP_NICKNAME
               /// and DTP_GR_NICK_NAME both equal 11, so converting 11 back to a name cannot tell
               /// the hall from the room.
               /// </summary>
               DTP_GP_ACCOUNTS = DTP_USER_ACCOUNTS,      //用户帐号
               DTP_GP_NICKNAME = DTP_USER_NICKNAME,      //用户昵称
               DTP_GR_NICK_NAME = DTP_USER_NICKNAME,     //用户昵称(房间)
               DTP_GR_UNDER_WRITE = DTP_UNDER_WRITE,     //个性签名(房间)
               /// <summary>
               /// At 301 this member comes from the older tag range, so the enum spans both the new
               /// and the old ranges.
               /// </summary>
               DTP_UD_GROUP_NAME = DTP_USER_GROUP_NAME,  //所属部门
          }

          /// <summary>
          /// Pairs a size with a description code, both UInt16, so neither can exceed 65535.
          /// </summary>
          public struct tagDataDescribe
          {
               public System.UInt16 wDataSize;      //数据大小
               public System.UInt16 wDataDescribe;  //数据描述
          };
     }

     /// <summary>
     /// Nested enums copy the class constants, so for example enMainCmdGF.MDM_GF_GAME and
     /// GlobalFrame.MDM_GF_GAME stay numerically equal at 100.
     /// </summary>
     public class GlobalFrame
     {
          public const ushort SOCKET_HEAD = 0x8;
          public const int SOCKET_VER = 0x45;										// 网络版本
          public const int SOCKET_BUFFER = 4096;									// 缓冲大小
          /// <summary>
          /// SOCKET_PACKET is 16 below SOCKET_BUFFER (4096 minus 4080), so a packet of full length
          /// still leaves 16 bytes of the buffer unused.
          /// </summary>
          public const int SOCKET_PACKET = 4080;			// 单包长度

          /// <summary>
          /// Equals the literal 64 in the MarshalAs attribute on szTableNote; that attribute does
          /// not refer to this constant, so changing one leaves the other as it was.
          /// </summary>
          public const int NOTE_LEN = 64;             //备注长度
          /// <summary>
          /// Equals the literal 100 used as SizeConst for pIUserItem; the two are not linked and
          /// must be edited together.
          /// </summary>
          public const int MAX_CHAIR = 100;			// 最大椅子
            
          #region 框架命令码
          /////框架命令码
          public const ushort MDM_GF_GAME = 100; //游戏命令码
          /// <summary>
          /// The values 100, 101 and 104 are copied into both enMainCmdRoom and enMainCmdGF, so the
          /// room codes and the game-frame codes share these numbers.
          /// </summary>
          public const ushort MDM_GF_FRAME = 101; //框架命令码
          public const ushort MDM_GF_PRESENT = 102;    //礼物命令码
          public const ushort MDM_GF_BANK = 103; //银行命令
          public const ushort MDM_GF_VIDEO = 104; //视频命令
          #endregion
          //大厅主命令码
          public enum enMainCmdLogon
          {
               /// <summary>
               /// Codes 1 and 2 are literals, while the system and user codes take the values of
               /// GlobalDef's constants of the same name.
               /// </summary>
               MDM_GP_LOGON = 1,                         //大厅登录
               MDM_GP_SERVER_LIST = 2,                   //列表信息
               MDM_GP_SYSTEM = GlobalDef.MDM_GP_SYSTEM,  //系统命令
               MDM_GP_USER = GlobalDef.MDM_GP_USER,      //用户信息
          }
          //房间主命令码
          public enum enMainCmdRoom
          {
               /// <summary>
               /// Room codes 1 and 2 repeat the numbers of the hall's logon and server-list codes,
               /// so a main code alone does not tell which group it belongs to.
               /// </summary>
               MDM_GR_LOGON = 1,                         //房间登录
               MDM_GR_USER = 2,                          //用户信息
               MDM_GR_INFO = 3,                          //配置信息
               MDM_GR_STATUS = 4,                        //状态信息
               MDM_GR_SYSTEM = 5,                        //系统信息
               MDM_GR_VIP = 6,                           //VIP信息
               MDM_CS_SERVER_INFO = 7,                   //房间信息
               MDM_CS_CONFIG = 8,                        //配置信息
               MDM_GL_SOCKET_CLOSE = 9,                  //关闭连接
               /// <summary>
               /// These three members repeat the GlobalFrame constants and match enMainCmdGF member
               /// for member.
               /// </summary>
               MDM_GF_GAME = GlobalFrame.MDM_GF_GAME,    //游戏命令码
               MDM_GF_FRAME = GlobalFrame.MDM_GF_FRAME,  //框架命令码
               MDM_GF_VIDEO = GlobalFrame.MDM_GF_VIDEO,  //视频命令
          }
          //框架主命令码
          public enum enMainCmdGF
          {
               MDM_GF_GAME = GlobalFrame.MDM_GF_GAME,    //游戏命令码
               MDM_GF_FRAME = GlobalFrame.MDM_GF_FRAME,  //框架命令码
               MDM_GF_VIDEO = GlobalFrame.MDM_GF_VIDEO,  //视频命令
          }
          //框架子命令码
          public enum enSubCmdGF
          {
               /// <summary>
               /// The unqualified SUB_GF_OPTION resolves to the enclosing class's constant, so the
               /// game-status sub code is 100, the same number as the option command.
               /// </summary>
               SUB_GF_GAME_STATUS = SUB_GF_OPTION,               //游戏状态
               SUB_GF_SCENE = GlobalFrame.SUB_GF_SCENE,          //游戏场景
               /// <summary>
               /// The literal 102 follows the option (100) and scene (101) codes and has no
               /// matching constant in the class.
               /// </summary>
               SUB_GF_RESET_CACHE = 102,                         //重置数据缓冲区
               SUB_GF_USER_CHAT = GlobalFrame.SUB_GF_USER_CHAT,  //用户聊天
               SUB_GF_MESSAGE = GlobalFrame.SUB_GF_MESSAGE,      //系统消息
          }
          //房间登录回复
          public enum enLogonRet
          {
               /// <summary>
               /// Sub-code numbers repeat across groups: 100 also means user arrival, server info,
               /// table info and room info in the enums below. A sub code is therefore only
               /// meaningful together with its main code.
               /// </summary>
               SUB_GR_LOGON_SUCCESS = 100,  //登录成功
               SUB_GR_LOGON_ERROR = 101,    //登录失败
               SUB_GR_LOGON_FINISH = 102,   //登录完成
          }
          //房间用户消息
          public enum enRecvUserState
          {
               SUB_GR_USER_COME = 100,            //用户进入
               SUB_GR_USER_STATUS = 101,          //用户状态
               SUB_GR_USER_SCORE = 102,           //用户分数
               SUB_GR_USER_RIGHT = 103,           //用户权限
               SUB_GR_MEMBER_ORDER = 104,         //会员等级
               SUB_GR_SORT_RESULT = 105,          //排序结果
               SUB_GR_USER_CHAT = 106,            //聊天消息
               SUB_GR_USER_WISPER = 107,          //私语消息
               SUB_GR_USER_GIFT = 108,            //礼物消息
               SUB_GR_LAMP = 109,                 //喇叭消息
               SUB_GAME_NOTIFY = 110,             //游戏通知
               SUB_GR_GET_ONE_LINE_REWARD = 111,  //在线奖励
               SUB_GR_USER_FORCELOGOUT = 112,     //强制下线
          }
          //房间配置信息
          public enum enInfoRet
          {
               SUB_GR_SERVER_INFO = 100,    //房间配置
               SUB_GR_COLUMN_INFO = 101,    //列表配置
               SUB_GR_CONFIG_SERVER = 102,  //服务配置
               SUB_GR_CONFIG_COLUMN = 103,  //列表配置
               SUB_GR_CONFIG_FINISH = 104,  //配置完成
               SUB_GR_ONLINE_REWARD = 105,  //在线奖励
          }
          //桌子状态信息
          public enum enStatusRet
          {
               SUB_GR_TABLE_INFO = 100,    //桌子信息
               SUB_GR_TABLE_STATUS = 101,  //桌子状态
          }
          //房间信息
          public enum enInfoServerInfo
          {
               SUB_CS_S_SERVER_INFO = 100,  //房间信息
          }

        #region 框架命令

        //游戏命令码

        public const ushort SUB_GF_INFO = 1; //游戏信息
        /// <summary>
        /// Game sub codes 1 to 5 sit below the blocks that start at 100 (frame), 200 (chat), 260
        /// (banker), 300 (system), 400 (task), 450 (bank) and 801 (experience).
        /// </summary>
        public const ushort SUB_GF_USER_READY = 2; //用户准备
        public const ushort SUB_GF_LOOKON_CONTROL = 3; //旁观控制
        public const ushort SUB_GF_KICK_TABLE_USER = 4; //踢走玩家
        public const ushort SUB_GF_MATCH_STATE = 5; //比赛状态

        //框架命令	
        public const ushort SUB_GF_OPTION = 100; //游戏配置
        public const ushort SUB_GF_SCENE = 101; //游戏场景

        //聊天命令
        public const ushort SUB_GF_USER_CHAT = 200; //用户聊天
        public const ushort SUB_GF_PLAY_SOUND = 201; //播放声音
        public const ushort SUB_GF_REDPACKETS_ADD = 220; //红包使用

        //银行命令
        public const ushort SUB_GF_GAME_BANKER = 260; //申请庄家

        //系统命令
        public const ushort SUB_GF_MESSAGE = 300; //系统消息

        //任务命令
        public const ushort SUB_GF_FINSH_TASK = 400;// 任务完成
        public const ushort SUB_GF_UPDATE_TASK_DESCTIBE = 401;// 更新任务进度描述
        //银行命令
        public const ushort SUB_GF_BANK_STORAGE = 450; //存钱命令
        public const ushort SUB_GF_BANK_GET = 451; //取钱命令
        public const ushort SUB_GF_BANK_CHANGE = 452; //修改银行
        public const ushort SUB_GF_BANK_CHANGE_INFO = 453; //修改资料
        public const ushort SUB_GF_BANK_AMEND_PASSWORD = 454; //修改密码
        public const ushort SUB_GF_BANK_SPREADER_INFO = 455; //推广人信息

        //客户自己定义
        public const ushort SUB_GF_EXPERIENCE = 801; //体验游戏信息

        // 领取红包
        public const ushort SMT_RED_PACKETS_MESSAGE = 128; //领取红包消息
        #endregion

        #region 框架命令数据包
        //游戏配置
        public struct CMD_GF_Info
        {
            /// <summary>
            /// A byte rather than a bool keeps the flag one byte wide, because a bool field
            /// marshals as four bytes by default.
            /// </summary>
            public byte bAllowLookon; //允许旁观
        };

        //游戏配置
        public struct CMD_GF_Option
        {
            public byte bGameStatus; //游戏状态
            public byte bAllowLookon; //允许旁观
        };

        //鱼赠送金币包修改数据
        public struct TagFishParamResultAdd
        {
            /// <summary>
            /// The user ID is unsigned, while the three level values are signed 32-bit, so negative
            /// levels can be represented.
            /// </summary>
            public uint dwUserID;//玩家标识
            public Int32 nCannonLevel;//炮倍
            public Int32 nVipPlus;//VIP附加
            public Int32 nCannonType;//炮类型,与玩家的任务相关
        };

        //全局用户数据包
        public struct TagGlobalUserData
        {
            /// <summary>
            /// Because this is a struct, a new TagGlobalUserData() has every number at zero, every
            /// string null and the bool false. GlobalUnits.Clear resets the cached user this way.
            /// </summary>
            public byte cbUpdateOverType;       //更新使用类型
            //用户属性
            public uint dwUserID;		    // 用户 I D
            public uint dwGameID;		    // 游戏 I D
            public byte cbGender;             // 用户性别
            public ushort wFaceID;              // 头像索引
            public uint dwCustomFaceVer;        // 头像版本

            //用户资料
            public byte cbMember;               // 会员等级
            public byte cbMasterOrder;          // 管理等级


            public uint dwExperience;           // 用户经验

            //用户财富
            public int lGoldEgg;				// 金蛋数
            public long lGameGold;              // 游戏金币
            public long lInsureGold;            // 银行金币
            public int lMatchProve;            // 比赛准证

            //历史成绩
            public uint dwMonth;                // 月份
            public uint dwDate;                 // 录入日期

            //时间标记
            public uint dwAge;			    // 用户年龄	
            public uint dwLoveliness;			// 用户魅力

            //签到状态--用于判断是否可以签到
            public uint dwEveryDayLogonReward;	// 每日签到奖励	

            public int iProtectType;			// 防护等级
            /// <summary>
            /// These strings are ordinary managed references with no MarshalAs size, unlike the
            /// fixed byte arrays in TagTableState.
            /// </summary>
            public string szBindCard;			// 绑定银行卡号
            public string szAccounts;			// 账号
            /// <summary>
            /// LoginConnectCtr.UserLogin stores the result of MD5Help.GetMD5Code1 here when
            /// bEncrypt is true. Quick login stores the raw device identifier instead.
            /// </summary>
            public string szPassWord;			// 密码
            public string szNickName;			// 糖果昵称
            public long lDiamond;				// 钻石数
            public int lRedPackage;			// 红包券

            public uint dwShared;			// 每日分享标识

            public uint nDayFlag;				// 每日一次性领取的标志
            public long lFirstFillGold;			// 充值首元礼包
            public bool bGetVipMonthRewardFlag;	// 领取月卡vip奖励标志
            public uint dwDayLXSum;				// 今日连续抽奖
            public uint dwDayLXFlag;			// 连续领奖标识
            public uint dwDayLJSum;				// 今日累计抽奖
            public uint dwDayLJFlag;			// 累计抽奖标识
            public uint nFirstLogon;			// 今日首次登录
            public uint nRegisterDate;			// 注册日期
            public uint nFresherQiRiFlag;		// 新手礼包七日领取标示
            public byte cbAccountType;			// 账号类别，公共账号为0，自定义账号为1，游客账号为2

            public byte cbHasQiRiLiBao;			// 是否已经领取了七日礼包，主要用于七日礼包最后一天领取
        };

        //桌子状态
        public struct TagTableState
        {
            /// <summary>
            /// These bool fields marshal as four-byte values by default, unlike the byte flags in
            /// CMD_GF_Info and CMD_GF_Option.
            /// </summary>
            public bool bPass;						// 密码标志
            public bool bPlaying;					// 游戏标志
            public ushort wTableID;					// 桌子索引
            public ushort wWatchCount;				// 等待数
            public ushort wChairCount;				// 椅子数目
            public uint dwTableMasterID;			// 桌主标识
            /// <summary>
            /// MarshalAs only shapes the marshalled layout and does not allocate anything. In a new
            /// TagTableState both arrays are null until they are assigned.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szTableNote;					// 桌子备注

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public IUserItem[] pIUserItem;				// 桌子玩家
        };

        #endregion


    


     }
