/*
 * Shows activity pages in embedded web views on mobile and turns messages posted by those pages
 * into purchases. Init builds the panel once, loading the prefab when no child exists, creates one
 * list item and one web view per activity name, and then hides itself. Show reveals the content
 * and selects the first view, which posts encrypted login data to the activity URL the first time
 * it appears. A buy message from a page passes a real-name check in CheckPay, opens an order
 * dialog in Pay, requests an order for the chosen channel in OnPaySelectCallBack, and finishes in
 * PayResult and PaySuc. The purchase body and order number are kept in fields between these
 * callbacks, so the steps must run in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

//活动

public class UIPanelActivity : UIPanelBase
{

    private const string TAG = "UIPanelActivity-> ";

    /// <summary>
    /// Set by the first Awake only; later instances do not replace it.
    /// </summary>
    private static UIPanelActivity _instance;

    private Transform m_trSelfPanel;
    private Image m_trSelfPanelBg;
    private Transform m_trContent;
    private RectTransform m_rtrPanelViewList;
    private Button m_btnExit;
    private Button m_btnBlack;
    private GameObject m_goItemModel;

    /// <summary>
    /// One list item and one web view are created for each name here, and the index into this array
    /// is the ID shared by the lists below.
    /// </summary>
    private string[] m_sActivitysName = { "充值双倍" };
    /// <summary>
    /// The three lists are filled together in CreateActivityList, so one index addresses a web
    /// view, its loaded flag and its list item; on platforms other than Android and iPhone they
    /// stay empty.
    /// </summary>
    private List<WebViewWindow> m_liWebViewObj = new List<WebViewWindow>();
    /// <summary>
    /// Becomes true once a view has posted its login data, so later selections only show the page
    /// again instead of reloading it.
    /// </summary>
    private List<bool> m_liLoaded = new List<bool>();
    private List<UIItemActivity> m_liUIItemActivity = new List<UIItemActivity>();

    /// <summary>
    /// The x, y, width and height fields are passed to SetMarginPercent as its four arguments in
    /// that order, after the resolution scaling in CreateActivityList.
    /// </summary>
    private Rect m_rectViewPosPercent = new Rect(0.095f, 0.175f, 0.095f, 0.09f);
    /// <summary>
    /// -1 means nothing is selected yet, so the first item click always reaches ShowView.
    /// </summary>
    private int m_nCurShowViewID = -1;

    /// <summary>
    /// Guards Init so the panel is built and the button listeners are added only once.
    /// </summary>
    private bool m_bInited;

    /// <summary>
    /// Kept from the order dialog so PaySuc can report which channel was used.
    /// </summary>
    private WebInterface.EmPayType m_emPayType;

    public static UIPanelActivity instance
    {
        get
        {
            // Init runs on every access but returns at once after the first run, so callers get a
            // built panel.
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

        // Reuses an existing child named PanelActivity; otherwise the prefab is cloned, left
        // inactive and centred at a fixed 1284 by 742 size.
        m_trSelfPanel = transform.FindChild("PanelActivity");
        if (m_trSelfPanel == null)
        {
            GameObject objModel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelActivity");
            GameObject objNewPanel = GameObject.Instantiate(objModel);
            objNewPanel.SetActive(false);
            objNewPanel.name = "PanelActivity";
            objNewPanel.transform.SetParent(transform);
            objNewPanel.transform.localScale = Vector3.one;
            RectTransform obj_rect = objNewPanel.GetComponent<RectTransform>();
            obj_rect.anchorMin = new Vector2(0.5f, 0.5f);
            obj_rect.anchorMax = new Vector2(0.5f, 0.5f);
            obj_rect.sizeDelta = new Vector2(1284, 742);
            obj_rect.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = objNewPanel.transform;
        }
        m_trSelfPanelBg = m_trSelfPanel.GetComponent<Image>();
        m_trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, m_trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);

        m_btnExit = m_trContent.FindChild("ButtonExit").GetComponent<Button>();
        // Both buttons route into OnClick, which closes the panel.
        m_btnExit.onClick.AddListener(delegate()
        {
            this.OnClick(m_btnExit);
        });

        m_btnBlack = m_trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnBlack.onClick.AddListener(delegate()
        {
            this.OnClick(m_btnBlack);
        });

        m_rtrPanelViewList = m_trContent.FindChild("PanelViewList").GetComponent<RectTransform>();

        ScrollRect sr_view = m_trContent.FindChild("ScrollViewActivityList").GetComponent<ScrollRect>();
        // The template item is hidden and used only as a source for clones; the scroll list itself
        // is hidden too, so items are created but the list is not shown.
        m_goItemModel = sr_view.content.FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);
        sr_view.gameObject.SetActive(false);

        CreateActivityList();

        // Calls the base Hide directly rather than the override, so setup does not clear
        // selections or send a gold update.
        base.Hide(false);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnExit || btn == m_btnBlack)
        {
            this.Hide(false);
        }
    }

    public override void Show()
    {
        // The content is shown and the first view selected before the base show runs.
        ShowContentBody(true);
        base.Show();
    }

    public override void Hide(bool bHasAni = true)
    {
        // Returns when already hidden, so repeated Hide calls from the payment callbacks send the
        // gold update only once.
        if (!ShowState)
        {
            return;
        }
        base.Hide(bHasAni);

        HideAllChoose();
        HideAllView();

        // Asks the hall for updated gold each time the panel closes, which picks up any balance
        // change made inside the activity pages.
        MsgHallDeal.instance.SendUpdateGold();
    }

    private string GetKeysData()
    {
        // Builds a query string of user ID, password, app ID, device GUID and game ID plus an MD5
        // signature over appid, guid, password, user ID and a key; the whole string is
        // DES-encrypted in CBC mode with PKCS7 padding and used as the post data for the activity
        // page.
        string appid = "10011";
        string guid = SDKConstant.s_sUniqueIdentifier;
        string md5str = MD5Help.GetMD5Code1(appid + guid + GlobalUnits.s_gUserData.szPassWord + GlobalUnits.s_gUserData.dwUserID + "<SIGN_KEY>");
        string gameid = "688";
        string str = "userid=" + GlobalUnits.s_gUserData.dwUserID + "&password=" + GlobalUnits.s_gUserData.szPassWord + "&appid=" + appid
                + "&guid=" + guid + "&gameid=" + gameid + "&sign=" + md5str;

        // Channel builds on Android also append the union and site IDs.
        if (Constant.s_nQudaoVersion == 1 && Application.platform == RuntimePlatform.Android)
        {
            str += "&unionid=" + Constant.c_nUnionid + "&siteid=" + Constant.c_nSiteid;
        }

        //加密
        string keysdata = DESHelp.Encrypt(str, "<DESKEY>", CipherMode.CBC, PaddingMode.PKCS7);
        return keysdata;
    }

    /// <summary>
    /// Calls the success callback with the text only when there is no error and the body is
    /// non-empty; in every other case, including a null success callback, the request is disposed
    /// and the fail callback gets a fixed network-error message.
    /// </summary>
    private IEnumerator RequestUrl(WWW www, Action<string> AcSucCallBack, Action<string> AcFailCallBack)
    {
        yield return www;

        if (www.isDone && www.error == null && www.text != null && www.text.Length > 0)
        {
            if (AcSucCallBack != null)
            {
                AcSucCallBack(www.text);
                www.Dispose();
                yield break;
            }
        }
        www.Dispose();
        if (AcFailCallBack != null)
        {
            AcFailCallBack("请求数据失败，请检查网络连接或稍后再试！");
        }
    }

    //创建活动
    private void CreateActivityList()
    {
        // Web views are created only on Android and iPhone, so elsewhere every list stays empty
        // and ShowContentBody selects nothing.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (int i = 0; i < m_sActivitysName.Length; i++)
            {
                GameObject itemObj = GameObject.Instantiate(m_goItemModel);
                itemObj.transform.SetParent(m_goItemModel.transform.parent);
                itemObj.transform.localScale = Vector3.one;
                itemObj.SetActive(true);
                UIItemActivity ui_item = itemObj.GetComponent<UIItemActivity>();
                if (ui_item == null)
                {
                    ui_item = itemObj.AddComponent<UIItemActivity>();
                }
                // The index is passed as the item ID, which OnItemClickCallBack later hands to
                // ShowView.
                ui_item.Set(i, m_sActivitysName[i], OnItemClickCallBack);
                m_liUIItemActivity.Add(ui_item);

                GameObject goWebView = new GameObject();
                goWebView.transform.parent = m_rtrPanelViewList;
                // Each web view object sits under the view-list panel and stays inactive until
                // ShowView selects it.
                goWebView.gameObject.SetActive(false);
                WebViewWindow wvw_obj = goWebView.AddComponent<WebViewWindow>();
                wvw_obj.CreateAnWebView();

                // Each fraction is scaled by the resolution ratio and offset by half of one minus
                // that ratio; with a width ratio of 0.8, x = (1 - 0.8) / 2 + 0.8 * 0.095 = 0.1 +
                // 0.076 = 0.176.
                Rect rect_pos = new Rect((1 - ResolutionAdapter.s_Resolution_Width_Ratio) / 2 + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.x,
                    (1 - ResolutionAdapter.s_Resolution_Height_Ratio) / 2 + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.y,
                    (1 - ResolutionAdapter.s_Resolution_Width_Ratio) / 2 + ResolutionAdapter.s_Resolution_Width_Ratio * m_rectViewPosPercent.width,
                    (1 - ResolutionAdapter.s_Resolution_Height_Ratio) / 2 + ResolutionAdapter.s_Resolution_Height_Ratio * m_rectViewPosPercent.height);
                wvw_obj.SetMarginPercent(rect_pos.x, rect_pos.y, rect_pos.width, rect_pos.height);
                wvw_obj.SetWebCallBack(OnWebCallBack);
                m_liLoaded.Add(false);
                m_liWebViewObj.Add(wvw_obj);
            }
        }
    }

    /// <summary>
    /// Holds the current purchase from Pay until PaySuc, and is reset when the player gives up.
    /// </summary>
    private WebViewMsgBuyBody m_webViewMsgBuyBody = new WebViewMsgBuyBody();
    /// <summary>
    /// Cleared when a payment channel is chosen and filled with the order number once the server
    /// returns the order.
    /// </summary>
    private string m_sCurOrder = string.Empty;

    private void OnWebCallBack(string str)
    {
        // Parses the page's JSON message and dispatches on cmd and subcmd; any other pair is
        // ignored.
        WebViewMsg wvm = ReadJson.ReadWebViewMsg(str);

        if (wvm.cmd.Equals("charge"))  //付费
        {
            if (wvm.subcmd.Equals("view"))  //引导充值
            {
                // Opens the shop on its gold page and closes this panel.
                UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, true);
                 
                this.Hide(false);
            }
            else if (wvm.subcmd.Equals("panicbuying")) //购买道具
            {
                CheckPay(wvm);
            }
        }
        else if (wvm.cmd.Equals("refresh"))  //刷新
        {
            if (wvm.subcmd.Equals("fortune"))  //刷新鱼币
            {
                MsgHallDeal.instance.SendUpdateGold();
            }
            else if (wvm.subcmd.Equals("skill"))  //刷新道具
            {
                MsgHallDeal.instance.SendGetUserPropList();
            }
        }
    }

    private void CheckPay(WebViewMsg webViewMsg)
    {
        // When the real-name check is on and not yet passed, the verification panel comes first;
        // payment goes ahead if verification succeeded, or if it failed while IsForceRealName is
        // not 1.
        if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
        {
            UIPanelShiMingRenZheng.instance.Show((bool bFlag) => { if (bFlag) Pay(webViewMsg); else { if (DataStorage.IsForceRealName == 1) return; else Pay(webViewMsg); } });
        }
        else
        {
            Pay(webViewMsg);
        }
    }

    private void Pay(WebViewMsg webViewMsg)
    {
        // Builds with s_nQudaoVersion 1 close the panel and show a tip instead of paying.
        if (Constant.s_nQudaoVersion == 1)
        {
            Hide(false);
            UIPublicPanelTip.instance.Show("当前客户端版本暂不支持此活动！", null, false);
            return;
        }

        m_webViewMsgBuyBody = new WebViewMsgBuyBody();
        // A fresh body is created before parsing, so its fields come from this message; the
        // purchase goes on only when parsing succeeds and the price is positive.
        if (ReadJson.ReadObj<WebViewMsgBuyBody>(webViewMsg.body, ref m_webViewMsgBuyBody) && m_webViewMsgBuyBody.price > 0)
        {
            // Content and web views are hidden while the order dialog is open; propid 0 is
            // labelled as gold and 1 as diamonds, and other values open no dialog.
            ShowContentBody(false);

            if (m_webViewMsgBuyBody.propid == 0)
            {
                string sName = m_webViewMsgBuyBody.amount + " 鱼币";
                UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Gold, sName, m_webViewMsgBuyBody.price, OnPaySelectCallBack).Show();
            }
            else if (m_webViewMsgBuyBody.propid == 1)
            {
                string sName = m_webViewMsgBuyBody.amount + " 云钻";
                UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Diamond, sName, m_webViewMsgBuyBody.price, OnPaySelectCallBack).Show();
            }
        }
    }

    private void OnPaySelectCallBack(UIPublicPanelOrderPay.EmPaySelect emPaySelect)
    {
        // Cleared for every choice, so PaySuc cannot report an order from an earlier attempt.
        m_sCurOrder = string.Empty;
        if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
        {
            // Giving up discards the purchase body and closes the panel.
            m_webViewMsgBuyBody = new WebViewMsgBuyBody();

            Hide(false);
        }
        else
        {
            ShowContentBody(false);
            // The blocking panel stays up during the requests and is hidden again in PayFail or
            // PayResult.
            UIPublicPanelKeepOut.instance.Show();

            // Defaults to ALI for any selection other than ALi or WX.
            m_emPayType = WebInterface.EmPayType.ALI;
            switch (emPaySelect)
            {
                case UIPublicPanelOrderPay.EmPaySelect.ALi:
                    m_emPayType = WebInterface.EmPayType.ALI;
                    break;
                case UIPublicPanelOrderPay.EmPaySelect.WX:
                    m_emPayType = WebInterface.EmPayType.WX;
                    break;
            }
            // Two-stage request: RequestPay creates the order, and its success callback stores the
            // order number, registers PayResult as the SDK result handler for the chosen channel
            // and requests that channel's order; a failure at either stage goes to PayFail.
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType
             , m_webViewMsgBuyBody.price, m_webViewMsgBuyBody.productid, m_webViewMsgBuyBody.subpaytype, "<SIGN_KEY>", orderInfo =>
             {
                 m_sCurOrder = orderInfo.OrderNum;
                 if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
                 {
                     SDKFunction.instance.AcAliPayResult = PayResult;

                     WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_webViewMsgBuyBody.price,
                                     sResult => { PayFail(sResult); });
                 }
                 else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                 {
                     SDKFunction.instance.AcWXPayResult = PayResult;

                     WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_webViewMsgBuyBody.price,
                                     sResult => { PayFail(sResult); });
                 }
             }, sResult => { PayFail(sResult); });
        }
    }

    private void PayFail(string sFail)
    {
        // Removes the blocking panel, shows the failure text and closes this panel.
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail, null, false);
        this.Hide(false);
    }

    private void ShowContentBody(bool bShow)
    {
        // Showing also selects the first view on mobile when views exist; hiding hides every web
        // view along with the content.
        m_trSelfPanelBg.enabled = bShow;
        m_trContent.gameObject.SetActive(bShow);
        if (bShow)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (m_liWebViewObj.Count > 0)
                {
                    ShowView(0);
                }
            }
        }
        else
        {
            HideAllView();
        }
    }

    private void OnItemClickCallBack(int nItemID)
    {
        // Clicking the item that is already selected does nothing, so its web view is not hidden
        // and shown again.
        if (nItemID == m_nCurShowViewID)
        {
            return;
        }

        ShowView(nItemID);
    }

    private void ShowView(int nItemID)
    {
        // The ID is recorded before the bounds check, so an out-of-range ID still becomes current
        // while every view stays hidden.
        m_nCurShowViewID = nItemID;
        HideAllChoose();
        HideAllView();
        if (m_liWebViewObj.Count > nItemID && m_liUIItemActivity.Count > nItemID)
        {
            m_liWebViewObj[nItemID].Show(true);
            m_liUIItemActivity[nItemID].SetChoosed(true);
            m_liWebViewObj[nItemID].gameObject.SetActive(true);
            // On its first display a view posts the encrypted login data to the activity URL and
            // runs scripts that remove four page elements by ID; later displays only show it.
            if (!m_liLoaded[nItemID])
            {
                m_liLoaded[nItemID] = true;
                m_liWebViewObj[nItemID].PostUrl(Constant.ActivitysUrl, GetKeysData());
                m_liWebViewObj[nItemID].LoadUrl("javascript:document.getElementById('statusholder').remove();");
                m_liWebViewObj[nItemID].LoadUrl("javascript:document.getElementById('progresstextholder').remove();");
                m_liWebViewObj[nItemID].LoadUrl("javascript:document.getElementById('ftsiappholder').remove();");
                m_liWebViewObj[nItemID].LoadUrl("javascript:document.getElementById('tlbstoolbar').remove();");

                int w = Constant.OriScreenWidth;
                int h = Constant.OriScreenHeight;
                m_liWebViewObj[nItemID].Show(true);
            }
        }
    }

    private void HideAllView()
    {
        for (int i = 0; i < m_liWebViewObj.Count; i++)
        {
            // Hides the view through its own Show and also deactivates its object.
            m_liWebViewObj[i].Show(false);
            m_liWebViewObj[i].gameObject.SetActive(false);
        }
    }

    private void HideAllChoose()
    {
        for (int i = 0; i < m_liUIItemActivity.Count; i++)
        {
            m_liUIItemActivity[i].SetChoosed(false);
        }
    }

    void OnDestroy()
    {
        // Clears only the web view list; the loaded flags and the item list are left as they are.
        m_liWebViewObj.Clear();
    }

    private void PayResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide(true);

        // Handles results from both channels: success records and grants the purchase, fail and
        // nosure show the SDK message, and cancel or any other value does nothing more; the panel
        // closes in every case.
        switch (sdkCBResult.result)
        {
            case "success":
                PaySuc();
                break;

            case "cancel":
                break;

            case "fail":
                UIPlaza.instance.ShowTip(sdkCBResult.msg);
                break;

            case "nosure":
                UIPlaza.instance.ShowTip(sdkCBResult.msg);
                break;

            default:
                break;
        }

        this.Hide(false);
    }

    private void PaySuc()
    {
        // Reports the order with the page label, price and channel, then hides the order dialog,
        // refreshes VIP data and records the payment.
        WebInterface.instance.RecordPaySuc(m_sCurOrder, "活动页面", m_webViewMsgBuyBody.price, m_emPayType);

        UIPublicPanelOrderPay.instance.Hide(true);
        DataStorage.RefreshVipData(null);
        DataStorage.AddAnPayItem(m_webViewMsgBuyBody.price, m_webViewMsgBuyBody.subpaytype);
        // Builds an item from propid and amount so the get-item panel shows what was bought.
        GlobalDef.tagPropItemInfo propItemInfo = new GlobalDef.tagPropItemInfo();
        propItemInfo.dwPropID = (uint)m_webViewMsgBuyBody.propid;
        propItemInfo.dwCount = (uint)m_webViewMsgBuyBody.amount;
        UIPublicPanelGetItem.instance.Set(propItemInfo).Show();

        // Scene 3 asks the hall for new gold, scene 4 updates the in-game counts directly from the
        // item, and other scenes do neither.
        if (GameScene.CheckScene(3))
        {
            MsgHallDeal.instance.SendUpdateGold();
        }
        else if (GameScene.CheckScene(4))
        {
            GameLogic.instance.UpdateSelfGoldAndDiamondAndPropCount(propItemInfo);
        }
    }
}
