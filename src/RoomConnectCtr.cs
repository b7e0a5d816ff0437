/*
 * Opens a room server connection, stores that server so Reconnect can repeat it, and picks one
 * address from its list by SDKConstant.s_iSimProvider.
 */
using UnityEngine;
using System.Net.Sockets;

public class RoomConnectCtr : MonoBehaviour
{
    public const string TAG = "RoomConnectCtr-> ";
    public static RoomConnectCtr instance;

    public GlobalDef.TagGameServer m_RoomServer;
    void Awake()
    {
        instance = this;
    }
    //断线重连
    public void Reconnect()
    {
        // A wServerID of 0 means no server is stored yet, so nothing happens.
        if (m_RoomServer.wServerID != 0)
        {
            Connect(m_RoomServer);
        }
    }
    public void Connect(GlobalDef.TagGameServer RoomServer)
    {
        m_RoomServer = RoomServer;

        //--创建socket
        TCPSocket socket = new TCPSocket();
        socket.m_bLoginType = TCPSocket.LoginType.Login_Null;
        ITCPSocketSink iTCPSocketSink = new RoomView(ref socket);
        socket.SetTCPSocketSink(ref iTCPSocketSink);
        RoomView.m_RoomInstance = (RoomView) (iTCPSocketSink);

        socket.Connect (GetIP(RoomServer.dwServerAddr), RoomServer.wServerPort);
    }

    uint GetIP(uint[] aIp)
    {
        int nIndex = 0;
        switch (SDKConstant.s_iSimProvider)
        {
            case 1:
                nIndex = 1;
                break;
            case 2:
                nIndex = 2;
                break;
            case 3: //针对没有SIM卡的情况
                nIndex =0;
                break;
        }

        // Provider 1 or 2 selects that index and any other value index 0; a list too short for the
        // index yields 0, e.g. provider 2 with two addresses.
        if (aIp.Length > nIndex)
        {
            return aIp[nIndex];
        }
        return 0;
    }
}
