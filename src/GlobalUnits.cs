/// <summary>
/// Keeps client-wide state in statics: the cached user record, the hall and room sockets, and a
/// server list manager reached through a lazily created shared instance. Closing the hall socket
/// also wipes the user record and the list, while closing the room socket leaves both in place.
/// </summary>
public class GlobalUnits
{
    private static GlobalUnits instance;

    //用户数据
    static public GlobalFrame.TagGlobalUserData s_gUserData = new GlobalFrame.TagGlobalUserData();

    private uint m_dwPlazaVersion = 1835041u;

    private ServerListManager m_SeverListManager = new ServerListManager();


    //服务器连接
    static public TCPSocket userLogin = null;//PS外网大厅

    static public TCPSocket roomLogin = null;//其他外网房间

    public GlobalUnits()
    {
        
    }

    public uint ChannelID { get; set; }
    public uint SiteID { get; set; }
    public uint SubSiteID { get; set; }


    static public GlobalUnits Instance()
    {
        if (instance == null)
        {
            instance = new GlobalUnits();
        }

        return instance;
    }

    ///获取游戏列表
    public ServerListManager GetSeverListManager()
    {
        return m_SeverListManager;
    }

    //清理数据
    public void Clear()
    {
        s_gUserData = new GlobalFrame.TagGlobalUserData();

        m_SeverListManager.ClearData();
        // The manager is replaced after ClearData, so a reference obtained earlier from
        // GetSeverListManager still points at the old, cleared manager.
        m_SeverListManager = new ServerListManager();
    }


    //关闭登陆socket
    public void CloseUserLoginSocket()
    {
        if (userLogin != null)
        {
            userLogin.CloseSocket(0, 0);
            userLogin = null;
        }
        this.Clear();
    }
    //关闭登陆socket
    public void CloseRoomLoginSocket()
    {
        if (roomLogin != null)
        {
            roomLogin.CloseSocket(0, 0);
            roomLogin = null;
        }
    }

}
