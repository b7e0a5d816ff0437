/*
 * Drives a purchasable daily pack panel. It builds its UI once, shows a fixed two-item reward at
 * price m_nTeHuiPrice, and tracks whether the pack can be bought today. A purchase flows through
 * CheckPay (an optional real-name step), then Pay (channel SDK or an Ali/WX order), then the SDK
 * callback PayResult, which on success runs PaySuc to credit the items and refresh gold.
 * Availability comes from UpdateLeftTime: it asks DataStorage for today's purchases and caches a
 * target time there. While the pack is bought, a once-per-second TimeDone countdown replaces the
 * pay button until that time passes. The instance getter runs Init, which builds the controls
 * every other member uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static CMD_Plaza;
using DG.Tweening;
using Protocol;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelMeiRiLiBao : UIPanelBase
{
    private const string TAG = "UIPanelMeiRiLiBao-> ";

    /// <summary>
    /// Set by the first Awake; later copies do not replace it.
    /// </summary>
    private static UIPanelMeiRiLiBao _instance;

    private Transform m_trSelfPanel;

    private GameObject m_goImgAlPay;

    private Button m_btnPay;

    private Button m_btnExit;

    private Button m_btnBlack;

    private GameObject m_goItemModel;

    private ChildList m_CLRMBCount;

    private Transform m_trTimeDone;

    private Text m_txTimeDone;

    /// <summary>
    /// True once the server reports no purchase today or the countdown reaches zero; PaySuc and a
    /// reported purchase set it false.
    /// </summary>
    private bool m_bCanBuyNow;

    private bool m_bInited;

    private WebInterface.EmPayType m_emPayType;

    private Action AcHideCallBack;

    /// <summary>
    /// Price charged and drawn as RMB digits; Pay copies it into m_nPrice so the success path
    /// records the amount actually ordered.
    /// </summary>
    private int m_nTeHuiPrice = 1;

    /// <summary>
    /// Passed only to the channel SDK pay call, alongside the price.
    /// </summary>
    private int m_nTeHuiRate = 3;

    private int m_nPrice;

    private List<GlobalDef.tagPropItemInfo> m_liTeHuiItem = new List<GlobalDef.tagPropItemInfo>();

    /// <summary>
    /// Seconds left until the pack can be bought again, decremented once per TimeDone tick.
    /// </summary>
    private int m_nLeftSecond = 10;

    private string m_sPayName = "每日礼包";

    /// <summary>
    /// Order number from the last successful RequestPay; cleared when a payment choice is made and
    /// sent with RecordPaySuc.
    /// </summary>
    private string m_sCurOrder = string.Empty;

    private int m_nHideID = -1;

    /// <summary>
    /// Each access runs Init, which does work only the first time, so callers get a panel whose
    /// controls are built.
    /// </summary>
    public static UIPanelMeiRiLiBao instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    public bool CanBuyNow
    {
        get
        {
            return m_bCanBuyNow;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Queries today's purchase state as soon as the object starts, so CanBuyNow can be known
    /// before the panel is first shown.
    /// </summary>
    private void Start()
    {
        UpdateLeftTime();
    }

    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        // Reuses an existing child panel if one is present; otherwise instantiates the prefab
        // inactive and centres it at a fixed 1284x742 size.
        m_trSelfPanel = base.transform.FindChild("PanelMeiRiLiBao");
        if (m_trSelfPanel == null)
        {
            GameObject uIPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelMeiRiLiBao");
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(uIPrefab);
            gameObject.SetActive(false);
            gameObject.name = "PanelMeiRiLiBao";
            gameObject.transform.SetParent(base.transform);
            gameObject.transform.localScale = Vector3.one;
            RectTransform component = gameObject.GetComponent<RectTransform>();
            component.anchorMin = new Vector2(0.5f, 0.5f);
            component.anchorMax = new Vector2(0.5f, 0.5f);
            component.sizeDelta = new Vector2(1284f, 742f);
            component.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = gameObject.transform;
        }
        Transform transform = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, transform, UIPanelBase.EmShowType.UpDown, Ease.Linear);
        SetFirstShowType(UIPanelBase.EmShowType.Shadow);
        // SetUpDownPos gets (0, 700) and zero as the two positions for the UpDown show animation.
        SetUpDownPos(new Vector2(0f, 700f), Vector2.zero);
        m_btnPay = transform.FindChild("ButtonPay").GetComponent<Button>();
        m_btnExit = transform.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = transform.FindChild("ButtonBlack").GetComponent<Button>();
        m_goItemModel = transform.FindChild("PanelItemList").FindChild("Item").gameObject;
        // The item template stays hidden; CreateItemList clones it for each reward.
        m_goItemModel.SetActive(false);
        m_CLRMBCount = Util.AddAnyComponent<ChildList>(transform.FindChild("PanelRMB").gameObject);
        m_goImgAlPay = transform.FindChild("ImageAlPay").gameObject;
        m_trTimeDone = transform.FindChild("PanelTimeDone");
        m_txTimeDone = m_trTimeDone.FindChild("TextTimeDown").GetComponent<Text>();
        m_btnPay.onClick.AddListener(delegate
        {
            OnClick(m_btnPay);
        });
        m_btnExit.onClick.AddListener(delegate
        {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(delegate
        {
            OnClick(m_btnBlack);
        });
        // Starts hidden without animation, then Set fills the static content.
        base.Hide(false);
        Set();
    }

    private void Set()
    {
        // The reward list is built once; later calls leave the existing rows alone.
        if (m_liTeHuiItem.Count > 0)
        {
            return;
        }
        // Draws the price with number sprites from s_dtyTeHuiLiBaoNumSp; for example, price 1
        // becomes the string "1".
        m_CLRMBCount.SetList(m_nTeHuiPrice.ToString(), AssetsLoadCtr.s_dtyTeHuiLiBaoNumSp);
        m_liTeHuiItem.Clear();
        // Fixed contents are prop ID 0 with count 20000 and prop ID 1 with count 10; PaySuc
        // credits and displays this same list.
        m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(0u, 20000u));
        m_liTeHuiItem.Add(Util.CreateAnPropItemInfo(1u, 10u));
        CreateItemList();
    }

    private void CreateItemList()
    {
        int num = 0;
        foreach (GlobalDef.tagPropItemInfo current in m_liTeHuiItem)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(m_goItemModel);
            gameObject.transform.SetParent(m_goItemModel.transform.parent);
            gameObject.transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            UIItemTeHui uIItemTeHui = Util.AddAnyComponent<UIItemTeHui>(gameObject);
            // Rows get indexes 0, 1, and so on in list order; IDs and counts are cast from uint to
            // int.
            uIItemTeHui.Set(num++, (int)current.dwPropID, (int)current.dwCount);
        }
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            // Hides with animation; the hide callback is deferred 0.4 s through DelayHideCallBack.
            Hide(true);
            if (AcHideCallBack != null)
            {
                StartCoroutine(DelayHideCallBack(0.4f));
            }
        }
        else if (btn == m_btnPay)
        {
            DataeyeStatistic.Record("大厅-每日礼包-购买");
            CheckPay();
        }
    }

    private void ShowTimeDone(bool bShow)
    {
        // While the pack is bought, the pay button is swapped for the already-paid image and the
        // countdown panel.
        m_btnPay.gameObject.SetActive(!bShow);
        m_goImgAlPay.SetActive(bShow);
        if (bShow)
        {
            m_trTimeDone.gameObject.SetActive(true);
            // Cancelling first keeps a single repeating TimeDone; without it, a second Show would
            // add another schedule and the count would drop two seconds per second.
            CancelInvoke("TimeDone");
            CalLeftTime();
            // The first tick runs at once, so the display starts one below CalLeftTime's result;
            // for example, 3 seconds left shows 2, then 1, then 0, and buying reopens.
            base.InvokeRepeating("TimeDone", 0f, 1f);
        }
        else
        {
            m_trTimeDone.gameObject.SetActive(false);
            CancelInvoke("TimeDone");
        }
    }

    private void TimeDone()
    {
        m_nLeftSecond--;
        UpdateTime();
        if (m_nLeftSecond <= 0)
        {
            ShowTimeDone(false);
            m_bCanBuyNow = true;
        }
    }

    private void CalLeftTime()
    {
        m_nLeftSecond = (int)TimeUtil.GetDiffToSecond(DataStorage.DateTimeMeiRiTarget, DateTime.Now);
    }

    private void UpdateTime()
    {
        m_txTimeDone.text = TimeUtil.SecondToStrTime(m_nLeftSecond);
    }

    private void CheckPay()
    {
        // A real-name step is needed only when the scene switch requires it and the user has not
        // verified; if verification fails, IsForceRealName == 1 blocks the purchase and any other
        // value lets it go ahead.
        if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng)
        {
            UIPanelShiMingRenZheng.instance.Show(delegate(bool bFlag)
            {
                if (bFlag)
                {
                    Pay();
                }
                else
                {
                    if (DataStorage.IsForceRealName == 1)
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
        // Snapshot of the price used by the order request and later by PaySuc.
        m_nPrice = m_nTeHuiPrice;
        // Channel builds create a server order and hand it to the channel SDK, whose result comes
        // back through AcQuDaoPayResult into PayResult.
        if (Constant.s_nQudaoVersion == 1)
        {
            WebInterface.instance.RequestQuDaoPay((int)GlobalUnits.s_gUserData.dwUserID, Constant.s_nQuDaoPayType, m_nPrice, 688, 5, "YOUR_PAY_SIGN_KEY", delegate (RequestPayResult orderInfo)
            {
                SDKFunction.instance.AcQuDaoPayResult = new Action<SDKCBResult>(PayResult);
                string orderNum = orderInfo.OrderNum;
                QuDaoHelper.instance.PayWithQudao(5, Constant.s_nQuDaoPayType, orderNum, m_nPrice, m_nTeHuiRate, GlobalUnits.s_gUserData.dwUserID.ToString(), m_sPayName);
            }, delegate(string sResult)
            {
                PayFail(sResult);
            });
            Debug.Log("进入渠道pay");
            return;
        }
        UIPublicPanelOrderPay.instance.Set(UIPublicPanelOrderPay.EmItemType.Other, m_sPayName, m_nPrice, delegate(UIPublicPanelOrderPay.EmPaySelect emPaySelect)
        {
            // Cleared for every choice, including GiveUp, so an earlier order number is not
            // carried into this attempt.
            m_sCurOrder = string.Empty;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.GiveUp)
            {
                return;
            }
            // Ali is the default type for any choice other than WX.
            m_emPayType = WebInterface.EmPayType.ALI;
            if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
            {
                m_emPayType = WebInterface.EmPayType.ALI;
            }
            else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
            {
                m_emPayType = WebInterface.EmPayType.WX;
            }
            DataeyeStatistic.Record("大厅-每日礼包-下单");
            // Blocks input until PayFail or PayResult hides the blocker.
            UIPublicPanelKeepOut.instance.Show();
            WebInterface.instance.RequestPay((int)GlobalUnits.s_gUserData.dwUserID, (int)m_emPayType, m_nPrice, 688, 5, "YOUR_PAY_SIGN_KEY", delegate (RequestPayResult orderInfo)
            {
                // Once the server order exists, the result callback for the chosen SDK is
                // registered before the platform order is requested.
                m_sCurOrder = orderInfo.OrderNum;
                if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.ALi)
                {
                    SDKFunction.instance.AcAliPayResult = new Action<SDKCBResult>(PayResult);
                    WebInterface.instance.RequestALiOrder(orderInfo.OrderNum, m_nPrice, delegate(string sResult)
                    {
                        PayFail(sResult);
                    });
                }
                else if (emPaySelect == UIPublicPanelOrderPay.EmPaySelect.WX)
                {
                    SDKFunction.instance.AcWXPayResult = new Action<SDKCBResult>(PayResult);
                    WebInterface.instance.RequestWXOrder(orderInfo.OrderNum, m_nPrice, delegate(string sResult)
                    {
                        PayFail(sResult);
                    });
                }
            }, delegate(string sResult)
            {
                PayFail(sResult);
            });
        }).Show();
    }

    /// <summary>
    /// Each failure path removes the input blocker before showing the message.
    /// </summary>
    private void PayFail(string sFail)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(sFail, null, false);
    }

    /// <summary>
    /// Only "success" credits the pack; "fail" and "nosure" show the SDK message, while "cancel",
    /// null or any other value only remove the blocker.
    /// </summary>
    private void PayResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide(true);
        string result = sdkCBResult.result;
        if (result != null)
        {
            if (!(result == "success"))
            {
                if (!(result == "cancel"))
                {
                    if (!(result == "fail"))
                    {
                        if (result == "nosure")
                        {
                            UIPlaza.instance.ShowTip(sdkCBResult.msg);
                        }
                    }
                    else
                    {
                        UIPlaza.instance.ShowTip(sdkCBResult.msg);
                    }
                }
            }
            else
            {
                PaySuc();
            }
        }
    }

    public override void Show()
    {
        base.Show();
        DataeyeStatistic.Record("大厅-每日礼包-显示");
        // With no server answer yet, it asks again; with one, ShowTimeDone(true) counts down from
        // the cached target, and if that target is already past, the first tick reopens buying.
        if (!DataStorage.DateTimeMeiRiGet)
        {
            UpdateLeftTime();
        }
        else
        {
            ShowTimeDone(true);
        }
    }

    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
        // Stops the countdown while hidden; Show restarts it.
        CancelInvoke("TimeDone");
    }

    private void PaySuc()
    {
        Hide(false);
        UIPublicPanelOrderPay.instance.Hide(true);
        DataeyeStatistic.Record("大厅-每日礼包-支付成功");
        // Local bookkeeping: records the payment amount, refreshes VIP data, clears the cached
        // daily target and adds m_liTeHuiItem to the user's props.
        DataStorage.AddAnPayItem(m_nPrice, 5);
        DataStorage.RefreshVipData(null);
        DataStorage.ClearDateTimeMeiRi();
        DataStorage.UpdateUserPropCount(m_liTeHuiItem, false);
        if (Constant.s_nQuDaoShowResult != 1 || Application.platform != RuntimePlatform.Android)
        {
            UIPublicPanelGetItem.instance.Set(m_liTeHuiItem).Show();
        }
        UIPublicPanelGetItem.instance.Set(m_liTeHuiItem).Show();
        MsgHallDeal.instance.SendUpdateGold();
        WebInterface.instance.RecordPaySuc(m_sCurOrder, m_sPayName, m_nPrice, m_emPayType);
        // Buying stays closed until the next server check or countdown reopens it.
        m_bCanBuyNow = false;
        if (Constant.s_nQudaoVersion == 1)
        {
            StartCoroutine(SendUpdateGold());
        }
    }

    private IEnumerator SendUpdateGold()
    {
        // Channel builds ask for the gold total four more times, at about 4, 10, 16 and 22 seconds
        // after success.
        yield return new WaitForSeconds(4f);
        MsgHallDeal.instance.SendUpdateGold();
        int i = 0;
        while (i < 3)
        {
            yield return new WaitForSeconds(6f);
            MsgHallDeal.instance.SendUpdateGold();
            i++;
        }
        yield break;
    }

    /// <summary>
    /// Stores a one-shot callback run after the user closes the panel; DelayHideCallBack clears it
    /// after use.
    /// </summary>
    public void SetHideCallBack(int nHideID, Action AcHideCallBack)
    {
        m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    private IEnumerator DelayHideCallBack(float fdelayTime)
    {
        yield return new WaitForSeconds(fdelayTime);
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        // Reset after the call so the callback fires at most once per registration.
        m_nHideID = -1;
        AcHideCallBack = null;
        yield break;
    }

    /// <summary>
    /// Replaces the countdown value; the label updates on the next TimeDone tick.
    /// </summary>
    public void UpdateTimeDown(int nLeftTime)
    {
        m_nLeftSecond = nLeftTime;
    }

    public void UpdateLeftTime()
    {
        // A null Data list leaves every cached value unchanged.
        DataStorage.GetMeiRiLiBaoPayed(delegate(WebMeiRiLiBaoPayList webPayList)
        {
            if (webPayList.Data != null)
            {
                DataStorage.DateTimeMeiRiGet = true;
                if (webPayList.Data.Count > 0)
                {
                    m_bCanBuyNow = false;
                    // Only the first entry's RemTime is used; for example, RemTime 3600 sets the
                    // target one hour from now.
                    DataStorage.DateTimeMeiRiTarget = DateTime.Now.AddSeconds((double)webPayList.Data[0].RemTime);
                    if (ShowState)
                    {
                        ShowTimeDone(true);
                    }
                }
                else
                {
                    m_bCanBuyNow = true;
                    // Today is midnight, already past, so a later ShowTimeDone(true) ends on its
                    // first tick.
                    DataStorage.DateTimeMeiRiTarget = DateTime.Today;
                    if (ShowState)
                    {
                        ShowTimeDone(false);
                    }
                }
            }
        });
    }
}
