/*
 * Drives the add-friend panel: searching by a typed numeric ID and showing a recommended list.
 * Awake locates the panel, starts it hidden and hooks the exit, search and change buttons to
 * OnClick. Show and the change button ask the hall for random friends. The reply comes back
 * through SetRandFriend, which reuses or creates item views and fills up to eight of them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class UIPanelAddFriend : UIPanelBase
{
    public static UIPanelAddFriend instance;

    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Button m_btnSearch;
    private Button m_btnChange;
    private InputField m_inputID;
    private GameObject m_goItemFriend;
    private GridLayoutGroup m_GridLayoutGroup;

    /// <summary>
    /// Cap on how many recommended friends are displayed, whatever count the server sends.
    /// </summary>
    private int m_nMaxCount = 8;
    private List<UIItemAddFriend> m_liRandFriend = new List<UIItemAddFriend>();

    /// <summary>
    /// Only the first instance initialises. The item template is hidden and used as a source for
    /// clones.
    /// </summary>
    void Awake()
    {
        if (instance != null) return;
        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelAddFriend");

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);
        Hide(false);
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnSearch = trContent.FindChild("ButtonSearch").GetComponent<Button>();
        m_btnChange = trContent.FindChild("ButtonChange").GetComponent<Button>();
        m_inputID = trContent.FindChild("InputFieldID").GetComponent<InputField>();
        Transform trPanelRecommend = trContent.FindChild("PanelRecommendList");
        m_GridLayoutGroup = trPanelRecommend.GetComponent<GridLayoutGroup>();
        m_goItemFriend = trPanelRecommend.FindChild("Item").gameObject;
        m_goItemFriend.SetActive(false);
        CustomEventTrigger.Get(m_btnExit.gameObject).onClick += OnClick;
        CustomEventTrigger.Get(m_btnSearch.gameObject, 0.5f).onClick += OnClick;
        CustomEventTrigger.Get(m_btnChange.gameObject, 0.5f).onClick += OnClick;
    }

    void OnClick(GameObject obj)
    {
        AudioCtr.instance.PlayKeySound();
        if (obj == m_btnExit.gameObject)
        {
            Hide();
        }
        else if (obj == m_btnSearch.gameObject)
        {
            // Empty input does nothing. uint.Parse throws on non-digits, signs or values above
            // 4294967295, and any such failure shows a tip instead of sending.
            if (m_inputID.text.Length > 0)
            {
                uint ID = 0;
                try
                {
                    ID = uint.Parse(m_inputID.text);
                }
                catch (Exception e)
                {
                    UIPublicSmallTip.instance.AddMsg("无效的玩家ID！");
                    return;
                }
                MsgHallDeal.instance.SendSearchFriend(ID);
            }
        }
        else if (obj == m_btnChange.gameObject)
        {
            GetRandFriend();
        }
    }

    /// <summary>
    /// Requests a fresh random list before opening, so the shown items are refreshed when the reply
    /// arrives.
    /// </summary>
    public override void Show()
    {
        GetRandFriend();
        base.Show();
    }

    void GetRandFriend()
    {
        MsgHallDeal.instance.SendRandFriend();
    }

    /// <summary>
    /// Grows the pool by cloning the template under the same parent. When the pool is larger than
    /// nCount, it hides the extra items. For example, a pool of 8 and nCount 3 hides items 3 to 7.
    /// Items are not reactivated here; SetRandFriend does that.
    /// </summary>
    void CreateRandFriendList(int nCount)
    {
        if (m_liRandFriend.Count == nCount) return;
        bool bCreated = false;
        if (m_liRandFriend.Count < nCount)
        {
            int createNum = nCount - m_liRandFriend.Count;
            for (int i = 0; i < createNum; i++)
            {
                GameObject go = GameObject.Instantiate(m_goItemFriend);
                go.transform.SetParent(m_goItemFriend.transform.parent);
                go.transform.localScale = Vector3.one;
                UIItemAddFriend item = Util.AddAnyComponent<UIItemAddFriend>(go);
                m_liRandFriend.Add(item);
                bCreated = true;
            }
        }
        else
        {
            for (int i = Mathf.Max(nCount, 0); i < m_liRandFriend.Count; i++)
            {
                m_liRandFriend[i].gameObject.SetActive(false);
            }
        }

    }

    void DisableGridLayoutGroup()
    {
        m_GridLayoutGroup.enabled = false;
    }

    public void SetRandFriend(CMD_Plaza.CMD_GP_RandFriendList FriendList)
    {
        // The count is clamped to m_nMaxCount, so a reply of 12 fills only 8 items.
        int count = Mathf.Min(FriendList.wCount, m_nMaxCount);
        CreateRandFriendList(count);
        for (int i = 0; i < count && i < m_liRandFriend.Count; i++)
        {
            m_liRandFriend[i].Set(i, FriendList.FriendInfo[i]);
            m_liRandFriend[i].gameObject.SetActive(true);
        }
    }
}
