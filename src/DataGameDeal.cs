/*
 * Drains the message queues held by DataGameCache once per frame and turns each queued item into
 * changes to client state and UI. Update calls CheckData, which first acts on any close request
 * raised by the cache's overflow callbacks and otherwise reads up to m_iMaxRead items, preferring
 * socket events over data packets. Socket events drive connect-failure, interrupt and reconnect
 * handling. Data packets older than a scene-dependent age limit clear the whole cache instead of
 * being handled. Fresh packets go by main command to a family handler, whose sub-command parsers
 * decode bytes with DataConvert, store results in GlobalUnits, DataStorage, FishGameCfg or
 * RoomView, and refresh a panel only when the matching scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// Scene component acting as a singleton through the static instance field. It must be alive before
/// messages arrive, because Awake is where the cache is initialised and handed the two overflow
/// callbacks that this class later acts on.
/// </summary>
public class DataGameDeal : MonoBehaviour {

    /// <summary>
    /// Prefix put in front of most log lines written by this class, so its output can be filtered
    /// in the console.
    /// </summary>
    private const string TAG = "DataGameDeal-> ";

    //数据参数
    private DataGameCache.DataGame m_DataGame;
    /// <summary>
    /// Reused buffer for socket events, filled by ref in ReadSocketData and replaced on each read,
    /// in the same way as m_DataGame.
    /// </summary>
    private DataGameCache.SocketEventData m_SocketData;
    //缓存变量
    private byte m_bGameStatus;

    /// <summary>
    /// Age limit in seconds picked for the packet being read, chosen from the current scene in
    /// ReadData.
    /// </summary>
    private float m_fFinalDelayTime = 0.0f;
    /// <summary>
    /// Age in seconds of the packet being read, measured from the time it was queued. It is also
    /// passed on to the room and help-server handlers.
    /// </summary>
    private float m_fMsgDelayTime = 0.0f;

    /// <summary>
    /// Set by the overflow callbacks when the room socket has been closed. It is acted on at the
    /// start of the next CheckData instead of inside the callback, so the close work happens on
    /// this object's own Update.
    /// </summary>
    private bool m_bWaitCloseGame = false;
    /// <summary>
    /// Set by HallOutOfSizeCallBack in the plaza after the user login socket is closed; the next
    /// CheckData clears the cache and loads the login scene.
    /// </summary>
    private bool m_bWaitCloseHall = false;


    /// <summary>
    /// Set by the first Awake only; every other class in the game that reaches this handler goes
    /// through this field.
    /// </summary>
    public static DataGameDeal instance = null;

    /// <summary>
    /// Cap on items taken from the cache per frame, counting events and packets together. With five
    /// packets queued and nothing else, they are handled over three frames: two, two, then one.
    /// </summary>
    private int m_iMaxRead = 2;
    private int m_iMaxSize = 1000;
    /// <summary>
    /// Capacity for the hall queue, passed to DataGameCache.Init together with
    /// HallOutOfSizeCallBack.
    /// </summary>
    private int m_iMaxHallSize = 1000;
    /// <summary>
    /// Capacity for the room queue, passed to DataGameCache.Init together with
    /// RoomOutOfSizeCallBack.
    /// </summary>
    private int m_iMaxRoomSize = 500;

    /// <summary>
    /// Age limit in seconds used outside the room and plaza scenes, for example on the login scene.
    /// At 999999 seconds it is over eleven days, so packets there are in practice never dropped for
    /// age.
    /// </summary>
    private float m_fMaxDelayTimeDefult = 999999;
    /// <summary>
    /// Age limit in seconds for packets while in the plaza, and for hall socket events in any
    /// scene.
    /// </summary>
    private float m_fMaxDelayTimeHall = 600;
    /// <summary>
    /// Age limit in seconds for packets while in the room, and for room socket events in any scene.
    /// </summary>
    private float m_fMaxDelayTimeGame = 300;

    /// <summary>
    /// Global switch read by Update. While it is true nothing is read, so events and packets stay
    /// queued in DataGameCache and their measured age keeps growing.
    /// </summary>
    public static bool s_bPause = false;

    #region 大厅

    /// <summary>
    /// Cached in Start from MsgHallDeal.instance; used by the hall-side handlers for logon results,
    /// bank changes and delay handling.
    /// </summary>
    private MsgHallDeal m_MsgHallDeal = null;
    #endregion

    #region 游戏

    /// <summary>
    /// Cached in Start from MsgGameDeal.instance; receives game scene and game frame messages plus
    /// seat and score notifications.
    /// </summary>
    private MsgGameDeal m_MsgGameDeal = null;

    //socket重试变量
    public static bool s_bSocketFailed = false;
    public static bool s_bSocketInterrupt = false;
    /// <summary>
    /// Value of Time.realtimeSinceStartup when the application was last paused. Zero means no pause
    /// has been seen, which keeps the first resume from computing a lost time.
    /// </summary>
    private float m_fPauseTime = 0;
    /// <summary>
    /// Value of Time.realtimeSinceStartup at the last resume.
    /// </summary>
    private float m_fResumeTime = 0;
    /// <summary>
    /// Seconds between the last pause and resume, passed to GameLogic when the resume happens in
    /// the room scene.
    /// </summary>
    private float m_fLostTime = 0;

    #endregion


    /// <summary>
    /// Only the first component to wake becomes the singleton and initialises the cache. Later
    /// copies return early and leave the existing instance and the cache untouched, so Init runs
    /// only once for the life of the static field.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
        // Registers the two overflow callbacks and queue capacities with the cache. The callbacks
        // only close sockets and raise flags; the actual teardown happens later in CheckData.
        DataGameCache.Init(HallOutOfSizeCallBack, RoomOutOfSizeCallBack
        , m_iMaxHallSize, m_iMaxRoomSize);
        // Clears any close request, so a freshly woken singleton starts reading normally.
        m_bWaitCloseGame = false;
        m_bWaitCloseHall = false;
    }

    /// <summary>
    /// Reads the other handler singletons in Start rather than Awake, because Unity runs the Awake
    /// of every object in a loaded scene before any Start, so their instance fields are set by now.
    /// </summary>
    void Start()
    {
        m_MsgHallDeal = MsgHallDeal.instance;
        m_MsgGameDeal = MsgGameDeal.instance;
    }

    void Update()
    {
        // While paused nothing is read or closed; pending close flags also wait until the pause is
        // lifted.
        if (s_bPause) { return; }

        CheckData();
    }

    /// <summary>
    /// Per-frame pump. A pending close request is handled first and ends the frame without reading
    /// anything; otherwise up to m_iMaxRead items are taken.
    /// </summary>
    private void CheckData()
    {
        // Game close takes priority over hall close; if both flags are set, the hall close is
        // handled on the following frame.
        if (m_bWaitCloseGame)
        {
            Debug.Log(TAG + "退出场景");
            m_bWaitCloseGame = false;
            // The game client is told to close before the cache is cleared, so the close code runs
            // before the queues are emptied.
            MsgGameDeal.instance.CBCloseClientDo();
            // Drops every queued event and packet, including ones for the hall, so nothing from
            // the closed session is handled afterwards.
            DataGameCache.ClearData();
            return;
        }

        if (m_bWaitCloseHall)
        {
            Debug.Log(TAG + "退出大厅");
            m_bWaitCloseHall = false;
            // The cache is emptied before the login scene starts loading, so no stale hall message
            // reaches the new scene.
            DataGameCache.ClearData();
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync((int)enScene.Scene_Login);
            return;
        }

        int iCount = 0;
        // Each pass takes one item. Socket events are checked before data packets, so with two
        // events and one packet queued, this frame handles both events and the packet waits for
        // the next frame.
        while (iCount < m_iMaxRead)
        {
            iCount++;
            //读socket event
            if (DataGameCache.CanReadSocket())
            {
                ReadSocketData();
                // continue goes back to the loop test, so the counter still limits the total per
                // frame.
                continue;
            }
            //读socket数据
            if (DataGameCache.CanRead())
            {
                ReadData();
                continue;
            }
            // Both queues are empty, so the loop ends early.
            break;
        }
    }

    /// <summary>
    /// Fills m_SocketData from the event queue and hands it to the handler for its source. An event
    /// type outside the three listed is read and dropped.
    /// </summary>
    private void ReadSocketData()
    {
        DataGameCache.ReadSocketData(ref m_SocketData);
        switch (m_SocketData.enType)
        {
            case DataGameCache.EnSocketType.Hall:
                SolveSocketEventHall(m_SocketData);
                break;
            case DataGameCache.EnSocketType.Room:
                SolveSocketEventRoom(m_SocketData);
                break;
            case DataGameCache.EnSocketType.HelpServer:
                MsgHelpServerDeal.instance.SolveSocketEventHelpServer(m_SocketData);
                break;
        }
    }

    /// <summary>
    /// Handles connection events of the hall socket. Only open events are acted on; any other event
    /// code is ignored.
    /// </summary>
    private void SolveSocketEventHall(DataGameCache.SocketEventData socketEventData)
    {
        //超时
        if (this.CheckTimeOver(socketEventData.dtInTime, this.m_fMaxDelayTimeHall))
        {
            Debug.Log("大厅socket event消息超时");
            // Changes only the local parameter that the switch below reads.
            socketEventData.nResultCode = DataGameCache.SocketEventData.RESULT_CODE_CONNECT_FAILED;
        }
        switch (socketEventData.nEventCode)
        {
            case RENLADOR.WebSocketSocket.SOCKET_EVENT_CODE_ONOPEN:
                if (socketEventData.nResultCode == DataGameCache.SocketEventData.RESULT_CODE_CONNECT_FAILED)
                {/*连接失败*/
                    Debug.Log("大厅socket连接失败");
                    DataGameCache.ClearData();
                    // GameScene.CheckScene is asked in order, so the login check wins if several
                    // could match.
                    if (GameScene.CheckScene(enScene.Scene_Login))
                    {
                        UIPublicPanelTip.instance.Show("连接服务器失败，请检查网络或者稍后再试！", null);
                    }
                    else if (GameScene.CheckScene(enScene.Scene_Plaza) || GameScene.CheckScene(enScene.Scene_Room))
                    {
                        UIPlaza.instance.ShowTipErrorExit("连接服务器失败，请重新登录！");
                    }
                }
                else if (socketEventData.nResultCode == DataGameCache.SocketEventData.RESULT_CODE_CONNET_INTERRUPT)
                {/*连接中断*/
                    Debug.Log("大厅socket连接中断");
                    if (GameScene.CheckScene(enScene.Scene_Room))
                    {
                        MsgHallDeal.instance.StartReconnect();
                    }
                    else if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        Debug.Log(TAG + "当前场景：大厅，尝试重连");
                        MsgHallDeal.instance.StartReconnect();
                    }
                }
                else if (socketEventData.nResultCode == DataGameCache.SocketEventData.RESULT_CODE_CONNECT_SUCC)
                {/*连接成功*/
                    MsgHallDeal.instance.StopReconnect();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles connection events of the room socket. Unlike the hall handler, a stale event is
    /// dropped by returning at once, so no tip or cleanup follows it.
    /// </summary>
    private void SolveSocketEventRoom(DataGameCache.SocketEventData socketEventData)
    {
        //超时
        if (this.CheckTimeOver(socketEventData.dtInTime, this.m_fMaxDelayTimeGame))
        {
            Debug.Log("房间socket event消息超时");
            // This assignment has no effect on the handling, because the method returns on the
            // next line.
            socketEventData.nResultCode = DataGameCache.SocketEventData.RESULT_CODE_CONNECT_FAILED;
            return;
        }
        switch (socketEventData.nEventCode)
        {
            case RENLADOR.WebSocketSocket.SOCKET_EVENT_CODE_ONOPEN:
                // Failed room connect clears the cache. In the room a tip is shown whose confirm
                // callback leaves the game; in the plaza only a short tip is shown.
                if (socketEventData.nResultCode == DataGameCache.SocketEventData.RESULT_CODE_CONNECT_FAILED)
                {/*连接失败*/
                    DataGameCache.ClearData();
                    if (GameScene.CheckScene(enScene.Scene_Room))
                    {
                        /*重新返回到游戏大厅*/
                        UIPublicPanelTip.instance.Show("连接服务器失败，请重新进入房间！", () => {
                            // Runs only when the player confirms the tip, not when the tip opens.
                            UICtr.instance.ExitGame();
                        }); 
                    }
                    else if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        /*提示失败*/
                        UIPlaza.instance.ShowTip("房间进入失败，请检查网络或者稍后再试！");
                    }
                }
                else if (socketEventData.nResultCode == DataGameCache.SocketEventData.RESULT_CODE_CONNET_INTERRUPT)
                {/*连接中断*/
                    Debug.Log("房间socket连接中断");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// True when more than fMaxDelayTime seconds have passed since dtInTime. The comparison is
    /// strict: with a limit of 300, an age of exactly 300 seconds is not over, while 300.01 is.
    /// </summary>
    private bool CheckTimeOver(DateTime dtInTime, float fMaxDelayTime)
    {
        float fDiffTime = TimeUtil.GetDiffToSecond(dtInTime);
        if (fDiffTime > fMaxDelayTime)
        {
            return true;
        }
        return false;
    }

    #region 读取数据
    /// <summary>
    /// Reads one data packet, checks its age against the limit for the current scene, and routes it
    /// to the hall, room or help-server handler by its queue type.
    /// </summary>
    private void ReadData()
    {
        DataGameCache.ReadData(ref m_DataGame);

        //网络延时
        m_fMsgDelayTime = TimeUtil.GetDiffToSecond(m_DataGame.dtInTime);

        // The limit follows the scene the player is in, not the packet's own type: a hall packet
        // read while in the room is measured against the game limit of 300 seconds.
        if (GameScene.s_iCurSceneID == (int)enScene.Scene_Room)
        {
            m_fFinalDelayTime = m_fMaxDelayTimeGame;
        }
        else if (GameScene.s_iCurSceneID == (int)enScene.Scene_Plaza)
        {
            m_fFinalDelayTime = m_fMaxDelayTimeHall;
        }
        else
        {
            m_fFinalDelayTime = m_fMaxDelayTimeDefult;
        }

        // A packet older than the limit clears the whole cache, not just this packet, and is
        // itself never handled. Example: in the plaza a packet 650 seconds old is over 600, so all
        // queued hall and room data is dropped and MsgHallDeal.DelayDeal takes over.
        if (m_fMsgDelayTime > m_fFinalDelayTime)
        {//消息超时处理
            DataGameCache.ClearData();
            Debug.Log(TAG + "消息延时超限:" + m_fMsgDelayTime);
            DelayDeal();
            return;
        }

        // A queue type other than the three listed is read and silently dropped.
        switch (m_DataGame.uType)
        {
            case DataGameCache.EnDataType.Hall:             //大厅数据
                OnSocketMainHall(m_DataGame.cmd, m_DataGame.bData, m_DataGame.uSize);
                break;
            case DataGameCache.EnDataType.Room:             //游戏房间数据
                // The age is passed on so game-side handlers can allow for how late the message
                // is.
                OnSocketMainRoom(m_DataGame.cmd, m_DataGame.bData, m_DataGame.uSize, m_fMsgDelayTime);
                break;
            case DataGameCache.EnDataType.HelpServer:       //Help server数据
                MsgHelpServerDeal.instance.OnSocketMainHelpServer(m_DataGame.cmd, m_DataGame.bData, m_DataGame.uSize, m_fMsgDelayTime);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Empties the cache before handing failure handling to MsgHallDeal, so no queued message
    /// outlives the failed connection.
    /// </summary>
    private void SocketFailedDeal()
    {
        DataGameCache.ClearData();
        m_MsgHallDeal.SocketFailedDeal();
    }

    /// <summary>
    /// Same order as SocketFailedDeal: clear the cache first, then let MsgHallDeal handle the
    /// interrupt.
    /// </summary>
    private void SocketInterruptDeal()
    {
        DataGameCache.ClearData();
        m_MsgHallDeal.SocketInterruptDeal();
    }

    /// <summary>
    /// Called by the cache when the hall queue passes its capacity. In the room it closes the room
    /// socket once and marks the game for closing; in the plaza it closes the user login socket and
    /// marks the hall for closing, which sends the player back to login. In other scenes it does
    /// nothing.
    /// </summary>
    private void HallOutOfSizeCallBack()
    {
        if (GameScene.CheckScene2((int)enScene.Scene_Room))
        {
            // The flag check means repeated overflow calls close the room socket only once until
            // CheckData has handled the first request.
            if (!m_bWaitCloseGame)
            {
                Debug.Log(TAG + "大厅消息数量超限，关闭socket");
                GlobalUnits.Instance().CloseRoomLoginSocket();
                m_bWaitCloseGame = true;
            }
        }
        else if (GameScene.CheckScene2((int)enScene.Scene_Plaza))
        {
            Debug.Log("HallOutOfSizeCallBack 关闭大厅socket");
            GlobalUnits.Instance().CloseUserLoginSocket();
            // CheckData acts on this on the next unpaused frame: it clears the cache and loads the
            // login scene.
            m_bWaitCloseHall = true;
        }
    }

    /// <summary>
    /// Called by the cache when the room queue passes its capacity. It acts only in the room, and
    /// only once until the pending game close is handled; elsewhere a full room queue is left
    /// alone.
    /// </summary>
    private void RoomOutOfSizeCallBack()
    {
        if (GameScene.CheckScene2((int)enScene.Scene_Room) && !m_bWaitCloseGame)
        {
            Debug.Log(TAG + "房间消息数量超限，关闭socket");
            GlobalUnits.Instance().CloseRoomLoginSocket();
            m_bWaitCloseGame = true;
        }
    }

    #region 大厅消息处理

    /// <summary>
    /// Forwards age-limit handling to MsgHallDeal. ReadData calls it after the cache is already
    /// cleared.
    /// </summary>
    private void DelayDeal()
    {
        m_MsgHallDeal.DelayDeal();
    }

    private void OnRoomLogonSuccess()
    {
    }

    /// <summary>
    /// Reports a failed room logon. In the plaza it shows the server text, or a fixed message when
    /// the text is empty. In the room, which is the reconnect path, it always shows a tip whose
    /// confirm leaves the game.
    /// </summary>
    private void OnRoomLogonFail(int errcode, string msg)
    {
        Debug.Log(TAG + "OnRoomLogonFail:房间登录失败 ErrorID : " + errcode + "  msg: " + msg);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {/*大厅提示*/
            // A null msg would throw here; the only caller passes a trimmed string built from the
            // packet.
            if (!msg.Equals(string.Empty))
            {
                UIPlaza.instance.ShowTip(msg);
            }
            else
            {
                UIPlaza.instance.ShowTip("房间登录失败！");
            }
        }
        else if (GameScene.CheckScene(enScene.Scene_Room))
        {/*游戏中提示*/
            Debug.Log("重连结果失败：" + MsgGameDeal.instance.ReConnectState);
            // While reconnecting, a fixed text is shown instead of the server's description;
            // otherwise the server's text is shown as is, even when it is empty.
            if (MsgGameDeal.instance.ReConnectState)
            {
                UIPublicPanelTip.instance.Show("连接服务器失败，请重新进入房间！", () => {
                    UICtr.instance.ExitGame();
                });
            }
            else
            {
                UIPublicPanelTip.instance.Show(msg, () => {
                    UICtr.instance.ExitGame();
                });
            }
        }
    }

    /// <summary>
    /// Room logon is complete. The room view and game sender are unlocked and the reconnect flag is
    /// cleared before the scene branch, so both the first entry from the plaza and a reconnect
    /// inside the room start with sending allowed.
    /// </summary>
    private void OnRoomLogonFinish()
    {
        RoomView.m_bLoginFinsh = true;
        MsgGameDeal.instance.CanSend = true;
        MsgGameDeal.instance.ReConnectState = false;
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {/*大厅处理*/
            //大厅房间逻辑
            UIPublicRollMessage.instance.ClearMsg();
            // From the plaza this is the first entry: the rolling message list is cleared and the
            // game is loaded.
            UIPlaza.instance.LoadGame();
        }
        else if(GameScene.CheckScene(enScene.Scene_Room))
        {/*游戏处理*/
            // Already in the room, which means a reconnect finished: only the client kernel is set
            // up again.
            GameLogic.instance.InitClientKernel();
        }
    }
    #endregion

    #region 数据接收
    #region 房间消息
    /// <summary>
    /// Routes a room packet by main command. VIP, config and socket-close main commands, and any
    /// unknown ones, are dropped. The boolean results of the handlers are not used here.
    /// </summary>
    private void OnSocketMainRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize, float msgDelayTime)
    {
        switch (Command.wMainCmdID)
        {
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_LOGON:
                OnSocketMainLogonRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_USER:
                OnSocketMainUserRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_INFO:
                OnSocketMainInfoRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_STATUS:
                OnSocketMainStatusRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_SYSTEM:
                OnSocketMainSystemRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_CS_SERVER_INFO:
                OnSocketMainServerInfoRoom(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GF_GAME:
            // Game, frame and video messages share one handler, which branches on the main command
            // again.
            case (int)GlobalFrame.enMainCmdRoom.MDM_GF_FRAME:
            case (int)GlobalFrame.enMainCmdRoom.MDM_GF_VIDEO:
                OnSocketMainGameFrameRoom(Command, pData, wDataSize, msgDelayTime);
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GR_VIP:
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_CS_CONFIG:
                break;
            case (int)GlobalFrame.enMainCmdRoom.MDM_GL_SOCKET_CLOSE:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Handles room logon replies. The keep-out panel is hidden for every sub command, including
    /// unknown ones. Any exception is logged and swallowed, and every path returns true.
    /// </summary>
    private bool OnSocketMainLogonRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        try
        {
            UIPublicPanelKeepOut.instance.Hide(true);
            switch (Command.wSubCmdID)
            {
                case (int)GlobalFrame.enLogonRet.SUB_GR_LOGON_SUCCESS://登录成功
                    {
                        CMD_Game.CMD_GR_LogonSuccess pLogonSuccess = (CMD_Game.CMD_GR_LogonSuccess)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_LogonSuccess));
                        // The success struct is kept in FishGameCfg for later use; the game itself
                        // starts only when SUB_GR_LOGON_FINISH arrives.
                        FishGameCfg.RoomLogonSuccess = pLogonSuccess;
                        OnRoomLogonSuccess();
                        return true;
                    }
                case (int)GlobalFrame.enLogonRet.SUB_GR_LOGON_ERROR://登录失败
                    {
                        // The error struct is rebuilt in a zeroed buffer of exactly the struct
                        // size. Only min(wDataSize, nCount) bytes are copied, so a short packet
                        // leaves the tail zero and a long one is cut. Example: with a struct of
                        // 132 bytes and a 40-byte packet, the last 92 bytes are zero.
                        int nCount = DataConvert.GetStructSize(typeof(CMD_Game.CMD_GR_LogonError));
                        // An oversized packet is only logged; the copy below still takes the first
                        // nCount bytes.
                        if (wDataSize > nCount)
                        {
                            Debug.Log(TAG + "SUB_GR_LOGON_ERROR >>> : 消息长度异常......");
                        }
                        byte[] str1 = new byte[nCount];
                        Array.Copy(pData, str1, Math.Min((int)wDataSize, nCount));
                        CMD_Game.CMD_GR_LogonError logonError = (CMD_Game.CMD_GR_LogonError)DataConvert.BytesToStruct(str1, typeof(CMD_Game.CMD_GR_LogonError));

                        // The error text is trimmed before being shown, so trailing spaces do not
                        // reach the tip.
                        string szDescribe = DataConvert.ByteToString(logonError.szErrorDescribe).ToString().Trim();
                        OnRoomLogonFail(logonError.lErrorCode, szDescribe);
                        return true;
                    }
                case (int)GlobalFrame.enLogonRet.SUB_GR_LOGON_FINISH://登录完成
                    {
                        OnRoomLogonFinish();
                        return true;
                    }
            }
        }
        catch (Exception e)
        {
            Debug.Log(TAG + "OnSocketMainLogon >>> : " + e.Message);
        }
        return true;
    }
    /// <summary>
    /// Routes user-related room messages. Only user come, status, score and online reward are
    /// processed; the others are acknowledged with true and ignored.
    /// </summary>
    private bool OnSocketMainUserRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_COME:     //用户进入
                return OnSocketSubUserComeRoom(Command, pData, wDataSize);
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS:   //状态信息
                return OnSocketSubStatusRoom(Command, pData, wDataSize);
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_FORCELOGOUT:      // 服务端请求踢掉指定玩家
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_SCORE:    //分数信息
                // The score handler's return value is dropped, so a rejected score packet still
                // counts as handled here.
                OnSocketSubScoreRoom(Command, pData, wDataSize);
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_RIGHT:    //用户权限
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_MEMBER_ORDER:  //会员等级
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_SORT_RESULT:   //排序结果
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_CHAT:     //用户聊天
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_WISPER:   // 私聊
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_USER_GIFT:     //玩家礼物发送
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_LAMP:
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GAME_NOTIFY:
                return true;
            case (int)GlobalFrame.enRecvUserState.SUB_GR_GET_ONE_LINE_REWARD: // 领取在线奖励
                // The reward struct is decoded straight from the full packet and handed to
                // GameLogic without a length check.
                GameLogic.instance.Sub_GetOnlineReward(
                    (CMD_Game.CMD_GR_GetOneLineReward)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_GetOneLineReward)));
                return true;
            default:
                return true;
        }
    }
    /// <summary>
    /// Handles room info messages. Only the online reward list is stored; the configuration sub
    /// commands are acknowledged and dropped. Exceptions are logged and the method still returns
    /// true.
    /// </summary>
    private bool OnSocketMainInfoRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {

        try
        {
            switch (Command.wSubCmdID)
            {
                case (int)GlobalFrame.enInfoRet.SUB_GR_SERVER_INFO://房间配置
                    return true;
                case (int)GlobalFrame.enInfoRet.SUB_GR_COLUMN_INFO://列表配置
                    return true;
                case (int)GlobalFrame.enInfoRet.SUB_GR_CONFIG_SERVER://房间配置ok
                    return true;
                case (int)GlobalFrame.enInfoRet.SUB_GR_CONFIG_COLUMN://列表配置ok
                    return true;
                case (int)GlobalFrame.enInfoRet.SUB_GR_CONFIG_FINISH://配置完成
                    return true;
                case (int)GlobalFrame.enInfoRet.SUB_GR_ONLINE_REWARD://在线奖励
                    // The old list is cleared before the length check, so a malformed packet
                    // leaves the reward list empty rather than stale.
                    FishGameCfg.OnlineRewardConfigList.Clear();
                    int nCount = DataConvert.GetStructSize(typeof(GlobalDef.tagOnlineRewardInfo));
                    // The packet must be a whole number of records. With a record size of 12, a
                    // 36-byte packet gives three rewards, while 40 bytes is logged and none are
                    // added.
                    if (wDataSize % nCount == 0)
                    {
                        int count = wDataSize / nCount;
                        for (int i = 0; i < count; i++)
                        {
                            byte[] arr = new byte[nCount];
                            // Record i starts at byte i times the record size and is copied into a
                            // fresh buffer before decoding.
                            Array.Copy(pData, i * nCount, arr, 0, nCount);
                            GlobalDef.tagOnlineRewardInfo onlineRewardInfo = (GlobalDef.tagOnlineRewardInfo)DataConvert.BytesToStruct(arr, typeof(GlobalDef.tagOnlineRewardInfo));
                            FishGameCfg.OnlineRewardConfigList.Add(onlineRewardInfo);
                        }
                    }
                    else
                    {
                        Debug.Log(TAG + "在线奖励配置数据错误：收到数据长度：" + wDataSize);
                    }
                    return true;
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.Log(TAG + "OnSocketMainInfo >>> : " + e.Message);
        }
        return true;
    }
    /// <summary>
    /// Acknowledges table info and table status messages without acting on them.
    /// </summary>
    private bool OnSocketMainStatusRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalFrame.enStatusRet.SUB_GR_TABLE_INFO:    //坐下信息
                return true;
            case (int)GlobalFrame.enStatusRet.SUB_GR_TABLE_STATUS:  //桌子状态
                break;
            default:
                return true;
        }
        return true;
    }
    /// <summary>
    /// Handles system notices from the room server. Only SUB_GR_MESSAGE is looked at; its type bits
    /// decide between a forced logout, a room close, or nothing.
    /// </summary>
    private bool OnSocketMainSystemRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enMessageRet.SUB_GR_MESSAGE://消息通知
                {
                    CMD_Game.CMD_GR_Message pMessage = (CMD_Game.CMD_GR_Message)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_Message), false);
                    // Only the first wMessageLength bytes of szContent are kept as the text, so
                    // bytes past the declared length are never shown.
                    int nLen = pMessage.wMessageLength;
                    byte[] str = new byte[nLen];
                    Array.Copy(pMessage.szContent, 0, str, 0, (int)nLen);

                    // The close bit is tested first, so a message carrying both close bits is
                    // handled as a forced logout.
                    if ((pMessage.wMessageType & (ushort)GlobalDef.enMessageType.MessageType_Close) > 0)
                    {//强制掉线
                        // A forced logout closes both the room and user sockets and blocks sending
                        // on both handlers before the tip is shown.
                        GlobalUnits.Instance().CloseRoomLoginSocket();
                        GlobalUnits.Instance().CloseUserLoginSocket();
                        MsgHallDeal.instance.CanSend = false;
                        MsgGameDeal.instance.CanSend = false;
                        if (GameScene.CheckScene(enScene.Scene_Plaza)
                            || GameScene.CheckScene(enScene.Scene_Room))
                        {
                            UIPublicPanelTip.instance.Show(DataConvert.ByteToString(str), () => {
                                // The scene change waits for the player to confirm the tip, then
                                // runs as a coroutine.
                                StartCoroutine(LoadScene((int)enScene.Scene_Login));
                            });
                        }
                    }
                    else if ((pMessage.wMessageType & (ushort)GlobalDef.enMessageType.MessageType_AffiliationClientClose) > 0)
                    {//房间关闭
                        // A room close only closes the room socket and blocks game sending; the
                        // hall connection stays up and the player is sent back to the plaza.
                        GlobalUnits.Instance().CloseRoomLoginSocket();
                        MsgGameDeal.instance.CanSend = false;
                        if (GameScene.CheckScene(enScene.Scene_Plaza)
                            || GameScene.CheckScene(enScene.Scene_Room))
                        {
                            UIPublicPanelTip.instance.Show(DataConvert.ByteToString(str), () => {
                                StartCoroutine(LoadScene((int)enScene.Scene_Plaza));
                            });
                        }
                    }
                }
                return true;
            default:
                return true;
        }
    }
    /// <summary>
    /// Acknowledges server info messages without acting on them.
    /// </summary>
    private bool OnSocketMainServerInfoRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalFrame.enInfoServerInfo.SUB_CS_S_SERVER_INFO://房间信息
                return true;
            default:
                return true;
        }
    }
    /// <summary>
    /// Handles frame, game and video messages, but only while the room scene is loaded; in any
    /// other scene they are dropped with true.
    /// </summary>
    private bool OnSocketMainGameFrameRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize, float msgDelayTime)
    {
        if (!GameScene.CheckScene(enScene.Scene_Room))
        {
            return true;
        }

        switch (Command.wMainCmdID)
        {
            case (int)GlobalFrame.enMainCmdGF.MDM_GF_FRAME:
                switch (Command.wSubCmdID)
                {
                    case (int)GlobalFrame.enSubCmdGF.SUB_GF_GAME_STATUS:
                        {
                            // The status frame must be exactly the option struct's size; otherwise
                            // it is rejected and the stored status is kept.
                            if (wDataSize != DataConvert.GetStructSize(typeof(GlobalFrame.CMD_GF_Option)))
                            {
                                return false;
                            }
                            GlobalFrame.CMD_GF_Option option = (GlobalFrame.CMD_GF_Option)DataConvert.BytesToStruct(pData, typeof(GlobalFrame.CMD_GF_Option));
                            // Stored for the SUB_GF_SCENE message that follows.
                            m_bGameStatus = option.bGameStatus;
                            return true;
                        }

                    case (int)GlobalFrame.enSubCmdGF.SUB_GF_USER_CHAT:
                        {
                            //聊天信息

                            GlobalDef.CMD_GF_UserChat pUserChat = (GlobalDef.CMD_GF_UserChat)DataConvert.BytesToStruct(pData, typeof(GlobalDef.CMD_GF_UserChat));

                            // Validates the chat length. The fixed header is the struct size minus
                            // the full message buffer, and the packet must be that header plus
                            // wChatLength. Example: struct 300 bytes, buffer 256, header 44; with
                            // wChatLength 20 the packet must be exactly 64 bytes.
                            int lMsgLen = DataConvert.GetStructSize(typeof(GlobalDef.CMD_GF_UserChat));
                            if (wDataSize < lMsgLen - pUserChat.szChatMessage.Length)
                            {
                                return false;
                            }

                            if (wDataSize != lMsgLen - pUserChat.szChatMessage.Length + pUserChat.wChatLength)
                            {
                                return false;
                            }

                            // A chat that passes the checks is accepted but not displayed by this
                            // handler.
                            return true;
                        }
                    case (int)GlobalFrame.enSubCmdGF.SUB_GF_MESSAGE:
                        {
                            CMD_Game.CMD_GR_Message pMessage = (CMD_Game.CMD_GR_Message)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_Message), false);
                            // Messages carrying the client-close bit are ignored. Among the rest,
                            // a type exactly equal to MessageType_HallClientClose is skipped, and
                            // anything else is added to the rolling message bar.
                            if ((pMessage.wMessageType & (ushort)GlobalDef.enMessageType.MessageType_ClientClose) == 0)
                            {
                                if (pMessage.wMessageType == (ushort)GlobalDef.enMessageType.MessageType_HallClientClose)
                                {
                                    return true;
                                }
                                if (GameScene.CheckScene(enScene.Scene_Room))
                                {
                                    UIPublicRollMessage.instance.AddMsg(DataConvert.ByteToString(pMessage.szContent));
                                }
                            }
                            return true;
                        }
                    case (int)GlobalFrame.enSubCmdGF.SUB_GF_SCENE:
                        // The scene message is interpreted with the status saved from the last
                        // SUB_GF_GAME_STATUS; false is passed as the second argument.
                        return m_MsgGameDeal.OnGameSceneMessage(m_bGameStatus, false, pData, wDataSize);

                    case (int)GlobalFrame.enSubCmdGF.SUB_GF_RESET_CACHE:     //服务重置数据缓冲区
                        return true;
                    default:
                        return true;
                }


            case (int)GlobalFrame.enMainCmdGF.MDM_GF_GAME:
                // Game messages go to MsgGameDeal with the sub command and the packet age so late
                // messages can be handled accordingly.
                return m_MsgGameDeal.OnGameMessage(Command.wSubCmdID, pData, wDataSize, msgDelayTime);

            case (int)GlobalFrame.enMainCmdGF.MDM_GF_VIDEO:
                return true;

            default:
                return true;
        }
    }

    /// <summary>
    /// Decodes a user entering the room. The packet is a fixed TagUserInfoHead followed by
    /// descriptor-tagged extras such as nickname and signature. The packet must be at least the
    /// head size, since the head copy and the remainder size both depend on it.
    /// </summary>
    private bool OnSocketSubUserComeRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        int nHeadSize = DataConvert.GetStructSize(typeof(GlobalDef.TagUserInfoHead));
        byte[] headBytes = new byte[nHeadSize];
        Array.Copy(pData, 0, headBytes, 0, nHeadSize);
        GlobalDef.TagUserData pUserData = new GlobalDef.TagUserData();
        GlobalDef.TagUserInfoHead pUserHead = (GlobalDef.TagUserInfoHead)DataConvert.BytesToStruct(headBytes, typeof(GlobalDef.TagUserInfoHead));

        // Gender is clamped into the range 1 to 2, so 0 becomes 1 and 3 becomes 2.
        if (pUserHead.cbGender > 2)
        {
            pUserHead.cbGender = 2;
        }

        if (pUserHead.cbGender < 1)
        {
            pUserHead.cbGender = 1;
        }

        // Face IDs above 5 are folded with modulo 5: 7 becomes 2 and 10 becomes 0, while 5 itself
        // is kept.
        if (pUserHead.wFaceID > 5)
        {
            pUserHead.wFaceID = (ushort)(pUserHead.wFaceID % 5);
        }

        if (pUserHead.wFaceID < 0)
        {
            pUserHead.wFaceID = 0;
        }

        // Copies the head fields into a TagUserData; score fields come from the nested
        // UserScoreInfo.
        pUserData.dwUserID = pUserHead.dwUserID;
        pUserData.wTableID = pUserHead.wTableID;
        pUserData.wChairID = pUserHead.wChairID;
        pUserData.cbUserStatus = pUserHead.cbUserStatus;
        pUserData.dwUserRight = pUserHead.dwUserRight;
        pUserData.wFaceID = pUserHead.wFaceID;
        pUserData.dwCustomFaceVer = pUserHead.dwCustomFaceVer;
        pUserData.cbGender = pUserHead.cbGender;
        pUserData.cbMemberOrder = pUserHead.cbMemberOrder;
        pUserData.cbMasterOrder = pUserHead.cbMasterOrder;
        pUserData.dwGameID = pUserHead.dwGameID;
        pUserData.dwGroupID = pUserHead.dwGroupID;
        pUserData.lScore = pUserHead.UserScoreInfo.lScore;
        pUserData.lGameGold = pUserHead.UserScoreInfo.lGameGold;
        pUserData.lInsureScore = pUserHead.UserScoreInfo.lInsureScore;
        pUserData.lWinCount = pUserHead.UserScoreInfo.lWinCount;
        pUserData.lLostCount = pUserHead.UserScoreInfo.lLostCount;
        pUserData.lDrawCount = pUserHead.UserScoreInfo.lDrawCount;
        pUserData.lFleeCount = pUserHead.UserScoreInfo.lFleeCount;
        pUserData.lExperience = pUserHead.UserScoreInfo.lExperience;
        pUserData.nMissionID = pUserHead.nMissionID;
        pUserData.lGameLevel = pUserHead.lGameLevel;
        pUserData.lGunLockLevel = pUserHead.lGunLockLevel;
        pUserData.nVipMonth = pUserHead.lVipMonth;
        pUserData.nVipOrder = pUserHead.lVipOrder;
        pUserData.dVipEndTime = pUserHead.dVipEndTime;
        pUserData.lLevelUpValue = pUserHead.lLevelUpValue;
        pUserData.lGetReliefGoldTimes = pUserHead.lGetReliefGoldTimes;
        pUserData.lMaxGetReliefGoldTimes = pUserHead.lMaxGetReliefGoldTimes;
        pUserData.nVip2 = pUserHead.nVip2;
        pUserData.nVip2Experience = pUserHead.nVip2Experience;
        pUserData.lDiamond = pUserHead.UserScoreInfo.nDiamond;

        // The remainder after the head holds the descriptor-tagged extras and is handed to
        // CRecvPacketHelper.
        byte[] dataBytes = new byte[wDataSize - nHeadSize];
        Array.Copy(pData, nHeadSize, dataBytes, 0, wDataSize - nHeadSize);
        //解包
        CRecvPacketHelper readPacket = new CRecvPacketHelper(dataBytes, (wDataSize - nHeadSize));
        GlobalField.tagDataDescribe pDataDesc = new GlobalField.tagDataDescribe();

        // Each GetData call returns the next tagged block and fills pDataDesc. A descriptor of
        // zero marks the end, so the loop relies on the helper reporting zero once the data runs
        // out.
        while (true)
        {
            byte[] dataInfo = readPacket.GetData(ref pDataDesc);

            if (pDataDesc.wDataDescribe == 0)//地址为0，说明最后一个
                break;

            // Unknown descriptors are skipped. The nickname, signature and group name are kept as
            // raw bytes, unlike the hall logon which turns them into strings.
            switch (pDataDesc.wDataDescribe)
            {
                case (int)GlobalField.enTagUserData.DTP_GR_NICK_NAME://昵称
                    pUserData.szNickName = dataInfo;
                    break;
                case (int)GlobalField.enTagUserData.DTP_GR_UNDER_WRITE://个性签名
                    pUserData.szUnderWrite = dataInfo;
                    break;
                case (int)GlobalField.enTagUserData.DTP_UD_GROUP_NAME://社团名字
                    pUserData.szGroupName = dataInfo;
                    break;
            }
        }

        // The user is added or refreshed first, so the search on the next line finds it.
        RoomView.m_UserManager.UpdateUserItem(pUserData);
        UserItem pUserItem = RoomView.m_UserManager.SearchUserByUserID(pUserData.dwUserID);

        //获取自己
        if ((RoomView.m_pMeUserItem == null) && pUserData.dwUserID == GlobalUnits.s_gUserData.dwUserID)
        {
            RoomView.m_pMeUserItem = pUserItem;
            return true;
        }

        return true;
    }
    /// <summary>
    /// Handles a user's table, chair or status change. It needs the local player to be known,
    /// updates the stored user, clears or refills table seats, and tells MsgGameDeal about sitting,
    /// leaving or status changes that concern the local player's table.
    /// </summary>
    private bool OnSocketSubStatusRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        // A packet shorter than the status struct is rejected and logged.
        if (wDataSize < DataConvert.GetStructSize(typeof(CMD_Game.CMD_GR_UserStatus)))
        {
            Debug.Log(TAG + "OnSocketSubStatus >>> : 消息长度异常.......");
            return false;
        }

        // Status changes that arrive before the local player's own USER_COME are dropped, because
        // seat handling compares against the local player's table.
        if (RoomView.m_pMeUserItem == null)
        {
            Debug.Log(TAG + "OnSocketSubStatus >>> : 玩家自己为空.......");
            return false;
        }

        CMD_Game.CMD_GR_UserStatus pUserStatus = (CMD_Game.CMD_GR_UserStatus)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_UserStatus));
        UserItem pUserItem = RoomView.m_UserManager.SearchUserByUserID(pUserStatus.dwUserID);

        // A status for a user not in the room is treated as handled so nothing further is done.
        if (pUserItem == null)
        {
            Debug.Log(TAG + "OnSocketSubStatus >>> : 玩家不在当前房间.......");
            return true;
        }

        //保存信息
        GlobalDef.TagUserData pMeUserData = RoomView.m_pMeUserItem.GetUserData();
        GlobalDef.TagUserData pUserData = pUserItem.GetUserData();
        // Despite the names, wLastTableID, wLastChairID and cbLastStatus hold the new values from
        // the packet, while wLastLinkID, wLastDeskPos and cbLastDeskStatus hold the previous
        // stored table, chair and status. The checks below compare these pairs to detect a move.
        UInt16 wLastTableID = pUserStatus.wTableID;
        UInt16 wLastLinkID = pUserData.wTableID;
        UInt16 wLastChairID = pUserStatus.wChairID;
        UInt16 wLastDeskPos = pUserData.wChairID;
        Byte cbLastStatus = pUserStatus.cbUserStatus;
        Byte cbLastDeskStatus = pUserData.cbUserStatus;

        //更新信息
        pUserData.wChairID = pUserStatus.wChairID;
        pUserData.wTableID = pUserStatus.wTableID;
        pUserData.cbUserStatus = pUserStatus.cbUserStatus;
        RoomView.m_UserManager.UpdateUserItem(pUserData);

        // When the change is the local player's own, the copy fetched before the update gets the
        // same new values, so later comparisons use the local player's new table.
        if (pUserData.dwUserID == RoomView.m_pMeUserItem.GetUserData().dwUserID)
        {
            pMeUserData.wChairID = pUserStatus.wChairID;
            pMeUserData.wTableID = pUserStatus.wTableID;
            pMeUserData.cbUserStatus = pUserStatus.cbUserStatus;
            RoomView.m_pMeUserItem.SetUserData(pUserData);
        }

        //离开房间
        if (pUserStatus.cbUserStatus == (int)GlobalDef.enUserStatus.US_NULL)
        {
            //如果自己也离开了
            if (pMeUserData.wTableID != GlobalDef.INVALID_TABLE
                && pMeUserData.wTableID == wLastLinkID)
            {
                // Uses the previous chair, since that is the seat being vacated.
                RoomView.m_pTableUser[wLastDeskPos] = null;
            }

            RoomView.m_UserManager.MoveUserItem(pUserItem);

            return true;
        }

        //更新状态
        GlobalDef.tagUserStatus pUserStateInfo = new GlobalDef.tagUserStatus();
        pUserStateInfo.wTableID = wLastTableID;
        pUserStateInfo.wChairID = wLastChairID;
        pUserStateInfo.cbUserStatus = cbLastStatus;
        pUserStateInfo.cbUserStatusEx = pUserStatus.cbUserStatusEx;
        RoomView.m_UserManager.UpdateUserStatus(pUserItem, pUserStateInfo);

        //变更处理
        if ((wLastTableID != GlobalDef.INVALID_TABLE) && ((wLastTableID != wLastLinkID) || (wLastChairID != wLastDeskPos)))
        {
            if ((RoomView.m_pMeUserItem.GetUserID() != pUserItem.GetUserID()) && (pMeUserData.wTableID == wLastTableID))
            {
                RoomView.m_pTableUser[wLastChairID] = pUserItem;
                m_MsgGameDeal.OnUserSitTable(wLastChairID);// 到达桌上显示
                return true;
            }
        }

        //自己移动处理
        if ((pUserItem.GetUserID() == RoomView.m_pMeUserItem.GetUserID()) && (wLastTableID != GlobalDef.INVALID_TABLE))
        {
            if ((wLastTableID != wLastLinkID) || (wLastChairID != wLastDeskPos))
            {
                for (int i = 0; i < 4; i++)
                    RoomView.m_pTableUser[i] = null;

                byte cbChairCount = 0;
                for (int i = 0; i < UserManager.m_AllUserItem.Count; i++)
                {

                    // Walks the manager's values by position, in the dictionary's own order.
                    UserItem pTableUserUserData = System.Linq.Enumerable.ElementAt(UserManager.m_AllUserItem.Values, i);

                    if ((pTableUserUserData.GetTableID() == pMeUserData.wTableID) && (pMeUserData.wTableID != GlobalDef.INVALID_TABLE))
                    {
                        RoomView.m_pTableUser[pTableUserUserData.GetChairID()] = pTableUserUserData;
                        m_MsgGameDeal.OnUserSitTable(pTableUserUserData.GetChairID());// 到达桌上显示
                        cbChairCount++;
                        if (cbChairCount == 4) break;
                    }
                }
            }
        }

        //断线判断
        bool bRoundContinue = false;
        if (pUserItem.GetUserID() == RoomView.m_pMeUserItem.GetUserID()) bRoundContinue = true;
        else if ((pMeUserData.wTableID != GlobalDef.INVALID_TABLE) && (wLastTableID == pMeUserData.wTableID)) bRoundContinue = true;
        else if ((pMeUserData.wTableID != GlobalDef.INVALID_TABLE) 
            && (wLastLinkID == pMeUserData.wTableID))
            bRoundContinue = true;

        if (bRoundContinue)
        {
            // A user becoming free is reported as leaving their previous chair; any other status
            // is reported at the new chair with the new status.
            if (pUserStatus.cbUserStatus == (int)GlobalDef.enUserStatus.US_FREE)
            {
                m_MsgGameDeal.OnUserLeaveTable(wLastDeskPos);
            }
            else
            {
                m_MsgGameDeal.OnUserStatus(wLastChairID, cbLastStatus);
            }
        }

        return true;
    }
    /// <summary>
    /// Applies a score update to a user in the room, mirrors it into GlobalUnits when it is the
    /// local player, and tells the game when the user shares the local player's table. It returns
    /// false for a short packet, an unknown local player or an unknown user.
    /// </summary>
    private bool OnSocketSubScoreRoom(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize < DataConvert.GetStructSize(typeof(CMD_Game.CMD_GR_UserScore)))
        {
            return false;
        }

        if (RoomView.m_pMeUserItem == null)
        {
            return false;
        }

        CMD_Game.CMD_GR_UserScore serverUserScore = (CMD_Game.CMD_GR_UserScore)DataConvert.BytesToStruct(pData, typeof(CMD_Game.CMD_GR_UserScore));
        UserItem pUserItem = RoomView.m_UserManager.SearchUserByUserID(serverUserScore.dwUserID);

        if (pUserItem == null)
        {
            return false;
        }

        GlobalDef.TagUserData pMeUserData = RoomView.m_pMeUserItem.GetUserData();
        GlobalDef.TagUserData pUserData = pUserItem.GetUserData();
        // Copies every score field from the packet into the stored user before updating the
        // manager.
        pUserData.lLoveliness = serverUserScore.lLoveliness;
        pUserData.lGameGold = serverUserScore.UserScore.lGameGold;
        pUserData.lInsureScore = serverUserScore.UserScore.lInsureScore;
        pUserData.lGoldEgg = serverUserScore.UserScore.lGoldEgg;
        pUserData.lMatchProve = serverUserScore.UserScore.lMatchProve;
        pUserData.dwLevelScore = serverUserScore.UserScore.dwLevelScore;
        pUserData.lScore = serverUserScore.UserScore.lScore;
        pUserData.lWinCount = serverUserScore.UserScore.lWinCount;
        pUserData.lLostCount = serverUserScore.UserScore.lLostCount;
        pUserData.lDrawCount = serverUserScore.UserScore.lDrawCount;
        pUserData.lFleeCount = serverUserScore.UserScore.lFleeCount;
        pUserData.lExperience = serverUserScore.UserScore.lExperience;
        pUserData.wSortID = serverUserScore.UserScore.wSortID;
        RoomView.m_UserManager.UpdateUserItem(pUserData);

        // update finance data
        if (pUserItem.GetUserID() == RoomView.m_pMeUserItem.GetUserID())
        {
            RoomView.m_pMeUserItem.SetUserData(pUserData);

            GlobalUnits.s_gUserData.lGameGold = serverUserScore.UserScore.lGameGold;
            // lLoveliness is cast to uint for the global field.
            GlobalUnits.s_gUserData.dwLoveliness = (uint)serverUserScore.lLoveliness;

            GlobalUnits.s_gUserData.lGoldEgg = serverUserScore.UserScore.lGoldEgg;
            GlobalUnits.s_gUserData.lMatchProve = serverUserScore.UserScore.lMatchProve;
        }

        // The game only hears about score changes of users at the local player's own valid table.
        if ((pMeUserData.wTableID != GlobalDef.INVALID_TABLE) && (pMeUserData.wTableID == pUserData.wTableID))
        {
            m_MsgGameDeal.OnUserScore(pUserData.wChairID);
        }

        return true;
    }
    #endregion
    /// <summary>
    /// Routes a hall packet by main command. Unknown main commands are dropped, and the boolean
    /// results of the handlers are not used.
    /// </summary>
    private void OnSocketMainHall(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        switch (Command.wMainCmdID)
        {
            case (int)GlobalFrame.enMainCmdLogon.MDM_GP_LOGON://登陆处理结果
                OnSocketMainLogonHall(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdLogon.MDM_GP_SERVER_LIST:// 房间列表信息
                OnSocketMainServerListHall(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdLogon.MDM_GP_SYSTEM:// 系统消息处理
                OnSocketMainSystemHall(Command, pData, wDataSize);
                break;
            case (int)GlobalFrame.enMainCmdLogon.MDM_GP_USER:
                OnSocketMainUserHall(Command, pData, wDataSize);
                break;
            case GlobalDef.MDM_GP_PROTECT:
                OnSocketMainProtectAccountHall(Command, pData, wDataSize);
                break;
            case (int)GlobalDef.enMainCmdBank.MDM_GP_BANK:
                OnSocketBankHall(Command, pData, wDataSize);
                break;
            case (int)GlobalDef.enSubCmdFish.MDM_GP_PROP:
                OnSocketProp(Command, pData, wDataSize);
                break;
            case (int)GlobalDef.enMainCmdFriend.MDM_GP_FRIEND:
                OnSocketFriend(Command, pData, wDataSize);
                break;
            case (int)GlobalDef.enSubCmdFish.MDM_GP_MAIL:
                OnSocketMail(Command, pData, wDataSize);
                break;
            case GlobalDef.MDM_GP_RED_PACKETS:
                OnSocketRedPacket(Command, pData, wDataSize);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Handles hall logon replies and the many hall configuration and result messages that share
    /// this main command. Every matched sub command returns true; only an unmatched one returns
    /// false.
    /// </summary>
    private bool OnSocketMainLogonHall(GlobalDef.CMD_Command Command, byte[] data, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_SUCCESS://登录成功
                {
                    // The success packet is a fixed struct followed by descriptor-tagged extras.
                    // The packet must be at least the struct size, since both the copy and the
                    // remainder length depend on it.
                    int nSuccessStructSize = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneLogonSuccess));
                    byte[] arraySuccess = new byte[nSuccessStructSize];
                    Array.Copy(data, 0, arraySuccess, 0, nSuccessStructSize);
                    CMD_Plaza.CMD_GP_PhoneLogonSuccess pLogonSuccess = (CMD_Plaza.CMD_GP_PhoneLogonSuccess)DataConvert.BytesToStruct(arraySuccess, typeof(CMD_Plaza.CMD_GP_PhoneLogonSuccess));

                    // Fields are set on this local value and written back to
                    // GlobalUnits.s_gUserData only after every descriptor has been read.
                    GlobalFrame.TagGlobalUserData pGlobalUserData = GlobalUnits.s_gUserData;
                    pGlobalUserData.dwUserID = pLogonSuccess.dwUserID;
                    pGlobalUserData.dwGameID = pLogonSuccess.dwGameID;
                    pGlobalUserData.iProtectType = pLogonSuccess.iProtectType;
                    pGlobalUserData.cbGender = pLogonSuccess.cbGender;
                    pGlobalUserData.wFaceID = pLogonSuccess.wFaceID;
                    pGlobalUserData.dwCustomFaceVer = pLogonSuccess.dwCustomFaceVer;
                    pGlobalUserData.cbMember = pLogonSuccess.cbMember;
                    pGlobalUserData.cbMasterOrder = pLogonSuccess.cbMasterOrder;
                    pGlobalUserData.dwExperience = pLogonSuccess.dwExperience;
                    pGlobalUserData.lGoldEgg = pLogonSuccess.lGoldEgg;
                    pGlobalUserData.lGameGold = pLogonSuccess.lGameGold;
                    pGlobalUserData.lInsureGold = pLogonSuccess.lInsureGold;
                    pGlobalUserData.lMatchProve = pLogonSuccess.lMatchProve;
                    pGlobalUserData.dwLoveliness = pLogonSuccess.dwLoveliness;
                    pGlobalUserData.lRedPackage = pLogonSuccess.lRedPackage;
                    pGlobalUserData.dwShared = pLogonSuccess.dwShared;
                    pGlobalUserData.nDayFlag = pLogonSuccess.nDayFlag;
                    pGlobalUserData.lFirstFillGold = pLogonSuccess.lFirstFillGold;
                    // Any positive flag byte counts as true.
                    pGlobalUserData.bGetVipMonthRewardFlag = pLogonSuccess.bGetVipMonthRewardFlag > 0;
                    GlobalUnits.Instance().ChannelID = pLogonSuccess.dwChannelId;

                    //解包
                    byte[] dataBytes = new byte[wDataSize - nSuccessStructSize];
                    Array.Copy(data, nSuccessStructSize, dataBytes, 0, wDataSize - nSuccessStructSize);
                    CRecvPacketHelper readPacket = new CRecvPacketHelper(dataBytes, wDataSize - nSuccessStructSize);
                    GlobalField.tagDataDescribe pDataDesc = new GlobalField.tagDataDescribe();
                    while (true)
                    {
                        //获取数据地址和数据大小
                        byte[] pDataBuffer = readPacket.GetData(ref pDataDesc);

                        if (pDataDesc.wDataDescribe == 0)//地址为0，说明最后一个
                            break;

                        switch (pDataDesc.wDataDescribe)
                        {
                            // Account and nickname are turned into strings here, unlike the room's
                            // user come handler.
                            case (int)GlobalField.enTagUserData.DTP_GP_ACCOUNTS:    //用户帐户
                                pGlobalUserData.szAccounts = DataConvert.ByteToString(pDataBuffer);
                                break;
                            case (int)GlobalField.enTagUserData.DTP_GP_NICKNAME:    // 昵称
                                pGlobalUserData.szNickName = DataConvert.ByteToString(pDataBuffer);
                                break;
                            // Check-in counters arrive as an extra struct under their own
                            // descriptor.
                            case (int)GlobalDef.enTagDesc1400.DTP_QIANDAO_1400:
                                CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao logonSuccessAddQianDao = (CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao)DataConvert.BytesToStruct(pDataBuffer, typeof(CMD_Plaza.CMD_GP_PhoneLogonSuccessAddQianDao), false);
                                pGlobalUserData.dwDayLXSum = logonSuccessAddQianDao.nDayLXSum;
                                pGlobalUserData.dwDayLXFlag = logonSuccessAddQianDao.nDayLXFlag;
                                pGlobalUserData.dwDayLJSum = logonSuccessAddQianDao.nDayLJSum;
                                pGlobalUserData.dwDayLJFlag = logonSuccessAddQianDao.nDayLJFlag;
                                break;
                            case (int)GlobalDef.enTagDesc1400.DTP_FIRSTLOGON_1402:
                                CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon logonSuccessAddFirstLogon = (CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon)DataConvert.BytesToStruct(pDataBuffer, typeof(CMD_Plaza.CMD_GP_PhoneLogonSuccessAddFirstLogon), false);
                                pGlobalUserData.nFirstLogon = logonSuccessAddFirstLogon.nFirstLogon;
                                pGlobalUserData.nRegisterDate = logonSuccessAddFirstLogon.nRegisterDate;
                                pGlobalUserData.nFresherQiRiFlag = logonSuccessAddFirstLogon.nFresherQiRiFlag;
                                break;
                            case (int)GlobalDef.enTagDesc1400.DTP_ACCOUNTTYPE_1403:
                                CMD_Plaza.CMD_GP_PhoneLogonSuccessAddAccountType logonSuccessAddAccountType = (CMD_Plaza.CMD_GP_PhoneLogonSuccessAddAccountType)DataConvert.BytesToStruct(pDataBuffer, typeof(CMD_Plaza.CMD_GP_PhoneLogonSuccessAddAccountType), false);
                                pGlobalUserData.cbAccountType = logonSuccessAddAccountType.cbAccountType;
                                pGlobalUserData.cbHasQiRiLiBao = logonSuccessAddAccountType.cbHasQiRiLiBao;
                                break;
                        }

                    }

                    // The finished user data is stored before the other calls, so everything after
                    // this line, including OnHallLogonSuccess, sees the complete record.
                    GlobalUnits.s_gUserData = pGlobalUserData;
                    // The game ID, as a string, becomes the user ID given to BuglyAgent and
                    // DCAccount.
                    BuglyAgent.SetUserId(GlobalUnits.s_gUserData.dwGameID.ToString());
                    DCAccount.login(pGlobalUserData.dwGameID.ToString());

                    m_MsgHallDeal.OnHallLogonSuccess(pGlobalUserData);

                    return true;
                }
            case (int)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_ERROR://登录失败
                {
                    // The error struct is padded or cut to its exact size the same way as the room
                    // logon error, but an oversized packet is not logged here.
                    int nCount = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_LogonError));
                    byte[] str1 = new byte[nCount];
                    Array.Copy(data, str1, Math.Min((int)wDataSize, nCount));
                    CMD_Plaza.CMD_GP_LogonError logonError = (CMD_Plaza.CMD_GP_LogonError)DataConvert.BytesToStruct(str1, typeof(CMD_Plaza.CMD_GP_LogonError));
                    string szDescribeString = DataConvert.ByteToString(logonError.szErrorDescribe);
                    m_MsgHallDeal.OnHallLogonFail(logonError.lErrorCode, szDescribeString);
                    return true;
                }
            case (int)GlobalDef.enMainCmdRet.SUB_GP_PHONE_LOGON_FINISH://登录完成
                {


                    // Logon completion is handed to MsgHallDeal.
                    m_MsgHallDeal.OnHallLogonFinish();


                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_TOKEN_ERR://token过期
                {
                    // A token error is acknowledged without any action here.
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_CONFIG_RESULT://签到配置结果
                {
                    SolveQianDaoConfigResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_RESULT://签到结果
                {
                    SolveQianDaoResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_VIP_1_CONFIG://VIP参数结果
                {
                    SolveVipPlusConfigResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_VIP_START_CONFIG://VIP参数开始
                {
                    SolveVipPlusConfigStartResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GUNLOCK_CONFIG://解锁炮配置结果
                {
                    SolveGunlockConfigResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_QUICK_UNLOCK://一键解锁结果
                {
                    SolveQucikUnlockResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_CONFIG_RESULT://连续签到配置结果
                {
                    SolveQianDaoLXConfigResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LJ_CONFIG_RESULT://累积签到配置结果
                {
                    SolveQianDaoLJConfigResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_LOGON_GET_QIANDAO_LX_RESULT://连续签到结果
                {
                    SolveQianDaoLXResultResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_GET_QIANDAO_LJ_RESULT://累积签到结果
                {
                    SolveQianDaoLJResultResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_FISH_PARAM_RESULT://捕鱼玩家参数结果
                {
                    SolveFishParamResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_FISH_SEND_YULEI_RESULT://获取玩家当日可赠送鱼雷数量结果
                {
                    SolveFishSendYuLeiResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_FISH_PARAM_ADD_RESULT://捕鱼玩家参数增加结果
                {
                    SolveFishParamAddResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_GET_DIAMOND_GOLD_EXCHANGE_LIST:
                {
                    SolveDiamondGoldExchangeListResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_PHONE_GET_DIAMOND_GOLD_EXCHANGE:
                {
                    SolveDiamondGoldExchangeCSResult(Command, data, wDataSize);
                    return true;
                }
            case (int)GlobalDef.enSubCmdRet.SUB_GP_LOAD_VIP2_EXPERIENCE_LIST:
                {
                    SolveVip2ExperienceListResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_VIP_MONTH_REWARD_CONFIG:
                {
                    SolveVipMonthRewardConfigResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_VIP_MONTH_REWARD_GET:
                {
                    SolveVipMonthRewardResultResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_SHARE_REWARD_CONFIG:
                {
                    SolveShareRewardConfigResult(Command, data, wDataSize);
                    return true;
                }
            case GlobalDef.SUB_GP_SHARE_REWARD_GET:
                {
                    SolveShareRewardResultResult(Command, data, wDataSize);
                    return true;
                }
        }
        // Reached only when no case matches; the caller ignores the value.
        return false;
    }
    /// <summary>
    /// Stores the game type, kind and server lists sent after hall logon, and applies online-count
    /// and version updates. Every branch returns true.
    /// </summary>
    private bool OnSocketMainServerListHall(GlobalDef.CMD_Command Command, byte[] data, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_TYPE:              //游戏类型列表
                {
                    int nOffset = 0;
                    // Each list is a run of fixed-size records. The count is wDataSize divided by
                    // the record size, so trailing bytes that do not fill a record are ignored;
                    // with 40-byte records, 100 bytes give two records. arData is reused for each
                    // record.
                    int nSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GlobalDef.TagGameType));
                    byte[] arData = new byte[nSize];
                    for (int i = 0; i < wDataSize / nSize; i++)
                    {
                        Array.Copy(data, nOffset, arData, 0, nSize);
                        nOffset += nSize;
                        GlobalDef.TagGameType pGameType = (GlobalDef.TagGameType)DataConvert.BytesToStruct(arData, typeof(GlobalDef.TagGameType));
                        GlobalUnits.Instance().GetSeverListManager().InsertTypeItem(pGameType);
                    }
                    return true;
                }
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_KIND://游戏种类列表
                {
                    int nOffset = 0;
                    int nSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GlobalDef.TagGameKind));
                    byte[] arData = new byte[nSize];
                    for (int i = 0; i < wDataSize / nSize; i++)
                    {
                        Array.Copy(data, nOffset, arData, 0, nSize);
                        nOffset += nSize;
                        GlobalDef.TagGameKind pGameKind = (GlobalDef.TagGameKind)DataConvert.BytesToStruct(arData, typeof(GlobalDef.TagGameKind));
                        GlobalUnits.Instance().GetSeverListManager().InsertKindItem(pGameKind);
                    }
                    return true;
                }
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_NODE://游戏节点列表
                return true;
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_SERVER://游戏房间列表
                {
                    int nOffset = 0;
                    int nSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GlobalDef.TagGameServer));
                    byte[] arData = new byte[nSize];
                    for (int i = 0; i < wDataSize / nSize; i++)
                    {
                        Array.Copy(data, nOffset, arData, 0, nSize);
                        nOffset += nSize;
                        GlobalDef.TagGameServer pGameServer = (GlobalDef.TagGameServer)DataConvert.BytesToStruct(arData, typeof(GlobalDef.TagGameServer));
                        //插入新的配置
                        if (pGameServer.wKindID == 688)
                        {
                            GlobalUnits.Instance().GetSeverListManager().InsertServerItem(pGameServer);
                        }
                    }
                    return true;
                }
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_FINISH://列表发送完成
                return true;
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_CONFIG_COLUMN://列表信息
                return true;
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_CONFIG_SERVER://房间列表配置信息
                return true;
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LOAD_PRIVATE_NUMBER_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_UPDATE_ONLINE://更新在线人数
                {
                    int nSize = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_CS_ServerOnLineCount));
                    // A size mismatch is only logged; the packet is still decoded.
                    if (nSize != wDataSize)
                    {
                        Debug.Log(TAG + " 更新在线人数 >>> : " + nSize + " wDataSize : " + wDataSize);
                    }
                    CMD_Plaza.CMD_CS_ServerOnLineCount pOnLineCount = (CMD_Plaza.CMD_CS_ServerOnLineCount)DataConvert.BytesToStruct(data, typeof(CMD_Plaza.CMD_CS_ServerOnLineCount));
                    // Online counts are applied only for kind 688, the same kind kept in the
                    // server list.
                    if (pOnLineCount.wKindID == 688)
                    {
                        GlobalUnits.Instance().GetSeverListManager().UpdateGameServerOnLine(pOnLineCount.wKindID, pOnLineCount.wServerID, pOnLineCount.dwOnLineCount, pOnLineCount.dwJoinMatchCount);
                    }
                    return true;
                }
            case (int)GlobalDef.enMainCmdListRet.SUB_GP_LIST_UPDATE_KINDVER://更新游戏版本
                {
                    int nSize = DataConvert.GetStructSize(typeof(GlobalDef.TagGameKind));
                    // A size mismatch is only logged; the version is still updated from the
                    // decoded struct.
                    if (nSize != wDataSize)
                    {
                        Debug.Log(TAG + " SUB_GP_LIST_UPDATE_KINDVER >>> : " + nSize + " wDataSize : " + wDataSize);
                    }
                    GlobalDef.TagGameKind pGameKind = (GlobalDef.TagGameKind)DataConvert.BytesToStruct(data, typeof(GlobalDef.TagGameKind));
                    GlobalUnits.Instance().GetSeverListManager().UpdateGameKindVer(pGameKind.wKindID, pGameKind.dwMaxVersion);
                    return true;
                }
            default:
                return true;
        }
    }
    /// <summary>
    /// Handles hall system messages. Only SUB_GP_SYSTEM_MESSAGE is acted on; the others are
    /// acknowledged and dropped.
    /// </summary>
    private bool OnSocketMainSystemHall(GlobalDef.CMD_Command Command, byte[] data, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enMainCmdSystemRet.SUB_GP_VERSION://数据版本校正
                return true;
            case (int)GlobalDef.enMainCmdSystemRet.SUB_GP_CUSTOM_FACE_DELETE://删除头像
                return true;
            case (int)GlobalDef.enMainCmdSystemRet.SUB_GP_SYSTEM_MESSAGE:
                {
                    CMD_Plaza.CMD_CS_AllServerMessage pMessage = (CMD_Plaza.CMD_CS_AllServerMessage)DataConvert.BytesToStruct(data, typeof(CMD_Plaza.CMD_CS_AllServerMessage), false);
                    // Messages for a game ID other than 688, or not marked for popping up, are
                    // skipped.
                    if (pMessage.dwGameID != 688 || pMessage.cbPop == 0)
                    {
                        return true;
                    }

                    // A message with the force-out bit is never shown; others are shown on the
                    // rolling bar only while in the plaza.
                    if ((pMessage.wType & (ushort)GlobalDef.enMessageType.MessageType_ForceOut) == 0
                        && GameScene.CheckScene(enScene.Scene_Plaza))
                    {//系统消息
                        UIPublicRollMessage.instance.AddMsg(DataConvert.ByteToString(pMessage.szSystemMessage));
                    }
                    return true;
                }
            default:
                return true;
        }
    }

    /// <summary>
    /// Coroutine used by the system message tips. It waits for the end of the frame and then starts
    /// loading the target scene, but only when that scene is not already loaded.
    /// </summary>
    IEnumerator LoadScene(int nSceneID)
    {
        if (!GameScene.CheckScene(nSceneID))
        {
            yield return new WaitForEndOfFrame();
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(nSceneID);
        }
    }

    /// <summary>
    /// Handles hall user messages. Festival config and the listed result messages are passed to
    /// their parsers; all others are acknowledged and dropped.
    /// </summary>
    private bool OnSocketMainUserHall(GlobalDef.CMD_Command Command, byte[] data, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_FACE_INFO:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_INDIVIDUAL:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_INDIVIDUAL_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_MEMBER_CHECK_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GR_USER_RETURN_INFO_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_RANKING_LIST_CHANGE_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_DAY_SIGN_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_SCORE_SEAL_RESULT:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_EVERY_DAY_LOGON_REWARD_RESULT:
                // A size mismatch for the daily logon reward is only logged.
                if (DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_EveryDayLogonReward)) != wDataSize)
                {
                    Debug.Log(TAG + " OnSocketMainUserHall : CMD_GP_EveryDayLogonReward>>> : " + DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_EveryDayLogonReward))
                        + " wDataSize : " + wDataSize);
                }
                CMD_Plaza.CMD_GP_EveryDayLogonReward pEveryDayLogonReward = (CMD_Plaza.CMD_GP_EveryDayLogonReward)DataConvert.BytesToStruct(data, typeof(CMD_Plaza.CMD_GP_EveryDayLogonReward));
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_USER_CONFIG_VIP_RESULT:
                return true;
            case (int)GlobalDef.enSubCmdRet1.SUB_GP_USER_CHECKIN:
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_FESTIVAL_CONFIG_RESULT:
                {
                    CMD_Plaza.CMD_GP_FestivalConfigResult pFestivalConfigResult =
                        (CMD_Plaza.CMD_GP_FestivalConfigResult)DataConvert.BytesToStruct(data, typeof(CMD_Plaza.CMD_GP_FestivalConfigResult));
                    // The festival config is stored first, then the plaza checks it when loaded.
                    DataStorage.AddFestivalConfig(pFestivalConfigResult);
                    if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        UIPlaza.instance.CheckFestivalConfig();
                    }
                    return true;
                }
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_TOP_GET_RESULT:
                SolveTopGetResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_GET_VIP_REWARD_RESULT:
                SolveGetVipRewardResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_LOAD_FISH_GAME_LEVEL_RESULT:
                SolveGetFishGameLevelResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIHANG_RESULT:
                SolveGetQiHangResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIRI_CONFIG_RESULT:
                SolveGetQiRiLiBaoConfigResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_GET_QIRI_REWARD_RESULT:
                SolveGetQiRiLiBaoRewardResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_GET_FRESHER_GUIDE_RESULT:
                SolveGetFresherGuideResult(Command, data, wDataSize);
                return true;
            case (int)GlobalDef.enMainCmdUserRet.SUB_GP_MODIFY_FRESHER_GUIDE_RESULT:
                SolveUpdateFresherGuideResult(Command, data, wDataSize);
                return true;
            default:
                return true;
        }
    }

    /// <summary>
    /// Appends one page of a ranking list. A page is taken only when its start index equals the
    /// number of entries already held, so pages must arrive in order. Example: with 20 entries
    /// held, a page starting at 20 with 10 entries grows the list to 30, while a repeated page
    /// starting at 0 is ignored.
    /// </summary>
    private void SolveTopGetResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_TopInfoList pResult = (CMD_Plaza.CMD_GP_TopInfoList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_TopInfoList), false);

        CMD_Plaza.enTopType topType = (CMD_Plaza.enTopType)pResult.wType;
        List<CMD_Plaza.tagTopInfo> topInfoList = null;
        bool bHave = false;
        if (DataStorage.TotalRankingList.ContainsKey(topType))
        {
            bHave = true;
            topInfoList = DataStorage.TotalRankingList[topType];
        }
        else
        {
            bHave = false;
        }
        // An absent type gets a new list, which is stored in the dictionary only if the page is
        // accepted.
        if (topInfoList == null)
        {
            topInfoList = new List<CMD_Plaza.tagTopInfo>();
        }
        if (topInfoList.Count == pResult.wStartIndex)
        {
            for (int i = 0; i < pResult.wCount; i++)
            {
                topInfoList.Add(pResult.TopInfo[i]);
            }

            if (!bHave)
            {
                DataStorage.TotalRankingList.Add(topType, topInfoList);
            }

            if (GameScene.CheckScene(enScene.Scene_Plaza))
            {
                // The panel is told which page start changed.
                UIPanelRankingList.instance.UpdateList(topType, pResult.wStartIndex);
            }
        }
    }

    /// <summary>
    /// Applies a VIP reward. Gold and diamonds are added to the global user data, the one-time
    /// reward bit for the VIP level is set, and the plaza panels are refreshed and shown the
    /// reward.
    /// </summary>
    private void SolveGetVipRewardResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        DataConvert.CheckStructSize(typeof(CMD_Plaza.CMD_GP_GetVipReward_Result), wDataSize, "CMD_GP_GetVipReward_Result");

        CMD_Plaza.CMD_GP_GetVipReward_Result pResult =
            (CMD_Plaza.CMD_GP_GetVipReward_Result)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetVipReward_Result));
        List<GlobalDef.tagPropItemInfo> gotReward = new List<GlobalDef.tagPropItemInfo>();
        // Only positive amounts are added and listed in the reward popup.
        if (pResult.lRewardGold > 0)
        {//鱼币
            gotReward.Add(Util.CreateAnPropItemInfo((uint)GlobalDef.enPropId.yu_bi, (uint)pResult.lRewardGold));
            GlobalUnits.s_gUserData.lGameGold += pResult.lRewardGold;
        }
        if (pResult.lRewardDiamond > 0)
        {//云钻
            gotReward.Add(Util.CreateAnPropItemInfo((uint)GlobalDef.enPropId.yun_zuan, (uint)pResult.lRewardDiamond));
            GlobalUnits.s_gUserData.lDiamond += pResult.lRewardDiamond;
        }
        int dwVipLevel = (int)pResult.dwVipLevel;
        // The level is used as an index into g_dwVipOneTimeReward; levels below 1 or at or past
        // the array length set no bit.
        if (dwVipLevel > 0 && dwVipLevel < GlobalDef.g_dwVipOneTimeReward.Length)
        {//一次性礼包领取状态标志
            // OR keeps bits already set by earlier VIP levels.
            DataStorage.FishParamResult.nVipOneTimeRewardType |= GlobalDef.g_dwVipOneTimeReward[dwVipLevel];
        }
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPlaza.instance.UpdateGoldAndDiamond();
            UIPanelVip2.instance.UpdateRewardGetState();
            // The popup only opens when something was actually granted.
            if (gotReward.Count > 0)
            {
                UIPublicPanelGetItem.instance.Set(gotReward).Show();
            }
        }
    }

    /// <summary>
    /// Replaces the fish game level table with exactly 25 pairs of level and experience needed,
    /// read by position from the packet.
    /// </summary>
    private void SolveGetFishGameLevelResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_FishGameLevelList pResult = (CMD_Plaza.CMD_GP_FishGameLevelList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FishGameLevelList), false);
        DataStorage.Clear_FishGameLevelDty();
        for (int i = 0; i < 25; i++)
        {
            DataStorage.FishGameLevelDty.Add(pResult.wLevel[i], pResult.iUpExp[i]);
        }
    }

    /// <summary>
    /// Stores the QiHang result struct in DataStorage as received.
    /// </summary>
    private void SolveGetQiHangResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_GetQiHang_Result pResult = (CMD_Plaza.CMD_GP_GetQiHang_Result)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetQiHang_Result), false);
        DataStorage.GetQiHangResult = pResult;
    }

    /// <summary>
    /// Stores the seven-day gift config, then refreshes the plaza button dot when in the plaza.
    /// </summary>
    private void SolveGetQiRiLiBaoConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_FresherQiRiLiBaoConfig pResult = (CMD_Plaza.CMD_GP_FresherQiRiLiBaoConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FresherQiRiLiBaoConfig), false);
        DataStorage.FresherQiRiLiBaoConfig = pResult;
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPlaza.instance.CheckBtnQiRiDot();
        }
    }

    /// <summary>
    /// Applies a seven-day gift claim. It is accepted only when nResult is zero and nDay lies from
    /// 1 to the configured count; day n sets bit n minus 1, so day 3 sets the value 4 in
    /// nFresherQiRiFlag.
    /// </summary>
    private void SolveGetQiRiLiBaoRewardResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_GetFresherQiRi_Result pResult = (CMD_Plaza.CMD_GP_GetFresherQiRi_Result)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetFresherQiRi_Result), true);
        if (pResult.nResult == 0 && pResult.nDay > 0 && pResult.nDay <= DataStorage.FresherQiRiLiBaoConfig.wCount)
        {
            GlobalUnits.s_gUserData.nFresherQiRiFlag |= 1u << (int)(pResult.nDay - 1);
            if (GameScene.CheckScene(enScene.Scene_Plaza))
            {
                // Gold and the prop list are requested again from the hall server, so the
                // displayed values follow the server's.
                MsgHallDeal.instance.SendUpdateGold();
                MsgHallDeal.instance.SendGetUserPropList();
                if (UIPanelQiRiLiBao2.instance2.ShowState)
                {
                    UIPanelQiRiLiBao2.instance.UpdateState();
                }
                UIPlaza.instance.CheckBtnQiRiDot();
                // The rewards shown come from the stored config for that day, not from the packet.
                List<GlobalDef.tagPropItemInfo> gotRewardList = DataStorage.GetFresherQiRiLiBaoReward(pResult.nDay);
                if (gotRewardList.Count > 0)
                {
                    UIPublicPanelGetItem.instance.Set(gotRewardList).Show();
                }
            }
        }
        else
        {
            Debug.Log("领取7日礼包结果异常");
        }
    }

    /// <summary>
    /// Stores the fresher guide state as received.
    /// </summary>
    private void SolveGetFresherGuideResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_GetFresherGuideResult pResult = (CMD_Plaza.CMD_GP_GetFresherGuideResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetFresherGuideResult), true);
        DataStorage.FresherGuideResult = pResult;
    }

    /// <summary>
    /// Decodes the modify result without keeping it.
    /// </summary>
    private void SolveUpdateFresherGuideResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_ModifyFresherGuideResult pResult = (CMD_Plaza.CMD_GP_ModifyFresherGuideResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_ModifyFresherGuideResult), true);
    }


    /// <summary>
    /// Acknowledges account protection results without acting on them.
    /// </summary>
    private bool OnSocketMainProtectAccountHall(GlobalDef.CMD_Command Command, byte[] data, ushort wDataSize)
    {
        switch (Command.wSubCmdID)
        {
            case (int)GlobalDef.enProtectCmdRet.SUB_GP_PROTECT_ACCOUNTS_ERROR: // 请求失败        
                return true;
            case (int)GlobalDef.enProtectCmdResult.SUB_GP_PROTECT_QUESTIONISTS_RESULT: // 查看密保卡中的所有密保问题
                return true;
            case (int)GlobalDef.enProtectCmdResult.SUB_GP_PROTECT_CANCEL_RESULT: // 取消单个密保问题
                return true;
            case (int)GlobalDef.enProtectCmdResult.SUB_GP_PROTECT_ANSWER_SINGLE_RESULT:	// 回答单个密保问题
                return true;
            default:
                return true;
        }
    }

    /// <summary>
    /// Handles bank results. A successful deposit or withdrawal is passed to MsgHallDeal; failures
    /// are acknowledged. Exceptions are logged and the method still returns true.
    /// </summary>
    private bool OnSocketBankHall(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        try
        {
            switch (Command.wSubCmdID)
            {
                case (int)GlobalDef.enBankCmdRet.SUB_GP_USER_INSURE_SUCCESS://存取款成功
                    CMD_Plaza.CMD_GP_BankStorageGetResul pResult = (CMD_Plaza.CMD_GP_BankStorageGetResul)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_BankStorageGetResul));
                    m_MsgHallDeal.BankStorgeChange(pResult);
                    return true;
                case (int)GlobalDef.enBankCmdRet.SUB_GP_USER_INSURE_FAILURE://存取款失败        
                    return true;
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(TAG + "error in OnSocketBankHall:" + e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Fills the per-level torpedo gift allowance. Counts are paired by position with
    /// Util.YuLeiLevelList, stopping at the shorter of the two lists.
    /// </summary>
    private void SolveFishSendYuLeiResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        DataConvert.CheckStructSize(typeof(CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result), wDataSize, "获取玩家当日可赠送鱼雷数量异常，CMD_GP_Fish_Send_Yulei_Result");
        CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result pResult =
            (CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_Fish_Send_Yulei_Result));
        string szDescribeString = DataConvert.ByteToString(pResult.szDescribe);
        for (int i = 0; i < pResult.nCanSendYuLeiCount.Length && i < Util.YuLeiLevelList.Count; i++)
        {
            DataStorage.FishCanSendYuLeiCountDty.Add(Util.YuLeiLevelList[i], pResult.nCanSendYuLeiCount[i]);
        }

    }

    /// <summary>
    /// Handles the prop catalogue and the player's prop list, plus prop action results. The
    /// catalogue arrives as start, type records, item records and end; the player's list as header
    /// then records. Exceptions are logged and the method returns true.
    /// </summary>
    private bool OnSocketProp(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        try
        {
            switch (Command.wSubCmdID)
            {
                case (int)GlobalDef.enSubCmdFish.SUB_GP_PROP_INFO_START:                        //道具信息开始	
                    {
                        // Catalogue start: the info is stored and both catalogue dictionaries are
                        // cleared, so the type and item packets that follow rebuild them from
                        // empty.
                        GlobalDef.tagPropInfo pResult = (GlobalDef.tagPropInfo)DataConvert.BytesToStruct(pData, typeof(GlobalDef.tagPropInfo));
                        DataStorage.PropInfo = pResult;
                        DataStorage.PropItemDty.Clear();
                        DataStorage.PropTypeDty.Clear();
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_PROP_TYPE_INFO:                         //道具类型信息结果
                    {
                        int i_tagPropType_size = DataConvert.GetStructSize(typeof(GlobalDef.tagPropType));
                        int pResultItemCount = wDataSize / i_tagPropType_size;
                        // Records are read only when the packet is a whole number of them;
                        // otherwise the packet is dropped.
                        if (wDataSize == pResultItemCount * i_tagPropType_size)
                        {
                            for (int i = 0; i < pResultItemCount; i++)
                            {
                                byte[] arrTypeInfo = new byte[i_tagPropType_size];
                                Array.Copy(pData, i * i_tagPropType_size, arrTypeInfo, 0, i_tagPropType_size);
                                GlobalDef.tagPropType pResult = (GlobalDef.tagPropType)DataConvert.BytesToStruct(arrTypeInfo, typeof(GlobalDef.tagPropType));
                                DataStorage.PropTypeDty.Add((int)pResult.dwTypeID, pResult);
                            }
                        }
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_PROP_ITEM_INFO:                     //道具物品信息结果
                    {
                        int i_tagPropItem_size = DataConvert.GetStructSize(typeof(GlobalDef.tagPropItem));
                        int pResultItemCount = wDataSize / i_tagPropItem_size;
                        RENLADOR.ArrangeDictionary<int, GlobalDef.tagPropItem> PropItemDty = DataStorage.PropItemDty;
                        if (wDataSize == pResultItemCount * i_tagPropItem_size)
                        {
                            for (int i = 0; i < pResultItemCount; i++)
                            {
                                byte[] arrTypeInfo = new byte[i_tagPropItem_size];
                                Array.Copy(pData, i * i_tagPropItem_size, arrTypeInfo, 0, i_tagPropItem_size);
                                GlobalDef.tagPropItem pResult = (GlobalDef.tagPropItem)DataConvert.BytesToStruct(arrTypeInfo, typeof(GlobalDef.tagPropItem));
                                // Sorted insert by dwSortID: the new item goes after every held
                                // item whose sort ID is not greater. Example: held sort IDs 1, 3,
                                // 5 and a new 3 gives index 2, after the existing 3, so equal IDs
                                // keep arrival order.
                                int index_item = 0;
                                for (int j = 0; j < PropItemDty.Count; j++)
                                {
                                    if (PropItemDty.Values[j].dwSortID > pResult.dwSortID)
                                    {
                                        break;
                                    }
                                    index_item += 1;
                                }
                                // Inserted at the computed position under its prop ID.
                                PropItemDty.Insert(index_item, (int)pResult.dwPropID, pResult);

                            }
                        }

                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_PROP_INFO_END:                      //道具信息结束
                    {
                        // Catalogue end: the local cache records the prop version.
                        LocalCacheCtr.instance.SavePropVersion();
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_INFO:                     //玩家道具信息结果	
                    {
                        CMD_Plaza.CMD_GP_UserPropInfo pResult = (CMD_Plaza.CMD_GP_UserPropInfo)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropInfo));
                        // Header of the player's prop list: the info is stored and the item
                        // dictionary cleared before the items arrive.
                        DataStorage.UserPropInfo = pResult;
                        DataStorage.UserPropItemDty.Clear();
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_GET_USER_PROP_ITEM:                 //获取玩家道具结果	
                    {
                        int i_CMD_GP_GetUserPropItem_size = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_GetUserPropItem));
                        int pResultItemCount = wDataSize / i_CMD_GP_GetUserPropItem_size;
                        // Player prop records are added only when the packet is a whole number of
                        // records.
                        if (wDataSize == pResultItemCount * i_CMD_GP_GetUserPropItem_size)
                        {
                            for (int i = 0; i < pResultItemCount; i++)
                            {
                                byte[] arrTypeInfo = new byte[i_CMD_GP_GetUserPropItem_size];
                                Array.Copy(pData, i * i_CMD_GP_GetUserPropItem_size, arrTypeInfo, 0, i_CMD_GP_GetUserPropItem_size);
                                CMD_Plaza.CMD_GP_GetUserPropItem pResult = (CMD_Plaza.CMD_GP_GetUserPropItem)DataConvert.BytesToStruct(arrTypeInfo, typeof(CMD_Plaza.CMD_GP_GetUserPropItem));
                                DataStorage.UserPropItemDty.Add((int)pResult.UserPropItem.dwPropID, pResult.UserPropItem);

                            }
                        }

                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_GET_USER_PROP_END:                  //获取道具结束	
                    {
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_LARGESS:                  //赠送玩家道具结果
                    {
                        SolveUserPropLargessResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_SALE_SYS:                 //玩家卖还道具结果	
                    {
                        SolveUserPropSalesSysResult(Command, pData, wDataSize);
                        return true;
                    }

                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_USE:             //使用玩家道具结果	
                    {
                        SolveUserPropUseResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_COST:                     //消费玩家道具结果	
                    {
                        SolveUserPropCostResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_BUY_SYS:                  //购买道具结果	
                    {
                        SolveUserPropBuySysResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_BUY_SYS_BY_GOLD:             //鱼币购买道具结果	
                    {
                        SolveUserPropBuySysByGoldResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_USER_PROP_ADD:                      //奖励道具结果	
                    {
                        SolveUserPropAddResult(Command, pData, wDataSize);
                        return true;
                    }
                case (int)GlobalDef.enSubCmdFish.SUB_GP_PROP_ERROR:                         //道具错误信息
                    {
                        SolveUserPropErrorResult(Command, pData, wDataSize);
                        return true;
                    }
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(TAG + "error in OnSocketBankHall:" + e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Routes friend messages to their parsers by sub command; unknown ones are dropped. Exceptions
    /// are logged and the method returns true.
    /// </summary>
    private bool OnSocketFriend(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        try
        {
            switch (Command.wSubCmdID)
            {
                case GlobalDef.SUB_GP_FRIEND_LIST:                  //用户好友列表	
                    {
                        SolveFriendListResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_ADD:                   //添加好友
                    {
                        SolveFriendAddResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_DELETE:                 //删除好友
                    {
                        SolveFriendDeleteResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_LIKES:                  //点赞
                    {
                        SolveFriendLikesResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_MSG:                  //留言
                    {
                        SolveFriendMsgResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_SEARCH_RESULT:           //搜索好友结果
                    {
                        SolveFriendSearchResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_RAND:                     //随机好友
                    {
                        SolveFriendRandResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_PROVING_LIST:             //玩家好友申请验证列表
                    {
                        SolveFriendProvingListResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_PROVING:                  //好友申请验证
                    {
                        SolveFriendProvingResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_PROVING_CONTENT:                  //申请验证内容
                    {
                        SolveProvingContentResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_FRIEND_PROVING_IGNORE:                 //忽略好友申请
                    {
                        SolveFriendProvingIgnoreResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_ERROR_MSG:             //错误信息
                    {
                        SolveErrorMsgResult(Command, pData, wDataSize);
                        return true;
                    }
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(TAG + "error in OnSocketBankHall:" + e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Routes mail messages to their parsers by sub command; unknown ones are dropped. Exceptions
    /// are logged and the method returns true.
    /// </summary>
    private bool OnSocketMail(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        try
        {
            switch (Command.wSubCmdID)
            {
                case GlobalDef.SUB_GP_USER_MAIL_LIST:                  //玩家邮件列表	
                    {
                        SolveMailListResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_SEND_RESULT:                   //发送邮件结果
                    {
                        SolveMailSendResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_READ_RESULT:                 //阅读邮件
                    {
                        SolveMailReadResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_GET_PROP_RESULT:                  //获取邮件附件道具
                    {
                        SolveMailGetPropResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_DELETE_RESULT:                  //删除邮件
                    {
                        SolveMailDeleteResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_DELETE_ALL_RESULT:           //删除全部邮件结果
                    {
                        SolveMailDeleteAllResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_RECEIVE_RESULT:                     //接收到邮件
                    {
                        SolveMailReceiveResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_USER_MAIL_ERROR_MSG_RESULT:             //错误信息
                    {
                        SolveMailErrorMsgResult(Command, pData, wDataSize);
                        return true;
                    }
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(TAG + "error in OnSocketBankHall:" + e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Routes red packet messages to their parsers. When Constant.s_bCancelRedPacket is set, every
    /// red packet message is dropped before parsing.
    /// </summary>
    private bool OnSocketRedPacket(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (Constant.s_bCancelRedPacket)
        {
            return true;
        }
        try
        {
            switch (Command.wSubCmdID)
            {
                case GlobalDef.SUB_GP_RP_RED_PACKETS_LIST:                 //红包列表	
                    {
                        SolveRedPacketListResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_RP_RED_PACKETS_UNLOCK:               //红包解锁结果	
                    {
                        SolveRedPacketUnlockResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_RP_RED_PACKETS_OPEN_RESULT:              //打开或分享红包结果	
                    {
                        SolveRedPacketOpenResultResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_RP_RED_PACKETS_GET:             //获取红包信息 
                    {
                        SolveGetRedPacketResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_RP_RED_PACKETS_DIAMOND_UNLOCK:             //云钻解锁红包结果 
                    {
                        SolveRedPacketDiamondUnlockResult(Command, pData, wDataSize);
                        return true;
                    }
                case GlobalDef.SUB_GP_RP_RED_PACKETS_SHOW_LEVEL_CONFIG:             //红包免费显示等级配置 
                    {
                        SolveRedPacketShowLevelConfigResult(Command, pData, wDataSize);
                        return true;
                    }
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(TAG + "error in OnSocketBankHall:" + e.ToString());
        }
        return true;
    }

    /// <summary>
    /// Stores the check-in config; a size mismatch is only logged.
    /// </summary>
    private void SolveQianDaoConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoConfig)))
        {
            Debug.Log(TAG + "签到数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_PhoneGetQianDaoConfig pPhoneGetQianDaoConfig =
            (CMD_Plaza.CMD_GP_PhoneGetQianDaoConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoConfig));

        DataStorage.PhoneGetQianDaoConfig = pPhoneGetQianDaoConfig;
    }

    /// <summary>
    /// Applies a daily check-in result. Outside the plaza it returns before decoding, so nothing is
    /// stored. A positive nSendGold counts as success: the streak flag and sum both become nDay and
    /// the gold reward is shown.
    /// </summary>
    private void SolveQianDaoResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDao)))
        {
            Debug.Log(TAG + "签到数据长度异常，收到的长度：" + wDataSize);
        }

        if (!GameScene.CheckScene(enScene.Scene_Plaza))
        {
            return;
        }
        UIPublicPanelKeepOut.instance.Hide(true);
        CMD_Plaza.CMD_GP_PhoneGetQianDao pPhoneGetQianDao =
           (CMD_Plaza.CMD_GP_PhoneGetQianDao)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDao));

        DataStorage.PhoneGetQianDao = pPhoneGetQianDao;

        UIPanelMeiRiLogonReward.instance.GetMeiRiReward();
        if (pPhoneGetQianDao.nSendGold > 0)
        {//签到成功，处理
            GlobalUnits.s_gUserData.dwDayLXFlag = pPhoneGetQianDao.nDay;
            GlobalUnits.s_gUserData.dwDayLXSum = pPhoneGetQianDao.nDay;
            DataStorage.AlreadyLXQianDao = true;

            // A one-element reward array holding the gold amount, for the popup.
            GlobalDef.tagPropItemInfo[] gotReward = new GlobalDef.tagPropItemInfo[1];
            gotReward[0].dwPropID = (uint)GlobalDef.enPropId.yu_bi;
            gotReward[0].dwCount = pPhoneGetQianDao.nSendGold;
            UIPublicPanelGetItem.instance.Set(gotReward).Show();
        }
    }

    /// <summary>
    /// Clears the VIP description table; the VIP config packets that follow refill it, so this must
    /// arrive before them.
    /// </summary>
    private void SolveVipPlusConfigStartResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        DataStorage.VIPDescribeInfoDty.Clear();
    }

    /// <summary>
    /// Adds one VIP description, keyed by its VIP level, to the table cleared by the start message.
    /// </summary>
    private void SolveVipPlusConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        GlobalDef.tagVIPDescribeInfo pResult = (GlobalDef.tagVIPDescribeInfo)DataConvert.BytesToStruct(pData, typeof(GlobalDef.tagVIPDescribeInfo), true);

        ClVIPDescribeInfo vipTemp = new ClVIPDescribeInfo(pResult);
        DataStorage.VIPDescribeInfoDty.Add(vipTemp.nVipLevel, vipTemp);
    }

    /// <summary>
    /// Replaces the gun unlock table with the first nCount entries, keyed by lock level. The quick
    /// unlock handler reads this table later.
    /// </summary>
    private void SolveGunlockConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetGunlockConfig)))
        {
            Debug.Log(TAG + "手机解锁炮配置数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_PhoneGetGunlockConfig pPhoneGetGunlockConfig =
            (CMD_Plaza.CMD_GP_PhoneGetGunlockConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetGunlockConfig));
        DataStorage.GunlockConfig.Clear();
        for (int i = 0; i < pPhoneGetGunlockConfig.nCount; i++)
        {
            DataStorage.GunlockConfig.Add(pPhoneGetGunlockConfig.LockInfo[i].lLockLevel, pPhoneGetGunlockConfig.LockInfo[i]);
        }
    }

    /// <summary>
    /// Applies a quick unlock. Gold and diamonds are set to the server's after-values, the lock
    /// level is stored, and the bullet value is taken from the gun unlock table when that level is
    /// in it. The statistic is recorded before decoding.
    /// </summary>
    private void SolveQucikUnlockResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetReqUnlock)))
        {
            Debug.Log(TAG + "一键解锁成功数据长度异常，收到的长度：" + wDataSize);
        }
        DataeyeStatistic.Record("大厅-一键解锁-成功");
        CMD_Plaza.CMD_GP_PhoneGetReqUnlock pPhoneGetReqUnlock =
            (CMD_Plaza.CMD_GP_PhoneGetReqUnlock)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetReqUnlock));

        GlobalUnits.s_gUserData.lGameGold = pPhoneGetReqUnlock.lAfterGold;
        GlobalUnits.s_gUserData.lDiamond = pPhoneGetReqUnlock.lAfterDiamond;
        DataStorage.FishParamResult.nLockLevel = pPhoneGetReqUnlock.lLockLevel;

        //解锁后更新子弹倍数
        RENLADOR.ArrangeDictionary<int, GlobalDef.tagLockInfo> gunLockConfigDty = DataStorage.GunlockConfig;
        // If the gun unlock config has not arrived or lacks this level, the bullet value stays as
        // it was.
        if (gunLockConfigDty.ContainsKey(pPhoneGetReqUnlock.lLockLevel))
        {
            DataStorage.FishParamResult.nBulletValue = gunLockConfigDty[pPhoneGetReqUnlock.lLockLevel].lGunValue;
        }



        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPlaza.instance.UpdateGoldAndDiamond();
            GlobalDef.tagPropItemInfo[] gotReward = new GlobalDef.tagPropItemInfo[1];
            gotReward[0].dwPropID = (uint)GlobalDef.enPropId.yu_bi;
            gotReward[0].dwCount = (uint)pPhoneGetReqUnlock.lLockAward;
            // The popup shows the lock award as gold.
            UIPublicPanelGetItem.instance.Set(gotReward);
            UIPublicPanelGetItem.instance.Show();
            // The red packet list is requested again after the unlock.
            MsgHallDeal.instance.SendGetRedPacketList();
        }
    }

    /// <summary>
    /// Stores the consecutive check-in config and adds one reward list per day, parsed from the
    /// text in each item by Util.StrToRewardConfig.
    /// </summary>
    private void SolveQianDaoLXConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig)))
        {
            Debug.Log(TAG + "连续签到配置数据长度异常，收到的长度：" + wDataSize);
        }
        CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig pPhoneGetQianDaoLXConfig =
           (CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig));

        DataStorage.s_QianDaoLXConfig = pPhoneGetQianDaoLXConfig;
        for (int i = 0; i < pPhoneGetQianDaoLXConfig.dwCount; i++)
        {
            string strTemp = DataConvert.ByteToString(pPhoneGetQianDaoLXConfig.QianDaoItem[i].szRewardList);
            DataStorage.s_arrdicLXQianDaoConfig.Add(pPhoneGetQianDaoLXConfig.QianDaoItem[i].dwDay, Util.StrToRewardConfig(strTemp));
        }
    }

    /// <summary>
    /// Stores the cumulative check-in config and adds one reward list per day, in the same way as
    /// the consecutive config.
    /// </summary>
    private void SolveQianDaoLJConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig)))
        {
            Debug.Log(TAG + "累积签到配置数据长度异常，收到的长度：" + wDataSize);
        }
        CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig pPhoneGetQianDaoLJConfig =
           (CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig));

        DataStorage.s_QianDaoLJConfig = pPhoneGetQianDaoLJConfig;
        for (int i = 0; i < pPhoneGetQianDaoLJConfig.dwCount; i++)
        {
            string strTemp = DataConvert.ByteToString(pPhoneGetQianDaoLJConfig.QianDaoItem[i].szRewardList);
            DataStorage.s_arrdicLJQianDaoConfig.Add(DataStorage.s_QianDaoLJConfig.QianDaoItem[i].dwDay, Util.StrToRewardConfig(strTemp));
        }
    }

    /// <summary>
    /// Applies a consecutive check-in result, only while in the plaza. Cumulative sum and flag come
    /// from the packet, the consecutive flag is reset to zero and its sum set to dwDay, and the
    /// rewards parsed from szReward are added to the player's props.
    /// </summary>
    private void SolveQianDaoLXResultResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLX)))
        {
            Debug.Log(TAG + "连续签到数据长度异常，收到的长度：" + wDataSize);
        }
        if (!GameScene.CheckScene(enScene.Scene_Plaza))
        {
            return;
        }
        UIPublicPanelKeepOut.instance.Hide(true);
        CMD_Plaza.CMD_GP_PhoneGetQianDaoLX pPhoneGetQianDaoLX =
           (CMD_Plaza.CMD_GP_PhoneGetQianDaoLX)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLX));

        Debug.Log("连续签到结果1：" + Util.ToJsonStr(pPhoneGetQianDaoLX));
        Debug.Log("连续签到结果2：" + DataConvert.ByteToString(pPhoneGetQianDaoLX.szReward));

        GlobalUnits.s_gUserData.dwDayLJSum = pPhoneGetQianDaoLX.dwDayLJ;
        GlobalUnits.s_gUserData.dwDayLJFlag = pPhoneGetQianDaoLX.dwLJReward;
        GlobalUnits.s_gUserData.dwDayLXFlag = 0;
        GlobalUnits.s_gUserData.dwDayLXSum = pPhoneGetQianDaoLX.dwDay;
        List<GlobalDef.tagPropItemInfo> gotReward = Util.StrToRewardConfig(DataConvert.ByteToString(pPhoneGetQianDaoLX.szReward));
        // The false argument is passed unchanged to DataStorage.UpdateUserPropCount.
        DataStorage.UpdateUserPropCount(gotReward, false);//更新道具数量

        UIPlaza.instance.UpdateGoldAndDiamond();
        UIPanelQiandaoReward.instance.UpdateLXQianDaoState();
        UIPanelQiandaoReward.instance.UpdateLJQianDaoState();
        UIPublicPanelGetItem.instance.Set(gotReward).Show();
        UIPlaza.instance.CheckBtnDotQianDao();
    }

    /// <summary>
    /// Applies a cumulative check-in result: the cumulative flag becomes dwDay and the rewards
    /// parsed from szReward are added to the player's props before the plaza panels refresh.
    /// </summary>
    private void SolveQianDaoLJResultResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ)))
        {
            Debug.Log(TAG + "累积签到数据长度异常，收到的长度：" + wDataSize);
        }
        CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ pPhoneGetQianDaoLJ =
           (CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PhoneGetQianDaoLJ));

        Debug.Log("累积签到结果1：" + Util.ToJsonStr(pPhoneGetQianDaoLJ));
        Debug.Log("累积签到结果2：" + DataConvert.ByteToString(pPhoneGetQianDaoLJ.szReward));

        GlobalUnits.s_gUserData.dwDayLJFlag = pPhoneGetQianDaoLJ.dwDay;
        List<GlobalDef.tagPropItemInfo> gotReward = Util.StrToRewardConfig(DataConvert.ByteToString(pPhoneGetQianDaoLJ.szReward));
        DataStorage.UpdateUserPropCount(gotReward, false);//更新道具数量

        UIPlaza.instance.UpdateGoldAndDiamond();
        UIPanelQiandaoReward.instance.UpdateLJQianDaoState();
        UIPublicPanelGetItem.instance.Set(gotReward).Show();
        UIPlaza.instance.CheckBtnDotQianDao();
    }

    /// <summary>
    /// Stores the VIP2 experience list as received.
    /// </summary>
    private void SolveVip2ExperienceListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_Vip2_Experience_List pResult =
           (CMD_Plaza.CMD_GP_Vip2_Experience_List)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_Vip2_Experience_List), false);

        DataStorage.VipExperience = pResult;
    }

    /// <summary>
    /// Stores the diamond-gold exchange list, but only while in the plaza; elsewhere the packet is
    /// dropped.
    /// </summary>
    private void SolveDiamondGoldExchangeListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_Diamond_Gold_Exchange)))
        {
            Debug.Log(TAG + "鱼币云钻兑换列表数据长度异常，收到的长度：" + wDataSize);
        }

        if (!GameScene.CheckScene(enScene.Scene_Plaza))
        {
            return;
        }

        CMD_Plaza.CMD_GP_Diamond_Gold_Exchange pResult =
           (CMD_Plaza.CMD_GP_Diamond_Gold_Exchange)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_Diamond_Gold_Exchange));
        DataStorage.DiamondGoldExchange = pResult;
    }

    /// <summary>
    /// Stores the exchange operation result, but only while in the plaza.
    /// </summary>
    private void SolveDiamondGoldExchangeCSResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_Diamond_Gold_Exchange_cs)))
        {
            Debug.Log(TAG + "鱼币云钻兑换操作结果数据长度异常，收到的长度：" + wDataSize);
        }

        if (!GameScene.CheckScene(enScene.Scene_Plaza))
        {
            return;
        }

        CMD_Plaza.CMD_GP_Diamond_Gold_Exchange_cs pResult =
           (CMD_Plaza.CMD_GP_Diamond_Gold_Exchange_cs)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_Diamond_Gold_Exchange_cs));
        DataStorage.DiamondGoldExchangeCS = pResult;
    }

    /// <summary>
    /// Stores fish parameters. The local player's replace DataStorage.FishParamResult; anyone
    /// else's are added under their user ID.
    /// </summary>
    private void SolveFishParamResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_Fish_Param_Result)))
        {
            Debug.Log(TAG + "捕鱼玩家参数结果数据长度异常，收到的长度：" + wDataSize);
        }


        CMD_Plaza.CMD_GP_Fish_Param_Result pResult =
            (CMD_Plaza.CMD_GP_Fish_Param_Result)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_Fish_Param_Result));

        if (pResult.dwUserID == GlobalUnits.s_gUserData.dwUserID)
        {
            DataStorage.FishParamResult = pResult;
        }
        else
        {
            DataStorage.OthersFishParamResultDty.Add((int)pResult.dwUserID, pResult);
        }
    }

    /// <summary>
    /// Rebuilds the extra fish parameters: a fixed head with the user ID, then descriptor-tagged
    /// blocks. Only the cannon level block is read; other descriptors are skipped. The packet must
    /// be at least the head size.
    /// </summary>
    private void SolveFishParamAddResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        int nHeadSize = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_Fish_Param_ResultAdd));
        byte[] headBytes = new byte[nHeadSize];
        Array.Copy(pData, 0, headBytes, 0, nHeadSize);
        // Cleared before parsing, so the stored value is only the one built here.
        DataStorage.Clear_FishParamResultAdd();
        GlobalFrame.TagFishParamResultAdd pResultAdd = new GlobalFrame.TagFishParamResultAdd();
        CMD_Plaza.CMD_GP_Fish_Param_ResultAdd pResultTemp = (CMD_Plaza.CMD_GP_Fish_Param_ResultAdd)DataConvert.BytesToStruct(headBytes, typeof(CMD_Plaza.CMD_GP_Fish_Param_ResultAdd));
        pResultAdd.dwUserID = pResultTemp.dwUserID;

        byte[] dataBytes = new byte[wDataSize - nHeadSize];
        Array.Copy(pData, nHeadSize, dataBytes, 0, wDataSize - nHeadSize);
        //解包
        CRecvPacketHelper readPacket = new CRecvPacketHelper(dataBytes, (wDataSize - nHeadSize));
        GlobalField.tagDataDescribe pDataDesc = new GlobalField.tagDataDescribe();

        while (true)
        {
            byte[] dataInfo = readPacket.GetData(ref pDataDesc);

            if (pDataDesc.wDataDescribe == 0)//地址为0，说明最后一个
                break;

            switch (pDataDesc.wDataDescribe)
            {
                case GlobalDef.DTP_GF_FISH_PARAM_CANNONLEVEL://炮台等级
                    CMD_Plaza.CMD_GP_Fish_Param_ResultAdd_CannonLevel pResult =
                        (CMD_Plaza.CMD_GP_Fish_Param_ResultAdd_CannonLevel)DataConvert.BytesToStruct(dataInfo, typeof(CMD_Plaza.CMD_GP_Fish_Param_ResultAdd_CannonLevel));
                    pResultAdd.nCannonLevel = pResult.nCannonLevel;
                    pResultAdd.nVipPlus = pResult.nVipPlus;
                    pResultAdd.nCannonType = pResult.nCannonType;
                    break;
            }
        }
        // Stored once the whole descriptor list has been read.
        DataStorage.FishParamResultAdd = pResultAdd;
    }
    private void SolveRankingListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
    }
    /// <summary>
    /// Adds one VIP month reward config under its VIP month level.
    /// </summary>
    private void SolveVipMonthRewardConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_VipMonthRewardConfig pResult =
            (CMD_Plaza.CMD_GP_VipMonthRewardConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_VipMonthRewardConfig), false);

        DataStorage.VipMonthRewardConfigDty.Add(pResult.wVipMonthLevel, pResult);
    }
    /// <summary>
    /// Replaces the share reward list with the first wCount items and raises the changed flag for
    /// readers.
    /// </summary>
    private void SolveShareRewardConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_ShareRewardConfig pResult =
            (CMD_Plaza.CMD_GP_ShareRewardConfig)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_ShareRewardConfig), false);

        DataStorage.ShareRewardList.Clear();
        DataStorage.ShareRewardChanged = true;
        for (int i = 0; i < pResult.wCount; i++)
        {
            DataStorage.ShareRewardList.Add(pResult.PropItem[i]);
        }
    }
    /// <summary>
    /// Applies a VIP month reward claim. On code zero the rewards granted are taken from the first
    /// stored config entry, not from the packet; otherwise the server description is shown when it
    /// has text.
    /// </summary>
    public void SolveVipMonthRewardResultResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_GetVipMonthRewardResult pResult =
            (CMD_Plaza.CMD_GP_GetVipMonthRewardResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetVipMonthRewardResult), false);

        if (pResult.lCode == 0)
        {
            RENLADOR.ArrangeDictionary<int, CMD_Plaza.CMD_GP_VipMonthRewardConfig> cfgDty = DataStorage.VipMonthRewardConfigDty;
            if (cfgDty.Count > 0)
            {
                // Keys[0] picks the first entry in the dictionary's own order.
                CMD_Plaza.CMD_GP_VipMonthRewardConfig cfgOne = cfgDty[cfgDty.Keys[0]];
                if (cfgOne.wCount > 0)
                {
                    List<GlobalDef.tagPropItemInfo> gotRewardList = new List<GlobalDef.tagPropItemInfo>();
                    for (int i = 0; i < cfgOne.wCount; i++)
                    {
                        gotRewardList.Add(cfgOne.PropItem[i]);
                    }
                    DataStorage.UpdateUserPropCount(gotRewardList, false);
                    UIPlaza.instance.UpdateGoldAndDiamond();
                    if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        UIPublicPanelGetItem.instance.Set(gotRewardList).Show();
                    }
                }
            }
        }
        else if (pResult.wLength > 0)
        {
            UIPublicSmallTip.instance.AddMsg(DataConvert.ByteToString(pResult.szDescribe));
        }
    }

    /// <summary>
    /// Applies a share reward. The share panel is hidden first; on code zero dwShared becomes 2 and
    /// the stored share reward list is granted.
    /// </summary>
    public void SolveShareRewardResultResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelShareReward.instance.Hide(false);
        }
        CMD_Plaza.CMD_GP_GetShareRewardResult pResult =
            (CMD_Plaza.CMD_GP_GetShareRewardResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_GetShareRewardResult), false);
        if (pResult.lCode == 0)
        {
            GlobalUnits.s_gUserData.dwShared = 2;
            //分享完成存储状态，将奖励配置提取
            List<GlobalDef.tagPropItemInfo> gotRewardList = DataStorage.ShareRewardList;
            if (gotRewardList.Count > 0)
            {
                DataStorage.UpdateUserPropCount(gotRewardList, false);
                if (GameScene.CheckScene(enScene.Scene_Plaza))
                {
                    UIPlaza.instance.UpdateGoldAndDiamond();
                    UIPublicPanelGetItem.instance.Set(gotRewardList).Show();
                }
            }
        }
    }

    /// <summary>
    /// Applies a prop gift. When the local player is the sender, their remaining count and torpedo
    /// allowance are updated and the giving panels closed; when the local player is the receiver,
    /// their count is updated. Results with no gifted count are ignored.
    /// </summary>
    private void SolveUserPropLargessResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropLargessGet)))
        {
            Debug.Log(TAG + "道具赠送结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_UserPropLargessGet pResult =
            (CMD_Plaza.CMD_GP_UserPropLargessGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropLargessGet));
        if (pResult.dwLargessPropCount > 0)
        {
            if (pResult.dwUserID == GlobalUnits.s_gUserData.dwUserID)
            {
                //赠给好友
                UIPublicPanelKeepOut.instance.Hide(true);
                UIPanelPropSell.instance.Hide(true);
                DataStorage.UpdateUserPropCount((int)pResult.dwPropID, (int)pResult.dwPropCount, true);
                DataStorage.UpdateCanSendYuLeiCount((int)pResult.dwPropID, (int)pResult.dwLargessPropCount);
                UIPanelPersonPackage.instance.UpdatePropCount((int)pResult.dwPropID, (int)pResult.dwPropCount);
                UIPanelPackagePropGive.instance.Hide(false);
                UIPanelPackageGiveGiftSureTip.instance.Hide();
                UIPublicSmallTip.instance.AddMsg("赠送成功");
            }
            else if (pResult.dwToUserID == GlobalUnits.s_gUserData.dwUserID)
            {
                DataStorage.UpdateUserPropCount((int)pResult.dwPropID, (int)pResult.dwToPropCount, true);
                if (GameScene.CheckScene(enScene.Scene_Plaza))
                {
                    UIPanelPersonPackage.instance.UpdatePropCount((int)pResult.dwPropID, (int)pResult.dwToPropCount);
                }
                UIPublicSmallTip.instance.AddMsg("收到道具");
            }
        }
    }

    /// <summary>
    /// Applies a sale back to the system. Panels are hidden before decoding; when something was
    /// sold, the prop count is updated and gold is set to nScore from the packet.
    /// </summary>
    private void SolveUserPropSalesSysResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropSaleSysGet)))
        {
            Debug.Log(TAG + "道具卖还系统结果数据长度异常，收到的长度：" + wDataSize);
        }
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPanelPropSell.instance.Hide(true);
        CMD_Plaza.CMD_GP_UserPropSaleSysGet pResultPacket =
           (CMD_Plaza.CMD_GP_UserPropSaleSysGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropSaleSysGet));
        if (pResultPacket.dwSalePropCount > 0)
        {
            DataStorage.UpdateUserPropCount((int)pResultPacket.dwPropID, (int)pResultPacket.dwPropCount, true);
            GlobalUnits.s_gUserData.lGameGold = pResultPacket.nScore;
            UIPlaza.instance.UpdateGoldAndDiamond();
            UIPanelPersonPackage.instance.UpdatePropCount((int)pResultPacket.dwPropID, (int)pResultPacket.dwPropCount);
            // XXX in the text is replaced with the sale money.
            string szDescribeString = "卖出成功，获得<color=#FFD218FF><size=30>XXX</size></color>鱼币"
                .Replace("XXX", pResultPacket.nSaleMoney.ToString());
            UIPublicSmallTip.instance.AddMsg(szDescribeString);
        }
    }

    /// <summary>
    /// Decodes a prop use result without keeping it.
    /// </summary>
    private void SolveUserPropUseResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropUseGet)))
        {
            Debug.Log(TAG + "道具使用结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_UserPropUseGet pResultPacket =
            (CMD_Plaza.CMD_GP_UserPropUseGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropUseGet));
    }
    /// <summary>
    /// Decodes a prop cost result without keeping it.
    /// </summary>
    private void SolveUserPropCostResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropCostGet)))
        {
            Debug.Log(TAG + "消费道具结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_UserPropCostGet pResultPacket =
            (CMD_Plaza.CMD_GP_UserPropCostGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropCostGet));
    }

    /// <summary>
    /// Applies a diamond purchase. The packet is a fixed header followed by dwBuyTypeCount records.
    /// Example: header 16 bytes, record 24 bytes, count 2 means exactly 64 bytes. Diamonds and the
    /// success tip are applied before the record length check, so a wrong length still updates
    /// diamonds but changes no props.
    /// </summary>
    private void SolveUserPropBuySysResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPanelPropBuy.instance.Hide(true);
        UIPanelSCPropBuy.instance.Hide(true);
        int i_CMD_GP_UserPropBuySys_size = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropBuySysGet));
        int i_tagPropBuySysGet_size = DataConvert.GetStructSize(typeof(GlobalDef.tagPropBuySysGet));
        if (wDataSize > i_CMD_GP_UserPropBuySys_size)
        {
            byte[] arrTypeInfo = new byte[i_CMD_GP_UserPropBuySys_size];
            Array.Copy(pData, arrTypeInfo, i_CMD_GP_UserPropBuySys_size);
            CMD_Plaza.CMD_GP_UserPropBuySysGet pResult = (CMD_Plaza.CMD_GP_UserPropBuySysGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropBuySysGet), false);
            GlobalUnits.s_gUserData.lDiamond = pResult.nDiamond;
            UIPlaza.instance.UpdateGoldAndDiamond();
            UIPublicSmallTip.instance.AddMsg(" 购买成功！");
            if (wDataSize == i_CMD_GP_UserPropBuySys_size + i_tagPropBuySysGet_size * pResult.dwBuyTypeCount)
            {
                for (int i = 0; i < pResult.dwBuyTypeCount; i++)
                {
                    byte[] arrTypeInfoTwo = new byte[i_tagPropBuySysGet_size];
                    // Record i starts after the header at i times the record size.
                    Array.Copy(pData, i_CMD_GP_UserPropBuySys_size + i * i_tagPropBuySysGet_size, arrTypeInfoTwo, 0, i_tagPropBuySysGet_size);
                    GlobalDef.tagPropBuySysGet pResultTwo = (GlobalDef.tagPropBuySysGet)DataConvert.BytesToStruct(arrTypeInfoTwo, typeof(GlobalDef.tagPropBuySysGet));
                    // Only records with a positive bought count change the player's props.
                    if (pResultTwo.dwBuyCount > 0)
                    {
                        //更改道具数量
                        DataStorage.UpdateUserPropItem(pResultTwo.UserPropItem);
                        UIPanelPersonPackage.instance.UpdatePropCount((int)pResultTwo.UserPropItem.dwPropID, (int)pResultTwo.UserPropItem.dwPropCount);
                    }
                }
            }
            else
            {
                Debug.Log(TAG + "道具购买结果数据长度异常：" + wDataSize);
            }
        }
        else
        {
            Debug.Log(TAG + "道具购买结果数据长度异常：" + wDataSize);
        }
    }

    /// <summary>
    /// Applies a gold purchase with the same layout as the diamond purchase. A packet that is
    /// exactly the header size returns after the panels are hidden, with nothing else changed.
    /// </summary>
    private void SolveUserPropBuySysByGoldResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPanelPropBuy.instance.Hide(true);
        UIPanelSCPropBuy.instance.Hide(true);

        int i_CMD_GP_UserPropBuySys_size = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropBuySysByGoldGet));
        int i_tagPropBuySysGet_size = DataConvert.GetStructSize(typeof(GlobalDef.tagPropBuySysGet));
        if (wDataSize == i_CMD_GP_UserPropBuySys_size)
        {
            return;
        }
        if (wDataSize > i_CMD_GP_UserPropBuySys_size)
        {
            byte[] arrTypeInfo = new byte[i_CMD_GP_UserPropBuySys_size];
            Array.Copy(pData, arrTypeInfo, i_CMD_GP_UserPropBuySys_size);
            CMD_Plaza.CMD_GP_UserPropBuySysByGoldGet pResult = (CMD_Plaza.CMD_GP_UserPropBuySysByGoldGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropBuySysByGoldGet), false);
            // Gold is set to the server's value before the records are checked.
            GlobalUnits.s_gUserData.lGameGold = pResult.nGold;
            UIPlaza.instance.UpdateGoldAndDiamond();
            UIPublicSmallTip.instance.AddMsg(" 购买成功！");
            if (wDataSize == i_CMD_GP_UserPropBuySys_size + i_tagPropBuySysGet_size * pResult.dwBuyTypeCount)
            {
                for (int i = 0; i < pResult.dwBuyTypeCount; i++)
                {
                    byte[] arrTypeInfoTwo = new byte[i_tagPropBuySysGet_size];
                    Array.Copy(pData, i_CMD_GP_UserPropBuySys_size + i * i_tagPropBuySysGet_size, arrTypeInfoTwo, 0, i_tagPropBuySysGet_size);
                    GlobalDef.tagPropBuySysGet pResultTwo = (GlobalDef.tagPropBuySysGet)DataConvert.BytesToStruct(arrTypeInfoTwo, typeof(GlobalDef.tagPropBuySysGet));
                    if (pResultTwo.dwBuyCount > 0)
                    {
                        //更改道具数量
                        DataStorage.UpdateUserPropItem(pResultTwo.UserPropItem);
                        UIPanelPersonPackage.instance.UpdatePropCount((int)pResultTwo.UserPropItem.dwPropID, (int)pResultTwo.UserPropItem.dwPropCount);
                    }
                }
            }
            else
            {
                Debug.Log(TAG + "道具购买结果数据长度异常：" + wDataSize);
            }
        }
        else
        {
            Debug.Log(TAG + "道具购买结果数据长度异常：" + wDataSize);
        }
    }

    /// <summary>
    /// Applies granted props. The layout is a header followed by dwAddTypeCount records, and only
    /// records with a positive added count update the props and the package panel.
    /// </summary>
    private void SolveUserPropAddResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        Debug.Log(TAG + "奖励道具结果数据收到的长度：" + wDataSize);
        int i_CMD_GP_UserPropAddGet_size = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserPropAddGet));
        int i_tagUserPropAddGet_size = DataConvert.GetStructSize(typeof(GlobalDef.tagUserPropAddGet));
        if (wDataSize > i_CMD_GP_UserPropAddGet_size)
        {
            byte[] arrTypeInfo = new byte[i_CMD_GP_UserPropAddGet_size];
            Array.Copy(pData, arrTypeInfo, i_CMD_GP_UserPropAddGet_size);
            CMD_Plaza.CMD_GP_UserPropAddGet pResult = (CMD_Plaza.CMD_GP_UserPropAddGet)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserPropAddGet), true);
            if (wDataSize == i_CMD_GP_UserPropAddGet_size + i_tagUserPropAddGet_size * pResult.dwAddTypeCount)
            {
                List<GlobalDef.tagUserPropAddGet> propAddList = new List<GlobalDef.tagUserPropAddGet>();
                for (int i = 0; i < pResult.dwAddTypeCount; i++)
                {
                    byte[] arrTypeInfoTwo = new byte[i_tagUserPropAddGet_size];
                    Array.Copy(pData, i_CMD_GP_UserPropAddGet_size + i * i_tagUserPropAddGet_size, arrTypeInfoTwo, 0, i_tagUserPropAddGet_size);
                    GlobalDef.tagUserPropAddGet pResultTwo = (GlobalDef.tagUserPropAddGet)DataConvert.BytesToStruct(arrTypeInfoTwo, typeof(GlobalDef.tagUserPropAddGet));
                    if (pResultTwo.dwAddCount > 0)
                    {
                        propAddList.Add(pResultTwo);
                        //更改道具数量
                        DataStorage.UpdateUserPropItem(pResultTwo.UserPropItem);
                        UIPanelPersonPackage.instance.UpdatePropCount((int)pResultTwo.UserPropItem.dwPropID, (int)pResultTwo.UserPropItem.dwPropCount);
                    }
                }
            }
            else
            {
                Debug.Log(TAG + "奖励道具结果数据长度异常：" + wDataSize);
            }
        }
        else
        {
            Debug.Log(TAG + "道具购买结果数据长度异常：" + wDataSize);
        }
    }

    /// <summary>
    /// Shows a prop error from the server while in the plaza; the keep-out panel is hidden in every
    /// scene.
    /// </summary>
    private void SolveUserPropErrorResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        CMD_Plaza.CMD_GP_PropError pResult = (CMD_Plaza.CMD_GP_PropError)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_PropError), false);
        string szDescribeString = DataConvert.ByteToString(pResult.szErrorDescribe);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPublicSmallTip.instance.AddMsg(szDescribeString);
        }
    }

    /// <summary>
    /// Replaces the friend list, keyed by game ID. The list is cleared first and filled only when
    /// the array holds at least dwFriendCount entries, so a short array leaves it empty; the update
    /// flag is raised either way.
    /// </summary>
    private void SolveFriendListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_FriendList pResult =
            (CMD_Plaza.CMD_GP_FriendList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendList), false);
        DataStorage.FriendListDty.Clear();
        if (pResult.FriendInfo != null && pResult.FriendInfo.Length >= pResult.dwFriendCount)
        {
            for (int i = 0; i < pResult.dwFriendCount; i++)
            {
                DataStorage.FriendListDty.Add(pResult.FriendInfo[i].dwGameID, pResult.FriendInfo[i]);
            }
        }
        DataStorage.FriendListNeedUpdate = true;
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelFriend.instance.UpdateFriendList();
        }
    }

    /// <summary>
    /// Handles a friend add reply. A nonzero applicant user ID means someone asked to add the local
    /// player, so the application is stored and flagged; a zero dwAddUserID is treated as
    /// confirmation that the local player's request was sent.
    /// </summary>
    private void SolveFriendAddResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_PS_FriendAddResult)))
        {
            Debug.Log(TAG + "添加好友数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_PS_FriendAddResult pResult =
            (CMD_Plaza.CMD_PS_FriendAddResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_PS_FriendAddResult), true);

        if (pResult.lCode == 0 && pResult.ProvingInfo.dwUserID != 0)
        {
            DataStorage.FriendApplyDty.Add(pResult.ProvingInfo.dwUserID, pResult.ProvingInfo);
            DataStorage.FriendApplyTip = true;
            if (GameScene.CheckScene(enScene.Scene_Plaza))
            {
                UIPanelFriend.instance.AddFriendApply(pResult.ProvingInfo);
                UIPanelFriend.instance.ShowFriendApplyHaveNew(true);
            }
        }
        else if (pResult.lCode == 0 && pResult.ProvingInfo.dwAddUserID == 0)
        {
            UIPublicSmallTip.instance.AddMsg("添加好友发送成功！");
        }
    }

    /// <summary>
    /// Removes a friend by ID from storage when present, and from the panel when in the plaza.
    /// </summary>
    private void SolveFriendDeleteResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_FriendDelete)))
        {
            Debug.Log(TAG + "删除好友数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_FriendDelete pResult =
            (CMD_Plaza.CMD_GP_FriendDelete)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendDelete), true);
        if (DataStorage.FriendListDty.ContainsKey(pResult.dwFriendID))
        {
            DataStorage.FriendListDty.Remove(pResult.dwFriendID);
        }

        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelFriend.instance.RemoveFriend(pResult.dwFriendID);
        }
    }

    /// <summary>
    /// Decodes a like result without keeping it.
    /// </summary>
    private void SolveFriendLikesResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_FriendLikes)))
        {
            Debug.Log(TAG + "好友点赞数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_FriendLikes pResult =
            (CMD_Plaza.CMD_GP_FriendLikes)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendLikes), true);
    }

    /// <summary>
    /// Decodes a friend message result without keeping it.
    /// </summary>
    private void SolveFriendMsgResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_FriendMSG)))
        {
            Debug.Log(TAG + "好友消息数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_FriendMSG pResult =
            (CMD_Plaza.CMD_GP_FriendMSG)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendMSG), true);
    }

    /// <summary>
    /// Shows a search result in whichever panel is open: the add-friend confirm when the add panel
    /// is shown, otherwise the gift target confirm when the gift panel is shown, otherwise nothing.
    /// </summary>
    private void SolveFriendSearchResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_FriendSearchResult)))
        {
            Debug.Log(TAG + "搜索好友数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_FriendSearchResult pResult =
            (CMD_Plaza.CMD_GP_FriendSearchResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendSearchResult), true);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            string sz_nickname = DataConvert.ByteToString(pResult.FriendInfo.szNickname);
            if (UIPanelAddFriend.instance.GetShowState())
            {
                UIPanelAddFriendConform.instance.Set(pResult.FriendInfo.dwGameID, sz_nickname, null).Show();
            }
            else if (UIPanelPackagePropGive.instance.GetShowState())
            {
                UIPanelPackageGiveGiftSureTip.instance.SetSureContent(sz_nickname, pResult.FriendInfo.dwUserID).Show();
            }
        }
    }

    /// <summary>
    /// Hands a random friend list straight to the add-friend panel.
    /// </summary>
    private void SolveFriendRandResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_RandFriendList pResult =
            (CMD_Plaza.CMD_GP_RandFriendList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_RandFriendList), false);

        UIPanelAddFriend.instance.SetRandFriend(pResult);
    }

    /// <summary>
    /// Replaces pending friend applications, keyed by user ID. The list is filled only when the
    /// array holds at least dwCount entries, and the new-application hint follows whether dwCount
    /// is nonzero.
    /// </summary>
    private void SolveFriendProvingListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_FriendProvingList pResult =
            (CMD_Plaza.CMD_GP_FriendProvingList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_FriendProvingList), false);
        DataStorage.FriendApplyDty.Clear();
        if (pResult.ProvingInfo != null && pResult.dwCount <= pResult.ProvingInfo.Length)
        {
            for (int i = 0; i < pResult.dwCount; i++)
            {
                DataStorage.FriendApplyDty.Add(pResult.ProvingInfo[i].dwUserID, pResult.ProvingInfo[i]);
            }
        }
        DataStorage.FriendApplyListNeedUpdate = true;//点击按钮后会自动更新列表，此处只提示
        DataStorage.FriendApplyTip = pResult.dwCount != 0;
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelFriend.instance.UpdateFriendApply();
            UIPanelFriend.instance.ShowFriendApplyHaveNew(pResult.dwCount != 0);
        }
    }

    /// <summary>
    /// Handles a friend application decision. Type 2 adds the friend and removes the application
    /// from storage; in the plaza the application row is removed for every type.
    /// </summary>
    private void SolveFriendProvingResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_PS_FriendProvingResult)))
        {
            Debug.Log(TAG + "验证结果消息数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_PS_FriendProvingResult pResult =
            (CMD_Plaza.CMD_PS_FriendProvingResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_PS_FriendProvingResult), true);
        if (pResult.wType == 2)
        {
            //删除申请（在游戏中操作添加好友也会收到此消息，所以此处减少好友申请列表）
            DataStorage.FriendListDty.Add(pResult.FriendInfo.dwGameID, pResult.FriendInfo);
            DataStorage.FriendApplyDty.Remove(pResult.FriendInfo.dwUserID);
        }
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelFriend.instance.RemoveFriendApply(pResult.FriendInfo.dwUserID);
            if (pResult.wType == 2)
            {
                UIPanelFriend.instance.AddFriend(pResult.FriendInfo);
            }
        }
    }

    /// <summary>
    /// Replaces the add-friend hint texts. szContent is split into chunks of 33 bytes; each chunk
    /// is kept raw and as a string, in matching positions of the two lists.
    /// </summary>
    private void SolveProvingContentResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_ProvingContentList pResult =
            (CMD_Plaza.CMD_GP_ProvingContentList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_ProvingContentList), true);
        DataStorage.AddFriendTipList.Clear();
        DataStorage.AddFriendTipOriList.Clear();//清除原始数据
        List<byte[]> OriTipList = DataConvert.OneToArrayList(pResult.szContent, 33);
        for (int i = 0; i < OriTipList.Count; i++)
        {
            DataStorage.AddFriendTipOriList.Add(OriTipList[i]);
            DataStorage.AddFriendTipList.Add(DataConvert.ByteToString(OriTipList[i]));
        }
    }

    /// <summary>
    /// Handles ignored applications. The packet must be a whole number of records; each record's
    /// user is removed from stored applications, and from the panel unless that user is the local
    /// player.
    /// </summary>
    private void SolveFriendProvingIgnoreResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        int tag_size = DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_Friend_Proving_Ignore));
        if (wDataSize % tag_size == 0)
        {
            List<byte[]> OriList = DataConvert.OneToArrayList(pData, tag_size);
            for (int i = 0; i < OriList.Count; i++)
            {
                CMD_Plaza.CMD_GP_Friend_Proving_Ignore pResult =
                (CMD_Plaza.CMD_GP_Friend_Proving_Ignore)DataConvert.BytesToStruct(OriList[i], typeof(CMD_Plaza.CMD_GP_Friend_Proving_Ignore), true);
                //删除自己先收到的
                if (DataStorage.FriendApplyDty.ContainsKey(pResult.dwUserID))
                {
                    DataStorage.FriendApplyDty.Remove(pResult.dwUserID);
                }

                //删除自己发出的
                if (pResult.dwUserID != GlobalUnits.s_gUserData.dwUserID)
                {
                    if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        UIPanelFriend.instance.RemoveFriendApply(pResult.dwUserID);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Shows a friend error. Only the first lLength bytes are turned into text, and only when the
    /// buffer holds that many; empty text is not shown.
    /// </summary>
    private void SolveErrorMsgResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_ErrorMSG pResult =
            (CMD_Plaza.CMD_GP_ErrorMSG)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_ErrorMSG), false);
        if (pResult.szDescribe != null && pResult.szDescribe.Length >= pResult.lLength)
        {
            byte[] arrError = new byte[pResult.lLength];
            Array.Copy(pResult.szDescribe, 0, arrError, 0, pResult.lLength);
            string sz_Error = DataConvert.ByteToString(arrError);
            if (sz_Error.Length > 0)
            {
                UIPublicSmallTip.instance.AddMsg(sz_Error);
            }
        }
    }

    /// <summary>
    /// Public entry that runs the mail list parser on bytes from elsewhere, with an empty command
    /// and a size of zero, which the parser does not look at.
    /// </summary>
    public void SolveMailListResult1(byte[] pData)
    {
        SolveMailListResult(new GlobalDef.CMD_Command(), pData, 0);
    }
    /// <summary>
    /// Replaces the mail list with the first dwMailCount entries and raises the refresh flag, then
    /// refreshes and checks the mail panel in the plaza.
    /// </summary>
    private void SolveMailListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_UserMailList pResult =
            (CMD_Plaza.CMD_GP_UserMailList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserMailList), false);

        DataStorage.MailListDty.Clear();

        for (int i = 0; i < pResult.dwMailCount; i++)
        {
            DataStorage.AddToMailList(pResult.MailInfo[i]);
        }

        DataStorage.MailNeedRefreshFlag = true;
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelMail.instance.RefreshMailList();
            UIPanelMail.instance.CheckMail();
        }
    }

    /// <summary>
    /// Applies a mail send result. The receiving friend is searched by user ID; when none matches,
    /// nothing is changed. A common mail whose first item is gold counts a gift; a torpedo mail
    /// takes each sent item out of the player's props.
    /// </summary>
    private void SolveMailSendResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_SendUserMailSendResult pResult =
            (CMD_Plaza.CMD_GP_SendUserMailSendResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_SendUserMailSendResult), false);

        int dx = -1;
        RENLADOR.ArrangeDictionary<uint, GlobalDef.tagFriendInfo> friendListDty = DataStorage.FriendListDty;
        for (int i = 0; i < friendListDty.Count; i++)
        {
            if (friendListDty[friendListDty.Keys[i]].dwUserID == pResult.dwRecvUserID)
            {
                dx = i;
                break;
            }
        }
        if (dx >= 0)
        {
            if (pResult.wType == (ushort)CMD_Plaza.enMailType.mt_common)
            {//普通邮件
                GlobalDef.tagFriendInfo friendOld = friendListDty[friendListDty.Keys[dx]];
                // A common mail counts as a gold gift only when its first item is gold.
                if (pResult.wItemCount >= 1 && pResult.PropItem[0].dwPropID == (uint)GlobalDef.enPropId.yu_bi)
                {
                    friendOld.dwSendCount++;
                    // The updated send count is written back under the friend's game ID.
                    DataStorage.FriendListDty.UpdateValue(friendOld.dwGameID, friendOld);//替换赠送次数
                    if (GameScene.CheckScene(enScene.Scene_Plaza))
                    {
                        UIPanelFriend.instance.UpdataFriendSendCount(pResult.dwRecvUserID, friendOld.dwSendCount);
                        int giftCoinCount = (int)pResult.PropItem[0].dwCount;
                        if (giftCoinCount > 0)
                        {
                            UIPublicSmallTip.instance.AddMsg("免费成功给好友赠送了XXX鱼币！".Replace("XXX", giftCoinCount.ToString()));
                        }
                    }
                }
            }
            else if (pResult.wType == (ushort)CMD_Plaza.enMailType.mt_torpedo)
            {//赠送鱼雷邮件
                for (int i = 0; i < pResult.wItemCount; i++)
                {
                    GlobalDef.tagPropItemInfo propItem = pResult.PropItem[i];
                    // The sent count is subtracted from the player's props and passed to the
                    // torpedo allowance.
                    DataStorage.UpdateUserPropCount((int)propItem.dwPropID, -(int)propItem.dwCount, false);
                    DataStorage.UpdateCanSendYuLeiCount((int)propItem.dwPropID, (int)propItem.dwCount);
                }
                if (GameScene.CheckScene(enScene.Scene_Plaza))
                {
                    UIPanelFriendSendGift.instance.Hide();
                    UIPublicSmallTip.instance.AddMsg("鱼雷赠送成功！");
                }
            }
        }

    }

    /// <summary>
    /// Marks a mail read locally. The stored flags get bit 0x01, the result is serialised and fed
    /// to SolveMailReadResult, so a local read goes through the same path as a server reply. An
    /// unknown mail ID only shows a tip.
    /// </summary>
    public void SolveMailReadResult1(uint uMailID)
    {
        if (DataStorage.MailListDty.ContainsKey(uMailID))
        {
            CMD_Plaza.CMD_GP_UserMailReadResult pResult;
            pResult = new CMD_Plaza.CMD_GP_UserMailReadResult();
            pResult.dwID = uMailID;
            ushort flag = DataStorage.MailListDty[uMailID].wReadGetFlag;
            flag |= 0x01;
            pResult.wReadGetFlag = flag;

            byte[] bytes = DataConvert.StructToBytes(pResult);
            SolveMailReadResult(new GlobalDef.CMD_Command(), bytes, (ushort)bytes.Length);
        }
        else
        {
            UIPublicSmallTip.instance.AddMsg("邮件不存在");
        }
    }
    /// <summary>
    /// Stores the new read and get flags for a mail and updates the plaza panel; a size mismatch is
    /// only logged.
    /// </summary>
    private void SolveMailReadResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserMailReadResult)))
        {
            Debug.Log(TAG + "邮件读取结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_UserMailReadResult pResult =
            (CMD_Plaza.CMD_GP_UserMailReadResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserMailReadResult));

        DataStorage.UpdateMailReadGetState(pResult.dwID, pResult.wReadGetFlag);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelMail.instance.SetReadGetState(pResult.dwID, pResult.wReadGetFlag);
        }
    }

    /// <summary>
    /// Marks a mail's attachment taken locally by setting bit 0x02 and feeding the result to
    /// SolveMailReadResult, which only updates the flags; the items themselves are granted only by
    /// SolveMailGetPropResult.
    /// </summary>
    public void SolveMailGetPropResult1(uint uMailID)
    {
        if (DataStorage.MailListDty.ContainsKey(uMailID))
        {
            CMD_Plaza.CMD_GP_UserMailReadResult pResult;
            pResult = new CMD_Plaza.CMD_GP_UserMailReadResult();
            pResult.dwID = uMailID;
            GlobalDef.tagMailInfo mailInfoTemp = DataStorage.MailListDty[uMailID];
            if (mailInfoTemp.wItemCount > 0)
            {//有道具
                ushort flag = mailInfoTemp.wReadGetFlag;
                flag |= 0x02;
                pResult.wReadGetFlag = flag;

                byte[] bytes = DataConvert.StructToBytes(pResult);
                SolveMailReadResult(new GlobalDef.CMD_Command(), bytes, (ushort)bytes.Length);
            }
            else
            {
                UIPublicSmallTip.instance.AddMsg("无附件可领取");
            }
        }
        else
        {
            UIPublicSmallTip.instance.AddMsg("邮件不存在");
        }
    }
    /// <summary>
    /// Applies an attachment claim. The flags are stored first, then the items are read from the
    /// stored mail, not from the packet, and added to the player's props.
    /// </summary>
    private void SolveMailGetPropResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_UserMailReadResult)))
        {
            Debug.Log(TAG + "邮件领取结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_UserMailReadResult pResult =
            (CMD_Plaza.CMD_GP_UserMailReadResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserMailReadResult));
        DataStorage.UpdateMailReadGetState(pResult.dwID, pResult.wReadGetFlag);

        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelMail.instance.SetReadGetState(pResult.dwID, pResult.wReadGetFlag);
        }
        //重新获取道具
        List<GlobalDef.tagPropItemInfo> gotPropList = new List<GlobalDef.tagPropItemInfo>();
        // A mail missing from the list yields no items, so nothing is granted.
        if (DataStorage.MailListDty.ContainsKey(pResult.dwID))
        {
            GlobalDef.tagMailInfo mailInfo = DataStorage.MailListDty[pResult.dwID];
            for (int i = 0; i < mailInfo.wItemCount; i++)
            {
                gotPropList.Add(mailInfo.PropItem[i]);
            }
        }
        if (gotPropList.Count > 0)
        {//有道具
            DataStorage.UpdateUserPropCount(gotPropList, false);
            if (GameScene.CheckScene(enScene.Scene_Plaza))
            {
                UIPlaza.instance.UpdateGoldAndDiamond();
                UIPublicPanelGetItem.instance.Set(gotPropList).Show();
            }
        }
    }

    /// <summary>
    /// Deletes one mail locally by building a one-entry delete result and feeding it to
    /// SolveMailDeleteResult. An unknown mail ID only shows a tip.
    /// </summary>
    public void SolveMailDeleteResult1(uint uMailID, ushort uMailType)
    {
        if (DataStorage.MailListDty.ContainsKey(uMailID))
        {
            CMD_Plaza.CMD_GP_UserMailDeleteResult pResult;
            pResult = new CMD_Plaza.CMD_GP_UserMailDeleteResult();
            pResult.wItemCount = 1;
            CMD_Plaza.CMD_GP_UserMailRead[] strMailRead = new CMD_Plaza.CMD_GP_UserMailRead[1];
            strMailRead[0].dwID = uMailID;
            strMailRead[0].wType = uMailType;
            pResult.UserMailRead = strMailRead;

            byte[] bytes = DataConvert.StructToBytes(pResult);
            SolveMailDeleteResult(new GlobalDef.CMD_Command(), bytes, (ushort)bytes.Length);
        }
        else
        {
            UIPublicSmallTip.instance.AddMsg("邮件不存在");
        }
    }

    /// <summary>
    /// Deletes every stored mail locally by building a delete result listing each mail's ID and
    /// type. An empty list only shows a tip.
    /// </summary>
    public void SolveMailDeleteAllResult1()
    {
        if (DataStorage.MailListDty.Count == 0)
        {
            UIPublicSmallTip.instance.AddMsg("无邮件可删除");
            return;
        }

        CMD_Plaza.CMD_GP_UserMailDeleteResult pResult;
        pResult = new CMD_Plaza.CMD_GP_UserMailDeleteResult();
        // The count is cast to ushort for the struct field.
        pResult.wItemCount = (ushort)DataStorage.MailListDty.Count;
        CMD_Plaza.CMD_GP_UserMailRead[] strMailRead = new CMD_Plaza.CMD_GP_UserMailRead[DataStorage.MailListDty.Count];
        for (int i = 0; i < DataStorage.MailListDty.Count; i++)
        {
            strMailRead[i].dwID = DataStorage.MailListDty.Keys[i];
            strMailRead[i].wType = DataStorage.MailListDty.Values[i].wType;
        }
        pResult.UserMailRead = strMailRead;

        byte[] bytes = DataConvert.StructToBytes(pResult);
        SolveMailDeleteResult(new GlobalDef.CMD_Command(), bytes, (ushort)bytes.Length);
    }
    private void SolveMailDeleteAllResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        UnityEngine.Debug.Log("删除所有邮件");
    }

    /// <summary>
    /// Removes the listed mails from storage and, in the plaza, from the panel one by one.
    /// </summary>
    private void SolveMailDeleteResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_UserMailDeleteResult pResult =
            (CMD_Plaza.CMD_GP_UserMailDeleteResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_UserMailDeleteResult), false);
        DataStorage.DeleteMail(pResult);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            for (int i = 0; i < pResult.wItemCount; i++)
            {
                UIPanelMail.instance.DelAMail(pResult.UserMailRead[i].dwID);
            }
        }
    }

    /// <summary>
    /// Public entry that runs the receive parser on a single mail record from elsewhere, with the
    /// byte count as the size.
    /// </summary>
    public void SolveMailReceiveResult1(byte[] pData)
    {
        SolveMailReceiveResult(new GlobalDef.CMD_Command(), pData, (ushort)(pData.Length));
    }
    /// <summary>
    /// Adds one received mail to storage and to the plaza panel; a size mismatch is only logged.
    /// </summary>
    private void SolveMailReceiveResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if ((wDataSize != DataConvert.GetStructSize(typeof(GlobalDef.tagMailInfo))))
        {
            Debug.Log(TAG + "接收邮件数据长度异常，收到的长度：" + wDataSize);
        }

        GlobalDef.tagMailInfo mailInfo =
            (GlobalDef.tagMailInfo)DataConvert.BytesToStruct(pData, typeof(GlobalDef.tagMailInfo), true);
        DataStorage.AddToMailList(mailInfo);
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelMail.instance.AddAMail(mailInfo.dwID);
        }
    }

    /// <summary>
    /// Shows a mail error text when it is not empty.
    /// </summary>
    private void SolveMailErrorMsgResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_ErrorMSG pResult =
            (CMD_Plaza.CMD_GP_ErrorMSG)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_ErrorMSG), false);
        string sz_Error = DataConvert.ByteToString(pResult.szDescribe);
        if (sz_Error.Length > 0)
        {
            UIPublicSmallTip.instance.AddMsg(sz_Error);
        }
    }
    /// <summary>
    /// Replaces the red packet list with the first wCount entries, keyed by ID, then refreshes the
    /// free red packet display in the plaza.
    /// </summary>
    private void SolveRedPacketListResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_RedPacketsList pResult =
            (CMD_Plaza.CMD_GP_RedPacketsList)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_RedPacketsList), false);

        DataStorage.RedPacketsDty.Clear();
        for (int i = 0; i < pResult.wCount; i++)
        {
            DataStorage.RedPacketsDty.Add(pResult.RedPacketsInfo[i].dwID, pResult.RedPacketsInfo[i]);
        }
        if (GameScene.CheckScene(enScene.Scene_Plaza))
        {
            UIPanelPersonInfo.instance.SetFreeRedPackets();
        }
    }

    /// <summary>
    /// Marks a held red packet as status 1 with its unlock start and duration. Unknown IDs are
    /// ignored.
    /// </summary>
    private void SolveRedPacketUnlockResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_RedPacketsUnLockResult)))
        {
            Debug.Log(TAG + "红包解锁结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_RedPacketsUnLockResult pResult =
            (CMD_Plaza.CMD_GP_RedPacketsUnLockResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_RedPacketsUnLockResult), false);
        if (DataStorage.RedPacketsDty.ContainsKey(pResult.dwID))
        {
            GlobalDef.tagRedPacketsInfo redPacketOneTemp = DataStorage.RedPacketsDty[pResult.dwID];
            redPacketOneTemp.wStatus = 1;
            redPacketOneTemp.dwStartUnLockTime = pResult.dwStartUnLockTime;
            redPacketOneTemp.dwUnLockTime = pResult.dwUnLockTime;

            DataStorage.RedPacketsDty.UpdateValue(redPacketOneTemp.dwID, redPacketOneTemp);
        }
    }
    /// <summary>
    /// Applies a diamond-paid unlock. The cost is subtracted from the global diamonds even when the
    /// packet ID is not held; a held packet becomes status 2 and, in the room, the game's diamond
    /// count is lowered as well.
    /// </summary>
    private void SolveRedPacketDiamondUnlockResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_Plaza.CMD_GP_RedPacketsDiamondUnLockResult)))
        {
            Debug.Log(TAG + "红包云钻解锁结果数据长度异常，收到的长度：" + wDataSize);
        }

        CMD_Plaza.CMD_GP_RedPacketsDiamondUnLockResult pResult =
            (CMD_Plaza.CMD_GP_RedPacketsDiamondUnLockResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_RedPacketsDiamondUnLockResult), false);
        GlobalUnits.s_gUserData.lDiamond -= pResult.dwDiamond;
        if (DataStorage.RedPacketsDty.ContainsKey(pResult.dwID))
        {
            GlobalDef.tagRedPacketsInfo redPacketOneTemp = DataStorage.RedPacketsDty[pResult.dwID];
            redPacketOneTemp.wStatus = 2;
            redPacketOneTemp.dwStartUnLockTime = pResult.dwStartUnLockTime;
            redPacketOneTemp.dwUnLockTime = pResult.dwUnLockTime;

            DataStorage.RedPacketsDty.UpdateValue(redPacketOneTemp.dwID, redPacketOneTemp);
            if (GameScene.CheckScene(enScene.Scene_Room))
            {
                //红包解锁成功后，钻石数减少
                GameLogic.instance.UpdateDiamondCount(GameLogic.s_iSelfChairID, -(int)pResult.dwDiamond, false);
            }
        }
    }
    /// <summary>
    /// Removes an opened red packet and grants its items. Rewards are added to the player's props
    /// and shown in the plaza, or applied through GameLogic and shown in the room.
    /// </summary>
    public void SolveRedPacketOpenResultResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        CMD_Plaza.CMD_GP_RedPacketsOpenResult pResult =
            (CMD_Plaza.CMD_GP_RedPacketsOpenResult)DataConvert.BytesToStruct(pData, typeof(CMD_Plaza.CMD_GP_RedPacketsOpenResult), false);
        if (DataStorage.RedPacketsDty.ContainsKey(pResult.dwID))
        {
            DataStorage.RedPacketsDty.Remove(pResult.dwID);
        }
        if (pResult.wCount > 0)
        {//有道具

            List<GlobalDef.tagPropItemInfo> gotReward = new List<GlobalDef.tagPropItemInfo>();
            for (int i = 0; i < pResult.wCount; i++)
            {
                gotReward.Add(pResult.PropItem[i]);
            }
            DataStorage.UpdateUserPropCount(gotReward, false);
            if (GameScene.CheckScene(enScene.Scene_Plaza))
            {
                UIPlaza.instance.UpdateGoldAndDiamond();
                UIPublicPanelGetItem.instance.Set(gotReward).Show();

            }
            else if (GameScene.CheckScene(enScene.Scene_Room))
            {
                //变化鱼币数量
                GameLogic.instance.UpdateSelfGoldAndDiamondAndPropCount(gotReward);

                UIPublicPanelGetItem.instance.Set(gotReward).Show();
            }
        }
    }
    /// <summary>
    /// Adds or replaces a red packet by ID. In the plaza, one from an ad refreshes the free red
    /// packet display; in the room, one from a game task drops on screen at the local player's
    /// seat.
    /// </summary>
    public void SolveGetRedPacketResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        GlobalDef.tagRedPacketsInfo pResult =
            (GlobalDef.tagRedPacketsInfo)DataConvert.BytesToStruct(pData, typeof(GlobalDef.tagRedPacketsInfo), true);
        if (DataStorage.RedPacketsDty.ContainsKey(pResult.dwID))
        {
            DataStorage.RedPacketsDty.UpdateValue(pResult.dwID, pResult);
        }
        else
        {
            DataStorage.RedPacketsDty.Add(pResult.dwID, pResult);
        }

        if (GameScene.CheckScene(enScene.Scene_Plaza) && pResult.wType == (ushort)CMD_Plaza.RPGetWayType.RPGetWayType_Ad)
        {//大厅，红包来自广告
            UIPanelPersonInfo.instance.SetFreeRedPackets();
        }
        else if (GameScene.CheckScene(enScene.Scene_Room) && pResult.wType == (ushort)CMD_Plaza.RPGetWayType.RPGetWayType_Game)
        {//游戏，红包来自完成任务
            UIDropsCtr.instance.DropRedPackets(GameLogic.s_iSelfChairID, pResult.wRedLevel, 1, Util.GetSceenMiddlePos());
        }
    }
    /// <summary>
    /// Replaces the show-level config with exactly three entries keyed by their type; a size
    /// mismatch is only logged.
    /// </summary>
    private void SolveRedPacketShowLevelConfigResult(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize)
    {
        if (wDataSize != DataConvert.GetStructSize(typeof(GlobalDef.tagRedPacketsShowLevelConfig)))
        {
            Debug.Log(TAG + "红包解锁配置数据长度异常，收到的长度：" + wDataSize);
        }

        GlobalDef.tagRedPacketsShowLevelConfig pResult =
            (GlobalDef.tagRedPacketsShowLevelConfig)DataConvert.BytesToStruct(pData, typeof(GlobalDef.tagRedPacketsShowLevelConfig), false);
        DataStorage.ShowLevelConfigDty.Clear();
        for (int i = 0; i < 3; i++)
        {
            DataStorage.ShowLevelConfigDty.Add(pResult.LevelConfig[i].wType, pResult.LevelConfig[i]);
        }
    }

    /// <summary>
    /// On quit, the cache is freed before the user login socket is closed.
    /// </summary>
    private void OnApplicationQuit()
    {
        DataGameCache.FreeCache();
        GlobalUnits.Instance().CloseUserLoginSocket();
    }

    /// <summary>
    /// Measures time spent in the background with realtimeSinceStartup. On resume, if a pause was
    /// seen, the gap is passed to GameLogic when in the room. Example: paused at 100.0, resumed at
    /// 130.5, so 30.5 seconds are reported.
    /// </summary>
    private void OnApplicationPause(bool value)
    {
        if (value)
        {
            m_fPauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            m_fResumeTime = Time.realtimeSinceStartup;

            if (m_fPauseTime > 0)
            {
                m_fLostTime = m_fResumeTime - m_fPauseTime;
                if (GameScene.CheckScene(enScene.Scene_Room))
                {
                    GameLogic.instance.TimeLostCallBack(m_fLostTime);
                }
            }
        }
    }

    #endregion
}
