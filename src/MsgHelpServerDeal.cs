/*
 * Keeps one TCP connection to a helper server and uses it to check for a newer client version.
 * ConnectHelpServer opens the socket with a HelpServerFrame sink. When SolveSocketEventHelpServer
 * receives a successful connect event, it sends the version request, and OnSocketMainHelpServer
 * passes update replies on to OnSocketHelpServer. A differing version leads to a news request,
 * whose reply is saved to the local cache, and m_uTempVersion carries the server version from the
 * first reply to the second.
 */
using UnityEngine;
using System;

public class MsgHelpServerDeal : MonoBehaviour
{
    private const string TAG = "MsgHelpServerDeal-> ";
    
    /// <summary>
    /// Kept as the first instance; a second Awake returns without replacing it.
    /// </summary>
    public static MsgHelpServerDeal instance;
    TCPSocket m_socketHelpServer;
    /// <summary>
    /// Server version held between the version reply and the news reply, then saved together with
    /// the news text.
    /// </summary>
    uint m_uTempVersion;

    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void CloseSocket()
    {
        if (m_socketHelpServer != null)
        {
            m_socketHelpServer.CloseSocket(0, 0);
            // Clearing the field turns both Send methods into no-ops until ConnectHelpServer runs
            // again.
            m_socketHelpServer = null;
        }
    }

    void OnDestroy()
    {
        CloseSocket();
    }

    public void ConnectHelpServer()
    {
        if (m_socketHelpServer != null)
        {
            // Any earlier socket is closed first, so at most one helper connection stays open.
            CloseSocket();
        }
        m_socketHelpServer = new TCPSocket();
        m_socketHelpServer.m_bLoginType = TCPSocket.LoginType.Login_Quick;
        ITCPSocketSink iTCPSocketSink = new HelpServerFrame (ref m_socketHelpServer);
        m_socketHelpServer.SetTCPSocketSink(ref iTCPSocketSink);
        m_socketHelpServer.Connect(Constant.s_sIP, Constant.c_uHelpServerPort);
    }

    //用于获取最新版本号
    public void SendGetVersion()
    {
        if (m_socketHelpServer != null)
        {
            var sCMTypeInfo = new CMD_Help.CMD_CS_GetVersion();
            sCMTypeInfo.wKindID = Define.KIND_ID;
            sCMTypeInfo.wType = Constant.s_uHelfServerType;
            byte[] data = DataConvert.StructToBytes(sCMTypeInfo);
            Debug.Log("MsgHelpServerDeal-> 发送获取版本号数据包wType;" + Constant.s_uHelfServerType);
            m_socketHelpServer.SendData(CMD_Help.MDM_CS_UPDATE, CMD_Help.SUB_CS_GET_UPDATE, data, (ushort)data.Length);
        }
    }

    //获取最新版本的内容
    public void SendGetNews(int nOldVersion)
    {
        if (m_socketHelpServer != null)
        {
            var sCMTypeInfo = new CMD_Help.CMD_CS_GetNews();
            sCMTypeInfo.wKindID = Define.KIND_ID;
            sCMTypeInfo.wType = Constant.s_uHelfServerType;
            sCMTypeInfo.dwOldVersion = (uint)nOldVersion;
            byte[] data = DataConvert.StructToBytes(sCMTypeInfo);
            m_socketHelpServer.SendData(CMD_Help.MDM_CS_UPDATE, CMD_Help.SUB_CS_GET_NEWS, data, (ushort)data.Length);
        }
    }

    //socket连接事件
    public void SolveSocketEventHelpServer(DataGameCache.SocketEventData socketEventData)
    {
        switch (socketEventData.nEventCode)
        {
            case 0:
                // Only result 0 sends the version request; results 1 and 2 are just logged.
                if (socketEventData.nResultCode == 0)
                {
                    Debug.Log("辅助服务器连接成功");
                    SendGetVersion();//请求最新版本
                }
                else if (socketEventData.nResultCode == 1)
                    Debug.Log("辅助服务器连接失败");
                else if (socketEventData.nResultCode == 2)
                    Debug.Log("房间socket连接中断");
                break;
        }
    }
    //处理辅助服务器主消息
    public void OnSocketMainHelpServer(GlobalDef.CMD_Command Command, byte[] pData, ushort wDataSize, float msgDelayTime)
    {
        switch(Command.wMainCmdID)
        {
            case CMD_Help.MDM_CS_UPDATE:
                Debug.Log("MsgHelpServerDeal-> 辅助服务器消息：登录消息:wSubCmdID:" + Command.wSubCmdID);
                OnSocketHelpServer (Command, pData, wDataSize);
                break;
        }
    }

    //辅助服务器登录
    bool OnSocketHelpServer(GlobalDef.CMD_Command Command , byte[] pData , ushort wDataSize)
    {
        // Any exception while parsing is logged and swallowed, and every path returns true.
        try
        {
            switch (Command.wSubCmdID)
            {
                case CMD_Help.SUB_CS_GET_UPDATE:		//获取版本号
                    {
                        CMD_Help.CMD_SC_VersionResult UpdateResult = (CMD_Help.CMD_SC_VersionResult)DataConvert.BytesToStruct(pData, typeof(CMD_Help.CMD_SC_VersionResult), true);
                        ClientVersionData cvData = LocalCacheCtr.instance.ReadClientVersion();
                        // With no cached version the local value is 0, so any non-zero server
                        // version triggers a news request; with local 5 and server 6, 6 is stored
                        // and news since 5 is requested.
                        int nLocalVersion = 0;
                        if (cvData != null)
                            nLocalVersion = cvData.LocalVersion;
                        if (nLocalVersion != UpdateResult.dwVersion)//发现新版本
                        {
                            m_uTempVersion = UpdateResult.dwVersion;
                            SendGetNews(nLocalVersion);
                        }
                        return true;
                    }
                case CMD_Help.SUB_CS_GET_NEWS:		//获取更新内容
                    {
                        CMD_Help.CMD_SC_News UpdateResult = (CMD_Help.CMD_SC_News)DataConvert.BytesToStruct(pData, typeof(CMD_Help.CMD_SC_News), false);
                        string sCont = DataConvert.ByteToString(UpdateResult.szNews, true);
                        LocalCacheCtr.instance.SaveClientVersion((int)m_uTempVersion, sCont);

                        // The notice opens only in the start scene; elsewhere the news is just
                        // cached.
                        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
                            UILoginPanelUpdateNotice.instance.Show();

                        return true;
                    }
            }
        }
        catch(Exception e)
        {
            Debug.Log("MsgHelpServerDeal-> OnSocketHelpServer >>> : " + e.Message);
        }
        return true;
    }
}
