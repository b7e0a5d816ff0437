/*
 * Sells a one-off gift pack: the panel shows the first entry of
 * DataStorage.ListZhiShengLiBaoNotGotPrice, looks up that entry's items in
 * s_arrdicZhiShengLiBaoInfo by its current price, and builds one item view per prop. The pay
 * button first passes a real-name check, then takes one of two routes. If s_nQudaoVersion is 1, it
 * takes channel payment. Otherwise an order panel lets the player pick Alipay or WeChat, after
 * which a server order is requested and handed to the matching SDK call. Before each SDK payment
 * starts, an SDKFunction result handler is pointed at PayResult. On success, PaySuc updates local
 * purchase, prop and bullet data, shows the rewards and asks the server to refresh. The order
 * fields written in Pay are read back in PaySuc, so they describe only the latest order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using static GlobalDef;
using RENLADOR;

/// <summary>
/// 直升礼包
/// </summary>
public class UIPanelZhiShengLiBao : UIPanelBase {

    private const string TAG = "UIPanelZhiShengLiBao-> ";
	private static UIPanelZhiShengLiBao _instance;

    /// <summary>
    /// Filled in SetAndShow from the count of the pack's second item and added to the player's
    /// bullet value in PaySuc.
    /// </summary>
    private uint m_nCannonCost = 0;
	private Transform m_trSelfPanel;	// 面板对象
	private Button m_btnPay;
    private Button m_btnExit;
    private Button m_btnBlack;
    private ChildList m_CLRMBCount;
    private ChildList m_CLRate;
    private GameObject m_goItemProp;
    private Text m_txButtomPrice;
    private Text m_txYuanJia;
	/// <summary>
	/// Passed only to the channel payment call.
	/// </summary>
	private int m_nZhiChongRate = 5;
	
    /// <summary>
    /// Props of the displayed pack; SetAndShow fills it, and PaySuc uses it both for the reward
    /// popup and for the local prop update.
    /// </summary>
    private List<tagPropItemInfo> m_liZhiShengItem = new List<tagPropItemInfo>();
    private List<GameObject> m_liGoZhiShengItem = new List<GameObject>();

    // 订单寄存
    private WebInterface.EmPayType m_emPayType;
    private int m_nPrice;
    private int m_nSubPayType;
    /// <summary>
    /// Used as the product name in the order panel, in channel payment and in the success record.
    /// </summary>
    private string m_sPayName = "直升礼包";
    private string m_sCurOrder = string.Empty;

    public static UIPanelZhiShengLiBao instance
    {
        get
        {
            // Init runs on every read but does its work only once; Awake must already have set
            // _instance first.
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

    private bool m_bInited = false;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (m_bInited) return;
        m_bInited = true;

		m_trSelfPanel = transform.FindChild("PanelZhiShengLiBao");
		// If the panel child is not found, it is instantiated from the prefab, parented here,
		// centred and sized 1284x742.
		if ( null == m_trSelfPanel )	// 面板对象还没实例化
		{
			GameObject goPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelZhiShengLiBao");
			GameObject goCreate = GameObject.Instantiate(goPanel);
			goCreate.SetActive(false);
			goCreate.name = "PanelZhiShengLiBao";
			goCreate.transform.SetParent(transform);
			goCreate.transform.localScale = Vector3.one;
			RectTransform trt = goCreate.GetComponent<RectTransform>();
			trt.anchorMin = new Vector2(0.5f,0.5f);
			trt.anchorMax = new Vector2(0.5f,0.5f);
			trt.sizeDelta = new Vector2(1284,742);
			trt.anchoredPosition3D=new Vector3(0,0,0);
			m_trSelfPanel = goCreate.transform;
		}

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);

        m_btnBlack      = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit       = trContent.FindChild("ButtonExit").GetComponent<Button>();


        Transform trVipPay      = trContent.FindChild("PanelVipPay");
        m_txButtomPrice = trContent.FindChild("TextButtom").GetComponent<Text>();
        m_txYuanJia     = trContent.FindChild("TextYuanjia").GetComponent<Text>();

        m_CLRMBCount = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelRMB").gameObject);
        m_CLRate     = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelPaoBei").gameObject);
        m_goItemProp = trContent.FindChild("PanelProItemList").FindChild("Item").gameObject;
        // The template item stays inactive; CreateItemList clones it into the same parent.
        m_goItemProp.SetActive(false);
        m_liZhiShengItem.Clear();
        m_btnPay = trContent.FindChild("ButtonPay").GetComponent<Button>();
        Hide(false);

        m_btnPay.onClick.AddListener(
            delegate ()
            {
                OnClick(m_btnPay);
            }
        );
        m_btnExit.onClick.AddListener(
            delegate ()
            {
                OnClick(m_btnExit);
            }
        );
        m_btnBlack.onClick.AddListener(
            delegate ()
            {
                OnClick(m_btnBlack);
            }
        );
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // The exit button and the black backdrop both close the panel and then run the hide
        // callback at once, without delay.
        if ((btn == m_btnExit) || (btn == m_btnBlack))
        {
            Hide(true);
            HideCallBack();
        }
        else if (btn == m_btnPay)
        {
            DataeyeStatistic.Record("大厅-直升礼包-购买");
            CheckPay();
        }
    }

    public override void Show()
    {
        // With no unbought entry the panel is not shown at all, which also keeps SetAndShow from
        // indexing an empty list.
        if (DataStorage.ListZhiShengLiBaoNotGotPrice.Count <= 0)
        {
            Debug.Log("直升炮台礼包配置有误");
            return;
        }
        SetAndShow(0);
        base.Show();
        DataeyeStatistic.Record("大厅-直升礼包-显示");
    }

    // 设置数据
    private void SetAndShow( int nZhiShengID)
    {
        // The current price always comes from entry 0, while the original price comes from entry
        // nZhiShengID; Show passes 0, so both read the same entry.
        int nCurZhiShengItemPrice = DataStorage.ListZhiShengLiBaoNotGotPrice[0].nNowPrice;
        Debug.Log("nCurZhiShengItemPrice::" + nCurZhiShengItemPrice);
        // Prices without a matching item list only log, leaving the texts and items from any
        // earlier showing in place.
        if (DataStorage.s_arrdicZhiShengLiBaoInfo.ContainsKey(nCurZhiShengItemPrice))
        {
            m_txButtomPrice.text = "惊爆价XXX元!".Replace("XXX", nCurZhiShengItemPrice.ToString());
            m_txYuanJia.text = DataStorage.ListZhiShengLiBaoNotGotPrice[nZhiShengID].nOriginalPrice.ToString() + "元" ;
            m_CLRMBCount.SetList(nCurZhiShengItemPrice.ToString(), AssetsLoadCtr.s_dtyTeHuiLiBaoNumSp);

            // Element 1 of the item list supplies the number shown in PanelPaoBei, so each
            // configured list needs at least two entries.
            m_nCannonCost = DataStorage.s_arrdicZhiShengLiBaoInfo[nCurZhiShengItemPrice][1].dwCount; 
            m_CLRate.SetList(DataStorage.s_arrdicZhiShengLiBaoInfo[nCurZhiShengItemPrice][1].dwCount.ToString(), AssetsLoadCtr.s_dtyTeHuiLiBaoNumSp);
            // The old data and views are cleared before the rebuild, so repeated Show calls do not
            // stack items.
            m_liZhiShengItem.Clear();
            ClearItemList(); 
            for (int i = 0; i < DataStorage.s_arrdicZhiShengLiBaoInfo[nCurZhiShengItemPrice].Count; i++)
            {
                m_liZhiShengItem.Add(DataStorage.s_arrdicZhiShengLiBaoInfo[nCurZhiShengItemPrice][i]);
            }
            CreateItemList();
        }
        else
        {
            Debug.Log("特惠礼包不包含这个价位：：" + nCurZhiShengItemPrice);
            return;
        }

    }

    private void ClearItemList()
    {
        if (m_liGoZhiShengItem != null)
        {
            foreach (var goItem in m_liGoZhiShengItem)
            {
                if(goItem)
                {
                    Destroy(goItem);
                }
            }
            m_liGoZhiShengItem.Clear();
        }
    }

    /// <summary>
    /// Creates one view per stored prop, numbering them 0, 1, 2 in list order.
    /// </summary>
    private void CreateItemList()
    {
        int nCount = 0;
        foreach (var item in m_liZhiShengItem)
        {
            GameObject goItem = GameObject.Instantiate(m_goItemProp);
            goItem.transform.SetParent(m_goItemProp.transform.parent);
            goItem.transform.localScale = Vector3.one;
            goItem.SetActive(true);
            m_liGoZhiShengItem.Add(goItem);
            UIItemTeHui itemTeHui = Util.AddAnyComponent<UIItemTeHui>(goItem);
            itemTeHui.Set(nCount++, (int)item.dwPropID, (int)item.dwCount);
        }
    }
    // 验证 实名 -》 支付
    private void CheckPay()
    {
        // The check applies only when the scene switch is on and the player is unverified; a
        // failed verification still pays, unless IsForceRealName is 1.
        if (DataStorage.SceneOnOffPayShiMing && (false == DataStorage.AlreadyShiMingRenZheng))
        {
            UIPanelShiMingRenZheng.instance.Show(delegate (bool bFlag)
            {
                if (bFlag)
                {
                    Pay();
                }
                else
                {
                    if (DataStorage.IsForceRealName == 1)	// 强制实名
                    {
                        return;
                    }
                    Pay();
                }
            });
        }
        else
        {
            Pay();
        }
    }

    private void Pay()
    {
        // Price and commodity ID are read again from entry 0 at pay time; PaySuc later uses these
        // same values.
        m_nPrice = DataStorage.ListZhiShengLiBaoNotGotPrice[0].nNowPrice;
        m_nSubPayType = DataStorage.ListZhiShengLiBaoNotGotPrice[0].nCommodityID;
        Debug.Log("m_nSubPayType::" + m_nSubPayType);
        // 渠道支付
        if (Constant.s_nQudaoVersion == 1)
        {
            // Channel route: the server creates the order, then QuDaoHelper pays with its order
            // number; the early return skips the order panel.
            WebInterface.instance.RequestQuDaoPay( (int)GlobalUnits.s_gUserData.dwUserID,
                                Constant.s_nQuDaoPayType,
                                m_nPrice,
                                688,
                                m_nSubPayType,
                                "PAY_SIGN_KEY_PLACEHOLDER",
                                (orderInfo) =>
                                {
                                    // The handler is set before payment starts so the channel SDK
                                    // result reaches PayResult.
                                    SDKFunction.instance.AcQuDaoPayResult = PayResult;
                                    string orderID = orderInfo.OrderNum;
                                    QuDaoHelper.instance.PayWithQudao(m_nSubPayType, Constant.s_nQuDaoPayType, orderID, m_nPrice, m_nZhiChongRate, GlobalUnits.s_gUserData.dwUserID.ToString(), m_sPayName);
                                },
                                (sResult) =>
                                {
                                    PayFail(sResult);
                                }
                                );
            
            Debug.Log("进入渠道pay");

            return;
        }

        // The order-panel callback first clears the previous order number; GiveUp stops here.
        UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, m_sPayName, m_nPrice, delegate (UIPublicPanelOrderPay.EmPaySelect emPaySelect)
        {
            m_sCurOrder = string.Empty;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
            {
                return;
            }
            // Any selection other than WX is recorded as ALI.
            m_emPayType = WebInterface.EmPayType.ALI;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
            {
                m_emPayType = WebInterface.EmPayType.ALI;
            }
            else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
            {
                m_emPayType = WebInterface.EmPayType.WX;
            }
            DataeyeStatistic.Record("大厅-直升礼包-下单");
            // The blocking overlay stays up while the order is pending; PayFail or PayResult hides
            // it.
            UIPublicPanelKeepOut.instance.Show();
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, 688, m_nSubPayType, "PAY_SIGN_KEY_PLACEHOLDER", delegate (RequestPayResult orderInfo)
            {
                // Kept so that PaySuc can record which order succeeded.
                m_sCurOrder = orderInfo.OrderNum;
                Debug.Log("m_nPrice::" + m_nPrice);
                if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
                {
                    // The result handler for the chosen SDK is set before its order call, so the
                    // outcome reaches PayResult.
                    SDKFunction.instance.AcAliPayResult = PayResult;
                    WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, (sResult) =>
                    {
                        PayFail(sResult);
                    });
                }
                else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                {
                    SDKFunction.instance.AcWXPayResult = PayResult;
                    WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_nPrice, (sResult) =>
                    {
                        PayFail(sResult);
                    });
                }
            }, delegate (string sResult)
            {
                PayFail(sResult);
            });
        }).Show();
    }

    private void PayFail(string sFail)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail);
    }

    /// <summary>
    /// Only "success" continues to PaySuc; "fail" and "nosure" show the SDK message, while "cancel"
    /// and any other string only remove the overlay.
    /// </summary>
    private void PayResult(SDKCBResult sdkCBResult)
    {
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

    private void PaySuc()
    {
        // The panel and the order panel are both closed before the local data changes.
        Hide(false);
        UIPublicPanelOrderPay.instance.Hide(true);
        DataeyeStatistic.Record("大厅-直升礼包-支付成功");
        // 此处本地先加，等待sdk回调，省去回调问题的操作
        DataStorage.AddAnPayItem(m_nPrice, m_nSubPayType);
        DataStorage.RefreshVipData();

        // UI
        if (Constant.s_nQuDaoShowResult == 1 && Application.platform == RuntimePlatform.Android)
        {

        }
        else
        {
            // The reward popup appears unless s_nQuDaoShowResult is 1 and the game runs on
            // Android.
            UIPublicPanelGetItem.instance.Set(m_liZhiShengItem).Show();
        }
        DataStorage.UpdateUserPropCount(m_liZhiShengItem,false);
        // The cannon value captured in SetAndShow is added to the local bullet value.
        DataStorage.UpdateUserBulletValue((int)m_nCannonCost);
        MsgHallDeal.instance.SendUpdateGold();
        MsgHallDeal.instance.SendGetUserPropList();
        // The order number is empty for channel payments, since only the order-panel route sets
        // it.
        WebInterface.instance.RecordPaySuc(m_sCurOrder, m_sPayName, m_nPrice, m_emPayType);

        if (Constant.s_nQudaoVersion == 1)
        {
            //充值成功延迟4秒刷新金币
            StartCoroutine(SendUpdateGold());
        }
    }

    /// <summary>
    /// Refreshes gold after 4 seconds, then three more times 6 seconds apart, at 10, 16 and 22
    /// seconds; the prop list is refreshed only in the last three rounds.
    /// </summary>
    private IEnumerator SendUpdateGold()
    {
        yield return new WaitForSeconds(4);
        MsgHallDeal.instance.SendUpdateGold();
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(6);
            MsgHallDeal.instance.SendUpdateGold();
            MsgHallDeal.instance.SendGetUserPropList();
        }
    }

    int m_nHideID = -1;
    System.Action AcHideCallBack = null;
    public void SetHideCallBack(int nHideID, System.Action AcHideCallBack)
    {
        this.m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    /// <summary>
    /// Runs the registered action synchronously and clears it with m_nHideID, so each registration
    /// fires at most once.
    /// </summary>
    private void HideCallBack()
    {
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }
}
