// Stand-in hall server: the requests of the hall's shop, packs, package, friends, mail and red packets, answered as the game's handlers read them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using LitJson;

public partial class StandInServers
{
    //the prop table: id, diamond price, gold price, minimum buy count, sale price, name, unit
    static readonly object[][] s_Props =
    {
        new object[] { 3u, 2, 20000, 5, 1000, "锁定", "个" },
        new object[] { 4u, 2, 20000, 5, 1000, "冰冻", "个" },
        new object[] { 5u, 2, 20000, 5, 1000, "狂暴", "个" },
        new object[] { 6u, 2, 20000, 5, 1000, "急速", "个" },
        new object[] { 9u, 20, 200000, 1, 10000, "青铜鱼雷", "个" },
        new object[] { 10u, 50, 500000, 1, 25000, "白银鱼雷", "个" },
        new object[] { 11u, 100, 1000000, 1, 50000, "炸弹鱼雷", "个" },
        new object[] { 12u, 200, 2000000, 1, 100000, "激光鱼雷", "个" },
        new object[] { 13u, 500, 5000000, 1, 250000, "黄金鱼雷", "个" },
        new object[] { 15u, 10, 100000, 1, 5000, "迷你鱼雷", "个" },
    };
    const uint c_uStartPropCount = 10;       //every prop a user has at first

    //what the server keeps of each user: gold, diamonds, props, mails
    class ShopUser
    {
        public HallUser Hall;     //gold and diamonds are the user's one record, kept with the hall's
        public long lGold { get { return Hall.lGold; } set { Hall.lGold = value; } }
        public long lDiamond { get { return Hall.lDiamond; } set { Hall.lDiamond = value; } }
        public long lVouchers;
        public string sPhone, sCodePhone, sPhoneCode, sRealName;     //the bound phone, the phone and code last sent, the verified name
        public List<JsonData> VoucherRecords = new List<JsonData>();    //prizes taken, as ReadLingQuJiLuInfoResult reads them
        public Dictionary<uint, uint> Props = new Dictionary<uint, uint>();
        public List<GlobalDef.tagMailInfo> Mails = new List<GlobalDef.tagMailInfo>();
        public List<uint> Friends = new List<uint>();       //user ids
        public Dictionary<uint, DateTime> GoldSent = new Dictionary<uint, DateTime>();   //friend's user id -> the day free gold was last sent him
        public Dictionary<uint, string> Applications = new Dictionary<uint, string>();    //applicant's user id -> his text

        //a prize into the record: gold, vouchers, diamonds, or that many more of a prop
        public void Grant(uint dwPropID, long lCount)
        {
            if (dwPropID == (uint)GlobalDef.enPropId.yu_bi) lGold += lCount;
            else if (dwPropID == (uint)GlobalDef.EmPropOrder.QianNengSaoDang) lVouchers += lCount;
            else if (dwPropID == (uint)GlobalDef.enPropId.yun_zuan) lDiamond += lCount;
            else { uint n; Props.TryGetValue(dwPropID, out n); Props[dwPropID] = (uint)(n + lCount); }
        }
    }
    readonly Dictionary<uint, ShopUser> m_ShopUsers = new Dictionary<uint, ShopUser>();

    ShopUser ShopUserOf(uint dwUserID)
    {
        lock (m_ShopUsers)
        {
            ShopUser user;
            if (!m_ShopUsers.TryGetValue(dwUserID, out user))
            {
                m_ShopUsers[dwUserID] = user = new ShopUser { Hall = HallUserOf(dwUserID) };
                foreach (object[] p in s_Props)
                    user.Props[(uint)p[0]] = c_uStartPropCount;
                //a welcome mail with gold and a prop attached
                GlobalDef.tagMailInfo mail = new GlobalDef.tagMailInfo();
                mail.dwID = 1;
                mail.wType = (ushort)CMD_Plaza.enMailType.mt_common;
                mail.iSendTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                mail.wItemCount = 3;
                mail.PropItem = new GlobalDef.tagPropItemInfo[GlobalDef.MAIL_PROP_COUNT];
                mail.PropItem[0].dwPropID = (uint)GlobalDef.enPropId.yu_bi;
                mail.PropItem[0].dwCount = 1000;
                mail.PropItem[1].dwPropID = 3;
                mail.PropItem[1].dwCount = 2;
                mail.PropItem[2].dwPropID = (uint)GlobalDef.EmPropOrder.QianNengSaoDang;    //话费券
                mail.PropItem[2].dwCount = 20;
                byte[] text = new byte[GlobalDef.MAIL_TITLE_LEN + GlobalDef.MAIL_CONTANT_LEN];
                Array.Copy(Gbk("系统邮件", GlobalDef.MAIL_TITLE_LEN), text, GlobalDef.MAIL_TITLE_LEN);
                Array.Copy(Gbk("欢迎来到大厅", GlobalDef.MAIL_CONTANT_LEN), 0, text, GlobalDef.MAIL_TITLE_LEN, GlobalDef.MAIL_CONTANT_LEN);
                mail.szMailTitleContant = text;
                user.Mails.Add(mail);
                mail.dwID = 2;      //and a notice without attachments
                mail.wItemCount = 0;
                mail.PropItem = new GlobalDef.tagPropItemInfo[GlobalDef.MAIL_PROP_COUNT];
                user.Mails.Add(mail);
            }
            return user;
        }
    }

