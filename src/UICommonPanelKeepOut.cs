/*
 * Shows a blocking wait panel with a tip text, a loading image and a fish image. It hides again
 * after a fixed time, on an explicit Hide, or when a once-per-second check finds that ten seconds
 * have passed. Each Show variant restarts that check, and when the panel is not already up it
 * shows the panel with its contents off and reveals them through DelayShowImg. Coroutines are
 * started and stopped by name, because StopCoroutine with a string only stops coroutines started
 * that way.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UICommonPanelKeepOut : UIPanelBase {                        //公共维持画面，发消息出去时的遮蔽画面。

    public static UICommonPanelKeepOut instance;

    private Transform m_trSelfPanel;
    private Text m_txTip;
    private float m_fExistTime;                         //固定存在一段时间(发送消息之前就要算好在哪消息过来时消除这个Panel比较好)
    private GameObject m_goImageLoad;                       //菊花图
    private GameObject m_goImageFish;
    private RectTransform m_rtrImg;
    private float m_fMaxHoldTime = 10f;                 //最大等待返回时间(无限等待，又不知道什么时候回应回来;10s显示一下画面)
    private float m_fShowTime;
    private float m_fRotateZPer = 32.727272f;                  //每次旋转的度数
    private Vector3 m_v3EulerAngles;

    #region 基础继承函数
    /// <summary>
    /// Only the first instance claims the singleton and binds its children; any later copy returns
    /// before setup, and the panel starts hidden without animation.
    /// </summary>
    private void Awake() {
        if (instance != null)
        {
            return;
        }
        instance = this;

        m_trSelfPanel = transform.FindChild("PanelKeepOut");
        SetSelfAndContent(m_trSelfPanel, null, EmShowType.Shadow, Ease.Linear);
        base.Hide(false);

        m_txTip = m_trSelfPanel.FindChild("Text").GetComponent<Text>();
        
        m_rtrImg = m_trSelfPanel.FindChild("Image").GetComponent<RectTransform>();
        m_goImageLoad = m_rtrImg.gameObject;
        m_goImageFish = m_trSelfPanel.FindChild("ImageFish").gameObject;
    }

    public void Show(string sText, float fExistTime, bool bEnableTiming = true) {                                 //固定时间不管服务器消息退出

        if (GameScene.CheckScene((int)GameScene.EnScene.Game))
        {
            UIPanelActivity.instance.Hide(false);
        }

        EnableTiming(bEnableTiming);
        if (!ShowState)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = sText;

        // Any pending timed hide is cancelled first, so a second Show restarts the countdown:
        // Show("a", 3) followed one second later by Show("b", 5) hides five seconds after the
        // second call.
        StopCoroutine("DelayHide");
        if (fExistTime > 0)
        {
            m_fExistTime = fExistTime;
            StartCoroutine("DelayHide");
        }
    }

    public void Show(string sText, bool bEnableTiming = true) {                 //依赖于服务器消息结果退出
        EnableTiming(bEnableTiming);
        if (!ShowState)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = sText;

        // Stopping DelayHide leaves the panel up until Hide runs or the ten-second check closes
        // it.
        StopCoroutine("DelayHide");
    }

    /// <summary>
    /// Even a zero-second wait resumes on a later frame, so the contents appear only after
    /// base.Show has already run.
    /// </summary>
    IEnumerator DelayShowImg()
    {
        yield return new WaitForSeconds(0f);
        ShowImage(true);
    }

    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(m_fExistTime);
        base.Hide();
    }

    private void ShowImage(bool bShow)
    {
        m_goImageLoad.SetActive(bShow);
        m_txTip.gameObject.SetActive(bShow);
        m_goImageFish.SetActive(bShow);
    }
    #endregion

    private void EnableTiming(bool bEnable) {                  //是否使用子时长检测
        // The start time is reset on every call, so the ten-second limit counts from the latest
        // Show.
        m_fShowTime = Time.time;

        CancelInvoke("CheckTime");
        if (bEnable)
        {
            InvokeRepeating("CheckTime", 1f, 1f);
        }
    }

    public override void Show() {
        EnableTiming(true);
        if (!ShowState)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = string.Empty;

        StopCoroutine("DelayHide");
    }

   
    public override void Hide(bool bHasAni = true) {
        CancelInvoke("CheckTime");
        ShowImage(false);
        base.Hide(bHasAni);
        // Stopping DelayShowImg keeps a pending reveal from switching the contents back on after
        // the panel is hidden.
        StopCoroutine("DelayShowImg");
    }

    #region 心跳检测
    private void CheckTime() {
        // CheckTime first runs one second after it is enabled and then every second, and the test
        // is strictly greater than; with m_fShowTime at 0, the tick at 10s passes and the one at
        // about 11s hides the panel.
        if (Time.time - m_fShowTime > m_fMaxHoldTime) {                   //已经超过10s还没收到消息
            CancelInvoke("CheckTime");

            Hide();
        }
    }
    #endregion

    private void ClickTipErrorSure() {
        Debug.Log("UICommonPanelKeepOut-> ClickTipErrorSure 关闭大厅socket");
        GlobalUnits.Instance().CloseRoomLoginSocket();
        GlobalUnits.Instance().CloseUserLoginSocket();
        SceneManager.LoadSceneAsync((int)GameScene.EnScene.Lobby);
    }

    private void StartImgAni() {
        m_v3EulerAngles = m_rtrImg.localEulerAngles;
        m_v3EulerAngles.z += m_fRotateZPer;
        m_rtrImg.localEulerAngles = m_v3EulerAngles;
    }
}
