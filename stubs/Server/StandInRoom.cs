// Stand-in for the game's room (game) server: the room logon of RoomView, answered as
// DataGameDeal.OnSocketMainLogonRoom and OnSocketMainUserRoom read it; the users sit at one table, each on a free
// chair of its own (a new table when it is full), and the others at it are told when one sits or leaves.
using System.Collections.Generic;
using System.Threading;

public partial class StandInServers
{
    const int c_nChairs = 4;
    //the seats' cannon points (server pixels) of chairs 0-3, as the game scene sets them
    static readonly float[,] s_fCannonPoints = { { 960f, 58f }, { 320f, 58f }, { 320f, 680f }, { 960f, 680f } };

    //a table of the room: the user on each chair (0: free) and its link (none for a stand-in user); its fish, shared by all at it
    internal class RoomTable
    {
        public ushort ID;
        public readonly uint[] Users = new uint[c_nChairs];
        public readonly StandInSession[] Links = new StandInSession[c_nChairs];
        public readonly List<SwimFish> Fish = new List<SwimFish>();
        public Timer FishTimer;
        public uint NextFishID, NextBulletID;
    }
    readonly List<RoomTable> m_RoomTables = new List<RoomTable>();

    void OnRoomRead(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID == (ushort)CMD_GR_IPC_MAIN.IPC_MAIN_LOGON && Command.wSubCmdID == (ushort)CMD_GR_LOGON_SUB.SUB_GR_LOGON_USERID)
            RoomLogon(session, pData);
        else if (!OnGameRequest(session, Command, pData) && !OnGamePlayRequest(session, Command, pData))
            LogUnknown("room", Command, pData);
    }

    //the link gone: its chair free, the others at the table told
    void OnRoomClose(StandInSession session)
    {
        RoomTable table = RoomTableOf(session);
        lock (m_Tables)
            m_Tables.Remove(session);
        if (table == null)
            return;
        lock (m_RoomTables)
        {
            if (table.Links[session.ChairID] != session)
                return;     //taken again (a reconnect found it free)
            table.Users[session.ChairID] = 0;
            table.Links[session.ChairID] = null;
        }
        foreach (StandInSession other in LinksAt(table))
            SendLeft(other, session.UserID);
    }

    //the user seated on the first free chair of the first table with one (a new table when all are full)
    RoomTable TakeChair(uint dwUserID, StandInSession session, out ushort wChair)
    {
        lock (m_RoomTables)
            for (int t = 0; ; t++)
            {
                if (t == m_RoomTables.Count)
                    m_RoomTables.Add(new RoomTable { ID = (ushort)t });
                RoomTable table = m_RoomTables[t];
                for (wChair = 0; wChair < c_nChairs; wChair++)
                    if (table.Users[wChair] == 0 || (table.Links[wChair] != null && table.Links[wChair].Closed))
                    {
                        table.Users[wChair] = dwUserID;
                        table.Links[wChair] = session;
                        return table;
                    }
            }
    }

    internal RoomTable RoomTableOf(StandInSession session)
    {
        lock (m_RoomTables)
            return session.TableID < m_RoomTables.Count ? m_RoomTables[session.TableID] : null;
    }

    //the users seated at the table (a closed link's chair is free) by chair, but the one on wChair
    SortedDictionary<ushort, uint> UsersAt(RoomTable table, ushort wChair = CMD_Game.INVALID_CHAIR)
    {
        SortedDictionary<ushort, uint> users = new SortedDictionary<ushort, uint>();
        lock (m_RoomTables)
            for (ushort i = 0; i < c_nChairs; i++)
                if (i != wChair && table.Users[i] != 0 && (table.Links[i] == null || !table.Links[i].Closed))
                    users[i] = table.Users[i];
        return users;
    }

    //the open links at the table
    List<StandInSession> LinksAt(RoomTable table)
    {
        List<StandInSession> links = new List<StandInSession>();
        lock (m_RoomTables)
            foreach (StandInSession link in table.Links)
                if (link != null && !link.Closed)
                    links.Add(link);
        return links;
    }

    //a message (a game message unless told) to every open link at the table (a bullet, a catch, a sit, a seat's score)
    void SendTable(RoomTable table, ushort wSubCmdID, object data, ushort wMainCmdID = MDM_GF_GAME)
    {
        foreach (StandInSession link in LinksAt(table))
        {
            try { link.SendStruct(wMainCmdID, wSubCmdID, data); }
            catch (System.Exception) { }
        }
    }

    //a reply that carries the sender's chair, to all at its table: each client shows it on that chair's seat
    void SendSeat(StandInSession session, ushort wSubCmdID, object data)
    {
        SendTable(RoomTableOf(session), wSubCmdID, data);
    }

    void RoomLogon(StandInSession session, byte[] pData)
    {
        const ushort MDM_GR_LOGON = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_LOGON;
        CMD_GR_LogonByUserID req = ReadStruct<CMD_GR_LogonByUserID>(pData);
        Log("room: logon user " + req.dwUserID + " (" + NickNameOf(req.dwUserID) + ")");
        session.UserID = req.dwUserID;
        TableOf(session).VipPlus = (uint)System.Math.Min(HallUserOf(req.dwUserID).nVipOrder, c_nVipLevels);    //the plus the VIP table gives the user's VIP
        ushort wChair;
        RoomTable table = TakeChair(req.dwUserID, session, out wChair);
        session.TableID = table.ID;
        session.ChairID = wChair;

        CMD_Game.CMD_GR_LogonSuccess ok = new CMD_Game.CMD_GR_LogonSuccess();
        ok.lMaxGetReliefGoldTimes = c_nMaxRelief;
        ok.lGetReliefGoldTimes = RoomUserOf(req.dwUserID).nReliefTimes;
        session.SendStruct(MDM_GR_LOGON, (ushort)GlobalFrame.enLogonRet.SUB_GR_LOGON_SUCCESS, ok);

        //the user seated, then the others at the table (at a first logon as after a reconnect); the others told of it
        SendSeated(session, table.ID, wChair, req.dwUserID);
        foreach (KeyValuePair<ushort, uint> other in UsersAt(table, wChair))
            SendSeated(session, table.ID, other.Key, other.Value);
        foreach (StandInSession other in LinksAt(table))
            if (other != session)
                SendSeated(other, table.ID, wChair, req.dwUserID);

        session.Send(MDM_GR_LOGON, (ushort)GlobalFrame.enLogonRet.SUB_GR_LOGON_FINISH);
    }

    string NickNameOf(uint dwUserID)
    {
        string sAccount;
        lock (m_Accounts)
            m_Accounts.TryGetValue(dwUserID, out sAccount);
        return sAccount ?? ("玩家" + GameIDOf(dwUserID));
    }

    //a user at chair wChair of the table: its user come and its status (用户状态), seated
    void SendSeated(StandInSession session, ushort wTableID, ushort wChair, uint dwUserID)
    {
        SendUserCome(session, dwUserID, NickNameOf(dwUserID), HallUserOf(dwUserID).nLockLevel, c_nMaxRelief);
        CMD_Game.CMD_GR_UserStatus status = new CMD_Game.CMD_GR_UserStatus { dwUserID = dwUserID, wTableID = wTableID, wChairID = wChair, cbUserStatus = PACKET_NDESC_4.US_PLAYING };
        session.SendStruct((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS, status);
    }

    //a user gone from the table: free (its chair left), then gone from the room
    static void SendLeft(StandInSession session, uint dwUserID)
    {
        CMD_Game.CMD_GR_UserStatus status = new CMD_Game.CMD_GR_UserStatus { dwUserID = dwUserID, wTableID = CMD_Game.INVALID_TABLE, wChairID = CMD_Game.INVALID_CHAIR, cbUserStatus = (byte)GlobalDef.enUserStatus.US_FREE };
        try
        {
            session.SendStruct((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS, status);
            status.cbUserStatus = (byte)GlobalDef.enUserStatus.US_NULL;
            session.SendStruct((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS, status);
        }
        catch (System.Exception) { }
    }

    //用户进入: the user (the logon's own, or another at its table) not yet seated, then its nickname
    void SendUserCome(StandInSession session, uint dwUserID, string sNickName, int nLockLevel, int nMaxReliefTimes)
    {
        GlobalDef.TagUserInfoHead head = new GlobalDef.TagUserInfoHead();
        head.dwUserID = dwUserID;
        head.dwGameID = GameIDOf(dwUserID);
        head.wFaceID = (ushort)(dwUserID % 5);
        head.wTableID = CMD_Game.INVALID_TABLE;
        head.wChairID = CMD_Game.INVALID_CHAIR;
        head.cbGender = 1;
        head.cbUserStatus = (byte)GlobalDef.enUserStatus.US_FREE;
        head.lGameLevel = 1;
        head.lGunLockLevel = nLockLevel;
        head.lMaxGetReliefGoldTimes = nMaxReliefTimes;
        ShopUser user = ShopUserOf(dwUserID);
        head.UserScoreInfo.lGameGold = head.UserScoreInfo.lScore = user.lGold;
        head.UserScoreInfo.nDiamond = user.lDiamond;
        CSendPacketHelper sender = new CSendPacketHelper(DataConvert.StructToBytes(head), (ushort)GlobalDef.SOCKET_PACKET);
        AddTag(sender, Gbk(sNickName), (ushort)GlobalField.enTagUserData.DTP_GR_NICK_NAME);
        session.Send((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_COME, sender.GetDataBuffer());
    }
}
