  using System.Collections.Generic;

  //桌子类
  public class GameTable
  {
    /// <summary>
    /// Seats are indexed by chair ID; the constructor fills one empty seat per chair.
    /// </summary>
    protected List<UserItem> m_pUserItem; //玩家列表

    protected int m_nChairCount; //椅子数量

    public GameTable(int nCount)
    {
      m_pUserItem = new List<UserItem>();
      for (int i = 0; i < nCount; i++)
        m_pUserItem.Add(null);
      m_nChairCount = nCount;
    }

    //获取玩家
    public UserItem GetUserItem(int nChairID)
    {
      return m_pUserItem[nChairID];
    }
    //设置玩家
    public void SetUserItem(int nChairID, UserItem UserItem)
    {
      m_pUserItem[nChairID] = UserItem;
    }
    //查询未用的椅子 
    public int GetNullChair()
    {
      for (int i = 0; i < m_nChairCount; i++)
      {
        if (m_pUserItem[i] == null)
        {
          return i;
        }
      }
      return -1;
    }
    //人数统计
    public int GetUserCount()
    {
      int nUserCouont = 0;
      for (int i = 0; i < m_nChairCount; i++)
      {
        if (m_pUserItem[i] != null)
        {
          nUserCouont++;
        }
      }
      return nUserCouont;
    }

    public int GetChairCount()
    {
      return m_nChairCount;
    }
  }
