// Stand-in for the game's servers: the hall, help and room servers (binary packets over TCP, framed
// by TCPSocket) and the web server, all on 127.0.0.1. Each request gets the reply the game's handler
// expects, built with the game's own structs; unknown requests are logged and ignored.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public partial class StandInServers : IDisposable
{
    public const int c_nWebPort = 9080;  //the web endpoint of the console and the start's servers: fixed, so a program beside them finds it

    public StandInTcpServer Hall, Help, Room;
    public StandInWebServer Web;

    public int HallPort { get { return Hall.Port; } }
    public int HelpPort { get { return Help.Port; } }
    public int RoomPort { get { return Room.Port; } }
    public int WebPort { get { return Web.Port; } }

    // Port 0 takes a free port; the game itself connects to the hall and help servers on the fixed ones.
    public static StandInServers Start(int hallPort = Constant.c_uPort, int helpPort = Constant.c_uHelpServerPort, int roomPort = 0, int webPort = 0)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);  //GBK text of the packets
        StandInServers servers = new StandInServers();
        try
        {
            servers.Hall = new StandInTcpServer("hall", hallPort, servers.OnHallRead);
            servers.Help = new StandInTcpServer("help", helpPort, servers.OnHelpRead);
            servers.Room = new StandInTcpServer("room", roomPort, servers.OnRoomRead);
            servers.Room.OnClose = servers.OnRoomClose;
            servers.Web = new StandInWebServer(webPort, servers.OnWebRequest);
        }
        catch
        {
            servers.Dispose();
            throw;
        }
        return servers;
    }

    public void Dispose()
    {
        if (Hall != null) Hall.Dispose();
        if (Help != null) Help.Dispose();
        if (Room != null) Room.Dispose();
        if (Web != null) Web.Dispose();
    }

    public static void Log(string sText)
    {
        Console.WriteLine("[StandIn] " + sText);
    }

    static void LogUnknown(string sServer, GlobalDef.CMD_Command Command, byte[] pData)
    {
        Log(sServer + ": unknown request main " + Command.wMainCmdID + " sub " + Command.wSubCmdID + " (" + pData.Length + " bytes), ignored");
    }

    //text as the game reads it: GBK, zero-padded to nLength (0: as long as the text plus its end 0)
    static byte[] Gbk(string sText, int nLength = 0)
    {
        byte[] data = DataConvert.StringToByte(sText ?? string.Empty);
        return DataConvert.GetFixLengByteGroup(data, nLength > 0 ? nLength : data.Length + 1);
    }

    //the record kept under key, a new one the first time
    static T RecordOf<K, T>(Dictionary<K, T> records, K key) where T : new()
    {
        lock (records)
        {
            T record;
            if (!records.TryGetValue(key, out record))
                records[key] = record = new T();
            return record;
        }
    }

    //a request struct; a short body reads as zeros past its end
    static T ReadStruct<T>(byte[] pData)
    {
        byte[] data = new byte[DataConvert.GetStructSize(typeof(T))];
        Array.Copy(pData, data, Math.Min(pData.Length, data.Length));
        return (T)DataConvert.BytesToStruct(data, typeof(T));
    }

    //the tagged sub-packets after a fixed struct of nOffset bytes
    static Dictionary<ushort, byte[]> ReadTags(byte[] pData, int nOffset)
    {
        Dictionary<ushort, byte[]> tags = new Dictionary<ushort, byte[]>();
        if (pData.Length <= nOffset)
            return tags;
        byte[] tail = DataConvert.CutOutByteArray(pData, nOffset, pData.Length - nOffset);
        CRecvPacketHelper reader = new CRecvPacketHelper(tail, tail.Length);
        GlobalField.tagDataDescribe describe = new GlobalField.tagDataDescribe();
        for (byte[] data = reader.GetData(ref describe); describe.wDataDescribe != GlobalField.DTP_NULL; data = reader.GetData(ref describe))
            tags[describe.wDataDescribe] = data;
        return tags;
    }
}

/// <summary>One TCP server of the game's packet protocol: a thread per connection, replies sent from it.</summary>
public class StandInTcpServer : IDisposable
{
    public readonly string Name;
    public readonly int Port;
    public Action<StandInSession> OnClose;
    readonly TcpListener m_Listener;
    readonly Action<StandInSession, GlobalDef.CMD_Command, byte[]> m_OnRead;
    readonly List<StandInSession> m_Sessions = new List<StandInSession>();

