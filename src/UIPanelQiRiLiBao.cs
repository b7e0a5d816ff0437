/*
 * Builds and runs a seven-day reward panel made of a row of day buttons, reward rows for the
 * selected day and a claim button. The instance property runs Init the first time it is used; Init
 * finds or instantiates the panel prefab and leaves it hidden. Show works out today's day from the
 * registration date, clamps it into range, and passes it through OnBtnClickCallBack to ShowByDay.
 * ShowByDay builds the buttons once, refreshes claim states from the bit flags in nFresherQiRiFlag
 * and fills the reward rows. Claiming sends a request through MsgHallDeal, and closing the panel
 * runs the one-shot callback stored by SetHideCallBack.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GlobalDef;

public class UIPanelQiRiLiBao : UIPanelBase
{
    const string TAG = "UIPanelQiRiLiBao-> ";
    /// <summary>
    /// Only the first Awake sets this, so later copies leave it unchanged.
    /// </summary>
    static UIPanelQiRiLiBao _instance;

    Transform m_trSelfPanel;

    GameObject m_goImgCanNotGet;
    Button m_btnGet;
    Button m_btnExit;
    Button m_btnBlack;

    Transform m_trQuanItem;
    GameObject m_goRewardItemModel;
    GameObject m_goBtnItemModel;

    ChildList m_CLRMBCount;

    bool m_bInited = false;

    /// <summary>
    /// Day currently shown, counted from 1. ShowByDay keeps it within 1..wCount, and
    /// UpdateButtonState relies on that for its bit shift.
    /// </summary>
    int m_nCurDay = 0;

    /// <summary>
    /// Pooled reward rows, reused from one day to the next. Surplus rows are hidden, not destroyed.
    /// </summary>
    List<UIItemQiRiLiBaoReward> m_liUIItemQiRiLiBaoReward = new List<UIItemQiRiLiBaoReward>();
    List<UIItemQiRiLiBaoBtn> m_liUIBtns = new List<UIItemQiRiLiBaoBtn>();

    int m_nHideID = -1;
    System.Action AcHideCallBack;

    #region 单例

    /// <summary>
    /// Accessor that also runs Init, so callers get a panel whose references are already found. It
    /// assumes Awake has already set _instance.
    /// </summary>
    public static UIPanelQiRiLiBao instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    /// <summary>
    /// Returns the instance without running Init, so the panel is neither loaded nor built.
    /// </summary>
    public static UIPanelQiRiLiBao instance2
    {
        get
        {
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

    #endregion 单例


    #region 初始化

    /// <summary>
    /// Runs once per instance because of m_bInited; any later call returns at once.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        //查找子物体引用
        m_trSelfPanel = transform.FindChild("PanelQiRiLiBao");
        //若找不到，则进行预设体实例化
        if (m_trSelfPanel == null)
        {
            //加载预设体
            GameObject goSelfPanelPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelQiRiLiBao");
            //实例化
            GameObject goSelfPanel = GameObject.Instantiate(goSelfPanelPrefab);
            goSelfPanel.SetActive(false);
            goSelfPanel.name = "PanelQiRiLiBao";
            goSelfPanel.transform.SetParent(transform);
            goSelfPanel.transform.localScale = Vector3.one;
            RectTransform trRect = goSelfPanel.GetComponent<RectTransform>();
            trRect.anchorMin = new Vector2(0.5f, 0.5f);
            trRect.anchorMax = new Vector2(0.5f, 0.5f);
            trRect.sizeDelta = new Vector2(1284, 742);
            trRect.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goSelfPanel.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        // These settings tell UIPanelBase how to animate the content when the panel shows and
        // hides.
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        SetUpDownPos(new Vector2(0, 700), Vector2.zero);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        Transform trPanelView = trContent.FindChild("PanelView");
        m_trQuanItem = trPanelView.FindChild("PanelQuan");
        // Template rows are hidden and only ever cloned, so the templates themselves never show
        // data.
        m_goRewardItemModel = trPanelView.FindChild("PanelRewardList/Item").gameObject;
        m_goRewardItemModel.SetActive(false);
        m_btnGet = trPanelView.FindChild("ButtonGet").GetComponent<Button>();
        m_goBtnItemModel = trContent.FindChild("ScrollViewBtnList").GetComponent<ScrollRect>().content.FindChild("Item").gameObject;
        m_goBtnItemModel.SetActive(false);

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit.gameObject); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack.gameObject); });
        // Starts the panel hidden, without animation.
        base.Hide(false);

        // The claim button goes through CustomEventTrigger with a 0.5 argument rather than
        // onClick, but its click still reaches OnClick.
        CustomEventTrigger.Get(m_btnGet.gameObject, 0.5f).onClick += OnClick;
    }

    #endregion 初始化


    #region 点击

    void OnClick(GameObject btn)
    {
        AudioCtr.instance.PlayKeySound();
        // The close button and the background button both hide the panel and then run the stored
        // callback at once.
        if (btn == m_btnExit.gameObject || btn == m_btnBlack.gameObject)
        {
            Hide();
            HideCallBack();
        }
        else if (btn == m_btnGet.gameObject)
        {
            // Ignores clicks while the button is disabled, because this handler is not the
            // Button's own onClick.
            if (!m_btnGet.interactable)
            {
                return;
            }
            DataeyeStatistic.Record("大厅-新手七日礼包-领取");
            // Only sends the request; nothing here changes the flag or the button state
            // afterwards.
            MsgHallDeal.instance.SendGetQiRiLiBao(1);
        }
    }
    #endregion 点击

    /// <summary>
    /// Splits the day's rewards. Prop ID 18 goes to m_trQuanItem, and every other prop fills the
    /// pooled rows.
    /// </summary>
    void CreateReward(List<GlobalDef.tagPropItemInfo> liRewardItem)
    {
        List<GlobalDef.tagPropItemInfo> liOtherItem = new List<tagPropItemInfo>();

        for (int i = 0; i < liRewardItem.Count; i++)
        {
            if (liRewardItem[i].dwPropID == 18)
            {
                UIItemQiRiLiBaoReward obj = Util.AddAnyComponent<UIItemQiRiLiBaoReward>(m_trQuanItem);
                obj.Set(18, (int)liRewardItem[i].dwCount);
            }
            else
            {
                liOtherItem.Add(liRewardItem[i]);
            }
        }

        // Grows the pool or hides surplus rows. Example: with 2 pooled rows and 4 other items,
        // nLeft is 2 and two clones are made; with 5 rows and 3 items, rows at indices 3 and 4 are
        // hidden.
        if (m_liUIItemQiRiLiBaoReward.Count < liOtherItem.Count)
        {
            int nLeft = liOtherItem.Count - m_liUIItemQiRiLiBaoReward.Count;
            for (int i = 0; i < nLeft; i++)
            {
                GameObject goItem = GameObject.Instantiate(m_goRewardItemModel);
                goItem.transform.SetParent(m_goRewardItemModel.transform.parent);
                goItem.transform.localScale = Vector3.one;
                goItem.SetActive(true);

                UIItemQiRiLiBaoReward obj = Util.AddAnyComponent<UIItemQiRiLiBaoReward>(goItem);
                m_liUIItemQiRiLiBaoReward.Add(obj);
            }
        }
        else if (m_liUIItemQiRiLiBaoReward.Count > liOtherItem.Count)
        {
            for (int i = liOtherItem.Count; i < m_liUIItemQiRiLiBaoReward.Count; i++)
            {
                m_liUIItemQiRiLiBaoReward[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < liOtherItem.Count; i++)
        {
            // A zero count hides that row, although the row keeps its slot.
            if (liOtherItem[i].dwCount > 0)
            {
                m_liUIItemQiRiLiBaoReward[i].Set((int)liOtherItem[i].dwPropID, (int)liOtherItem[i].dwCount);
                m_liUIItemQiRiLiBaoReward[i].gameObject.SetActive(true);
            }
            else
            {
                m_liUIItemQiRiLiBaoReward[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Builds seven buttons valued 1 to 7, whatever wCount is; later calls return early.
    /// </summary>
    void CreateButtons()
    {
        if (m_liUIBtns.Count > 0)
        {
            return;
        }
        for (int i = 0; i < 7; i++)
        {
            GameObject go = GameObject.Instantiate(m_goBtnItemModel);
            go.transform.SetParent(m_goBtnItemModel.transform.parent);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            UIItemQiRiLiBaoBtn obj = Util.AddAnyComponent<UIItemQiRiLiBaoBtn>(go);
            obj.Set(i + 1, OnBtnClickCallBack);
            m_liUIBtns.Add(obj);
        }
    }

    /// <summary>
    /// An out-of-range day falls back to 1 before highlighting, so only the button whose value
    /// matches becomes chosen.
    /// </summary>
    void OnBtnClickCallBack(int nValueDay)
    {
        if (nValueDay < 1 || nValueDay > DataStorage.FresherQiRiLiBaoConfig.wCount)
        {
            nValueDay = 1;
        }
        for (int i = 0; i < m_liUIBtns.Count; i++)
        {
            m_liUIBtns[i].SetChooseState(m_liUIBtns[i].ValueDay == nValueDay);
        }
        ShowByDay(nValueDay);
    }

    /// <summary>
    /// Can be called directly. It shows the panel if hidden and makes sure the buttons exist before
    /// UpdateButtonState loops over them.
    /// </summary>
    public void ShowByDay(int nDay)
    {
        if (!ShowState)
        {
            DataeyeStatistic.Record("大厅-新手七日礼包-显示");
            base.Show();
        }
        CreateButtons();
        if (nDay < 1 || nDay > DataStorage.FresherQiRiLiBaoConfig.wCount)
        {
            nDay = 1;
        }
        m_nCurDay = nDay;
        List<tagPropItemInfo> liRewardItem = DataStorage.GetFresherQiRiLiBaoReward(nDay);

        UpdateButtonState();

        // An empty reward list leaves the previous day's rows as they were.
        if (liRewardItem.Count > 0)
        {
            CreateReward(liRewardItem);
        }
    }

    /// <summary>
    /// Bit i-1 of nFresherQiRiFlag marks day i as claimed. The result is true only when the day
    /// matching the registration offset lies within 1..wCount and its bit is clear. Example: offset
    /// 2 with flag 0b011 leaves the day 3 bit (4) clear, so the result is true; with flag 0b111 it
    /// is false.
    /// </summary>
    public bool CanGet()
    {
        for (int i = 1; i <= DataStorage.FresherQiRiLiBaoConfig.wCount; i++)
        {
            if ((1 << (i - 1) & GlobalUnits.s_gUserData.nFresherQiRiFlag) == 0 && 
                (i - 1) == TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate))
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateButtonState()
    {
        // Same rule as CanGet, applied only to the selected day, so viewing any other day disables
        // claiming.
        m_btnGet.interactable = (1 << (m_nCurDay - 1) & GlobalUnits.s_gUserData.nFresherQiRiFlag) == 0 &&
            (m_nCurDay - 1) == TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate);
        for (int i = 0; i < m_liUIBtns.Count; i++)
        {
            // Button i shows as claimed when bit i is set; SetDotState receives the day counted
            // from 1.
            m_liUIBtns[i].SetGetState((1 << i & GlobalUnits.s_gUserData.nFresherQiRiFlag) != 0);
            m_liUIBtns[i].SetDotState(i + 1);
        }
    }

    public override void Show()
    {
        if (!ShowState)
        {
            DataeyeStatistic.Record("大厅-新手七日礼包-显示");
            base.Show();
        }
        CreateButtons();
        // Offset 0 maps to day 1. A negative offset, or one past wCount, falls back to day 1.
        int nToDay = TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) + 1;
        if (nToDay < 1 || nToDay > DataStorage.FresherQiRiLiBaoConfig.wCount)
        {
            nToDay = 1;
        }
        OnBtnClickCallBack(nToDay);
    }

    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
    }

    /// <summary>
    /// Stores a one-shot callback. HideCallBack clears it after running it, so each SetHideCallBack
    /// covers one close.
    /// </summary>
    public void SetHideCallBack(int nHideID, System.Action AcHideCallBack)
    {
        m_nHideID = nHideID;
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
}