    //another player by user id, as the friend records show him: his account, or as the room names him
    GlobalDef.tagFriendInfo PlayerOf(uint dwUserID)
    {
        string sName;
        lock (m_Accounts)
            m_Accounts.TryGetValue(dwUserID, out sName);
        GlobalDef.tagFriendInfo info = new GlobalDef.tagFriendInfo { dwUserID = dwUserID, dwGameID = GameIDOf(dwUserID), wFaceID = (ushort)(dwUserID % 5) };
        info.wVipLevel = (ushort)HallUserOf(dwUserID).nVipOrder;
        info.szNickname = Gbk(sName ?? "玩家" + info.dwGameID, GlobalDef.NAME_LEN);
        return info;
    }

    //an application from one player to another, as the application list and its push show it
    GlobalDef.tagProvingInfo ProvingOf(uint dwFrom, uint dwTo, string sText)
    {
        GlobalDef.tagFriendInfo from = PlayerOf(dwFrom);
        return new GlobalDef.tagProvingInfo { dwUserID = dwFrom, dwAddUserID = dwTo, dwGameID = from.dwGameID, wFaceID = from.wFaceID,
            wVipLevel = from.wVipLevel, szNickname = from.szNickname, szProvingString = Gbk(sText, GlobalDef.PASS_LEN) };
    }

    //a packet to another user's hall link, when he is on line
    void PushTo(uint dwUserID, ushort wMainCmdID, ushort wSubCmdID, object data)
    {
        StandInSession other = Hall.SessionOf(dwUserID);
        if (other != null)
            other.SendStruct(wMainCmdID, wSubCmdID, data);
    }

    //the user of a game id among those the server keeps a record of; 0 when none
    uint UserOfGameID(uint dwGameID)
    {
        lock (m_HallUsers)
            foreach (uint dwUserID in m_HallUsers.Keys)
                if (GameIDOf(dwUserID) == dwGameID)
                    return dwUserID;
        return 0;
    }

    static GlobalDef.tagUserPropItem UserPropOf(ShopUser user, uint dwPropID)
    {
        GlobalDef.tagUserPropItem item = new GlobalDef.tagUserPropItem();
        item.dwPropID = dwPropID;
        uint n;
        item.dwPropCount = user.Props.TryGetValue(dwPropID, out n) ? n : 0;
        item.szOverDate = new byte[GlobalDef.NAME_LEN];
        item.szDefaultPara = new byte[GlobalDef.NAME_LEN];
        return item;
    }

    static object[] PropOf(uint dwPropID)
    {
        foreach (object[] p in s_Props)
            if ((uint)p[0] == dwPropID)
                return p;
        return null;
    }

    static byte[] Join(params byte[][] parts)
    {
        List<byte> all = new List<byte>();
        foreach (byte[] p in parts)
            all.AddRange(p);
        return all.ToArray();
    }

    //records in as many packets as the packet size needs
    static void SendRecords(StandInSession session, ushort wMainCmdID, ushort wSubCmdID, List<byte[]> records)
    {
        List<byte> packet = new List<byte>();
        foreach (byte[] r in records)
        {
            if (packet.Count + r.Length > GlobalDef.SOCKET_PACKET)
            {
                session.Send(wMainCmdID, wSubCmdID, packet.ToArray());
                packet.Clear();
            }
            packet.AddRange(r);
        }
        session.Send(wMainCmdID, wSubCmdID, packet.ToArray());
    }

    static void SendUserProps(StandInSession session, ShopUser user)
    {
        const ushort MDM = (ushort)GlobalDef.enSubCmdFish.MDM_GP_PROP;
        session.Send(MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_INFO, DataConvert.StructToBytes(new CMD_Plaza.CMD_GP_UserPropInfo()));
        List<byte[]> items = new List<byte[]>();
        foreach (uint dwPropID in user.Props.Keys)
        {
            CMD_Plaza.CMD_GP_GetUserPropItem item = new CMD_Plaza.CMD_GP_GetUserPropItem();
            item.UserPropItem = UserPropOf(user, dwPropID);
            items.Add(DataConvert.StructToBytes(item));
        }
        SendRecords(session, MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_GET_USER_PROP_ITEM, items);
        session.Send(MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_GET_USER_PROP_END);
    }

