/*
 * Shows a popup activity panel that hosts one native web view per page type on Android and iOS.
 * Init finds or builds the panel, wires its exit and backdrop buttons and starts it hidden.
 * Show(EnPageType) opens the panel, and ShowContentBody and ShowView create that page's
 * WebViewItem on first use, fill its URL and encrypted post data once through CheckWebPageInit and
 * GetKeysData, then load it. Messages sent back by the page arrive in OnWebCallBack, which can
 * close the panel, enter an activity room or ask the hall to refresh gold or props. Every hide
 * path ends in HideAllView, and OnDestroy destroys the native views and empties the item
 * dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIPanelActivity2 : UIPanelBase
{
    const string TAG = "UIPanelActivity2-> ";
    private static UIPanelActivity2 _instance;
    /// <summary>
    /// Calls Init on every access, so the first use builds the panel and later calls return at once
    /// through the m_bInited guard. Awake must already have run on a panel object so that _instance
    /// is set.
    /// </summary>
    public static UIPanelActivity2 instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }
    /// <summary>
    /// GetKeysData turns each page type into an activity id: Normal gives an empty id, RuiGou
    /// "1001" and YuanXiao "1002".
    /// </summary>
    public enum EnPageType
    {
        Normal,
        RuiGou,           //锐购
        YuanXiao,         //元宵
       
    }

    EnPageType m_enPageType;

    private Transform m_trSelfPanel;
    private Image m_trSelfPanelBg;
    private Transform m_trContent;
    private Button m_btnExit;
    private Button m_btnBlack;
 
    private Transform m_trPanelWebView;
    //View区域位置百分比(以容器为参考)
    private Rect m_rectViewPosPercent = new Rect(0.04f, 0.05f, 0.04f, 0.05f);


    List<WebViewWindow> m_liWebViewWindow = new List<WebViewWindow>();


    List<bool> m_liWebViewLoaded = new List<bool>();
    List<string> m_liWebViewUrl = new List<string>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    bool m_bInited = false;
    /// <summary>
    /// Per-page state. inited makes CheckWebPageInit run only once. loaded records that a load was
    /// attempted. loadEveryTime forces a reload on each show. loadType picks between posting url
    /// with data (0) and loading htmlData (1).
    /// </summary>
    class WebViewItem
    {
        public EnPageType pageType;
        public bool inited = false;
        public bool loaded = false;
        public bool loadEveryTime = false;
        public int loadType = 0;    //0：URL  1：HTML
        public string url = string.Empty;
        public string data = string.Empty;
        public string htmlData = string.Empty;
        public WebViewWindow webViewWindow = null;
    };

    /// <summary>
    /// Holds at most one item per page type, because Dictionary.Add throws on a duplicate key.
    /// Items are created lazily by ShowView on the first show of a type.
    /// </summary>
    Dictionary<EnPageType, WebViewItem> m_dtyWebViewItems = new Dictionary<EnPageType, WebViewItem>();
    /// <summary>
    /// Runs only once. It uses an existing "PanelActivity2" child if there is one. Otherwise it
    /// instantiates the prefab inactive, parents it here and centres it at 1284x742. base.Hide is
    /// called directly so the panel is hidden without animation, skipping the override's ShowState
    /// check and its web view cleanup.
    /// </summary>
    public void Init()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelActivity2");
        if (m_trSelfPanel == null)
        {
            GameObject resObj = AssetsLoadCtr.GetUIPrefab("Plaza/PanelActivity2");
            GameObject panelObj = GameObject.Instantiate(resObj);
            panelObj.SetActive(false);
            panelObj.name = "PanelActivity2";
            panelObj.transform.SetParent(transform);
            panelObj.transform.localScale = Vector3.one;
            RectTransform rectTransform = panelObj.GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = new Vector2(1284, 742);
            rectTransform.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = panelObj.transform;
        }
        m_trSelfPanelBg = m_trSelfPanel.GetComponent<Image>();
        m_trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, m_trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);
        m_btnExit = m_trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = m_trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_trPanelWebView = m_trContent.FindChild("PanelWebView");
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        base.Hide(false);
    }


    /// <summary>
    /// Both the exit and the backdrop button close the panel at once, without animation.
    /// </summary>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
        }
    }

    /// <summary>
    /// Escape closes the panel only while it is shown, and uses the animated hide.
    /// </summary>
    void Update()
    {
        if (ShowState == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Hide(true);
            }
        }
    }

    /// <summary>
    /// Does nothing, so the panel opens only through Show(EnPageType), which knows which page to
    /// load.
    /// </summary>
    public override void Show()
    {
    }
    /// <summary>
    /// base.Show runs only when the panel is hidden. When the panel is already open, only the
    /// requested page's view is shown and loaded.
    /// </summary>
    public void Show(EnPageType enPageType)
    {
        if (!ShowState)
        {
            base.Show();
        }
        ShowContentBody(true, enPageType);
        
    }

    /// <summary>
    /// Returns early when the panel is already hidden, so repeated hides from buttons, Escape or
    /// web messages are harmless. After the base hide, every web view is hidden.
    /// </summary>
    public override void Hide(bool bHasAni = true)
    {
        if (!ShowState) return;
        base.Hide(bHasAni);
        HideAllView();
    }
    
    /// <summary>
    /// Creates nCount mobile-only web view windows positioned like the ones in CreatePage. It
    /// stores them in m_liWebViewWindow rather than in the page dictionary.
    /// </summary>
    void CreateWebViewObj(int nCount)
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (int i = 0; i < nCount; i++)
            {
                GameObject go = new GameObject();
                go.transform.parent = m_trPanelWebView;
                go.gameObject.SetActive(false);
                WebViewWindow webViewWindow = go.AddComponent<WebViewWindow>();
                webViewWindow.CreateAnWebView();
                Rect rect = new Rect((1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.x,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.y,
                    (1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.width,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.height);
                webViewWindow.SetMarginPercent(rect.x, rect.y, rect.width, rect.height);
                webViewWindow.SetWebCallBack(OnWebCallBack);
                m_liWebViewWindow.Add(webViewWindow);
            }
        }
    }

    /// <summary>
    /// Parses the page's JSON message and dispatches on cmd and subcmd. close/view hides the panel.
    /// enterroom/view hides it and then calls ActivityRoomIn for actid "1001" or "1002".
    /// refresh/fortune requests updated gold, and refresh/skill requests the prop list. Any other
    /// combination is only logged.
    /// </summary>
    void OnWebCallBack(string str)
    {
        Debug.Log("OnWebCallBack:" + str);
        WebViewMsgActivity webViewMsg = ReadJson.ReadWebViewMsgActivity(str);
        Debug.Log("webViewMsg:" + Util.ToJsonStr(webViewMsg));
        if (webViewMsg.cmd.Equals("close"))
        {
            //关闭页面
            if (webViewMsg.subcmd.Equals("view"))
            { //页面关闭
                Hide(false);
            }
        }
        else if (webViewMsg.cmd.Equals("enterroom"))
        {
            if (webViewMsg.subcmd.Equals("view"))
            { //游戏进入房间
                // The panel is hidden before entering the room, so its native web view is closed
                // first.
                Hide(false);
                if (webViewMsg.actid.Equals("1001"))
                {
                    RoomList3D.instance.ActivityRoomIn();
                }
                else if (webViewMsg.actid.Equals("1002"))
                {
                   RoomList3D.instance.ActivityRoomIn();
                }
            }
        }
        else if (webViewMsg.cmd.Equals("refresh")) 
        {
            if (webViewMsg.subcmd.Equals("fortune"))
            {
                MsgHallDeal.instance.SendUpdateGold();
               
            }
            else if (webViewMsg.subcmd.Equals("skill")) 
            {
                MsgHallDeal.instance.SendGetUserPropList();
            }
        }
    }
 
    /// <summary>
    /// Toggles the background image and the content together. Hiding this way affects only the
    /// given page's view, not the others.
    /// </summary>
    void ShowContentBody(bool bShow, EnPageType enPageType)
    {
        m_trSelfPanelBg.enabled = bShow;
        m_trContent.gameObject.SetActive(bShow);
        if (bShow)
        {
            ShowView(enPageType);
        }
        else
        {
            HideView(enPageType);
        }
    }

    /// <summary>
    /// Only runs on Android and iOS. Elsewhere no item is added, and ShowView, which has the same
    /// platform check, never looks one up. The margins map the percentages into the adapted area.
    /// For example, a width ratio of 0.9 gives x = (1 - 0.9) / 2 + 0.9 * 0.04 = 0.086. The window
    /// starts inactive until ShowView activates it.
    /// </summary>
    private void CreatePage(EnPageType enPageType)
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        { 
                GameObject go = new GameObject();
                go.transform.parent = m_trPanelWebView;
                go.gameObject.SetActive(false);
                WebViewWindow webViewWindow = go.AddComponent<WebViewWindow>();
                webViewWindow.CreateAnWebView();
                Rect rect = new Rect((1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.x,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.y,
                    (1.0f - ResolutionAdapter.s_Resolution_Width_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.width,
                    (1.0f - ResolutionAdapter.s_Resolution_Height_Ratio) / 2.0f + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.height);
                webViewWindow.SetMarginPercent(rect.x, rect.y, rect.width, rect.height);
                webViewWindow.SetWebCallBack(OnWebCallBack);
                WebViewItem item = new WebViewItem();
                item.pageType = enPageType;
                item.webViewWindow = webViewWindow;
                // Set to true, so the page is posted again on every show rather than only on the
                // first one.
                item.loadEveryTime = true;
                m_dtyWebViewItems.Add(enPageType, item); 
           
        }
    }
    /// <summary>
    /// Records the current page type, makes sure an item exists and has been initialised, then
    /// shows and activates its window. On other platforms nothing happens, and the panel opens with
    /// empty content.
    /// </summary>
    void ShowView(EnPageType enPageType)
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if(!m_dtyWebViewItems.ContainsKey(enPageType))
               CreatePage(enPageType);
            m_enPageType = enPageType;
            WebViewItem item = m_dtyWebViewItems[enPageType];
            CheckWebPageInit(ref item);
            if (item.webViewWindow)
            {
                item.webViewWindow.Show(true);
                item.webViewWindow.gameObject.SetActive(true);
                // loaded is set before the load is tried, so a page with an empty url or htmlData
                // is marked loaded but nothing is requested. A Normal page, whose url stays empty,
                // therefore shows a blank view.
                if (!item.loaded || item.loadEveryTime)
                {
                    item.loaded = true;
                    if (item.loadType == 0 && !item.url.Equals(string.Empty))
                    {
                        item.webViewWindow.PostUrl(item.url, item.data);
                        item.webViewWindow.Show(true);
                    }
                    else if (item.loadType == 1 && !item.htmlData.Equals(string.Empty))
                    {
                        item.webViewWindow.LoadData(item.htmlData, "text/html", "utf-8");
                        item.webViewWindow.Show(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Hides the window only when its GetShowState reports that it is shown, so hiding twice does
    /// nothing.
    /// </summary>
    void HideView(EnPageType enPageType)
    {
        if (m_dtyWebViewItems.ContainsKey(enPageType) )
        {
            WebViewItem item = m_dtyWebViewItems[enPageType];
            if (item.webViewWindow != null && item.webViewWindow.GetShowState())
            {
                item.webViewWindow.Show(false);
                item.webViewWindow.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Closes every page's native window that is currently shown, whichever page is current.
    /// </summary>
    void HideAllView()
    {
        if (m_dtyWebViewItems == null)
        {
            return;
        }
        foreach (KeyValuePair<EnPageType, WebViewItem> pair in m_dtyWebViewItems)
        {
            if (pair.Value.webViewWindow != null && pair.Value.webViewWindow.GetShowState())
            {
                pair.Value.webViewWindow.Show(false);
                pair.Value.webViewWindow.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each native window is destroyed explicitly and its reference cleared before the dictionary
    /// is emptied.
    /// </summary>
    void OnDestroy()
    {
        if (m_dtyWebViewItems != null)
        {
            foreach (KeyValuePair<EnPageType, WebViewItem> pair in m_dtyWebViewItems)
            {
                if (pair.Value.webViewWindow != null)
                {
                    pair.Value.webViewWindow.Destroy();
                    pair.Value.webViewWindow = null;
                }
            }
            m_dtyWebViewItems.Clear();
        }
    }

    /// <summary>
    /// Builds a query string with the user id, password, app id, device id, game id, activity id
    /// and a sign. The sign is the MD5 of appid + guid + password + userid + a constant suffix.
    /// Union and site ids are appended, and the whole string is DES-encrypted in ECB mode with
    /// PKCS7 padding. For RuiGou the string contains "activityid=1001".
    /// </summary>
    string GetKeysData(EnPageType enPageType)
    {
        string activityID = string.Empty;
        if (enPageType == EnPageType.Normal)
        {
            activityID = string.Empty;
        }
        else if(enPageType == EnPageType.RuiGou)
        {
            activityID = "1001";
        }
        else if (enPageType == EnPageType.YuanXiao)
        {
            activityID = "1002";
        }
        string szAppId = "10014";
        string szGUID = SDKConstant.s_sUniqueIdentifier;
        string szSign = MD5Help.GetMD5Code1(szAppId + szGUID + GlobalUnits.s_gUserData.szPassWord + GlobalUnits.s_gUserData.dwUserID + "SIGN_SALT_PLACEHOLDER");
        string originalData = "userid=" + GlobalUnits.s_gUserData.dwUserID.ToString() + "&password=" + GlobalUnits.s_gUserData.szPassWord + "&appid=" + szAppId + "&guid=" + szGUID + "&gameid=" + 688 + "&activityid=" + activityID + "&sign=" + szSign;
        originalData += "&unionid=" + Constant.c_nUnionid + "&siteid=" + Constant.c_nSiteid;
        string encryptData = DESHelp.Encrypt(originalData, "CHANGEME", System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);

        return encryptData;
    }

    /// <summary>
    /// Fills the item only the first time it is seen. RuiGou and YuanXiao get URL loading with
    /// encrypted data built from the user data current at that moment. That data is reused on every
    /// later reload. Normal keeps an empty url.
    /// </summary>
    void CheckWebPageInit(ref WebViewItem webViewItem)
    {
        if (!webViewItem.inited)
        {

            webViewItem.inited = true;
            webViewItem.loaded = false;
            if (webViewItem.pageType == EnPageType.Normal)
            {
               
            }
            else if (webViewItem.pageType == EnPageType.RuiGou || webViewItem.pageType == EnPageType.YuanXiao)
            {
                webViewItem.loadType = 0;
                webViewItem.data = GetKeysData(webViewItem.pageType);
                webViewItem.url = Constant.ActivitysUrl;
            }
        }
    }
}
