/*
 * Holds the client's shared settings as static members of one class: compile-time constants for
 * ports, store IDs, node, tag and layer names, Z offsets, math values and prompt text, beside
 * mutable static fields that other code sets at run time for build type, channel, device and
 * payment switches. No logic runs here beyond field initializers. The only derived values are the
 * fish scale slope and intercept and the string constants built by concatenation. Prompt templates
 * carry tokens, chiefly c_sReplaceText, that callers swap for real values before display.
 */
using UnityEngine;

public class Constant
{
	//应用类型
	public enum EnAppVersionType
	{
		Official = 0,           //正式
		BanHao = 1,             //版号测试
		IntranetTest = 2,       //内网测试
		LocalTest = 3,          //本地测试
		OutTest = 4             //外网测试
	}

	/// <summary>
	/// As a const this is folded into every use at compile time, so branches on it are settled when
	/// the code is built, not at run time.
	/// </summary>
	public const bool EnablePay = true;
	public const string c_sAPP_KEY = "YOUR_APP_KEY";
	/// <summary>
	/// Ports are ushort, so they range from 0 to 65535; the help server uses 9018 below.
	/// </summary>
	public const ushort c_uPort = 9008;
	public const int c_nQuDaoAli = 99;
	/// <summary>
	/// Starts with the c_sAPP_KEY text but, unlike that const, can be reassigned at run time; code
	/// reading this field sees a replacement, code reading the constant does not.
	/// </summary>
	public static string s_sGameKey = c_sAPP_KEY;		//网页接口签名用的应用key
	/// <summary>
	/// With the comment's rule and a room capacity of 100, rooms with fewer than 100 × 0.8 = 80
	/// players online come first.
	/// </summary>
	public const float c_fRoomCanInRateB = 0.8f;		//快速进房：在线人数低于容量的这个比例优先
	/// <summary>
	/// Game is const, so GameScene.c_iSceneGameID must itself be a compile-time constant, and its
	/// value is copied into callers when they are built.
	/// </summary>
	public static class EmSceneType
	{
		public const int Game = GameScene.c_iSceneGameID;		//游戏场景
	}

	//大厅域名
	public const string c_strHongkongIP = "login-ios.example";
	public const string c_strNewHongkongIP = "login-sh.example";

	//客服域名
	public const string c_strHelpServerAddress = "helpserver.example";
	public const ushort c_uHelpServerPort = 9018;

	//客服服务器类型
	public const ushort c_uHelfServerTypeTest = 0;
	public const ushort c_uHelfServerTypeIOSAppStore = 1;
	public const ushort c_uHelfServerTypeIOSCompany = 2;
	public const ushort c_uHelfServerTypeAndroidOfficial = 3;
	public const ushort c_uHelfServerTypeAndroidQuDao = 4;

	//充值商品ID
	public const string c_str60DiamondID = "yfdiamond60";
	public const string c_str180DiamondID = "yfdiamond180";
	public const string c_str300DiamondID = "yfdiamond300";
	public const string c_str600DiamondID = "yfdiamond600";
	public const string c_str980DiamondID = "yfdiamond980";
	public const string c_str1980DiamondID = "yfdiamond1980";
	public const string c_str6wGoldID = "yfgold6w";
	public const string c_str18wGoldID = "yfgold18w";
	public const string c_str30wGoldID = "yfgold30w";
	public const string c_str60wGoldID = "yfgold60w";
	public const string c_str98wGoldID = "yfgold98w";
	public const string c_str198wGoldID = "yfgold198w";

	public static EnAppVersionType s_enAppVersionType = EnAppVersionType.Official;

	//自测自坐
	public static bool s_bSelfTestSelfSit = false;

	//本应用版本
	public static int s_nTargetVersion = 0;
	public static int s_nQudaoVersion = 1;

	//自测
	public static bool c_bSelfTest = false;
	//IOS是否为5s
	public static bool s_bIsIphone5s = false;
	//IOS是否为X
	public static bool s_bIsIphoneX = false;

	//系统网络状态
	public static int s_nAppInternetReachability = 0;
	//支付是否关闭
	public static bool s_bCanBuyLeiByGold = false;

