/*
 * Holds the lobby's game catalog as three lookups: types by wTypeID, kinds by wKindID and servers
 * by wServerID. The server collection is kept ordered by wSortID through InsertServerItem. The
 * getters return the live collections, so changes made by callers affect the manager directly. A
 * duplicate type or kind id keeps the first entry, while a duplicate server id replaces the stored
 * server and re-sorts it. UpdateGameServerOnLine changes counts in place, and ClearData empties
 * all three collections.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 房间列表
/// </summary>
public class ServerListManager
{
    //类型列表
    protected Dictionary<ushort, ListType> m_PtrArrayType = new Dictionary<ushort, ListType>();
    //名称列表
    protected Dictionary<ushort, ListKind> m_PtrArrayKind = new Dictionary<ushort, ListKind>();
    //房间列表
    protected RENLADOR.ArrangeDictionary<ushort, ListServer> m_PtrArrayServer = new RENLADOR.ArrangeDictionary<ushort, ListServer>();
    /// <summary>
    /// 构造函数
    /// </summary>
    public ServerListManager() { }
    public Dictionary<ushort, ListType> GetGameType()
    {
        return m_PtrArrayType;
    }
    public Dictionary<ushort, ListKind> GetGameKind()
    {
        return m_PtrArrayKind;
    }
    public RENLADOR.ArrangeDictionary<ushort, ListServer> GetGameServer()
    {
        return m_PtrArrayServer;
    }
    /// <summary>
    /// 枚举子项
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public ListType EnumTypeItem(int nIndex)
    {
        return null;
    }
    public ListKind EnumKindItem(int nIndex)
    {
        return null;
    }
    public ListServer EnumServerItem(int nIndex)
    {
        return null;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="GameType"></param>
    public void InsertTypeItem(GlobalDef.TagGameType GameType)
    {
        ListType pListType = new ListType();
        pListType.m_GameType = GameType;
        // A duplicate type id discards the new item and keeps the first one stored; InsertKindItem
        // does the same for kinds.
        if (!m_PtrArrayType.ContainsKey(GameType.wTypeID))
            m_PtrArrayType.Add(GameType.wTypeID, pListType);
        return;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="GameKind"></param>
    public void InsertKindItem(GlobalDef.TagGameKind GameKind)
    {
        ListKind pListKind = new ListKind();
        pListKind.m_GameKind = GameKind;
        if (!m_PtrArrayKind.ContainsKey(GameKind.wKindID))
            m_PtrArrayKind.Add(GameKind.wKindID, pListKind);
        return;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="GameServer"></param>
    public void InsertServerItem(GlobalDef.TagGameServer GameServer)
    {
        // Removing an existing entry first lets a re-sent server take a new position if its
        // wSortID changed.
        if (m_PtrArrayServer.ContainsKey(GameServer.wServerID))
        {
            m_PtrArrayServer.Remove(GameServer.wServerID);
        }
        int nIndex = 0;
        // Counts the entries in Values order until the first one whose wSortID is greater than the
        // new one, so equal sort ids go after existing ones. Example: sort ids 1, 3, 3, 7 and a
        // new 3 give nIndex 3, which places it before 7.
        foreach (ListServer pListServer in m_PtrArrayServer.Values)
        {
            ushort wSortID = pListServer.m_GameServer.wSortID;
            if (GameServer.wSortID < wSortID)
            {
                break;
            }
            ++nIndex;
        }
        ListServer pListSvr = new ListServer();
        pListSvr.m_GameServer = GameServer;
        m_PtrArrayServer.Insert(nIndex, GameServer.wServerID, pListSvr);
        return;
    }

    //删除子项
    public bool DeleteServerItem(ushort wKindID, ushort wServerID)
    {
        return true;
    }
    //查找子项
    public ListType SearchTypeItem(ushort wTypeID)
    {
        return null;
    }
    public ListKind SearchKindItem(ushort wKindID)
    {
        return null;
    }
    public ListServer SearchServerItem(ushort wKindID, ushort wServerID)
    {
        return null;
    }
    //更新信息
    public bool UpdateGameKind(ushort wKindID)
    {
        return false;
    }
    public bool UpdateGameOnLineCount(uint dwOnLineCount)
    {
        return false;
    }
    public bool UpdateGameKindOnLine(ushort wKindID, uint dwOnLineCount)
    {
        return false;
    }
    public bool UpdateGameServerOnLine(ListServer pListServer, uint dwOnLineCount)
    {
        return false;
    }
    public bool UpdateGameServerOnLine(ushort wKindID, ushort wServerID, uint dwOnLineCount, uint dwJoinMatchCount)
    {
        // An unknown server id returns true and changes nothing; a found server returns false
        // after its counts are updated.
        if (!m_PtrArrayServer.ContainsKey(wServerID))
            return true;
        ListServer pListServer = m_PtrArrayServer[wServerID];
        GlobalDef.TagGameServer pGameServer = pListServer.m_GameServer;
        pGameServer.dwOnLineCount = dwOnLineCount;
        pGameServer.dwMatchJoinCount = dwJoinMatchCount;
        // The modified server is written back to the ListServer and then stored again with
        // UpdateValue.
        pListServer.m_GameServer = pGameServer;
        m_PtrArrayServer.UpdateValue(wServerID, pListServer);
        return false;
    }
    public void UpdateGameKindVer(ushort kindID, uint uMaxVersion)
    {
    }
    public void ClearData()
    {
        m_PtrArrayType.Clear();
        m_PtrArrayKind.Clear();
        m_PtrArrayServer.Clear();
    }
};
