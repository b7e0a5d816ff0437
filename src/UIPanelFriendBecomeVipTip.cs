/*
 * Shows a fixed prompt, taken from Constant.c_sTipBecomeVip, with Sure and Cancel buttons. The
 * first instance to wake finds its nodes under PanelFriend/PanelBecomeVipTip, starts hidden, and
 * is reached through the static instance. Either button plays the key sound and closes the panel,
 * and Sure then opens UIPanelVip2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 非VIP玩家赠送好友礼物时的提示：确定则打开VIP界面
/// </summary>
public class UIPanelFriendBecomeVipTip : UIPanelBase
{
    private const string TAG = "UIPanelFriendBecomeVipTip-> ";
    public static UIPanelFriendBecomeVipTip instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Text m_txTip;

    private void Awake()
    {
        if (instance != null)
        {
            // Any later instance returns here and keeps null fields; only the first one is usable.
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelBecomeVipTip");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trContent.FindChild("ButtonCancel").GetComponent<Button>();
        m_txTip = trContent.FindChild("TextTip").GetComponent<Text>();
        m_txTip.text = Constant.c_sTipBecomeVip;

        m_btnSure.onClick.AddListener(() => OnClick(m_btnSure));
        m_btnCancel.onClick.AddListener(() => OnClick(m_btnCancel));
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // Hide runs before the branch, so both buttons close the tip and Sure opens the VIP panel
        // only after that.
        Hide();
        if (btn == m_btnSure)
        {
            UIPanelVip2.instance.Show();
        }
    }
}
