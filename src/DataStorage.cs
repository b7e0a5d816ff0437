/*
 * Holds the client's per-session data as static fields: server config values, ID-keyed
 * ArrangeDictionary tables, purchase lists and "already fetched" or "needs refresh" flags that
 * other code reads and fills. Helper methods answer lookups over that state (prop names and
 * counts, VIP levels, experience totals, pay history) or apply deltas to it. UpdateUserPropCount
 * sends IDs 0, 1 and 18 to GlobalUnits.s_gUserData and every other ID to the user prop table,
 * falling back on the PropItemDty catalogue. RefreshVipData and GetMeiRiLiBaoPayed fetch JSON
 * through WebInterface and deliver results asynchronously. Clear_AllNeeded returns most of this
 * state to empty values.
 */
using System;
using System.Collections.Generic;
using static CMD_GameScene;
using static CMD_Plaza;
using static GlobalDef;
using static GlobalFrame;
using RENLADOR;

public class DataStorage
{
    public static int ShouChongPrice { get; set; }
    public static EmLogonType LogonType = EmLogonType.None;
    /// <summary>
    /// Records a purchase in PayList without any server call, so GetPayed, GetPayedTeHui and
    /// GetTotalPayed count it at once. Payed is stored as the string "True", not a bool.
    /// </summary>
    public static void AddAnPayItem(int RMB, int nSubType)
    {
        WebPayListItem PayItem = new WebPayListItem();
        PayItem.SubType = nSubType;
        PayItem.RMB = RMB;
        PayItem.Payed = "True";
        PayList.Add(PayItem);
    }
    public static bool AlreadyShiMingRenZheng = false;
    public static int IsForceRealName = 0;
    public static bool AlreadyBangDingShouJi = false;

    #region CMD_GP_PhoneGetQianDaoConfig(23)
    public static bool AlreadyLXQianDao = false;
    public static bool AlreadyLJQianDao = false;
    public static CMD_GP_PhoneGetQianDaoConfig PhoneGetQianDaoConfig;
    public static void Clear_PhoneGetQianDaoConfig()
    {
        PhoneGetQianDaoConfig = new CMD_GP_PhoneGetQianDaoConfig();
    }
    #endregion

    #region CMD_GP_PhoneGetQianDao(24)
    public static CMD_GP_PhoneGetQianDao PhoneGetQianDao;
    public static void Clear_PhoneGetQianDao()
    {
        PhoneGetQianDao = new CMD_GP_PhoneGetQianDao();
    }
    #endregion

    #region 连续签到(18/10)
    public static ArrangeDictionary<uint, List<tagPropItemInfo>> s_arrdicLXQianDaoConfig = new ArrangeDictionary<uint, List<tagPropItemInfo>>();

    public static CMD_GP_PhoneGetQianDaoLXConfig s_QianDaoLXConfig;
    #endregion

    #region 累计签到(18/14)
    public static ArrangeDictionary<uint, List<tagPropItemInfo>> s_arrdicLJQianDaoConfig = new ArrangeDictionary<uint, List<tagPropItemInfo>>();

    public static CMD_GP_PhoneGetQianDaoLJConfig s_QianDaoLJConfig;
    #endregion

    #region CMD_GP_PhoneGetQianDaoLX(27)
    public static CMD_GP_PhoneGetQianDaoLX s_GetQianDaoLXResult;
    #endregion

    #region CMD_GP_PhoneGetQianDaoLJ(27)
    public static CMD_GP_PhoneGetQianDaoLJ s_cmdGetQianDaoLJ;
    #endregion

    #region CMD_GP_PhoneGetVipPlusConfig(23)
    public static CMD_GP_PhoneGetVipPlusConfig PhoneGetVipPlusConfig;
    public static void Clear_PhoneGetVipPlusConfig()
    {
        PhoneGetVipPlusConfig = new CMD_GP_PhoneGetVipPlusConfig();
    }
    #endregion

    #region 特权描述(18/17)
    public static ArrangeDictionary<uint, string> VipDescribeDty = new ArrangeDictionary<uint, string>();
    #endregion
    /// <summary>
    /// Keyed by the level passed to FindMinVipPlusLevel; the position order of its Values decides
    /// which entry that method returns.
    /// </summary>
    public static ArrangeDictionary<uint, ClVIPDescribeInfo> VIPDescribeInfoDty = new ArrangeDictionary<uint, ClVIPDescribeInfo>();

    /// <summary>
    /// Reads the nVipPlus of the entry keyed uVipPlusLevel, then scans Values in position order and
    /// returns the nVipLevel of the first entry with the same nVipPlus. Example: entries in order
    /// with (nVipPlus, nVipLevel) = (0,1), (1,2), (1,3); asking for the third entry's key returns
    /// 2. Returns 0 when the key is absent, so 0 also means "not found".
    /// </summary>
    public static uint FindMinVipPlusLevel(uint uVipPlusLevel)
    {
        if (VIPDescribeInfoDty != null && VIPDescribeInfoDty.ContainsKey(uVipPlusLevel))
        {
            uint uVipPlus = VIPDescribeInfoDty[uVipPlusLevel].nVipPlus;
            // The scan always reaches at least the looked-up entry itself, so the final return of
            // 0 is reached only when the key is missing.
            for (int nIndex = 0; nIndex < VIPDescribeInfoDty.Values.Count; ++nIndex)
            {
                if (VIPDescribeInfoDty.Values[nIndex].nVipPlus == uVipPlus)
                {
                    return VIPDescribeInfoDty.Values[nIndex].nVipLevel;
                }
            }
        }
        return 0;
    }