	#region 服务器配置
	//服务器域名，本地ip
	public static string s_sIP = "logon.example";
	//支付类型
	public static int s_nQuDaoPayType = 0;
	//unionid
	public static int s_nQuDaoUnionid = 0;
	//siteid
	public static int s_nQuDaoSiteid = 0;
	//是否显示充值帮助
	public static int s_nQuDaoShowResult = 0;
	//大厅服务器参数
	public static int c_nSiteid = 0;
	/// <summary>
	/// Set apart from c_nSiteid and c_nUnionid; assigning those two does not change this string.
	/// </summary>
	public static string s_sUnionSiteid = "0-0";
	public static int c_nUnionid = 0;
	#endregion

	//应用版本信息
	public static string s_sApplicationVersion = string.Empty;
	//应用版本信息(不带SITEID)
	public static string s_strApplicationVersionNoSite = string.Empty;
	//大厅连接服务器是否成功
	public static bool s_bIsCheck = false;
	//超人瑞狗支付暂时关闭
	public static bool s_bRuiGouEnable = false;
	//原宿支付暂时关闭
	public static bool s_bYuanXiaoEnable = false;
	//话费柒紫支付
	public static bool s_bHuaFeiQiZiEnable = true;
	//网站首页地址
	public static string WebUrl = string.Empty;
	//活动列表地址
	public static string ActivitysUrl = string.Empty;
	//客服服务器类型
	public static ushort s_uHelfServerType = c_uHelfServerTypeTest;
	//渠道开关配置
	static public bool s_bCancelRedPacket = true;
	/// <summary>
	/// Channel switches with their defaults; as plain statics, a value set once stays for the rest
	/// of the process unless reassigned.
	/// </summary>
	static public bool s_bUseUserCenter = true;
	static public bool s_bOpenDataeyeStatistic = true;
	static public bool s_bEnableFestival = true;
	static public bool s_bEnableAutoFire = true;
	static public bool s_bEnableSend = false;
	/// <summary>
	/// One ID per platform, Android then iOS, kept as mutable strings so they can be replaced at
	/// run time.
	/// </summary>
	static public string s_strBuglyAPPIDAndroid = "YOUR_BUGLY_APP_ID_ANDROID";
	static public string s_strBuglyAPPIDIOS = "YOUR_BUGLY_APP_ID_IOS";
	//是否从登录进入
	static public bool s_bFromLogin = true;

	//--------------keys----------------
	public static float Exe_Width_RealRate = 1;
	public static float Exe_Height_RealRate = 1;

	public static float s_fMaxZLength = 100;                             //每条鱼Z轴最大高度
	public static float s_fMinScale = 0.58f;                             //鱼的最小缩放值
	public static float s_fMaxScale = 1f;                                //鱼的最大缩放值
	/// <summary>
	/// Taken with r_fScaleRateB as the slope and intercept of a line over Z: K = -(1 − 0.58) / 100
	/// = -0.0042, so z = 0 gives 1 and z = 100 gives 1 − 0.42 = 0.58, the minimum scale. Static
	/// initializers run in textual order, so the three fields above are already set; the result is
	/// fixed once, and later changes to them do not update it.
	/// </summary>
	public static readonly float r_fScaleRateK = -(s_fMaxScale - s_fMinScale) / s_fMaxZLength;
	/// <summary>
	/// Captured once at initialization, like the slope above.
	/// </summary>
	public static readonly float r_fScaleRateB = s_fMaxScale;

	public static float s_fCameraFishTan = 1f;
	public static float s_fCloneScaleK = 1f;
	public static Vector2 s_v2InSceneX = new Vector2(2, 127);
	public static Vector2 s_v2InSceneY = new Vector2(2, 72);

	/// <summary>
	/// Reference size as compile-time constants; OriScreenWidth and OriScreenHeight below are ints
	/// that stay 0 until assigned.
	/// </summary>
	public const int Exe_Width = 1280;   //实际app的默认宽
	public const int Exe_Height = 738;   //实际app的默认高
	/// <summary>
	/// Both evaluate at compile time to 0.1f.
	/// </summary>
	public const float Exe_Width_Ratio = 1 * 0.1f;
	public const float Exe_Height_Ratio = 1 * 0.1f;

