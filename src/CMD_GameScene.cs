/*
 * Gathers the game scene's numeric codes, limits and binary message layouts in one class that has
 * no methods, so the rest of the program reads everything through CMD_GameScene members. Integer
 * constants name sub-command codes, item, fish-type and path-type numbers, and effect timers.
 * Nested structs mirror fixed-size message bodies field by field, and their declaration order is
 * their byte layout. Fields marked MarshalAs ByValArray are laid out inline at exactly their
 * SizeConst length, so each struct has a fixed byte size whatever its count fields hold. Several
 * of those lengths come from constants here, which is why they are const: attribute arguments must
 * be compile-time constants. The only mutable state is the three static AUTO_ITEM_ fields.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Runtime.InteropServices;

/// <summary>
/// A plain class used only as a container: it has no instance members, so every constant and nested
/// type is reached through the class name, for example CMD_GameScene.SUB_S_CATCH_BIRD.
/// </summary>
public class CMD_GameScene
{
	///
	///游戏
	public const ushort GAME_PLAYER = 4; //游戏人数

	///
	///特殊定义
	public const uint INVALID_BYTE = 0xFF;  //无效数值
	/// <summary>
	/// These sentinels are typed uint even where they describe byte or ushort values, so comparing
	/// one against a byte or ushort field widens that field to uint first; 0xFF is 255 and 0xFFFF
	/// is 65535, the largest value each smaller type can hold.
	/// </summary>
	public const uint INVALID_WORD = 0xFFFF;  //无效数值
	public const uint INVALID_DWORD = 0xFFFFFFFF;  //无效数值
	/// <summary>
	/// Table and chair sentinels both equal 65535, which a ushort chair_id_ field can carry
	/// exactly; INVALID_DWORD is uint.MaxValue, 4294967295, for uint fields.
	/// </summary>
	public const uint INVALID_TABLE = 0xFFFF;  //无效桌子
	public const uint INVALID_CHAIR = 0xFFFF;  //无效椅子

	public const ushort MAX_DIFFERENCE = 2000; //最大鱼群可接受误差，毫秒

	/// <summary>
	/// Also sizes the id array of CMD_S_Bird_End, so raising it enlarges that layout: 1024 ushort
	/// entries take 2048 bytes.
	/// </summary>
	public const ushort MAX_BIRD_IN_MANAGER = 1024;
	public const ushort MAX_BULLET_IN_MANAGER = 1024;

	public const int MaxBulletCount = 40;//最大子弹数

	/// <summary>
	/// Sizes both CMD_S_Catch_Bird_Group.catch_bird and CMD_S_Yu_Lei_Result.bird_id_; 128
	/// Catch_Bird entries of 8 bytes span 1024 bytes, and 128 uints span 512.
	/// </summary>
	public const ushort MAX_BIRD_CATCH = 128;
	/// 服务器定义
	/// 场景定义
	public const ushort MAX_SCENE_TYPE = 15;

	// 鸟定义
	public const ushort MAX_BIRD_TYPE = 58;			//最大鸟类型

	public const ushort MAX_CANNON_TYPE = 57;       //最大炮台类型

	public const ushort MAX_UNLOCK_CANNON_LEVEL = 7;

	//路线定义
	public const ushort MAX_SMALL_PATH = 30;        //小鱼路线
	public const ushort MAX_BIG_PATH   = 30;        //大鱼路线
	public const ushort MAX_HUGE_PATH  = 10;        //巨鱼路线
	public const ushort MAX_SPECIAL_PATH = 24;      //特殊路线
	public const ushort MAX_SCENE_PATH = 26;        //场景路线
	public const ushort MAX_BIG_BOSS_PATH = 25;     //大boss路线
	public const ushort MAX_HUGE_BOSS_PATH = 4;     //巨鱼路线
	public const ushort MAX_DRAGON_PATH = 4;        //巨龙路线
	public const ushort MAX_DIANMAN_PATH = 9;       //电蛛路线
	public const ushort MAX_SHIRENYU_PATH = 1;      //尸人鱼路线
	public const ushort MAX_BOSS_PATH = 9;          //boss路线
	public const ushort MAX_MIX_GROUP_PATH = 10;    //组合路线
	//路线类型
	public const ushort PATH_TYPE_SMALL = 0;
	/// <summary>
	/// Path type codes run from 0 to 11 with no gaps, so each fits in the byte path_type_ fields of
	/// the path messages below.
	/// </summary>
	public const ushort PATH_TYPE_BIG = 1;
	public const ushort PATH_TYPE_HUGE = 2;
	public const ushort PATH_TYPE_SPECIAL = 3;		//特殊
	public const ushort PATH_TYPE_SCENE = 4;
	public const ushort PATH_TYPE_BIG_BOSS = 5;
	public const ushort PATH_TYPE_HUGE_BOSS = 6;
	public const ushort PATH_TYPE_DRAGON = 7;
	public const ushort PATH_TYPE_DIANMAN = 8;
	public const ushort PATH_TYPE_SHIRENYU = 9;
	public const ushort PATH_TYPE_BOSS = 10;
	public const ushort PATH_TYPE_MIX_GROUP = 11;		//组合

	/// <summary>
	/// Typed int because ten million is beyond the ushort range used by most limits here; the
	/// buy-bullet structs carry counts as long, so the value fits there too.
	/// </summary>
	public const int MAX_BUY_BULLET = 10000000;
	/// <summary>
	/// Sizes CMD_S_Drop_YuLei.drop_yulei_count_ through MAX_YU_LEI_TYPE * 4 + 4, which is 5 * 4 + 4
	/// = 24 ushorts, or 48 bytes.
	/// </summary>
	public const ushort MAX_YU_LEI_TYPE = 5;		//渔雷类型
	/// <summary>
	/// Sizes CMD_S_Drop_Diamond_Item.drop_item_ as MAX_DROP_ITEM_TYPE * 2, which is 8 ushorts, or
	/// 16 bytes.
	/// </summary>
	public const ushort MAX_DROP_ITEM_TYPE = 4;		//掉落物品类型
	public const ushort MAX_YU_LEI_PRICE_TYPE = 8;	//渔雷价格种类

	public const ushort MAX_FREEZE_COUNT = 60;
	public const ushort MAX_ITEM_LEVEL = 4; //最大道具等级

	/// <summary>
	/// These are whole-number ushort constants; the item messages below deliver their own durations
	/// as float last_time_ fields, and nothing in this class ties the two together.
	/// </summary>
	public const ushort FREEZE_END_TIME = 10;             //冰冻结束时间
	public const ushort LOCKING_FISH_END_TIME = 20;         //锁鱼结束时间
	public const ushort POWER_BULLET_END_TIME = 20;         //双倍伤害结束时间
	public const ushort CALL_BOSS_END_TIME = 3;             //召唤B0ss结束时间   3S
	public const ushort MULTI_FIRE_END_TIME = 10;           //多重射击结束时间
	public const ushort YU_LEI_END_TIME = 15;               //渔雷结束时间
	public const ushort FAST_END_TIME = 20;                 //急速射击结束时间

	public const ushort TIME_STANDUP = 60;                  //认输状态倒计时时间


	//其他定义

	public const ushort XIAO_CHOU_YU_BIRD_TYPE = 2;
	/// <summary>
	/// Fish-type numbers are not contiguous, and many exceed MAX_BIRD_TYPE (58), for example 60 to
	/// 99, so they would fall outside any table sized by MAX_BIRD_TYPE.
	/// </summary>
	public const ushort BIAN_YU_BIRD_TYPE = 3;
	public const ushort QIYU_BIRD_TYPE = 4;	
	public const ushort FEIYU_BIRD_TYPE = 8;
	public const ushort KISS_BIRD_TYPE = 15;
	public const ushort TIRTLE_BIRD_TYPE = 21;
	public const ushort BOSS_JUCHISHA_BIRD_TYPE = 60;
	public const ushort BOSS_HUJING_BIRD_TYPE = 61;
	public const ushort BOSS_MEIRENYU_BIRD_TYPE = 63;
	public const ushort BOSS_SHIRENYU_BIRD_TYPE = 64;
	public const ushort YUANXIAO_BIRD_TYPE = 77;		// 元宵鱼
	public const ushort RUIGOU_BIRD_TYPE = 78;			// 瑞狗
	public const ushort SMALL_GAME_BIRD_TYPE = 79;		// “小游戏”
	public const ushort YU_LEI_BIRD_TYPE = 80;			// 渔雷
	public const ushort DIAN_MAN_TYPE = 81;	 			// 电蛛
	public const ushort JI_DONG_XIE_TYPE = 82;			// 机动谢
	public const ushort XUAN_FENG_BIRD_TYPE = 83; 		// 企鹅（旋风鱼）
	public const ushort ZHUAN_PAN_BIRD_TYPE = 85; 		// 转盘
	public const ushort XIAO_CHOU_YU_WANG_TYPE = 86;	// 小丑鱼王
	public const ushort BIAN_YU_WANG_TYPE = 87;		 	// 编鱼王
	public const ushort JIANGQUAN_BIRD_TYPE = 88;		 	// 奖券
	/// <summary>
	/// Five constants share the value 99: RED_PACKETS_BIRD_TYPE, GROUP_FISH_TWO,
	/// BOSS_EYU_BIRD_TYPE, BOSS_DRAGON_BIRD_TYPE and SHUIMU_BIRD_TYPE. Comparing a type against any
	/// of them tests the same number, and C# rejects two of them as case labels in one switch.
	/// </summary>
	public const ushort RED_PACKETS_BIRD_TYPE = 99;	 	// 正月十五红包鱼ID
	public const ushort GROUP_FISH_TWO = 99;			// 两条鱼组合type
	/// <summary>
	/// Group codes count down from 99 for two fish to 96 for four identical fish, one step per
	/// kind.
	/// </summary>
	public const ushort GROUP_FISH_THREE = 98;			// 三条鱼组合type
	public const ushort GROUP_FISH_FOUR = 97;			// 四条鱼组合type
	public const ushort GROUP_FISH_SAME_FOUR = 96;		// 四条同样的鱼组合type
	/// 经典场boss
	public const ushort BOSS_EYU_BIRD_TYPE = 99;
	public const ushort BOSS_DRAGON_BIRD_TYPE = 99;		//准确地说，是从BIRD_CONFIG表中加载的type

	public const ushort SHUIMU_BIRD_TYPE = 99;			// 海族场水母鱼ID

	/// <summary>
	/// The two flags are 1 and 2, so each occupies its own bit.
	/// </summary>
	public const ushort LUCKY_BIRD_FLAG = 1;
	public const ushort GOLDEN_BIRD_FLAG = 2;

	public const ushort MaxSmallBirdType = 4;			// 小物品鱼类型数量

	public const ushort NET_RADIUS = 25;				// 渔网的半径

	public const ushort MaxChairID = 5;					// 与服务器的定义不等价，5是最大值，并且由于PEARL不是从0开始的，加1来再建一个

	/// <summary>
	/// Three small-game type codes are named and they start at 1, so 0 matches none of them; the
	/// count limit of 10 leaves room beyond those three.
	/// </summary>
	public const byte MAX_SMALL_GAME_TYPE_COUNT = 10;//最大小游戏种类数
	public const byte SMALL_GAME_TYPE_MORA = 1;//猜拳游戏
	public const byte SMALL_GAME_TYPE_JIEGOLD = 2;//仙女棒游戏
	public const byte SMALL_GAME_TYPE_PIPIXIA = 3;//对对碰游戏

	/// <summary>
	/// Sizes five arrays: reward_gold_ in CMD_S_Mora_Start, and win_reward_, fish_punches_,
	/// player_punches_ and result_ in CMD_S_Mora_End. Changing it changes the byte size of both
	/// messages.
	/// </summary>
	public const int SMALL_GAME_MORA_INNINGS = 5;//猜拳最大每个局数

	/// <summary>
	/// Because the no-result code is 0, a zero-initialized byte, such as a fresh struct field,
	/// already reads as MORA_RESULT_NULL.
	/// </summary>
	public const byte MORA_RESULT_NULL = 0;			//无结果
	public const byte MORA_RESULT_TIE = 1;			//平
	public const byte MORA_RESULT_WIN = 2;			//胜
	public const byte MORA_RESULT_LOSE = 3;			//负

	/// <summary>
	/// Unlike the result codes, 0 here names a real choice, so a zero-initialized byte reads as
	/// MORA_JIANDAO rather than as no choice.
	/// </summary>
	public const byte MORA_JIANDAO = 0;			//剪刀
	public const byte MORA_SHITOU = 1;			//石头
	public const byte MORA_BU = 2;				//布

	/// <summary>
	/// Three floats in declaration order, 12 bytes. Any message field of type Point embeds these
	/// bytes inline, so reordering x, y, z changes every message that contains a Point.
	/// </summary>
	public struct Point
	{
		public float x;
		public float y;
		public float z;
	}

	/// <summary>
	/// Two floats, x then y, for 8 bytes in total.
	/// </summary>
	public struct Point2D
	{
		public float x;
		public float y;
	};

	//服务器状态
	public const byte GS_FREE = 0; //空闲状态
	/// <summary>
	/// Status codes jump from 0 to 100; values 1 to 99 are not named in this class.
	/// </summary>
	public const byte GS_PLAYING = 100; //游戏状态

	///
	///服务器命令结构
	public const ushort SUB_S_CHANGE_SCENE = 100;                   //切换场景
	/// <summary>
	/// Server sub-command codes run from 100 to 182 with 140 left out, plus 400, 500, 501 and 999
	/// further down. The client codes use 200 to 230, 240, 300 and 600, so no value appears in both
	/// series.
	/// </summary>
	public const ushort SUB_S_BUY_BULLET_SUCCESS = 101;             //买炮弹成功
	public const ushort SUB_S_BUY_BULLET_FAILED = 102;              //买炮弹失败
	public const ushort SUB_S_SYSTEM_ADD_SUCCESS = 103;             //系统加币
	public const ushort SUB_S_FIRE_FAILED = 104;                    //发射失败
	public const ushort SUB_S_CATCH_BIRD = 105;                     //捕获鸟
	public const ushort SUB_S_CHANGE_CANNON = 106;                  //改变炮台
	public const ushort SUB_S_SEND_PATH_BIRD = 107;                 //发送路线鸟
	public const ushort SUB_S_AUTO_FIRE = 108;                      //Boss自动发射
	public const ushort SUB_S_SEND_BULLET = 109;                    //发送子弹
	public const ushort SUB_S_ACCOUNT = 110;                        //结算
	public const ushort SUB_S_TIME_CHECK = 111;                     //时间同步
	public const ushort SUB_S_ORDER_TIME_CHECK = 112;               //时间失去同步
	public const ushort SUB_S_CATCH_BIRD_GROUP = 113;               //捕获鸟组合
	public const ushort SUB_S_ENERGY_CONNON = 114;                  //电炮
	public const ushort SUB_S_BULLET_COLLISION = 115;               //子弹删除
	public const ushort SUB_S_GAME_START = 116;                     //游戏开始
	public const ushort SUB_S_JINGUBANG_BIRD = 117;                 //金箍棒鱼类型
	public const ushort SUB_S_SEND_CIRCLE_BIRD = 118;               //发送圆形鱼群
	public const ushort SUB_S_SEND_CIRCLE_BIRD_GROUP = 119;         //发送圆形鱼群
	public const ushort SUB_S_SEND_LINE_BIRD = 120;                 //发送鱼线鱼群
	public const ushort SUB_S_SEND_LINE_BIRD_GROUP = 121;           //发送鱼线鱼群
	public const ushort SUB_S_BIRD_END = 122;                       //结束鱼
	public const ushort SUB_S_CANNON_LEVEL = 123;                   //炮台等级
	public const ushort SUB_S_USER_END = 124;                       //用户结束
	public const ushort SUB_S_RECHA = 125;                          //充值
	public const ushort SUB_S_GAME_MASTE = 126;                    //喇叭
	public const ushort SUB_S_SEND_HUGE_DRAGON_BIRD = 127;          //出大鱼
	public const ushort SUB_S_FREEZE_FISH = 128;                    //冰冻
	public const ushort SUB_S_LCOKING_BIRD = 129;                   //锁鱼
	public const ushort SUB_S_MULTI_FIRE = 130;                     //多重射击
	public const ushort SUB_S_POWER_BULLET = 131;                   //双倍伤害
	public const ushort SUB_S_CALL_BOSS = 132;                      //召唤Boss
	public const ushort SUB_S_ITEM_FAILED = 133;                    //使用道具失败
	public const ushort SUB_S_SEND_MISSION = 134;                   //发送任务
	public const ushort SUB_S_COMPULETE_MISSION = 135;              //完成任务
	public const ushort SUB_S_UNLOCK_CANNON = 136;                  //解锁炮台
	public const ushort SUB_S_LEVEL_UP_SCORE = 137;                 //炮台升级
	public const ushort SUB_S_SEND_GROUP_BULLET = 138;              //群发射击
	public const ushort SUB_S_DROP_DIAMOND_ITEM = 139;              //掉落钻头和钻石
	public const ushort SUB_S_SEND_PATH_MIX_GROUP_BIRD = 141;       //发送路径组合鱼群
	public const ushort SUB_S_RELIEF_GOLD = 142;                    //救济金
	public const ushort SUB_S_ADD_RELIEF_GOLD = 143;                //救济金值增加
	public const ushort SUB_S_YULEI_FAILED = 144;                   //渔雷失败
	public const ushort SUB_S_USE_YULEI = 145;                      //使用渔雷
	public const ushort SUB_S_DROP_YULEI = 146;                     //掉落渔雷
	public const ushort SUB_S_USE_YULEI_RESULT = 147;               //渔雷结果
	public const ushort SUB_S_SCENE_COMING = 148;                   //即将进入场景
	public const ushort SUB_S_USE_HAOJIAO = 149;                    //呼叫炮台
	public const ushort SUB_S_SEND_PATH_SHAPE_BIRD = 150;           //发送路径围绕鱼群
	public const ushort SUB_S_YULEI_SUCCES = 151;                   //渔雷购买成功
	public const ushort SUB_S_STATUSFREE_FREEZE_BIRD = 152;         //掉线重连时发送的物体冻结
	public const ushort SUB_S_CANNCLE_POCHAN = 153;                 //取消炮台破产状态
	public const ushort SUB_S_HAOJIAO_FAILED = 154;                 //呼叫失败
	public const ushort SUB_S_FAST = 155;                           //进入急速
	public const ushort SUB_S_SIT_DOWN = 156;                       //坐下通信
	public const ushort SUB_S_CHANGE_VIP_PLUS    = 157; //加速器
	public const ushort SUB_S_CHANGE_ROOM    = 158;       //换房
	public const ushort SUB_S_DROP_RED_STAR  = 159;       //掉落红星
	public const ushort SUB_S_SMALL_GAME_SUPPORT  = 160;  //请求小游戏支援
	public const ushort SUB_S_SMALL_GAME 		  = 161;  //小游戏触发
	public const ushort SUB_S_SMALL_GAME_OPEN_RESULT  = 162;  //玩家发起小游戏反饋
	public const ushort SUB_S_MORA_START  = 163;//猜拳开始
	public const ushort SUB_S_MORA_INNING = 164;//猜拳开局
	public const ushort SUB_S_MORA_INNING_RESULT = 165;//猜拳雷局结果
	public const ushort SUB_S_MORA_END = 166;//猜拳结束
	public const ushort SUB_S_MORA_SCENE = 167;//猜拳下发场景消息
	public const ushort SUB_S_DROP_FESTIVAL_FRAGMENT = 168;//击杀鱼掉落活动碎片
	
	public const ushort SUB_S_LUCKY_POOL_START = 169; //祈福开始
	public const ushort SUB_S_LUCKY_POOL_END = 170;		//祈福结束
	
	public const ushort SUB_S_GOLDEN_POOL_PARAM = 171;  //鱼池抽奖初始化
	public const ushort SUB_S_GOLDEN_RAFFLE_CONFIG_START = 172;  //鱼池抽奖配置开始
	public const ushort SUB_S_GOLDEN_RAFFLE_CONFIG_LIST = 173;  //鱼池抽奖配置列表
	public const ushort SUB_S_GOLDEN_RAFFLE_CONFIG_END = 174;  //鱼池抽奖配置结束
	public const ushort SUB_S_GOLDEN_POOL_ADD = 175;  //鱼池奖池变化
	public const ushort SUB_S_GOLDEN_POOL_RAFFLE_RESULT = 176;  //0-20元话费卡，1-7点红包，2-6点红包，3-5点红包，4-优惠券
	
	
	public const ushort SUB_S_DROP_JIANGQUAN = 177; //掉落奖券
	public const ushort SUB_S_GETSHAREREWARD_RESULT=400;      //分享奖励结果


	//聊天命令
	public const ushort SUB_S_CHAT					= 500;			//聊天
	public const ushort SUB_S_CHAT_FAIL				= 501;			//聊天失败

	public const ushort SUB_S_SEND_COMBINE_BIRD_GROUP = 999; //发送组合鱼
	/// <summary>
	/// Codes 178 to 182 continue the series after 177. The last four carry a CMD_S_ prefix like the
	/// struct names, but they are ushort constants, not types.
	/// </summary>
	public const ushort SUB_S_EXCHANGE_FISHSCORE = 178; //兑换鱼分(不处理)
	public const ushort CMD_S_Magnate_Bridge_Coming = 179; //大亨桥来临(不处理)
	public const ushort CMD_S_Magnate_Supply_All = 180; //大亨全体补给(不处理)
	public const ushort CMD_S_Magnate_Add_Score = 181; //大亨加分(不处理)
	public const ushort CMD_S_HAO_JIAO_END = 182; //号角结束(不处理)

	//道具ID
	public enum EmItemType
	{
		/// <summary>
		/// Values are explicit and sparse. Casting a raw item number to EmItemType succeeds even
		/// for numbers with no member, so Enum.IsDefined is what tells a named item from an unnamed
		/// one.
		/// </summary>
		FOCUS = 3,			//聚焦
		FREEZE = 4,			//冰冻
		LUCKY = 5,			//幸运
		ENERGY = 6,			//能量
		HAO_JIAO = 14,		//号角
		HONG_BAO = 16,		//红包
		JIANG_QUAN = 18,	//奖券
	}

	//小游戏类型
	public enum EmSmallGameType
	{
		/// <summary>
		/// Mora takes its value from the byte constant, which converts implicitly because it is
		/// const. Other takes the next integer, 2, the same number as SMALL_GAME_TYPE_JIEGOLD.
		/// </summary>
		Mora = SMALL_GAME_TYPE_MORA,	//猜拳游戏
		Other,							//其他
	}

	///客户端命令结构
	public const ushort SUB_C_BUY_BULLET            =200;      //购买子弹
	public const ushort SUB_C_FIRE                  =201;      //发射子弹
	public const ushort SUB_C_CHANGE_CANNON         =202;      //改变炮台
	public const ushort SUB_C_ACCOUNT               =203;      //结算
	public const ushort SUB_C_TIME_CHECK            =204;      //时间校验
	public const ushort SUB_C_CANNON_LEVEL          =205;      //炮台等级升级
	public const ushort SUB_C_RE_CHA                =206;      //充值
	public const ushort SUB_C_BUY_FULL_BULLET       =207;      //购买满值子弹
	public const ushort SUB_C_FREEZE_FISH           =208;      //冰冻
	public const ushort SUB_C_LOCKING_FISH          =209;      //锁定鱼
	public const ushort SUB_C_POWER_BULLET          =210;      //伤害加强
	public const ushort SUB_C_CALL_BOSS             =211;      //召唤Boss
	public const ushort SUB_C_MULTI_FIRE            =212;      //多重射击
	public const ushort SUB_C_UNLOCK_CANNON         =213;      //解锁炮台
	public const ushort SUB_C_FIRE_GROUP            =214;      //群发射击
	public const ushort SUB_C_APPLY_RELIEFGOLD      =215;      //请求救济金
    public const ushort SUB_C_YULEI                 =216;      //发送鱼雷
	public const ushort SUB_C_USE_HAOJIAO           =217;      //发送呼叫炮台
    public const ushort SUB_C_YULEI_APPLY           =218;      //申请购买渔雷
	public const ushort SUB_C_USE_FAST              =219;      //进入急速射击
	public const ushort SUB_C_AUTO_FIRE             =220;      //自动发射
	public const ushort SUB_C_SIT_DOWN              =221;      //坐下
	public const ushort SUB_C_CHANGE_VIP_PLUS       =222;      //加速器
	public const ushort SUB_C_SMALL_GAME_SUPPORT    =223;      //小游戏支援
	public const ushort SUB_C_SMALL_GAME_OPEN    	=224;      //打开小游戏
	public const ushort SUB_C_MORA_INNING			=225;      //玩家猜拳
	public const ushort SUB_C_MORA_GIVE_UP			=226;      //玩家认输
	public const ushort SUB_C_USER_INFO = 227;			//! 玩家信息
	
	//鱼池大转盘
	public const ushort SUB_C_GOLDEN_POOL_PARAM = 228;			//! 请求鱼池各个阶段的鱼
	public const ushort SUB_C_GOLDEN_RAFFLE_CONFIG = 229;			//! 请求抽奖
	public const ushort SUB_C_GOLDEN_P00L_RAFFLE = 230;			//! 请求抽奖

	public const ushort SUB_C_GAME_MASTE         =240;         //发送喇叭

	//分享奖励
	public const ushort SUB_C_GETSHAREREWARD=300;		//领取分享奖励

	//聊天命令
	public const ushort SUB_C_CHAT					= 600;			//聊天


	/// <summary>
	/// Declared static rather than const, so they can be reassigned at runtime and every reader
	/// sees the change; for the same reason they cannot serve as switch case labels or attribute
	/// arguments.
	/// </summary>
	public static ushort AUTO_ITEM_FAST_VIP = 1;  //加速器
	public static ushort AUTO_ITEM_FOCUS_VIP = 2;  //小瞄准器
	public static ushort AUTO_ITEM_ENERGY_VIP = 3;  //电能器

	//捕获鸟信息
	public struct Catch_Bird
	{
		/// <summary>
		/// Two uints, 8 bytes. This is the element type of CMD_S_Catch_Bird_Group.catch_bird.
		/// </summary>
		public uint catch_gold_;
		public uint bird_id_;
	};

	//掉落渔雷
	public struct Drop_YuLei
	{
		/// <summary>
		/// Six inline ushorts, 12 bytes. The drop array in CMD_S_Drop_YuLei uses its own length of
		/// 24, not this struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public ushort[] drop_yulei_count_;
	};

	//玩家网络对象
	public struct Role_Net_Object
	{
		/// <summary>
		/// Mixed field sizes under default sequential alignment leave padding: chair_id_ sits at
		/// offset 0 and catch_gold_ at 4. CMD_S_StatusFree embeds four of these inline, so this
		/// field order must match the bytes being read.
		/// </summary>
		public ushort chair_id_;
		public uint catch_gold_;
		public ushort cannon_type_;
		public byte energy_connon_;
		public float energy_elapse_;
		public uint catch_fish_;
		public float locking_elapse_;
		public float locking_slow_;
		public float multi_elapse_;
		public float fast_elapse_;
		public ushort freeze_level_;
		public ushort locking_level_;
		public ushort power_level_;
		public ushort call_boss_level_;
		public ushort multi_fire_level_;
		public ushort cannon_value_;
		public ushort cannon_level_;
		public ushort unlock_cannon_type_;
		public uint diamond_;
		public byte pochan_;
		public uint vip_plus_;
	};

	///服务器命令结构
	//切换场景
	public struct CMD_S_Change_Scene
	{
		/// <summary>
		/// scene_ takes one byte, bird_count_ aligns to offset 2, and the 150-ushort array starts
		/// at 4, for 304 bytes. The array keeps all 150 slots whatever bird_count_ holds.
		/// </summary>
		public byte scene_;
		public ushort bird_count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 150)]
		public ushort[] bird_id;
	};
	
	//买炮弹成功
	[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
	public struct CMD_S_Buy_Bullet_Success
	{
		/// <summary>
		/// Explicit offsets fix the layout: count_ covers bytes 0 to 7, score_ covers 8 to 15 and
		/// chair_id_ covers 16 to 17. Size = 24 pads bytes 18 to 23, so reordering the declarations
		/// would not move any field.
		/// </summary>
		[FieldOffset(0)]
		public long count_;
		[FieldOffset(8)]
		public long score_;
		[FieldOffset(16)]
		public ushort chair_id_;
	};
	
	//买炮弹失败
	public struct CMD_S_Buy_Bullet_Failed
	{
		public ushort chair_id_;
		public ushort reason_;
	};

    //发送鱼雷购买成功
    public struct CMD_S_YuLei_Succes
    {
        public ushort chair_id_;
        public ushort yulei_type_;
        public uint yulei_count_;
    };

    //发送鱼雷失败
	public struct CMD_S_YuLei_Failed
	{
		/// <summary>
		/// The failure text arrives as a fixed 128-byte buffer, not a string. Reading it needs a
		/// byte-to-text decoding step, and the buffer always has 128 bytes whatever the message
		/// length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] failed_info_;
	};
	
	//系统加币
	[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
	public struct CMD_S_System_Add_Success
	{
		/// <summary>
		/// wChairID fills bytes 0 to 1, bytes 2 to 3 are unused, nAddDiamond sits at 4, and the two
		/// longs sit at 8 and 16, for 24 bytes.
		/// </summary>
		[FieldOffset(0)]
		public ushort wChairID;		//! 椅子ID
		[FieldOffset(4)]
		public int nAddDiamond;		//! 钻石
		[FieldOffset(8)]
		public long iAddScore;			//! 加币
		[FieldOffset(16)]
		public long iScore;			//! 金币总数
	}

	//发射失败
	public struct CMD_S_Fire_Failed
	{
		public ushort chair_id_;
		public ushort reason_;
	};
	
	//捕获鸟
	public struct CMD_S_Catch_Bird
	{
		/// <summary>
		/// With default alignment, catch_gold_ lands at 4 and bird_id_ at 8, then three ushorts
		/// fill 12 to 17, and the struct pads to 20.
		/// </summary>
		public ushort chair_id_;
		public ushort cannon_type_;
		public uint catch_gold_;
		public uint bird_id_;
		public ushort item_type;
		public ushort item_count;
		public ushort cannon_level_;
	};
	
	//改变炮台
	public struct CMD_S_Change_Cannon
	{
		public ushort chair_id_;
		public ushort cannon_type_;
	};
	
	//发送路线鸟
	public struct CMD_S_Send_Path_Bird
	{
		/// <summary>
		/// With default alignment this layout is 44 bytes. The three bytes at 4 to 6 are followed
		/// by one padding byte, path_id_ sits at 8, path_type_ at 10, and there is one more padding
		/// byte. path_delay_ is at 12, path_offset_ at 16 to 27, elapsed_ at 28, time_ at 32,
		/// group_id_ at 36, and bird_price_ at 40 after two padding bytes.
		/// </summary>
		public uint id_;
		public byte type_;
		public byte item_;
		public byte is_call_bird_;
		public ushort path_id_;
		public byte path_type_;
		public float path_delay_;
		public Point path_offset_;
		public float elapsed_;
		public uint time_;
		public ushort group_id_;
		public uint bird_price_;
	};
	
	//发送子弹
	public struct CMD_S_Send_Bullet
	{
		public uint id_;
		public byte scened_;
		public float rotation_;
		public Point position_;
		public ushort cannon_type_;
		public ushort chair_id_;
		public ushort cannon_level_;
		public uint time_;
		public float cannon_rotation_;
		public int locking_bird_id_;
		public ushort power_times_;
		public uint vip_plus_;
	};
	
	//结算
	public struct CMD_S_Account
	{
		public ushort chair_id_;
		/// <summary>
		/// With default alignment of 8, lscore_ is placed at offset 8 after the ushort, so the
		/// struct is 16 bytes.
		/// </summary>
		public long lscore_;
	};
	
	//时间同步
	public struct CMD_S_TimeCheck
	{
		public ushort chair_id_;
		public uint client_time_;
		public uint server_time_;
	};
	
	//时间失去同步
	public struct CMD_S_OrderTimeCheck
	{
		public ushort chair_id_;
	};
	
	//捕获鸟组合
	public struct CMD_S_Catch_Bird_Group
	{
		/// <summary>
		/// The header is 32 bytes. count_ and chair_id_ take one byte each, the ushorts sit at 2
		/// and 4, bytes 6 to 7 pad, and the six uints span 8 to 31. The 128-entry catch_bird array
		/// follows for a total of 1056 bytes, and it always keeps its full length whatever count_
		/// holds.
		/// </summary>
		public byte count_;
		public byte chair_id_;
		public ushort cannon_type_;
		public ushort cannon_level_;
		public uint vip_plus_;
		public uint special_bird_type_;
		public uint special_bird_id_;
		public uint special_bird_flag_;
		public uint reward_gold_;
		public uint reserved_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BIRD_CATCH)]
		public Catch_Bird[] catch_bird;
	};
	
	//电炮
	public struct CMD_S_Change_Energy_Connon
	{
		public ushort chair_id_;
		public byte energy_cannon_;
		public ushort energy_cannon_type_;
		public Point pt_brid_;
	};
	
	//子弹删除
	public struct CMD_S_Bullet_Collision
	{
		public ushort bullet_id_;
	};

	//游戏开始
	public struct CMD_S_Game_Start
	{
		public byte match_;
		public int challenge_times;
		public byte match_is_shunwang;
	};
	
	//发送圆形鱼群
	public struct CMD_S_Send_Circle_Bird
	{
		public uint id_;
		public byte type_;
		public float circle_angle_;
		public Point circle_point_;		//中心
		public float elapsed_;
		public uint time_;
	};
	
	//发送圆形鱼群
	public struct CMD_S_Send_Circle_Bird_Group
	{
		/// <summary>
		/// The 12-byte Point comes first, bird_type_ sits at 12, and the 32-uint array aligns to 16
		/// and spans 128 bytes.
		/// </summary>
		public Point circle_point_;		//中心
		public byte bird_type_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public uint[] bird_ids;
		public float elapsed_;
		public uint time_;
	};
	
	//发送组合鱼
	public struct CMD_S_Send_Combine_Bird_Group
	{
		/// <summary>
		/// elapsed_ and time_ follow the ushort from offset 4. The 200-uint array then adds a fixed
		/// 800 bytes.
		/// </summary>
		public ushort shape_id_;
		public float elapsed_;
		public uint time_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
		public uint[] bird_ids_;
	};
	
	//发送鱼线鱼群
	public struct CMD_S_Send_Line_Bird
	{
		public uint id_;
		public byte type_;
		public uint position_;				//目的路径点
		public float elapsed_;
		public uint time_;
	};
	
	//发送鱼线鱼群
	public struct CMD_S_Send_Line_Bird_Group
	{
		/// <summary>
		/// Each Line_Bird is 12 bytes: id_, then type_ with three padding bytes, then position_.
		/// The 200-entry array after the header therefore spans 2400 bytes.
		/// </summary>
		public struct Line_Bird
		{
            public uint id_;
		    public byte type_;
		    public uint position_;				//目的路径点
		};

		public int count_;
		public float elapsed_;
		public uint time_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Line_Bird[] line_birds;
	};
	
	//结束鱼
	public struct CMD_S_Bird_End
	{
		/// <summary>
		/// The array starts at offset 2 with no padding because ushort aligns to 2, so the struct
		/// is 2 + 2048 = 2050 bytes.
		/// </summary>
		public ushort bird_count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BIRD_IN_MANAGER)]
		public ushort[] bird_id;
	};
	
	//炮台等级
	public struct CMD_S_Cannon_Level
	{
		public ushort chair_id_;
		public ushort level_;
	};
	
	//用户结束
	public struct CMD_S_User_End
	{
		public ushort chair_id_;
	};
	
	//充值
	[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
	public struct CMD_S_Re_Cha
	{
		/// <summary>
		/// chair_id_ fills bytes 0 to 1, bytes 2 to 7 are unused, and the longs sit at 8 and 16 to
		/// match Size = 24.
		/// </summary>
		[FieldOffset(0)]
		public ushort chair_id_;
		[FieldOffset(8)]
		public long lScore;
		[FieldOffset(16)]
		public long lCatchFish;
	};

	//喇叭
	public struct CMD_S_GAME_MASTE
	{
		/// <summary>
		/// Only bytes are present, so the struct is exactly 33 bytes with no padding.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public byte[] nickname;
	};

	//用于定义子弹结构
	public struct CMD_S_Single_Bullet
	{
		/// <summary>
		/// With default alignment this is 28 bytes: id_ at 0, scened_ at 4, rotation_ at 8,
		/// position_ at 12 to 23 and locking_bird_id_ at 24. CMD_S_Send_Group_Bullet embeds five of
		/// these.
		/// </summary>
		public uint id_;
		public byte scened_;
		public float rotation_;
		public Point position_;
		public uint locking_bird_id_;
	};
	
	//发送大鱼
	public struct CMD_S_Send_Huge_Dragon_Bird
	{
		public uint id_;
		public byte type_;
		public byte path_type_;
		public uint position_;
		public float elapsed_;
		public uint time_;
	};
	
	//发送冰冻
	public struct CMD_S_Freeze_Fish
	{
		public ushort chair_id_;
		public float last_time_;
		public uint time_;
		public ushort cost_daimond_;
	};
	
	//发送锁鱼
	public struct CMD_S_Locking_Fish
	{
		public ushort chair_id_;
		public ushort cost_daimond_;
		public float last_time_;
		public float slow_;			//减速
		public byte locking_sucess_;		//0标示锁鱼失败
	};
	
	//多重射击
	public struct CMD_S_Multi_Fire
	{
		public int multi_count_;
		public ushort chair_id_;
		public ushort multi_level_;
		public float last_time_;
		public ushort cost_daimond_;
	};
	
	//双倍火力
	public struct CMD_S_Power_Bullet
	{
		public ushort chair_id_;
		public ushort power_level_;
		public float power_times_;
		public float last_time_;
		public ushort cost_daimond_;
	};
	
	//召唤boss
    public struct CMD_S_Call_Boss
	{
		public ushort chair_id_;
		public ushort call_level_;
		public float last_time_;
		public float show_bird_time_;
		public uint time_;
		public Point show_pt_;
		public ushort cost_daimond_;
	};
	
	//使用Item失败
	public struct CMD_S_Item_FAILED
	{
		/// <summary>
		/// One type byte followed by the fixed 128-byte text buffer gives 129 bytes.
		/// </summary>
		public byte item_type_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] failed_info_;
	};
	
	//任务通知
	[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
	public struct CMD_S_Send_Mission
	{
		/// <summary>
		/// The three ushorts sit at 0, 2 and 4, bytes 6 to 7 are unused, and mission_reward_ starts
		/// at 8, filling the declared 16 bytes.
		/// </summary>
		[FieldOffset(0)]
		public ushort mission_bird_type_;
		[FieldOffset(2)]
		public ushort mission_bird_count_;
		[FieldOffset(4)]
		public ushort mission_time_;
		[FieldOffset(8)]
		public long mission_reward_;  //任务奖励
	};
	
	//完成任务
	[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
	public struct CMD_S_Compulete_Mission
	{
		/// <summary>
		/// chair_id_ fills bytes 0 to 1, bytes 2 to 7 are unused, and mission_reward_ fills 8 to
		/// 15.
		/// </summary>
		[FieldOffset(0)]
		public ushort chair_id_;
		[FieldOffset(8)]
		public long mission_reward_;
	};
	
	//解锁炮台
	public struct CMD_S_Unlock_Cannon
	{
		public ushort chair_id_;
		public ushort cannon_type_;
        public uint reward_gold_;
        public uint diamond_cost_;
	};
	
	//炮台等级升级
	public struct CMD_S_Level_Up_Score
	{
		public ushort chair_id_;
		public ushort level_;
		public ushort energy_count_;
		public ushort focus_count_;
		public uint daimond_count_;
		public uint user_level_;
	};

	//群发射击
	public struct CMD_S_Send_Group_Bullet
	{
		/// <summary>
		/// cannon_rote_ sits at 0 and count_ at 4; the three ushorts follow at 6, 8 and 10, and
		/// time_ sits at 12. The five 28-byte bullets start at 16, for 156 bytes in all, whatever
		/// count_ holds.
		/// </summary>
		public float cannon_rote_;
		public byte count_;
		public ushort cannon_type_;
		public ushort chair_id_;
		public ushort cannon_level_;
		public uint time_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public CMD_S_Single_Bullet[] group_bullet_;
	};
	
	//掉落物
	public struct CMD_S_Drop_Diamond_Item
	{
		public ushort chair_id_;
		public uint bird_id_;
		public ushort drop_diamond_count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DROP_ITEM_TYPE * 2)]
		public ushort[] drop_item_;
	};
	
	//发送路径鸟组合
	public struct CMD_S_Send_Path_Mix_Group_Bird
	{
		public uint id_;          //鸟儿ID，系统中唯一。
		public byte type_;        //鸟儿的种类。
		public byte head_;		//是否有头部
		public byte child_;		//是否有子部
		public byte child_count_;//子部鱼的数量
        public byte is_call_bird_;    //是否召唤鱼类型， 0:不是召唤的鱼  1:是召唤的鱼
        public byte item_;    //掉落的道具
		public ushort path_id_;     //路线ID。
		public byte path_type_;     //路线类型
		public float path_delay_;
		public Point path_offset_;
		public float elapsed_;    //已从这个路径中游过的时间，时间已经游完了的不发送。
		public uint time_;        //服务器的毫秒时间。
	};
	

	//死亡鱼掉落渔雷数量
	public struct CMD_S_Drop_YuLei
	{
		/// <summary>
		/// The 24-ushort array fills bytes 0 to 47, drop_gold_ fills 48 to 63, and bird_id_ sits at
		/// 64, for 68 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_YU_LEI_TYPE * 4 + 4)]
		public ushort[] drop_yulei_count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public uint[] drop_gold_;
		public uint bird_id_;
	};
	
	//使用渔雷
	public struct CMD_S_Use_Yu_Lei
	{
		public ushort chair_id_;
		public ushort cost_daimond_;
		public uint yulei_type_;
		public uint yulei_count_;
		public float CD_time_;
		public Point hit_pt_;
		public uint time_;
    };

    //使用渔雷结果
    public struct CMD_S_Yu_Lei_Result
    {
        public ushort chair_id_;
        public ushort remove_bird_count_;
        public uint catch_gold_;
        public uint yulei_type_;
        public uint yulei_count_;
        /// <summary>
        /// The two ushorts and three uints fill bytes 0 to 15, and the 128-uint id array adds 512
        /// bytes, for 528 in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = CMD_GameScene.MAX_BIRD_CATCH)]
        public uint[] bird_id_;
    };

	//掉落救济金
	public struct CMD_S_Relief_Gold
	{
		public ushort chair_id_;
		public uint relief_gold_;
        public float last_time_;    //时间
	};
	
	//增加救济金
	public struct CMD_S_Add_Relief_Gold
	{
		public ushort chair_id_;
		public uint relief_gold_;
	};
	
	
	//发送金箍棒鱼群
	public struct CMD_S_Send_Path_Shape_Bird
	{
		/// <summary>
		/// count_ takes 4 bytes and each embedded CMD_S_Send_Path_Bird is 44, so the layout is 4 +
		/// 200 * 44 = 8804 bytes. Any field change in CMD_S_Send_Path_Bird is multiplied 200 times
		/// here.
		/// </summary>
		public uint count_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
		public CMD_S_Send_Path_Bird[] path_bird_;
	};
	
	//即将进入场景
	public struct CMD_S_Scene_Coming
	{
		public uint bird_type_;
		public uint time_;
	};
	
	//呼叫炮台
	public struct CMD_S_Use_Hao_Jiao
	{
		public ushort chair_id_;
		public ushort cost_daimond_;
	};

	//呼叫失败
	public struct CMD_S_Hao_Jiao_FAILED
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] failed_info_;
	};
	
	//掉线重连状态空闲
	public struct CMD_S_StatusFree_Freeze_Bird
	{
		public uint bird_id_;
		public uint time_;
		public float freeze_left_time_;
	};
	
	//取消炮台破产状态
	public struct CMD_S_Canncle_Pochan
	{
		public ushort chair_id_;
	};

	//用户掉线空闲状态
	public struct CMD_S_StatusFree
	{
        /// <summary>
        /// Field order is the layout, so inserting or moving a field shifts every later offset,
        /// including role_objects and the trailing 2048-byte buffer.
        /// </summary>
        public byte scene_;                                  // 自己场景
		public int cell_score_;                              // 单位积分
		public int fire_interval_;                           // 子弹发射间隔时间
		public int fast_fire_interval_;                      // 急速子弹发射间隔时间
		public int buy_bullet_unit_;                         // 能买的子弹数量
        public int match_;                                    // 比赛类型
        public int match_start_;                              // 当前是否比赛开始
        public byte allow_cannon_level_;                        // 炮的等级倍数
        public byte is_shunwang;
        public int challenge_times;								//挑战次数（比赛场）
        public int middle_cannon_level;
        public int high_cannon_level;

        /// <summary>
        /// Holds four entries, the same count as GAME_PLAYER but written as a literal, so the two
        /// must be changed together.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMD_GameScene.Role_Net_Object[] role_objects;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] scene_name;                             // 场景名称

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] scene_bigbird;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] scene_hugebird;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] scene_chestbird;

		public byte bullet_ball_;                            //彩蛋鱼开火

        public uint server_time_;
        public ushort room_up_cannon_;							//房间炮台上限
        public ushort room_down_cannon_;						//房间炮台下限
		public int use_prop_tip_elapse_;
		public int tip_last_elapse_;

        /// <summary>
        /// info_size_ precedes a fixed 2048-byte buffer. The buffer always occupies 2048 bytes in
        /// the layout, independent of the value in info_size_.
        /// </summary>
        public int info_size_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public byte[] pBuffer;
	};

	//登录金币不足提示换炮台
	public struct CMD_S_Need_Change_Room
	{
		public ushort chair_id_;
		public byte change_type_gold_;		//true 金币太多  false 金币太少
	};
	
	//进入急速射击
	public struct CMD_S_Fast
	{
		public ushort chair_id_;
		public float last_time_;
		public ushort cost_daimond_;
	};
	
	//坐下
	public struct CMD_S_Sit_Down
	{
		public ushort chair_id_;
		public uint user_gold_;
		public ushort cannon_type_;
		public ushort cannon_level_;
		public uint diamond_;
		public uint vip_plus_;
	};

	//加速器
	public struct CMD_S_Vip_Plus
	{
		public ushort chair_id_;
		public ushort level_;
	};

	//掉落红星
	public struct CMD_S_Drop_Red_Star
	{
		public ushort chair_id_;
		public uint bird_id_;
		public ushort drop_count_;
		public ushort total_count_;
	};

	//掉落碎片
	public struct CMD_S_Drop_Festival_Fragment
	{
		public ushort chair_id_;
		public uint bird_id_;
		public ushort wActivitiesID;	//活动ID
		public ushort wFragmentID;		//碎片ID
		public uint nAddCount;			//增加总数
	};

	//掉落奖券
	public struct CMD_S_Drop_JiangQuan
	{
		public ushort chair_id_;			//掉落玩家椅子ID
		public uint bird_id_;				//鱼类型
		public uint bird_pos_x_;			//鱼死亡位置X
		public uint bird_pos_y_;			//鱼死亡位置Y
		public uint count_;					//掉落数量
	};

	//小游戏触发
	public struct CMD_S_Small_Game_Trigger
	{
		public ushort chair_id_;		//游戏触发信息
		public uint type_;
		public uint over_time_;
	};

	//小游戏请求返回
	public struct CMD_S_Small_Game_Open_Result
	{
		public ushort chair_id_;		//反馈玩家椅子ID
		public uint type_;				//游戏开启类型
		public ushort code_;	//返回数值. 0-成功 1-未知  2-CD时间 3-奖池不足， 4-正在其他游戏中 5玩家未拥有，6法术开始之后 7猜拳次数不足
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] failed_info_;
	};

	//猜拳开始
	public struct CMD_S_Mora_Start
	{
		public ushort chair_id_;
		public byte tie_continue_;		//平局后是否继续
		public uint innings_count_;			//猜拳开局数
		public uint innings_time_;		//每局猜拳的时间
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SMALL_GAME_MORA_INNINGS)]
		public uint[] reward_gold_;	//局数奖励金币
	};

	//猜拳开局
	public struct CMD_S_Mora_Inning
	{
		public ushort chair_id_;
		public uint inning_id_;			//局ID
		public uint inning_id_count_;	//局数（可选）
	};

	//猜拳雷局结果
	public struct CMD_S_Mora_Inning_Result
	{
		public ushort chair_id_;
		public uint inning_id_;			//局ID
		public byte system_aoto_;		//是否系統自動
		public byte fish_punch_;		//鱼的出拳 
		public byte player_punch_;		//玩家出拳 0无 1石头 2剪刀 3布
		public byte win_;				//0 平 1 玩家胜 2玩家負
		public uint win_gold_;			//胜利金币
		public uint win_gold_total_;	//胜利的炮积分
	};

	//猜拳结束
	public struct CMD_S_Mora_End
	{
		public ushort chair_id_;
		public byte force_end_;			//是否强制
		public uint play_inning_count_;	
		public uint win_inning_count_;	
		public uint win_gold_;			//胜利总和炮炮积分 
		public uint inning_gold_;		//胜利单局积分
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SMALL_GAME_MORA_INNINGS)]
		public uint[] win_reward_;	//每局奖励积分
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SMALL_GAME_MORA_INNINGS)]
		public byte[] fish_punches_;	//鱼出拳集合
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SMALL_GAME_MORA_INNINGS)]
		public byte[] player_punches_;	//玩家出拳
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SMALL_GAME_MORA_INNINGS)]
		public byte[] result_;	//比赛结果
	};

	//祈福开始
	public struct CMD_S_Lucky_Pool_Start
	{
		public ushort chair_id_;
		public uint hold_time_;			//持续时间
		public uint reserved_;			//保留字段
	};

	//祈福结束
	public struct CMD_S_Lucky_Pool_End
	{
		public ushort chair_id_;
		public uint total_gold_;		//获得总积分
		public uint reserved_;			//保留字段
	};
	
	//鱼池抽奖初始化
	public struct CMD_S_Golden_Param
	{
		public ushort chair_id_;
		public uint fish_count_;	//! 鱼的数量
		public uint golden_pool_;		//奖池总金额	
		public uint reserved_;			//保留字段
	};
    //鱼池抽奖配置
    public struct CMD_S_Golden_Raffle_Step
    {
        /// <summary>
        /// name_ is a fixed 32-byte buffer. The size of the nine prop_item_ entries comes from
        /// GlobalDef.tagPropItemInfo, so a change there resizes this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] name_;
        public uint step_type_;
        public uint fish_count_;
        public uint golden_pool_;
        public uint reward_count_;	//道具个数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public GlobalDef.tagPropItemInfo[] prop_item_;
    }

    //请求鱼池抽奖
    public struct CMD_C_Golden_Raffle
    {
        public uint step_type_;
    }


	//奖池增加
	public struct CMD_S_Golden_Pool_Add
	{
		public ushort chair_id_;
		public uint fish_num_;			//击杀的鱼数量
		public uint add_pool_;			//增加的奖池数量
		public uint total_pool_;		//总奖池
		public uint reserved_;			//保留字段
	};
	
	//鱼池抽奖结果
	public struct CMD_S_Golden_Raffle_Result
	{
		public ushort chair_id_;
		public uint step_type_;			//抽奖阶段
		public uint result_;			//抽奖结果
		public uint fish_num_;			//击杀的鱼数量
		public uint golden_pool_;		//总奖池
		public uint prop_id_;			//道具ID
		public uint prop_count_;		//道具数量
		public uint total_prop_count_;	//总道具数量
		public uint reserved_;			//保留字段
		/// <summary>
		/// faile_length_ sits just before the fixed 128-byte text buffer; the buffer keeps all 128
		/// bytes whatever that field holds.
		/// </summary>
		public uint faile_length_;		//抽奖失败提示字段长度
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] faile_info_;		//抽奖失败提示字段
	};

	///客户端命令结构
	//购买子弹
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 8)]
	public struct CMD_C_Buy_Bullet
	{
		/// <summary>
		/// Sequential with Size = 8 and a single long, so the body is exactly 8 bytes.
		/// </summary>
		public long count_;
	};
	
	//发射子弹
	public struct CMD_C_Fire
	{
		/// <summary>
		/// A float, a uint and an int, each 4 bytes, give 12 bytes with no padding.
		/// </summary>
		public float rote_;
		public uint time_;
		public int locking_bird_id_;
	};
	
	//改变炮台
	public struct CMD_C_Change_Cannon
	{
		public ushort cannon_type_;
		/// <summary>
		/// One ushort and two bytes give 4 bytes.
		/// </summary>
		public byte add_cannon_;
		public byte decrease_cannon_;
	};
	
	//结算
	public struct CMD_C_Account
	{
		public ushort chair_id_;
	};
	
	//时间校验
	public struct CMD_C_TimeCheck
	{
		public ushort chair_id_;
		/// <summary>
		/// time_ aligns to offset 4 after the ushort, so the struct is 8 bytes.
		/// </summary>
		public int time_;
	};
	
	//炮台等级升级
	public struct CMD_C_Cannon_Level
	{
		public ushort level_;
	};
	
	//充值
	public struct CMD_C_ReCha
	{
		public ushort chair_id_;
	};
	
	//购买满值子弹
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 8)]
	public struct CMD_C_Buy_Full_Bullet
	{
		/// <summary>
		/// Same 8-byte layout as CMD_C_Buy_Bullet, one long.
		/// </summary>
		public long count_;
	};
	
	//冰冻
	public struct CMD_C_Freeze_Fish
	{
		public uint time_;
	};
	
	//召唤Boss
	public struct CMD_C_Call_Boss
	{
		public uint time_;
	};
	
	//单个子弹结构
	public struct CMD_C_Fire_Single
	{
		public float rote_;
		/// <summary>
		/// A float and a uint give 8 bytes. CMD_C_Group_Fire embeds five of these.
		/// </summary>
		public uint locking_bird_id_;
	};
	
	//群发射击
	public struct CMD_C_Group_Fire
	{
		/// <summary>
		/// cannon_rote_ sits at 0 and count_ at 4, and time_ aligns to 8. The five 8-byte entries
		/// start at 12, for 52 bytes, whatever count_ holds.
		/// </summary>
		public float cannon_rote_;
		public byte count_;
		public uint time_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public CMD_C_Fire_Single[] fire_single_;
	};
	
	//使用渔雷
	public struct CMD_C_Use_Yu_Lei
	{
		/// <summary>
		/// The 12-byte Point comes first, then three uints, for 24 bytes.
		/// </summary>
		public Point hit_pt_;
		public uint yulei_type_;
		public uint yulei_count_;
		public uint time_;
	};
	
	//加速器
	public struct CMD_C_Cannon_Vip_Plus
	{
		public uint level_;
	};

	//小游戏支援
	public struct CMD_C_Small_Game_Support
	{
		public uint support_types_;		//支援多物奖水类型
	};

	//小游戏开始
	public struct CMD_C_Small_Game_Open
	{
		public uint type_;				//打开游戏类型
	};

	//玩家猜拳
	public struct CMD_C_Mora_Inning
	{
		public uint inning_id_;				//出拳轮数ID
		public byte player_punch_;			//玩家出拳 0无 1石头 2剪刀 3布		
	};

	//! 用户信息
	public struct CMD_C_User_Info
	{
		/// <summary>
		/// One uint and two fixed 64-byte buffers give 132 bytes.
		/// </summary>
		public uint dwClientIP;										//! 设备ID
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szMobileCode;									//机器码
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] szClientVersion;								//游戏版本
	};
	
	//!  渔雷购买
	public struct CMD_C_Yu_Lei_Apply
	{
		public uint yulei_type_;
		public uint yulei_count_;
	};
	
	//发送喇叭
	public struct CMD_C_GAME_MASTE
	{
		/// <summary>
		/// Before marshalling this out, message must hold exactly 128 elements, because the
		/// marshaller expects the declared ByValArray length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] message;
	};
	
	//自动发射返回
	public struct CMD_S_AutoFire
	{
        /// <summary>
        /// One byte followed by the 128-byte buffer gives 129 bytes.
        /// </summary>
        public byte success_;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] back_info_;
	}

	//分享有礼，领取奖励结果
	public struct CMD_S_ShareRewardResult
	{
		/// <summary>
		/// lCode and wCount come before a fixed run of ten tagPropItemInfo entries, and all ten
		/// slots are present whatever wCount holds.
		/// </summary>
		public int lCode;			//0  成功，-1失败
		public ushort wCount;		//礼包个数
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public GlobalDef.tagPropItemInfo[] PropItem;  //礼包道具
	}

	//聊天信息
	public struct CMD_S_Chat
	{
		/// <summary>
		/// chair_id_ is padded to 4, then the two uints follow, for 12 bytes.
		/// </summary>
		public ushort chair_id_;		//发送者椅子ID
		public uint emoticon_id_;		//表情ID
		public uint phrases_id_;		//话语ID
	}
	
	//发送聊天信息
	public struct CMD_C_Chat
	{
		/// <summary>
		/// Two uints, 8 bytes, with no chair field.
		/// </summary>
		public uint emoticon_id_;		//表情ID
		public uint phrases_id_;		//话语ID
	}

	//聊天信息
	public struct CMD_S_Chat_Fail
	{
		/// <summary>
		/// The ushort code and the 128-byte buffer give 130 bytes.
		/// </summary>
		public ushort failed_code_;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
		public byte[] failed_info_;
	}
}
