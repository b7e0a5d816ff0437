/*
 * Loads and indexes the game's assets at startup and before each scene load, filling the many
 * static lookup tables that other code reads. On Awake a single persistent instance caps the disk
 * cache, registers sprite-name prefixes and runs CheckFileList. CheckFileList compares the
 * packaged version file with the locally saved file list, clears the download cache when they
 * differ, then reads the bundle manifest and splits bundle names into a login list and a game
 * list. StartLoadAssets later picks the list for the target scene through CheckLoadRes, and
 * LoadGameAssets and LoadAssets then walk that list one bundle at a time by index, passing each
 * bundle's assets to a Save method chosen by a substring of the bundle name. The login path also
 * pulls sprite prefabs and text configs from Resources, sending sprites to tables by their numeric
 * name prefix and parsing configs into key/value tables where the first value for a key wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENLADOR;
/// <summary>
/// 无名游戏平台资源加载研究
/// 思路：1：加载Hikktest资源包，获取最新资源文件名记下对应不同类型,若无Hikktest，则读取本地版本文件
///       2：对比本地版本文件，如果不一样，则清除cache，并保存最新的Hikktest文件名到本地
///       3：进入游戏，加载要使用的资源，这样每次本机上版本的文件会比较新
/// </summary>
public class AssetsLoadCtr : MonoBehaviour
{
    /// <summary>
    /// Prefix put on this loader's log lines so they can be found in the console.
    /// </summary>
    private const string TAG = "AssetsLoadCtr-> ";
    /// <summary>
    /// Loading-screen tip lines. Both the bundle "LoadTips" asset and the Resources reader clear
    /// this list before refilling it, so only the most recent source remains.
    /// </summary>
    public static List<string> s_liLoadTipText = new List<string>();
    /// <summary>
    /// Keyed by the trimmed path-asset name. Names starting with "9_" are parsed by
    /// ReadShiRenYuPath and all other names by ReadPath.
    /// </summary>
    public static Dictionary<string, List<PathPointItem>> s_dtyPaths
        = new Dictionary<string, List<PathPointItem>>();        //鱼的路径
    public static Dictionary<string, AudioClip> s_dtyFishAudios
        = new Dictionary<string, AudioClip>();                  //鱼的音频
    public static Dictionary<string, AudioClip> s_dtyEffAudios
        = new Dictionary<string, AudioClip>();                  //子弹.特效.背景音频
    /// <summary>
    /// Filled from bundle audio and from the Resources "AudioNoPack" folder, keyed by trimmed clip
    /// name. When two clips share a name, the one loaded first stays.
    /// </summary>
    public static Dictionary<string, AudioClip> s_dtyGameAudios
        = new Dictionary<string, AudioClip>();                  //游戏界面音频
    /// <summary>
    /// Filled from bundles whose name contains "prefabfish_", keyed by trimmed prefab name.
    /// </summary>
    public static Dictionary<string, GameObject> s_dtyFishPrefabs
        = new Dictionary<string, GameObject>();                 //鱼的预制件
    /// <summary>
    /// Only textures whose trimmed name contains "back" (case-sensitive) are stored. All other
    /// textures in a "spritebg_" bundle are ignored.
    /// </summary>
    public static Dictionary<string, Texture> s_dtyBgTextures
        = new Dictionary<string, Texture>();                    //背景图片
    /// <summary>
    /// Keys are sprite names with the "101_" prefix and any ".Dither" removed, so a sprite named
    /// "101_7" is stored under "7". The other sprite tables follow the same rule with their own
    /// prefix.
    /// </summary>
    public static Dictionary<string, Sprite> s_dtyGoldNumSp
        = new Dictionary<string, Sprite>();                     //金币数字精灵
    public static Dictionary<string, Sprite> s_dtySilverNumSp
        = new Dictionary<string, Sprite>();                    //银币数字精灵
    public static Dictionary<string, Sprite> s_dtyCannonNumSp
        = new Dictionary<string, Sprite>();                     //炮弹数字精灵
    public static Dictionary<string, Sprite> s_dtyRoomGoldNumSp
        = new Dictionary<string, Sprite>();                     //渔场倍率数字精灵
    public static Dictionary<string, Sprite> s_dtyHeadImgSp
        = new Dictionary<string, Sprite>();                     //头像图片
    public static Dictionary<string, Sprite> s_dtyColorRingNum
        = new Dictionary<string, Sprite>();                     //连珠炮倍率
    public static Dictionary<string, Sprite> s_dtyLuckyRingNum
        = new Dictionary<string, Sprite>();                     //守财猪特效倍率
    public static Dictionary<string, Sprite> s_dtyBaoJiTimeNum
        = new Dictionary<string, Sprite>();                     //暴击时间
    /// <summary>
    /// Keys are a running counter assigned in line order, so the first non-trivial line of
    /// FishDialog gets 0, the next gets 1, and so on.
    /// </summary>
    public static Dictionary<int, string> s_dtyFishDialog
        = new Dictionary<int, string>();                        //鱼的语录
    /// <summary>
    /// Holds GameCfg entries that match none of the price, VipPlus or BirdName rules, with keys and
    /// values trimmed and kept as strings.
    /// </summary>
    public static Dictionary<string, string> s_dtyGameCfg
        = new Dictionary<string, string>();                     //游戏配置表
    /// <summary>
    /// Unlike bullet prices, the key keeps the full config name including "BirdPrice".
    /// </summary>
    public static Dictionary<string, int> s_dtyFishPrice
        = new Dictionary<string, int>();                        //鱼的金额
    /// <summary>
    /// The key is the config name with "BulletPrice" removed, so "BulletPrice3=100" becomes key "3"
    /// with value 100.
    /// </summary>
    public static Dictionary<string, int> s_dtyBulletPrice
        = new Dictionary<string, int>();                        //子弹金额
    /// <summary>
    /// Keyed by the number that follows "shape_" in the text-asset name.
    /// </summary>
    public static Dictionary<int, Shape> s_dtyShape
        = new Dictionary<int, Shape>();
    /// <summary>
    /// Keyed by the config name with "VipPlus" removed. Values are parsed as unsigned integers.
    /// </summary>
    public static Dictionary<string, uint> s_dtyVipPlus
        = new Dictionary<string, uint>();
    /// <summary>
    /// Keyed by the config name with "BirdName" removed. Values are the trimmed text after '='.
    /// </summary>
    public static Dictionary<string, string> s_dtyFishName
        = new Dictionary<string, string>();
    /// <summary>
    /// These six prefabs come from "prefabother_" bundles by exact name match, and CheckPrefabLost
    /// reports any that are still null. A later prefab with the same name replaces an earlier one.
    /// </summary>
    public static GameObject s_goCoinModels = null;
    public static GameObject s_goFishDialog = null;
    public static GameObject s_goTipGoldNum = null;
    public static GameObject s_goTipSilverNum = null;
    public static GameObject s_goRoomFishList = null;
    public static GameObject s_goBulletNet = null;
    public static Texture2D s_textureIcon = null;
    public static Dictionary<string, Sprite> s_dtyRoomNameSp
        = new Dictionary<string, Sprite>();                     //渔场名称精灵
    public static Dictionary<string, Sprite> s_dtyRoomCannonRateNumSp
        = new Dictionary<string, Sprite>();                     //炮弹倍数精灵
    public static Dictionary<string, Sprite> s_dtyMailReadStateSp
        = new Dictionary<string, Sprite>();                     //邮件已读精灵
    public static Dictionary<string, Sprite> s_dtyRoomIslandNameSp
        = new Dictionary<string, Sprite>();                     //渔场海域名精灵

    //Room>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
    public static Dictionary<string, Sprite> s_dtyRankingSp
        = new Dictionary<string, Sprite>();                     //排行单页精灵
    public static Dictionary<string, Sprite> s_dtyVipSp
        = new Dictionary<string, Sprite>();                     //vip等级精灵
    public static Dictionary<string, Sprite> s_dtyRankingLevelNumSp
        = new Dictionary<string, Sprite>();                     //玩家等级精灵
    public static Dictionary<string, Sprite> s_dtyRankingGoldNumSp
        = new Dictionary<string, Sprite>();                     //玩家金币精灵
    public static Dictionary<string, Sprite> s_dtyRankingNumSp
        = new Dictionary<string, Sprite>();                     //玩家排名
    public static Dictionary<string, Sprite> s_dtyVipPaoSp
        = new Dictionary<string, Sprite>();                     //vip炮倍率>>>
    public static Dictionary<string, Sprite> s_dtyVipPaoNameSp
        = new Dictionary<string, Sprite>();                     //vip炮名称
    public static Dictionary<string, Sprite> s_dtyFriendVipSp
        = new Dictionary<string, Sprite>();                     //好友vip等级精灵
    public static Dictionary<string, Sprite> s_dtyVipPlusSp
        = new Dictionary<string, Sprite>();                     //vip加成等级精灵
    public static Dictionary<string, Sprite> s_dtyVipPayNumSp
        = new Dictionary<string, Sprite>();                     //累计支付精灵
    public static Dictionary<string, Sprite> s_dtyYueKaLeftDayNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyYueKaLeftHourNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyResLoadFishSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyResLoadFishSp2
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyResLoadDotSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyTeHuiNumSp
        = new Dictionary<string, Sprite>();                     //特惠数字
    public static Dictionary<string, Sprite> s_dtyLianXuLoginRewardBgSp
        = new Dictionary<string, Sprite>();                     //连续登陆领取背景
    public static Dictionary<string, Sprite> s_dtyLeiJiQianDaoRewardBgSp
        = new Dictionary<string, Sprite>();                     //累计签到背景
    public static Dictionary<string, Sprite> s_dtyQianDaoDayNumSp
        = new Dictionary<string, Sprite>();                     //签到天数
    public static Dictionary<string, Sprite> s_dtyPersonInfoNumSp
        = new Dictionary<string, Sprite>();                     //个人信息数字
    public static Dictionary<string, Sprite> s_dtyTeHuiLiBaoNumSp
        = new Dictionary<string, Sprite>();                     //特惠礼包数字
    public static Dictionary<string, Sprite> s_dtyLingQuHuaFeiSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyLingQuJingDongSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyGuidePropSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyQiRiHuaFeiQuanNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyQiRiDayCanGetNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyRedPacketMsgRMBSp
        = new Dictionary<string, Sprite>();                     //红包聊天人民币
    public static Dictionary<string, Sprite> s_dtyLevelUpSp
        = new Dictionary<string, Sprite>();
    //Shop
    public static Dictionary<string, Sprite> s_dtySCDiamondIconSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtySCGoldIconSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtySCGivingDiamondNumSp
        = new Dictionary<string, Sprite>();
    //Prop
    public static Dictionary<string, Prop> s_dtyProp
        = new Dictionary<string, Prop>();                       //道具表数据
    public static Dictionary<string, Sprite> s_dtyPropIconSp
        = new Dictionary<string, Sprite>();                     //道具图标精灵
    public static Dictionary<string, Sprite> s_dtyPropCountNumSp
        = new Dictionary<string, Sprite>();                     //道具数量精灵
    //Game>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
    public static Dictionary<string, Sprite> s_dtyBigFishTipSp
        = new Dictionary<string, Sprite>();                     //大鱼提示精灵
    public static Dictionary<string, Sprite> s_dtyMissionGoldNumSp
        = new Dictionary<string, Sprite>();                     //任务金币精灵
    public static Dictionary<string, Sprite> s_dtyFishTypeSp
        = new Dictionary<string, Sprite>();                     //鱼类提示精灵
    public static Dictionary<string, Sprite> s_dtyOnlineRewardTimeSp
        = new Dictionary<string, Sprite>();                     //在线倒计时时间
    public static Dictionary<string, Sprite> s_dtyGameYuLeiIconSp
        = new Dictionary<string, Sprite>();                     //娱乐图标精灵
    public static Dictionary<string, Sprite> s_dtyGameYuLeiUse1Sp
        = new Dictionary<string, Sprite>();                     //娱乐说明1精灵
    public static Dictionary<string, Sprite> s_dtyGameYuLeiUse2Sp
        = new Dictionary<string, Sprite>();                     //娱乐说明2精灵
    public static Dictionary<string, Sprite> s_dtyGameYuLeiTimeDownSp
        = new Dictionary<string, Sprite>();                     //娱乐结算倒计时
    public static Dictionary<string, Sprite> s_dtyBaojiNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyColorRingFishSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyColorRingGoldNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyColorRingSliverNumSp
        = new Dictionary<string, Sprite>();
    public static Dictionary<string, Sprite> s_dtyMuchThrowRateSp
        = new Dictionary<string, Sprite>();
    /// <summary>
    /// Built from ChatConfig "emoticon_vip_N=M" entries, with N as the key and M as the value.
    /// </summary>
    public static ArrangeDictionary<int, int> s_dtyChatEmoticonsVip = new ArrangeDictionary<int, int>();
    public static Dictionary<string, Sprite> s_dtyChatEmoticons
        = new Dictionary<string, Sprite>();                     //聊天表情
    public static Dictionary<string, Sprite> s_dtyVipPlusNumSp
        = new Dictionary<string, Sprite>();                     //vip加成数字精灵
    public static Dictionary<string, Sprite> s_dtyMoraGoldNumSp
        = new Dictionary<string, Sprite>();                     //猜拳倍率数字精灵
    public static Dictionary<string, Sprite> s_dtyMoraSp
        = new Dictionary<string, Sprite>();                     //剪刀石头布精灵
    /// <summary>
    /// Built from ChatConfig "phrases_text_N=text" entries, keyed by N.
    /// </summary>
    public static ArrangeDictionary<int, string> s_dtyChatPhrases
        = new ArrangeDictionary<int, string>();                 //聊天通用短语
    /// <summary>
    /// Built from ChatConfig "phrases_vip_N=M" entries, so it shares keys with s_dtyChatPhrases.
    /// </summary>
    public static ArrangeDictionary<int, int> s_dtyChatPhrasesVip
        = new ArrangeDictionary<int, int>();                    //对应的聊天通用短语VIP等级
    public static Dictionary<string, Sprite> s_dtySmallGameIconSp
        = new Dictionary<string, Sprite>();                     //小游戏图标精灵
    public static Dictionary<string, Sprite> s_dtyFuZiIconSp
        = new Dictionary<string, Sprite>();                     //福字游戏图标
    public static Dictionary<string, Sprite> s_dtyYuanXiaoIconSp
        = new Dictionary<string, Sprite>();                     //圆宵游戏图标
    /// <summary>
    /// Filled from the comma list in "small_game_support". Each parse appends to the list and
    /// nothing here clears it.
    /// </summary>
    public static List<int> s_liSmallGameSupport = new List<int>();
    /// <summary>
    /// Built from SmallGameConfig "mora_dailog_N" entries. Spaces are already stripped from the
    /// values.
    /// </summary>
    public static Dictionary<int, string> s_dtyMoraPhrases
        = new Dictionary<int, string>();                        //猜拳的对话
    /// <summary>
    /// Built from SmallGameConfig "mora_fish_N" entries, whose value is a comma list converted by
    /// Util.NumListStrToList.
    /// </summary>
    public static Dictionary<int, List<int>> s_dtyMoraFishDialog
        = new Dictionary<int, List<int>>();                     //猜拳的鱼对话
    public static Dictionary<string, Sprite> s_dtyTipActivitySp
        = new Dictionary<string, Sprite>();                     //领取精灵
    public static Dictionary<string, Sprite> s_dtyYuZhongPageIcon
        = new Dictionary<string, Sprite>();                     //渔中，木鱼宝箱眼睛
    public static Dictionary<string, Sprite> s_dtyMeiRiLoginRewardBgSp
        = new Dictionary<string, Sprite>();                     //每日登陆奖励背景
    public static Dictionary<string, Sprite> s_dtyRedPacketSp
        = new Dictionary<string, Sprite>();                     //红包
    /// <summary>
    /// Privilege texts in file order, each taken from after the first '=' of a line with spaces
    /// removed.
    /// </summary>
    public static List<string> s_liVipPrivilege = new List<string>();

    //region--------------Sprite Str----------------------
    public const string c_sSPRanking = "1_";
    /// <summary>
    /// Each prefix here and below is a number followed by an underscore. Because the underscore
    /// ends the number, no prefix can begin another; "1_" never matches "101_5", since the second
    /// character differs.
    /// </summary>
    public const string c_sSPRankingGoldNum = "2_";
    public const string c_sSPRankingLevelNum = "3_";
    public const string c_sSPRankingNum = "4_";
    public const string c_sSPVip = "5_";
    public const string c_sSPVipPao = "6_";
    public const string c_sSPVipPaoName = "7_";
    public const string c_sSPVipPayNum = "8_";
    public const string c_sSPSCDiamondIcon = "11_";
    public const string c_sSPSCGoldIcon = "12_";
    public const string c_sSPPropIcon = "14_";
    public const string c_sSPHeadUIContain = "16_";
    public const string c_sSPPropCountNum = "17_";
    public const string c_sSPRoomName = "18_";
    public const string c_sSPRoomCannonRateNum = "19_";
    public const string c_sSPMailReadState = "20_";
    public const string c_sSPFriendVip = "21_";
    public const string c_sSPTeHuiNum = "22_";            //特惠数字
    public const string c_sSPRedPacket = "23_";           //红包
    public const string c_sSPRedPacketMsgRMB = "24_";     //红包聊天人民币哭脸⊙ω⊙哭脸
    public const string c_sSPMeiRiLoginRewardBg = "25_";  //每日登陆领取背景
    public const string c_sSPRoomIslandName = "26_";
    public const string c_sSPTipActivity = "27_";         //Tip领取
    public const string c_sSPLianXuLoginRewardBg = "28_"; //连续登陆领取背景
    public const string c_sSPLeiJiQianDaoRewardBg = "29_";//累计签到背景
    public const string c_sSPQianDaoDayNum = "30_";       //签到天数
    public const string c_sSPPersonInfoNum = "31_";       //个人信息数字
    public const string c_sSPTeHuiLiBaoNum = "32_";       //特惠礼包数字
    public const string c_sSPLingQuHuaFei = "33_";
    public const string c_sSPLingQuJingDong = "34_";
    public const string c_sSPGuideProp = "35_";
    public const string c_sSPQiRiHuaFeiQuanNum = "36_";
    public const string c_sSPQiRiDayCanGetNum = "37_";

    /// <summary>
    /// This group (the 100s) continues the same numbering scheme as the 1_ to 37_ group. A sprite
    /// is matched only if its prefix is registered in AddSPRes.
    /// </summary>
    public const string c_sSPGoldNum = "101_";
    public const string c_sSPSilverNum = "102_";
    public const string c_sSPCannonNum = "103_";
    public const string c_sSPRoomGoldNum = "104_";
    public const string c_sSPColorRingNum = "105_";
    public const string c_sSPBigFishTip = "106_";
    public const string c_sSPMissionGoldNum = "107_";
    public const string c_sSPFishType = "108_";
    public const string c_sSPOnlineRewardTime = "109_";
    public const string c_sSPGameYuLeiIcon = "110_";
    public const string c_sSPGameYuLeiUse1 = "111_";
    public const string c_sSPGameYuLeiUse2 = "112_";
    public const string c_sSPGameYuLeiTimeDown = "113_";
    public const string c_sSPGameVipPlus = "114_";
    public const string c_sSPLevelUp = "115_";
    public const string c_sSPBaoJiNum = "116_";
    public const string c_sSPColorRingFish = "117_";
    public const string c_sSPColorRingGoldNum = "118_";
    public const string c_sSPColorRingSliverNum = "119_";
    public const string c_sSPMuchThrowRate = "120_";
    public const string c_sSPChatEmoticon = "121_";
    public const string c_sSPVipPlusNum = "122_";
    public const string c_sSPMoraGoldNum = "123_";
    public const string c_sSPMora = "124_";
    public const string c_sSPSmallGameIcon = "125_";
    public const string c_sSPFuZi = "126_";
    public const string c_sSPYuanXiao = "127_";
    public const string c_sSPYuZhongPageIcon = "128_";
    public const string c_sSPBulletNet = "129_";
    public const string c_sSPLuckyRingNum = "130_";
    public const string c_sSPBaoJiTimeNum = "131_";

    /// <summary>
    /// Prefixes for the loading-screen fish and dot sprites. They are registered in AddSPRes like
    /// the others.
    /// </summary>
    public const string c_sSPResLoadFish = "200_";
    public const string c_sSPResLoadDot = "201_";
    public const string c_sSPResLoadFish2 = "202_";

    /// <summary>
    /// The raw text of the "YuZhongConfig" asset is stored here unparsed.
    /// </summary>
    public static string s_sYuZhongConfigText = string.Empty;
    //endregion----------Sprite Str-------------------

    class SpResItem
    {
        /// <summary>
        /// One routing rule: a sprite whose name begins with sStartStr goes into dty under the rest
        /// of its name. dty is the same object as the static table, so adding through it fills that
        /// table. sTag only names the table in duplicate-key log messages.
        /// </summary>
        public string sStartStr;
        public Dictionary<string, Sprite> dty;
        public string sTag;
        /// <summary>
        /// The tag defaults to empty, which only affects log text.
        /// </summary>
        public SpResItem(string sStartStr, Dictionary<string, Sprite> dty, string sTag="")
        {
            this.sStartStr = sStartStr;
            this.dty = dty;
            this.sTag = sTag;
        }
    }
    //region------------Instance---------------
    public static AssetsLoadCtr instance;

    /// <summary>
    /// Set by CheckPrefab when one of the six required prefabs is null, and reset at the start of
    /// each CheckPrefabLost run.
    /// </summary>
    private bool m_bAssetLost = false;
    /// <summary>
    /// The cache cap in megabytes. SetMaxCache turns 500 into 500 × 1024 × 1024 = 524,288,000
    /// bytes.
    /// </summary>
    private int m_aMaxCache = 500;
    /// <summary>
    /// Set by the first Awake. Any later instance sees it set and destroys its own GameObject, so
    /// only one loader survives scene changes.
    /// </summary>
    public static bool s_bExist = false;

    /// <summary>
    /// Set through AssetLoaded while the login scene is the target. CheckLoadRes reads it to skip
    /// reloading the login bundles.
    /// </summary>
    public static bool s_bLoginAssetLoaded = false;
    public static bool s_bGameAssetLoaded = false;

    /// <summary>
    /// Reads or writes whichever of the two flags matches the current target scene.
    /// </summary>
    public static bool AssetLoaded
    {
        get
        {
            // Any target other than LOGIN_LOADING, not just GAME_LOADING, maps to the game flag.
            if (GameScene.s_iLoadingTargetSceneID == GameScene.EmLoading.LOGIN_LOADING)
            {
                return s_bLoginAssetLoaded;
            }
            else
            {
                return s_bGameAssetLoaded;
            }
        }
        // Writes follow the same selection as reads, so the caller must set this while the
        // intended scene is still the target.
        set
        {
            if (GameScene.s_iLoadingTargetSceneID == GameScene.EmLoading.LOGIN_LOADING)
            {
                s_bLoginAssetLoaded = value;
            }
            else
            {
                s_bGameAssetLoaded = value;
            }
        }
    }

    /// <summary>
    /// Counts the bundles finished in the current pass. Together with m_iResCount it gives progress
    /// such as 3 of 12. CheckLoadRes resets it to 0.
    /// </summary>
    [HideInInspector]
    public int m_iResLoadedCount = 0;

    /// <summary>
    /// The initial 3 is replaced in Awake and again by CheckLoadRes with the size of the chosen
    /// bundle list.
    /// </summary>
    [HideInInspector]
    public int m_iResCount = 3;

    //指当前下载的Hikk资源ID
    int m_iCurSourceID = 0;

    //saver>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
    private string m_sDataPath = string.Empty;

    //文件列表的Hikk名
    private string m_sVersionFileName = "resversion.ver";
    //Hikk资源名 + md5码
    private string m_sManifestName = string.Empty;
    //加载场景预制件资源用的
    private Dictionary<int, string> m_dtyLoginLoadSourcesName = new Dictionary<int, string>();
    /// <summary>
    /// Game-scene bundle names with contiguous keys 0, 1, 2…, built by CheckNeedLoadFile from
    /// bundles listed in m_liGameResName.
    /// </summary>
    private Dictionary<int, string> m_dtyGameLoadSourcesName = new Dictionary<int, string>();
    /// <summary>
    /// The list LoadAssets walks in the current pass. It is null when nothing should load, for
    /// example after CheckNeedLoadFile or when the target scene's bundles are already loaded.
    /// </summary>
    private Dictionary<int, string> m_dtySourcesName = new Dictionary<int, string>();

    /// <summary>
    /// Next key for s_dtyFishDialog. It is never reset here, so a second FishDialog asset, from a
    /// bundle or from Resources, continues the numbering instead of colliding with earlier keys.
    /// </summary>
    private int m_iFishDialogCount = 0;

    //计时器
    float m_fTotalStartTime = 0.0f;
    /// <summary>
    /// Sum of the per-bundle durations measured in LoadAssets, using realtime so time scale doesn't
    /// affect it.
    /// </summary>
    float m_fTotalLoadTime = 0.0f;

    /// <summary>
    /// 檢查必要文件列表
    /// </summary>
    private List<string> m_liGameResName = new List<string>();
    /// <summary>
    /// One entry of the version file: name, size and md5 field, in that order on the line.
    /// </summary>
    public struct FileMsg
    {
        public string sName;
        public string sMD5;
        /// <summary>
        /// Parsed, but only the name and md5 go into the string that decides whether the cache is
        /// cleared.
        /// </summary>
        public float fSize;
    }
    //endregion---------------Instance---------------


    void Awake()
    {
        // Duplicate loaders created by reloading a scene remove themselves before touching any
        // shared state.
        if (true == s_bExist)
        {
            Destroy(gameObject);
            return;
        }
        // Keeps the loader and its coroutines alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);
        //标记
        s_bExist = true;
        instance = this;

        // Caps disk use for cached bundles before any download starts.
        SetMaxCache(m_aMaxCache);

        Debug.Log("---UNITY_ANDROID");
        // Android package URL form: the assets folder inside the application archive, which WWW
        // can read. The version file, the manifest and every bundle are read relative to this
        // path.
        m_sDataPath = "jar:file:///" + Application.dataPath + "!/assets/";
        m_sManifestName = "AGameResForAndroid";

        // The current list is still empty at this point, so the count becomes 0 until CheckLoadRes
        // runs.
        m_iResCount = m_dtySourcesName.Count;
        m_iResLoadedCount = 0;

        // Must run before LoadSpritePrefabFromResources, which routes sprites through the rules
        // registered here.
        AddSPRes();

        // Starts the version check, which in turn starts the manifest read that builds the login
        // and game lists.
        StartCoroutine(CheckFileList());
    }

    void Start()
    {
       
    }

    /// <summary>
    /// 添加要检测的精灵资源
    /// </summary>
    private void AddSPRes()
    {
        // Clearing first means a repeat call rebuilds the list instead of doubling each rule.
        s_liSpRes.Clear();
        // Each rule pairs a prefix constant with its static table and a tag for logs.
        s_liSpRes.Add(new SpResItem(c_sSPRanking, s_dtyRankingSp, "s_dtyRankingSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRankingGoldNum, s_dtyRankingGoldNumSp, "s_dtyRankingGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRankingLevelNum, s_dtyRankingLevelNumSp, "s_dtyRankingLevelNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRankingNum, s_dtyRankingNumSp, "s_dtyRankingNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPVip, s_dtyVipSp, "s_dtyVipSp"));
        s_liSpRes.Add(new SpResItem(c_sSPVipPao, s_dtyVipPaoSp, "s_dtyVipPaoSp"));
        s_liSpRes.Add(new SpResItem(c_sSPVipPaoName, s_dtyVipPaoNameSp, "s_dtyVipPaoNameSp"));
        s_liSpRes.Add(new SpResItem(c_sSPVipPayNum, s_dtyVipPayNumSp, "s_dtyVipPayNumSp"));

        s_liSpRes.Add(new SpResItem(c_sSPSCDiamondIcon, s_dtySCDiamondIconSp, "s_dtySCDiamondIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPSCGoldIcon, s_dtySCGoldIconSp, "s_dtySCGoldIconSp"));

        s_liSpRes.Add(new SpResItem(c_sSPPropIcon, s_dtyPropIconSp, "s_dtyPropIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPHeadUIContain, s_dtyHeadImgSp, "s_dtyHeadImgSp"));
        s_liSpRes.Add(new SpResItem(c_sSPPropCountNum, s_dtyPropCountNumSp, "s_dtyPropCountNumSp"));

        s_liSpRes.Add(new SpResItem(c_sSPGoldNum, s_dtyGoldNumSp, "s_dtyGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPSilverNum, s_dtySilverNumSp, "s_dtySilverNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPCannonNum, s_dtyCannonNumSp, "s_dtyCannonNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRoomGoldNum, s_dtyRoomGoldNumSp, "s_dtyRoomGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPColorRingNum, s_dtyColorRingNum, "s_dtyColorRingNum"));
        s_liSpRes.Add(new SpResItem(c_sSPBigFishTip, s_dtyBigFishTipSp, "s_dtyBigFishTipSp"));
        s_liSpRes.Add(new SpResItem(c_sSPMissionGoldNum, s_dtyMissionGoldNumSp, "s_dtyMissionGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPFishType, s_dtyFishTypeSp, "s_dtyFishTypeSp"));
        s_liSpRes.Add(new SpResItem(c_sSPOnlineRewardTime, s_dtyOnlineRewardTimeSp, "s_dtyOnlineRewardTimeSp"));
        s_liSpRes.Add(new SpResItem(c_sSPGameYuLeiIcon, s_dtyGameYuLeiIconSp, "s_dtyGameYuLeiIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPGameYuLeiUse1, s_dtyGameYuLeiUse1Sp, "s_dtyGameYuLeiUse1Sp"));
        s_liSpRes.Add(new SpResItem(c_sSPGameYuLeiUse2, s_dtyGameYuLeiUse2Sp, "s_dtyGameYuLeiUse2Sp"));
        s_liSpRes.Add(new SpResItem(c_sSPGameYuLeiTimeDown, s_dtyGameYuLeiTimeDownSp, "s_dtyGameYuLeiTimeDownSp"));

        s_liSpRes.Add(new SpResItem(c_sSPRoomName, s_dtyRoomNameSp, "s_dtyRoomNameSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRoomCannonRateNum, s_dtyRoomCannonRateNumSp, "s_dtyRoomCannonRateNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPMailReadState, s_dtyMailReadStateSp, "s_dtyMailReadStateSp"));
        s_liSpRes.Add(new SpResItem(c_sSPFriendVip, s_dtyFriendVipSp, "s_dtyFriendVipSp"));
        s_liSpRes.Add(new SpResItem(c_sSPGameVipPlus, s_dtyVipPlusSp, "s_dtyVipPlusSp"));
        s_liSpRes.Add(new SpResItem(c_sSPTeHuiNum, s_dtyTeHuiNumSp, "s_dtyTeHuiNumSp"));

        s_liSpRes.Add(new SpResItem(c_sSPRedPacket, s_dtyRedPacketSp, "s_dtyRedPacketSp"));

        s_liSpRes.Add(new SpResItem(c_sSPResLoadFish, s_dtyResLoadFishSp, "s_dtyResLoadFishSp"));
        s_liSpRes.Add(new SpResItem(c_sSPResLoadFish2, s_dtyResLoadFishSp2, "s_dtyResLoadFishSp2"));
        s_liSpRes.Add(new SpResItem(c_sSPResLoadDot, s_dtyResLoadDotSp, "s_dtyResLoadDotSp"));

        s_liSpRes.Add(new SpResItem(c_sSPMeiRiLoginRewardBg, s_dtyMeiRiLoginRewardBgSp, "s_dtyMeiRiLoginRewardBgSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRedPacketMsgRMB, s_dtyRedPacketMsgRMBSp, "s_dtyRedPacketMsgRMBSp"));
        s_liSpRes.Add(new SpResItem(c_sSPLevelUp, s_dtyLevelUpSp, "s_dtyLevelUpSp"));
        s_liSpRes.Add(new SpResItem(c_sSPBaoJiNum, s_dtyBaojiNumSp, "s_dtyBaojiNumSp"));

        s_liSpRes.Add(new SpResItem(c_sSPColorRingFish, s_dtyColorRingFishSp, "s_dtyColorRingFishSp"));
        s_liSpRes.Add(new SpResItem(c_sSPColorRingGoldNum, s_dtyColorRingGoldNumSp, "s_dtyColorRingGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPColorRingSliverNum, s_dtyColorRingSliverNumSp, "s_dtyColorRingSliverNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPRoomIslandName, s_dtyRoomIslandNameSp, "s_dtyRoomIslandNameSp"));
        s_liSpRes.Add(new SpResItem(c_sSPMuchThrowRate, s_dtyMuchThrowRateSp, "s_dtyMuchThrowRateSp"));
        s_liSpRes.Add(new SpResItem(c_sSPChatEmoticon,s_dtyChatEmoticons, "s_dtyMuchThrowRateSp"));
        s_liSpRes.Add(new SpResItem(c_sSPVipPlusNum, s_dtyVipPlusNumSp, "s_dtyVipPlusNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPMoraGoldNum, s_dtyMoraGoldNumSp, "s_dtyMoraGoldNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPMora, s_dtyMoraSp, "s_dtyMoraSp"));
        s_liSpRes.Add(new SpResItem(c_sSPSmallGameIcon, s_dtySmallGameIconSp, "s_dtySmallGameIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPFuZi, s_dtyFuZiIconSp, "s_dtyFuZiIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPYuanXiao, s_dtyYuanXiaoIconSp, "s_dtyYuanXiaoIconSp"));
        s_liSpRes.Add(new SpResItem(c_sSPTipActivity, s_dtyTipActivitySp, "s_dtyTipActivitySp"));
        s_liSpRes.Add(new SpResItem(c_sSPYuZhongPageIcon, s_dtyYuZhongPageIcon, "s_dtyYuZhongPageIcon"));
        s_liSpRes.Add(new SpResItem(c_sSPLuckyRingNum, s_dtyLuckyRingNum, "s_dtyLuckyRingNum"));
        s_liSpRes.Add(new SpResItem(c_sSPBaoJiTimeNum, s_dtyBaoJiTimeNum, "s_dtyBaoJiTimeNum"));

        s_liSpRes.Add(new SpResItem(c_sSPLianXuLoginRewardBg, s_dtyLianXuLoginRewardBgSp, "s_dtyLianXuLoginRewardBgSp"));
        s_liSpRes.Add(new SpResItem(c_sSPLeiJiQianDaoRewardBg, s_dtyLeiJiQianDaoRewardBgSp, "s_dtyLeiJiQianDaoRewardBgSp"));
        s_liSpRes.Add(new SpResItem(c_sSPQianDaoDayNum, s_dtyQianDaoDayNumSp, "s_dtyQianDaoDayNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPPersonInfoNum, s_dtyPersonInfoNumSp, "s_dtyPersonInfoNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPTeHuiLiBaoNum, s_dtyTeHuiLiBaoNumSp, "s_dtyTeHuiLiBaoNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPLingQuHuaFei, s_dtyLingQuHuaFeiSp, "s_dtyLingQuHuaFeiSp"));
        s_liSpRes.Add(new SpResItem(c_sSPLingQuJingDong, s_dtyLingQuJingDongSp, "s_dtyLingQuJingDongSp"));
        s_liSpRes.Add(new SpResItem(c_sSPGuideProp, s_dtyGuidePropSp, "s_dtyGuidePropSp"));
        s_liSpRes.Add(new SpResItem(c_sSPQiRiHuaFeiQuanNum, s_dtyQiRiHuaFeiQuanNumSp, "s_dtyQiRiHuaFeiQuanNumSp"));
        s_liSpRes.Add(new SpResItem(c_sSPQiRiDayCanGetNum, s_dtyQiRiDayCanGetNumSp, "s_dtyQiRiDayCanGetNumSp"));
    }

    private void SetMaxCache(int max)
    {
        // The value is in bytes, so megabytes are multiplied by 1024 twice.
        Caching.maximumAvailableDiskSpace = max * 1024 * 1024;
    }
    /// <summary>
    /// 开始加载平台资源（进入游戏的时候调用）
    /// </summary>
    public void StartLoadAssets()
    {
        // Picks the bundle list and resets the counters before the timer starts and loading is
        // scheduled.
        CheckLoadRes();
        m_fTotalStartTime = Time.realtimeSinceStartup;

        // Resources sprites and text configs are read only while the login scene is the target.
        if (GameScene.s_iLoadingTargetSceneID == GameScene.EmLoading.LOGIN_LOADING)
        {
            LoadSpriteFromResources();
        }
        // Called by name after 0.3 seconds, so renaming LoadGameAssets would stop bundle loading
        // without any compile error.
        Invoke("LoadGameAssets", 0.3f);
    }
    /// <summary>
    /// 加载平台资源
    /// </summary>
    public void LoadGameAssets( )
    {
        // A null list means nothing to load. Because keys are contiguous from 0, the first missing
        // index ends the chain LoadAssets restarts after each bundle.
        if (null != m_dtySourcesName && m_dtySourcesName.ContainsKey(m_iCurSourceID))
        {
            StartCoroutine(LoadAssets());
        }
    }
    /// <summary>
    /// 设置屏幕尺寸
    /// </summary>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    public void SetResolution(int width, int height)
    {
        // Stores scale factors against fixed base values, e.g. a width of 1920 gives 1920 / 1280 =
        // 1.5.
        Constant.Exe_Width_RealRate = width / 1280f;
        Constant.Exe_Height_RealRate = height / 738f;
    }
    void OnApplicationQuit()
    {
        // The sockets are closed before the static tables are dropped.
        GlobalUnits.Instance().CloseRoomLoginSocket();
        GlobalUnits.Instance().CloseUserLoginSocket();
        // Each table listed here is emptied and then set to null. Tables not listed keep their
        // contents.
        s_dtyPaths.Clear();
        s_dtyPaths = null;
        s_dtyFishAudios.Clear();
        s_dtyFishAudios = null;
        s_dtyEffAudios.Clear();
        s_dtyEffAudios = null;
        s_dtyGameAudios.Clear();
        s_dtyGameAudios = null;

        s_dtyFishPrefabs.Clear();
        s_dtyFishPrefabs = null;
        s_dtyBgTextures.Clear();
        s_dtyBgTextures = null;
        s_dtyGameCfg.Clear();
        s_dtyGameCfg = null;

        s_dtyGoldNumSp.Clear();
        s_dtyGoldNumSp = null;

        s_dtySilverNumSp.Clear();
        s_dtySilverNumSp = null;
        s_dtyCannonNumSp.Clear();
        s_dtyCannonNumSp = null;

        s_dtyRoomGoldNumSp.Clear();
        s_dtyRoomGoldNumSp = null;
        s_dtyHeadImgSp.Clear();
        s_dtyHeadImgSp = null;
        // With the current list null, LoadGameAssets does nothing if it is called again.
        m_dtySourcesName = null;
        s_dtyColorRingNum.Clear();
        s_dtyColorRingNum = null;

        s_dtyLuckyRingNum.Clear();
        s_dtyLuckyRingNum = null;

        s_dtyBaoJiTimeNum.Clear();
        s_dtyBaoJiTimeNum = null;

        s_dtyFishDialog.Clear();
        s_dtyFishDialog = null;

        s_dtyFishPrice.Clear();
        s_dtyFishPrice = null;

        s_dtyBulletPrice.Clear();
        s_dtyBulletPrice = null;

        s_dtyBaojiNumSp.Clear();
        s_dtyBaojiNumSp = null;

        s_dtyLevelUpSp.Clear();
        s_dtyLevelUpSp = null;
    }

    /// <summary>
    ///  加载游戏资源
    ///  若不区分场景，当首次进入游戏的时候，加载下鱼的预制件（耗费时间最久的）
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadAssets()
    {
        // Start time for this single bundle, added to m_fTotalLoadTime when it finishes.
        float fStartTime = Time.realtimeSinceStartup;
        // Guards direct calls that bypass LoadGameAssets' own key check.
        if (!m_dtySourcesName.ContainsKey(m_iCurSourceID))
        {
            Debug.Log(TAG+"游戏资源不存在："+m_iCurSourceID);
            yield break;
        }
        string sResName = m_dtySourcesName[m_iCurSourceID];

        //使用自定义的地址
        using (WWW mwww = WWW.LoadFromCacheOrDownload(m_sDataPath + sResName, 0))
        {
            // Version 0 is passed for every bundle, so the cache never sees a newer version on its
            // own. Updated bundles are picked up only because CheckFileList clears the whole cache
            // when the file list changes.
            yield return mwww;
            // On error the chain stops here without advancing the counters, so m_iResLoadedCount
            // stays below m_iResCount.
            if (mwww.error != null)
            {
                Debug.LogError(mwww.error);
                yield break;
            }
            // The asset type is chosen by the first substring that matches in this order. For
            // example, "textasset_cfg" goes to SaveTextAsset type 1, and a name matching none of
            // the substrings loads nothing.
            AssetBundle mAssetBundle = mwww.assetBundle;
            #region>>>>>>>>>>>>>>>>One>>>>>>>>>>>>>>>>>>>>
            if (sResName.Contains("spritenum_"))
            {
                Sprite[] mSprites = mAssetBundle.LoadAllAssets<Sprite>();
                SaveSprite(mSprites);
            }

            else if (sResName.Contains("spritebg_"))
            {
                Texture[] mTextures = mAssetBundle.LoadAllAssets<Texture>();
                SaveTexture(mTextures);
            }

            else if (sResName.Contains("textasset_"))
            {
                TextAsset[] mTextAssets = mAssetBundle.LoadAllAssets<TextAsset>();
                // Type 1 routes the text assets to the config parsers.
                SaveTextAsset(1, mTextAssets);
            }

            else if (sResName.Contains("path_"))
            {
                TextAsset[] mTextAssets = mAssetBundle.LoadAllAssets<TextAsset>();
                // Type 0 routes the text assets to the path parsers.
                SaveTextAsset(0, mTextAssets);
            }
            else if (sResName.Contains("gameaudio_"))
            {
                AudioClip[] mAudioClips = mAssetBundle.LoadAllAssets<AudioClip>();
                SaveAudioClip(mAudioClips);
            }

            else if (sResName.Contains("prefabfish_"))
            {
                GameObject[] mGameObjects = mAssetBundle.LoadAllAssets<GameObject>();
                // Type 0 stores fish prefabs, while type 1 below fills the six named prefab
                // fields.
                SaveGameObject(0, mGameObjects);
            }
            else if (sResName.Contains("prefabother_"))
            {
                GameObject[] mGameObjects = mAssetBundle.LoadAllAssets<GameObject>();
                SaveGameObject(1, mGameObjects);
            }

            // Passing false frees the bundle but keeps the assets already loaded from it, which
            // the static tables still reference.
            mAssetBundle.Unload(false);
            #endregion---------------One-------------------
        }

        float fEndTime = Time.realtimeSinceStartup;
        m_fTotalLoadTime += (fEndTime-fStartTime);
        m_iResLoadedCount += 1;
        // Advancing the index before calling LoadGameAssets makes the next bundle load only after
        // this one has finished.
        m_iCurSourceID += 1;
        LoadGameAssets();
    }
    /// <summary>
    /// 检测文件列表
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckFileList()
    {
        //防止m_sDataPath为空 还没有获取到，需要等待 1 返回主程检测
        yield return new WaitForSeconds(0.1f);
        // The list saved from the last run, in the same "name_md5," form built below.
        string sLocalFileNames = LocalCacheCtr.instance.ReadFile(LocalCacheCtr.EmFileType.ResVersion, true);
        string sUrl = m_sDataPath + m_sVersionFileName;
        using (WWW mwww = new WWW(sUrl))
        {
            yield return mwww;

            // On error the manifest step never runs, so the login and game lists stay empty and no
            // bundles load.
            if (mwww.error != null)
            {
                Debug.LogError(TAG + mwww.error);
                yield break;
            }

            string sVersionName = string.Empty;
            Dictionary<string, FileMsg> dtyFile = new Dictionary<string, FileMsg>();

            // Only the lines after the first become entries; the first line is returned as the
            // version name.
            ParseVersionFile(mwww.text, dtyFile,ref sVersionName);
            string sFileNames = string.Empty;
            foreach(FileMsg fileMsg in dtyFile.Values)
            {
                // Builds one string from the entries, e.g. "a.ab,100,abc" and "b.ab,200,def" give
                // "a.ab_abc,b.ab_def,". Any change to a name or md5 changes the string.
                sFileNames += fileMsg.sName + "_" + fileMsg.sMD5+ ",";
            }
            #region---------------本地文件版本与最后下载文件版本比较---------------
            // Any difference from the saved string counts as new files, including the first run
            // when nothing is saved.
            if (!sFileNames.Equals(sLocalFileNames))
            {
                Debug.Log(TAG + "发现新文件，清除缓存");
                // Removes every cached bundle, so the next LoadFromCacheOrDownload with version 0
                // reads fresh copies.
                Caching.CleanCache();
                // Saving the new list makes the next start skip clearing unless the files change
                // again.
                LocalCacheCtr.instance.SaveToFile(LocalCacheCtr.EmFileType.ResVersion, sFileNames, true, false);
            }
            else
            {
                Debug.Log(TAG + "资源未更新");
            }
            #endregion-------------------------------------------------------------
        }
        // Started after the using block so the version WWW is disposed first.
        StartCoroutine(CheckNeedLoadFile());
    }
    /// <summary>
    /// 检查需要加载的资源
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckNeedLoadFile()
    {
        // The manifest bundle is named after the platform and sits beside the other bundles.
        string sUrl = m_sDataPath + m_sManifestName;
        using (WWW mwww = new WWW(sUrl))
        {
            yield return mwww;

            if (mwww.error != null)
            {
                Debug.LogError(TAG + mwww.error);
                mwww.Dispose();
                yield break;
            }
            AssetBundle mAssetBundle = mwww.assetBundle;
            // "AssetBundleManifest" is the fixed asset name Unity uses inside a manifest bundle.
            AssetBundleManifest abm = (AssetBundleManifest)mAssetBundle.LoadAsset("AssetBundleManifest");
            string[] sRes = abm.GetAllAssetBundles();
            // Nothing loads from this point until CheckLoadRes picks one of the two lists.
            m_dtySourcesName = null;
            m_dtyLoginLoadSourcesName.Clear();
            m_dtyGameLoadSourcesName.Clear();
            int iLoginIndex = 0;
            int iGameIndex = 0;
            // A bundle named in m_liGameResName goes to the game list and every other bundle goes
            // to the login list. For example, manifest names [a, g, b] with only g listed give
            // login {0:a, 1:b} and game {0:g}.
            foreach(string sName in sRes)
            {
                if (m_liGameResName.Contains(sName))
                {
                    m_dtyGameLoadSourcesName.Add(iGameIndex++, sName);
                }
                else
                {
                    m_dtyLoginLoadSourcesName.Add(iLoginIndex++, sName);
                }
            }
            // The manifest object is not needed after the names are copied, so the bundle and the
            // reference are released.
            mAssetBundle.Unload(false);
            abm = null;
        }
    }
    /// <summary>
    /// 加载场景预制件资源用的
    /// </summary>
    public void CheckLoadRes()
    {
        // An already-loaded scene gets a null list, so StartLoadAssets loads no bundles for it a
        // second time.
        if (GameScene.s_iLoadingTargetSceneID == GameScene.EmLoading.LOGIN_LOADING)
        {
            m_dtySourcesName = (s_bLoginAssetLoaded) ? null : m_dtyLoginLoadSourcesName;
        }
        else if (GameScene.s_iLoadingTargetSceneID == GameScene.EmLoading.GAME_LOADING)
        {
            m_dtySourcesName = (s_bGameAssetLoaded) ? null : m_dtyGameLoadSourcesName;
        }
        // A target that is neither login nor game keeps whatever list was set before, and the
        // count follows that list.
        m_iResCount = (null == m_dtySourcesName) ? 0 : m_dtySourcesName.Count;
        m_iResLoadedCount = 0;
        // The index restarts at 0, matching the contiguous keys of both lists.
        m_iCurSourceID = 0;
    }

    private void SaveTextAsset(int type, TextAsset[] objs)
    {
        foreach (TextAsset obj in objs)
        {
            SaveTextAsset(type, obj);
        }
    }

    /// <summary>
    /// 保存查找TextAsset资源
    /// </summary>
    /// <param name="objs">Objects.</param>
    private void SaveTextAsset(int type, TextAsset obj)
    {
        // Trimmed names are the keys and the match strings for every rule below.
        string sName = obj.name.Trim();
        //路径文件
        if (type == 0)
        {
            List<PathPointItem> liPoints;
            // Names starting with "9_" use the separate path parser.
            if (sName.StartsWith("9_"))//十人鱼
            {
                liPoints = ReadTextAsset.ReadShiRenYuPath(obj.text);
            }
            else
            {
                liPoints = ReadTextAsset.ReadPath(obj.text);
            }
            AddToDictionary(sName, liPoints,s_dtyPaths, "s_dtyPaths");
        }
        else if (type == 1)
        {

            if (sName.Equals("GameCfg"))
            {
                string sContent = obj.text;
                // Entries are separated by ';' and split on '='. Entries without '=' are skipped,
                // and only the part right after the first '=' is used as the value.
                string[] sCfgGroup = sContent.Split(';');
                foreach(string sCfg in sCfgGroup)
                {
                    string[] sPair = sCfg.Split('='); 
                    if(sPair.Length>1)
                    {
                        string sName1 = sPair[0].Trim();
                        // Each entry goes to exactly one table, checked in this order: BulletPrice
                        // (anywhere in the name), BirdPrice (anywhere), VipPlus (prefix), BirdName
                        // (prefix), then the general table.
                        if (sName1.Contains("BulletPrice"))
                        {
                            // int.Parse throws on a non-numeric value, which ends parsing of the
                            // rest of this asset.
                            int iValue = int.Parse(sPair[1].Trim());
                            //去掉"BulletPrice"这几个字母
                            sName1 = sName1.Replace("BulletPrice",string.Empty);
                            AddToDictionary(sName1, iValue, s_dtyBulletPrice, "s_dtyBulletPrice");
                        }
                        else if(sName1.Contains("BirdPrice"))
                        {
                            int iValue = int.Parse(sPair[1].Trim());
                            AddToDictionary(sName1,iValue,s_dtyFishPrice,"s_dtyFishPrice");
                        }
                        else if (sName1.StartsWith("VipPlus"))
                        {
                            uint value = uint.Parse(sPair[1].Trim());
                            sName1 = sName1.Replace("VipPlus", string.Empty);
                            AddToDictionary(sName1, value, s_dtyVipPlus, "s_dtyVipPlus");
                        }
                        else if (sName1.StartsWith("BirdName"))
                        {
                            string value = sPair[1].Trim();
                            sName1 = sName1.Replace("BirdName", string.Empty);
                            AddToDictionary(sName1, value, s_dtyFishName, "s_dtyFishName");
                        }
                        else
                        {
                            AddToDictionary(sName1, sPair[1].Trim(), s_dtyGameCfg, "s_dtyGameCfg");
                        }
                    }
                }
            }
            else if (sName.Equals("FishDialog"))
            {
                string sContent = obj.text;
                // Each line longer than one character becomes one dialog entry, so a line holding
                // only "\r" is skipped.
                string[] sCfgGroup = sContent.Split('\n');
                foreach (string sCfg in sCfgGroup)
                {
                    if(sCfg.Length>1)
                        AddToDictionary(m_iFishDialogCount++,sCfg,s_dtyFishDialog,"s_dtyFishDialog");
                }
            }
            else if (sName.Equals("LoadTips"))
            {
                s_liLoadTipText.Clear();
                string sContent = obj.text;
                string[] sCfgGroup = sContent.Split('\n');
                foreach (string sCfg in sCfgGroup)
                {
                    // All spaces are removed before the length test, so a line with only spaces
                    // and a line ending counts as empty.
                    string _sCfg = sCfg.Replace(" ", string.Empty);
                    if (_sCfg.Length > 1)
                        s_liLoadTipText.Add(_sCfg);
                }
            }
            //加载形状文件
            else if(sName.Contains("shape_"))
            {
                string sContent=obj.text;
                // An empty shape file is logged but still parsed and stored below.
                if (sContent.Trim().Length == 0)
                {
                    Debug.LogError(TAG + " Error empty in file:" + sName);
                }
                // The name must be "shape_" followed by digits. For example, "shape_12" gives
                // Substring(6) = "12" and key 12; anything else makes int.Parse throw.
                int iShapeID = int.Parse(sName.Substring(6,sName.Length-6));
                AddToDictionary(iShapeID, new Shape(iShapeID,sContent), s_dtyShape, "s_dtyShape");
            }
            else if (sName.Equals("ChatConfig"))
            {
                string content = obj.text;
                // Windows line endings become separators, so entries may be separated by either
                // CRLF or ';'. Names that match none of the three prefixes are ignored.
                content = content.Replace("\r\n",";");
                string[] configGroup = content.Split(';');
                foreach(string config in configGroup)
                {
                    string[] configPair = config.Split('=');
                    if(configPair.Length>1)
                    {
                        string name = configPair[0].Trim();
                        //普通vip等级表情只能看
                        if(name.StartsWith("emoticon_vip_"))
                        {
                            // "emoticon_vip_4=2" gives key 4 and value 2. A non-numeric suffix or
                            // value throws.
                            int key = int.Parse(name.Replace("emoticon_vip_", string.Empty));
                            int value = int.Parse(configPair[1].Trim());
                            AddToArrangeDictionary(key, value, s_dtyChatEmoticonsVip, "s_dtyChatEmoticons");
                        }
                        else if(name.StartsWith("phrases_text_"))
                        {
                            int key = int.Parse(name.Replace("phrases_text_", string.Empty));
                            string value =  configPair[1].Trim();
                            AddToArrangeDictionary(key, value, s_dtyChatPhrases, "s_dtyChatPhrases");
                        }
                        else if(name.StartsWith("phrases_vip_"))
                        {
                            int key = int.Parse(name.Replace("phrases_vip_",string.Empty));
                            int value = int.Parse(configPair[1].Trim());
                            AddToArrangeDictionary(key, value, s_dtyChatPhrasesVip, "s_dtyChatPhrasesVip");
                        }
                    }
                }
            }
            else if(sName.Equals("SmallGameConfig"))
            {
                string content = obj.text;
                // Spaces are stripped from the whole text before splitting, so phrase values lose
                // their inner spaces as well.
                content = content.Replace(" ",string.Empty);
                content = content.Replace("\r\n",";");
                string[] configGroup = content.Split(';');
                foreach(string config in configGroup)
                {
                    string[] configPair = config.Split('=');
                    if(configPair.Length>1)
                    {
                        string name = configPair[0].Trim();
                        if(name.Equals("small_game_support"))
                        {
                            string[] supportGroup = configPair[1].Trim().Split(',');
                            foreach(string support in supportGroup)
                            {
                                // Each comma item must be an integer or int.Parse throws.
                                s_liSmallGameSupport.Add(int.Parse(support));
                            }
                        }
                        else if(name.StartsWith("mora_dailog_"))
                        {
                            int key = int.Parse(name.Replace("mora_dailog_",string.Empty));
                            AddToDictionary(key, configPair[1].Trim(), s_dtyMoraPhrases, "s_dtyMoraPhrases");
                        }
                        else if(name.StartsWith("mora_fish_"))
                        {
                            int key = int.Parse(name.Replace("mora_fish_",string.Empty));
                            string val = configPair[1].Trim();
                            // The value text is handed to Util.NumListStrToList with ',' as the
                            // separator.
                            List<int> value = Util.NumListStrToList(val,',');
                            AddToDictionary(key,value,s_dtyMoraFishDialog,"s_dtyMoraFishDialog");
                        }
                    }
                }
            }
            //鱼种形状组
            else if(sName.Equals("YuZhongConfig"))
            {
                // Stored as raw text for other code to parse. A second YuZhongConfig replaces the
                // first.
                s_sYuZhongConfigText = obj.text;
            }
        }
    }

    private void SaveAudioClip(AudioClip[] objs)
    {
        foreach (AudioClip obj in objs)
        {
            SaveAudioClip(obj);
        }
    }
    /// <summary>
    /// 保存查找AudioClip资源
    /// </summary>
    /// <param name="objs">Objects.</param>
    private void SaveAudioClip(AudioClip obj)
    {
        string sName = obj.name.Trim();
        // Bundle audio and Resources audio share this table, so the first clip with a given name
        // stays.
        AddToDictionary(sName, obj, s_dtyGameAudios, "s_dtyGameAudios");
    }
    private void SaveGameObject(int type ,GameObject[] objs)
    {
        foreach (GameObject obj in objs)
        {
            SaveGameObject(type,obj);
        }
    }
    /// <summary>
    /// 保存查找GameObject资源
    /// </summary>
    /// <param name="objs">Objects.</param>
    private void SaveGameObject(int type ,GameObject obj)
    {
        string sName = obj.name.Trim();
        // Type 0 is the fish-prefab bundle. Any other type value is treated as the named-prefab
        // case.
        if (type == 0)
        {
            AddToDictionary(sName, obj, s_dtyFishPrefabs, "s_dtyFishPrefabs");
        }
        else
        {
            Debug.Log("SaveGameObject:" + sName);
            // Unmatched names are logged above and otherwise ignored.
            if (sName.Equals("CoinModels"))
            {
                s_goCoinModels = obj;
            }
            else if (sName.Equals("FishDialog"))
            {
                s_goFishDialog = obj;
            }
            else if (sName.Equals("TipGoldNum"))
            {
                s_goTipGoldNum = obj;
            }
            else if (sName.Equals("TipSilverNum"))
            {
                s_goTipSilverNum = obj;
            }
            else if (sName.Equals("RoomFishList"))
            {
                s_goRoomFishList = obj;
            }
            else if(sName.Equals("BulletNet"))
            {
                s_goBulletNet = obj;
            }
        }
    }
    private void SaveTexture(Texture[] objs)
    {
        foreach (Texture obj in objs)
        {
            SaveTexture(obj);
        }
    }
    /// <summary>
    /// 保存查找Texture资源
    /// </summary>
    /// <param name="objs">Objects.</param>
    private void SaveTexture(Texture obj)
    {
        string sName = obj.name.Trim();
        // Textures without "back" in the name are dropped.
        if (sName.Contains("back"))
        {
            AddToDictionary(sName, obj, s_dtyBgTextures, "s_dtyBgTextures");
        }
    }
    private void SaveSprite(Sprite[] sprites)
    {
        foreach (Sprite sprite in sprites)
        {
            SaveSprite(sprite);
        }
    }

    /// <summary>
    /// 保存查找的精灵
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    private void SaveSprite(Sprite sprite)
    {
        string sName = sprite.name.Trim();
    }
    /// <summary>
    /// 添加到字典
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    /// <param name="dty">Dty.</param>
    private void AddToDictionary<T,V>(T key,V value,
        Dictionary<T,V> dty,string sTag="")
    {
        // The first value for a key wins. Later duplicates only produce an error log naming the
        // tag and the key.
        if (!dty.ContainsKey(key))
        {
            dty.Add(key, value);
        }
        else
        {
            Debug.LogError(TAG + "Error Exist keyName in " + sTag + ":" + key);
        }
    }

    private void AddToArrangeDictionary<T,V>(T key,V value,
        ArrangeDictionary<T,V> dty,string sTag="")
    {
        // Same first-wins rule for ArrangeDictionary, keeping it separate from Dictionary.
        if (!dty.ContainsKey(key))
        {
            dty.Add(key, value);
        }
        else
        {
            Debug.LogError(TAG + "Error Exist keyName in " + sTag + ":" + key);
        }
    }
    /// <summary>
    /// 解析低版本文件衅
    /// </summary>
    /// <param name="sContent"></param>
    private void ParseVersionFile(string sContent,
        Dictionary<string,FileMsg> dtyFile,ref string sVersionName)
    {
        //12-07-2016_13:30:02
        //FishVideo.ab,2889,9c02e7e0127ef278c5f69d15ab247d92
        if (null == sContent || sContent.Length == 0)
            return;
        // Lines are split on '\n' only. The first line is taken as the version name even if it
        // looks like an entry.
        string[] sLine = sContent.Split('\n');
        sVersionName = sLine[0];
        for (int i = 0; i < sLine.Length; i++)
        {
            if (i > 0)
            {
                string sOneLine = sLine[i];
                string[] sOneMsg = sOneLine.Split(',');
                // Only lines with exactly three comma fields become entries, so blank lines and
                // the header are skipped.
                if(null!=sOneMsg&&sOneMsg.Length==3)
                {
                    FileMsg fileMsg = new FileMsg();
                    fileMsg.sName = sOneMsg[0];
                    // The size is parsed with the invariant culture so a '.' decimal separator
                    // works whatever the device locale is; a non-numeric size throws.
                    fileMsg.fSize = float.Parse(sOneMsg[1], System.Globalization.CultureInfo.InvariantCulture);
                    fileMsg.sMD5 = sOneMsg[2];
                    // Dictionary.Add throws on a repeated file name, which stops the version
                    // check.
                    dtyFile.Add(sOneMsg[0], fileMsg);
                }
            }
        }
    }
    /// <summary>
    /// 检测资源文件是否完整
    /// </summary>
    private void CheckPrefabLost()
    {
        // The flag is reset first so a result from an earlier check can't carry over.
        m_bAssetLost = false;
        CheckPrefab(s_goCoinModels,"s_goCoinModels");
        CheckPrefab(s_goFishDialog, "s_goFishDialog");
        CheckPrefab(s_goTipGoldNum, "s_goTipGoldNum");
        CheckPrefab(s_goTipSilverNum, "s_goTipSilverNum");
        CheckPrefab(s_goRoomFishList, "s_goRoomFishList");
        CheckPrefab(s_goBulletNet, "s_goBulletNet");
        if(m_bAssetLost)
        {
            Debug.Log("资源文件有丢失");
        }
        else
        {
            Debug.Log("资源文件完整");
        }
    }
    void CheckPrefab(GameObject obj,string sObjName)
    {
        // Missing prefabs are logged one at a time, so a single run reports every missing field.
        if(null==obj)
        {
            Debug.LogError("Error Prefab Lost:"+sObjName);
            m_bAssetLost = true;
        }
    }
    /// <summary>
    /// 从Resources文件夹加载图片
    /// </summary>
    private void LoadSpriteFromResources()
    {
        // Folders are read in this order. When two folders give the same key to one table, the
        // first folder's sprite stays.
        LoadSpritePrefabFromResources("SpritePrefab/SpritesGame");
        LoadSpritePrefabFromResources("SpritePrefab/SpritesGame2");
        LoadSpritePrefabFromResources("SpritePrefab/SpritesPlaza");
        LoadSpritePrefabFromResources("SpritePrefab/SpritesPlaza2");
        LoadSpritePrefabFromResources("SpritePrefab/SpritesGameChat");
        LoadSpritePrefabFromResources("SpritePrefab/SpritesGameYuZhong");

        string sFatherFolder = "TextAsset/";
        // Every text asset under this folder goes through the type 1 config parsers, the same as
        // bundle text assets.
        LoadTextAssetsFromResources(sFatherFolder);
    }
    /// <summary>
    /// SpritePrefab文件夹中的资源
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="dty"></param>
    private void LoadSpriteFromResources(string sPath,
        Dictionary<string, Sprite> dty,string sTag="")
    {
        
        // Sprites are keyed by their untrimmed full name, without any prefix stripping.
        Sprite[] sprites = Resources.LoadAll<Sprite>(sPath);
        foreach (Sprite sp in sprites)
        {
            AddToDictionary(sp.name,sp,dty,sTag);
        }
    }
    /// <summary>
    /// 加载TextAsset资源
    /// </summary>
    void LoadTextAssetVipPrivilegeFromResources(string sFatherFolderName)
    {

        string sPath = sFatherFolderName + "VipPrivilege";
        s_liVipPrivilege.Clear();
        // The asset must exist under this path for the text read below to work.
        TextAsset mTextAsset = Resources.Load<TextAsset>(sPath);

        // Each line must hold '=' to count. Spaces are removed before splitting, and the part
        // after the first '=' is kept.
        string[] sCfgGroup = mTextAsset.text.Split('\n');
        foreach (string sCfg in sCfgGroup)
        {
            string _sCfg = sCfg.Replace(" ", string.Empty);
            string[] mPair = _sCfg.Split('=');
            if (mPair.Length > 1)
            {
                // A literal backslash-n in the file becomes a real line break in the stored text.
                mPair[1] = mPair[1].Replace("\\n", "\n");
                s_liVipPrivilege.Add(mPair[1]);
            }
        }
    }

    /// <summary>
    /// 加载TextAsset资源
    /// </summary>
    void LoadLoadTipsFromResources(string sFatherFolderName)
    {

        string sPath = sFatherFolderName + "LoadTips";
        s_liLoadTipText.Clear();
        TextAsset mTextAsset = Resources.Load<TextAsset>(sPath);

        // Same line rule as the bundle "LoadTips" branch: spaces removed, then lines of one
        // character or fewer are dropped.
        string[] sCfgGroup = mTextAsset.text.Split('\n');
        foreach (string sCfg in sCfgGroup)
        {
            string _sCfg = sCfg.Replace(" ", string.Empty);
            if (_sCfg.Length > 1)
                s_liLoadTipText.Add(_sCfg);
        }
    }
    /// <summary>
    /// 加载TextAsset资源
    /// </summary>
    /// <param name="sFatherFolderName"></param>
    void LoadTextAssetsFromResources(string sFatherFolderName)
    {
        // Loads every text asset in the folder, so any name the config parsers know is parsed here
        // too, and duplicates with bundle assets keep the first value.
        TextAsset[] textAssets = Resources.LoadAll<TextAsset>(sFatherFolderName);
        SaveTextAsset(1,textAssets);
    }
    /// <summary>
    /// 加载TextAsset中的道具
    /// </summary>
    /// <param name="sFatherFolderName"></param>
    void LoadTextAssetPropFromResources(string sFatherFolderName)
    {

        string sPath = sFatherFolderName + "Prop";
        s_dtyProp.Clear();
        TextAsset mTextAsset = Resources.Load<TextAsset>(sPath);

        // Each line is "id=name=explain" with spaces removed. For example, "5=Bomb=Explodes" is
        // stored under key "5".
        string[] sCfgGroup = mTextAsset.text.Split('\n');
        foreach (string sCfg in sCfgGroup)
        {
            string _sCfg = sCfg.Replace(" ", string.Empty);
            string[] mCfg = _sCfg.Split('=');
            // Lines that don't split into exactly three parts are skipped.
            if (mCfg.Length == 3)
            {
                Prop mProp = new Prop();
                mProp.iPropID = int.Parse(mCfg[0]);
                mProp.sName = mCfg[1];
                mProp.sExplain = mCfg[2];
                AddToDictionary(mProp.iPropID.ToString(), mProp, s_dtyProp,"s_dtyProp");
            }

        }
    }

    public void LoadAudioFromResources()
    {
        string sPath = "AudioNoPack";
        // These clips go into the same table as bundle audio under the same first-wins rule.
        AudioClip[] audioClips = Resources.LoadAll<AudioClip>(sPath);
        SaveAudioClip(audioClips);
    }
    /// <summary>
    /// 加载资源SpritePrefab Folder中的精灵
    /// </summary>
    /// <param name="sFolderName"></param>
    private void LoadSpritePrefabFromResources(string sFolderName)
    {
        // Each prefab in the folder must carry a SpriteRenderer with a sprite, since both are read
        // without checks.
        GameObject[] gameObjects = Resources.LoadAll<GameObject>(sFolderName);
        foreach(GameObject go in gameObjects)
        {
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            Sprite sp = sr.sprite;
            string sName = sp.name;
            foreach(SpResItem item in s_liSpRes)
            {
                // ".Dither" is removed from the name before matching, so "101_5.Dither" becomes
                // "101_5" and is then stored under "5".
                if(sName.Contains(".Dither"))
                {
                    sName = sName.Replace(".Dither",string.Empty);
                }
                // The first matching prefix takes the sprite, and break stops further checks. A
                // sprite matching no prefix is skipped.
                if(sName.StartsWith(item.sStartStr))
                {
                    AddToDictionary(sName.Substring(item.sStartStr.Length), sp, item.dty, item.sTag);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 加载共用资源
    /// </summary>
    private void LoadSpriteAtlas1FromResources(string sAtlasName)
    {
        // Loads sprites straight from an atlas path and routes them with the same prefix rules,
        // without the ".Dither" handling.
        Sprite[] sps = Resources.LoadAll<Sprite>(sAtlasName);
        foreach(Sprite sp in sps)
        {
            string sName = sp.name;
            foreach (SpResItem item in s_liSpRes)
            {
                if(sName.StartsWith(item.sStartStr))
                {
                    AddToDictionary(sName.Substring(item.sStartStr.Length), sp, item.dty, item.sTag);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Cache for GetPrefab: a prefab loaded from "Prefab/" once is reused from here afterwards.
    /// </summary>
    public static Dictionary<string, GameObject> s_dtyPrefab = new Dictionary<string, GameObject>();
    /// <summary>
    /// Cache for GetUINetSprite, keyed by the id suffix of the "net_" path.
    /// </summary>
    public static Dictionary<string, Sprite[]> s_dtyUINetSp = new Dictionary<string, Sprite[]>();

    /// <summary>
    /// Cache for GetUIPrefab, keyed by the name under "PrefabUI/".
    /// </summary>
    public static Dictionary<string, GameObject> s_dtyUIPrefab = new Dictionary<string, GameObject>();
    /// <summary>
    /// 获取预置
    /// </summary>
    /// <param name="sName"></param>
    /// <returns></returns>
    public static GameObject GetPrefab(string sName)
    {
        // A cached entry is returned without going back to Resources.
        if (s_dtyPrefab.ContainsKey(sName))
        {
            return s_dtyPrefab[sName];
        }
        else
        {
            // Only prefabs that were found are cached, so a missing name is looked up again on
            // every call.
            GameObject goTem =Resources.Load<GameObject>("Prefab/" + sName);
            if(goTem)
            {
                s_dtyPrefab.Add(sName, goTem);
                return goTem;
            }
            else
            {
                // A missing prefab is logged and null is returned, so callers must check the
                // result.
                Debug.LogError("预置资源未找到：GetPrafab："+sName);
            }

        }
        return null;
    }
    /// <summary>
    /// 获取UI预置
    /// </summary>
    /// <param name="sName"></param>
    /// <returns></returns>
    public static GameObject GetUIPrefab(string sName)
    {
        if (s_dtyUIPrefab.ContainsKey(sName))
        {
            return s_dtyUIPrefab[sName];
        }
        else
        {
            // UI prefabs are looked up under their own "PrefabUI/" folder.
            GameObject goTem = Resources.Load<GameObject>("PrefabUI/" + sName);
            if (goTem)
            {
                s_dtyUIPrefab.Add(sName, goTem);
                return goTem;
            }
            else
            {
                // Unlike GetPrefab, a missing UI prefab throws instead of returning null.
                throw new System.Exception("Prefab not found:PrefabUI/" + sName);
            }

        }
    }

    public static Sprite[] GetUINetSprite(string sId)
    {
        if(s_dtyUINetSp.ContainsKey(sId))
        {
            return s_dtyUINetSp[sId];
        }
        else
        {
            // Loads every sprite at that path, e.g. id "3" reads "Sprite/Game/net_3". An empty
            // result counts as not found.
            Sprite[] sprites = Resources.LoadAll<Sprite>("Sprite/Game/net_"+sId);
            if(null!=sprites&&sprites.Length>0)
            {
                s_dtyUINetSp.Add(sId,sprites);
                return sprites;
            }
            else
            {
                // A missing net sprite set throws, and nothing is cached for that id.
                throw new System.Exception("sprite not found:Sprite/Game/net_"+sId);
            }
        }
    }


    /// <summary>
    /// The routing rules used by the Resources sprite loaders. As a static field with an
    /// initializer, it already exists before Awake fills it through AddSPRes.
    /// </summary>
    private static List<SpResItem> s_liSpRes = new List<SpResItem>(); 
}
