// Stand-in hall server: the requests of the hall's rooms, sign-in, VIP, ranking, profile, notices and activities, answered as the game's handlers read them.
using System;
using System.Collections.Generic;

public partial class StandInServers
{
    //cannon value of each lock level (level = index + 1); unlocking level n costs 10·(n-1) diamonds and gives 1000·(n-1) gold
    static readonly int[] s_nGunValues = { 1, 10, 30, 100, 200, 500, 1000 };
    const int c_nVipLevels = 10;

    //what the hall server keeps of a user between requests
    class HallUser
    {
        public long lGold = c_lGold, lDiamond = c_lDiamond;
        public int nLockLevel = 1, nVipRewardFlags, nQiRiFlag;
        //today is the 3rd consecutive sign-in day, 2 days signed before; a guest's first logon registers it
        public uint dwDayLX = 3, dwDayLJ = 2, dwLJFlag;
        public bool bLXGot, bMonthGot, bRegistered;
        public int[] nGuide = { 1, 1, 1, 1 };   //the new-player guide steps, all done
        public int nVipOrder = 2, nVipExp = 250;  //VIP 2 (the experience list's level 3 needs 400)
        public long lVipMonthEnd = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();   //a month card of 30 days
    }

    //the logon reply's per-user parts: sign-in state, month-card flag, first logon (a guest never seen) and seven-day gift
    void LogonState(StandInSession session, bool bGuest, ref CMD_Plaza.CMD_GP_PhoneLogonSuccess ok, out CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao qd, ref CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon first)
    {
        HallUser user = HallUserOf(session);
        qd = new CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao();
        qd.nDayLXFlag = user.bLXGot ? 0 : user.dwDayLX;
        qd.nDayLXSum = user.bLXGot ? user.dwDayLX : user.dwDayLX - 1;
        qd.nDayLJSum = user.dwDayLJ;
        qd.nDayLJFlag = user.dwLJFlag;
        ok.bGetVipMonthRewardFlag = (byte)(user.bMonthGot ? 0 : 1);
        first.nFirstLogon = (uint)(bGuest && !user.bRegistered ? 1 : 0);
        first.nFresherQiRiFlag = (uint)user.nQiRiFlag;
        user.bRegistered = true;
        ok.lGameGold = user.lGold;
    }

    //after the logon reply: the first logon's 起航 reward, granted with the registration
    void SendQiHang(StandInSession session, uint nFirstLogon)
    {
        HallUser user = HallUserOf(session);
        if (nFirstLogon != 1)
            return;
        user.lGold += 8888;
        user.lDiamond += 8;
        session.SendStruct(GlobalDef.MDM_GP_USER, (ushort)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIHANG_RESULT, new CMD_Plaza.CMD_GP_GetQiHang_Result { szReward = Gbk("0|8888,1|8", 256) });
    }

    readonly Dictionary<uint, HallUser> m_HallUsers = new Dictionary<uint, HallUser>();

    HallUser HallUserOf(StandInSession session)
    {
        return HallUserOf(session.UserID);
    }

    HallUser HallUserOf(uint dwUserID)
    {
        lock (m_HallUsers)
        {
            HallUser user;
            if (!m_HallUsers.TryGetValue(dwUserID, out user))
                m_HallUsers[dwUserID] = user = new HallUser();
            return user;
        }
    }

