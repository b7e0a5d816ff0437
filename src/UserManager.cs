/*
 * Keeps every known player in one static dictionary keyed by user ID. All instances share this
 * dictionary, and each new UserManager replaces it with an empty one. UpdateUserItem always stores
 * a freshly built active UserItem and replaces any earlier entry. References held elsewhere, such
 * as RoomView.m_pTableUser, therefore keep pointing at the old object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家管理
/// </summary>
public class UserManager
{
    public static Dictionary<uint, UserItem> m_AllUserItem;
    /// <summary>
    /// 构造
    /// </summary>
    public UserManager()
    {
        m_AllUserItem = new Dictionary<uint, UserItem>();
    }
    public ushort GetOnLineCount()
    {
        // The cast to ushort wraps counts above 65535.
        return (ushort)m_AllUserItem.Count;
    }
    /// <summary>
    /// 通过ID查找玩家
    /// </summary>
    /// <param name="dwUserID"></param>
    /// <returns></returns>
    public UserItem SearchUserByUserID(uint dwUserID)
    {
        // A missing ID is logged and returns null, so callers must check the result.
        if (m_AllUserItem.ContainsKey(dwUserID))
        {
            return (UserItem)m_AllUserItem[dwUserID];
        }
        Debug.Log("SearchUserByUserID >>> : 搜索玩家不存在.......");
        return null;
    }
    /// <summary>
    /// 激活玩家
    /// </summary>
    /// <param name="userdata"></param>
    /// <returns></returns>
    public UserItem ActiveUserItem(GlobalDef.TagUserData userdata)
    {
        return null;
    }
    /// <summary>
    ///剔除玩家
    /// </summary>
    /// <param name="item"></param>
    public void MoveUserItem(UserItem item)
    {
        // Removes by the item's user ID, so whatever item is stored under that key is removed even
        // if it is a different object.
        if (m_AllUserItem.ContainsKey(item.m_UserData.dwUserID))
        {
            m_AllUserItem.Remove(item.m_UserData.dwUserID);
        }
        else
        {
            Debug.Log("MoveUserItem >>> : 玩家不存在......");
        }
    }
    /// <summary>
    /// 更新玩家
    /// </summary>
    /// <param name="userdata"></param>
    public void UpdateUserItem(GlobalDef.TagUserData userdata)
    {
        // Items built here are marked active, so later UpdateUserStatus calls on them take effect.
        UserItem pUserItem = new UserItem();
        pUserItem.SetActive(true);
        pUserItem.m_UserData = userdata;
        if (!m_AllUserItem.ContainsKey(userdata.dwUserID))
        {
            m_AllUserItem.Add(userdata.dwUserID, pUserItem);
        }
        else
        {
            m_AllUserItem[userdata.dwUserID] = pUserItem;
        }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="pUserItem"></param>
    /// <param name="userStatus"></param>
    public void UpdateUserStatus(UserItem pUserItem, GlobalDef.tagUserStatus userStatus)
    {
        // Has no effect on an item whose active flag is false.
        pUserItem.SetUserStatus(userStatus);
    }
}
