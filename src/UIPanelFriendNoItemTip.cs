/*
 * Shows a no-item tip whose text is Constant.c_sTipNoItem with the placeholder replaced by a prop
 * name. A countdown line closes the panel when it reaches zero. Set returns the static instance so
 * a caller can chain Show. Show restarts a once-per-second InvokeRepeating of TimeDone and Hide
 * cancels it, so the countdown runs only while the panel is open, whether it closes by button or
 * by timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 赠送好友时没有该道具的提示，倒计时后自动关闭
/// </summary>
public class UIPanelFriendNoItemTip : UIPanelBase
{
    private const string TAG = "UIPanelFriendNoItemTip-> ";
    public static UIPanelFriendNoItemTip instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Text m_txTip;
    private Text m_txTimeDone;
    private int m_nAutoCloseTime = 5;       //自动关闭秒数
    /// <summary>
    /// Seconds still to show. Show resets it to m_nAutoCloseTime and TimeDone counts it down.
    /// </summary>
    private int m_nTimeLeft;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelNoItemTip");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        m_txTip = trContent.FindChild("TextTip").GetComponent<Text>();
        m_txTimeDone = trContent.FindChild("TextTimeDone").GetComponent<Text>();

        m_btnSure.onClick.AddListener(() => OnClick(m_btnSure));
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnSure)
        {
            Hide();
        }
    }

    public UIPanelFriendNoItemTip Set(string sPropName)
    {
        m_txTip.text = Constant.c_sTipNoItem.Replace(Constant.c_sReplaceText, sPropName);
        // Returns the static instance rather than this; when Set is called through instance, they
        // are the same object.
        return instance;
    }

    public override void Show()
    {
        base.Show();
        m_nTimeLeft = m_nAutoCloseTime;
        // Cancels any running countdown first, so calling Show again does not stack two timers.
        CancelInvoke("TimeDone");
        // A zero first delay shows the full count at once.
        InvokeRepeating("TimeDone", 0f, 1f);
    }

    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
        // Cancelling here also stops the countdown when Sure closes the panel early.
        CancelInvoke("TimeDone");
    }

    /// <summary>
    /// With the default of 5, the ticks show 5, 4, 3, 2 and 1 from second 0 to second 4. The tick
    /// at about 5 seconds finds 0 and hides the panel.
    /// </summary>
    private void TimeDone()
    {
        if (m_nTimeLeft <= 0)
        {
            Hide();
            return;
        }
        m_txTimeDone.text = Constant.c_sTimeDoneClose.Replace(Constant.c_sReplaceText, m_nTimeLeft.ToString());
        m_nTimeLeft--;
    }
}
