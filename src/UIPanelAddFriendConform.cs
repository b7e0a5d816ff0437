/*
 * Confirms a friend request and picks its greeting. Set stores the target ID and a result
 * callback, writes the prompt and shows the next greeting. The change button cycles through the
 * greetings. Sure hides the panel, reports true and sends the request with the raw bytes of the
 * chosen tip, or with the displayed text when no tip applies.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class UIPanelAddFriendConform : UIPanelBase
{
    public static UIPanelAddFriendConform instance;
    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnClose;
    private Button m_btnChange;
    private Text m_txAddTip;
    private Text m_txApply;

    private uint m_uFriendId;
    /// <summary>
    /// Index into the tip lists. It persists between Set calls, so each new request starts on the
    /// next tip rather than the first.
    /// </summary>
    private int m_nCurIndex = -1;
    // Shown, and sent with the request, when the server gave no tips.
    public const string c_sDefaultApplyText = "很高兴认识你！";
    private Action<bool> AcClickCallBack;


    void Awake()
    {
        if (instance != null) return;
        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelAddConform");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1, Ease.Linear);
        Hide(false);
        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnClose = trContent.FindChild("ButtonClose").GetComponent<Button>();
        m_btnChange = trContent.FindChild("ButtonChange").GetComponent<Button>();
        m_txAddTip = trContent.FindChild("TextAddFriend").GetComponent<Text>();
        m_txApply = trContent.FindChild("TextApply").GetComponent<Text>();
        m_btnSure.onClick.AddListener(() => { OnClick(m_btnSure); });
        m_btnClose.onClick.AddListener(() => { OnClick(m_btnClose); });
        m_btnChange.onClick.AddListener(() => { OnClick(m_btnChange); });
    }

    /// <summary>
    /// Close reports false and sends nothing. Sure reports true and sends only when a non-zero ID
    /// was set. It uses the original tip bytes when the index is valid for AddFriendTipOriList, and
    /// otherwise the displayed text converted to bytes.
    /// </summary>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnClose)
        {
            Hide();
            if (AcClickCallBack != null)
                AcClickCallBack(false);
        }
        else if (btn == m_btnSure)
        {
            base.Hide();
            if (AcClickCallBack != null)
                AcClickCallBack(true);
            if (m_uFriendId > 0)
                MsgHallDeal.instance.SendFriendAdd(m_uFriendId, (m_nCurIndex >= 0 && m_nCurIndex < DataStorage.AddFriendTipOriList.Count) ? DataStorage.AddFriendTipOriList[m_nCurIndex] : DataConvert.StringToByte(m_txApply.text));
        }
        else if (btn == m_btnChange)
        {
            ChangeApplyText();
        }

    }

    /// <summary>
    /// Returns the static instance so that the caller can chain a show call.
    /// </summary>
    public UIPanelAddFriendConform Set(uint uFriendID, string sName, Action<bool> AcClickCallBack)
    {
        m_uFriendId = uFriendID;
        this.AcClickCallBack = AcClickCallBack;
        m_txAddTip.text = "添加<color=#F76400FF>XXX</color>为好友".Replace("XXX", sName);
        ChangeApplyText();
        return instance;
    }

    /// <summary>
    /// Advances the index and wraps it into range. With three tips it goes -1→0, 0→1, 1→2, then 2
    /// wraps to 0. When there are no tips, the default greeting is shown and the index is left
    /// alone.
    /// </summary>
    void ChangeApplyText()
    {
        int iCount = DataStorage.AddFriendTipList.Count;
        if (iCount == 0)
        {
            m_txApply.text = c_sDefaultApplyText;
            return;
        }
        m_nCurIndex++;
        if (m_nCurIndex < 0 || m_nCurIndex >= iCount)
            m_nCurIndex = 0;
        m_txApply.text = DataStorage.AddFriendTipList[m_nCurIndex];

    }
}
