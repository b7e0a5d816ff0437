/*
 * Sells the monthly card (月卡贵族): it shows its price and daily reward items, then takes payment.
 * Every access goes through the instance property, whose Init runs once; Init finds or
 * instantiates the panel prefab and wires the buttons. Show calls Set to rebuild the price and
 * item list before appearing. The Pay button may first pass through real-name verification, then
 * goes either to channel payment or to the WeChat/Alipay order panel. PayResult receives the SDK
 * callback and, on success, PaySuc closes everything and refreshes the user's data. m_nPrice,
 * m_emPayType and m_sCurOrder carry state from Set and Pay through to PaySuc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 月卡贵族：展示月卡每日奖励与价格，购买走支付流程(子类型 YUEKA)
/// </summary>
public class UIPanelYueKaGuiZu : UIPanelBase
{
    const string TAG = "UIPanelYueKaGuiZu-> ";
    const int DEFAULT_PRICE = 30;           //未取得月卡价格时的价格(元)
    private static UIPanelYueKaGuiZu _instance;

    Transform m_trSelfPanel;
    Button m_btnPay;
    Button m_btnExit;
    Button m_btnBlack;
    Text m_txPrice;
    GameObject m_goItemModel;
    List<GameObject> m_liGoItem = new List<GameObject>();
    /// <summary>
    /// The name shown on the order panel, passed to channel payment and recorded on success.
    /// </summary>
    string m_sPayName = "月卡贵族";
    bool m_bInited = false;

    /// <summary>
    /// Set only when WeChat or Alipay is chosen; the channel path leaves the earlier value in
    /// place, and PaySuc records it either way.
    /// </summary>
    WebInterface.EmPayType m_emPayType;
    /// <summary>
    /// Fixed by Set at each Show, so a payment always charges the price shown.
    /// </summary>
    int m_nPrice;
    /// <summary>
    /// Cleared whenever a pay option is picked and filled when the order arrives; the channel path
    /// never touches it.
    /// </summary>
    string m_sCurOrder = string.Empty;

    public static UIPanelYueKaGuiZu instance
    {
        get
        {
            // Needs Awake to have set _instance first. Init does real work only on its first call,
            // so later accesses just return.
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
        // The flag is set before the lookups, so a second call never rebuilds the panel or adds
        // duplicate button listeners.
        if (m_bInited) return;
        m_bInited = true;

        // An existing child panel is reused. Otherwise the prefab is instantiated inactive,
        // parented here, and centered with a size of 1284×742.
        m_trSelfPanel = transform.FindChild("PanelYueKaGuiZu");
        if (m_trSelfPanel == null)
        {
            GameObject goCreate = (GameObject)Instantiate(AssetsLoadCtr.GetUIPrefab("Plaza/PanelYueKaGuiZu"));
            goCreate.SetActive(false);
            goCreate.name = "PanelYueKaGuiZu";
            goCreate.transform.SetParent(transform);
            goCreate.transform.localScale = Vector3.one;
            RectTransform rt = goCreate.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284f, 742f);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goCreate.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        // Normal shows use the UpDown animation with linear easing, and the first show uses
        // Shadow.
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, DG.Tweening.Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        SetUpDownPos(new Vector2(0, 700), Vector2.zero);

        m_btnPay = trContent.FindChild("ButtonPay").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_txPrice = trContent.FindChild("TextPrice").GetComponent<Text>();
        // The template item stays hidden; Set clones it for each reward.
        m_goItemModel = trContent.FindChild("PanelItemList").FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);

        m_btnPay.onClick.AddListener(delegate { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(delegate { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate { OnClick(m_btnBlack); });

        Hide(false);
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnPay)
        {
            DataeyeStatistic.Record(DataeyeStatistic.Plaza_YueKa_Pay);
            CheckPay();
        }
        else if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
    }

    //月卡每日奖励：已有月卡取其等级的配置，否则取第一档
    void Set()
    {
        // The price comes from the first YueKaPriceList entry, or falls back to 30 when the list
        // is empty.
        m_nPrice = DataStorage.YueKaPriceList.Count > 0 ? DataStorage.YueKaPriceList[0].nPrice : DEFAULT_PRICE;
        m_txPrice.text = Constant.c_sYuan.Replace(Constant.c_sReplaceText, m_nPrice.ToString());

        // Clones from the previous Show are destroyed; the check skips any that are already gone.
        foreach (GameObject go in m_liGoItem)
        {
            if (go) Destroy(go);
        }
        m_liGoItem.Clear();
        var dty = DataStorage.VipMonthRewardConfigDty;
        // With no reward config the list stays empty, but the price has already been set.
        if (dty.Count == 0) return;
        // For example, with keys {1, 2} and an nVipMonth of 0, key 1 is used; with an nVipMonth of
        // 2, key 2 is used.
        int nKey = dty.ContainsKey(DataStorage.FishParamResult.nVipMonth) ? DataStorage.FishParamResult.nVipMonth : dty.Keys[0];
        CMD_Plaza.CMD_GP_VipMonthRewardConfig cfg = dty[nKey];
        // Both limits apply, so a wCount of 5 with only 3 PropItem entries builds 3 items.
        for (int i = 0; i < cfg.wCount && i < cfg.PropItem.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(m_goItemModel);
            go.transform.SetParent(m_goItemModel.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            Util.AddAnyComponent<UIItemYueKaLogonReward>(go).Set(i, (int)cfg.PropItem[i].dwPropID, (int)cfg.PropItem[i].dwCount);
            m_liGoItem.Add(go);
        }
    }

    void CheckPay()
    {
        // Verification is asked for only when the scene switch requires it and the user is not yet
        // verified.
        if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
        {
            UIPanelShiMingRenZheng.instance.Show(delegate (bool bFlag)
            {
                // 取消实名时，强制实名则不能支付
                if (bFlag || DataStorage.IsForceRealName != 1)
                {
                    Pay();
                }
            });
        }
        else
        {
            Pay();
        }
    }

    void Pay()
    {
        int nSubPayType = (int)WebInterface.EmSubPayType.YUEKA;
        // Channel builds skip the order panel and the keep-out overlay. They also leave
        // m_emPayType and m_sCurOrder unchanged.
        if (Constant.s_nQudaoVersion == 1)
        {
            WebInterface.instance.RequestQuDaoPay((int)GlobalUnits.s_gUserData.dwUserID, (int)Constant.s_nQuDaoPayType, m_nPrice, 688, nSubPayType, "YOUR_PAY_KEY", delegate (RequestPayResult orderInfo)
            {
                // The result handler is registered before channel payment starts, so the SDK
                // callback reaches PayResult.
                SDKFunction.instance.AcQuDaoPayResult = PayResult;
                QuDaoHelper.instance.PayWithQudao(nSubPayType, (int)Constant.s_nQuDaoPayType, orderInfo.OrderNum, m_nPrice, 1, GlobalUnits.s_gUserData.dwUserID + "", m_sPayName);
            }, PayFail);
            return;
        }
        UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, m_sPayName, m_nPrice, delegate (UIPublicPanelOrderPay.EmPaySelect emPaySelect)
        {
            m_sCurOrder = string.Empty;
            // GiveUp just closes the choice, with the order already cleared and nothing sent.
            if (UIPublicPanelOrderPay.EmPaySelect.GiveUp == emPaySelect)
            {
                return;
            }
            // Any choice other than WX is treated as Alipay.
            m_emPayType = emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX ? WebInterface.EmPayType.WX : WebInterface.EmPayType.ALI;
            DataeyeStatistic.Record(DataeyeStatistic.Plaza_YueKa_PayOrder);
            // The overlay blocks input until PayFail or PayResult hides it.
            UIPublicPanelKeepOut.instance.Show();
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, 688, nSubPayType, "YOUR_PAY_KEY", delegate (RequestPayResult orderInfo)
            {
                m_sCurOrder = orderInfo.OrderNum;
                if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                {
                    // PayResult is registered before the order is requested, so the callback for
                    // this order reaches it.
                    SDKFunction.instance.AcWXPayResult = PayResult;
                    WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_nPrice, PayFail);
                }
                else
                {
                    SDKFunction.instance.AcAliPayResult = PayResult;
                    WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, PayFail);
                }
            }, PayFail);
        }).Show();
    }

    void PayFail(string sFail)
    {
        // Any failure in requesting an order ends here, which hides the overlay and shows the
        // message.
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail);
    }

    void PayResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        // The overlay is hidden for every result. Success goes to PaySuc, "fail" or "nosure" shows
        // the message, and any other result does nothing more.
        if ("success" == sdkCBResult.result)
        {
            PaySuc();
        }
        else if ("fail" == sdkCBResult.result || "nosure" == sdkCBResult.result)
        {
            UIPlaza.instance.ShowTip(sdkCBResult.msg);
        }
    }

    void PaySuc()
    {
        // This panel and the order panel are both closed. The payment is recorded with the current
        // price, VIP data is refreshed, and a gold update is requested.
        Hide(false);
        UIPublicPanelOrderPay.instance.Hide(true);
        DataeyeStatistic.Record(DataeyeStatistic.Plaza_YueKa_PaySuc);
        DataStorage.AddAnPayItem(m_nPrice, (int)WebInterface.EmSubPayType.YUEKA);
        DataStorage.RefreshVipData(null);
        MsgHallDeal.instance.SendUpdateGold();
        WebInterface.instance.RecordPaySuc(m_sCurOrder, m_sPayName, m_nPrice, m_emPayType);
    }

    public override void Show()
    {
        // Set runs before base.Show, so the price and item list are current when the panel
        // appears.
        Set();
        base.Show();
        DataeyeStatistic.Record(DataeyeStatistic.Plaza_YueKa_Show);
    }
}
