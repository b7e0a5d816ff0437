/*
 * Bankruptcy relief countdown. Show places the panel at the left or right marker, shows the relief
 * amount and counts whole seconds down with InvokeRepeating, asking GameLogic for relief at zero.
 * ShowGot shows the amount received and hides everything two seconds later. Each entry cancels
 * pending timers first, so a new call replaces the old countdown rather than overlapping it;
 * ShowState tracks visibility.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 救济金：破产后倒计时，到时申请救济金（215），领到后显示所得
/// </summary>
public class UIGamePanelReliefGold : MonoBehaviour
{
    public static UIGamePanelReliefGold instance;

    private GameObject m_goSelfPanel;
    private Transform m_trPanelRelief;
    private Vector3 m_v3PosLeft;
    private Vector3 m_v3PosRight;
    private Text m_txGold;
    private Text m_txTime;
    private GameObject m_goGot;
    private Text m_txGot;
    private int m_nLeftTime;

    public bool ShowState { get; set; }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelReliefGold");
        m_goSelfPanel = trSelf.gameObject;
        m_v3PosLeft = trSelf.FindChild("PosLeft").position;
        m_v3PosRight = trSelf.FindChild("PosRight").position;
        m_trPanelRelief = trSelf.FindChild("PanelRelief");
        m_txGold = m_trPanelRelief.FindChild("TextGold").GetComponent<Text>();
        m_txTime = m_trPanelRelief.FindChild("TextTime").GetComponent<Text>();
        m_goGot = m_trPanelRelief.FindChild("PanelGot").gameObject;
        m_txGot = m_goGot.transform.FindChild("TextGold").GetComponent<Text>();
        Hide();
    }

    /// <summary>
    /// 倒计时从 fLastTime 减去消息延迟开始，整秒向上取
    /// </summary>
    public void Show(bool bIsLeft, long lReliefGold, float fLastTime, float fMsgDelayTime)
    {
        CancelInvoke("Hide");
        CancelInvoke("TimeDown");
        m_goSelfPanel.SetActive(true);
        ShowState = true;
        m_trPanelRelief.position = bIsLeft ? m_v3PosLeft : m_v3PosRight;
        m_txGold.text = lReliefGold.ToString();
        m_goGot.SetActive(false);
        // Example: 4.2s left with a 0.5s delay gives ceil(3.7) = 4, shown at once, then 3, 2, 1
        // and 0 a second apart, with relief requested on reaching 0.
        m_nLeftTime = Mathf.CeilToInt(fLastTime - fMsgDelayTime);
        // If the delay already used up the time, relief is requested right away and no countdown
        // starts.
        if (m_nLeftTime <= 0)
        {
            m_nLeftTime = 0;
            m_txTime.text = "0";
            GameLogic.instance.ClientApplyReliefGold();
            return;
        }
        m_txTime.text = m_nLeftTime.ToString();
        InvokeRepeating("TimeDown", 1f, 1f);
    }

    private void TimeDown()
    {
        m_nLeftTime--;
        m_txTime.text = m_nLeftTime.ToString();
        if (m_nLeftTime <= 0)
        {
            CancelInvoke("TimeDown");
            GameLogic.instance.ClientApplyReliefGold();
        }
    }

    public void ShowGot(long lReliefGold)
    {
        // Stops any running countdown so it can't request relief again after the reward has
        // arrived.
        CancelInvoke("TimeDown");
        m_goSelfPanel.SetActive(true);
        ShowState = true;
        m_goGot.SetActive(true);
        m_txGot.text = "+" + lReliefGold;
        CancelInvoke("Hide");
        Invoke("Hide", 2f);
    }

    public void Hide()
    {
        CancelInvoke("TimeDown");
        CancelInvoke("Hide");
        ShowState = false;
        m_goSelfPanel.SetActive(false);
    }
}
