/*
 * Keeps one shared instance, created on first GetInstance call, that holds game kinds and game
 * servers and answers queries about which servers belong to a given kind. AddRoom appends kinds,
 * and every query scans m_vecGameServer in list order, filtering by wKindID and then by server
 * type, attribute or minimum score. Most queries build and return a new list. GetServerByGold
 * instead refills and returns the one m_mapRooms dictionary, so a map returned by an earlier call
 * changes when the method runs again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏数据管理模块
/// </summary>
public class RoomManager {
    private static RoomManager instance = null;
    /// <summary>
    /// Kinds appended by AddRoom, in the order they were given.
    /// </summary>
    private List<GlobalDef.TagGameKind> m_vecGameKind = new List<GlobalDef.TagGameKind>();
    private List<GlobalDef.TagGameServer> m_vecGameServer = new List<GlobalDef.TagGameServer>();
    /// <summary>
    /// Reused grouping map owned by GetServerByGold; callers receive this same instance rather than
    /// a copy.
    /// </summary>
    private Dictionary<long, List<GlobalDef.TagGameServer>> m_mapRooms = new Dictionary<long, List<GlobalDef.TagGameServer>>();

    public RoomManager() {
    }
    public static RoomManager GetInstance() {
        if (instance == null) {
            instance = new RoomManager();
        }
        return instance;
    }
    /// <summary>
    /// 清空所有
    /// </summary>
    public void clearAll() {
        // m_mapRooms is not cleared here; it is emptied and rebuilt only when GetServerByGold
        // runs.
        m_vecGameKind.Clear();
        m_vecGameServer.Clear();
    }
    /// <summary>
    /// 类型数据
    /// </summary>
    /// <param name="Kind"></param>
    /// <param name="nCount"></param>
    public void AddRoom(List<GlobalDef.TagGameKind> Kind, int nCount) {
        // Copies the first nCount entries rather than Kind.Count, so nCount larger than the list
        // throws ArgumentOutOfRangeException and a smaller one copies only that prefix.
        for (int i = 0; i < nCount; i++) {
            m_vecGameKind.Add(Kind[i]);
        }
    }
    /// <summary>
    /// 房间数据
    /// </summary>
    /// <param name="Server"></param>
    /// <param name="nCount"></param>
    public void AddServer(GlobalDef.TagGameServer Server, int nCount) {
    }

    /// <summary>
    /// 获取指定kind的房间
    /// </summary>
    /// <param name="wKindID"></param>
    /// <returns></returns>
    public List<GlobalDef.TagGameServer> GetServerByGame(ushort wKindID) {
        // Returns an empty list, never null, when no server has the kind.
        List<GlobalDef.TagGameServer> Server = new List<GlobalDef.TagGameServer>();
        for (int i = 0; i < m_vecGameServer.Count; i++) {
            if (m_vecGameServer[i].wKindID == wKindID) {
                Server.Add(m_vecGameServer[i]);
            }
        }
        return Server;
    }
    /// <summary>
    /// 获取指定kind的房间
    /// </summary>
    /// <param name="wKindID"></param>
    /// <returns></returns>
    public List<GlobalDef.TagGameServer> GetServerByGameShowType(ushort wKindID,int showtype) {
        List<GlobalDef.TagGameServer> Server = new List<GlobalDef.TagGameServer>();
        bool bhasOne=false;
        // showtype 0 returns null instead of an empty list, so callers must check for null before
        // iterating.
        if (showtype == 0) {
            return null;
        }
        for (int i = 0; i < m_vecGameServer.Count; i++) {
            if (m_vecGameServer[i].wKindID == wKindID) {
                if (m_vecGameServer[i].dwAttributeEx == 1) {
                    bhasOne = true;
                    break;
                }
            }
        }

        for (int i = 0; i < m_vecGameServer.Count; i++) {
            if (m_vecGameServer[i].wKindID == wKindID) {
                // Only servers with wServerType 2 can reach the result, whatever showtype is.
                if (m_vecGameServer[i].wServerType != 2)
                    continue;
                if (showtype==0&&bhasOne) {
                    if (m_vecGameServer[i].dwAttributeEx == 1) {
                        Server.Add(m_vecGameServer[i]);
                    }
                }
                else {
                    // showtype 1 keeps every type-2 server of the kind, 2 keeps those with
                    // dwAttributeEx equal to 1, and 3 keeps the rest; any other value yields an
                    // empty list. Example: attributes 1, 0, 1 give two servers for showtype 2 and
                    // one for showtype 3.
                    if (showtype == 1) {
                        Server.Add(m_vecGameServer[i]);
                    }
                    if (showtype == 2) {
                        if (m_vecGameServer[i].dwAttributeEx == 1) {
                            Server.Add(m_vecGameServer[i]);
                        }
                    }
                    if (showtype == 3) {
                        if (m_vecGameServer[i].dwAttributeEx != 1) {
                            Server.Add(m_vecGameServer[i]);
                        }
                    }
                }
            }
        }
        return Server;
    }
    /// <summary>
    /// 获取指定kind的类型房间
    /// </summary>
    /// <param name="wKindID"></param>
    /// <returns></returns>
    public List<GlobalDef.TagGameServer> GetServerByGameAdd(ushort wKindID, ushort wServerType) {
        // Keeps only servers of the kind whose type equals wServerType; GetServerByGameRemove
        // returns the complement within the same kind. Example: types 1, 2, 2 give two servers
        // here and one there for wServerType 2.
        List<GlobalDef.TagGameServer> Server = new List<GlobalDef.TagGameServer>();
        for (int i = 0; i < m_vecGameServer.Count; i++) {
            if (m_vecGameServer[i].wKindID == wKindID) {
                if (m_vecGameServer[i].wServerType != wServerType)
                    continue;
                Server.Add(m_vecGameServer[i]);
            }
        }
        return Server;
    }
    /// <summary>
    /// 获取指定kind的类型房间
    /// </summary>
    /// <param name="wKindID"></param>
    /// <returns></returns>
    public List<GlobalDef.TagGameServer> GetServerByGameRemove(ushort wKindID, ushort wServerType) {
        List<GlobalDef.TagGameServer> Server = new List<GlobalDef.TagGameServer>();
        for (int i = 0; i < m_vecGameServer.Count; i++) {
            if (m_vecGameServer[i].wKindID == wKindID) {
                if (m_vecGameServer[i].wServerType == wServerType)
                    continue;
                Server.Add(m_vecGameServer[i]);
            }
        }
        return Server;
    }
    public Dictionary<long, List<GlobalDef.TagGameServer>> GetServerByGold(ushort wKindID) {
    	// Clearing first drops groups from a previous kind, so the returned map only ever holds
    	// the kind just requested.
    	m_mapRooms.Clear();
    	for (int i = 0; i < m_vecGameServer.Count; i++) {
    		if (m_vecGameServer[i].wKindID == wKindID) {
    			// Groups by lLessScore, creating a list the first time a score is seen. Example:
    			// scores 100, 100 and 500 give two keys, 100 mapping to two servers and 500 to
    			// one.
    			if (!m_mapRooms.ContainsKey(m_vecGameServer[i].lLessScore)) {
    				m_mapRooms[m_vecGameServer[i].lLessScore] = new List<GlobalDef.TagGameServer>();
    			}
    			m_mapRooms[m_vecGameServer[i].lLessScore].Add(m_vecGameServer[i]);
    		}
    	}

    	return m_mapRooms;
    }
}