    //true when the request was answered here
    bool OnHallShopRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        switch (Command.wMainCmdID)
        {
            case GlobalDef.MDM_GP_PROP_SERVICE: return OnPropRequest(session, Command.wSubCmdID, pData);
            case (ushort)GlobalDef.enMainCmdFriend.MDM_GP_FRIEND: return OnFriendRequest(session, Command.wSubCmdID, pData);
            case (ushort)GlobalDef.enSubCmdFish.MDM_GP_MAIL: return OnMailRequest(session, Command.wSubCmdID, pData);
        }
        return false;
    }

    bool OnPropRequest(StandInSession session, ushort wSubCmdID, byte[] pData)
    {
        const ushort MDM = (ushort)GlobalDef.enSubCmdFish.MDM_GP_PROP;
        ShopUser user = ShopUserOf(session.UserID);
        lock (user)
        switch (wSubCmdID)
        {
            case GlobalDef.SUB_GP_PROP_INFO:   //the prop table
            {
                session.Send(MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_PROP_INFO_START, DataConvert.StructToBytes(new GlobalDef.tagPropInfo()));
                List<byte[]> items = new List<byte[]>();
                for (int i = 0; i < s_Props.Length; i++)
                {
                    object[] p = s_Props[i];
                    GlobalDef.tagPropItem item = new GlobalDef.tagPropItem();
                    item.dwPropID = (uint)p[0];
                    item.dwSortID = (uint)i;
                    item.cbCanBuySys = item.cbCanBuySysByGold = item.cbCanSaleSys = item.cbCanLargess = 1;
                    item.nBuySysDiamond = (int)p[1];
                    item.nBuySysByGold = (int)p[2];
                    item.nBuySysCountMin = (int)p[3];
                    item.nSaleSysMoney = (int)p[4];
                    item.szOverDate = new byte[GlobalDef.NAME_LEN];
                    item.szDefaultPara = new byte[GlobalDef.NAME_LEN];
                    item.szName = Gbk((string)p[5], GlobalDef.NAME_LEN);
                    item.szUnitName = Gbk((string)p[6], GlobalDef.NAME_LEN);
                    item.szDescribe = Gbk((string)p[5], GlobalDef.MAIL_CONTANT_LEN);
                    items.Add(DataConvert.StructToBytes(item));
                }
                SendRecords(session, MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_PROP_ITEM_INFO, items);
                session.Send(MDM, (ushort)GlobalDef.enSubCmdFish.SUB_GP_PROP_INFO_END);
                //then the user's props, which the game asks for only with the table, and today's torpedo gift allowance
                SendUserProps(session, user);
                CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result allow = new CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result { nCanSendYuLeiCount = new uint[5], szDescribe = Gbk("", GlobalDef.DESCRIBE_LEN) };
                for (int i = 0; i < allow.nCanSendYuLeiCount.Length; i++)
                    allow.nCanSendYuLeiCount[i] = 5;
                session.SendStruct((ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON, (ushort)GlobalDef.enSubCmdRet.SUB_GP_FISH_SEND_YULEI_RESULT, allow);
                return true;
            }
            case GlobalDef.SUB_GP_PROP_QUERY:  //the user's props
                SendUserProps(session, user);
                return true;
            case GlobalDef.SUB_GP_USER_PROP_BUY_SYS:           //buy with diamonds
            case GlobalDef.SUB_GP_USER_PROP_BUY_SYS_BY_GOLD:   //buy with gold
            {
                bool bGold = wSubCmdID == GlobalDef.SUB_GP_USER_PROP_BUY_SYS_BY_GOLD;
                int nHead = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropBuySys));
                CMD_Plaza.CMD_GP_UserPropBuySys req = ReadStruct<CMD_Plaza.CMD_GP_UserPropBuySys>(pData);
                int nItem = DataConvert.GetStructSize(typeof(GlobalDef.tagPropBuySys));
                List<byte> got = new List<byte>();
                uint nGot = 0;
                for (int i = 0; i < req.dwBuyTypeCount && nHead + (i + 1) * nItem <= pData.Length; i++)
                {
                    GlobalDef.tagPropBuySys buy = ReadStruct<GlobalDef.tagPropBuySys>(DataConvert.CutOutByteArray(pData, nHead + i * nItem, nItem));
                    //the prop table's price (diamonds or gold each) for the count asked
                    object[] p = PropOf(buy.dwPropID);
                    long lHas = bGold ? user.lGold : user.lDiamond;
                    long lCost = p == null ? 0 : (long)(int)p[bGold ? 2 : 1] * buy.dwBuyCount;
                    if (p == null || lCost > lHas)
                        continue;
                    if (bGold) user.lGold -= lCost; else user.lDiamond -= lCost;
                    user.Grant(buy.dwPropID, buy.dwBuyCount);
                    GlobalDef.tagPropBuySysGet one = new GlobalDef.tagPropBuySysGet();
                    one.dwBuyCount = buy.dwBuyCount;
                    one.UserPropItem = UserPropOf(user, buy.dwPropID);
                    got.AddRange(DataConvert.StructToBytes(one));
                    nGot++;
                }
                Log("hall: user " + session.UserID + " bought " + nGot + " prop(s) with " + (bGold ? "gold" : "diamonds"));
                byte[] head = bGold
                    ? DataConvert.StructToBytes(new CMD_Plaza.CMD_GP_UserPropBuySysByGoldGet { dwBuyTypeCount = nGot, nGold = user.lGold })
                    : DataConvert.StructToBytes(new CMD_Plaza.CMD_GP_UserPropBuySysGet { dwBuyTypeCount = nGot, nDiamond = user.lDiamond });
                session.Send(MDM, wSubCmdID, Join(head, got.ToArray()));
                return true;
            }
            case GlobalDef.SUB_GP_USER_PROP_SALE_SYS:  //sell to the system
            {
                CMD_Plaza.CMD_GP_UserPropSaleSys req = ReadStruct<CMD_Plaza.CMD_GP_UserPropSaleSys>(pData);
                object[] p = PropOf(req.dwPropID);
                uint n;
                user.Props.TryGetValue(req.dwPropID, out n);
                CMD_Plaza.CMD_GP_UserPropSaleSysGet res = new CMD_Plaza.CMD_GP_UserPropSaleSysGet();
                res.dwPropID = req.dwPropID;
                if (p != null && req.dwPropCount > 0 && req.dwPropCount <= n)
                {
                    user.Props[req.dwPropID] = n -= req.dwPropCount;
                    res.dwSalePropCount = req.dwPropCount;
                    res.nSaleMoney = (long)(int)p[4] * req.dwPropCount;
                    user.lGold += res.nSaleMoney;
                }
                res.dwPropCount = n;
                res.nScore = user.lGold;
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_USER_PROP_LARGESS:   //give to another user
            {
                CMD_Plaza.CMD_GP_UserPropLargess req = ReadStruct<CMD_Plaza.CMD_GP_UserPropLargess>(pData);
                uint n;
                user.Props.TryGetValue(req.dwPropID, out n);
                CMD_Plaza.CMD_GP_UserPropLargessGet res = new CMD_Plaza.CMD_GP_UserPropLargessGet();
                res.dwUserID = session.UserID;
                res.dwPropID = req.dwPropID;
                res.dwToUserID = req.dwToUserID;
                if (PropOf(req.dwPropID) != null && req.dwLargessPropCount > 0 && req.dwLargessPropCount <= n && req.dwToUserID != session.UserID)
                {
                    user.Props[req.dwPropID] = n -= req.dwLargessPropCount;
                    res.dwLargessPropCount = req.dwLargessPropCount;
                    ShopUser to = ShopUserOf(req.dwToUserID);
                    lock (to)
                    {
                        uint m;
                        to.Props.TryGetValue(req.dwPropID, out m);
                        to.Props[req.dwPropID] = res.dwToPropCount = m + req.dwLargessPropCount;
                    }
                }
                res.dwPropCount = n;
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
        }
        return false;
    }

    bool OnFriendRequest(StandInSession session, ushort wSubCmdID, byte[] pData)
    {
        const ushort MDM = (ushort)GlobalDef.enMainCmdFriend.MDM_GP_FRIEND;
        ShopUser user = ShopUserOf(session.UserID);
        switch (wSubCmdID)
        {
            case GlobalDef.SUB_GP_FRIEND_LIST:     //the user's friends
            {
                CMD_Plaza.CMD_GP_FriendList res = new CMD_Plaza.CMD_GP_FriendList();
                res.FriendInfo = new GlobalDef.tagFriendInfo[50];
                for (int i = 0; i < res.FriendInfo.Length; i++)
                    res.FriendInfo[i].szNickname = new byte[GlobalDef.NAME_LEN];
                lock (user)
                    foreach (uint dwFriend in user.Friends)
                        if (res.dwFriendCount < res.FriendInfo.Length)
                        {
                            DateTime day;
                            res.FriendInfo[res.dwFriendCount] = PlayerOf(dwFriend);
                            res.FriendInfo[res.dwFriendCount++].dwSendCount = user.GoldSent.TryGetValue(dwFriend, out day) && day == DateTime.Today ? 1u : 0u;
                        }
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_ADD:      //an application to the player of that game id, kept with him and, new, pushed to him on line
            {
                CMD_Plaza.CMD_GP_FriendAdd req = ReadStruct<CMD_Plaza.CMD_GP_FriendAdd>(pData);
                uint dwTo = UserOfGameID(req.dwFriendID);
                if (dwTo == 0 || dwTo == session.UserID)
                {
                    SendFriendError(session, "用户不存在");
                    return true;
                }
                ShopUser to = ShopUserOf(dwTo);
                string sText = DataConvert.ByteToString(req.szProvingString);
                bool bNew;
                lock (to)
                {
                    bNew = !to.Friends.Contains(session.UserID) && !to.Applications.ContainsKey(session.UserID);
                    if (!to.Friends.Contains(session.UserID))
                        to.Applications[session.UserID] = sText;
                }
                if (bNew)
                    PushTo(dwTo, MDM, wSubCmdID, new CMD_Plaza.CMD_PS_FriendAddResult { ProvingInfo = ProvingOf(session.UserID, dwTo, sText) });
                CMD_Plaza.CMD_PS_FriendAddResult res = new CMD_Plaza.CMD_PS_FriendAddResult();
                res.ProvingInfo.szNickname = new byte[GlobalDef.NAME_LEN];
                res.ProvingInfo.szProvingString = new byte[GlobalDef.PASS_LEN];
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_DELETE:   //the friend of that game id off both lists; each is told by the game id his list keys
            {
                CMD_Plaza.CMD_GP_FriendDelete req = ReadStruct<CMD_Plaza.CMD_GP_FriendDelete>(pData);
                uint dwFriend = UserOfGameID(req.dwFriendID);
                if (dwFriend != 0)
                {
                    lock (user)
                        user.Friends.Remove(dwFriend);
                    ShopUser other = ShopUserOf(dwFriend);
                    bool bWas;
                    lock (other)
                        bWas = other.Friends.Remove(session.UserID);
                    if (bWas)
                        PushTo(dwFriend, MDM, wSubCmdID, new CMD_Plaza.CMD_GP_FriendDelete { dwFriendID = GameIDOf(session.UserID) });
                }
                session.SendStruct(MDM, wSubCmdID, req);
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_SEARCH_RESULT:    //the player of the game id asked for, if there is one
            {
                CMD_Plaza.CMD_GP_FriendSearch req = ReadStruct<CMD_Plaza.CMD_GP_FriendSearch>(pData);
                uint dwFound = UserOfGameID(req.dwGameID);
                if (dwFound == 0)
                    SendFriendError(session, "用户不存在");
                else
                    session.SendStruct(MDM, wSubCmdID, new CMD_Plaza.CMD_GP_FriendSearchResult { FriendInfo = PlayerOf(dwFound) });
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_RAND:     //up to ten other players of the server, not yet friends
            {
                CMD_Plaza.CMD_GP_RandFriendList res = new CMD_Plaza.CMD_GP_RandFriendList();
                res.FriendInfo = new GlobalDef.tagFriendInfo[10];
                for (int i = 0; i < res.FriendInfo.Length; i++)
                    res.FriendInfo[i].szNickname = new byte[GlobalDef.NAME_LEN];
                List<uint> others;
                lock (m_HallUsers)
                    others = new List<uint>(m_HallUsers.Keys);
                foreach (uint dwOther in others)
                    lock (user)
                        if (res.wCount < res.FriendInfo.Length && dwOther != session.UserID && !user.Friends.Contains(dwOther))
                            res.FriendInfo[res.wCount++] = PlayerOf(dwOther);
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_PROVING_LIST:     //the applications made to the user
            {
                CMD_Plaza.CMD_GP_FriendProvingList res = new CMD_Plaza.CMD_GP_FriendProvingList();
                res.ProvingInfo = new GlobalDef.tagProvingInfo[30];
                for (int i = 0; i < res.ProvingInfo.Length; i++)
                {
                    res.ProvingInfo[i].szNickname = new byte[GlobalDef.NAME_LEN];
                    res.ProvingInfo[i].szProvingString = new byte[GlobalDef.PASS_LEN];
                }
                lock (user)
                    foreach (KeyValuePair<uint, string> a in user.Applications)
                        if (res.dwCount < res.ProvingInfo.Length)
                            res.ProvingInfo[res.dwCount++] = ProvingOf(a.Key, session.UserID, a.Value);
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_FRIEND_PROVING:  //the answer to one application (or all): friends both ways when agreed (2)
            {
                CMD_Plaza.CMD_GP_FriendProving req = ReadStruct<CMD_Plaza.CMD_GP_FriendProving>(pData);
                List<uint> from;
                lock (user)
                    from = new List<uint>(user.Applications.Keys);
                foreach (uint dwFrom in from)
                {
                    if (req.wAllFlag == 0 && dwFrom != req.dwFriendID)
                        continue;
                    lock (user)
                    {
                        user.Applications.Remove(dwFrom);
                        if (req.wType == 2 && !user.Friends.Contains(dwFrom))
                            user.Friends.Add(dwFrom);
                    }
                    ShopUser other = ShopUserOf(dwFrom);
                    lock (other)
                        if (req.wType == 2 && !other.Friends.Contains(session.UserID))
                            other.Friends.Add(session.UserID);
                    session.SendStruct(MDM, wSubCmdID, new CMD_Plaza.CMD_PS_FriendProvingResult { wType = req.wType, FriendInfo = PlayerOf(dwFrom) });
                }
                return true;
            }
            case GlobalDef.SUB_GP_PROVING_CONTENT: //the application texts
            {
                CMD_Plaza.CMD_GP_ProvingContentList res = new CMD_Plaza.CMD_GP_ProvingContentList();
                res.szContent = new byte[GlobalDef.PASS_LEN * 10];
                string[] texts = { "交个朋友吧", "一起捕鱼", "我是你的老朋友" };
                for (int i = 0; i < texts.Length; i++)
                    Array.Copy(Gbk(texts[i], GlobalDef.PASS_LEN), 0, res.szContent, i * GlobalDef.PASS_LEN, GlobalDef.PASS_LEN);
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
        }
        return false;
    }

    static void SendFriendError(StandInSession session, string sError, ushort wMainCmdID = (ushort)GlobalDef.enMainCmdFriend.MDM_GP_FRIEND, ushort wSubCmdID = GlobalDef.SUB_GP_ERROR_MSG)
    {
        byte[] text = Gbk(sError);
        CMD_Plaza.CMD_GP_ErrorMSG err = new CMD_Plaza.CMD_GP_ErrorMSG { lLength = text.Length - 1, szDescribe = Gbk(sError, 256) };
        session.SendStruct(wMainCmdID, wSubCmdID, err);
    }

    bool OnMailRequest(StandInSession session, ushort wSubCmdID, byte[] pData)
    {
        const ushort MDM = (ushort)GlobalDef.enSubCmdFish.MDM_GP_MAIL;
        ShopUser user = ShopUserOf(session.UserID);
        if (wSubCmdID == GlobalDef.SUB_GP_USER_MAIL_SEND_RESULT)
        {
            SendGiftMail(session, user, ReadStruct<CMD_Plaza.CMD_GP_UserMailSend>(pData));
            return true;
        }
        lock (user)
        switch (wSubCmdID)
        {
            case GlobalDef.SUB_GP_USER_MAIL_LIST:
            {
                CMD_Plaza.CMD_GP_UserMailList res = new CMD_Plaza.CMD_GP_UserMailList();
                res.MailInfo = new GlobalDef.tagMailInfo[10];
                for (int i = 0; i < res.MailInfo.Length; i++)
                    res.MailInfo[i] = i < user.Mails.Count ? user.Mails[i]
                        : new GlobalDef.tagMailInfo { PropItem = new GlobalDef.tagPropItemInfo[GlobalDef.MAIL_PROP_COUNT], szMailTitleContant = new byte[GlobalDef.MAIL_TITLE_LEN + GlobalDef.MAIL_CONTANT_LEN] };
                res.dwMailCount = (uint)Math.Min(user.Mails.Count, 10);
                session.SendStruct(MDM, wSubCmdID, res);
                return true;
            }
            case GlobalDef.SUB_GP_USER_MAIL_READ_RESULT:
            case GlobalDef.SUB_GP_USER_MAIL_GET_PROP_RESULT:
            {
                CMD_Plaza.CMD_GP_UserMailRead req = ReadStruct<CMD_Plaza.CMD_GP_UserMailRead>(pData);
                int i = user.Mails.FindIndex(m => m.dwID == req.dwID);
                if (i < 0)
                    return true;
                GlobalDef.tagMailInfo mail = user.Mails[i];
                if (wSubCmdID == GlobalDef.SUB_GP_USER_MAIL_GET_PROP_RESULT && (mail.wReadGetFlag & 0x02) == 0)
                    for (int j = 0; j < mail.wItemCount; j++)
                        user.Grant(mail.PropItem[j].dwPropID, mail.PropItem[j].dwCount);
                mail.wReadGetFlag |= (ushort)(wSubCmdID == GlobalDef.SUB_GP_USER_MAIL_READ_RESULT ? 0x01 : 0x03);
                user.Mails[i] = mail;
                session.SendStruct(MDM, wSubCmdID, new CMD_Plaza.CMD_GP_UserMailReadResult { dwID = mail.dwID, wReadGetFlag = mail.wReadGetFlag });
                return true;
            }
            case GlobalDef.SUB_GP_USER_MAIL_DELETE_RESULT:
            case GlobalDef.SUB_GP_USER_MAIL_DELETE_ALL_RESULT:     //the deleted mails, then for all the end of it
            {
                List<CMD_Plaza.CMD_GP_UserMailRead> gone = new List<CMD_Plaza.CMD_GP_UserMailRead>();
                CMD_Plaza.CMD_GP_UserMailRead req = ReadStruct<CMD_Plaza.CMD_GP_UserMailRead>(pData);
                foreach (GlobalDef.tagMailInfo m in user.Mails)
                    if (wSubCmdID == GlobalDef.SUB_GP_USER_MAIL_DELETE_ALL_RESULT || m.dwID == req.dwID)
                        gone.Add(new CMD_Plaza.CMD_GP_UserMailRead { dwID = m.dwID, wType = m.wType });
                user.Mails.RemoveAll(m => gone.Exists(g => g.dwID == m.dwID));
                CMD_Plaza.CMD_GP_UserMailDeleteResult res = new CMD_Plaza.CMD_GP_UserMailDeleteResult();
                res.wItemCount = (ushort)gone.Count;
                res.UserMailRead = gone.ToArray();
                session.SendStruct(MDM, GlobalDef.SUB_GP_USER_MAIL_DELETE_RESULT, res);
                if (wSubCmdID == GlobalDef.SUB_GP_USER_MAIL_DELETE_ALL_RESULT)
                    session.Send(MDM, wSubCmdID);
                return true;
            }
        }
        return false;
    }

    //a gift mail to a friend: torpedoes from the sender's count, or his free gold (nothing taken), once a day to each friend;
    //the sender's answer lists what went, and it reaches the friend as a mail to take, pushed to him when on line
    void SendGiftMail(StandInSession session, ShopUser user, CMD_Plaza.CMD_GP_UserMailSend req)
    {
        const ushort MDM = (ushort)GlobalDef.enSubCmdFish.MDM_GP_MAIL;
        bool bTorpedo = req.wType == (ushort)CMD_Plaza.enMailType.mt_torpedo;
        CMD_Plaza.CMD_GP_SendUserMailSendResult res = new CMD_Plaza.CMD_GP_SendUserMailSendResult();
        res.dwRecvUserID = req.dwRecvUserID;
        res.wType = req.wType;
        res.PropItem = new GlobalDef.tagPropItemInfo[GlobalDef.MAIL_PROP_COUNT];
        lock (user)
        {
            DateTime day;
            if (!user.Friends.Contains(req.dwRecvUserID) || !bTorpedo && user.GoldSent.TryGetValue(req.dwRecvUserID, out day) && day == DateTime.Today)
            {
                SendFriendError(session, user.Friends.Contains(req.dwRecvUserID) ? "今日已给该好友赠送过鱼币！" : "对方不是您的好友", MDM, GlobalDef.SUB_GP_USER_MAIL_ERROR_MSG_RESULT);
                return;
            }
            for (int i = 0; i < req.wItemCount && i < GlobalDef.MAIL_PROP_COUNT; i++)
            {
                GlobalDef.tagPropItemInfo item = req.PropItem[i];
                uint n;
                if (bTorpedo ? !user.Props.TryGetValue(item.dwPropID, out n) || n < item.dwCount : item.dwPropID != (uint)GlobalDef.enPropId.yu_bi)
                    continue;
                if (bTorpedo)
                    user.Props[item.dwPropID] -= item.dwCount;
                res.PropItem[res.wItemCount++] = item;
            }
            if (!bTorpedo && res.wItemCount > 0)
                user.GoldSent[req.dwRecvUserID] = DateTime.Today;
        }
        session.SendStruct(MDM, GlobalDef.SUB_GP_USER_MAIL_SEND_RESULT, res);
        if (res.wItemCount == 0)
            return;
        GlobalDef.tagMailInfo mail = new GlobalDef.tagMailInfo { wType = req.wType, iSendTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), wItemCount = res.wItemCount, PropItem = res.PropItem };
        string sTitle = DataConvert.ByteToString(req.szMailTitle), sText = DataConvert.ByteToString(req.szMailContant);
        mail.szMailTitleContant = Join(Gbk(sTitle.Length > 0 ? sTitle : "好友赠送", GlobalDef.MAIL_TITLE_LEN),
            Gbk(sText.Length > 0 ? sText : DataConvert.ByteToString(PlayerOf(session.UserID).szNickname) + "送给您的礼物", GlobalDef.MAIL_CONTANT_LEN));
        ShopUser to = ShopUserOf(req.dwRecvUserID);
        lock (to)
        {
            foreach (GlobalDef.tagMailInfo m in to.Mails)
                mail.dwID = Math.Max(mail.dwID, m.dwID);
            mail.dwID++;
            to.Mails.Add(mail);
        }
        PushTo(req.dwRecvUserID, MDM, GlobalDef.SUB_GP_USER_MAIL_RECEIVE_RESULT, mail);
    }

    //the shop's gold and diamond packs (getpayitem): id, price in yuan, count
    static readonly int[][] s_PayPacks = { new[] { 6, 60000 }, new[] { 30, 300000 }, new[] { 98, 1000000 } };
    static readonly int[][] s_DiamondPacks = { new[] { 6, 60 }, new[] { 30, 300 }, new[] { 98, 980 } };
    //the voucher prizes (getsceneconfigjson, scene 6): id, name, voucher price, prop (0 gold, 1 diamonds, -1 phone credit), count
    static readonly object[][] s_Vouchers =
    {
        new object[] { 1, "5万鱼币", 5, 0, 50000 }, new object[] { 2, "锁定x10", 10, 3, 10 },
        new object[] { 3, "1元话费", 10, -1, 1 }, new object[] { 4, "5元话费", 50, -1, 5 },
    };

    //the phone code last sent to a user (as the phone would show it; it is logged too)
    public string PhoneCodeOf(uint dwUserID)
    {
        ShopUser user = ShopUserOf(dwUserID);
        lock (user)
            return user.sPhoneCode;
    }

    //the JSON (or XML) answer of a web call of the shop, packs, payment, vouchers, phone binding and real-name check; null when not one of them
    string OnHallShopWeb(string sAction, NameValueCollection form)
    {
        const int OK = (int)GlobalDef.EnWebReturnValue.WebResultSuccess;
        switch (sAction)
        {
            case "getpayitem":          //商城充值项, as ReadXML reads them
            {
                bool bGold = form["subpaytype"] == ((int)WebInterface.EmSCGoodsType.GOLD).ToString();
                System.Text.StringBuilder xml = new System.Text.StringBuilder("<items>");
                int[][] packs = bGold ? s_PayPacks : s_DiamondPacks;
                for (int i = 0; i < packs.Length; i++)
                    xml.Append("<item id=\"" + (bGold ? "gold" : "diamond") + (i + 1) + "\" amount=\"" + packs[i][0] + "\" getjb=\"" + packs[i][1] + "\" senddiamond=\"0\"/>");
                return xml.Append("</items>").ToString();
            }
            case "payrequest":          //支付下单: money is never taken here, so every order is unpaid
                Log("web: payment of " + form["Rmb"] + " yuan by user " + form["UserID"] + " (sub pay type " + form["subpaytype"] + ") answered unpaid");
                return JsonMapper.ToJson(new RequestPayResult { Result = 0, OrderNum = "", Message = "支付未完成：本服务器不收款" });
            case "isusereverydaypay":
                return JsonMapper.ToJson(new WebMeiRiLiBaoPayList { Data = new List<WebMeiRiLiBaoPayListItem>() });
            case "isrealname":          //0 verified, 10000 not yet (not forced)
            case "certification":       //实名认证
            case "sendmessage":         //验证码
            case "phonebind":
            case "voucherexchange":     //兑换: a bound phone first (100)
            case "voucherrecordlist":   //领奖记录
            {
                uint dwUserID;
                if (!uint.TryParse(form["userid"], out dwUserID))
                    return JsonMapper.ToJson(new ItemHuaFeiLingQuResult { Result = 1, Message = "用户不存在" });
                ShopUser user = ShopUserOf(dwUserID);
                lock (user)
                    return OnUserWeb(sAction, form, dwUserID, user);
            }
            case "getsceneconfigjson":  //话费券奖品
            {
                JsonData list = new JsonData();
                list.SetJsonType(JsonType.Array);
                foreach (object[] v in s_Vouchers)
                {
                    JsonData one = new JsonData();
                    one["ID"] = (int)v[0]; one["Name"] = (string)v[1]; one["RedPrice"] = (int)v[2];
                    one["PropID"] = (int)v[3]; one["PropCount"] = (int)v[4]; one["VIP"] = 0;
                    list.Add(one);
                }
                JsonData ret = new JsonData();
                ret["Result"] = OK; ret["Message"] = ""; ret["SceneList"] = list;
                return ret.ToJson();
            }
            case "preferentialgiftpack":    //特惠礼包: two packs, none bought
            case "upgradesgiftpack":        //直升礼包: one pack
            {
                JsonData packs = new JsonData();
                packs.SetJsonType(JsonType.Array);
                for (int i = 1; i <= 2; i++)
                {
                    JsonData reward = new JsonData();
                    reward.SetJsonType(JsonType.Array);
                    JsonData prop = new JsonData();
                    prop["PropID"] = 3; prop["PropCount"] = 10 * i;
                    reward.Add(prop);
                    JsonData cannon = new JsonData();    //the upgrade pack's second reward: the cannon level (prop -1)
                    cannon["PropID"] = -1; cannon["PropCount"] = 100 * i;
                    reward.Add(cannon);
                    JsonData pack = new JsonData();
                    pack["CommodityID"] = 100 + i; pack["Rmb"] = 6 * i; pack["OriginalPrice"] = 12 * i; pack["IsReceive"] = 0; pack["Reward"] = reward;
                    packs.Add(pack);
                }
                JsonData ret = new JsonData();
                ret["Result"] = OK; ret["Message"] = ""; ret["Data"] = sAction == "upgradesgiftpack" ? packs[0] : packs;
                return ret.ToJson();
            }
        }
        return null;
    }

    //the sealed web calls of one user: real name, phone binding, the voucher exchange and its records
    string OnUserWeb(string sAction, NameValueCollection form, uint dwUserID, ShopUser user)
    {
        const int OK = (int)GlobalDef.EnWebReturnValue.WebResultSuccess;
        string sRefused = null;
        switch (sAction)
        {
            case "isrealname":
                return JsonMapper.ToJson(new IsRealName { Result = user.sRealName != null ? 0 : OK, Message = "", IsCertification = user.sRealName != null ? 1 : 0 });
            case "certification":       //a name, and an ID card of 17 digits and a digit or X
            {
                string sName = (form["realname"] ?? "").Trim(), sID = (form["idcard"] ?? "").Trim();
                if (sName.Length == 0 || !System.Text.RegularExpressions.Regex.IsMatch(sID, "^[0-9]{17}[0-9Xx]$"))
                    sRefused = "请输入正确的姓名和身份证号码";
                else
                    user.sRealName = sName;
                break;
            }
            case "sendmessage":         //a new code for the phone, logged as the message would carry it
                user.sCodePhone = form["phone"];
                user.sPhoneCode = new Random().Next(100000, 1000000).ToString();
                Log("web: code " + user.sPhoneCode + " sent to phone " + user.sCodePhone + " of user " + dwUserID);
                return JsonMapper.ToJson(new GetYZMResult { Result = OK, Message = "验证码已发送", Seconds = 60 });
            case "phonebind":           //the code last sent to that phone
                if (user.sPhoneCode == null || form["code"] != user.sPhoneCode || form["phone"] != user.sCodePhone)
                    sRefused = "验证码错误";
                else
                {
                    user.sPhone = user.sCodePhone;
                    user.sPhoneCode = null;
                }
                break;
            case "voucherexchange":     //the prize asked for: its vouchers taken, the prize granted and recorded
            {
                object[] v = Array.Find(s_Vouchers, x => x[0].ToString() == form["gid"]);
                if (user.sPhone == null)
                    return JsonMapper.ToJson(new ItemHuaFeiLingQuResult { Result = 100, Message = "请先绑定手机" });
                if (v == null)
                    sRefused = "奖品不存在";
                else if (user.lVouchers < (int)v[2])
                    sRefused = "话费券不足";
                else
                {
                    int nPropID = (int)v[3], nCount = (int)v[4];
                    user.lVouchers -= (int)v[2];
                    if (nPropID >= 0)
                        user.Grant((uint)nPropID, nCount);
                    JsonData record = new JsonData();
                    record["gid"] = (int)v[0]; record["Name"] = (string)v[1]; record["VoucherPrice"] = (int)v[2];
                    record["AddTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    record["State"] = nPropID < 0 ? 3 : 1;      //phone credit: not yet sent (no phone network here)
                    user.VoucherRecords.Insert(0, record);
                    Log("web: user " + dwUserID + " took prize " + v[1] + " for " + v[2] + " vouchers, " + user.lVouchers + " left");
                }
                break;
            }
            case "voucherrecordlist":   //a page of the user's records, newest first
            {
                int nPage, nSize;
                int.TryParse(form["pageindex"], out nPage);
                if (!int.TryParse(form["pagesize"], out nSize) || nSize <= 0)
                    nSize = 10;
                JsonData data = new JsonData();
                data.SetJsonType(JsonType.Array);
                for (int i = nPage * nSize; i < Math.Min(user.VoucherRecords.Count, (nPage + 1) * nSize); i++)
                    data.Add(user.VoucherRecords[i]);
                JsonData ret = new JsonData();
                ret["Result"] = OK; ret["Message"] = ""; ret["RecordCount"] = user.VoucherRecords.Count; ret["Data"] = data;
                return ret.ToJson();
            }
        }
        return JsonMapper.ToJson(new ItemHuaFeiLingQuResult { Result = sRefused == null ? OK : 1, Message = sRefused ?? "" });
    }
}