    //the web calls of these jobs: the user's VIP and month card, as the fish parameters carry them
    string OnHallWeb(string sAction, System.Collections.Specialized.NameValueCollection form)
    {
        uint dwUserID;
        if (sAction != "getuservip" || !uint.TryParse(form["userid"], out dwUserID))
            return null;
        HallUser user = HallUserOf(dwUserID);
        UserVipResult ret = new UserVipResult { VipMonth = "1", VipOrder = user.nVipOrder.ToString(), Vip2 = "0", Vip2Experience = user.nVipExp.ToString() };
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
                list.nExperience[i] = 100 * i * i;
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
                vip.nReliefGold = 1000 * i;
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
                cfg.LockInfo[i] = new GlobalDef.tagLockInfo { lLockLevel = i + 1, lLockCost = 10 * i, lLockAward = 1000 * i, lGunValue = s_nGunValues[i] };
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
            //the users this server knows, by gold (gold tab), VIP (exp tab) or diamonds (others), a page of up to 20 from the start asked
            CMD_Plaza.CMD_GP_GetTopInfoList req = ReadStruct<CMD_Plaza.CMD_GP_GetTopInfoList>(pData);
            List<KeyValuePair<uint, HallUser>> users;
            lock (m_HallUsers)
                users = new List<KeyValuePair<uint, HallUser>>(m_HallUsers);
            Func<HallUser, long> score = u => req.wType == (ushort)CMD_Plaza.enTopType.enTop_Gold ? u.lGold : req.wType == (ushort)CMD_Plaza.enTopType.enTop_Exp ? u.nVipExp : u.lDiamond;
            users.Sort((a, b) => score(b.Value).CompareTo(score(a.Value)));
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
                res.TopInfo[i] = new CMD_Plaza.tagTopInfo { wFaceID = (ushort)(u.Key % 5), wVipOrder = (ushort)u.Value.nVipOrder, nGameLevel = 1, nScore = score(u.Value), szNickname = Gbk(sName ?? "", GlobalDef.NAME_LEN) };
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
            //the month card's daily gold of its reward config, once a day
            CMD_Plaza.CMD_GP_GetVipMonthRewardResult res = new CMD_Plaza.CMD_GP_GetVipMonthRewardResult { szDescribe = Gbk(user.bMonthGot ? "今日月卡奖励已领取" : "", GlobalDef.DESCRIBE_LEN) };
            if (user.bMonthGot)
            {
                res.lCode = 1;
                res.wLength = (ushort)Gbk("今日月卡奖励已领取").Length;
            }
            else
                user.lGold += 5000;
            user.bMonthGot = true;
            session.SendStruct(LOGON, GlobalDef.SUB_GP_VIP_MONTH_REWARD_GET, res);
        }
        else if (nMain == USER && nSub == CMD_Plaza.SUB_GP_PHONE_REQ_QUICK_UNLOCK)
        {
            //unlock the lowest level whose cannon reaches the room's minimum
            CMD_Plaza.CMD_GP_PhoneReqUnlock req = ReadStruct<CMD_Plaza.CMD_GP_PhoneReqUnlock>(pData);
            int nRoom = Math.Max(0, Math.Min(s_nRoomPao.Length - 1, req.wServerID - 1));
            int nLevel = Array.FindIndex(s_nGunValues, v => v >= s_nRoomPao[nRoom]) + 1;
            CMD_Plaza.CMD_GP_PhoneGetReqUnlock res = new CMD_Plaza.CMD_GP_PhoneGetReqUnlock();
            if (nLevel > user.nLockLevel)
            {
                res.lLockAward = 1000 * (nLevel - 1) - 1000 * (user.nLockLevel - 1);
                user.lDiamond -= 10 * (nLevel - 1) - 10 * (user.nLockLevel - 1);
                user.lGold += res.lLockAward;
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
            session.SendStruct((ushort)GlobalDef.enMainCmdBank.MDM_GP_BANK, (ushort)GlobalDef.enBankCmdRet.SUB_GP_USER_INSURE_SUCCESS, res);
        }
        else
            return false;
        return true;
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
        res.nGameLevel = 1;
        res.nUpValue = 1000;
        res.nLockLevel = user.nLockLevel;
        res.nBulletValue = s_nGunValues[user.nLockLevel - 1];
        res.nVipMonth = 1;
        res.nVipOrder = user.nVipOrder;
        res.nVip2Experience = user.nVipExp;
        res.nVipOneTimeRewardType = user.nVipRewardFlags;
        res.Viptime = user.lVipMonthEnd;
        session.SendStruct((ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON, GlobalDef.SUB_GP_FISH_PARAM_RESULT, res);
    }
}
