/*
 * Room-server client that implements the socket sink. Its link, shutdown and read callbacks do not
 * process events themselves; they push them into DataGameCache or set DataGameDeal flags to be
 * handled later. Send methods serialize request structs with DataConvert.StructToBytes and send
 * them on m_ClientSocket with a main and sub command id. The socket constructor must be used
 * before any Send method, because the parameterless one leaves m_ClientSocket null. Static members
 * (own user, user manager, table seats and player count) are shared by all instances and read by
 * the static helpers that map chairs and look up user data.
 */
using System;
using UnityEngine;

/// <summary>
/// 房间视图类--负责设置网络请求等业务逻辑
/// </summary>
public class RoomView : CMD_Game, ITCPSocketSink
{
    /// <summary>
    /// Tag
    /// </summary>
    private const string TAG = "RoomView-> ";

    /// <summary>
    /// Sub command sent with no payload by ChangeTable.
    /// </summary>
    private const ushort SUB_GR_USER_CHANGE_TABLE = 109;

    public const byte SR_CREATE_ERROR = 0x00;
    public const byte SR_CREATE_SUCCESS = 0x01;
    public const byte SR_ALREADY_EXIST = 0x02;

    public static bool m_bLoginFinsh = false;
    public static bool m_TryConnect = false;
    public static RoomView m_RoomInstance = null;
    private byte m_cbGameStatus;
    public ushort m_wGameGenre;
    public uint m_dwVideoAddr;
    public byte m_cbHideUserInfo;
    public ushort m_wMatchType;
    public byte m_cbFrameType;

    /// <summary>
    /// Static and set to 4 by the socket constructor; SwitchViewChairID uses it as the modulus and
    /// returns 0 while it is zero.
    /// </summary>
    private static ushort m_wPlayerCount;//客户端框架实际桌子人数
    /// <summary>
    /// Indexed directly by chair id, so a chair id of 4 or more throws IndexOutOfRangeException in
    /// OnPerpareGame and GetUserData.
    /// </summary>
    public static UserItem[] m_pTableUser = new UserItem[4];//桌子用户信息
    #region 服务器存储

    /// <summary>
    /// 服务器状态
    /// </summary>
    private enum EnServiceStatus
    {
        ServiceStatus_Null,
        ServiceStatus_Connecting,
        ServiceStatus_EfficacyUser,
        ServiceStatus_RecvConfigInfo,
        ServiceStatus_RecvRoomInfo,
        ServiceStatus_Serviceing,
        ServiceStatus_NetShutDown
    }
    #endregion
    private TCPSocket m_ClientSocket = null;		// 网络连接对象
    public static IUserItem m_pMeUserItem;            // 玩家自身信息
    public static UserManager m_UserManager = null;				// 玩家数据对象

    private ushort m_wKindID = 0;                        // 游戏ID
    private ushort m_wRoomID = 0;                     // 房间ID
    private ushort m_wReqTableID;
    private ushort m_wReqChairID;

    private EnServiceStatus m_ServiceStatus = EnServiceStatus.ServiceStatus_Null; //服务状态          
    private GlobalDef.TagGameServiceOptionEx m_GameServiceOptionEx;//游戏辅助设置信息

    private ListServer m_pListServer = null;
    /// <summary>
    /// 构造
    /// </summary>
    public RoomView()
    {

    }
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="socket"></param>
    public RoomView(ref TCPSocket socket)
    {
        // Resets state shared by every instance. Requested table and chair start invalid, which
        // OnBnClickedAutoSit treats as having no request pending.
        m_wPlayerCount = 4;
        m_wReqTableID = INVALID_TABLE;
        m_wReqChairID = INVALID_CHAIR;
        m_ClientSocket = socket;
        // Publishes the same socket object globally, so GlobalUnits.roomLogin and this view send
        // on one connection.
        GlobalUnits.roomLogin = socket;
        m_pMeUserItem = null;
        // Constructing a UserManager also replaces the static UserManager.m_AllUserItem
        // dictionary, so every previously known user is dropped.
        m_UserManager = new UserManager();
    }


