/*
 * Builds and drives a reward panel with an LX row of items, an LJ row of items, a get button and
 * an LJ progress bar, all read from GlobalUnits.s_gUserData and DataStorage configs. Init finds or
 * instantiates the panel prefab once and wires the buttons. Show then starts coroutines that
 * create the item rows a few frames apart, and refreshes the button and the bar. Creating the LJ
 * items also records each box's bar position in m_liBoxPos, which the progress bar later
 * interpolates between. UpdateLXQianDaoState and UpdateLJQianDaoState re-derive item states from
 * the current user data when called, and a callback set by SetHideCallBack fires once, 0.4 s after
 * the exit button hides the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelQiandaoReward : UIPanelBase
{
    /// <summary>
    /// Set by the first Awake. Before that, instance throws on its Init call and instance2 returns
    /// null.
    /// </summary>
    private static UIPanelQiandaoReward _instance;

    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnGet;
    private GameObject m_goImgGot;
    private GameObject m_goLXQianDaoItemModel;
    private GameObject m_goLeiJiItemModel;
    private ChildList m_CLLeiJiQianDaoDay;

    private Action AcHideCallBack;

    private Image m_imgJindutiao;
    private GameObject m_goPosStart;
    private GameObject m_goPosEnd;
    /// <summary>
    /// Guards Init so the child lookup and listener wiring run only once, however often instance is
    /// read.
    /// </summary>
    private bool m_bInited = false;
    private List<UIItemLXQianDaoReward> m_ItemLXQiandaoReward = new List<UIItemLXQianDaoReward>(); //连续签到列表
    private List<UIItemLJQianDaoReward> m_ItemLJQiandaoReward = new List<UIItemLJQianDaoReward>(); //累计签到列表
    /// <summary>
    /// Id passed to SetHideCallBack; it is only stored here and reset to -1 once the callback has
    /// fired.
    /// </summary>
    private int m_nHideID = -1;
    /// <summary>
    /// Percentage-point step by which each LJ bar segment is wider than the one before it; see
    /// CreateLJAnQianDaoItem.
    /// </summary>
    private float m_fDisD = 5;
    /// <summary>
    /// One entry per created LJ box, in creation order; UpdateLJQianDaoJinDu maps the LJ day total
    /// onto the bar by interpolating between these entries.
    /// </summary>
    private List<StBoxPos> m_liBoxPos = new List<StBoxPos>();

    /// <summary>
    /// Where an LJ box sits on the progress bar: nDay is its configured day and fStartPercent is
    /// its position as a 0..1 fraction of the bar.
    /// </summary>
    struct StBoxPos
    {
        public int nBoxID;//从1开始
        public int nDay;
        public float fStartPercent;
    }
    //连续签到和累计签到
    public static UIPanelQiandaoReward instance
    {
        get
        {
            // Runs Init, which does nothing after the first time, so the panel's children exist
            // before callers touch them; instance2 skips this step.
            _instance.Init();
            return _instance;
        }
    }
    public static UIPanelQiandaoReward instance2
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        // The first component to wake keeps the static slot; later copies do not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited)
            return;
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PaneAllQianDaoReward");
        // If the panel is not already a child, it is created from the prefab, centred with a fixed
        // 1284x742 size, and left inactive.
        if (m_trSelfPanel == null)
        {

            GameObject goPrefabSelfPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PaneAllQianDaoReward");
            GameObject goSelfPanelOut = GameObject.Instantiate(goPrefabSelfPanel) as GameObject;
            goSelfPanelOut.SetActive(false);
            goSelfPanelOut.name = "PaneAllQianDaoReward";
            goSelfPanelOut.transform.SetParent(transform);
            goSelfPanelOut.transform.localScale = Vector3.one;
            RectTransform rtfPanelSelfOut = goSelfPanelOut.GetComponent<RectTransform>();
            rtfPanelSelfOut.anchorMin = new Vector2(0.5f, 0.5f);
            rtfPanelSelfOut.anchorMax = new Vector2(0.5f, 0.5f);
            rtfPanelSelfOut.sizeDelta = new Vector2(1284, 742);
            rtfPanelSelfOut.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = goSelfPanelOut.transform;
        }
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.UpDown, DG.Tweening.Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        SetUpDownPos(new Vector2(0, 700), Vector2.zero);
        Hide(false);
        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnGet = trPanelContent.FindChild("ButtonGet").GetComponent<Button>();

        m_btnExit.onClick.AddListener(() =>
        {
            OnClick(m_btnExit);
        });
        m_goImgGot = trPanelContent.FindChild("ImageGot").gameObject;
        m_goImgGot.SetActive(false);
        Transform trScrollViewLXReward = trPanelContent.FindChild("ScrollViewLXReward");
        Transform trPanelLeiJiRewardList = trPanelContent.FindChild("PanelLeiJiRewardList");
        m_goLXQianDaoItemModel = trScrollViewLXReward.FindChild("Viewport").FindChild("PanelLianXuRewardList").FindChild("Item").gameObject;
        // Templates stay inactive; the Create methods clone them under the same parent and
        // activate only the clones.
        m_goLXQianDaoItemModel.SetActive(false);
        m_goLeiJiItemModel = trPanelLeiJiRewardList.FindChild("Item").gameObject;
        m_goLeiJiItemModel.SetActive(false);

        m_CLLeiJiQianDaoDay = trPanelContent.FindChild("PanelLeiJiDay").GetComponent<ChildList>();

        m_goPosStart = trPanelContent.FindChild("PosStart").gameObject;
        m_goPosEnd = trPanelContent.FindChild("PosEnd").gameObject;
        m_imgJindutiao = trPanelContent.FindChild("ImageJindutiao").GetComponent<Image>();

        // The get button goes through CustomEventTrigger to the GameObject overload of OnClick,
        // while the exit button uses the Button overload.
        CustomEventTrigger.Get(m_btnGet.gameObject, 0.5f).onClick = OnClick;
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide();
            if (AcHideCallBack != null)
            {
                // The callback runs 0.4 s later through DelayHideCallBack rather than right away.
                StartCoroutine(DelayHideCallBack(0.4f));
            }
        }
    }

    void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn == m_btnGet.gameObject)
        {
            DataeyeStatistic.Record("大厅-每日登录-领取");
            // Shows UIPublicPanelKeepOut and sends the request; the panel's own items and button
            // change only when the Update methods are later called.
            UIPublicPanelKeepOut.instance.Show();
            MsgHallDeal.instance.SendGetQianDaoLX();
        }
    }

    void DelayHide()
    {
        Hide();
        if (AcHideCallBack != null)
        {
            StartCoroutine(DelayHideCallBack(0.4f));
        }
    }

    public override void Show()
    {
        // base.Show runs only when the panel is not already shown, but the refresh below runs on
        // every call, so Show also refreshes an open panel.
        if (!ShowState)
        {
            base.Show();
        }
        DataeyeStatistic.Record("大厅-每日登录-显示");
        // On the first show the rows are built by coroutines, so the progress update below sees an
        // empty m_liBoxPos and sets the bar to 0. CreatLJQianDaoItems updates the bar again when
        // it finishes.
        CheckQianDaoItem();
        UpdateQianDaoBtnState();
        UpdateLJQianDaoJinDu();
    }

    //是否能显示领取按钮的数据
    public bool HasReward()
    {
        return HasLXQianDaoReward() || HasLJQianDaoReward();
    }
    public bool HasLXQianDaoReward()
    {
        // Any nonzero dwDayLXFlag counts as a pending LX reward; GetLXQianDaoState treats the same
        // value as the day waiting to be taken.
        return GlobalUnits.s_gUserData.dwDayLXFlag != 0;
    }
    public bool HasLJQianDaoReward()
    {
        // True when some configured LJ day lies in (dwDayLJFlag, dwDayLJSum]. For example, flag 3,
        // sum 10 and days 3, 7, 15 give true because of day 7. If the flag is not below the sum,
        // the loop is skipped and the result is false.
        CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig stutQianDaoLJConfig = DataStorage.s_QianDaoLJConfig;
        uint uQianDaoDayLJFlag = GlobalUnits.s_gUserData.dwDayLJFlag;
        uint uQianDaoDayLJSum = GlobalUnits.s_gUserData.dwDayLJSum;
        if (uQianDaoDayLJFlag < uQianDaoDayLJSum)
        {
            for (int i = 0; i < stutQianDaoLJConfig.dwCount; i++)
            {
                GlobalDef.tagQianDaoItem _tagQianDaoItem = stutQianDaoLJConfig.QianDaoItem[i];
                if (_tagQianDaoItem.dwDay > uQianDaoDayLJFlag && _tagQianDaoItem.dwDay <= uQianDaoDayLJSum)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void UpdateLXQianDaoState()
    {
        if (!ShowState)
            return;
        uint uQianDaoDayLXSum = GlobalUnits.s_gUserData.dwDayLXSum;
        // Marks only the item for the current dwDayLXSum as GOT: a sum of 3 updates index 2. A sum
        // of 0, or one beyond the created items, skips the item but still refreshes the button and
        // the bar.
        if (uQianDaoDayLXSum > 0 && uQianDaoDayLXSum <= m_ItemLXQiandaoReward.Count)
        {
            m_ItemLXQiandaoReward[(int)uQianDaoDayLXSum - 1].ChangeGetState(UIItemLXQianDaoReward.EmGetState.GOT);
        }
        UpdateQianDaoBtnState();
        UpdateLJQianDaoJinDu();
    }

    void UpdateQianDaoBtnState()
    {
        if (!ShowState)
            return;
        uint uQianDaoDayLXFlag = GlobalUnits.s_gUserData.dwDayLXFlag;
        // A nonzero flag shows the get button and hides the got image; zero does the reverse.
        if (uQianDaoDayLXFlag > 0)
        {
            m_goImgGot.SetActive(false);
            m_btnGet.gameObject.SetActive(true);
        }
        else
        {
            m_goImgGot.SetActive(true);
            m_btnGet.gameObject.SetActive(false);
        }
    }


    void UpdateLJQianDaoJinDu()
    {
        if (!ShowState)
            return;
        uint uQianDaoDayLJSum = GlobalUnits.s_gUserData.dwDayLJSum;
        // Shows the LJ day total through the ChildList, passing it as a string together with
        // s_dtyQianDaoDayNumSp.
        m_CLLeiJiQianDaoDay.SetList(uQianDaoDayLJSum.ToString(), AssetsLoadCtr.s_dtyQianDaoDayNumSp);

        CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig stutQianDaoLJConfig = DataStorage.s_QianDaoLJConfig;
        if (stutQianDaoLJConfig.dwCount > 0)
        {
            float fPercent = 0;

            if (m_liBoxPos.Count > 0)
            {
                // Scans from the second-to-last box downward, so the highest box whose day the
                // total exceeds wins, and fills linearly between that box and the next. With boxes
                // at days 3, 7, 15 and fractions 0.283, 0.617, 1.0, a total of 10 gives 0.617 +
                // 0.383 * 3 / 8 ≈ 0.760.
                for (int i = m_liBoxPos.Count - 2; i >= 0; i--)
                {
                    // Only the first box has a range that starts at 0: a total of 2 with the first
                    // box at day 3 gives 0.283 * 2 / 3 ≈ 0.189.
                    if (i == 0 && uQianDaoDayLJSum <= m_liBoxPos[i].nDay)
                    {
                        fPercent = m_liBoxPos[i].fStartPercent * uQianDaoDayLJSum / (m_liBoxPos[i].nDay);
                        break;
                    }
                    if (uQianDaoDayLJSum > m_liBoxPos[i].nDay)
                    {
                        fPercent = m_liBoxPos[i].fStartPercent + (m_liBoxPos[i + 1].fStartPercent - m_liBoxPos[i].fStartPercent) * (uQianDaoDayLJSum - m_liBoxPos[i].nDay) / (m_liBoxPos[i + 1].nDay - m_liBoxPos[i].nDay);
                        break;
                    }
                }
            }

            m_imgJindutiao.fillAmount = fPercent;
        }
    }


    void CheckQianDaoItem()
    {
        // Rows are built once; later shows reuse the existing items, and only the Update methods
        // change their states.
        if (m_ItemLXQiandaoReward == null || m_ItemLXQiandaoReward.Count == 0)
        {
            StartCoroutine(CreatLXQianDaoItems());
        }
        if (m_ItemLJQiandaoReward == null || m_ItemLJQiandaoReward.Count == 0)
        {
            StartCoroutine(CreatLJQianDaoItems());
        }
    }

    IEnumerator CreatLXQianDaoItems()
    {
        m_ItemLXQiandaoReward.Clear();

        RENLADOR.ArrangeDictionary<uint, List<GlobalDef.tagPropItemInfo>> arrdicLXQianDaoConfig = DataStorage.s_arrdicLXQianDaoConfig;
        // The sum and flag are read once, before the first wait, so every item created by this run
        // uses the same snapshot.
        uint uQianDaoDayLXSum = GlobalUnits.s_gUserData.dwDayLXSum;
        uint uQianDaoDayLXFlag = GlobalUnits.s_gUserData.dwDayLXFlag;

        CMD_Plaza.CMD_GP_PhoneGetQianDaoLXConfig strutQianDaoLXConfig = DataStorage.s_QianDaoLXConfig;
        // Creates at most 7 items, one every 0.02 s. The config dictionary is indexed directly, so
        // it must hold an entry for every configured day.
        for (int i = 0; i < strutQianDaoLXConfig.dwCount && i < 7; i++)
        {
            yield return new WaitForSeconds(0.02f);
            m_ItemLXQiandaoReward.Add(CreateAnLXQianDaoItem());
            if (i < m_ItemLXQiandaoReward.Count)
            {
                uint uDay = strutQianDaoLXConfig.QianDaoItem[i].dwDay;
                m_ItemLXQiandaoReward[i].Sets(uDay, arrdicLXQianDaoConfig[uDay], GetLXQianDaoState(uDay, uQianDaoDayLXSum, uQianDaoDayLXFlag));
            }
        }
    }

    UIItemLXQianDaoReward.EmGetState GetLXQianDaoState(uint uDay, uint uQianDaoDayLXSum, uint uQianDaoDayLXFlag)
    {
        // With a pending flag, days before it are taken, the flag's day waits and later days are
        // not reached: flag 3 gives days 1-2 GOT, day 3 WAITTOGET, day 4 on NOTGET. Without a
        // flag, every day up to dwDayLXSum is GOT.
        if (uQianDaoDayLXFlag > 0)
        {
            if (uDay < uQianDaoDayLXFlag)
            {
                return UIItemLXQianDaoReward.EmGetState.GOT;
            }
            else if (uDay == uQianDaoDayLXFlag)
            {
                return UIItemLXQianDaoReward.EmGetState.WAITTOGET;
            }
            else
            {
                return UIItemLXQianDaoReward.EmGetState.NOTGET;
            }
        }
        else
        {
            //判断是否已领取
            if (uDay <= uQianDaoDayLXSum)
            {
                return UIItemLXQianDaoReward.EmGetState.GOT;
            }
            else
            {
                return UIItemLXQianDaoReward.EmGetState.NOTGET;
            }
        }
    }

    IEnumerator CreatLJQianDaoItems()
    {
        RENLADOR.ArrangeDictionary<uint, List<GlobalDef.tagPropItemInfo>> arrdicLJQianDaoConfig = DataStorage.s_arrdicLJQianDaoConfig;
        uint uSumLJQianDaoDay = GlobalUnits.s_gUserData.dwDayLJSum;
        uint uFlagLJQianDaoDay = GlobalUnits.s_gUserData.dwDayLJFlag;

        CMD_Plaza.CMD_GP_PhoneGetQianDaoLJConfig strutQianDaoLJConfig = DataStorage.s_QianDaoLJConfig;
        for (int i = 0; i < strutQianDaoLJConfig.dwCount && i < 7; i++)
        {
            yield return new WaitForSeconds(0.05f);
            // Passes the configured day, the last configured day (taken from the full config, not
            // capped at 7), the 1-based box id and the configured count.
            m_ItemLJQiandaoReward.Add(CreateLJAnQianDaoItem((int)strutQianDaoLJConfig.QianDaoItem[i].dwDay, (int)strutQianDaoLJConfig.QianDaoItem[strutQianDaoLJConfig.dwCount - 1].dwDay, i + 1, (int)strutQianDaoLJConfig.dwCount));
            if (i < m_ItemLJQiandaoReward.Count)
            {
                uint uDay = strutQianDaoLJConfig.QianDaoItem[i].dwDay;
                m_ItemLJQiandaoReward[i].Sets(i, uDay, arrdicLJQianDaoConfig[uDay], GetLJQianDaoState(uDay, uSumLJQianDaoDay, uFlagLJQianDaoDay));
            }
        }
        // Runs once all boxes exist, so the bar is drawn from a complete m_liBoxPos.
        UpdateLJQianDaoJinDu();
    }

    public void UpdateLJQianDaoState()
    {
        if (!ShowState)
            return;
        uint uSumLJQianDaoDay = GlobalUnits.s_gUserData.dwDayLJSum;
        uint uFlagLJQianDaoDay = GlobalUnits.s_gUserData.dwDayLJFlag;
        // Reuses each item's stored m_nUday, so states follow the current user data without
        // recreating items.
        for (int i = 0; i < m_ItemLJQiandaoReward.Count; i++)
        {
            m_ItemLJQiandaoReward[i].ChangeGetState(GetLJQianDaoState(m_ItemLJQiandaoReward[i].m_nUday, uSumLJQianDaoDay, uFlagLJQianDaoDay));
        }
    }

    UIItemLJQianDaoReward.EmGetState GetLJQianDaoState(uint uDay, uint uLJSum, uint uLJFlag)
    {
        // A day within the LJ total is WAITTOGET until the flag reaches it, then GOT; days beyond
        // the total are NOTGET. With sum 10 and flag 3: day 3 is GOT, day 7 WAITTOGET, day 15
        // NOTGET.
        if (uDay <= uLJSum)
        {
            if (uLJFlag < uDay)
            {
                return UIItemLJQianDaoReward.EmGetState.WAITTOGET;
            }
            else
            {
                return UIItemLJQianDaoReward.EmGetState.GOT;
            }
        }
        return UIItemLJQianDaoReward.EmGetState.NOTGET;
    }

    UIItemLXQianDaoReward CreateAnLXQianDaoItem()
    {
        // Clones the inactive template into its parent so the clone joins the same list, then
        // returns the UIItemLXQianDaoReward component from Util.AddAnyComponent.
        GameObject goItem = GameObject.Instantiate(m_goLXQianDaoItemModel) as GameObject;
        goItem.transform.SetParent(m_goLXQianDaoItemModel.transform.parent);
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        return Util.AddAnyComponent<UIItemLXQianDaoReward>(goItem);
    }

    UIItemLJQianDaoReward CreateLJAnQianDaoItem(int nIndex,int nTotalIndex,int nBoxID,int nTotalBoxCoount)
    {
        // nIndex receives the configured day, which is stored as nDay; box 1 starts a fresh
        // m_liBoxPos.
        if (nBoxID == 1)
        {
            m_liBoxPos.Clear();
        }

        GameObject goItem = GameObject.Instantiate(m_goLeiJiItemModel) as GameObject;
        goItem.transform.SetParent(m_goLeiJiItemModel.transform.parent);
        float posX = m_goPosStart.transform.localPosition.x + nIndex * (m_goPosEnd.transform.localPosition.x - m_goPosStart.transform.localPosition.x) / nTotalIndex;

        float disX= m_goPosEnd.transform.localPosition.x - m_goPosStart.transform.localPosition.x;

        // Segment widths form a series that starts at fStart and grows by m_fDisD, sized to total
        // 100. n(n-1) is always even, so the integer division is exact. With 3 boxes: 3*2/2*5 =
        // 15, fStart = 85/3 ≈ 28.33, and the widths are 28.33, 33.33, 38.33.
        float fStart = (100 - nTotalBoxCoount * (nTotalBoxCoount - 1) / 2 * m_fDisD) / nTotalBoxCoount;
        float fOffset = fStart + (nBoxID - 1) * m_fDisD;

        // fPercent is the running sum of the first nBoxID widths, so box 1 sits at 28.33, box 2 at
        // 61.67 and the last box at exactly 100 percent of the PosStart-PosEnd span.
        float fPercent = nBoxID * (fStart + fOffset) / 2;
        float offsetPos = fPercent * disX / 100;

        // Placement depends only on the box id and box count, not on the day.
        posX = m_goPosStart.transform.localPosition.x + offsetPos;

        StBoxPos stBoxPos;
        stBoxPos = new StBoxPos();
        stBoxPos.nBoxID = nBoxID;
        stBoxPos.nDay = nIndex;
        stBoxPos.fStartPercent = fPercent / 100;
        m_liBoxPos.Add(stBoxPos);
        goItem.transform.localPosition = new Vector3(posX, 0, 0);
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        return Util.AddAnyComponent<UIItemLJQianDaoReward>(goItem);
    }

    /// <summary>
    /// The callback fires once, through DelayHideCallBack after the exit button closes the panel;
    /// then both fields are cleared.
    /// </summary>
    public void SetHideCallBack(int nHideID, Action AcHideCallBack)
    {

        m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }
    IEnumerator DelayHideCallBack(float fdelayTime)
    {
        yield return new WaitForSeconds(fdelayTime);
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        // Clearing afterwards makes the callback one-shot, so a new SetHideCallBack is needed for
        // the next close.
        m_nHideID = -1;
        AcHideCallBack = null;
    }

}