    #region 字典，类型晶笼解锁(23/8)
    public static ArrangeDictionary<int, tagLockInfo> GunlockConfig = new ArrangeDictionary<int, tagLockInfo>();
    #endregion

    #region 首充奖励(18/15)
    public static List<tagPropItemInfo> ShouChongRewardList = new List<tagPropItemInfo>();
    #endregion

    #region CMD_POINTCASH_CONFIG 特惠礼包所有档次和奖励(15/23002)

    /// <summary>
    /// IsGetAllPayedTeHuiLiBao reports true exactly when this list is empty.
    /// </summary>
    public static List<tagTeHuiLiBaoPriceInfo> ListTeHuiLiBaoNotGotPrice = new List<tagTeHuiLiBaoPriceInfo>();
    public static ArrangeDictionary<int, List<tagPropItemInfo>> s_arrdicTeHuiLiBaoInfo = new ArrangeDictionary<int, List<tagPropItemInfo>>();

    #endregion
    #region CMD_POINTCASH_CONFIG 至尚礼包所有档次和奖励(15/23002)

    public static List<tagZhiShengLiBaoPriceInfo> ListZhiShengLiBaoNotGotPrice = new List<tagZhiShengLiBaoPriceInfo>();
    public static ArrangeDictionary<int, List<tagPropItemInfo>> s_arrdicZhiShengLiBaoInfo = new ArrangeDictionary<int, List<tagPropItemInfo>>();

    #endregion

    #region CMD_GP_FAREXCHANGE 话费兑换(18/54)
    public static List<tagHuaFeiDuiHuanInfo> ListDuiHuanItemInfo = new List<tagHuaFeiDuiHuanInfo>();
    #endregion

    #region CMD_GP_FAREXCHANGECODE  话费兑换领取列表(18/54)
    public static List<tagHuaFeiLingQuInfo> ListLingQuItemInfo = new List<tagHuaFeiLingQuInfo>();
    #endregion

    #region CMD_GP_FAREXCHANGERECORD 话费兑换领取记录(18/54)
    public static List<tagHuaFeiLingQuJiLuInfo> ListLingQuJiLuInfo = new List<tagHuaFeiLingQuJiLuInfo>();
    #endregion

    #region 话费兑换物品字典
    public static ArrangeDictionary<int, tagPropItemInfoForHuaFeiQuan> s_arrdicLingQuItemInfo = new ArrangeDictionary<int, tagPropItemInfoForHuaFeiQuan>();

    /// <summary>
    /// Maps a prop ID to an exchange category: 0 to Glod, 1 to Diamond, the fixed set 9 to 13 plus
    /// 15 to Yulei, and -1, -2 and -3 to HuaFei, JingDong and HongBao. Any other ID, 14 included,
    /// gives Other.
    /// </summary>
    public static EmExchangeType GetHuaFeiExchangeType(int nPropID)
    {
        switch (nPropID)
        {
            case 0: return EmExchangeType.Glod;
            case 1: return EmExchangeType.Diamond;
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 15: return EmExchangeType.Yulei;

            case -1: return EmExchangeType.HuaFei;
            case -2: return EmExchangeType.JingDong;
            case -3: return EmExchangeType.HongBao;
            default: return EmExchangeType.Other;
        }
    }
    #endregion

    public static int TeHuiPrice = 3;
    public static int AutoFirePrice = 6;

    #region 支付列表相关
    /// <summary>
    /// Lowered together with emptying PayList in Clear_AllNeeded.
    /// </summary>
    public static bool HasGotPayList = false;
    public static List<WebPayListItem> PayList = new List<WebPayListItem>();

    /// <summary>
    /// Taken together, the two returns give true exactly when ListTeHuiLiBaoNotGotPrice is empty.
    /// The log line is written on every such call.
    /// </summary>
    public static bool IsGetAllPayedTeHuiLiBao()
    {
        if (ListTeHuiLiBaoNotGotPrice.Count <= 0)
        {
            UnityEngine.Debug.Log("特惠礼包数量为0！！");
            return true;
        }
        return ListTeHuiLiBaoNotGotPrice.Count == 0;
    }

