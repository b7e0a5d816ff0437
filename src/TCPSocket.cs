using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// TCP client of the hall, help and room servers. Connect returns at once: a background thread
/// connects, reports Suc or Fail to the sink, then reads and hands every whole packet to the sink;
/// a drop is reported as Interrupt, then as a shut.
/// Packet (BuildPacket/ReadPacket, also used by the stand-in servers), little-endian:
///   [0] SOCKET_VER, [1] check code, [2..3] packet size = SOCKET_HEAD + body (at most SOCKET_BUFFER),
///   [4..5] wMainCmdID, [6..7] wSubCmdID, [8..] body (at most GlobalDef.SOCKET_PACKET bytes).
///   Byte i of [4..] (i from 0) is sent as g_SendByteMap[(byte)(b + 3 * i)] and read back as
///   (byte)(g_RecvByteMap[c] - 3 * i); the check code is ~(byte sum of the unmapped [4..]).
/// </summary>
public class TCPSocket
{
    const string TAG = "TCPSocket-> ";
    const int CONNECT_TIMEOUT = 10000;

    public enum LoginType
    {
        Login_Null = 0,         //不发送登录
        Login_Andriod = 1,      //账号密码登录
        Login_Quick = 3,        //快速登录
    }

    // Passed to the sink's OnEventTCPSocketLink; the default makes GameFrame send the account logon.
    public LoginType m_bLoginType = LoginType.Login_Andriod;

    ITCPSocketSink m_Sink;
    readonly object m_Lock = new object();
    readonly object m_SendLock = new object();
    Socket m_Socket;
    NetworkStream m_Stream;
    int m_nGeneration;          // raised by every close, so a stale thread reports nothing
    string m_sHost;
    int m_nPort;

    public void SetTCPSocketSink(ref ITCPSocketSink sink)
    {
        m_Sink = sink;
    }

    public void Connect(string sHost, int nPort)
    {
        CloseSocket(0, 0);
        int nGeneration;
        lock (m_Lock)
        {
            m_sHost = sHost;
            m_nPort = nPort;
            nGeneration = m_nGeneration;
        }
        Thread thread = new Thread(() => Run(nGeneration, sHost, nPort));
        thread.IsBackground = true;
        thread.Name = TAG + sHost + ":" + nPort;
        thread.Start();
    }

    //dwServerAddr as the server list holds it: first octet in the low byte
    public void Connect(uint dwServerAddr, int nPort)
    {
        Connect(new IPAddress(dwServerAddr).ToString(), nPort);
    }

    //重新连接上一次的地址
    public void Connect()
    {
        Connect(m_sHost, m_nPort);
    }

    public bool IsConnected()
    {
        lock (m_Lock)
            return m_Socket != null && m_Socket.Connected;
    }

    public bool SendData(ushort wMainCmdID, ushort wSubCmdID)
    {
        return SendData(wMainCmdID, wSubCmdID, null, 0);
    }

    public bool SendData(ushort wMainCmdID, ushort wSubCmdID, byte[] pData, ushort wDataSize)
    {
        NetworkStream stream;
        lock (m_Lock)
            stream = m_Stream;
        if (stream == null)
        {
            Debug.Log(TAG + "SendData >>> : 未连接, " + wMainCmdID + "," + wSubCmdID);
            return false;
        }
        try
        {
            byte[] packet = BuildPacket(wMainCmdID, wSubCmdID, pData, wDataSize);
            lock (m_SendLock)
                stream.Write(packet, 0, packet.Length);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(TAG + "SendData >>> : " + e.Message);
            return false;
        }
    }

    //关闭连接; the sink hears of it only when nNotify != 0
    public void CloseSocket(int nShutCode, int nNotify)
    {
        Socket socket;
        lock (m_Lock)
        {
            m_nGeneration++;
            socket = m_Socket;
            m_Socket = null;
            m_Stream = null;
        }
        // Shutdown wakes the reading thread, which then closes the socket: closing it under a
        // blocked read would reset the link instead of ending it.
        if (socket != null)
        {
            try { socket.Shutdown(SocketShutdown.Both); }
            catch (Exception) { socket.Close(); }
        }
        if (nNotify != 0)
            Report(() => m_Sink.OnEventTCPSocketShut((SocketModule.EnShutCode)nShutCode));
    }

