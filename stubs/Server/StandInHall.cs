// Stand-in for the game's hall (plaza) server: the account logon of GameFrame, answered as
// DataGameDeal.OnSocketMainLogonHall and OnSocketMainServerListHall read it.
using System;
using System.Collections.Generic;

public partial class StandInServers
{
    const ushort SUB_GP_PHONE_LOGON_ACCOUNTS = 50;     //GameFrame.SendLogonPacket sends (1, 50)
    const long c_lGold = 1000000;                       //gold of a new account
    const long c_lDiamond = 100;                        //diamonds of a new account

    //the rooms of the server list (one per cannon tier of RoomSearch.EnMinPao), all on the room server
    static readonly string[] s_sRoomNames = { "新手场", "精英场", "富豪场", "土豪场" };
    static readonly int[] s_nRoomPao = { 1, 30, 200, 500 };
    static readonly long[] s_lRoomLessScore = { 0, 10000, 100000, 500000 };

    readonly Dictionary<uint, string> m_Accounts = new Dictionary<uint, string>();  //user id -> account, for the room

    //user id derived from the account (FNV-1a), the same on every logon
    public static uint UserIDOf(string sAccount)
    {
        uint h = 2166136261;
        foreach (char c in sAccount)
            h = (h ^ c) * 16777619;
        return 10000000 + h % 90000000;
    }

    public static uint GameIDOf(uint dwUserID)
    {
        return 100000 + dwUserID % 900000;
    }

    void OnHallRead(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID == (ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON && Command.wSubCmdID == SUB_GP_PHONE_LOGON_ACCOUNTS)
            HallLogon(session, pData);
        else if (!OnHallRequest(session, Command, pData) && !OnHallShopRequest(session, Command, pData))
            LogUnknown("hall", Command, pData);
    }

    void HallLogon(StandInSession session, byte[] pData)
    {
        const ushort MDM_GP_LOGON = (ushort)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON;
        int nSize = DataConvert.GetStructSize(typeof(CMD_GP_PhoneLogonByAccounts));
        CMD_GP_PhoneLogonByAccounts req = ReadStruct<CMD_GP_PhoneLogonByAccounts>(pData);
        Dictionary<ushort, byte[]> tags = ReadTags(pData, nSize);
        string sAccount = DataConvert.ByteToString(req.szAccounts).Trim();
        ushort wKindID = CMD_Plaza.GAME_KIND_ID;
        byte[] tag;
        if (tags.TryGetValue(GlobalField.DTP_KIND_ID, out tag))
            wKindID = ReadStruct<CMD_GP_PhoneLogonByAccountsAddKindID>(tag).wKindID;
        Log("hall: logon '" + sAccount + "' type " + req.cbLogonType + " system " + req.cbSystemType + " channel " + req.uChannelID + " site " + req.uSiteID + " kind " + wKindID);

        if (sAccount.Length == 0)
        {
            CMD_Plaza.CMD_GP_LogonError err = new CMD_Plaza.CMD_GP_LogonError();
            err.lErrorCode = 1;
            err.szErrorDescribe = Gbk("帐号不能为空！", 128);
            session.SendStruct(MDM_GP_LOGON, (ushort)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_ERROR, err);
            return;
        }

        uint dwUserID = UserIDOf(sAccount);
        session.UserID = dwUserID;
        lock (m_Accounts)
            m_Accounts[dwUserID] = sAccount;

        //登录成功: the user, then the tagged accounts, nickname, sign-in, first logon and account type
        CMD_Plaza.CMD_GP_PhoneLogonSuccess ok = new CMD_Plaza.CMD_GP_PhoneLogonSuccess();
        ok.dwUserID = dwUserID;
        ok.dwGameID = GameIDOf(dwUserID);
        ok.cbGender = 1;
        ok.wFaceID = (ushort)(dwUserID % 5);
        ok.dwChannelId = req.uChannelID;
        CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao qd;
        CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon first = new CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon();
        LogonState(session, ref ok, out qd, ref first);
        CSendPacketHelper sender = new CSendPacketHelper(DataConvert.StructToBytes(ok), (ushort)GlobalDef.SOCKET_PACKET);
        AddTag(sender, Gbk(sAccount), (ushort)GlobalField.enTagUserData.DTP_GP_ACCOUNTS);
        AddTag(sender, Gbk(sAccount), (ushort)GlobalField.enTagUserData.DTP_GP_NICKNAME);
        AddTag(sender, DataConvert.StructToBytes(qd), (ushort)GlobalDef.enTagDesc1400.DTP_QIANDAO_1400);
        AddTag(sender, DataConvert.StructToBytes(first), (ushort)GlobalDef.enTagDesc1400.DTP_FIRSTLOGON_1402);
        CMD_Plaza.CMD_GP_PhoneLogonSuccessAddAccountType type = new CMD_Plaza.CMD_GP_PhoneLogonSuccessAddAccountType();
        type.cbAccountType = (byte)(req.cbLogonType == 1 ? 2 : 1);     //quick logon: guest account
        type.cbHasQiRiLiBao = 1;
        AddTag(sender, DataConvert.StructToBytes(type), (ushort)GlobalDef.enTagDesc1400.DTP_ACCOUNTTYPE_1403);
        session.Send(MDM_GP_LOGON, (ushort)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_SUCCESS, sender.GetDataBuffer());

        SendQiHang(session, first.nFirstLogon);
        SendLogonTables(session);
        SendServerList(session, wKindID);
        session.Send(MDM_GP_LOGON, (ushort)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_FINISH);
    }

