// Stand-in for the game's room (game) server: the room logon of RoomView, answered as
// DataGameDeal.OnSocketMainLogonRoom and OnSocketMainUserRoom read it; each user gets a table of its own.
using System.Collections.Generic;

public partial class StandInServers
{
    readonly HashSet<ushort> m_UsedTables = new HashSet<ushort>();

    void OnRoomRead(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID == (ushort)CMD_GR_IPC_MAIN.IPC_MAIN_LOGON && Command.wSubCmdID == (ushort)CMD_GR_LOGON_SUB.SUB_GR_LOGON_USERID)
            RoomLogon(session, pData);
        else if (!OnGameRequest(session, Command, pData) && !OnGamePlayRequest(session, Command, pData))
            LogUnknown("room", Command, pData);
    }

    void OnRoomClose(StandInSession session)
    {
        lock (m_UsedTables)
            m_UsedTables.Remove(session.TableID);
    }

    void RoomLogon(StandInSession session, byte[] pData)
    {
        const ushort MDM_GR_LOGON = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_LOGON;
        const ushort MDM_GR_USER = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER;
        CMD_GR_LogonByUserID req = ReadStruct<CMD_GR_LogonByUserID>(pData);
        string sAccount;
        lock (m_Accounts)
            m_Accounts.TryGetValue(req.dwUserID, out sAccount);
        string sNickName = sAccount ?? ("玩家" + GameIDOf(req.dwUserID));
        Log("room: logon user " + req.dwUserID + " (" + sNickName + ")");
        session.UserID = req.dwUserID;
        lock (m_UsedTables)
        {
            m_UsedTables.Remove(session.TableID);
            ushort wTableID = 0;
            while (m_UsedTables.Contains(wTableID))
                wTableID++;
            m_UsedTables.Add(wTableID);
            session.TableID = wTableID;
        }

        CMD_Game.CMD_GR_LogonSuccess ok = new CMD_Game.CMD_GR_LogonSuccess();
        ok.lMaxGetReliefGoldTimes = c_nMaxRelief;
        ok.lGetReliefGoldTimes = RoomUserOf(req.dwUserID).nReliefTimes;
        session.SendStruct(MDM_GR_LOGON, (ushort)GlobalFrame.enLogonRet.SUB_GR_LOGON_SUCCESS, ok);

        SendUserCome(session, req.dwUserID, sNickName, HallUserOf(session).nLockLevel, ok.lMaxGetReliefGoldTimes);

        //用户状态: seated at chair 0 of its table
        CMD_Game.CMD_GR_UserStatus status = new CMD_Game.CMD_GR_UserStatus();
        status.dwUserID = req.dwUserID;
        status.wTableID = session.TableID;
        status.wChairID = 0;
        status.cbUserStatus = PACKET_NDESC_4.US_PLAYING;
        session.SendStruct(MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS, status);
        foreach (uint dwOther in OtherUsers())     //the others at the table, at a first logon as after a reconnect
            SendOtherUser(session, dwOther);

        session.Send(MDM_GR_LOGON, (ushort)GlobalFrame.enLogonRet.SUB_GR_LOGON_FINISH);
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