	//裁剪前全屏宽高
	public static int OriScreenWidth;
	public static int OriScreenHeight;

	public static bool s_bReverseView = false;

	public const string dataPath = "/dorvinixData/";                        //存储文件路径
	public const string cfgName = "/ucg.ast";               //存储文件名

	//--------------资源及UI节点名----------------
	public const string fishBase = "FishBase";
	public const string uiBase = "UIBase";
	/// <summary>
	/// Values with a slash name a nested child below a parent object, the path form Unity's
	/// Transform.Find accepts; renaming a node in a scene or prefab means updating the matching
	/// string here.
	/// </summary>
	public const string ui_Name = "Goldinfo/Name";
	public const string ui_Gold = "Goldinfo/Gold";
	public const string ui_Cost = "LvBg/Cost";
	public const string ui_CostNum = "num";
	public const string BtnStart = "BtnStart";

	/// <summary>
	/// Start false and are set at run time; as statics they outlive scene loads until the process
	/// ends or code resets them.
	/// </summary>
	public static bool s_bIsFirstOpenTheDay = false;                   //是否第一次登录
	public static bool s_bHasShowNotice = false;                       //是否显示过公告
    #region 鱼字体框UI参数
    /// <summary>
    /// With these numbers a fish of type 50 or above has a 5% chance of a dialog, 20 of cooldown
    /// between dialogs and 5 of display for each.
    /// </summary>
    public static float s_fFishDialogRate = 0.05f;                     //鱼出现字体框的概率
	public static int s_iFishDialogMinType = 50;                       //鱼出现字体框的最小类型
	public static float s_fShowDialogCD = 20f;                         //鱼出现字体框的冷却时间
	public static float s_fDialogExistTime = 5;                        //每个字体框持续时间

	#endregion
    #region 炮弹爆炸特效UI参数
	/// <summary>
	/// Vector3 is a struct, so code that copies one of these fields gets its own value, while
	/// writing the field itself changes it for every later reader.
	/// </summary>
	public static Vector3 s_v3CleanFishSize = new Vector3(4f, 4f, 4f);
	public static Vector3 s_v3SmallCleanFishSize = new Vector3(8f, 8f, 8f);
	/// <summary>
	/// Depth order set by these constants: coin timer at -5, lightning at -2, explosion and clone
	/// offset at 0, black hole at 15.
	/// </summary>
	public const float c_fBoomExplodeZ = 0;                            //子弹爆炸音效特效的Z轴坐标
	public const float c_fHeiDongZ = 15;                               //黑洞Z轴坐标
	public const float c_fCloneGoZ = 0;                                //鱼、子弹等Z轴Offset
	public const float c_fBoomCoinZ = -5f;                             //爆出钱计时器的Z轴
	public const float c_fLightningZ = -2f;                            //闪电图片Z轴

	#endregion	

	/// <summary>
	/// Holds the same -5 as c_fBoomCoinZ but is a separate constant, so changing one does not move
	/// the other.
	/// </summary>
	public const float c_fBoomCoinFxZ = -5.0f;                         //子弹爆炸音效特效的Z坐标
	/// <summary>
	/// Four timing points in ascending order, 35, 50, 80 and 300, for coin effect stages 0 to 3.
	/// </summary>
	public static int s_iBoomCoinFx0Time = 35;						   //金币特效出现时间点
	public static int s_iBoomCoinFx1Time = 50;
	public static int s_iBoomCoinFx2Time = 80;
	public static int s_iBoomCoinFx3Time = 300;

	public static int s_iShowColorRingTime = 41;                       //5彩光环持续时间

    #region --------------UI KEYS----------------
    public const string c_sBulletPrice = "BulletPrice";
    #endregion
    
    #region --------------Fish Keys----------------
    /// <summary>
    /// The stored key is "BirdPrice", not "FishPrice"; keyed lookups compare this string, so the
    /// constant's name can change freely but its value cannot.
    /// </summary>
    public const string c_sFishPrice = "BirdPrice";                    //与服务器同步鱼id为field的价格，服务器倍率下发倍率宿主

    #endregion

    #region --------------NGUI 窗口 Key ----------------
    public const string c_sVipPlus = "VipPlus";
    #endregion

