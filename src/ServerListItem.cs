//游戏种类项
public class ListKind
{
    public bool m_bInstall;                     //安装标志
    public GlobalDef.TagGameKind m_GameKind;    //种类信息

    public GlobalDef.TagGameKind GetItemInfo()
    {
        return m_GameKind;
    }
}

//游戏类型项
public class ListType
{
    public GlobalDef.TagGameType m_GameType;    //类型信息

    public GlobalDef.TagGameType GetItemInfo()
    {
        return m_GameType;
    }
}

//游戏房间项
public class ListServer
{
    public bool m_bSignUp;                          //报名标志
    /// <summary>
    /// This back-reference has no initializer, so it stays null until something sets it, and
    /// GetListKind then returns null.
    /// </summary>
    public ListKind m_pListKind;                    //所属种类
    public GlobalDef.TagGameServer m_GameServer;    //房间信息

    public GlobalDef.TagGameServer GetItemInfo()
    {
        return m_GameServer;
    }

    /// <summary>
    /// Returns the shared ListKind object itself, so a change made through it is seen by every room
    /// that refers to it.
    /// </summary>
    public ListKind GetListKind()
    {
        return m_pListKind;
    }
}
