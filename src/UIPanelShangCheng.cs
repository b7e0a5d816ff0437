/*
 * Drives the shop panel, whose three tabs are diamond packs, gold packs and prop exchange, and
 * takes a paid purchase from tap to reward. Awake binds one scroll view, one item template and one
 * tab button to each enum value by index. Lists are fetched once through WebInterface, parsed into
 * DataStorage and built into item rows only once per type. A buy tap goes through an optional
 * real-name check, then either a channel payment or an order panel offering Alipay or WeChat. The
 * SDK result callback reaches PaySuc, which reads the goods type, count and price fields stored
 * when that purchase began.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIPanelShangCheng : UIPanelBase
{
    public enum EmShangChengType
    {
        BuyDiamond,
        BuyGold,
        ExchangeProp
    }

    private const string TAG = "UIPanelShangCheng-> ";
    private const int PAY_KIND_ID = 688;
    private const string PAY_KEY = "YOUR_PAY_KEY";
    public static UIPanelShangCheng instance;

    /// <summary>
    /// Rows built per tab type. A value above zero means that tab's rows exist and must not be
    /// built again; a type with no entry, or one whose list came back empty, is treated as not yet
    /// built.
    /// </summary>
    private Dictionary<EmShangChengType, int> m_dtyCurShowCount = new Dictionary<EmShangChengType, int>();

    Transform m_trSelfPanel;
    private Dictionary<EmShangChengType, GameObject> m_dtyGameObjItemModel = new Dictionary<EmShangChengType, GameObject>();
    private Dictionary<EmShangChengType, UIItemSCBtn> m_dtyUIItemSCBtn = new Dictionary<EmShangChengType, UIItemSCBtn>();
    private Dictionary<EmShangChengType, GameObject> m_dtyScrollRectGameObj = new Dictionary<EmShangChengType, GameObject>();

    private List<GameObject> m_liAllGameObj = new List<GameObject>();
    private List<UIItemBuyDiamond> m_liUIItemBuyDiamond = new List<UIItemBuyDiamond>();
    private List<UIItemBuyGold> m_liUIItemBuyGold = new List<UIItemBuyGold>();
    private List<UIItemExchangeProp> m_liUIItemExchangeProp = new List<UIItemExchangeProp>();

    private List<GameObject> m_liBuyDiamondItem = new List<GameObject>();
    private List<GameObject> m_liExchangeGoldItem = new List<GameObject>();
    private List<SCExchangeProp> m_liSCExchangePropData = new List<SCExchangeProp>();
    private List<GameObject> m_liExchangePropItem = new List<GameObject>();

    /// <summary>
    /// Set by BuyGoldOrDiamond and read later by PaySuc, so it always describes the most recently
    /// started purchase.
    /// </summary>
    WebInterface.EmSCGoodsType m_emSCGoodsType = WebInterface.EmSCGoodsType.GOLD; // 要兑换的商品类型

    private EmShangChengType m_emDefultSCType;   //默认类型
    private EmShangChengType m_emCurShowSCType;  //当前显示的类型

    Button m_btnExit;
    Button m_btnBlack;

    /// <summary>
    /// Set by ShowByType. When false, the ExchangeProp tab button and its scroll view are kept
    /// hidden.
    /// </summary>
    private bool m_bIsInPlaza;   // 表示是不是在大厅中打开  ExchangeProp 不能再游戏中使用

    GameObject m_goPanelDialog;   // 提示框
    Text m_txDialogBg;   // 提示框文字背景
    Text m_txDialog;    // 提示框文字

    /// <summary>
    /// Kept so that PaySuc can show the bought amount after the asynchronous payment callback
    /// returns, when the tap's arguments are no longer at hand.
    /// </summary>
    private int m_nBuyTotalCount; //要购买的鱼币或者云钻总数，给界面显示使用
    private int m_nPrice;
    private WebInterface.EmPayType m_emPayType;
    private float m_fSendGetGoldCD = 10; //获取商城鱼币数据CD时间
    /// <summary>
    /// Starting at -10 with a 10 second cooldown lets the very first request pass at any Time.time
    /// of 0 or more, because Time.time - (-10) is at least 10.
    /// </summary>
    private float m_fLastSendGetGoldTime = -10;  //上次发送获取商城鱼币数据的时间
    private float m_fSendGetDiamondCD = 10; //获取商城云钻数据CD时间
    private float m_fLastSendGetDiamondTime = -10;  //上次发送获取商城云钻数据的时间
    /// <summary>
    /// Order number from the non-channel order request. It is cleared each time a pay option is
    /// chosen and later passed to RecordPaySuc.
    /// </summary>
    private string m_sCurOrder = string.Empty;

    #region Unity event function 

    /// <summary>
    /// Resolves the nested panel hierarchy, pairs each enum value with its "ScrollView_i" and
    /// "Button_i" children by numeric index, and wires the exit buttons. Any index without a child
    /// is skipped, so that type simply has no entry in the dictionaries.
    /// </summary>
    void Awake()
    {
        instance = this;
        Transform trSelfPanel = transform.Find("PanelShangCheng");
        trSelfPanel.gameObject.SetActive(true);  //确保激活

        m_trSelfPanel = trSelfPanel.Find("PanelShangCheng");
        Transform trContent = m_trSelfPanel.Find("PanelContent");

        // Registers the panel and content with the base class before Hide is called, so the base
        // knows which objects to hide and how.
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, DG.Tweening.Ease.Linear);
        Hide(false);

        // Counts the enum's names, which is 3 here. Both loops rely on enum values running 0..n-1
        // in declaration order so that the cast (EmShangChengType)i matches the child names.
        int nSCTypeCount = Enum.GetNames(typeof(EmShangChengType)).GetLength(0);

        Transform trAllScrollView = trContent.Find("PanelScrollViewList");
        for (int i = 0; i < nSCTypeCount; i++)
        {
            Transform trScrollView = trAllScrollView.Find("ScrollView_" + i);
            if (trScrollView == null)
            {
                continue;
            }
            EmShangChengType emSCType = (EmShangChengType)i;
            GameObject goScrollView = trScrollView.gameObject;
            m_dtyScrollRectGameObj.Add(emSCType, goScrollView);

            // The first child of each scroll content is used as the row template. It is
            // deactivated so it never shows as a real row, and clones are parented beside it.
            Transform trScrollItemModel = (Transform)goScrollView.GetComponent<ScrollRect>().content.GetChild(0);
            GameObject goModel = trScrollItemModel.gameObject;
            goModel.SetActive(false);
            m_dtyGameObjItemModel.Add(emSCType, goModel);
        }

        Transform trAllScrollViewItem = trContent.Find("PanelBtnList");

        for (int i = 0; i < nSCTypeCount; i++)
        {
            Transform trScrollViewItemBtn = trAllScrollViewItem.Find("Button_" + i);
            if (trScrollViewItemBtn == null)
            {
                continue;
            }

            EmShangChengType emSCType = (EmShangChengType)i;
            GameObject goScrollViewItemBtn = trScrollViewItemBtn.gameObject;
            UIItemSCBtn uiItemSCBtn = Util.AddAnyComponent<UIItemSCBtn>(goScrollViewItemBtn);
            // Each tab button reports its own type back through OnBtnClickCallBack, which then
            // switches tabs with ShowSCData.
            uiItemSCBtn.Set(emSCType, OnBtnClickCallBack);
            m_dtyUIItemSCBtn.Add(emSCType, uiItemSCBtn);
        }

        m_btnExit = trContent.Find("ButtonExit").GetComponent<UnityEngine.UI.Button>();
        m_btnBlack = trContent.Find("ButtonBlack").GetComponent<UnityEngine.UI.Button>();

        Transform trPanelDialog = trContent.Find("PanelDialog");
        m_goPanelDialog = trPanelDialog.gameObject;
        m_txDialogBg = trPanelDialog.Find("TextBg").GetComponent<Text>();
        m_txDialog = trPanelDialog.Find("Text").GetComponent<Text>();

        // The dialog starts hidden. ShowSCData later shows it for the purchase tabs.
        HideDialog();

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });  
    }
	/// <summary>
	/// Prefetches both paid lists when the panel starts. The cooldown stamps set here mean an early
	/// tab switch within 10 seconds will not send a second request.
	/// </summary>
	void Start () 
    {
        if (!CheckDataGet(EmShangChengType.BuyDiamond))
        {
            GetShangChengData(EmShangChengType.BuyDiamond);
        }

        if (!CheckDataGet(EmShangChengType.BuyGold))
        {
            GetShangChengData(EmShangChengType.BuyGold);
        }
	}

    #endregion

    #region UI Event FUNCTION

    /// <summary>
    /// Both the exit button and the backdrop button close the panel. A key sound plays for every
    /// click routed here.
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
    }

    private void OnBtnClickCallBack(EmShangChengType emSCType)
    {
        ShowSCData(emSCType);
    }

    #endregion

    #region Public 公开函数

    /// <summary>
    /// 更新按钮显示 
    /// </summary>
    /// <param name="emSCType"></param>
    /// <param name="bCreateList"></param>
    private void UpdateBtnShowState(EmShangChengType emSCType, bool bCreateList)
    {
        // UI更新
        foreach (var dty in m_dtyUIItemSCBtn)
        {
            // Outside the plaza, the prop-exchange tab is hidden whatever type is requested. Every
            // other tab is shown, and only the current one is made unclickable.
            if (!m_bIsInPlaza && dty.Key == EmShangChengType.ExchangeProp)
            {
                dty.Value.SetShowState(false);
            }
            else
            {
                dty.Value.SetShowState(true);
                dty.Value.SetClickState(dty.Key != emSCType);
            }
        }

        foreach (var dty in m_dtyScrollRectGameObj)
        {
            if (!m_bIsInPlaza && dty.Key == EmShangChengType.ExchangeProp)
            {
                dty.Value.SetActive(false);
            }
            else
            {
                dty.Value.SetActive(dty.Key == emSCType);

                // Rows are built here only when the caller asks for it. ShowSCData passes false
                // and builds them itself after its data check.
                if (dty.Key == emSCType && bCreateList)
                {
                    CheckItemListCreate(emSCType);
                }
            }
        }
    }

    /// <summary>
    /// Public entry point that opens the panel on a given tab. bPlaza must be set before
    /// ShowSCData, because UpdateBtnShowState reads it.
    /// </summary>
    public void ShowByType(EmShangChengType emSCType, bool bPlaza = true)
    {
        Show();

        m_bIsInPlaza = bPlaza;
        ShowSCData(emSCType);
    }

    /// <summary>
    /// Switches the visible tab, then either builds the rows or starts a fetch. When a fetch is
    /// needed it returns early, so no statistic is recorded for that switch; the fetch callback
    /// builds the rows itself later.
    /// </summary>
    public void ShowSCData(EmShangChengType emSCType)
    {
        if (emSCType != EmShangChengType.ExchangeProp)
        {
            ShowDialog("游戏账号每日充值限额500元，每日限充20次，每月充值限额5000元，超额则无法继续充值，请合理安排时间，享受健康生活");
        }
        else
        {
            HideDialog();
        }

        // 更新所有项按钮显示
        UpdateBtnShowState(emSCType, false);

        m_emCurShowSCType = emSCType;

        // ExchangeProp always counts as fetched, so only the two paid tabs can take the fetch
        // branch.
        if (!CheckDataGet(emSCType))
        {
            GetShangChengData(emSCType);
            return;
        }
        else
        {
            CheckItemListCreate(emSCType);
        }

        if (emSCType == EmShangChengType.BuyDiamond)
        {
            DataeyeStatistic.Record("大厅-商城-云钻");
        }
        else if (emSCType == EmShangChengType.BuyGold)
        {
            DataeyeStatistic.Record("大厅-商城-鱼币");
        }
        else if (emSCType == EmShangChengType.ExchangeProp)
        {
            DataeyeStatistic.Record("大厅-商城-道具");
        }
    }

    #endregion

    #region Item 显示列表相关

    /// <summary>
    /// 创建一个Item项
    /// </summary>
    /// <param name="emSCType"></param>
    private GameObject CreateAnItemObj(EmShangChengType emSCType)
    {
        // Clones the type's template under the same parent and resets scale and local z, so the
        // clone sits flat in the list layout. A type without a template throws instead of
        // returning null.
        if (m_dtyGameObjItemModel.ContainsKey(emSCType))
        {
            GameObject goItem = (GameObject)Instantiate(m_dtyGameObjItemModel[emSCType]);
            goItem.transform.SetParent(m_dtyGameObjItemModel[emSCType].transform.parent);
            goItem.transform.localScale = Vector3.one;
            Vector3 vPos = goItem.transform.localPosition;
            vPos.z = 0;
            goItem.transform.localPosition = vPos;
            goItem.SetActive(true);
            return goItem;
        }
        else
        {
            throw new Exception("UIPanelShangCheng-> model not found:" + emSCType);
        }
    }

    /// <summary>
    /// 检测米物品列表是否创建了
    /// </summary>
    /// <param name="emSCType"></param>
    private void CheckItemListCreate(EmShangChengType emSCType)
    {
        //是否己创建过显示的项
        int nCreateCount = 0;
        // Builds the rows for one tab from DataStorage the first time it has data. On later calls
        // it only refreshes the purchase state of the existing diamond and gold rows.
        bool bInDty = false;
        if (m_dtyCurShowCount.ContainsKey(emSCType))
        {
            nCreateCount = m_dtyCurShowCount[emSCType];
            bInDty = true;
        }

        // Any positive stored count returns here, even for the prop tab, whose rows are not kept
        // in any list for refreshing.
        if (nCreateCount > 0) //若大于0，表示己创建过了
        {
            UpdataItemPayedState();
            return;
        }

        int nNewCreateCount = 0;
        // Each row gets its index in the source list, which BuyGoldOrDiamond later uses to look up
        // the price and product id in that same list.
        if (emSCType == EmShangChengType.BuyDiamond)
        {
            List<PayItemGold> liShow = DataStorage.SCPayDiamondList;
            nNewCreateCount = liShow.Count;
            m_liUIItemBuyDiamond.Clear();
            for (int i = 0; i < nNewCreateCount; i++)
            {
                UIItemBuyDiamond uiItem = Util.AddAnyComponent<UIItemBuyDiamond>(CreateAnItemObj(emSCType));
                uiItem.Set(i, liShow[i], OnClickBuyDiamondCallBack);
                m_liUIItemBuyDiamond.Add(uiItem);
            }
        }
        else if (emSCType == EmShangChengType.BuyGold)
        {
            List<PayItemGold> liShow = DataStorage.SCPayGoldList;
            nNewCreateCount = liShow.Count;
            m_liUIItemBuyGold.Clear();
            for (int i = 0; i < nNewCreateCount; i++)
            {
                UIItemBuyGold uiItem = Util.AddAnyComponent<UIItemBuyGold>(CreateAnItemObj(emSCType));
                uiItem.Set(i, liShow[i], OnClickBuyGoldCallBack);
                m_liUIItemBuyGold.Add(uiItem);
            }
        }
        else if (emSCType == EmShangChengType.ExchangeProp)
        {
            List<GlobalDef.tagPropItem> liCanBuySys = new List<GlobalDef.tagPropItem>();           //系统兑换地方(商城)
            List<GlobalDef.tagPropItem> liCanBuySysByGold = new List<GlobalDef.tagPropItem>();     //系统兑换地方(商城)

            // Gold-buyable props are gathered only when the global flag allows it. A prop marked
            // for both gold and system purchase gets two rows.
            if (Constant.s_bCanBuyLeiByGold)
            {
                for (int i = 0; i < DataStorage.PropItemDty.Count; i++)
                {
                    GlobalDef.tagPropItem tagPropItem = DataStorage.PropItemDty.Values[i];
                    if (tagPropItem.cbCanBuySysByGold > 0)
                    {
                        liCanBuySysByGold.Add(tagPropItem);
                    }
                }
            }

            for (int i = 0; i < DataStorage.PropItemDty.Count; i++)
            {
                GlobalDef.tagPropItem tagPropItem = DataStorage.PropItemDty.Values[i];
                if (tagPropItem.cbCanBuySys > 0)
                {
                    liCanBuySys.Add(tagPropItem);
                }
            }

            // IDs run on across both groups. For example, with 2 gold rows and 3 system rows, the
            // IDs are 0 and 1 for gold and 2, 3 and 4 for system.
            nNewCreateCount = liCanBuySysByGold.Count + liCanBuySys.Count;
            int nItemID = 0;

            for (int i = 0; i < liCanBuySysByGold.Count; i++)
            {
                CreateUIItemExchangeProp(nItemID++, true, liCanBuySysByGold[i]);
            }
            for (int i = 0; i < liCanBuySys.Count; i++)
            {
                CreateUIItemExchangeProp(nItemID++, false, liCanBuySys[i]);
            }
        }

        // The dictionary entry may already exist with 0 after an earlier empty build, so it is
        // updated in place rather than added twice.
        if (bInDty)
        {
            m_dtyCurShowCount[emSCType] = nNewCreateCount;
        }
        else
        {
            m_dtyCurShowCount.Add(emSCType, nNewCreateCount);
        }
    }

    /// <summary>
    /// Builds one prop row whose callbacks open the explanation dialog or the prop purchase panel.
    /// bGold tells the row which purchase route it represents.
    /// </summary>
    private void CreateUIItemExchangeProp(int nItemID, bool bGold, GlobalDef.tagPropItem PropItem)
    {
        UIItemExchangeProp uiItem = Util.AddAnyComponent<UIItemExchangeProp>(CreateAnItemObj(EmShangChengType.ExchangeProp));
        uiItem.Set(nItemID, bGold, PropItem, OnShowExplainCallBack, OnClickExchangePropCallBack);                      
    }

    /// <summary>
    /// 点击购买云钻回调
    /// </summary>
    /// <param name="iItemID"></param>
    private void OnClickBuyDiamondCallBack(int iItemID, int nTotalCount)
    {
        CheckPay(WebInterface.EmSCGoodsType.DIAMOND, iItemID, nTotalCount);
    }
    /// <summary>
    /// 点击购买鱼币回调
    /// </summary>
    /// <param name="iItemID"></param>
    private void OnClickBuyGoldCallBack(int iItemID, int nTotalCount)
    {
        CheckPay(WebInterface.EmSCGoodsType.GOLD, iItemID, nTotalCount);
    }

    private void OnClickExchangePropCallBack(int nPropID, bool bGold)
    {
        // The tapped id is checked against PropItemDty again, so an id missing from it does
        // nothing. The prop name bytes are converted only to tag the statistic.
        if (DataStorage.PropItemDty.ContainsKey(nPropID))
        {
            UIPanelSCPropBuy.instance.Show(bGold, DataStorage.PropItemDty[nPropID]);
            string szName = DataConvert.ByteToString(DataStorage.PropItemDty[nPropID].szName, true);
            DataeyeStatistic.Record("大厅-商城-道具-" + szName);
        }
    }

    private void OnShowExplainCallBack(string sText)
    {
        ShowDialog(sText);
    }

    /// <summary>
    /// The same text goes to both the background Text and the front Text, so the two always match.
    /// </summary>
    private void ShowDialog(string sText)
    {
        m_goPanelDialog.SetActive(true);
        m_txDialogBg.text = sText;
        m_txDialog.text = sText;
    }

    private void HideDialog()
    {
        m_goPanelDialog.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The base Show runs only when the panel is hidden, which avoids replaying it for a panel
    /// already on screen. The display statistic is recorded on every call.
    /// </summary>
    public override void Show()
    {
        if (!ShowState)
        {
            base.Show();
        }

        DataeyeStatistic.Record("大厅-商城-显示");
    }

    //更新鱼币钻石数量
    public void UpdateGoldAndDiamondNum()
    {

    }

    #region WEB

    /// <summary>
    /// 获取商城商品数据
    /// </summary>
    /// <param name="emSCType"></param>
    public void GetShangChengData(EmShangChengType emSCType)
    {      
        // Only BuyGold and BuyDiamond are fetched. Any other type returns without a request, and
        // each paid type has its own 10 second cooldown. For example, a call at t=3 sends and
        // stamps 3, and a call at t=8 is skipped because 5 < 10.
        if (emSCType == EmShangChengType.BuyGold)
        {
            if (Time.time - m_fLastSendGetGoldTime < m_fSendGetGoldCD)
            {
                Debug.Log("获取商城鱼币数据冷却中");
                return;
            }
            m_fLastSendGetGoldTime = Time.time;

            WebInterface.instance.GetShangChengData(WebInterface.EmSCGoodsType.GOLD, WebInterface.EmPayType.ALI, (System.Action<string>)((string sSucResult) =>
            {
                // The parser fills the shared DataStorage list through ref and returns an empty
                // string on success. Only then is the fetched flag set and the row list built.
                string sError = ReadXML.ReadSCPayGold(sSucResult, ref DataStorage.SCPayGoldList);
                if (sError.Equals(string.Empty))
                {
                    DataStorage.HasGotPayGoldList = true;
                    // Builds the rows for the fetched type even when another tab is on screen.
                    // Nothing is built if a fetch fails, and a later attempt waits for the
                    // cooldown.
                    CheckItemListCreate(emSCType);
                }
                else
                {
                    Debug.Log("UIPanelShangCheng-> 获取商城鱼币数据失败：" + sError);
                    UIPublicSmallTip.instance.AddMsg("获取商城鱼币数据失败：" + sError);
                }
            }), (System.Action<string>)((string sFailResult) =>
            {
                Debug.Log("UIPanelShangCheng-> 获取商城鱼币数据失败：" + sFailResult);
                UIPublicSmallTip.instance.AddMsg("获取商城鱼币数据失败：" + sFailResult);
            }));
        }
        else if (emSCType == EmShangChengType.BuyDiamond)
        {
            if (Time.time - m_fLastSendGetDiamondTime < m_fSendGetDiamondCD)
            {
                Debug.Log("获取商城云钻数据冷却中");
                return;
            }
            m_fLastSendGetDiamondTime = Time.time;

            WebInterface.instance.GetShangChengData(WebInterface.EmSCGoodsType.DIAMOND, WebInterface.EmPayType.ALI, (System.Action<string>)((string sSucResult) =>
            {
                string sError = ReadXML.ReadSCPayGold(sSucResult, ref DataStorage.SCPayDiamondList);
                if (sError.Equals(string.Empty))
                {
                    DataStorage.HasGotPayDiamondList = true;
                    CheckItemListCreate(emSCType);
                }
                else
                {
                    Debug.Log("UIPanelShangCheng-> 获取商城云钻数据失败：" + sError);
                    UIPublicSmallTip.instance.AddMsg("获取商城云钻数据失败：" + sError);
                }
            }), (System.Action<string>)((string sFailResult) =>
            {
                Debug.Log("UIPanelShangCheng-> 获取商城云钻数据失败：" + sFailResult);
                UIPublicSmallTip.instance.AddMsg("获取商城云钻数据失败：" + sFailResult);
            }));
        }
    }

    /// <summary>
    /// When scene real-name checking is on and the user is not yet verified, the verification panel
    /// comes first. Otherwise the purchase starts at once.
    /// </summary>
    private void CheckPay(WebInterface.EmSCGoodsType emSCGoodsType, int nItemID, int nTotalCount)
    {
        if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
        {
            UIPanelShiMingRenZheng.instance.Show((System.Action<bool>)((bool bFlag) =>
            {
                if (bFlag)//开始支付
                {
                    BuyGoldOrDiamond(emSCGoodsType, nItemID, nTotalCount);
                }
                else
                {
                    // A cancelled verification blocks the purchase only when IsForceRealName is 1.
                    // With any other value the purchase goes on exactly as it would after a
                    // success.
                    if (DataStorage.IsForceRealName == 1) //强制支付，取消导致不能支付
                    {
                        return;
                    }
                    else
                    {
                        BuyGoldOrDiamond(emSCGoodsType, nItemID, nTotalCount);
                    }
                }
            }));
        }
        else
        {
            BuyGoldOrDiamond(emSCGoodsType, nItemID, nTotalCount);
        }
    }

    private void BuyGoldOrDiamond(WebInterface.EmSCGoodsType emSCGoodsType, int nItemID, int nTotalCount)
    {
        // These fields survive into PaySuc, which runs from an SDK callback, so a newer purchase
        // overwrites them.
        m_emSCGoodsType = emSCGoodsType;

        m_nBuyTotalCount = nTotalCount;

        List<PayItemGold> liCurList;
        WebInterface.EmSubPayType emSubPayType;
        UIPublicPanelOrderPay.EmItemType emItemType = UIPublicPanelOrderPay.EmItemType.Diamond;
        string sPayName = string.Empty;
        if (m_emSCGoodsType == WebInterface.EmSCGoodsType.GOLD)
        {
            liCurList = DataStorage.SCPayGoldList;
            emSubPayType = WebInterface.EmSubPayType.GOLD;
            emItemType = UIPublicPanelOrderPay.EmItemType.Gold;
            // Gold names use whole units of 10000 with integer division. For example, 250000 shows
            // "25万 鱼币" and 15000 shows "1万 鱼币". Diamond names use the raw count.
            sPayName = (nTotalCount / 10000).ToString() + "万 鱼币";
        }
        else
        {
            liCurList = DataStorage.SCPayDiamondList;
            emSubPayType = WebInterface.EmSubPayType.DIAMOND;
            emItemType = UIPublicPanelOrderPay.EmItemType.Diamond;
            sPayName = (nTotalCount).ToString() + " 云钻";
        }

        // An index beyond the current list stops the purchase quietly, for example when the row
        // was built from an older list.
        if (nItemID >= liCurList.Count)
        {
            return;
        }

        // The price is cast to int before the check, so any amount that becomes 0 or less stops
        // the purchase with a tip.
        m_nPrice = (int)liCurList[nItemID].amount;//RMB显示
        string nProdID = liCurList[nItemID].id;
        Debug.Log("str_IAPProdID::" + nProdID);

        if (m_nPrice <= 0)
        {
            UIPublicSmallTip.instance.AddMsg("支付价格错误:" + liCurList[nItemID].amount);
            return;
        }

        if (m_emSCGoodsType == WebInterface.EmSCGoodsType.GOLD)
        {
            DataeyeStatistic.Record("大厅-商城-鱼币-" + m_nPrice);
        }
        else
        {
            DataeyeStatistic.Record("大厅-商城-云钻-" + m_nPrice);
        }

        // 渠道支付
        if (Constant.s_nQudaoVersion == 1)
        {
            // Channel builds request an order from the server and pay through the channel SDK,
            // then return without showing the order panel.
            WebInterface.instance.RequestQuDaoPay((int)GlobalUnits.s_gUserData.dwUserID, Constant.s_nQuDaoPayType, m_nPrice, PAY_KIND_ID, (int)emSubPayType, PAY_KEY, (System.Action<RequestPayResult>)((RequestPayResult orderInfo) =>
            {
                // The result callback is registered only after the order exists, just before the
                // SDK pay call that will invoke it.
                SDKFunction.instance.AcQuDaoPayResult = new System.Action<SDKCBResult>(PayResult);
                string sOrder = orderInfo.OrderNum;
                QuDaoHelper.instance.PayWithQudao((int)emSubPayType, Constant.s_nQuDaoPayType, sOrder, m_nPrice, nTotalCount, GlobalUnits.s_gUserData.dwUserID.ToString(), sPayName);
            }),
            (System.Action<string>)((string sResult) =>
            {
                PayFail(sResult);
            }));

            Debug.Log("进入渠道 pay");
            return;
        }

        //非渠道支付 支持微信支付
        //支付选择
        UIPublicPanelOrderPay.instance.Set(emItemType, sPayName, m_nPrice, (System.Action<UIPublicPanelOrderPay.EmPaySelect>)((UIPublicPanelOrderPay.EmPaySelect emPaySelect) =>
        {
            // Runs once the user picks a payment option. GiveUp ends the purchase before the
            // keep-out cover is shown or any order is requested.
            m_sCurOrder = string.Empty;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
            {
                return;
            }
            UIPublicPanelKeepOut.instance.Show();
            // Starts at ALI so that any selection other than ALi or WX still sends a valid pay
            // type to RequestPay.
            m_emPayType = WebInterface.EmPayType.ALI;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
            {
                m_emPayType = WebInterface.EmPayType.ALI;
            }
            else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
            {
                m_emPayType = WebInterface.EmPayType.WX;
            }

            DataeyeStatistic.Record("大厅-商城-下单");

            //请求支付订单
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, PAY_KIND_ID, (int)emSubPayType, PAY_KEY, (System.Action<RequestPayResult>)((RequestPayResult orderInfo) =>
            {
                // The Alipay or WeChat SDK callback is registered before the matching order
                // request, so the result can reach PayResult. A selection other than ALi or WX
                // requests an order but starts no SDK payment.
                m_sCurOrder = orderInfo.OrderNum;
                switch (emPaySelect)
                {
                    case UIPublicPanelOrderPay.EmPaySelect.ALi:
                        {
                            SDKFunction.instance.AcAliPayResult = new System.Action<SDKCBResult>(PayResult);
                            WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, (System.Action<string>)((string sResult) =>
                            {
                                PayFail(sResult);
                            }));
                        }
                        break;
                    case UIPublicPanelOrderPay.EmPaySelect.WX:
                        {
                            SDKFunction.instance.AcWXPayResult = new System.Action<SDKCBResult>(PayResult);
                            WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_nPrice, (System.Action<string>)((string sResult) =>
                            {
                                PayFail(sResult);
                            }));

                        }
                        break;
                }
            }),
            (System.Action<string>)((string sResult) =>
            {
                PayFail(sResult);
            }));
        })).Show();
    }

    /// <summary>
    /// Removes the keep-out cover raised for the order and shows the failure text in a tip panel.
    /// </summary>
    private void PayFail(string sFail)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail, null, false);
    }

    /// <summary>
    /// 支付结果
    /// </summary>
    /// <param name="sdkCBResult"></param>
    private void PayResult(SDKCBResult sdkCBResult)
    {
        // The keep-out cover is removed for every result. Only "success" grants the purchase,
        // "cancel" does nothing else, and any other unlisted result string is ignored.
        UIPublicPanelKeepOut.instance.Hide(true);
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
        }
    }

    public void IAPPaySucess() 
    {
        PaySuc();
    }

    /// <summary>
    /// 检查该类型数据是否已获取
    /// </summary>
    /// <param name="emSCType"></param>
    /// <returns></returns>
    private bool CheckDataGet(EmShangChengType emSCType)
    {
        // Paid lists count as fetched once their fetch succeeded. The prop tab reads local prop
        // data, so it always reports true.
        switch (emSCType)
        {
            case EmShangChengType.BuyDiamond:
                return DataStorage.HasGotPayDiamondList;
            case EmShangChengType.BuyGold:
                return DataStorage.HasGotPayGoldList;
            case EmShangChengType.ExchangeProp:
                return true;
        }

        return true;
    }

    /// <summary>
    /// 更新支付相关的显示
    /// </summary>
    public void UpdataPayedState()
    {
        // Refreshes row state only while the panel is showing. A hidden panel's rows are refreshed
        // by CheckItemListCreate the next time it is opened.
        if (!this.ShowState)
        {
            return;
        }
        UpdataItemPayedState();
    }

    /// <summary>
    /// Refreshes only the diamond and gold rows, since they are the ones whose display depends on
    /// past payments.
    /// </summary>
    private void UpdataItemPayedState()
    {
        int nListCount = m_liUIItemBuyDiamond.Count;
        for (int i = 0; i < nListCount; i++)
        {
            m_liUIItemBuyDiamond[i].UpdataActivity();
        }

        nListCount = m_liUIItemBuyGold.Count;
        for (int i = 0; i < nListCount; i++)
        {
            m_liUIItemBuyGold[i].UpdataActivity();
        }
    }

    /// <summary>
    /// Applies a confirmed payment: it records the payment, refreshes rows, shows the reward,
    /// updates currency for the current scene and reports the order. All values come from fields
    /// set when the purchase began.
    /// </summary>
    private void PaySuc()
    {
        UIPublicPanelOrderPay.instance.Hide(true);
        DataStorage.RefreshVipData(null);
        DataeyeStatistic.Record("大厅-商城-支付成功");

        // Any goods type other than DIAMOND is recorded as a GOLD payment for the price stored in
        // m_nPrice.
        WebInterface.EmSubPayType result = (m_emSCGoodsType == WebInterface.EmSCGoodsType.DIAMOND) ? WebInterface.EmSubPayType.DIAMOND : WebInterface.EmSubPayType.GOLD;
        DataStorage.AddAnPayItem(m_nPrice, (int)result);

        UpdataPayedState();

        GlobalDef.tagPropItemInfo PropItemInfo = new GlobalDef.tagPropItemInfo();
        string sGoodsName = string.Empty;

        // The reward item uses prop id 1 for diamonds and 0 for gold, with the stored total as its
        // count. Any other goods type returns before any display or update.
        if (m_emSCGoodsType == WebInterface.EmSCGoodsType.DIAMOND)
        {
            PropItemInfo.dwPropID = (uint)1;
            PropItemInfo.dwCount = (uint)m_nBuyTotalCount;
            sGoodsName = "云钻";
        }
        else if (m_emSCGoodsType == WebInterface.EmSCGoodsType.GOLD)
        {
            PropItemInfo.dwPropID = (uint)0;
            PropItemInfo.dwCount = (uint)m_nBuyTotalCount;
            sGoodsName = "鱼币";
        }
        else
        {
            return;
        }

        // The reward panel is skipped only on Android when the channel result flag is 1. In every
        // other case it is shown.
        if (Constant.s_nQuDaoShowResult == 1 && Application.platform == RuntimePlatform.Android)
        {

        }
        else
        {
            UIPublicPanelGetItem.instance.Set(PropItemInfo).Show();
        }

        UIPublicPanelKeepOut.instance.Hide(true);

        //金额物品有变
        if (GameScene.CheckScene(3))
        {
            // Scene 3 asks once for the latest gold, and channel builds add a timed series of
            // repeat requests.
            MsgHallDeal.instance.SendUpdateGold();

            // 渠道一 购买成功后端会有延时情况。需要多次刷新购买
            if (Constant.s_nQudaoVersion == 1)
            {
                // With arguments (1, 3, 3) the coroutine sends at 1 second and then at 4, 7 and 10
                // seconds, four requests in total.
                StartCoroutine(IEDelaySendUpdateGold(1, 3, 3));
            }
        }
        else if (GameScene.CheckScene(4))
        {
            if (Constant.s_nQuDaoSiteid == 99 && Constant.s_nQudaoVersion == 1)
            {
                // 特殊需求，游戏中需要延时多次刷新道具。
                StartCoroutine(IEDelaySendUpdateGold(1, 3, 3));
            }
            else
            {
                // In scene 4 the in-game totals are updated straight from the reward item, unless
                // the channel build with site id 99 is running, which polls instead.
                GameLogic.instance.UpdateSelfGoldAndDiamondAndPropCount(PropItemInfo);
            }
        }

        // Reports the order with a label built from the goods name. m_sCurOrder holds whatever
        // order number the last non-channel order request stored.
        WebInterface.instance.RecordPaySuc(m_sCurOrder, "商城" + sGoodsName, m_nPrice, m_emPayType);
    }

    /// <summary>
    /// Waits fFirstDelay seconds and sends once, then sends nTime more times, each after fDelayPer
    /// seconds. A nTime of 0 sends only the first request.
    /// </summary>
    private IEnumerator IEDelaySendUpdateGold(float fFirstDelay, float fDelayPer, int nTime)
    {
        yield return new WaitForSeconds(fFirstDelay);
        MsgHallDeal.instance.SendUpdateGold();
 
        for (int i = 0; i < nTime; i++)
        {
            yield return new WaitForSeconds(fDelayPer);
            MsgHallDeal.instance.SendUpdateGold();
        }
    }

    #endregion

}
