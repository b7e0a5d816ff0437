// Stand-in hall server: the requests of the hall's rooms, sign-in, VIP, ranking, profile, notices and activities, answered as the game's handlers read them.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class StandInServers
{
    //cannon value of each lock level (level = index + 1); unlocking level n costs 10·(n-1) diamonds and gives 1000·(n-1) gold
    static readonly int[] s_nGunValues = { 1, 10, 30, 100, 200, 500, 1000 };
    const int c_nVipLevels = 10;

    //what the hall server keeps of a user between requests: a new account starts new and unpaid
    class HallUser
    {
        public long lGold = c_lGold, lDiamond = c_lDiamond;
        public int nLockLevel = 1, nVipRewardFlags, nQiRiFlag;
        public int nGameLevel = 1, nExperience;     //game level and the experience within it, as the room's catches raise them
        //day 1 of the consecutive sign-in, nothing signed; the registration date is set at the first logon and kept
        public uint dwDayLX = 1, dwDayLJ, dwLJFlag, dwRegisterDate;
        public bool bLXGot, bMonthGot;
        public int[] nGuide = new int[4];       //the new-player guide steps, none done
        public int nVipOrder, nVipExp, nVipMonth;   //no VIP, no month card: only a payment (here a test's own call) sets them
        public long lVipMonthEnd;               //the month card's end (unix seconds)
    }

    //a user's VIP level and experience and a month card of nMonthDays (0: none), as a payment would set them
    public void SetUserVip(uint dwUserID, int nVipOrder, int nVipExp, int nMonthDays)
    {
        HallUser user = HallUserOf(dwUserID);
        user.nVipOrder = nVipOrder;
        user.nVipExp = nVipExp;
        user.nVipMonth = nMonthDays > 0 ? 1 : 0;
        user.lVipMonthEnd = nMonthDays > 0 ? DateTimeOffset.UtcNow.AddDays(nMonthDays).ToUnixTimeSeconds() : 0;
    }

    //the logon reply's per-user parts: sign-in state, month-card flag, first logon (an account never logged on) with its registration, seven-day gift
    void LogonState(StandInSession session, ref CMD_Plaza.CMD_GP_PhoneLogonSuccess ok, out CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao qd, ref CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon first)
    {
        HallUser user = HallUserOf(session);
        qd = new CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao();
        qd.nDayLXFlag = user.bLXGot ? 0 : user.dwDayLX;
        qd.nDayLXSum = user.bLXGot ? user.dwDayLX : user.dwDayLX - 1;
        qd.nDayLJSum = user.dwDayLJ;
        qd.nDayLJFlag = user.dwLJFlag;
        ok.bGetVipMonthRewardFlag = (byte)(user.bMonthGot ? 0 : 1);
        first.nFirstLogon = (uint)(user.dwRegisterDate == 0 ? 1 : 0);
        if (user.dwRegisterDate == 0)
            user.dwRegisterDate = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        first.nRegisterDate = user.dwRegisterDate;
        first.nFresherQiRiFlag = (uint)user.nQiRiFlag;
        ok.lGameGold = user.lGold;
        ok.dwExperience = (uint)user.nExperience;
        ok.lRedPackage = (int)ShopUserOf(session.UserID).lVouchers;
    }

    //after the logon reply: the first logon's 起航 reward, granted with the registration
    void SendQiHang(StandInSession session, uint nFirstLogon)
    {
        HallUser user = HallUserOf(session);
        if (nFirstLogon != 1)
            return;
        ShopUser shop = ShopUserOf(session.UserID);     //a laser and a golden torpedo
        lock (shop)
            foreach (uint dwPropID in new uint[] { 12, 13 })
                shop.Grant(dwPropID, 1);
        session.SendStruct(GlobalDef.MDM_GP_USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIHANG_RESULT, new CMD_Plaza.CMD_GP_GetQiHang_Result { szReward = Gbk("12|1,13|1", 256) });
    }

    //after the logon reply: the level table (the room levels by it) and the share reward (the room's share gold)
    static void SendLogonTables(StandInSession session)
    {
        CMD_Plaza.CMD_GP_FishGameLevelList levels = new CMD_Plaza.CMD_GP_FishGameLevelList { wLevel = new ushort[c_nGameLevels], iUpExp = new int[c_nGameLevels] };
        for (int i = 0; i < c_nGameLevels; i++)
        {
            levels.wLevel[i] = (ushort)(i + 1);
            levels.iUpExp[i] = LevelExp(i + 1);
        }
        session.SendStruct(GlobalDef.MDM_GP_USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_LOAD_FISH_GAME_LEVEL_RESULT, levels);
        CMD_Plaza.CMD_GP_ShareRewardConfig share = new CMD_Plaza.CMD_GP_ShareRewardConfig { wCount = 1, PropItem = new GlobalDef.tagPropItemInfo[8] };
        share.PropItem[0] = new GlobalDef.tagPropItemInfo { dwPropID = (uint)GlobalDef.enPropId.yu_bi, dwCount = c_uShareRewardGold };
        session.SendStruct((ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON, GlobalDef.SUB_GP_SHARE_REWARD_CONFIG, share);
    }

    readonly Dictionary<uint, HallUser> m_HallUsers = new Dictionary<uint, HallUser>();

    HallUser HallUserOf(StandInSession session)
    {
        return HallUserOf(session.UserID);
    }

    //the relief of a VIP level, as the VIP table gives it (no VIP: 2000)
    static uint ReliefGoldOf(int nVipLevel)
    {
        return (uint)(2000 + 1000 * nVipLevel);
    }

    HallUser HallUserOf(uint dwUserID)
    {
        return RecordOf(m_HallUsers, dwUserID);
    }

    //the web calls of these jobs: the user's VIP and month card, as the fish parameters carry them
    string OnHallWeb(string sAction, System.Collections.Specialized.NameValueCollection form)
    {
        uint dwUserID;
        if (sAction != "getuservip" || !uint.TryParse(form["userid"], out dwUserID))
            return null;
        HallUser user = HallUserOf(dwUserID);
        UserVipResult ret = new UserVipResult { VipMonth = user.nVipMonth.ToString(), VipOrder = user.nVipOrder.ToString(), Vip2 = "0", Vip2Experience = user.nVipExp.ToString() };
        ret.VipTime = DateTimeOffset.FromUnixTimeSeconds(user.lVipMonthEnd).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss");
        return LitJson.JsonMapper.ToJson(ret);
    }

    //true when the request was answered here
    bool OnHallRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        const ushort LOGON = (ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON, USER = GlobalDef.MDM_GP_USER, PROP = GlobalDef.MDM_GP_PROP_SERVICE;
        HallUser user = HallUserOf(session);
        int nMain = Command.wMainCmdID, nSub = Command.wSubCmdID;
        //the prop catalogue is the shop's (StandInHall.Shop.cs)
        if (nMain == LOGON && nSub == (ushort)GlobalDef.enSubCmdRet.SUB_GP_LOAD_VIP2_EXPERIENCE_LIST)
        {
            CMD_Plaza.CMD_GP_Vip2_Experience_List list = new CMD_Plaza.CMD_GP_Vip2_Experience_List { nExperience = new int[32] };
            list.nCount = c_nVipLevels;
            for (int i = 0; i < c_nVipLevels; i++)
                list.nExperience[i] = 100 * (i + 1) * (i + 1);    //to reach VIP i + 1
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_LOAD_VIP2_EXPERIENCE_LIST, list);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_REQ_VIP_CONFIG)
        {
            session.Send(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_VIP_START_CONFIG);
            for (uint i = 0; i <= c_nVipLevels; i++)    //level 0: no VIP, VIP plus rate 1
            {
                GlobalDef.tagVIPDescribeInfo vip = new GlobalDef.tagVIPDescribeInfo();
                vip.nVipLevel = i;
                vip.nVipPlus = i == 0 ? 1 : 5 * i;
                vip.nReliefGold = ReliefGoldOf((int)i);
                vip.nAwardOneTimeGold = 10000 * i;
                vip.nAwardOneTimeDiamond = 10 * i;
                vip.nTeQuanCount = 1;
                vip.szTeQuanDescribe = Gbk("救济金" + vip.nReliefGold, GlobalDef.DESCRIBE_LEN * 10);
                vip.szSendYuLeiDescribe = Gbk("", GlobalDef.DESCRIBE_LEN * 5);
                session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_VIP_1_CONFIG, vip);
            }
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_REQ_GUNLOCK_CONFIG)
        {
            CMD_Plaza.CMD_GP_PhoneGetGunlockConfig cfg = new CMD_Plaza.CMD_GP_PhoneGetGunlockConfig { LockInfo = new GlobalDef.tagLockInfo[30] };
            cfg.nCount = s_nGunValues.Length;
            for (int i = 0; i < s_nGunValues.Length; i++)
                cfg.LockInfo[i] = LockInfoOf(i);
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GUNLOCK_CONFIG, cfg);
        }
        else if (nMain == USER && nSub == GlobalDef.SUB_GP_GET_USER_FISH_PARAM)
        {
            SendFishParam(session, user);
            CMD_Plaza.CMD_GP_VipMonthRewardConfig month = new CMD_Plaza.CMD_GP_VipMonthRewardConfig { PropItem = new GlobalDef.tagPropItemInfo[8] };
            month.wVipMonthLevel = 1;
            month.wCount = 1;
            month.PropItem[0] = new GlobalDef.tagPropItemInfo { dwPropID = (uint)GlobalDef.enPropId.yu_bi, dwCount = 5000 };
            session.SendStruct(LOGON, GlobalDef.SUB_GP_VIP_MONTH_REWARD_CONFIG, month);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_REQ_QIANDAO_CONFIG)
        {
            //7 consecutive days and cumulative chests at 3, 7 and 15 days
            CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig lx = new CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig { QianDaoItem = new GlobalDef.tagQianDaoItem[10] };
            lx.dwCount = 7;
            for (uint i = 0; i < 10; i++)
                lx.QianDaoItem[i] = new GlobalDef.tagQianDaoItem { dwDay = i + 1, szRewardList = Gbk(i < 7 ? SignInReward(i + 1) : "", GlobalDef.DESCRIBE_LEN) };
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_CONFIG_RESULT, lx);
            CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig lj = new CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig { QianDaoItem = new GlobalDef.tagQianDaoItem[10] };
            uint[] days = { 3, 7, 15 };
            lj.dwCount = (uint)days.Length;
            for (int i = 0; i < 10; i++)
                lj.QianDaoItem[i] = new GlobalDef.tagQianDaoItem { dwDay = i < days.Length ? days[i] : 0, szRewardList = Gbk(i < days.Length ? SignInReward(days[i]) : "", GlobalDef.DESCRIBE_LEN) };
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LJ_CONFIG_RESULT, lj);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_GET_FRESHER_QIRI_CONFIG)
        {
            //seven days of gold and diamonds, the 7th with a prop 18
            CMD_Plaza.CMD_GP_FresherQiRiLiBaoConfig cfg = new CMD_Plaza.CMD_GP_FresherQiRiLiBaoConfig { wCount = 7, RewardList = new GlobalDef.tagPropItemInfo[60] };
            for (uint d = 1; d <= 7; d++)
            {
                cfg.RewardList[(d - 1) * 4] = new GlobalDef.tagPropItemInfo { dwPropID = (uint)GlobalDef.enPropId.yu_bi, dwCount = 2000 * d };
                cfg.RewardList[(d - 1) * 4 + 1] = new GlobalDef.tagPropItemInfo { dwPropID = d == 7 ? 18u : (uint)GlobalDef.enPropId.yun_zuan, dwCount = d };
            }
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIRI_CONFIG_RESULT, cfg);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_GET_FRESHER_QIRI)
        {
            //the day asked for, once (day 1 is the registration day of every user here)
            CMD_Plaza.CMD_GP_GetFresherQiRi req = ReadStruct<CMD_Plaza.CMD_GP_GetFresherQiRi>(pData);
            CMD_Plaza.CMD_GP_GetFresherQiRi_Result res = new CMD_Plaza.CMD_GP_GetFresherQiRi_Result { nDay = req.nDay };
            int nBit = req.nDay >= 1 && req.nDay <= 7 ? 1 << (req.nDay - 1) : 0;
            res.nResult = nBit == 0 || (user.nQiRiFlag & nBit) != 0 ? 1 : 0;
            if (res.nResult == 0)
            {
                user.nQiRiFlag |= nBit;
                user.lGold += 2000 * req.nDay;
                user.lDiamond += req.nDay;
            }
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIRI_REWARD_RESULT, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_VIP_REWARD)
        {
            //a reached level's one-time gift (its VIP config's gold and diamonds), once
            CMD_Plaza.CMD_GP_GetVipReward req = ReadStruct<CMD_Plaza.CMD_GP_GetVipReward>(pData);
            CMD_Plaza.CMD_GP_GetVipReward_Result res = new CMD_Plaza.CMD_GP_GetVipReward_Result { dwVipLevel = req.dwVipLevel };
            int nFlag = req.dwVipLevel < GlobalDef.g_dwVipOneTimeReward.Length ? GlobalDef.g_dwVipOneTimeReward[req.dwVipLevel] : 0;
            if (nFlag != 0 && req.dwVipLevel <= user.nVipOrder && (user.nVipRewardFlags & nFlag) == 0)
            {
                user.nVipRewardFlags |= nFlag;
                user.lGold += res.lRewardGold = 10000 * req.dwVipLevel;
                user.lDiamond += res.lRewardDiamond = 10 * req.dwVipLevel;
            }
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_VIP_REWARD_RESULT, res);
        }
        else if (nMain == GlobalDef.MDM_GF_TOP_INFO && nSub == CMD_Plaza.SUB_GP_TOP_INFO)
        {
            //the users this server knows, by gold (gold tab), game experience (exp tab) or diamonds (others), a page of up to 20 from the start asked
            CMD_Plaza.CMD_GP_GetTopInfoList req = ReadStruct<CMD_Plaza.CMD_GP_GetTopInfoList>(pData);
            List<KeyValuePair<uint, HallUser>> users;
            lock (m_HallUsers)
                users = new List<KeyValuePair<uint, HallUser>>(m_HallUsers);
            //the exp tab's score is the experience within the level, ordered by the total (the game adds the level table's figures up to the level)
            bool bExp = req.wType == (ushort)CMD_Plaza.enTopType.enTop_Exp;
            Func<HallUser, long> score = u => req.wType == (ushort)CMD_Plaza.enTopType.enTop_Gold ? u.lGold : bExp ? u.nExperience : u.lDiamond;
            Func<HallUser, long> order = u => bExp ? Enumerable.Range(1, u.nGameLevel).Sum(LevelExp) + u.nExperience : score(u);
            users.Sort((a, b) => order(b.Value).CompareTo(order(a.Value)));
            CMD_Plaza.CMD_GP_TopInfoList res = new CMD_Plaza.CMD_GP_TopInfoList { wType = req.wType, wStartIndex = req.wStartIndex, TopInfo = new CMD_Plaza.tagTopInfo[20] };
            for (int i = 0; i < 20; i++)
            {
                res.TopInfo[i] = new CMD_Plaza.tagTopInfo { szNickname = Gbk("", GlobalDef.NAME_LEN) };
                if (req.wStartIndex + i >= users.Count)
                    continue;
                KeyValuePair<uint, HallUser> u = users[req.wStartIndex + i];
                string sName;
                lock (m_Accounts)
                    m_Accounts.TryGetValue(u.Key, out sName);
                res.TopInfo[i] = new CMD_Plaza.tagTopInfo { wFaceID = (ushort)(u.Key % 5), wVipOrder = (ushort)u.Value.nVipOrder, nGameLevel = u.Value.nGameLevel, nScore = score(u.Value), szNickname = Gbk(sName ?? "", GlobalDef.NAME_LEN) };
                res.wCount++;
            }
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_TOP_GET_RESULT, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_REQ_QIANDAOLX)
        {
            //today's consecutive day: its reward, one more cumulative day
            CMD_Plaza.CMD_GP_PhoneGetQianDaoLX res = new CMD_Plaza.CMD_GP_PhoneGetQianDaoLX();
            res.dwDay = user.dwDayLX;
            res.dwLJReward = user.dwLJFlag;
            res.szReward = Gbk(user.bLXGot ? "" : SignInReward(user.dwDayLX), 256);
            if (!user.bLXGot)
                Grant(user, user.dwDayLX);
            res.dwDayLJ = user.bLXGot ? user.dwDayLJ : ++user.dwDayLJ;
            user.bLXGot = true;
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_RESULT, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_REQ_QIANDAOLJ)
        {
            CMD_Plaza.CMD_GP_PhoneReqQianDaoLJ req = ReadStruct<CMD_Plaza.CMD_GP_PhoneReqQianDaoLJ>(pData);
            CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ res = new CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ();
            res.dwDay = user.dwLJFlag = req.dwDay;
            res.szReward = Gbk(SignInReward(req.dwDay), 256);
            Grant(user, req.dwDay);
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_GET_QIANDAO_LJ_RESULT, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_YUEKA_LOGON_REWARD)
        {
            //the month card's daily gold of its reward config, once a day, while a card runs
            string sRefused = user.nVipMonth == 0 || user.lVipMonthEnd < DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? "您还没有月卡" : user.bMonthGot ? "今日月卡奖励已领取" : "";
            CMD_Plaza.CMD_GP_GetVipMonthRewardResult res = new CMD_Plaza.CMD_GP_GetVipMonthRewardResult { szDescribe = Gbk(sRefused, GlobalDef.DESCRIBE_LEN) };
            if (sRefused.Length > 0)
            {
                res.lCode = 1;
                res.wLength = (ushort)Gbk(sRefused).Length;
            }
            else
            {
                user.lGold += 5000;
                user.bMonthGot = true;
            }
            session.SendStruct(LOGON, GlobalDef.SUB_GP_VIP_MONTH_REWARD_GET, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_REQ_QUICK_UNLOCK)
        {
            //unlock the lowest level whose cannon reaches the room's minimum: the lock table's cost and award of the levels passed, as UIPanelQuickUnlock sums them
            CMD_Plaza.CMD_GP_PhoneReqUnlock req = ReadStruct<CMD_Plaza.CMD_GP_PhoneReqUnlock>(pData);
            int nRoom = Math.Max(0, Math.Min(s_nRoomPao.Length - 1, req.wServerID - 1));
            int nLevel = Array.FindIndex(s_nGunValues, v => v >= s_nRoomPao[nRoom]) + 1;
            CMD_Plaza.CMD_GP_PhoneGetReqUnlock res = new CMD_Plaza.CMD_GP_PhoneGetReqUnlock();
            long lCost = 0, lAward = 0;
            for (int i = user.nLockLevel - 1; i < nLevel - 1; i++)
            {
                lCost += LockInfoOf(i).lLockCost;
                lAward += LockInfoOf(i).lLockAward;
            }
            if (nLevel > user.nLockLevel && lCost <= user.lDiamond)
            {
                user.lDiamond -= lCost;
                user.lGold += res.lLockAward = lAward;
                user.nLockLevel = nLevel;
            }
            res.lLockLevel = user.nLockLevel;
            res.lAfterGold = user.lGold;
            res.lAfterDiamond = user.lDiamond;
            session.SendStruct(LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_QUICK_UNLOCK, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_GET_FRESHER_GUIDE)
        {
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_FRESHER_GUIDE_RESULT, new CMD_Plaza.CMD_GP_GetFresherGuideResult { nFishGuideNew = user.nGuide[0], nFishGuide1 = user.nGuide[1], nFishGuide2 = user.nGuide[2], nFishGuide3 = user.nGuide[3] });
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_SET_FRESHER_GUIDE)
        {
            CMD_Plaza.CMD_GP_ModifyFresherGuide req = ReadStruct<CMD_Plaza.CMD_GP_ModifyFresherGuide>(pData);
            user.nGuide = new[] { req.nFishGuideNew, req.nFishGuide1, req.nFishGuide2, req.nFishGuide3 };
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_MODIFY_FRESHER_GUIDE_RESULT, new CMD_Plaza.CMD_GP_ModifyFresherGuideResult());
        }
        else if (nMain == GlobalDef.MDM_GP_SYSTEM && nSub == CMD_Plaza.SUB_GP_FESTIVAL_ACTIVITIES_CONFIG)
        {
            //the festival asked for, closed
            CMD_Plaza.CMD_GP_FestivalConfig req = ReadStruct<CMD_Plaza.CMD_GP_FestivalConfig>(pData);
            CMD_Plaza.CMD_GP_FestivalConfigResult res = new CMD_Plaza.CMD_GP_FestivalConfigResult { szName = Gbk("", GlobalDef.NAME_LEN) };
            res.wFestivalActivitiesID = req.wFestivalActivitiesID;
            res.wType = (ushort)GlobalDef.enFestivalCfgType.enFtvCfgType_RedBao;
            res.cbStatus = (byte)(1 - (int)GlobalDef.enFestivalStatus.enFtvStatus_Enable);
            session.SendStruct(USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_FESTIVAL_CONFIG_RESULT, res);
        }
        else if (nMain == GlobalDef.MDM_GP_IPSERVER && nSub == CMD_Plaza.SUB_GP_SERVER_UPDATE_USER_GOLD)
        {
            //the user's gold and diamonds, as the bank's result carries them
            CMD_Plaza.CMD_GP_BankStorageGetResul res = new CMD_Plaza.CMD_GP_BankStorageGetResul { szDescribe = Gbk("", GlobalDef.DESCRIBE_LEN) };
            res.iScore = user.lGold;
            res.lDiamond = user.lDiamond;
            res.lMoney = ShopUserOf(session.UserID).lVouchers;
            session.SendStruct((ushort)GlobalDef.enMainCmdBank.MDM_GP_BANK, (ushort)GlobalDef.enBankCmdRet.SUB_GP_USER_INSURE_SUCCESS, res);
        }
        else
            return false;
        return true;
    }

    //the lock table's row of level i + 1: its cannon, and the diamonds and gold of unlocking past it
    static GlobalDef.tagLockInfo LockInfoOf(int i)
    {
        return new GlobalDef.tagLockInfo { lLockLevel = i + 1, lLockCost = 10 * i, lLockAward = 1000 * i, lGunValue = s_nGunValues[i] };
    }

    static string SignInReward(uint dwDay)
    {
        return "0|" + (1000 * dwDay) + ",1|" + dwDay;
    }

    static void Grant(HallUser user, uint dwDay)
    {
        user.lGold += 1000 * dwDay;
        user.lDiamond += dwDay;
    }

    void SendFishParam(StandInSession session, HallUser user)
    {
        CMD_Plaza.CMD_GP_Fish_Param_Result res = new CMD_Plaza.CMD_GP_Fish_Param_Result();
        res.dwUserID = session.UserID;
        res.nGameLevel = user.nGameLevel;
        res.nUpValue = LevelExp(user.nGameLevel);
        res.nLockLevel = user.nLockLevel;
        res.nBulletValue = s_nGunValues[user.nLockLevel - 1];
        res.nExperience = user.nExperience;
        res.nVipMonth = user.nVipMonth;
        res.nVipOrder = user.nVipOrder;
        res.nVip2Experience = user.nVipExp;
        res.nVipOneTimeRewardType = user.nVipRewardFlags;
        res.Viptime = user.lVipMonthEnd;
        session.SendStruct((ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON, GlobalDef.SUB_GP_FISH_PARAM_RESULT, res);
    }
}
