/*
 * Shows the update-notice popup on the login screen. It puts HTML text, built from cached client
 * version entries, into a native web view on Android and iOS. The static getter runs Init lazily:
 * Init finds or instantiates the panel, wires both close buttons, creates the web view and hides
 * without animation. Show joins the News text of each cached entry, and ShowView reloads the web
 * view only after the comparison flag is cleared. Hide and OnDestroy hide or destroy the web view,
 * and Escape steps back in it while shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UILoginPanelUpdateNotice : UIPanelBase
{
    private const string TAG = "UILoginPanelUpdateNotice-> ";
    /// <summary>
    /// Assigned by the first instance's Awake; later instances leave it unchanged.
    /// </summary>
    private static UILoginPanelUpdateNotice _instance = null;

    private Transform m_trSelfPanel;
    private Image m_trSelfPanelBg;
    private Transform m_trContent;
    private Button m_btnExit;
    private Button m_btnBlack;

    private Transform m_trPanelWebView;     //放置webView的地方
    private WebViewWindow m_WebViewObj;     //Android web插件    

    private bool m_bLoaded = false;
    private bool m_bInited = false;
    /// <summary>
    /// All four fractions go through the same screen mapping in CreateWebViewObj and reach
    /// SetMarginPercent in x, y, width, height order.
    /// </summary>
    private Rect m_rectViewPosPercent = new Rect(0.095f, 0.175f, 0.095f, 0.09f);

    //要加载的字符串
    private string m_sHtmlData = string.Empty;
    private string m_sLastLoad = string.Empty;

    public static UILoginPanelUpdateNotice instance
    {
        get
        {
            // The getter needs Awake to have assigned _instance; Init returns at once after its
            // first run.
            _instance.Init();
            return _instance;
        }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {

        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelUpdateNotice");
        // When the scene has no such child, the prefab is instantiated inactive and centred at a
        // fixed 1284 by 742 size, so it stays hidden until Show.
        if (m_trSelfPanel == null)
        {
            //生成panel
            GameObject objRes = AssetsLoadCtr.GetUIPrefab("Login/PanelUpdateNotice");
            GameObject objPanel = Instantiate(objRes);
            objPanel.SetActive(false);
            objPanel.name = "PanelUpdateNotice";
            objPanel.transform.SetParent(transform);

            objPanel.transform.localScale = Vector3.one;

            RectTransform fullUGUIRectTrans = objPanel.GetComponent<RectTransform>();
            fullUGUIRectTrans.anchorMin = new Vector2(0.5f, 0.5f);
            fullUGUIRectTrans.anchorMax = new Vector2(0.5f, 0.5f);
            fullUGUIRectTrans.sizeDelta = new Vector2(1284.0f, 742.0f);
            fullUGUIRectTrans.anchoredPosition3D = Vector3.zero;


            m_trSelfPanel = objPanel.transform;
        }
        m_trSelfPanelBg = m_trSelfPanel.GetComponent<Image>();
        m_trContent = m_trSelfPanel.FindChild("PanelContent");
        // Registers the root and content with the base class, so Show fades in the shadow
        // background.
        SetSelfAndContent(m_trSelfPanel, m_trContent, UIPanelBase.EmShowType.Shadow);

        m_btnExit = m_trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = m_trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_trPanelWebView = m_trContent.FindChild("PanelWebView");
        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });

        // The web view is parented to m_trPanelWebView, so it must be created after that lookup.
        // The final base Hide(false) deactivates the panel and clears ShowState.
        CreateWebViewObj();
        base.Hide(false);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
        }
    }

    void Update()
    {
        // Only runs on Android and iOS; on other platforms m_WebViewObj is null and the condition
        // fails.
        if (ShowState && Input.GetKeyDown(KeyCode.Escape) && m_WebViewObj)
        {
            m_WebViewObj.GoBack();
        }
    }

    public override void Show()
    {
        // An already shown panel does not replay the opening animation, but the text is still
        // rebuilt and passed to ShowView.
        if (!ShowState)
        {
            base.Show();
        }

        m_sHtmlData = string.Empty;
        ClientVersionData cvData = LocalCacheCtr.instance.ReadClientVersion();
        // Entries are joined in list order with no separator. A missing or empty list leaves the
        // text empty, and ShowView then loads nothing.
        if (cvData != null && cvData.DataList != null && cvData.DataList.Count > 0)
        {
            for(int i = 0;i< cvData.DataList.Count;i++)
            {
                m_sHtmlData += cvData.DataList[i].News;
            }
        }
        ShowContentBody(true);
    }

    public override void Hide(bool bHasAni = true)
    {
        // An already hidden panel is left untouched, so the web view is not hidden twice.
        if (!ShowState)
        {
            return;
        }
        base.Hide(bHasAni);
        HideView();
    }

    private void CreateWebViewObj()
    {
        // Elsewhere m_WebViewObj stays null, and every later web view use checks for that.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        GameObject obj = new GameObject();
        obj.transform.parent = m_trPanelWebView;
        obj.gameObject.SetActive(false);
        m_WebViewObj = obj.AddComponent<WebViewWindow>();
        m_WebViewObj.CreateAnWebView();

        // Each fraction is scaled by the resolution ratio and offset by half of the unused share.
        // For example, a width ratio of 0.8 and x of 0.095 give 0.1 + 0.076 = 0.176.
        Rect rtRealPos = new Rect((1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.x,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.y,
                    (1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.width,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.height);

        m_WebViewObj.SetMarginPercent(rtRealPos.x, rtRealPos.y, rtRealPos.width, rtRealPos.height);
        m_WebViewObj.SetWebCallBack(OnWebCallBack);
    }

    private void OnWebCallBack(string str)
    {
        Debug.Log("OnWebCallBack:" + str);
    }

    void ShowContentBody(bool bShow)
    {

        m_trSelfPanelBg.enabled = bShow;
        m_trContent.gameObject.SetActive(bShow);
        if (bShow)
        {
            ShowView();
        }
        else
        {
            HideView();
        }
    }

    private void ShowView()
    {
        // A mismatch with m_sLastLoad clears m_bLoaded, so non-empty text is loaded again below.
        if (!m_sLastLoad.Equals(m_sHtmlData))
        {
            m_bLoaded = false;
        }

        if (m_WebViewObj)
        {
            m_WebViewObj.Show(true);
            m_WebViewObj.gameObject.SetActive(true);            
            // Loads only when a reload is pending and there is text; Android and iOS use the same
            // call.
            if (!m_bLoaded && !m_sHtmlData.Equals(string.Empty))
            {
                m_bLoaded = true;
                if (Application.platform == RuntimePlatform.Android)
                {
                    m_WebViewObj.LoadDataWithBaseURL(null, m_sHtmlData, "text/html", "utf-8", string.Empty);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    m_WebViewObj.LoadDataWithBaseURL(null, m_sHtmlData, "text/html", "utf-8", string.Empty);
                }

                m_WebViewObj.Show(true);
            }
            else if (m_bLoaded)
            {
                //不能缓存这个图片
                for (int i = 0; i < 3; i++)
                {
                    // When the text is already loaded, nothing is reloaded, and the view calls
                    // GoBack three times instead.
                    m_WebViewObj.GoBack();
                }
            }
        }
    }

    private void HideView()
    {
        if (m_WebViewObj != null)
        {
            m_WebViewObj.Show(false);
            m_WebViewObj.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (m_WebViewObj != null)
        {
            // The web view is created at runtime in CreateWebViewObj, so it is destroyed together
            // with the panel.
            m_WebViewObj.Destroy();
        }
    }
}
