/*
 * Shows a purchase panel for a fixed reward bundle and runs its payment. Awake does all setup at
 * once: it wires the buttons, sets DataStorage.ShouChongPrice, refills
 * DataStorage.ShouChongRewardList with four entries, and clones one list item per entry. The pay
 * button opens the order panel, RequestPay creates an order, and the matching WX or ALi order
 * request follows. PayResult handles the SDK's answer, and PaySuc grants the rewards locally and
 * refreshes data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelShouChong : UIPanelBase
{
    private const string TAG = "UIPanelShouChong-> ";

    public static UIPanelShouChong instance;

    private Transform m_trSelfPanel;


    private Button m_btnPay;
    private Button m_btnExit;
    private Button m_btnBlack;


    private GameObject m_goItemModel;


    /// <summary>
    /// Expects a PanelShouChong child to already exist under this object; no prefab is loaded here.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild("PanelShouChong");
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent);

        m_btnPay = trPanelContent.FindChild("ButtonPay").GetComponent<Button>();
        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnPay.onClick.AddListener(() => { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });

        ScrollRect sr = trPanelContent.FindChild("ScrollView").GetComponent<ScrollRect>();
        m_goItemModel = sr.content.FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);

        Hide(false);
        // The price and reward list are rebuilt on every Awake. Clearing first keeps the list at
        // exactly these four entries instead of piling up duplicates.
        DataStorage.ShouChongPrice = 1;
        DataStorage.ShouChongRewardList.Clear();
        AddShouChongReward(0, 1000);
        AddShouChongReward(1, 50);
        AddShouChongReward(3, 5);
        AddShouChongReward(4, 5);

        CreateShowChongList();
    }
    private void AddShouChongReward(int nItemID, int nCount)
    {
        GlobalDef.tagPropItemInfo tagPropItemInfo;
        tagPropItemInfo = new GlobalDef.tagPropItemInfo();
        tagPropItemInfo.dwPropID = (uint)nItemID;
        tagPropItemInfo.dwCount = (uint)nCount;
        DataStorage.ShouChongRewardList.Add(tagPropItemInfo);
    }
    /// <summary>
    /// Clones the hidden template once per reward under the same parent. It reuses a
    /// UIItemShouChong already on the clone or adds one, and passes indices 0, 1, 2, 3 in list
    /// order.
    /// </summary>
    private void CreateShowChongList()
    {
        int nIndex = 0;
        foreach (GlobalDef.tagPropItemInfo tagPropItemInfo in DataStorage.ShouChongRewardList)
        {
            GameObject goItem = GameObject.Instantiate(m_goItemModel);
            goItem.transform.SetParent(m_goItemModel.transform.parent);
            goItem.transform.localScale = Vector3.one;
            goItem.SetActive(true);
            UIItemShouChong uiItemShouChong = goItem.GetComponent<UIItemShouChong>();
            if (uiItemShouChong == null)
            {
                uiItemShouChong = goItem.AddComponent<UIItemShouChong>();
            }
            uiItemShouChong.Set(nIndex++, (int)tagPropItemInfo.dwPropID, (int)tagPropItemInfo.dwCount);
        }
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnPay)
        {
            PayShouChong();
        }
        else if (btn == m_btnExit)
        {
            Hide();
        }
        else if (btn == m_btnBlack)
        {
            Hide();
        }
    }

    private void PayShouChong()
    {
        // The chosen method places the order, and the SDK's answer comes back to PayResult.
        UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, "首充礼包", DataStorage.ShouChongPrice, delegate (UIPublicPanelOrderPay.EmPaySelect emPaySelect)
        {
            // GiveUp ends here without showing the keep-out panel. WX picks the WX pay type, and
            // any other choice picks the ALi type.
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
            {
                return;
            }
            bool bWX = emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX;
            UIPublicPanelKeepOut.instance.Show();
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)(bWX ? WebInterface.EmPayType.WX : WebInterface.EmPayType.ALI), DataStorage.ShouChongPrice, 688, (int)WebInterface.EmSubPayType.CZXG, "YOUR_PAY_SIGN_KEY", delegate (RequestPayResult orderInfo)
            {
                // Each branch sets only its own SDK handler, and does so before sending its order
                // request. A failure in RequestPay or in either order request goes to PayFail.
                if (bWX)
                {
                    SDKFunction.instance.AcWXPayResult = PayResult;
                    WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, DataStorage.ShouChongPrice, PayFail);
                }
                else
                {
                    SDKFunction.instance.AcAliPayResult = PayResult;
                    WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, DataStorage.ShouChongPrice, PayFail);
                }
            }, PayFail);
        }).Show();
    }

    /// <summary>
    /// Shared failure handler: it lifts the keep-out panel and shows the failure text.
    /// </summary>
    private void PayFail(string sFail)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail, null, false);
    }

    /// <summary>
    /// The keep-out panel is hidden for every result. Cancel does nothing more, fail and nosure
    /// show the SDK message through UIPlaza, and unknown results are ignored.
    /// </summary>
    void PayResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide();
        switch (sdkCBResult.result)
        {
            case "success":
                Debug.Log(TAG + "支付成功");
                PaySuc();
                break;
            case "cancel":
                break;
            //非正常支付结果
            case "fail":
                UIPlaza.instance.ShowTip(sdkCBResult.msg);
                break;
            //未支付成功，请重新支付
            case "nosure":
                UIPlaza.instance.ShowTip(sdkCBResult.msg);
                break;
        }
    }

    /// <summary>
    /// Closes this panel and the order panel, refreshes VIP data, adds the bundle to local prop
    /// counts and shows it in the get-item panel, then asks the hall for a gold update.
    /// </summary>
    void PaySuc()
    {
        Hide(false);
        UIPublicPanelOrderPay.instance.Hide();
        DataStorage.RefreshVipData(null);
        DataStorage.UpdateUserPropCount(DataStorage.ShouChongRewardList, false);
        UIPublicPanelGetItem.instance.Set(DataStorage.ShouChongRewardList).Show();
        MsgHallDeal.instance.SendUpdateGold();
    }
}