    //连接事件
    public bool OnEventTCPSocketLink(SocketModule.EnLinkCode enCode, int nLoginType)
    {
        // 放入DataGameCache, 统一由DataGameDeal来处理
        DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Room,
            (int)DataGameCache.EnDataType.Socket_LInK, (int)enCode);
        // The event is queued before this check, so failures still reach DataGameDeal. Only a
        // successful link sends the logon packet, and the method returns true in both cases.
        if (enCode != SocketModule.EnLinkCode.Link_Sucess)
        {
            Debug.Log(TAG + "OnEventTCPSocketLink >>> : 连接失败......");
            return true;
        }
        // 发送登录信息
        SendLogonPacket();
        return true;
    }
    //关闭事件
    public bool OnEventTCPSocketShut(SocketModule.EnShutCode nCode)
    {
        // 放入DataGameCache, 统一由DataGameDeal来处理
        DataGameCache.PushSocketEventData(DataGameCache.EnSocketType.Room, DataGameCache.DEF_SOCKET_SHUT, (int)nCode);
        return true;
    }
    public bool OnEventTCPSocketConnectFailed()
    {
        Debug.Log(TAG + "连接服务器失败");
        // Only raises a flag for DataGameDeal to notice; nothing is queued and no retry happens
        // here.
        DataGameDeal.s_bSocketFailed = true;
        return true;
    }
    public bool OnEventTCPSocketConnectInterrupt()
    {
        Debug.Log(TAG + "网络连接中断");
        DataGameDeal.s_bSocketInterrupt = true;
        return true;
    }
    //读取事件
    public bool OnEventTCPSocketRead(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        // Raw bytes are queued under the Room type and are not parsed here.
        DataGameCache.PushData(DataGameCache.EnDataType.Room, Command, pData, wDataSize);
        return true;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="uOnlineRewardTypeID"></param>
    public void SendGetOneOnLineReward(ushort uOnlineRewardTypeID)
    {
        // An index past the end of g_dwOnlineRewardType is ignored without sending anything.
        // Example: with five entries, index 5 sends nothing.
        if (GlobalDef.g_dwOnlineRewardType.Length > uOnlineRewardTypeID)
        {
            SendGetOnLineReward(GlobalDef.g_dwOnlineRewardType[uOnlineRewardTypeID]);
        }
    }
    public void SendGetAllOnLineReward()
    {
        Debug.Log(TAG + "一键领取在线奖励");
        SendGetOnLineReward(0x1FFFF);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="uOnlineRewardType"></param>
    private void SendGetOnLineReward(uint uOnlineRewardType)
    {
        CMD_GR_GET_ONLINEREWARD cmd = new CMD_GR_GET_ONLINEREWARD();
        cmd.uOnlineRewardType = uOnlineRewardType;
        byte[] m_vGetOnlineReward = DataConvert.StructToBytes(cmd);
        // The payload length is the full serialized struct size.
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, (ushort)CMD_GR_CONCTROL_SUB.SUB_GR_GET_ONLINEREWARD, m_vGetOnlineReward, (ushort)m_vGetOnlineReward.Length);
    }
    public bool SendStandUpPacket()
    {
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, (ushort)CMD_GR_USER_SUB.SUB_GR_USER_STANDUP);
        return true;
    }
    // 用户请求离开房间
    public bool SendLeftRoom()
    {
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_LOGON, (ushort)CMD_GR_LOGON_SUB.SUB_GR_LOGON_QUERY_QUIT);
        return true;
    }
    public bool SendLeftGamePacket()
    {
        // Sends the same main and sub command as SendLeftGame.
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, (ushort)CMD_GR_USER_SUB.SUB_GR_USER_LEFT_GAME_REQ);
        return true;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wTableID"></param>
    /// <param name="wChairID"></param>
    /// <returns></returns>
    public bool PerformSitDownAction(ushort wTableID, ushort wChairID)
    {
        return true;
    }
    public bool SendLogonPacket()
    {
        GlobalFrame.TagGlobalUserData userData = GlobalUnits.s_gUserData;
        CMD_GR_LogonByUserID LogonUserID;
        //登陆
        LogonUserID = new CMD_GR_LogonByUserID();
        LogonUserID.bAndroid = 0;
        LogonUserID.dwUserID = userData.dwUserID;
        LogonUserID.dwPlazaVersion = 1;
        // Channel and site ids come from Constant and are cast to uint for the packet.
        LogonUserID.uChannelID = (uint)Constant.c_nUnionid;
        LogonUserID.uSiteID = (uint)Constant.c_nSiteid;
        byte[] szPassWordBuffer = DataConvert.StringToByte(GlobalUnits.s_gUserData.szPassWord);
        byte[] szValidateBuffer = DataConvert.StringToByte(MD5Help.GetMD5Code1("64668"));//临时数据，服务器在比较判断
        // The password bytes are passed through GetFixLengByteGroup to a fixed 33-byte field to
        // match the packet layout.
        LogonUserID.szPassWord = DataConvert.GetFixLengByteGroup(szPassWordBuffer, 33);
        LogonUserID.szValidate = DataConvert.GetFixLengByteGroup(szValidateBuffer, 33);
        byte[] buffer = DataConvert.StructToBytes(LogonUserID);

        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_LOGON, (ushort)CMD_GR_LOGON_SUB.SUB_GR_LOGON_USERID, buffer, (ushort)buffer.Length);

        return true;
    }
    public GlobalDef.TagGameServer GetServerInfo()
    {
        // A missing server list yields default(TagGameServer) instead of null, so callers see zero
        // or empty fields rather than an error.
        if (m_pListServer == null)
        {
            Debug.Log(TAG + "GetServerInfo >>> : 房间信息为空......");
            return default(GlobalDef.TagGameServer);
        }
        return m_pListServer.GetItemInfo();
    }
    public void OnBnClickedAutoSit()
    {
        // A pending request is only logged and does not stop a new one. Only the playing status
        // returns early, and that check requires m_pMeUserItem to be set after logon.
        if (m_wReqChairID != INVALID_CHAIR || m_wReqTableID != INVALID_TABLE)
        {
            Debug.Log(TAG + "OnBnClickedAutoSit >>> : 上次请求还没响应......");
        }
        if (m_pMeUserItem.GetUserData().cbUserStatus == PACKET_NDESC_4.US_PLAYING)
        {
            Debug.Log(TAG + "OnBnClickedAutoSit >>> : 已经在游戏中，不能加入其他游戏......");
            return;
        }
        // Sending INVALID_TABLE and INVALID_CHAIR asks for a seat without choosing one.
        SendSitDownPacket(INVALID_TABLE, INVALID_CHAIR, null);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wTableID"></param>
    /// <param name="wChairID"></param>
    /// <param name="pszTablePass"></param>
    public void SendSitDownPacket(ushort wTableID, ushort wChairID, string pszTablePass)
    {
        CMD_GR_UserSitReq UserSitReq = new CMD_GR_UserSitReq();
        UserSitReq.wTableID = wTableID;
        UserSitReq.wChairID = wChairID;
        if (pszTablePass != null)
        {
            UserSitReq.szTablePass = DataConvert.StringToByte(pszTablePass);
            // The length is cast to byte, so a password longer than 255 bytes wraps around.
            UserSitReq.cbPassLen = (byte)UserSitReq.szTablePass.Length;
        }
        else
        {
            UserSitReq.szTablePass = DataConvert.StringToByte(string.Empty);
            UserSitReq.cbPassLen = 0;
        }
        // With a password, cbPassLen equals the array length, so the two terms cancel and wSize is
        // the full struct size. Without one, the converted empty string's length is subtracted and
        // nothing is added.
        ushort wSize = (ushort)(DataConvert.GetStructSize(typeof(CMD_GR_UserSitReq)) - UserSitReq.szTablePass.Length + UserSitReq.cbPassLen);
        byte[] buffer = DataConvert.StructToBytes(UserSitReq);
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, (ushort)CMD_GR_USER_SUB.SUB_GR_USER_SIT_REQ, buffer, wSize);
    }
    public void OnClientKernel()
    {
        try
        {
            // Lookon is disallowed. Exceptions are logged and swallowed, so a send failure never
            // reaches the caller.
            GlobalFrame.CMD_GF_Info cmd = new GlobalFrame.CMD_GF_Info();
            cmd.bAllowLookon = 0;
            byte[] b = DataConvert.StructToBytes(cmd);
            m_ClientSocket.SendData((ushort)net.module.SOCKET_GF.MDM_GF_FRAME, (ushort)net.module.SOCKET_GF.SUB_GF_INFO, b, (ushort)b.Length);
        }
        catch (Exception e)
        {
            Debug.Log(TAG + " OnClientKernel >>> : " + e.Message);
        }
    }
    public void OnPerpareGame()
    {
        try
        {
            //自测时占用位置
            if (Constant.c_bSelfTest && Constant.s_bSelfTestSelfSit)
            {
                // Self-test mode starts the table change before the seats are filled below.
                SendStartGame();
            }
            GlobalDef.TagUserData pUserData = m_pMeUserItem.GetUserData();
            foreach (UserItem itemUser in UserManager.m_AllUserItem.Values)
            {
                // Copies every known user at my own table into m_pTableUser by chair id and
                // notifies MsgGameDeal for each one. Nothing is copied while my table is
                // INVALID_TABLE.
                if (pUserData.wTableID != INVALID_TABLE && itemUser.GetTableID() == pUserData.wTableID)
                {
                    m_pTableUser[itemUser.GetChairID()] = itemUser;
                    MsgGameDeal.instance.OnUserSitTable(itemUser.m_UserData.wChairID);
                }
            }
            GlobalFrame.CMD_GF_Info cmd = new GlobalFrame.CMD_GF_Info();
            cmd.bAllowLookon = 0;
            byte[] b = DataConvert.StructToBytes(cmd);
            m_ClientSocket.SendData((ushort)net.module.SOCKET_GF.MDM_GF_FRAME, (ushort)net.module.SOCKET_GF.SUB_GF_INFO, b, (ushort)b.Length);
        }
        catch (Exception e)
        {
            Debug.Log(TAG + " OnClientKernel >>> : " + e.Message);
        }
    }
    public void SendStartGame()
    {
        // A connected socket changes table at once. Otherwise Connect is called, and a successful
        // link then sends the logon packet through OnEventTCPSocketLink rather than changing
        // table.
        if (m_ClientSocket.IsConnected())
        {
            ChangeTable();
        }
        else
        {
            m_ClientSocket.Connect();
        }
    }
    public void ChangeTable()
    {
        // A seated user is stood up first, so two packets go out in this order: stand up, then
        // change table.
        if (m_pMeUserItem.GetUserData().wTableID != INVALID_TABLE)
        {
            SendStandUpPacket();
        }
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, SUB_GR_USER_CHANGE_TABLE, null, 0);
    }
    public void SendUserReady()
    {
        m_ClientSocket.SendData((ushort)net.module.SOCKET_GF.MDM_GF_FRAME, (ushort)net.module.SOCKET_GF.SUB_GF_USER_READY);
    }
    public void SendLeftGame()
    {
        m_ClientSocket.SendData((ushort)CMD_GR_IPC_MAIN.IPC_MAIN_USER, (ushort)CMD_GR_USER_SUB.SUB_GR_USER_LEFT_GAME_REQ);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wChairID"></param>
    /// <returns></returns>
    public static ushort SwitchViewChairID(ushort wChairID)
    {
        if (m_wPlayerCount == 0)
        {
            return 0;
        }
        // Adding m_wPlayerCount before subtracting my chair keeps the ushort from underflowing
        // when wChairID is smaller. The offset then puts my own seat at view index m_wPlayerCount
        // / 2 rounded down. Example with 4 players and my chair 1: chair 3 gives 3+4-1=6, plus 2
        // is 8, and 8%4=0; chair 1 gives 6%4=2.
        ushort wViewChairID = (ushort)(wChairID + m_wPlayerCount - m_pMeUserItem.GetChairID());
        // Counts outside 2 to 8 get no offset and only rotate relative to my chair.
        switch (m_wPlayerCount)
        {
            case 2:
                wViewChairID += 1;
                break;
            case 3:
                wViewChairID += 1;
                break;
            case 4:
                wViewChairID += 2;
                break;
            case 5:
                wViewChairID += 2;
                break;
            case 6:
                wViewChairID += 3;
                break;
            case 7:
                wViewChairID += 3;
                break;
            case 8:
                wViewChairID += 4;
                break;
        }
        return (ushort)(wViewChairID % m_wPlayerCount);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wChairID"></param>
    /// <returns></returns>
    public static GlobalDef.TagUserData GetUserData(ushort wChairID)
    {
        // Returns newly constructed TagUserData when the chair is empty, so callers receive a
        // value, never null.
        GlobalDef.TagUserData userData = new GlobalDef.TagUserData();
        // An empty slot reaches the else branch and returns default data.
        if (m_pTableUser != null && m_pTableUser[wChairID] != null)
        {
            userData = m_pTableUser[wChairID].m_UserData;
        }
        else
        {
            Debug.Log("GetUserData >>> : 桌子用户不存在......");
        }
        return userData;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="dwUserID"></param>
    /// <returns></returns>
    public static GlobalDef.TagUserData GetTagUserData(uint dwUserID)
    {
        GlobalDef.TagUserData userData = new GlobalDef.TagUserData();
        // Requires m_UserManager, which only the socket constructor creates.
        var pSearchUser = m_UserManager.SearchUserByUserID(dwUserID);
        if (pSearchUser != null)
        {
            // A user ID not known to the user manager reaches the else branch instead.
            userData = pSearchUser.m_UserData;
        }
        else
        {
            Debug.Log(TAG + " SearchUserByUserID >>> : 桌子用户不存在......");
        }
        return userData;
    }
    public bool IsSocketConnected()
    {
        // A view built without a socket reports not connected instead of throwing.
        if (m_ClientSocket != null)
        {
            return m_ClientSocket.IsConnected();
        }
        return false;
    }

    public static ushort GetMeChairID()
    {
        if (m_pMeUserItem == null)
        {
            // Before logon sets m_pMeUserItem, this returns INVALID_CHAIR rather than throwing.
            return INVALID_CHAIR;
        }
        return m_pMeUserItem.GetChairID();
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wSubCmd"></param>
    /// <param name="pData"></param>
    /// <param name="wDataSize"></param>
    public void SendGameMessage(ushort wSubCmd, byte[] pData, ushort wDataSize)
    {
        // Game-level messages use the MDM_GF_GAME main command; the caller supplies the sub
        // command and payload size.
        m_ClientSocket.SendData((ushort)net.module.SOCKET_GF.MDM_GF_GAME, wSubCmd, pData, wDataSize);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="wSubCmd"></param>
    public void SendGameMessage(ushort wSubCmd)
    {
        m_ClientSocket.SendData((ushort)net.module.SOCKET_GF.MDM_GF_GAME, wSubCmd);
    }
    /// <summary>
    /// 等级索引
    /// </summary>
    /// <param name="dwScore"></param>
    /// <returns></returns>
    public static uint GetLevelIndex(uint dwScore)
    {
        return 0;
    }
    public bool Reconnect()
    {
        // Does not open a connection; it only resends logon on a socket that is already connected
        // and returns false otherwise.
        if (m_ClientSocket != null && m_ClientSocket.IsConnected())
        {
            SendLogonPacket();
            return true;
        }
        return false;
    }

}
