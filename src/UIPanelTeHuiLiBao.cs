/*
 * Shows a panel for one-time discounted gift packs, lets the player page through the unbought
 * packs in DataStorage.ListTeHuiLiBaoNotGotPrice, and runs the purchase. Init finds or
 * instantiates the panel prefab, caches its widgets and routes every button to OnClick. The static
 * instance getter calls Init before returning, so the first access builds the panel. Show resets
 * to the first pack, and SetAndShow fills the prices and item rows from
 * DataStorage.s_arrdicTeHuiLiBaoInfo, keyed by that pack's current price. Paying may first go
 * through a real-name check, then uses either a channel SDK or an Ali/WeChat order picker, and
 * PaySuc removes the bought pack and refreshes gold and props.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIPanelTeHuiLiBao : UIPanelBase
{
    private const string TAG = "UIPanelTeHuiLiBao-> ";
    /// <summary>
    /// Set by the first Awake only; a later component's Awake leaves it unchanged.
    /// </summary>
    private static UIPanelTeHuiLiBao _instance;

    private Transform m_trSelfPanel;

    private Button m_btnPay;
    private Button m_btnExit;
    private Button m_btnBlack;

    #region VIP内容

    private ChildList m_CLRMBCount;
    private ChildList m_CLRate;
    private Button m_btnLeft;
    private Button m_btnRight;
    private GameObject m_goImageLeft;
    private GameObject m_goImageRight;
    private GameObject m_goItemProp;
    private GameObject m_goItemYulei;
    private Image m_imgYulei;

    Text m_txButtomPrice;
    Text m_txYuanJia;

    #endregion

    /// <summary>
    /// Init runs on every access, but its m_bInited guard makes every call after the first return
    /// at once.
    /// </summary>
    public static UIPanelTeHuiLiBao instance
    {
        get
        {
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

    /// <summary>
    /// Set through SetHideCallBack and run at most once, when the exit or background button closes
    /// the panel; HideCallBack then clears it.
    /// </summary>
    private Action AcHideCallBack;
    private bool m_bInited = false;
    /// <summary>
    /// Builds the panel once; later calls return immediately because m_bInited is already true.
    /// </summary>
    public void Init()
    {
        if (m_bInited == true)
        {
            return;
        }
        m_bInited = true;

        // Reuses a child already named PanelTeHuiLiBao; otherwise loads the Plaza/PanelTeHuiLiBao
        // prefab, keeps it inactive, parents it here and centres it at 1284x742.
        m_trSelfPanel = this.transform.FindChild("PanelTeHuiLiBao");
        if (m_trSelfPanel == null)
        {
            GameObject goTemp = AssetsLoadCtr.GetUIPrefab("Plaza/PanelTeHuiLiBao");
            GameObject goSelf = (GameObject)Instantiate(goTemp);
            goSelf.SetActive(false);
            goSelf.name = "PanelTeHuiLiBao";
            goSelf.transform.SetParent(this.transform);
            goSelf.transform.localScale = Vector3.one;

            RectTransform rectT = goSelf.GetComponent<RectTransform>();
            rectT.anchorMin = new Vector2(0.5f, 0.5f);
            rectT.anchorMax = new Vector2(0.5f, 0.5f);
            rectT.sizeDelta = new Vector2(1284, 742);
            rectT.anchoredPosition3D = new Vector3(0, 0, 0);

            m_trSelfPanel = goSelf.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        // Passes the root and content transforms to the base class together with the shadow show
        // type and linear easing.
        this.SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();

        Transform trPayPanel = trContent.FindChild("PanelVipPay");
        
        //buttom price
        m_txButtomPrice = trContent.FindChild("TextButtom").GetComponent<Text>();
        m_txYuanJia = trContent.FindChild("TextYuanjia").GetComponent<Text>();
        
        m_CLRMBCount = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelRMB").gameObject);
        m_CLRate = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelRate").gameObject);
        
        m_goItemYulei = trContent.FindChild("PanelYulei").gameObject;
        // Kept hidden until CreateYuLeiItemList finds a positive count for the last prop of a
        // pack.
        m_goItemYulei.SetActive(false);

        ////头部的道具设置
        m_goItemProp = trContent.FindChild("PanelProItemList").FindChild("Item").gameObject;
        // Serves as a hidden template; CreateItemList clones it under the same parent for each
        // row.
        m_goItemProp.SetActive(false);
        m_liTeHuiItem.Clear();

        //设置左右下一个
        m_btnLeft = trContent.FindChild("ButtonLeft").GetComponent<Button>();
        m_btnRight = trContent.FindChild("ButtonRight").GetComponent<Button>();
        m_btnPay = trContent.FindChild("ButtonPay").GetComponent<Button>();
        
        m_goImageLeft = trContent.FindChild("ImageLeft").gameObject;
        m_goImageRight = trContent.FindChild("ImageRight").gameObject;

        // Hides the freshly built panel so that it appears only once Show is called.
        Hide(false);

        // Each listener passes its own button, so OnClick can dispatch by comparing references.
        m_btnPay.onClick.AddListener(() => { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });

        m_btnLeft.onClick.AddListener(() => { OnClick(m_btnLeft); });
        
        m_btnRight.onClick.AddListener(() => { OnClick(m_btnRight); });
    }
    
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // The exit and background buttons both close the panel and then run the one-shot hide
        // callback.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
            HideCallBack();
        }
        else if (btn == m_btnPay)
        {
            DataeyeStatistic.Record("大厅-特惠礼包-购买");
            CheckPay();
        }
        else if(btn == m_btnLeft)
        {
            DataeyeStatistic.Record("大厅-特惠礼包-左右");
            ShowNextVip(false);
        }
        else if (btn == m_btnRight)
        {
            DataeyeStatistic.Record("大厅-特惠礼包-左右");
            ShowNextVip(true);
        }
    }
     
    public override void Show()
    {
        // Arrow state is set for index 0, which matches ShowCurTeHuiPay resetting the current pack
        // to 0.
        ShowLRButton(0);
        ShowCurTeHuiPay();
        base.Show();

        DataeyeStatistic.Record("大厅-特惠礼包-显示");
    }
    
    void ShowCurTeHuiPay()
    {
        // Every opening starts again at the first unbought pack, so the paging position does not
        // carry over. With an empty list, it logs an error and leaves the old content in place.
        m_nCurTeHuiID = 0;

        if (DataStorage.ListTeHuiLiBaoNotGotPrice.Count < 1)
        {
            Debug.LogError("数量有问题，请重新检查");

            return;
        }
        
        SetAndShow(m_nCurTeHuiID);
    }

    void SetAndShow(int nCurTeHuiID)
    {
        // The pack's current price is also the key into s_arrdicTeHuiLiBaoInfo. For a pack with
        // price 6 and original price 30, the bottom text gets 6 in place of XXX, the
        // original-price text reads "30元" and the RMB digits show "6".
        int iPrice = DataStorage.ListTeHuiLiBaoNotGotPrice[nCurTeHuiID].nNowPrice;
        if (DataStorage.s_arrdicTeHuiLiBaoInfo.ContainsKey(iPrice))
        {
            m_txButtomPrice.text = "限时XXX元，限购一次".Replace("XXX", iPrice.ToString());
            
            m_txYuanJia.text = DataStorage.ListTeHuiLiBaoNotGotPrice[nCurTeHuiID].nOriginalPrice.ToString() + "元";
            
            m_CLRMBCount.SetList(iPrice.ToString(), AssetsLoadCtr.s_dtyTeHuiLiBaoNumSp);
            
            // Shows the original price times ten as digits; an original price of 30 gives "300",
            // drawn with the same digit sprites as the price.
            m_CLRate.SetList((DataStorage.ListTeHuiLiBaoNotGotPrice[nCurTeHuiID].nOriginalPrice * 10).ToString(), AssetsLoadCtr.s_dtyTeHuiLiBaoNumSp);

            //创建头部道具
            m_liTeHuiItem.Clear();

            ClearItemList();
            for (int i = 0; i < DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice].Count; i++)
            {
                m_liTeHuiItem.Add(DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice][i]);
            }
            CreateItemList();
            // The last prop entry goes into the separate yulei slot, while CreateItemList builds
            // rows for all entries but the last. For example, 4 entries give 3 rows plus the yulei
            // slot for entry 3.
            CreateYuLeiItemList((int)DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice][DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice].Count - 1].dwPropID, (int)DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice][DataStorage.s_arrdicTeHuiLiBaoInfo[iPrice].Count - 1].dwCount);

        }
        else
        {
            // An unknown price only logs a message; the previously shown pack stays on screen.
            Debug.Log("特惠礼包不包含这个价位：：" + iPrice);
            
            return;
        }
    }
    
    /// <summary>
    /// Destroys the row clones made by CreateItemList. The truth test skips entries that are
    /// already destroyed, and the list is emptied for the next pack.
    /// </summary>
    private void ClearItemList()
    {
        if (m_liGoTeHuiItem != null)
        {
            foreach (GameObject goItem in m_liGoTeHuiItem)
            {
                if (goItem)
                {
                    Destroy(goItem);
                }
            }
            m_liGoTeHuiItem.Clear();
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    void CreateItemList()
    {
        // Stops before the last entry, which CreateYuLeiItemList shows instead.
        for (int i = 0; i < m_liTeHuiItem.Count - 1; i++)
        {
            var itemTeHui = (GameObject)Instantiate(m_goItemProp);
            itemTeHui.transform.SetParent(m_goItemProp.transform.parent);
            itemTeHui.transform.localScale = Vector3.one;
            itemTeHui.SetActive(true);
            m_liGoTeHuiItem.Add(itemTeHui);

            UIItemTeHui util = Util.AddAnyComponent<UIItemTeHui>(itemTeHui);
            util.Set(i, (int)m_liTeHuiItem[i].dwPropID, (int)m_liTeHuiItem[i].dwCount);
        }
    }
    /// <summary>
    /// Fills the single yulei slot and shows it only when nCount is positive; a count of 0 or less
    /// hides it.
    /// </summary>
    void CreateYuLeiItemList(int nPropId, int nCount)
    {
        var itemYuLeiUtil = Util.AddAnyComponent<UIItemTeHuiYuLei>(m_goItemYulei);
        itemYuLeiUtil.Set(nPropId, nCount);
        if (nCount > 0)
        {
            m_goItemYulei.SetActive(true);
        }
        else
        {
            m_goItemYulei.SetActive(false);
        }
    }
    
    /// <summary>
    /// Stores an id and an action for the next close. HideCallBack runs the action once, then
    /// resets the id to -1 and clears the action.
    /// </summary>
    public void SetHideCallBack(int nHideID, Action AcHideCallBack)
    {
        this.m_nHideID = nHideID; 
        this.AcHideCallBack = AcHideCallBack;
    }
    void HideCallBack()
    {
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }
    
    /// <summary>
    /// With fewer than two packs, the index stays pinned at 0. Otherwise it steps by one and
    /// clamps; a step past either end clamps and returns without redrawing. For example, with 3
    /// packs at index 2, pressing right gives 3, which is clamped back to 2 and nothing is redrawn.
    /// </summary>
    private void ShowNextVip(bool bNext)
    {
        if (DataStorage.ListTeHuiLiBaoNotGotPrice.Count < 2)
        {
            m_nCurTeHuiID = 0;

            return;
        }
        m_nCurTeHuiID += (bNext ? 1 : -1);
        if (m_nCurTeHuiID < 0)
        {
            m_nCurTeHuiID = 0;
            return;
        }
        else if (m_nCurTeHuiID > DataStorage.ListTeHuiLiBaoNotGotPrice.Count - 1)
        {
            m_nCurTeHuiID = DataStorage.ListTeHuiLiBaoNotGotPrice.Count - 1;
            return;
        }
        ShowLRButton(m_nCurTeHuiID);

        SetAndShow(m_nCurTeHuiID);
    }

    /// <summary>
    /// With one pack both arrows are hidden; at index 0 only right is active; at the last index
    /// only left is active; in between both are active.
    /// </summary>
    void ShowLRButton(int nCurTeHuiID)
    {
        if (DataStorage.ListTeHuiLiBaoNotGotPrice.Count < 1)
        {
            return;
        }
        else
        {
            if(DataStorage.ListTeHuiLiBaoNotGotPrice.Count == 1)
            {
                nCurTeHuiID = 0;
                
                EnableBtnLeft(false);
                EnableBtnRight(false);
            }
            else
            {
                nCurTeHuiID =  nCurTeHuiID;
                if (nCurTeHuiID == 0)
                {
                    EnableBtnLeft(false);
                    EnableBtnRight(true);
                }
                else if (nCurTeHuiID == DataStorage.ListTeHuiLiBaoNotGotPrice.Count - 1)
                {
                    EnableBtnLeft(true);
                    EnableBtnRight(false);
                }
                else
                {
                    EnableBtnLeft(true);
                    EnableBtnRight(true);
                }

                if (DataStorage.ListTeHuiLiBaoNotGotPrice.Count < nCurTeHuiID)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Each arrow swaps with its placeholder image, so exactly one of the two is active.
    /// </summary>
    void EnableBtnLeft(bool bEnable)
    {
        m_btnLeft.gameObject.SetActive(bEnable);
        m_goImageLeft.SetActive(!bEnable);
    }
    void EnableBtnRight(bool bEnable)
    {
        m_btnRight.gameObject.SetActive(bEnable);
        m_goImageRight.SetActive(!bEnable);
    }

    void CheckPay()
    {
        // A real-name panel is shown only when the scene requires it and the user has not
        // verified. A successful check pays; a declined check still pays unless IsForceRealName is
        // 1.
        if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
        {
            UIPanelShiMingRenZheng.instance.Show((bool bFlag) => {
                if (bFlag)
                {
                    Pay();
                }
                else
                {
                    if (DataStorage.IsForceRealName == 1)//必须实名认证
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

    /// <summary>
    /// Index into ListTeHuiLiBaoNotGotPrice, shared by the display code, Pay and PaySuc.
    /// </summary>
    private int m_nCurTeHuiID;

    private WebInterface.EmPayType m_emPayType;

    private int m_nPrice;
    private int m_nSubPayType;
    private string m_sPayName = "特惠礼包";
    private int m_nTeHuiRate = 5;

    List<GlobalDef.tagPropItemInfo> m_liTeHuiItem = new List<GlobalDef.tagPropItemInfo>();
    List<GameObject> m_liGoTeHuiItem = new List<GameObject>();

    private int m_nHideID = -1;
    /// <summary>
    /// Set when an Ali or WeChat order is created and cleared when the picker returns. RecordPaySuc
    /// reports it; the channel path does not set it.
    /// </summary>
    private string m_sCurOrder = string.Empty;

    void Pay()
    {
        // Price and commodity id are read from the currently shown pack and kept for PaySuc.
        m_nPrice = DataStorage.ListTeHuiLiBaoNotGotPrice[m_nCurTeHuiID].nNowPrice;
        m_nSubPayType = DataStorage.ListTeHuiLiBaoNotGotPrice[m_nCurTeHuiID].nCommodityID;

        // In channel mode, the server order is requested first; its order number then goes to the
        // channel helper, and the SDK result is routed to PayResult.
        if (Constant.s_nQudaoVersion == 1)
        {
            WebInterface.instance.RequestQuDaoPay((int)GlobalUnits.s_gUserData.dwUserID, Constant.s_nQuDaoPayType, m_nPrice, 0, m_nSubPayType, "YOUR_PAY_APP_KEY",
            (RequestPayResult orderInfo) =>
            {
                SDKFunction.instance.AcQuDaoPayResult = PayResult;
                string sOrderId = orderInfo.OrderNum;
                QuDaoHelper.instance.PayWithQudao(m_nSubPayType, Constant.s_nQuDaoPayType, sOrderId, m_nPrice, m_nTeHuiRate, GlobalUnits.s_gUserData.dwUserID.ToString(), m_sPayName);
            },
            (string sResult) =>
            {
                PayFail(sResult);
            });
            Debug.Log("进入渠道pay");
        }
        else
        {
            // Otherwise the order-pay picker opens. GiveUp returns without ordering, and any other
            // choice defaults to ALI unless it is WX.
            UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, m_sPayName, m_nPrice, (UIPublicPanelOrderPay.EmPaySelect emPaySelect) =>
            {
                m_sCurOrder = string.Empty;
                if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
                {
                    return;
                }

                m_emPayType = WebInterface.EmPayType.ALI;
                if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
                {
                    m_emPayType = WebInterface.EmPayType.ALI;
                }
                else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                {
                    m_emPayType = WebInterface.EmPayType.WX;
                }


                DataeyeStatistic.Record("大厅-特惠礼包-下单");

                // A blocking overlay is shown before the request; PayFail and PayResult both hide
                // it.
                UIPublicPanelKeepOut.instance.Show();
                WebInterface.instance.RequestPay(
                    (int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, 0, m_nSubPayType, "YOUR_PAY_APP_KEY",
                    (RequestPayResult orderInfo) =>
                    {
                        m_sCurOrder = orderInfo.OrderNum;
                        
                        Debug.Log("m_nPrice::" + m_nPrice);
                        
                        // The result handler is set on SDKFunction before the SDK order is
                        // requested, so the SDK reply reaches PayResult.
                        if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
                        {
                            //ali pay
                            SDKFunction.instance.AcAliPayResult = PayResult;
                            WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, (string sResult) => 
                            {
                                PayFail(sResult);
                            });
                        }
                        else if(emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                        {
                            //weixin
                            SDKFunction.instance.AcWXPayResult = PayResult;
                            WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_nPrice, (string sResult) => 
                            {
                                PayFail(sResult);
                            });

                        }
                    },
                    (string sResult) =>
                    {
                        PayFail(sResult);
                    });
            }).Show();
        }
    }

    /// <summary>
    /// Drops the overlay and shows the server or SDK message as a tip.
    /// </summary>
    void PayFail(string sFail)
    {
        UIPublicPanelKeepOut.instance.Hide();
        UIPublicPanelTip.instance.Show(sFail, null, false);
    }
    void PayResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide();
        // Only "success" grants the pack. "cancel" just drops the overlay, "fail" and "nosure"
        // show the SDK message, and any other string does nothing more.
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
    void PaySuc()
    {
        this.Hide(false);
        UIPublicPanelOrderPay.instance.Hide();

        DataeyeStatistic.Record("大厅-特惠礼包-支付成功");

        DataStorage.AddAnPayItem(m_nPrice, m_nSubPayType);

        // Copies the three fields of the bought pack into a new value and removes the list entry
        // equal to it, so the pack is no longer offered.
        GlobalDef.tagTeHuiLiBaoPriceInfo priceInfo = new GlobalDef.tagTeHuiLiBaoPriceInfo();
        priceInfo.nNowPrice = DataStorage.ListTeHuiLiBaoNotGotPrice[m_nCurTeHuiID].nNowPrice;
        priceInfo.nOriginalPrice = DataStorage.ListTeHuiLiBaoNotGotPrice[m_nCurTeHuiID].nOriginalPrice;
        priceInfo.nCommodityID = DataStorage.ListTeHuiLiBaoNotGotPrice[m_nCurTeHuiID].nCommodityID;

        DataStorage.ListTeHuiLiBaoNotGotPrice.Remove(priceInfo);

        DataStorage.RefreshVipData(null);

        // On Android with s_nQuDaoShowResult set to 1, the item popup is skipped, but the prop
        // counts are still updated.
        bool bCoerceType = Constant.s_nQuDaoShowResult == 1 && Application.platform == RuntimePlatform.Android;

        if (!bCoerceType)
        {
            UIPublicPanelGetItem.instance.Set(m_liTeHuiItem).Show();
        }
        DataStorage.UpdateUserPropCount(m_liTeHuiItem, false);

        MsgHallDeal.instance.SendUpdateGold();
        MsgHallDeal.instance.SendGetUserPropList();

        // Asks the function panel to re-check whether the gift pack entry should still be offered.
        UIPanelFunction.instance.CheckTeHuiLiBaoShow();
        WebInterface.instance.RecordPaySuc(m_sCurOrder, "特惠礼包", m_nPrice, m_emPayType);

        // In channel mode, extra delayed refreshes follow the immediate one.
        if (Constant.s_nQudaoVersion == 1)
        {
            StartCoroutine(SendUpdateGold());
        }
    }

    /// <summary>
    /// Sends one gold refresh after 4 seconds, then three rounds of gold and prop refreshes 6
    /// seconds apart, the last at 22 seconds.
    /// </summary>
    IEnumerator SendUpdateGold()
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
}