    /// <summary>
    /// Matches on the amount alone, so a payment of that RMB value under any SubType counts.
    /// GetPayed also matches the sub type.
    /// </summary>
    public static bool GetPayedTeHui(int RMB)
    {
        for (int i = 0; i < DataStorage.PayList.Count; ++i)
        {
            if (DataStorage.PayList[i].RMB == RMB)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both the amount and the sub type must match. The enum is compared as its int value against
    /// the stored int SubType.
    /// </summary>
    public static bool GetPayed(int RMB, WebInterface.EmSubPayType SubType)
    {
        for (int i = 0; i < DataStorage.PayList.Count; ++i)
        {
            if (DataStorage.PayList[i].RMB == RMB && DataStorage.PayList[i].SubType == (int)SubType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums RMB over every PayList entry, including ones added locally by AddAnPayItem. An empty
    /// list gives 0.
    /// </summary>
    public static int GetTotalPayed()
    {
        int RMB = 0;
        for (int i = 0; i < DataStorage.PayList.Count; ++i)
        {
            RMB += DataStorage.PayList[i].RMB;
        }
        return RMB;
    }
    #endregion

    #region 月卡，CMD_GP_Vip2_Experience_List(18,126)
    public static bool HasGotYueKaData = false;
    public static List<YueKaItem> YueKaPriceList = new List<YueKaItem>();

    /// <summary>
    /// Does nothing unless GameScene.CheckScene accepts 4 or 3. Otherwise it requests the user's
    /// VIP data by dwUserID and handles the reply asynchronously. AcRefreshCallBack runs only after
    /// a successful parse, never on a failed request or unparsable JSON.
    /// </summary>
    public static void RefreshVipData(Action AcRefreshCallBack = null)
    {
        if (!GameScene.CheckScene(4) && !GameScene.CheckScene(3))
            return;

        WebInterface.instance.GetUserVip(GlobalUnits.s_gUserData.dwUserID.ToString(),
                     (string sSuc) =>
                     {
                         // The reply is parsed into UserVipResult and wrapped in UserVipResultEx.
                         // Its fields are copied into FishParamResult, so other code reads the new
                         // VIP state from there.
                         UserVipResult VipResult = new UserVipResult();
                         if (ReadJson.ReadObj<UserVipResult>(sSuc, ref VipResult))
                         {
                             UserVipResultEx VipResultEx = new UserVipResultEx(VipResult);
                             FishParamResult.nVip2 = VipResultEx.Vip2;
                             FishParamResult.nVip2Experience = VipResultEx.Vip2Experience;
                             FishParamResult.nVipMonth = VipResultEx.VipMonth;
                             FishParamResult.nVipOrder = VipResultEx.VipOrder;
                             // VipTime arrives as a string and is stored as a timestamp through
                             // TimeUtil.
                             FishParamResult.Viptime = TimeUtil.StringDataToTimeStamp(VipResultEx.VipTime);
                             // Set only on a successful parse, so the flag stays false after a
                             // failed or unparsable reply.
                             HasGotYueKaData = true;
                             if (AcRefreshCallBack != null)
                                 AcRefreshCallBack();
                         }
                     },
                     (string sFail) =>
                     {
                         // A failure is only logged, and the caller's callback is not invoked.
                         UnityEngine.Debug.Log("sFail：" + sFail);
                     });
    }
    #endregion


    #region 排行榜(18/155)
    /// <summary>CMD_GP_TopInfo</summary>
    public static Dictionary<enTopType, List<tagTopInfo>> TotalRankingList =
        new Dictionary<enTopType, List<tagTopInfo>>();
    #endregion

    #region CMD_GP_Vip2_Experience_List(18,126)
    public static CMD_GP_Vip2_Experience_List VipExperience;
    public static void Clear_VipExperience()
    {
        VipExperience = new CMD_GP_Vip2_Experience_List();
    }
    #endregion

    #region 兑换比例(18/55)
    public static CMD_GP_Diamond_Gold_Exchange DiamondGoldExchange;

    public static void Clear_DiamondGoldExchange()
    {
        DiamondGoldExchange = new CMD_GP_Diamond_Gold_Exchange();
    }
    #endregion

    #region 夹层转让兑换比例(18/2009)
    public static CMD_GP_Diamond_Gold_Exchange_cs DiamondGoldExchangeCS;

    public static void Clear_DiamondGoldExchangeCS()
    {
        DiamondGoldExchangeCS = new CMD_GP_Diamond_Gold_Exchange_cs();
    }
    #endregion

    #region 自己捕鱼的游戏参数(11/33)
    /// <summary>
    /// Other members write into this value directly, for example RefreshVipData and
    /// UpdateUserBulletValue.
    /// </summary>
    public static CMD_GP_Fish_Param_Result FishParamResult;
    public static void Clear_FishParamResult()
    {
        FishParamResult = new CMD_GP_Fish_Param_Result();
    }
    #endregion

    #region CMD_S_Fish_Param_Add
    public static TagFishParamResultAdd FishParamResultAdd;
    public static void Clear_FishParamResultAdd()
    {
        FishParamResultAdd = new TagFishParamResultAdd();
    }
    #endregion

    #region 其他用户的捕鱼参数(11/34)
    public static ArrangeDictionary<int, CMD_GP_Fish_Param_Result> OthersFishParamResultDty = new ArrangeDictionary<int, CMD_GP_Fish_Param_Result>();
    #endregion

    #region 获取棋行数据(18/135)
    public static CMD_GP_GetQiHang_Result GetQiHangResult;
    public static void Clear_GetQiHangResult()
    {
        GetQiHangResult = new CMD_GP_GetQiHang_Result();
    }
    #endregion

    #region 新手七日福利(18/67)
    public static CMD_GP_FresherQiRiLiBaoConfig FresherQiRiLiBaoConfig;
    public static void Clear_FresherQiRiLiBaoConfig()
    {
        FresherQiRiLiBaoConfig = new CMD_GP_FresherQiRiLiBaoConfig();
    }
    /// <summary>
    /// Per-day cache for GetFresherQiRiLiBaoReward. Each day's list is built once and then returned
    /// as the same list instance, so callers that change it change the cache.
    /// </summary>
    private static Dictionary<int, List<tagPropItemInfo>> s_FresherQiRiLiBaoConfig = new Dictionary<int, List<tagPropItemInfo>>();
    /// <summary>
    /// Returns the rewards with a non-zero count for day nDay, counted from 1. Days outside
    /// 1..wCount get a new empty list that is not cached.
    /// </summary>
    public static List<tagPropItemInfo> GetFresherQiRiLiBaoReward(int nDay)
    {
        List<tagPropItemInfo> liAwards = new List<tagPropItemInfo>();
        if (nDay < 1 || nDay > FresherQiRiLiBaoConfig.wCount)
        {
            return liAwards;
        }

        if (s_FresherQiRiLiBaoConfig.ContainsKey(nDay))
        {
            return s_FresherQiRiLiBaoConfig[nDay];
        }
        else
        {
            // Days are built only up to 15. A day within wCount but above 15 gets an empty list
            // that is not cached.
            if (nDay >= 1 && nDay <= FresherQiRiLiBaoConfig.wCount && nDay <= 15)
            {
                for (int nIndex = 0; nIndex < 4; ++nIndex)
                {
                    tagPropItemInfo DayReward = new tagPropItemInfo();
                    // RewardList is flat with four slots per day. For example, day 3 reads indices
                    // 8, 9, 10 and 11.
                    DayReward.dwPropID = FresherQiRiLiBaoConfig.RewardList[(nDay - 1) * 4 + nIndex].dwPropID;
                    DayReward.dwCount = FresherQiRiLiBaoConfig.RewardList[(nDay - 1) * 4 + nIndex].dwCount;
                    // Slots with a zero count are dropped, so a day can yield fewer than four
                    // rewards. An all-zero day caches an empty list.
                    if (DayReward.dwCount > 0)
                        liAwards.Add(DayReward);
                }
                s_FresherQiRiLiBaoConfig.Add(nDay, liAwards);
            }
        }
        return liAwards;
    }
    #endregion

    #region 新手指导以及七日福利(18/69/70/71/72)
    public static CMD_GP_GetFresherGuideResult FresherGuideResult;

    public static void Clear_FresherGuideResult()
    {
        FresherGuideResult = new CMD_GP_GetFresherGuideResult();
    }

    /// <summary>
    /// ORs each argument into the stored flags, so guide bits can only be set here, never cleared.
    /// Passing 0 leaves a field as it is. Example: a stored 0b0101 ORed with 0b0010 becomes 0b0111.
    /// </summary>
    public static void UpdateFresherGuide(int nFishGuideNew, int nFishGuide1, int nFishGuide2, int nFishGuide3)
    {
        FresherGuideResult.nFishGuideNew |= nFishGuideNew;
        FresherGuideResult.nFishGuide1 |= nFishGuide1;
        FresherGuideResult.nFishGuide2 |= nFishGuide2;
        FresherGuideResult.nFishGuide3 |= nFishGuide3;
    }
    #endregion

    #region CMD_S_FishGameLevelConfig

    public static ArrangeDictionary<int, long> FishGameLevelDty = new ArrangeDictionary<int, long>();

    public static void Clear_FishGameLevelDty()
    {
        FishGameLevelDty.Clear();
    }

    /// <summary>
    /// Returns the key at the last position, or 0 when the table is empty. That key is the highest
    /// level only if the table was filled in ascending key order.
    /// </summary>
    public static int MaxFishGameLevel
    {
        get { return FishGameLevelDty.Count > 0 ? FishGameLevelDty.Keys[FishGameLevelDty.Count - 1] : 0; }
    }

    /// <summary>
    /// Adds the per-level values at the first positions while their key is at most nLevel, reading
    /// no more than nLevel entries. Example: keys 1, 2, 3 with values 100, 200, 300 and nLevel 2
    /// give 100 + 200 = 300. An nLevel of 0 or less, or an empty table, returns 0.
    /// </summary>
    public static long GetTotalExp(int nLevel)
    {
        long lExp = 0;

        List<int> levels = FishGameLevelDty.Keys;

        for (int i = 0; i < nLevel && i < FishGameLevelDty.Count; ++i)
        {
            // Stops at the first key above nLevel. This relies on keys being stored in ascending
            // position order.
            if (levels[i] <= nLevel)
            {
                lExp += FishGameLevelDty.Values[i];
            }
            else
                break;
        }
        return lExp;
    }

    #endregion

    #region CMD_S_FishCanSendYuLeiCount
    public static ArrangeDictionary<int, uint> FishCanSendYuLeiCountDty = new ArrangeDictionary<int, uint>();
    /// <summary>
    /// Prop IDs that are not in the table read as 0. The stored uint is cast to int.
    /// </summary>
    public static int GetCanSendYuLeiCount(int nYuLeiPropID)
    {
        if (FishCanSendYuLeiCountDty.ContainsKey(nYuLeiPropID))
            return (int)FishCanSendYuLeiCountDty[nYuLeiPropID];
        return 0;
    }
    /// <summary>
    /// Subtracts nDelCount and clamps the result at 0, so 3 with nDelCount 5 stores 0. A negative
    /// nDelCount raises the count. Unknown prop IDs are ignored, not added.
    /// </summary>
    public static void UpdateCanSendYuLeiCount(int nYuLeiPropID, int nDelCount)
    {
        if (FishCanSendYuLeiCountDty.ContainsKey(nYuLeiPropID))
        {
            int nCount = (int)FishCanSendYuLeiCountDty[nYuLeiPropID] - nDelCount;
            if (nCount < 0)
                nCount = 0;
            FishCanSendYuLeiCountDty.UpdateValue(nYuLeiPropID, (uint)nCount);
        }
    }
    #endregion

    #region 道具相关
    public static tagPropInfo PropInfo;

    public static void Clear_PropInfo()
    {
        PropInfo = new tagPropInfo();
    }

    /// <summary>
    /// Created by the getter on first read. Assigning null through the setter makes the next read
    /// create a new empty table.
    /// </summary>
    private static ArrangeDictionary<int, tagPropType> m_dtyPropType;
    public static ArrangeDictionary<int, tagPropType> PropTypeDty
    {
        get
        {
            if (m_dtyPropType == null)
                m_dtyPropType = new ArrangeDictionary<int, tagPropType>();
            return m_dtyPropType;
        }
        set
        {
            m_dtyPropType = value;
        }
    }

    private static ArrangeDictionary<int, tagPropItem> m_dtyPropItem;
    public static ArrangeDictionary<int, tagPropItem> PropItemDty
    {
        get
        {
            if (m_dtyPropItem == null)
                m_dtyPropItem = new ArrangeDictionary<int, tagPropItem>();
            return m_dtyPropItem;
        }
        set
        {
            m_dtyPropItem = value;
        }
    }
    #endregion

    #region 用户道具包(15/701)
    public static CMD_GP_UserPropInfo UserPropInfo;
    public static void Clear_UserPropInfo()
    {
        UserPropInfo = new CMD_GP_UserPropInfo();
    }

    /// <summary>
    /// Follows the same lazy pattern as the prop tables above. UpdateUserPropItem and
    /// UpdateUserPropCount use this backing field directly.
    /// </summary>
    private static ArrangeDictionary<int, tagUserPropItem> s_dtyUserPropItem;
    public static ArrangeDictionary<int, tagUserPropItem> UserPropItemDty
    {
        get
        {
            if (s_dtyUserPropItem == null)
                s_dtyUserPropItem = new ArrangeDictionary<int, tagUserPropItem>();
            return s_dtyUserPropItem;
        }
        set
        {
            s_dtyUserPropItem = value;
        }
    }
    /// <summary>
    /// Returns 0 for IDs not in the user's table. IDs 0, 1 and 18 are kept in
    /// GlobalUnits.s_gUserData by UpdateUserPropCount, so this returns 0 for them unless the table
    /// also holds them.
    /// </summary>
    public static int GetUserPropCount(int nPropID)
    {
        if (UserPropItemDty.ContainsKey(nPropID))
            return (int)UserPropItemDty[nPropID].dwPropCount;
        return 0;
    }

    /// <summary>
    /// Prefers the catalogue name decoded from szName. For IDs missing from PropItemDty, 0, 1 and
    /// 18 fall back to built-in names, and any other ID gives an empty string.
    /// </summary>
    public static string GetPropName(int nPropID)
    {
        if (PropItemDty.ContainsKey(nPropID))
            return DataConvert.ByteToString(PropItemDty[nPropID].szName, true);
        else
        {
            if (nPropID == 0)
            {
                return "鱼币";
            }
            else if (nPropID == 1)
            {
                return "云钻";
            }
            else if (nPropID == 18)
                return "话费券";
        }
        return string.Empty;
    }

    /// <summary>
    /// Adds the item, or replaces the one with the same dwPropID. It works on the backing field,
    /// not the lazy property, so UserPropItemDty must have been read or assigned first.
    /// </summary>
    public static void UpdateUserPropItem(tagUserPropItem UserPropItem)
    {
        if (s_dtyUserPropItem.ContainsKey((int)UserPropItem.dwPropID))
        {
            s_dtyUserPropItem.UpdateValue((int)UserPropItem.dwPropID, UserPropItem);
        }
        else
        {
            s_dtyUserPropItem.Add((int)UserPropItem.dwPropID, UserPropItem);
        }
    }

    /// <summary>
    /// Applies each entry in turn through the single-ID overload with the same bReset. An empty
    /// array does nothing.
    /// </summary>
    public static void UpdateUserPropCount(tagPropItemInfo[] tagPropItemInfos, bool bReset)
    {
        foreach (var tagPropItemInfo in tagPropItemInfos)
        {
            UpdateUserPropCount((int)tagPropItemInfo.dwPropID, (int)tagPropItemInfo.dwCount, bReset);
        }
    }

    /// <summary>
    /// Does the same as the array overload, for a list.
    /// </summary>
    public static void UpdateUserPropCount(List<tagPropItemInfo> liPropItemInfos, bool bReset)
    {
        foreach (var tagPropItemInfo in liPropItemInfos)
        {
            UpdateUserPropCount((int)tagPropItemInfo.dwPropID, (int)tagPropItemInfo.dwCount, bReset);
        }
    }

    public static void UpdateUserBulletValue(int nBulletValue)
    {
        DataStorage.FishParamResult.nBulletValue = nBulletValue;
    }

    /// <summary>
    /// Routes by ID. For 0, 1 and 18, lGameGold, lDiamond and lRedPackage are set when bReset is
    /// true and added to otherwise, with no clamping. Other IDs update the user's item if it is
    /// owned, or create one from the PropItemDty catalogue. IDs found in neither table are ignored.
    /// </summary>
    public static void UpdateUserPropCount(int nPropID, int nPropCount, bool bReset = false)
    {
        if (nPropID == 0)//游戏金币
        {
            GlobalUnits.s_gUserData.lGameGold = bReset ? nPropCount : GlobalUnits.s_gUserData.lGameGold + nPropCount;
        }
        else if (nPropID == 1)//钻石
        {
            GlobalUnits.s_gUserData.lDiamond = bReset ? nPropCount : GlobalUnits.s_gUserData.lDiamond + nPropCount;
        }
        else if (nPropID == 18)//话费券
        {
            GlobalUnits.s_gUserData.lRedPackage = bReset ? nPropCount : GlobalUnits.s_gUserData.lRedPackage + nPropCount;
        }
        else if (s_dtyUserPropItem.ContainsKey(nPropID))
        {
            tagUserPropItem UserPropItem = s_dtyUserPropItem[nPropID];
            if (bReset)
            {
                UserPropItem.dwPropCount = (uint)nPropCount;
            }
            else
            {
                // Adding a delta clamps at 0, so a count of 5 with -8 stores 0. A reset stores
                // nPropCount cast to uint as given.
                int nCount = (int)UserPropItem.dwPropCount + nPropCount;
                if (nCount < 0)
                    nCount = 0;
                UserPropItem.dwPropCount = (uint)nCount;
            }
            // Writes the changed item back under its ID.
            s_dtyUserPropItem.UpdateValue((int)UserPropItem.dwPropID, UserPropItem);
        }
        else if (PropItemDty.ContainsKey(nPropID))
        {
            // This is the first gain of a catalogue prop. The new entry copies expiry and default
            // parameters from the catalogue and takes nPropCount as its count whether or not
            // bReset is set. Status 1 and position 0 are fixed starting values.
            tagPropItem PropItem = PropItemDty[nPropID];
            tagUserPropItem UserPropItem = new tagUserPropItem();
            UserPropItem.dwPropID = (uint)nPropID;
            UserPropItem.dwPropStatus = 1;
            UserPropItem.dwPropPos = 0;
            UserPropItem.dwPropCount = (uint)nPropCount;
            UserPropItem.cbCanOverDate = PropItem.cbCanOverDate;
            UserPropItem.szOverDate = PropItem.szOverDate;
            UserPropItem.nOverTimes = PropItem.nOverTimes;
            UserPropItem.nDefaultPara = PropItem.nDefaultPara;
            UserPropItem.szDefaultPara = PropItem.szDefaultPara;
            s_dtyUserPropItem.Add(nPropID, UserPropItem);
        }
    }
    #endregion

    #region 黄金矿工
    public static List<CMD_S_Golden_Raffle_Step> GoldenRaffleStepList = new List<CMD_S_Golden_Raffle_Step>();
    public static CMD_S_Golden_Param GoldenParam;

    public static void Clear_GoldenParam()
    {
        GoldenParam = new CMD_S_Golden_Param();
    }
    #endregion

    /// <summary>
    /// Empties both shop price lists and lowers both fetched flags together, so each flag stays in
    /// step with its list.
    /// </summary>
    public static void ClearShangChengData()
    {
        HasGotPayGoldList = false;
        HasGotPayDiamondList = false;
        SCPayGoldList.Clear();
        SCPayDiamondList.Clear();
    }
    #region 记录是否取得充值列表
    public static bool HasGotPayGoldList = false;
    public static bool HasGotPayDiamondList = false;
    #endregion
    #region 金币充值列表
    public static List<PayItemGold> SCPayGoldList = new List<PayItemGold>();
    #endregion

    #region 钻石充值列表
    public static List<PayItemGold> SCPayDiamondList = new List<PayItemGold>();
    #endregion

    #region 月卡领取奖励(18/157)
    public static ArrangeDictionary<int, CMD_GP_VipMonthRewardConfig> VipMonthRewardConfigDty = new ArrangeDictionary<int, CMD_GP_VipMonthRewardConfig>();
    #endregion

    #region 每日分享(CMD_GP_ObtainEverydayGift)
    /// <summary>每日分享的奖励(18/14)</summary>
    public static List<tagPropItemInfo> ShareRewardList = new List<tagPropItemInfo>();
    public static bool ShareRewardChanged = true;
    #endregion

    #region 好友列表(18/124)
    public static ArrangeDictionary<uint, tagFriendInfo> FriendListDty = new ArrangeDictionary<uint, tagFriendInfo>();
    public static bool FriendListNeedUpdate = true;
    #endregion

    #region 好友申请列表(18/125)
    /// <summary>key_用户ID</summary>
    public static ArrangeDictionary<uint, tagProvingInfo> FriendApplyDty = new ArrangeDictionary<uint, tagProvingInfo>();
    public static bool FriendApplyListNeedUpdate = true;
    public static bool FriendApplyTip = false;
    #endregion

    #region 存储聊天界面头部发来的解析聊天字符串
    public static List<byte[]> AddFriendTipOriList = new List<byte[]>();
    public static List<string> AddFriendTipList = new List<string>();
    #endregion

    #region 邮箱列表(18/161)(18/162)
    public static ArrangeDictionary<uint, tagMailInfo> MailListDty = new ArrangeDictionary<uint, tagMailInfo>(); //邮箱列表
    public static bool MailNeedRefreshFlag = true; //邮件是否需要更新

    /// <summary>
    /// Inserts before the first mail with a later iSendTime, keeping MailListDty in ascending
    /// send-time order. A mail whose time equals existing ones goes after them. Example: times 10,
    /// 20, 30 and a new mail at 20 get index 2, after the existing 20.
    /// </summary>
    public static void AddToMailList(tagMailInfo MailInfo)
    {
        int nCount = MailListDty.Count;
        int nIndex = 0;
        for (; nIndex < nCount; ++nIndex)
        {
            if (MailInfo.iSendTime < MailListDty.Values[nIndex].iSendTime)
                break;
        }
        MailListDty.Insert(nIndex, MailInfo.dwID, MailInfo);
    }

    /// <summary>
    /// Unknown mail IDs are ignored. The flag is changed on the fetched entry, which is then
    /// written back with UpdateValue.
    /// </summary>
    public static void UpdateMailReadGetState(uint uMailID, ushort uReadGetState)
    {
        if (MailListDty.ContainsKey(uMailID))
        {
            tagMailInfo MailInfo = MailListDty[uMailID];
            MailInfo.wReadGetFlag = uReadGetState;
            MailListDty.UpdateValue(MailInfo.dwID, MailInfo);
        }
    }

    /// <summary>
    /// Runs only when wItemCount is positive and UserMailRead holds at least that many entries,
    /// which keeps every index in range. IDs that are not in the list are skipped.
    /// </summary>
    public static void DeleteMail(CMD_GP_UserMailDeleteResult DeleteResult)
    {
        if (DeleteResult.wItemCount > 0 && DeleteResult.UserMailRead.Length >= DeleteResult.wItemCount)
        {
            for (int nIndex = 0; nIndex < DeleteResult.wItemCount; ++nIndex)
            {
                uint uMailID = DeleteResult.UserMailRead[nIndex].dwID;
                if (MailListDty.ContainsKey(uMailID))
                    MailListDty.Remove(uMailID);
            }
        }
    }
    #endregion

    #region 红包信息(15/709)
    public static ArrangeDictionary<uint, tagRedPacketsInfo> RedPacketsDty = new ArrangeDictionary<uint, tagRedPacketsInfo>();
    #endregion

    #region 红包显示等级配置(18/74)
    public static ArrangeDictionary<ushort, tagRedPacketsShowLevelItem> ShowLevelConfigDty = new ArrangeDictionary<ushort, tagRedPacketsShowLevelItem>();

    /// <summary>
    /// Returns -1 when the type has no configured entry, so a missing entry is kept apart from a
    /// level of 0.
    /// </summary>
    public static int GetRedPacketsShowLevel(enRedPacketsType enRedPacketsType)
    {
        ushort wType = (ushort)enRedPacketsType;
        if (ShowLevelConfigDty.ContainsKey(wType))
            return ShowLevelConfigDty[wType].wShowUnLockLevel;
        return -1;
    }
    #endregion

    #region 领取每日任务奖励(CMD_GP_EverydayTask_ReceiveAward)
    public static bool DateTimeMeiRiGet = false;
    public static DateTime DateTimeMeiRiTarget; //存储领取每日任务时的日期
    #endregion

    #region 每日分享(CMD_GP_DateTimeShareNextDay)
    public static DateTime DateTimeShareNextDay; //存储次日服务器日期，领取后更新
    #endregion

    #region 分享领取相关(CMD_GP_)
    public static int RoomInIslandID = 0;//点击进入的房间ID，用于海岛分享领取成功
    #endregion

    #region 存储活动所需修改宝箱相关(22)

    public static List<int> liRoomID = new List<int> { 1, 2, 3, 4 };

    #endregion

    #region 游戏内按钮红点显示(23)(08)
    /// <summary>
    /// 瑞鹅云空红点
    /// </summary>
    public static bool BtnRuiGouDotShow = true;
    /// <summary>
    /// 元宵红点
    /// </summary>
    public static bool BtnYuanXiaoDotShow = true;
    #endregion

    #region 各个活动开启结束时间(CMD_GP_)
    public static Dictionary<ushort, CMD_GP_FestivalConfigResult> FestivalConfigDty = new Dictionary<ushort, CMD_GP_FestivalConfigResult>();
    #endregion

    #region 将各个活动的时间加到字典里(15)
    /// <summary>
    /// Replaces any existing entry with the same activity ID. The remove comes first because
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public static void AddFestivalConfig(CMD_GP_FestivalConfigResult FestivalConfigResult)
    {
        if (FestivalConfigDty.ContainsKey(FestivalConfigResult.wFestivalActivitiesID))
        {
            FestivalConfigDty.Remove(FestivalConfigResult.wFestivalActivitiesID);
        }

        FestivalConfigDty.Add(FestivalConfigResult.wFestivalActivitiesID, FestivalConfigResult);
    }
    #endregion

    #region 开关场景相关(23/09)
    public static List<SceneOnOffItem> SceneOnOffConfigList = new List<SceneOnOffItem>();
    public static bool SceneOnOffConfigGet = false;

    public static bool SceneOnOffPayShiMing
    {
        get
        {
            return SceneOnOff(EnSceneOnOffID.PayShiMing);
        }
    }
    public static bool SceneOnOffLogonShiMing
    {
        get
        {
            return SceneOnOff(EnSceneOnOffID.LogonShiMing);
        }
    }

    /// <summary>
    /// The first entry with a matching SceneID decides, giving true only when its Status is 1. A
    /// null or empty list, or no matching entry, gives false, so both switch properties read as off
    /// until the list is filled.
    /// </summary>
    private static bool SceneOnOff(EnSceneOnOffID enSceneOnOffID)
    {
        for (int nIndex = 0; SceneOnOffConfigList != null && nIndex < SceneOnOffConfigList.Count; ++nIndex)
        {
            if (SceneOnOffConfigList[nIndex].SceneID == (int)enSceneOnOffID)
                return SceneOnOffConfigList[nIndex].Status == 1;
        }
        return false;
    }
    #endregion 

    /// <summary>
    /// Resets session state: tables and lists are emptied, config values get new defaults, fetched
    /// flags are lowered and refresh flags are raised. PropItemDty and PropTypeDty are left as they
    /// are, so GetPropName and UpdateUserPropCount can still use the catalogue afterwards.
    /// </summary>
    public static void Clear_AllNeeded()
    {
        //大厅签到
        AlreadyLXQianDao = false;
        AlreadyLJQianDao = false;
        Clear_PhoneGetQianDaoConfig();
        Clear_PhoneGetQianDao();

        //Vip
        Clear_PhoneGetVipPlusConfig();
        VIPDescribeInfoDty.Clear();
        VipDescribeDty.Clear();

        //商城
        GunlockConfig.Clear();
        ShouChongRewardList.Clear();

        //商城月卡 v3.1.3
        HasGotYueKaData = false;
        YueKaPriceList.Clear();

        //大厅排行榜
        TotalRankingList.Clear();

        //大厅VIP
        Clear_VipExperience();

        //捕鱼界面话费兑换
        Clear_DiamondGoldExchange();

        //捕鱼界面转账兑话费
        Clear_DiamondGoldExchangeCS(); 

        //捕鱼界面
        Clear_FishParamResult();
        Clear_FishParamResultAdd();
        OthersFishParamResultDty.Clear();
        Clear_FishGameLevelDty();
        FishCanSendYuLeiCountDty.Clear();
        Clear_UserPropInfo();
        // Going through the property creates the table if it was null, which UpdateUserPropItem
        // and UpdateUserPropCount rely on.
        UserPropItemDty.Clear();

        //商城充值
        ClearShangChengData();

        ////大厅vip领取钻石奖励
        VipMonthRewardConfigDty.Clear();

        //大厅每日分享
        ShareRewardList.Clear();
        ShareRewardChanged = true;

        //玩家信息-好友列表
        FriendListDty.Clear();
        FriendListNeedUpdate = true;

        //玩家信息-好友申请列表
        FriendApplyDty.Clear();
        FriendApplyListNeedUpdate = true;
        FriendApplyTip = false;

        //邮箱
        MailListDty.Clear();
        MailNeedRefreshFlag = true;

        // 登陆行为
        LogonType = EmLogonType.None;

        //红包
        RedPacketsDty.Clear();
        ShowLevelConfigDty.Clear();

        HasGotPayList = false;
        PayList.Clear();

        // This date, and DateTimeMeiRiTarget in ClearDateTimeMeiRi, are reset to today's local
        // date, not DateTime's default value.
        DateTimeShareNextDay = DateTime.Today;

        //领取每日任务时的日期
        ClearDateTimeMeiRi();

        //房间号
        RoomInIslandID = 0;

        //游戏内按钮红点显示
        BtnRuiGouDotShow = true;
        BtnYuanXiaoDotShow = true;

        //各个活动开启结束时间
        FestivalConfigDty.Clear();

        //清除金矿工数据
        Clear_GoldenParam();

        Clear_GetQiHangResult();
        Clear_FresherQiRiLiBaoConfig();
        Clear_FresherGuideResult();

        //开关场景相关
        SceneOnOffConfigList.Clear();
        SceneOnOffConfigGet = false;
    }

    public static void ClearDateTimeMeiRi()
    {
        DateTimeMeiRiGet = false;
        DateTimeMeiRiTarget = DateTime.Today;
    }

    /// <summary>
    /// Fetches the daily gift purchase list and passes the parsed result to AcCallBack. The
    /// callback is invoked without a null check, so it must be non-null. It is not called on a
    /// failed request or unparsable JSON.
    /// </summary>
    public static void GetMeiRiLiBaoPayed(Action<WebMeiRiLiBaoPayList> AcCallBack)
    {
        WebInterface.instance.GetMeiRiLiBaoPayed(
            (string sSuc) => 
            {
                WebMeiRiLiBaoPayList MeiRiLiBaoPayList = new WebMeiRiLiBaoPayList();
                if (ReadJson.ReadObj<WebMeiRiLiBaoPayList>(sSuc, ref MeiRiLiBaoPayList))
                {
                    AcCallBack(MeiRiLiBaoPayList);
                }
            },
            (string sFail) => 
            {
                UnityEngine.Debug.Log("sFail:" + sFail);
            });

    }

    public enum EmExchangeType
    {
        HuaFei = 0,
        JingDong = 1,
        Glod = 2,
        Diamond = 3,
        Yulei = 4,
        Other = 5,
        /// <summary>
        /// HongBao is 99, outside the 0 to 5 run used by the other members.
        /// </summary>
        HongBao = 99,
    }

    public enum EmLogonType
    {
        None = 0,
        Y91 = 1,
        WX = 2,
        /// <summary>
        /// GARSAZO has the same value, 1, as Y91, so the two compare equal.
        /// </summary>
        GARSAZO = Y91,
    }
}
