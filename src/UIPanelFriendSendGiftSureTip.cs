/*
 * Shows a yes/no confirmation before a prop is given to a friend. Set stores the recipient, prop
 * ID, name and count, shows the icon, a question naming the friend, and the amount, then returns
 * the shared instance so Show can be chained. Confirming hides the panel and, when both the
 * recipient ID and the count are above zero, records a statistic and sends the gift through
 * MsgHallDeal.instance.SendYuLeiMail. Cancelling only hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElveVia;

public class UIPanelFriendSendGiftSureTip : UIPanelBase
{
    private const string TAG = "UIPanelFriendSendGiftSureTip-> ";
    /// <summary>
    /// Set only by the first Awake; any later copy returns before wiring its buttons.
    /// </summary>
    public static UIPanelFriendSendGiftSureTip instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Text m_txTip;
    private Text m_txPropName;
    private Text m_txSendCount;
    private Image m_imgIcon;

    private int m_nPropID;
    private int m_nCount;
    private uint m_uToUserID;
    private string m_sPropName = string.Empty;

    private void Awake()
    {
        if(instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelSendGiftSureTip");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trContent.FindChild("ButtonCancel").GetComponent<Button>();

        m_txTip = trContent.FindChild("TextTip").GetComponent<Text>();
        m_txPropName = trContent.FindChild("TextName").GetComponent<Text>();
        m_txSendCount = trContent.FindChild("TextCount").GetComponent<Text>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();

        m_btnSure.onClick.AddListener(() => OnClick(m_btnSure));
        m_btnCancel.onClick.AddListener(() => OnClick(m_btnCancel));
    }

    /// <summary>
    /// 各按钮处理
    /// </summary>
    /// <param name="btn"></param>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if(btn == m_btnCancel)
        {
            Hide();
        }
        else if(btn == m_btnSure)
        {
            Hide();

            // A zero recipient or a count of zero or less sends nothing. The prop ID and count are
            // cast to uint only after this check.
            if(m_uToUserID > 0 && m_nCount > 0)
            {
                //DataeyeStatistic
                DataeyeStatistic.Record("大厅-好友-送鱼雷-" + m_sPropName);

                //赠送
                MsgHallDeal.instance.SendYuLeiMail(m_uToUserID, (uint)m_nPropID, (uint)m_nCount);
            }
        }
    }

    /// <summary>
    /// The stored values stay until the next Set call, and OnClick reads them when confirm is
    /// pressed.
    /// </summary>
    public UIPanelFriendSendGiftSureTip Set(string sNickName, uint uToUserID, int nPropID, string sPropName, int nCount)
    {
        m_nPropID = nPropID;
        m_nCount = nCount;
        m_uToUserID = uToUserID;
        m_sPropName = sPropName;

        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        // The XXX placeholder is replaced by the nickname after Util.NameStrClamp with 7, and the
        // surrounding colour tag stays in the text.
        m_txTip.text = "确定把以下物品送给<color=#EF5400FF>XXX</color>？".Replace("XXX", Util.NameStrClamp(sNickName, 7));
        m_txPropName.text = sPropName;
        // Shows the count exactly as passed in; this panel does no clamping of its own.
        m_txSendCount.text = "赠送数量：" + nCount;

        return instance;
    }
}