    //--------------hashtable keys----------------
    public const int c_nShiRenYuPathAddPoint = 9;                     //++motion
    public const string FishBody = "FishBody";                        //鱼的身体
    public const string FishRendererBody = "Body";                    //鱼的SkinnedMeshRenderer渲染器
    public const string FishAdditions = "Additions";                  //鱼的容器
    public const string FlashGo = "flash";                            //gameobject名   闪动中的鱼
    public const string Catchfish = "catch";						  //gameobject名   可捕获的鱼
    public const string BulletSprite = "bulletsp";					  //gameobject名   子弹模型
    public const float c_fStartFishZPos = 0;                          //鱼生成的原始位置Z

    public const string c_sFishPointAdd = "PointAdd";

    //--------------Layer----------------
    public const string LayerWepon = "Wepon";                         //炮塔Layer层

    //--------------针对场景GameObject命名----------------
    public const string ChildWepon = "Wepon";                         //场景中的炮台节点，方便查找，测试通过
    public const string PlayerGo = "Player";                          //场景中的Player节点，方便赋值，测试通过
    public const string CameraFish = "CameraFish";                    //场景中的鱼相机，方便赋值，测试通过
    public const string CameraFire = "CameraFire";                    //场景中的炮相机，方便赋值，测试通过

    //--------------Tag----------------
    public const string TagBullet = "Bullet";                         //子弹
    /// <summary>
    /// Unity compares tags by exact, case-sensitive name, and a tag has to be defined in the
    /// project before objects can be given or compared against it.
    /// </summary>
    public const string TagNet = "Net";                               //网
    public const string TagFish = "Fish";                             //鱼
    public const string TagFishClone = "FishClone";                   //克隆鱼
    public const string TagTerrain = "Terrain";                       //地形
    public const string TagUI = "UI";                                 //UI
    //------------Tag Ex-------------
    public const string TagWepon = "Wepon";                           //武器
    public const string TagUINoFire = "UINoFire";                     //禁止发射炮弹的UI界面
    public const string TagPlazaUIRoomItem = "PlazaUIRoomItem";       //大厅房间Item

    public const int c_nInsteadOf = 9999;

    //---------鱼特效移动路径参数------------
	public const float c_fCameraFishAngle = 30f;
	public const float c_fOneLayerZSize = 100f;
	public const int c_iChangeSceneSpeedRate = 8;
	
	/// <summary>
	/// If the period is in seconds, 1 / 0.065 ≈ 15.4 server message frames per second.
	/// </summary>
	public const float c_fTimeDelta = 0.065f;                         //ServerMsgLoop 帧周期

	//------------数学常量------------
	public const float M_PI = 3.1415927f;
	/// <summary>
	/// Single-precision π/2, π/4, 1/π and 2/π; M_H2PI is π/180, the degrees-to-radians factor, so
	/// the 30° camera angle is 30 × 0.017453292 ≈ 0.5236 rad.
	/// </summary>
	public const float M_PI_2 = 1.5707964f;
	public const float M_PI_4 = 0.7853982f;
	public const float M_1_PI = 0.31830987f;
	public const float M_2_PI = 0.63661975f;
	public const float M_H2PI = 0.017453292f;

	//------------NGUI字体------------
	public const string c_sHeadUIContain = "1_h";						//头像头
	public const string c_sGoldNumContain = "2_numgold";				//鱼币头
	public const string c_sSilverNumContain = "3_numsilver";			//话费券头
	public const string c_sCannonNumContain = "4_cannonrate";			//炮倍
	public const string c_sRoomGoldNumContain = "5_roomgoldnum_";		//房间上下分值
	public const string c_sColorRingNumContain = "6_colorringnum_";		//5彩光环

	//-----------背景图片----------------
	public const string c_sBGName = "back";								//背景图片
	public const string c_sLinePathName = "linepath";					//运鱼线


