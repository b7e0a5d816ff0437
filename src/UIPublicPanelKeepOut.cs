/*
 * Provides a blocking overlay with a tip text, a loading image and a fish animation. The Show
 * overloads open the panel with those images hidden, then DelayShowImg reveals them on a later
 * frame. The first Show overload can also schedule a hide after a given number of seconds.
 * EnableTiming records the show time and, when enabled, polls CheckTime every second, which hides
 * the panel after ten seconds. instance runs Init on access; instance2 returns the component
 * without initialising it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIPublicPanelKeepOut : UIPanelBase
{
    #region 属性
    public static UIPublicPanelKeepOut instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    /// <summary>
    /// This is null until Awake runs, and the panel may still be unbuilt when it is read.
    /// </summary>
    public static UIPublicPanelKeepOut instance2
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #region 变量
    static UIPublicPanelKeepOut _instance;
    Transform m_trSelfPanel;
    Text m_txTip;
    float m_fExistTime = 0.0f;

    GameObject m_goImageLoad;  //加载图片
    GameObject m_goImageFish;  //鱼动画
    RectTransform m_rtrImg;


    float m_fShowTime = 0.0f;        //上一次显示的时间
    float m_fMaxHoldTime = 10.0f;    //显示最多保持时间
    bool m_bInited = false;

    float m_fRotateZPer = 32.727272f;

    Vector3 m_v3EulerAngles;  //临时变量
    #endregion

    #region 相关方法

    public void Init()
    {
        if (m_bInited == true)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelKeepOut");
        if (m_trSelfPanel == null)
        {
            GameObject tmpReward = AssetsLoadCtr.GetUIPrefab("Public/PanelKeepOut");
            GameObject go = GameObject.Instantiate(tmpReward);
            go.SetActive(false);
            go.name = "PanelKeepOut";
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284f, 742f);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = go.transform;                      
        }

        SetSelfAndContent(m_trSelfPanel, null, EmShowType.Shadow, DG.Tweening.Ease.Linear);

        // Calls the base Hide directly and skips the override's ShowState check, CancelInvoke and
        // ShowImage steps.
        base.Hide(false);

        m_txTip = m_trSelfPanel.FindChild("Text").GetComponent<Text>();

        m_rtrImg = m_trSelfPanel.FindChild("Image").GetComponent<RectTransform>();
        m_goImageLoad = m_rtrImg.gameObject;
        m_goImageFish = m_trSelfPanel.FindChild("ImageFish").gameObject;
    }
    
    /// <summary>
    /// 点击 设置文字 和显示时间
    /// </summary>
    /// <param name="sText"></param>
    /// <param name="fExistTime"></param>
    public void Show(string sText, float fExistTime, bool bEnableTiming = true)
    {
        // 注意：设置如下判断是为了避免返回大厅等待之时 - 点击充值按钮而出现异常
        if (true == GameScene.CheckScene(3))
        {
            UIPanelActivity.instance.Hide(false);
        }

        // This runs before the ShowState check, so every call restarts the timeout even while the
        // panel is already showing; if the panel is already shown, only the text changes.
        EnableTiming(bEnableTiming);
        if (ShowState == false)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = sText;

        // Any timed hide from an earlier call is cancelled, and a new one starts only when
        // fExistTime is above zero. For example, Show("a", 3) followed by Show("b", 0) leaves the
        // panel up until Hide or the timeout.
        StopCoroutine("DelayHide");
        if (fExistTime > 0.0f)
        {
            m_fExistTime = fExistTime;
            StartCoroutine("DelayHide");
        }

    }

    /// <summary>
    /// This overload never schedules a timed hide; it only cancels one.
    /// </summary>
    public void Show(string sText, bool bEnableTiming = true)
    {
        EnableTiming(bEnableTiming);
        if (ShowState == false)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = sText;

        StopCoroutine("DelayHide");        
    }

    void ShowImage(bool bShow)
    {
        m_goImageLoad.SetActive(bShow);
        m_txTip.gameObject.SetActive(bShow);
        m_goImageFish.SetActive(bShow);
    }

    void EnableTiming(bool bEnable)
    {
        m_fShowTime = Time.time;  //超时功能

        CancelInvoke("CheckTime");
        if (bEnable == true)
        {
            // The first check runs after one second and then every second. Because the test is a
            // strict greater-than, the check at 10 s fails and the one at about 11 s hides the
            // panel.
            InvokeRepeating("CheckTime", 1.0f, 1.0f);  //超时功能
        }
    }
        

    public override void Show()
    {
        EnableTiming(true);
        
        if (ShowState == false)
        {
            ShowImage(false);
            base.Show();
            StartCoroutine("DelayShowImg");
        }
        m_txTip.text = string.Empty;

        StopCoroutine("DelayHide");
    }

    IEnumerator DelayShowImg()
    {
        // The images appear on a later frame, after base.Show has run.
        yield return new WaitForSeconds(0f);  
        ShowImage(true);
    }
 

    //延迟隐藏
    IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(m_fExistTime);
        // This calls the base Hide rather than the override, so CheckTime polling is not cancelled
        // here.
        base.Hide(true);
    }

    public override void Hide(bool bHasAni = true)
    {
        if (ShowState == false)
        {
            return;
        }

        CancelInvoke("CheckTime");
        ShowImage(false);
        base.Hide(bHasAni);
        // Stopping DelayShowImg keeps the images hidden when Hide arrives before they have been
        // revealed.
        StopCoroutine("DelayShowImg");
    }

    /// <summary>
    /// 定时调用
    /// </summary>
    void CheckTime()
    {
        if (Time.time - m_fShowTime > m_fMaxHoldTime)
        {
            CancelInvoke("CheckTime");
            Hide(true);
        }
    }

    void ClickTipErrorSure()
    {
        Debug.Log("UIPublicPanelKeepOut-> ExitHall 关闭大厅socket");

        //关闭服务器连接
        GlobalUnits.Instance().CloseRoomLoginSocket();
        GlobalUnits.Instance().CloseUserLoginSocket();

        // Both sockets are closed before build index 1 is loaded asynchronously.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
    }
    void StartImgAni()
    {
        // Each call adds m_fRotateZPer degrees to the image's local Z rotation.
        m_v3EulerAngles = m_rtrImg.localEulerAngles;
        m_v3EulerAngles.z += m_fRotateZPer;
        m_rtrImg.localEulerAngles = m_v3EulerAngles;
    }

    #endregion
}