    static void AddTag(CSendPacketHelper sender, byte[] data, ushort wDescribe)
    {
        sender.AddPacket(data, (ushort)data.Length, wDescribe);
    }

    //the game type, the kind asked for and its rooms, every room on this machine's room server
    void SendServerList(StandInSession session, ushort wKindID)
    {
        const ushort MDM_GP_SERVER_LIST = (ushort)GlobalFrame.enMainCmdLogon.MDM_GP_SERVER_LIST;
        GlobalDef.TagGameType gameType = new GlobalDef.TagGameType();
        gameType.wTypeID = 1;
        session.SendStruct(MDM_GP_SERVER_LIST, (ushort)GlobalDef.enMainCmdListRet.SUB_GP_LIST_TYPE, gameType);
        GlobalDef.TagGameKind gameKind = new GlobalDef.TagGameKind();
        gameKind.wKindID = wKindID;
        session.SendStruct(MDM_GP_SERVER_LIST, (ushort)GlobalDef.enMainCmdListRet.SUB_GP_LIST_KIND, gameKind);

        List<byte> servers = new List<byte>();
        for (int i = 0; i < s_sRoomNames.Length; i++)
        {
            GlobalDef.TagGameServer server = new GlobalDef.TagGameServer();
            server.wSortID = (ushort)(i + 1);
            server.wKindID = wKindID;
            server.wServerID = (ushort)(i + 1);
            server.wServerPort = (ushort)RoomPort;
            server.wMaxConnect = 500;
            server.dwServerAddr = new uint[] { 0x0100007F, 0x0100007F, 0x0100007F };   //127.0.0.1 for every provider
            server.dwOnLineCount = (uint)Room.Connections;
            server.lLessScore = s_lRoomLessScore[i];
            server.lMaxScore = 0;
            server.lMatchDraw = s_nRoomPao[i];
            server.lMatchDraw2 = 1000;
            server.lMatchDraw3 = 100 * c_lGold;
            server.szServerName = Gbk(s_sRoomNames[i], GlobalDef.NAME_LEN);
            servers.AddRange(DataConvert.StructToBytes(server));
        }
        session.Send(MDM_GP_SERVER_LIST, (ushort)GlobalDef.enMainCmdListRet.SUB_GP_LIST_SERVER, servers.ToArray());
        session.Send(MDM_GP_SERVER_LIST, (ushort)GlobalDef.enMainCmdListRet.SUB_GP_LIST_FINISH);
    }
}
