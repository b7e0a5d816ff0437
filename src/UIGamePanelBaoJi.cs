/*
 * Shows a countdown panel placed at a left or right anchor. Awake registers the first instance as
 * the static one, reads both anchor positions and hides the panel. Show positions the panel, draws
 * the starting number and registers a timer with TimerUnAffectMgr. That timer redraws the digits
 * whenever the whole-second value changes and calls Hide when it ends; Hide unregisters the timer
 * by the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGamePanelBaoJi : MonoBehaviour
{
    public static UIGamePanelBaoJi instance;
    #region 变量
    GameObject m_goSelfPanel;

    Vector3 m_v3PosLeft;
    Vector3 m_v3PosRight;
    GameObject m_goPanelTimer;
    Text m_txTimer;
    Transform m_trPanelBaoJi;
    ChildList m_CLDaoJiShi;
    public bool ShowState { get; set; }

    float m_fMsgDelayTime;
    int m_nCurSecond = -1;
    float m_fLastTime = 0;
    #endregion

    #region 定义
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelBaoJiFather");
        m_goSelfPanel = trSelf.gameObject;
        m_v3PosLeft     = trSelf.FindChild("PosLeft").position;
        m_v3PosRight    = trSelf.FindChild("PosRight").position;
        m_trPanelBaoJi = trSelf.FindChild("PanelBaoJi");

        m_CLDaoJiShi = Util.AddAnyComponent<ChildList>(m_trPanelBaoJi.FindChild("PanelBaoJiNum"));

        Hide();
    }

    #endregion
    #region 方法
    public void Show(bool bIsLeft, float fLastTime,float fMsgDelayTime)
    {
        m_goSelfPanel.SetActive(true);
        ShowState = true;
        m_fMsgDelayTime = fMsgDelayTime;
        // Half a second is added before the message delay is subtracted. With fLastTime at 5 and a
        // delay of 1.2, the first number drawn is (int)4.3, which is 4.
        m_fLastTime = fLastTime+0.5f;
        Vector3 v3PosShow = bIsLeft ? m_v3PosLeft : m_v3PosRight;
        m_trPanelBaoJi.position = v3PosShow;
        CancelInvoke("Hide");
        ShowTimer();
    }
    public void Hide()
    {
        ShowState = false;
        m_goSelfPanel.SetActive(false);
        StopTimer();
    }

    private void ShowTimer()
    {
        UpdateTime((int)(m_fLastTime - m_fMsgDelayTime));
        StartTimer();
    }
    void UpdateTime(int nSecond)
    {
        m_CLDaoJiShi.SetList(nSecond.ToString(), AssetsLoadCtr.s_dtyBaoJiTimeNum);
    }
    private void StopTimer()
    {
        TimerUnAffectMgr.UnRegister("UIGamePanelShowBaoJi");
    }

    private void StartTimer()
    {
        // Resetting to -1 makes the first timer callback redraw the digits for any whole-second
        // value other than -1.
        m_nCurSecond = -1;
        TimerUnAffectMgr.Register("UIGamePanelShowBaoJi", m_fLastTime - m_fMsgDelayTime, 0.2f, delegate (float fTime) {
            if (m_nCurSecond != (int)fTime)
            {
                m_nCurSecond = (int)fTime;
                m_CLDaoJiShi.SetList(m_nCurSecond.ToString(), AssetsLoadCtr.s_dtyBaoJiTimeNum);
            }
        }, delegate () {
            Hide();
        });
    }
    #endregion
}