    #region 提示语
    /// <summary>
    /// Prompt text shown as-is; being const, it is copied into each assembly that uses it, so a
    /// change takes effect only after those are rebuilt.
    /// </summary>
    public const string c_sPayDisable = "当前无法使用支付功能！";
	public const string c_sPayPriceError = "支付价格错误";
	public const string c_sXSKOverTime = "新手卡兑换超时";
	public const string c_sConnectWebError = "请求数据失败，请检查网络连接或稍后再试！";
	public const string c_sWebDataParsingError = "数据解析失败，请检查网络连接或稍后再试！";
	public const string c_sUserLogonFailText = "登录失败！";		//用户登录登录函数提示
	public const string c_sNetInterruptText = "网络连接中断！";
	public const string c_sLogonRoomErrorText = "连接房间失败！";
	public const string c_sLogonRoomFailText = "房间登录失败！";
	public const string c_sConnectServerErrorText = "连接服务器失败，请检查网络或者稍后再试！";
	public const string c_sNoWXText = "系统检测到您未安装微信，暂时无法使用微信登录功能！";
	public const string c_sNoWXNoShare = "系统检测到您未安装微信，无法使用分享功能！";

	public const string c_sKeepOutPanelTextConnect = "努力连接中...";
	public const string c_sInvalidPhoneText = "请输入正确的手机号";
	public const string c_sInvalidAccountOrPwdText = "用户名或密码不能为空！";
	public const string c_sHideOnlineCountText = "在线人数无法统计";
	public const string c_sNoFittingRoomText = "没有找到合适的房间，请稍后再试！";
	public const string c_sNoPhoneText = "请输入手机号和验证码";
	/// <summary>
	/// The "XXX" here is the same token as c_sReplaceText, written out by hand instead of
	/// concatenated.
	/// </summary>
	public const string c_sVIPNeedText = "VIPXXX以上可领取";
	/// <summary>
	/// Token that the templates below concatenate in and callers swap for a value, e.g.
	/// c_sLevelUpTip with 5 in place of XXX reads "您已升到5级". Changing this token changes every
	/// concatenated template at compile time, but not c_sVIPNeedText, which spells XXX literally.
	/// </summary>
	public const string c_sReplaceText = "XXX";					//替换字段
	public const uint c_uIgnoreColorLength = 25;				//消息维护目标时自动隐去颜色字符

