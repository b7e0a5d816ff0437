using System;
using System.Collections.Generic;

/// <summary>
/// Queues between the socket threads and the frame loop: the sinks push packets and link events
/// from TCPSocket's reading thread, DataGameDeal.Update reads them. Packets of all servers share
/// one FIFO with a count per server; a push past a server's cap is dropped and calls its
/// overflow callback (on the pushing thread). Every member is thread-safe.
/// </summary>
public class DataGameCache
{
    //socket event code of a shut-down (the link event code is RENLADOR.WebSocketSocket.SOCKET_EVENT_CODE_ONOPEN)
    public const int DEF_SOCKET_SHUT = 1;

    public enum EnDataType
    {
        Socket_LInK = 0,    //连接事件 (event code, not a queue)
        Hall,
        Room,
        HelpServer,
    }

    public enum EnSocketType
    {
        Hall,
        Room,
        HelpServer,
    }

    public class DataGame
    {
        public EnDataType uType;
        public GlobalDef.CMD_Command cmd;
        public byte[] bData;
        public ushort uSize;
        public DateTime dtInTime;
    }

    public class SocketEventData
    {
        public const int RESULT_CODE_CONNECT_SUCC = (int)SocketModule.EnLinkCode.Suc;
        public const int RESULT_CODE_CONNECT_FAILED = (int)SocketModule.EnLinkCode.Fail;
        public const int RESULT_CODE_CONNET_INTERRUPT = (int)SocketModule.EnLinkCode.Interrupt;

        public EnSocketType enType;
        public int nEventCode;
        public int nResultCode;
        public DateTime dtInTime;
    }

    static readonly object s_Lock = new object();
    static readonly Queue<DataGame> s_qData = new Queue<DataGame>();
    static readonly Queue<SocketEventData> s_qSocket = new Queue<SocketEventData>();
    static readonly int[] s_nCount = new int[4];
    static int s_nMaxHall = 1000;
    static int s_nMaxRoom = 500;
    static Action s_HallOutOfSize;
    static Action s_RoomOutOfSize;

    public static void Init(Action hallOutOfSize, Action roomOutOfSize, int nMaxHall, int nMaxRoom)
    {
        lock (s_Lock)
        {
            s_HallOutOfSize = hallOutOfSize;
            s_RoomOutOfSize = roomOutOfSize;
            s_nMaxHall = nMaxHall;
            s_nMaxRoom = nMaxRoom;
        }
    }

    public static void PushData(EnDataType uType, GlobalDef.CMD_Command cmd, byte[] bData, ushort uSize)
    {
        Action outOfSize = null;
        lock (s_Lock)
        {
            // The help server shares the hall cap and has no callback.
            int nMax = uType == EnDataType.Room ? s_nMaxRoom : s_nMaxHall;
            if (s_nCount[(int)uType] >= nMax)
            {
                outOfSize = uType == EnDataType.Hall ? s_HallOutOfSize : uType == EnDataType.Room ? s_RoomOutOfSize : null;
            }
            else
            {
                s_nCount[(int)uType]++;
                s_qData.Enqueue(new DataGame { uType = uType, cmd = cmd, bData = bData, uSize = uSize, dtInTime = DateTime.Now });
                return;
            }
        }
        if (outOfSize != null)
            outOfSize();
    }

    public static void PushSocketEventData(EnSocketType enType, int nEventCode, int nResultCode)
    {
        lock (s_Lock)
        {
            s_qSocket.Enqueue(new SocketEventData { enType = enType, nEventCode = nEventCode, nResultCode = nResultCode, dtInTime = DateTime.Now });
        }
    }

    public static bool CanRead()
    {
        lock (s_Lock) return s_qData.Count > 0;
    }

    public static bool CanReadSocket()
    {
        lock (s_Lock) return s_qSocket.Count > 0;
    }

    public static void ReadData(ref DataGame data)
    {
        lock (s_Lock)
        {
            if (s_qData.Count == 0) return;
            data = s_qData.Dequeue();
            s_nCount[(int)data.uType]--;
        }
    }

    public static void ReadSocketData(ref SocketEventData data)
    {
        lock (s_Lock)
        {
            if (s_qSocket.Count > 0) data = s_qSocket.Dequeue();
        }
    }

    //清空数据包 (link events stay)
    public static void ClearData()
    {
        lock (s_Lock)
        {
            s_qData.Clear();
            Array.Clear(s_nCount, 0, s_nCount.Length);
        }
    }

    public static void FreeCache()
    {
        lock (s_Lock)
        {
            s_qData.Clear();
            s_qSocket.Clear();
            Array.Clear(s_nCount, 0, s_nCount.Length);
            s_HallOutOfSize = null;
            s_RoomOutOfSize = null;
        }
    }
}