    void Run(int nGeneration, string sHost, int nPort)
    {
        Socket socket = null;
        try
        {
            IPAddress address;
            if (!IPAddress.TryParse(sHost, out address))
                address = Dns.GetHostAddresses(sHost)[0];
            socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            if (!socket.ConnectAsync(address, nPort).Wait(CONNECT_TIMEOUT))
                throw new TimeoutException("连接超时");
        }
        catch (Exception e)
        {
            if (socket != null)
                socket.Close();
            Debug.Log(TAG + "连接失败 " + sHost + ":" + nPort + " : " + e.GetBaseException().Message);
            if (IsGeneration(nGeneration))
                Report(() => m_Sink.OnEventTCPSocketLink(SocketModule.EnLinkCode.Fail, (int)m_bLoginType));
            return;
        }
        NetworkStream stream = new NetworkStream(socket, true);
        lock (m_Lock)
        {
            if (nGeneration != m_nGeneration)
            {
                stream.Close();
                return;
            }
            m_Socket = socket;
            m_Stream = stream;
        }
        Debug.Log(TAG + "连接成功 " + sHost + ":" + nPort);
        Report(() => m_Sink.OnEventTCPSocketLink(SocketModule.EnLinkCode.Suc, (int)m_bLoginType));

        SocketModule.EnShutCode enShutCode = SocketModule.EnShutCode.Shut_Remote;
        try
        {
            GlobalDef.CMD_Command Command;
            byte[] pData;
            while (ReadPacket(stream, out Command, out pData))
            {
                if (!IsGeneration(nGeneration))
                    return;
                Report(() => m_Sink.OnEventTCPSocketRead(Command, pData, (ushort)pData.Length));
            }
        }
        catch (Exception e)
        {
            enShutCode = SocketModule.EnShutCode.Shut_Error;
            if (IsGeneration(nGeneration))
                Debug.Log(TAG + "读取错误 : " + e.Message);
        }
        finally
        {
            stream.Close();
        }
        lock (m_Lock)
        {
            if (nGeneration != m_nGeneration)
                return;
            m_nGeneration++;
            m_Socket = null;
            m_Stream = null;
        }
        Debug.Log(TAG + "连接中断 " + sHost + ":" + nPort);
        Report(() => m_Sink.OnEventTCPSocketLink(SocketModule.EnLinkCode.Interrupt, (int)m_bLoginType));
        Report(() => m_Sink.OnEventTCPSocketShut(enShutCode));
    }

    bool IsGeneration(int nGeneration)
    {
        lock (m_Lock)
            return nGeneration == m_nGeneration;
    }

    //a sink's exception is logged and does not end the reading thread
    void Report(Func<bool> call)
    {
        if (m_Sink == null)
            return;
        try
        {
            call();
        }
        catch (Exception e)
        {
            Debug.Log(TAG + "sink : " + e);
        }
    }

    /// <summary>One whole packet: header, then the mapped command and body.</summary>
    public static byte[] BuildPacket(ushort wMainCmdID, ushort wSubCmdID, byte[] pData, ushort wDataSize)
    {
        int nSize = GlobalFrame.SOCKET_HEAD + wDataSize;
        if (wDataSize > GlobalDef.SOCKET_PACKET || nSize > GlobalFrame.SOCKET_BUFFER)
            throw new ArgumentException("数据包太大: " + wDataSize);
        byte[] packet = new byte[nSize];
        packet[0] = (byte)GlobalFrame.SOCKET_VER;
        packet[2] = (byte)nSize;
        packet[3] = (byte)(nSize >> 8);
        packet[4] = (byte)wMainCmdID;
        packet[5] = (byte)(wMainCmdID >> 8);
        packet[6] = (byte)wSubCmdID;
        packet[7] = (byte)(wSubCmdID >> 8);
        if (wDataSize > 0)
            Array.Copy(pData, 0, packet, GlobalFrame.SOCKET_HEAD, wDataSize);
        byte cbSum = 0;
        for (int i = 4; i < nSize; i++)
        {
            cbSum += packet[i];
            packet[i] = (byte)GlobalDef.g_SendByteMap[(byte)(packet[i] + 3 * (i - 4))];
        }
        packet[1] = (byte)~cbSum;
        return packet;
    }

    /// <summary>
    /// Reads one whole packet. False at the end of the stream before a packet starts; throws
    /// on a cut, oversized, wrong-version or wrong-check packet.
    /// </summary>
    public static bool ReadPacket(Stream stream, out GlobalDef.CMD_Command Command, out byte[] pData)
    {
        Command = new GlobalDef.CMD_Command();
        pData = null;
        byte[] head = new byte[GlobalFrame.SOCKET_HEAD];
        int nRead = ReadFull(stream, head, 0, head.Length);
        if (nRead == 0)
            return false;
        int nSize = head[2] | head[3] << 8;
        if (nRead < head.Length || head[0] != (byte)GlobalFrame.SOCKET_VER || nSize < GlobalFrame.SOCKET_HEAD || nSize > GlobalFrame.SOCKET_BUFFER)
            throw new InvalidDataException("包头错误");
        byte[] packet = new byte[nSize];
        Array.Copy(head, packet, head.Length);
        if (ReadFull(stream, packet, head.Length, nSize - head.Length) < nSize - head.Length)
            throw new EndOfStreamException("数据包不完整");
        byte cbSum = packet[1];
        for (int i = 4; i < nSize; i++)
        {
            packet[i] = (byte)((byte)GlobalDef.g_RecvByteMap[packet[i]] - 3 * (i - 4));
            cbSum += packet[i];
        }
        if (cbSum != 0xFF)
            throw new InvalidDataException("校验错误");
        Command.wMainCmdID = (ushort)(packet[4] | packet[5] << 8);
        Command.wSubCmdID = (ushort)(packet[6] | packet[7] << 8);
        pData = new byte[nSize - GlobalFrame.SOCKET_HEAD];
        Array.Copy(packet, GlobalFrame.SOCKET_HEAD, pData, 0, pData.Length);
        return true;
    }

    static int ReadFull(Stream stream, byte[] buffer, int nOffset, int nCount)
    {
        int nDone = 0;
        while (nDone < nCount)
        {
            int n = stream.Read(buffer, nOffset + nDone, nCount - nDone);
            if (n <= 0)
                break;
            nDone += n;
        }
        return nDone;
    }
}