	public const string c_sFriendSendMailTitle = "好友赠送";						//好友赠送邮件默认标题
	/// <summary>
	/// Unity rich-text color tags wrap the token; the name appears colored only in labels that
	/// render rich text.
	/// </summary>
	public const string c_sFriendSendFreeGoldContent = "亲爱的玩家：\n　　您的好友[<color=#F76400FF>" + c_sReplaceText + "</color>]赠送了您一份鱼币礼物！";	//好友赠送鱼币默认内容
	public const string c_sFriendSendYuLeiContent = "亲爱的玩家：\n　　您的好友[<color=#F76400FF>" + c_sReplaceText + "</color>]赠送了您一份鱼雷礼物！";//好友赠送鱼雷默认内容
	/// <summary>
	/// Four tokens: XXX from c_sReplaceText plus literal YYY, ZZZ and MMM, so filling only XXX
	/// leaves the other three visible.
	/// </summary>
	public const string c_sQuickUnlockText = "此房间需要达到<color=#D24A00FF>" + c_sReplaceText + "</color>倍炮才能进入，您目前是<color=#D24A00FF>YYY</color>倍炮，可花费<color=#D24A00FF>ZZZxMMM</color>一键解锁，是否解锁？";
	public const string c_sAddFriendApplySuc = "添加好友发送成功！";                                                                                                //好友申请成功提示语
	public const string c_sAddFriendApply = "添加<color=#F76400FF>" + c_sReplaceText + "</color>为好友";                                                             //好友申请标题
	public const string c_sTimeDoneClose = "（" + c_sReplaceText + "秒后自动关闭）";                                                                                 //物品不足，一定时间后自动关闭
	public const string c_sTipSendGiftSure = "确定把以下物品送给<color=#EF5400FF>" + c_sReplaceText + "</color>？";                                                   //赠送物品确认
	public const string c_sFirstFillGold = "尊敬的VIP玩家，系统已为您补上" + c_sReplaceText + "鱼币！";                                                              //餐厅补充鱼币提示语
	public const string c_sTipBecomeVip = "是否成为VIP，开启赠送特权？";                                                                                             //开启VIP特权提示语
	public const string c_sTipNoItem = "你还未获得<color=#E03533FF>" + c_sReplaceText + "</color>，立即前往游戏获得吧！";                                           //物品不足提示语
	public const string c_sSendFriendGoldSuc = "免费成功给好友赠送了" + c_sReplaceText + "鱼币！";                                                                   //免费赠送鱼币成功提示语
	public const string c_sSendFriendYuLeiSuc = "鱼雷赠送成功！";                                                                                                   //免费赠送鱼雷成功提示语
	public const string c_sPropCountLessToSale = "道具数量不足，无法出售！";                                                                                         //道具数量不足提示
	public const string c_sPropSaleSuc = "卖出成功，获得<color=#FFD218FF><size=30>" + c_sReplaceText + "</size></color>鱼币";                                       //背包出售道具成功提示
	public const string c_sBuySuc = " 购买成功！";                                                                                                                  //背包购买道具成功提示
	public const string c_sFriendRegretApply = "[<color=#F76400FF>" + c_sReplaceText + "</color>]同意了您的好友请求！";                                             //好友回复语
	public const string c_sInvalidPlayerID = "无效的玩家ID！";                                                                                                      //无效玩家ID
	public const string c_sDefultAddFriendTip = "很高兴认识你！";                                                                                                   //默认添加好友留言语
	public const string c_sIDText = "ID:" + c_sReplaceText;                                                                                                         //个人信息ID显示
	public const string c_sTipTimeDone = "（" + c_sReplaceText + "秒后自动关闭）";                                                                                  //自动关闭计时器显示
	public const string c_sMailDeleteAllSure = "确定要删除所有邮件吗？";                                                                                            //邮件删除全部确认
	public const string c_sMailDeleteSelectSure = "确定要删除所有选中的邮件吗？";                                                                                   //邮件删除选中确认
	public const string c_sSendPropErrorTip = "请输入正确的受赠者ID号及赠送数量！";                                                                                 //赠送物品数据错误
	public const string c_sSendPropNumErrorTip = "当日剩余可赠送数量不足！";                                                                                        //赠送物品数据超出
	public const string c_sYueKaUnit = "/天";                                                                                                                       //月卡单位
	public const string c_sGoldDiamondUnit = "个";                                                                                                                  //鱼币云钻单位
	public const string c_sPropNameGold = "鱼币";                                                                                                                  //道具名称鱼币
	public const string c_sPropNameDiamond = "云钻";                                                                                                                //道具名称云钻
	public const string c_sPropNameJiangQuan = "奖券";                                                                                                              //道具名称奖券
	public const string c_sPropNameHuaFeiQuan = "话费券";                                                                                                           //道具名称话费券
	/// <summary>
	/// These price templates differ only in spacing and unit word around XXX, e.g. for 6,
	/// c_sSCSellYuan gives "6 元" and c_sYuan gives "6元".
	/// </summary>
	public const string c_sSCGiveYunZuan = "首充赠送 " + c_sReplaceText + " 云钻";                                                                                  //首充赠送云钻
	public const string c_sSCSellYunZuan = c_sReplaceText + " 云钻";                                                                                                //云钻售价
	public const string c_sSCGiveWanYubi = "首充赠送 " + c_sReplaceText + " 万鱼币";                                                                                //首充赠送万鱼币
	public const string c_sSCSellWanYubi = c_sReplaceText + "万";                                                                                                   //万鱼币售价
	public const string c_sSCSellYuan = c_sReplaceText + " 元";                                                                                                     //元
	public const string c_sYuan = c_sReplaceText + "元";                                                                                                            //元
	public const string c_sPropUnitDiamondPriceText = c_sReplaceText + "云钻";                                                                                      //售价
	public const string c_sPropUnitGoldPriceText = c_sReplaceText + "万鱼币";                                                                                        //售价
	public const string c_sPropBuyYunZuan = c_sReplaceText + "云钻";                                                                                                 //售价
	public const string c_sPropSellYubi = c_sReplaceText + "鱼币";                                                                                                   //售价
	public const string c_sPropSellWanYubi = c_sReplaceText + "万鱼币";                                                                                              //售价
	public const string c_sVipText = "VIP " + c_sReplaceText ;                                                                                                      //VIPXXX
	public const string c_sNoConditionText = "无限制";                                                                                                              //无限制
	public const string c_sReliefGoldGotTip = "恭喜成功领取" + c_sReplaceText + "鱼币!";                                                                            //领取救济鱼币提示
	public const string c_sLevelUpTip = "您已升到" + c_sReplaceText + "级";                                                                                         //升级提示
	
