/*
 * Wraps one player's TagUserData together with an active flag. Status updates from the server only
 * apply while the item is active. CleanData deactivates the item and resets its seating ids to
 * 65535. GetUserName converts the nickname bytes to a string and returns an empty string when
 * there are none.
 */
using UnityEngine;
/// <summary>
/// 玩家数据类
/// </summary>
public class UserItem : IUserItem
{
    public GlobalDef.TagUserData m_UserData;
    private bool m_bActive;

    public UserItem() { }

    public void SetActive(bool active) { m_bActive = active; }
    public bool GetActive() { return m_bActive; }
    public uint GetUserID() { return m_UserData.dwUserID; }
    public ushort GetChairID() { return m_UserData.wChairID; }
    public ushort GetTableID() { return m_UserData.wTableID; }
    public string GetUserName()
    {
        if (m_UserData.szNickName != null)
        {
            return DataConvert.ByteToString(m_UserData.szNickName, true);
        }
        return string.Empty;
    }
    public int GetUserPlayCount() { return 0; }
    public GlobalDef.TagUserData GetUserData() { return m_UserData; }
    public void SetUserData(GlobalDef.TagUserData data) { m_UserData = data; }
    public void SetUserScore(GlobalDef.tagUserScore pUserScore)
    {
    }
	public void SetUserStatus(GlobalDef.tagUserStatus pUserStatus)
	{
		// An inactive item ignores status updates entirely, so seat, status and team are left
		// unchanged.
		if (m_bActive)
		{
			m_UserData.wTableID= pUserStatus.wTableID;
			m_UserData.wChairID = pUserStatus.wChairID;
			m_UserData.cbUserStatus = pUserStatus.cbUserStatus;
			m_UserData.cbUserStatusEx = pUserStatus.cbUserStatusEx;
			m_UserData.wTeamID= pUserStatus.wTeamID;
		}
	}
    /// <summary>
    /// 重置信息
    /// </summary>
    public void CleanData()
    {
        m_bActive = false;
        // 65535 is the ushort maximum. Other fields, including the user ID, keep their values.
        m_UserData.wTableID = 65535;
        m_UserData.wChairID = 65535;
        m_UserData.wTeamID = 65535;
    }
}