    public StandInTcpServer(string sName, int nPort, Action<StandInSession, GlobalDef.CMD_Command, byte[]> onRead)
    {
        Name = sName;
        m_OnRead = onRead;
        m_Listener = new TcpListener(IPAddress.Loopback, nPort);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        new Thread(AcceptLoop) { IsBackground = true, Name = "StandIn " + sName }.Start();
        StandInServers.Log(sName + " server on 127.0.0.1:" + Port);
    }

    public int Connections
    {
        get { lock (m_Sessions) return m_Sessions.Count; }
    }

    //closes every open connection (the client sees the server drop it)
    public void DropAll()
    {
        lock (m_Sessions)
            foreach (StandInSession session in m_Sessions.ToArray())
                session.Close();
    }

    //the open connection a user logged on with last (the hall's link of a user seated in a room)
    public StandInSession SessionOf(uint dwUserID)
    {
        lock (m_Sessions)
            return m_Sessions.FindLast(s => s.UserID == dwUserID && !s.Closed);
    }

    //a packet pushed by the server to every open connection (system messages, floods)
    public void SendAll(ushort wMainCmdID, ushort wSubCmdID, byte[] pData = null)
    {
        StandInSession[] sessions;
        lock (m_Sessions)
            sessions = m_Sessions.ToArray();
        foreach (StandInSession session in sessions)
        {
            try { session.Send(wMainCmdID, wSubCmdID, pData); }
            catch (Exception e) { StandInServers.Log(Name + ": push failed: " + e.Message); }
        }
    }

    public void Dispose()
    {
        m_Listener.Stop();
        DropAll();
    }

    void AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try { client = m_Listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            StandInSession session = new StandInSession(Name, client);
            lock (m_Sessions)
                m_Sessions.Add(session);
            new Thread(() => Serve(session)) { IsBackground = true, Name = "StandIn " + Name + " client" }.Start();
        }
    }

    void Serve(StandInSession session)
    {
        StandInServers.Log(Name + ": connected " + session.Client.Client.RemoteEndPoint);
        try
        {
            GlobalDef.CMD_Command Command;
            byte[] pData;
            while (TCPSocket.ReadPacket(session.Stream, out Command, out pData))
            {
                try { m_OnRead(session, Command, pData); }
                catch (Exception e) { StandInServers.Log(Name + ": request " + Command.wMainCmdID + "/" + Command.wSubCmdID + " failed: " + e); }
            }
        }
        catch (Exception e)
        {
            if (!session.Closed)
                StandInServers.Log(Name + ": read error: " + e.Message);
        }
        session.Close();
        session.Client.Close();
        lock (m_Sessions)
            m_Sessions.Remove(session);
        if (OnClose != null)
            OnClose(session);
        StandInServers.Log(Name + ": closed");
    }
}

/// <summary>One client connection of a StandInTcpServer and what the server knows of its user.</summary>
public class StandInSession
{
    public readonly string Server;
    public readonly TcpClient Client;
    public readonly NetworkStream Stream;
    public uint UserID;
    public ushort TableID = CMD_Game.INVALID_TABLE, ChairID = CMD_Game.INVALID_CHAIR;
    public volatile bool Closed;

    public StandInSession(string sServer, TcpClient client)
    {
        Server = sServer;
        Client = client;
        Client.NoDelay = true;
        Stream = client.GetStream();
    }

    public void Send(ushort wMainCmdID, ushort wSubCmdID, byte[] pData = null)
    {
        if (pData == null)
            pData = new byte[0];
        byte[] packet = TCPSocket.BuildPacket(wMainCmdID, wSubCmdID, pData, (ushort)pData.Length);
        StandInServers.Log(Server + ": reply main " + wMainCmdID + " sub " + wSubCmdID + " (" + pData.Length + " bytes)");
        lock (this)
            Stream.Write(packet, 0, packet.Length);
    }

    public void SendStruct(ushort wMainCmdID, ushort wSubCmdID, object data)
    {
        Send(wMainCmdID, wSubCmdID, DataConvert.StructToBytes(data));
    }

    //ends the link; the reading thread then closes the socket (closing it under a read would reset it)
    public void Close()
    {
        Closed = true;
        try { Client.Client.Shutdown(SocketShutdown.Both); }
        catch (Exception) { }
    }
}