	public const string TipsWelcom = "欢迎你加入游戏喵";
	public const string TipsPay = "您没有足够的鱼币来上分，是否充值？";
	/// <summary>
	/// The VIP levels and the 5000 and 50000 gold thresholds here are fixed inside the text.
	/// </summary>
	public const string VIPTipsPool = "升级炮塔失败，您不满足升级炮塔的条件！升级2级炮塔需要VIP_2_级，升级3级炮塔需要VIP_3_级。";
	public const string NotAllowPool = "亲，低级场不允许升级炮塔，您需要进入中级场使用此功能。";
	public const string TipAddFail = "加炮失败，您不满足加炮的条件。加到_100_炮需要入座鱼币达到 5000，加到_500_炮需要入座鱼币达到50000。";
	/// <summary>
	/// NullString and NullStringVIP are runs of whitespace of different lengths, not empty strings.
	/// </summary>
	public const string NullString = "													";
	public const string NullStringVIP = "								";

	public const string c_sRoomScoreMinTip = "亲爱的用户，进入本房间至少需要" + c_sReplaceText + "鱼币，您的鱼币不够，不能进入游戏！";
	public const string c_sRoomInMinTip = "亲爱的用户，对不起，您的炮台等级小于" + c_sReplaceText + "，不能进入游戏！";
	public const string c_sRoomInMaxTip = "您的炮台等级大于" + c_sReplaceText + "，试试其他房间吧！";
	public const string c_sChangeCannonFail = "升级失败，请先解锁炮";
	/// <summary>
	/// Mixes c_sReplaceText with literal YYY and ZZZ (c_sPackagePropSellContent uses YYY only); the
	/// + across lines still makes one compile-time constant.
	/// </summary>
	public const string c_sPackagePropSendContent = "确定将<color=#e12600><size=24>" + Constant.c_sReplaceText + "</size></color>个<color=#e12600><size=24>【" +
		"YYY" + "】</size></color>赠送给玩家<color=#0063b6><size=24>ZZZ</size></color>?";
	public const string c_sPackagePropSellContent = "确定将<color=#e12600><size=24>" + Constant.c_sReplaceText + "</size></color>个<color=#e12600><size=24>【" +
		"YYY" + "】</size></color>卖出?";

	public const string c_sTeHuiButtomPrice = "限时" + c_sReplaceText + "元，限购一次";
	public const string c_sGongZhongHao = "91y快乐捕鱼大师";
	public const string c_sNoLingQuLiShi = "暂时没有查询到你有领取记录";
	public const string c_sZhiShengButtomPrice = "惊爆价" + c_sReplaceText + "元!";

	/// <summary>
	/// Two tokens inside nested color and size tags: XXX for the number of vouchers spent and YYY
	/// for the item name.
	/// </summary>
	public const string c_sQueDingLingQuTip = "<color=#002E6D><size=25>您确定消耗</size></color><color=#FF0802><size=25>" + c_sReplaceText + "</size></color>" +
	"<color=#002E6D><size=25>话费券领取</size></color>【<color=#FF0802><size=25>" + "YYY" + "</size></color>】？";
	public const string c_sHuaFeiBuZuTip = "您的话费券不足，前往游戏获得更多话费券吧！";
    #endregion
	//奖池积累鱼币
    public const string c_sKeChouJiangInfo = "您的奖池鱼币数量只能在" + c_sReplaceText + "段位参与抽奖！";
	public const string c_sQuChouJiangInfo = "您已满足抽奖条件，快去抽奖吧！";
	public const string c_sDaiChouJiangInfo = "捕获奖金鱼可继续累积奖池鱼币！";

	//实名认证
	public const string c_sRealNameInfo = "按照文化部要求，未实名认证将无法正常游戏。是否继续实名认证？";
}
