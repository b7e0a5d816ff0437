/*
 * Shows a panel that rewards sharing. Init builds or finds the panel and wires its buttons. Show
 * rebuilds the reward items from DataStorage.ShareRewardList, then uses
 * GlobalUnits.s_gUserData.dwShared to choose between the share buttons and a countdown. A share
 * click goes through GetShareUrl, which fetches share data from WebInterface and passes it to the
 * platform SDK. The SDK's answer comes back to ResolveWXShareResult, which may ask for the reward.
 * The countdown runs TimeDone through InvokeRepeating with m_nLeftSecond as its shared state, and
 * the Hide override always cancels it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIPanelShareReward : UIPanelBase {

    public UIPanelShareReward()
    {
    }

    private const string TAG = "UIPanelShareReward-> ";

    private static UIPanelShareReward _instance;
    /// <summary>
    /// Each read runs Init, which returns at once after the first call, so callers get a built
    /// panel. _instance is only set in Awake, so Awake must run before the first read.
    /// </summary>
    public static UIPanelShareReward instance { get { _instance.Init(); return _instance; } }

    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;

    private Transform m_trTimeDone;
    private Text m_txTimeDone;

    private Button m_btnWXHaoYou;
    private Button m_btnWXPenYouQuan;

    private int m_nType;
    private GameObject m_goItem;
    /// <summary>
    /// Holds the clones Set makes from m_goItem. Set compares its Count with the data list to
    /// decide whether to rebuild.
    /// </summary>
    private List<UIItemShareReward> m_liUIItemShareReward = new List<UIItemShareReward>();

    private bool m_bCreated = false;
    private bool m_bInited = false;

    /// <summary>
    /// Seconds left on the countdown, lowered by one on each TimeDone call.
    /// </summary>
    private int m_nLeftSecond;
    enum EnShareDayType
    {
        First,
        EveryDay
    }

    private EnShareDayType m_enShareDayType = EnShareDayType.EveryDay;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// m_bInited is set before any lookup, so later calls, including every read of instance, return
    /// early. The panel is taken from an existing child if there is one. Otherwise it is cloned
    /// from the prefab, kept inactive, centred and given a fixed size.
    /// </summary>
    public void Init()
    {

        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelShareReward");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefabSelfPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelShareReward");
            GameObject goCurSelfPanel = Instantiate(goPrefabSelfPanel);
            goCurSelfPanel.SetActive(false);
            goCurSelfPanel.name = "PanelShareReward";
            goCurSelfPanel.transform.SetParent(transform);
            goCurSelfPanel.transform.localScale = Vector3.one;

            RectTransform rectTransform = goCurSelfPanel.GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = new Vector2(1284, 742);
            rectTransform.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goCurSelfPanel.transform;
        }
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Scale1);
        SetFirstShowType(EmShowType.Shadow);
        // This is the override, so besides hiding it also cancels any pending TimeDone invoke.
        Hide(false);
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });

        m_btnWXHaoYou = trPanelContent.FindChild("ButtonWXHaoYou").GetComponent<Button>();
        // The two share buttons report through CustomEventTrigger to the GameObject overload of
        // OnClick. The exit and background buttons use Button listeners that call the Button
        // overload.
        CustomEventTrigger.Get(m_btnWXHaoYou.gameObject, 2f).onClick += OnClick;

        m_btnWXPenYouQuan = trPanelContent.FindChild("ButtonWXPenYouQuan").GetComponent<Button>();
        CustomEventTrigger.Get(m_btnWXPenYouQuan.gameObject, 2f).onClick += OnClick;

        // The first child of PanelRewardList is the item template. It stays inactive and only its
        // clones are shown.
        m_goItem = trPanelContent.FindChild("PanelRewardList").GetChild(0).gameObject;
        m_goItem.SetActive(false);

        m_trTimeDone = trPanelContent.FindChild("PanelTimeDone");
        m_txTimeDone = m_trTimeDone.FindChild("TextTimeDown").GetComponent<Text>();
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
    }
    /// <summary>
    /// Records a statistic event, then maps the clicked share button to platform index 0 or 1 for
    /// GetShareUrl.
    /// </summary>
    private void OnClick(GameObject goBtn)
    {
        if (goBtn == m_btnWXHaoYou.gameObject)
        {
            DataeyeStatistic.Record("大厅-免费鱼币-好友");
            GetShareUrl(0);
        }
        else if (goBtn == m_btnWXPenYouQuan.gameObject)
        {
            DataeyeStatistic.Record("大厅-免费鱼币-朋友圈");
            GetShareUrl(1);
        }
    }
    #region 分享
    /// <summary>
    /// Index 0 maps to WX_HY and 1 to WX_PYQ; any other value returns without doing anything.
    /// Outside the Windows editor it stops silently when s_nTargetVersion is 1 and s_bIsCheck is
    /// set, and stops with a tip when SDKConstant.s_bWXInstalled is false. Otherwise it shows the
    /// keep-out panel, which each failure path below hides again.
    /// </summary>
    private void GetShareUrl(int nSharePlat)
    {
        WebInterface.EmSharePlat emSharePlat;
        if (nSharePlat == 0)
        {
            emSharePlat = WebInterface.EmSharePlat.WX_HY;
        }
        else if (nSharePlat == 1)
        {
            emSharePlat = WebInterface.EmSharePlat.WX_PYQ;
        }
        else
        {
            return;
        }
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Constant.s_nTargetVersion == 1 && Constant.s_bIsCheck)
            {
                return;
            }
            if (!SDKConstant.s_bWXInstalled)
            {
                UIPublicSmallTip.instance.AddMsg("系统检测到您未安装微信，无法使用分享功能！");
                return;
            }
            else
            {
                UIPublicPanelKeepOut.instance.Show();
            }
        }

        WebInterface.instance.ShareGame(emSharePlat, string.Empty,
            delegate (string sSucResult)
            {

                Debug.Log("ShareGame:" + sSucResult);
                WebShareGameResult webShareGameResult = new WebShareGameResult();
                if (ReadJson.ReadWebShareGameResult(sSucResult, ref webShareGameResult))
                {
                    Debug.Log("ShareGame222:" + Util.ToJsonStr(webShareGameResult));
                    // Only Result 10000 goes on to sharing. A parse failure or any other code
                    // falls through to hiding the keep-out panel and showing the failure tip.
                    if (webShareGameResult.Result == 10000)
                    {
                        // The handler is assigned before any SDK call so the SDK's reply reaches
                        // ResolveWXShareResult. In the editor, a success result is built by hand
                        // and passed straight in.
                        SDKFunction.instance.AcWXShareResult = ResolveWXShareResult;
                        if (Application.platform == RuntimePlatform.WindowsEditor)
                        {
                            SDKCBResult sdkcbResult = new SDKCBResult();
                            sdkcbResult.result = "success";
                            ResolveWXShareResult(sdkcbResult);
                        }
                        else if (Application.platform == RuntimePlatform.Android)
                        {
                            // On Android, an empty Shareimg selects the ByAn call with the fixed
                            // "icon" argument; otherwise the image is passed on. Any platform
                            // other than the editor and Android takes the IOS call.
                            if (webShareGameResult.Shareimg.Equals(string.Empty))
                            {
                                SDKFunction.instance.AN_WX_Share_WebPage_ByAn(webShareGameResult.ShareURL, nSharePlat, "icon", webShareGameResult.ShareTitle, webShareGameResult.ShareDescribe);
                            }
                            else
                            {
                                SDKFunction.instance.AN_WX_Share_WebPage(webShareGameResult.ShareURL, nSharePlat, webShareGameResult.Shareimg, webShareGameResult.ShareTitle, webShareGameResult.ShareDescribe);
                            }
                        }
                        else
                        {
                            SDKFunction.instance.IOS_WX_Share_WebPage(webShareGameResult.ShareURL, nSharePlat, webShareGameResult.Shareimg, webShareGameResult.ShareTitle, webShareGameResult.ShareDescribe);
                        }
                        // Returning here skips the failure tip. The keep-out panel stays up until
                        // ResolveWXShareResult hides it.
                        return;
                    }
                }
                UIPublicPanelKeepOut.instance.Hide();
                UIPublicSmallTip.instance.AddMsg("获取分享地址失败！");
            }
        , delegate(string sFailResult)
        {
            Debug.Log("sFailResult:" + sFailResult);
            UIPublicPanelKeepOut.instance.Hide();
            UIPublicSmallTip.instance.AddMsg("获取分享地址失败！");
        });
    }

    /// <summary>
    /// Hides the keep-out panel for every result, records a statistic for success, fail or cancel,
    /// and ignores any other result string. On success it closes this panel and requests the reward
    /// only while dwShared is below 2.
    /// </summary>
    private void ResolveWXShareResult(SDKCBResult sdkCBResult)
    {
        UIPublicPanelKeepOut.instance.Hide();
        switch (sdkCBResult.result)
        {
            case "success":
                {
                    DataeyeStatistic.Record("大厅-免费鱼币-成功");
                    Hide();
                    if (GlobalUnits.s_gUserData.dwShared < 2)
                    {
                        // For WX logons the id sent is the WX open id; for any other logon type it
                        // is the numeric user id as text.
                        string cuid = DataStorage.LogonType == DataStorage.EmLogonType.WX ? SDKConstant.s_sWX_OpenId : GlobalUnits.s_gUserData.dwUserID.ToString();
                        MsgHallDeal.instance.SendGetShareReward(cuid, SDKConstant.s_sUniqueIdentifier);
                    }
                    break;
                }
            case "fail":
                {
                    DataeyeStatistic.Record("大厅-免费鱼币-失败");
                    break;
                }
            case "cancel":
                {
                    DataeyeStatistic.Record("大厅-免费鱼币-取消");
                    break;
                }
        }
    }
    #endregion

    /// <summary>
    /// Set and CheckShareDayType run before base.Show, so the list and the button or countdown
    /// state are ready when the panel appears.
    /// </summary>
    public override void Show()
    {
        Set();
        CheckShareDayType();
        base.Show();
        DataeyeStatistic.Record("大厅-免费鱼币-显示");
    }
    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
        CancelInvoke("TimeDone");
    }

    /// <summary>
    /// Rebuilds only when DataStorage.ShareRewardChanged is set or the clone count differs from
    /// ShareRewardList. For example, with the flag clear and 3 clones for 3 rewards, it returns at
    /// once. A rebuild clears the flag, destroys the old clones, and clones the template once per
    /// reward, passing the index, prop id and count to UIItemShareReward.Set.
    /// </summary>
    private void Set()
    {
        if (!DataStorage.ShareRewardChanged && m_liUIItemShareReward.Count == DataStorage.ShareRewardList.Count)
        {
            return;
        }
        DataStorage.ShareRewardChanged = false;
        foreach (UIItemShareReward uiItemShareReward in m_liUIItemShareReward)
        {
            // Entries whose GameObject is already gone are skipped, and the list is cleared
            // afterwards either way.
            if (uiItemShareReward != null && uiItemShareReward.gameObject)
            {
                Destroy(uiItemShareReward.gameObject);
            }
        }
        m_liUIItemShareReward.Clear();

        List<GlobalDef.tagPropItemInfo> liShareReward = DataStorage.ShareRewardList;
        for (int i = 0; i < liShareReward.Count; ++i)
        {
            GameObject goItem = GameObject.Instantiate(m_goItem);
            goItem.transform.SetParent(m_goItem.transform.parent);
            goItem.GetComponent<RectTransform>().localScale = Vector3.one;
            goItem.SetActive(true);
            UIItemShareReward uiItemShareReward = goItem.AddComponent<UIItemShareReward>();
            uiItemShareReward.Set(i, (int)liShareReward[i].dwPropID, (int)liShareReward[i].dwCount);
            m_liUIItemShareReward.Add(uiItemShareReward);
        }
    }

    /// <summary>
    /// dwShared values 0 and 1 both show the share buttons and stop the countdown; 0 also sets
    /// m_enShareDayType to First. Any other value hides the buttons and starts the countdown.
    /// </summary>
    public void CheckShareDayType()
    {
        if (GlobalUnits.s_gUserData.dwShared == 0)//第一次分享
        {
            m_enShareDayType = EnShareDayType.First;
            ShowTimeDone(false);
        }
        else if (GlobalUnits.s_gUserData.dwShared == 1)//今天还没分享
        {
            m_enShareDayType = EnShareDayType.EveryDay;
            ShowTimeDone(false);
        }
        else
        {
            m_enShareDayType = EnShareDayType.EveryDay;
            ShowTimeDone(true);
        }
    }

    /// <summary>
    /// The countdown and the share buttons are always shown opposite each other. Any earlier
    /// TimeDone invoke is cancelled first, so two timers never run at once.
    /// </summary>
    private void ShowTimeDone(bool bShow)
    {
        m_trTimeDone.gameObject.SetActive(bShow);
        m_btnWXHaoYou.gameObject.SetActive(!bShow);
        m_btnWXPenYouQuan.gameObject.SetActive(!bShow);
        if (bShow)
        {
            CancelInvoke("TimeDone");
            CalLeftTime();
            // With a start delay of 0 the first tick runs at once, so the first text shown is one
            // below the computed value: 3600 seconds left is displayed as 3599.
            InvokeRepeating("TimeDone", 0, 1);
        }
        else
        {
            CancelInvoke("TimeDone");
        }
    }

    private void CalLeftTime()
    {
        // Takes the TimeUtil difference between DataStorage.DateTimeShareNextDay and now,
        // truncated to whole seconds by the int cast.
        int nLeftSecond = (int)TimeUtil.GetDiffToSecond(DataStorage.DateTimeShareNextDay, System.DateTime.Now);
        m_nLeftSecond = nLeftSecond;
    }

    private void UpdateTime()
    {
        m_txTimeDone.text = TimeUtil.SecondToStrTime(m_nLeftSecond);
    }

    /// <summary>
    /// When the count reaches 0 or below, the share buttons return and dwShared becomes 1, which
    /// CheckShareDayType treats as sharing still open. A value already at or below 1 when the
    /// countdown starts ends on the first tick.
    /// </summary>
    private void TimeDone()
    {
        --m_nLeftSecond;
        UpdateTime();
        if (m_nLeftSecond <= 0)
        {
            ShowTimeDone(false);
            GlobalUnits.s_gUserData.dwShared = 1;
        }
    }
}
