/*
 * Tracks users at game tables in two ways: a flat m_pUserItem list indexed by chair id, and
 * per-table GameTable objects in m_pTable that are reached by table and chair id. Chair and table
 * counts come from m_nChairCount and m_nTableCount. Both lists must already hold enough entries,
 * because List indexing, including assignment, throws ArgumentOutOfRangeException at or past
 * Count.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableFrame
{
    protected int m_nChairCount;//椅子数目
    protected int m_nTableCount;//桌子数目
    protected bool m_bShowUser;//显示标志
    protected bool m_bHideInfo;//显示标志
    private List<UserItem> m_pUserItem = new List<UserItem>();
    protected List<GameTable> m_pTable = new List<GameTable>();

    protected GlobalDef.TagGameServiceOptionEx[] m_pGameServiceOptionEx = null;

    public TableFrame() { }
    public UserItem GetUserItem(int nChairID)
    {
        return m_pUserItem[nChairID];
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="nChairID"></param>
    /// <param name="UserItem"></param>
    public void SetUserItem(int nChairID, UserItem UserItem)
    {
        m_pUserItem[nChairID] = UserItem;
    }

    /// <summary>
    /// Returns the first empty chair scanning from 0, or -1 when all m_nChairCount chairs are
    /// taken.
    /// </summary>
    public int GetNullChair()
    {
        for (int i = 0; i < m_nChairCount; ++i)
        {
            if (m_pUserItem[i] == null)
            {
                return i;
            }
        }
        return -1;
    }
    public int GetUserCount()
    {
        int nUser = 0;
        // Counts occupied chairs only within the first m_nChairCount entries.
        for (int i = 0; i < m_nChairCount; ++i)
        {
            if (m_pUserItem[i] != null)
            {
                ++nUser;
            }
        }
        return nUser;
    }
    public int GetChairCount() { return m_nChairCount;}
    /// <summary>
    /// 
    /// </summary>
    /// <param name="nCount"></param>
    public void CreateTable(int nCount)
    {
        // Replaces each of the first m_nTableCount tables with a new GameTable that has nCount
        // chairs, discarding any seated users.
        for (int i = 0; i < m_nTableCount; ++i)
        {
            m_pTable[i] = new GameTable(nCount);
        }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="nTableID"></param>
    /// <param name="nChairID"></param>
    /// <returns></returns>
    public UserItem GetUserItem(int nTableID, int nChairID)
    {
        // Delegates chair bounds checking to GameTable.
        return m_pTable[nTableID].GetUserItem(nChairID);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="nTableID"></param>
    /// <param name="nChairID"></param>
    /// <param name="UserItem"></param>
    public void SetUserItem(int nTableID, int nChairID, UserItem UserItem)
    {
        m_pTable[nTableID].SetUserItem(nChairID, UserItem);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="nTableID"></param>
    /// <returns></returns>
    public GameTable GetGameTalbe(int nTableID)
    {
        return m_pTable[nTableID];
    }
    public int GetTableCount() { return m_nTableCount; }
}
