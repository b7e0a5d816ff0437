/*
 * Builds a scrolling list of daily reward items and a header showing how many days remain until a
 * prop ID 18 reward, with its amount. The instance property runs Init the first time it is used;
 * Init finds or instantiates the panel prefab and leaves it hidden. The first Show starts a
 * coroutine that clones one item per configured day, 0.05 seconds apart, and then scrolls the list
 * towards today. Later shows only refresh each item's claim state. Each Show recomputes the header
 * in UpdateBig, which skips redrawing when its numbers are unchanged, and closing the panel runs
 * the stored callback 0.4 seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using static GlobalDef;

public class UIPanelQiRiLiBao2 : UIPanelBase
{
    const string TAG = "UIPanelQiRiLiBao2-> ";
    /// <summary>
    /// Only the first Awake sets this.
    /// </summary>
    static UIPanelQiRiLiBao2 _instance;

    Transform m_trSelfPanel;

    Button m_btnExit;
    Button m_btnBlack;

    GameObject m_goModelItem;
    Transform m_trPanelBig;
    Image m_imgBigDay;
    ChildList m_CLBigCount;
    ScrollRect m_srView;

    bool m_bInited = false;


    /// <summary>
    /// Holds one item per configured day, created by IECreateItemList; while empty, the list has
    /// not been built yet.
    /// </summary>
    List<UIItemQiRiLiBaoItem> m_liQiRiLiBaoItem = new List<UIItemQiRiLiBaoItem>();

    /// <summary>
    /// Last header values drawn by UpdateBig; the starting value of -1 forces the first draw.
    /// </summary>
    int m_nCurBigAddDay = -1;
    int m_nCurBigPropCount = -1;

    int m_nHideID = -1;

    System.Action AcHideCallBack; //回调

    #region 单例

    /// <summary>
    /// Runs Init before returning, and assumes Awake has already set _instance.
    /// </summary>
    public static UIPanelQiRiLiBao2 instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    /// <summary>
    /// Returns the instance without running Init.
    /// </summary>
    public static UIPanelQiRiLiBao2 instance2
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
    /// Runs once per instance. It reuses a child panel when one exists, otherwise it loads the
    /// prefab and sets it up as a centered 1284 by 742 child.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        //查找子物体引用
        m_trSelfPanel = transform.FindChild("PanelQiRiLiBao2");
        //若找不到，则进行预设体实例化
        if (m_trSelfPanel == null)
        {
            //加载预设体
            GameObject goSelfPanelPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelQiRiLiBao2");
            //实例化
            GameObject goSelfPanel = GameObject.Instantiate(goSelfPanelPrefab);
            goSelfPanel.SetActive(false);
            goSelfPanel.name = "PanelQiRiLiBao2";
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

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        SetUpDownPos(new Vector2(0, 700), Vector2.zero);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        Transform trPanelBig = trContent.FindChild("PanelBig");
        m_imgBigDay = trPanelBig.FindChild("ImageDay").GetComponent<Image>();
        // ChildList draws the header amount from number sprites.
        m_CLBigCount = Util.AddAnyComponent<ChildList>(trPanelBig.FindChild("PanelCount"));

        m_srView = trContent.FindChild("ScrollView").GetComponent<ScrollRect>();
        m_goModelItem = m_srView.content.FindChild("Item").gameObject;
        // The template stays hidden and is only ever cloned.
        m_goModelItem.SetActive(false);

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit.gameObject); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack.gameObject); });
        // Starts hidden, without animation.
        base.Hide(false);
    }

    #endregion 初始化


    #region 点击

    void OnClick(GameObject btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit.gameObject || btn == m_btnBlack.gameObject)
        {
            Hide();
            // The callback is started through a coroutine, so it runs 0.4 seconds after the hide
            // begins rather than at once.
            if (AcHideCallBack != null)
            {
                StartCoroutine(DelayHideCallBack(0.4f));
            }
        }
    }
    #endregion 点击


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


    public override void Show()
    {
        if (!ShowState)
        {
            DataeyeStatistic.Record("大厅-新手七日礼包-显示");
            base.Show();
        }

        // The first show builds the items over several frames; later shows only refresh claim
        // states.
        if (m_liQiRiLiBaoItem.Count == 0)
        {
            StartCoroutine(IECreateItemList());
        }
        else
        {
            UpdateState();
        }

        UpdateBig();
    }

    /// <summary>
    /// Waits one frame so the grid has laid out before sizes are read. Days 1 and 2 need no scroll,
    /// and day n moves by n-3 rows. Example: today 5, cell height 120, spacing 10 gives 2 × 130 =
    /// 260 units, covered at 400 units per second across frames.
    /// </summary>
    IEnumerator IEScrollToFit()
    {
        yield return new WaitForEndOfFrame();
        int nToDay = TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) + 1; //此行对应的天数
        if (nToDay < 3)
        {
            yield break;
        }
        float fScrollViewHeight = m_srView.GetComponent<RectTransform>().sizeDelta.y;//滑动窗高度
        RectTransform rtrScrollContent = m_srView.content; //滑动窗
        Vector2 v2StartPos = rtrScrollContent.anchoredPosition; //初始位置
        GridLayoutGroup grlg = m_srView.content.GetComponent<GridLayoutGroup>();// grid布局控制器
        float fScrollSize = (nToDay - 3) * (grlg.cellSize.y + grlg.spacing.y);//需要滚动的距离
        float fNowScrollSize = 0;//现在滚动到的距离
        float fScrollSpeed = 400;//滚动速度
        Vector2 v2NewPos = v2StartPos;
        // Stops at the target distance, or once the content would move past the end of the
        // viewport (content height minus view height).
        while (fNowScrollSize < fScrollSize && fNowScrollSize < rtrScrollContent.sizeDelta.y - fScrollViewHeight)//还没滚动到位 并且 还没滚到底
        {
            fNowScrollSize += fScrollSpeed * Time.deltaTime;
            v2NewPos.y = v2StartPos.y + fNowScrollSize;
            rtrScrollContent.anchoredPosition = v2NewPos;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Checks the list again, so the coroutine does nothing once items exist.
    /// </summary>
    IEnumerator IECreateItemList()
    {
        if (m_liQiRiLiBaoItem.Count > 0)
        {
            yield break;
        }
        for (int i = 0; i < DataStorage.FresherQiRiLiBaoConfig.wCount; i++)
        {
            GameObject goModel = GameObject.Instantiate(m_goModelItem);
            goModel.transform.SetParent(m_goModelItem.transform.parent);
            goModel.transform.localScale = Vector3.one;
            goModel.transform.localPosition = Vector3.zero;
            goModel.SetActive(true);
            UIItemQiRiLiBaoItem uiItem = Util.AddAnyComponent<UIItemQiRiLiBaoItem>(goModel);
            uiItem.Set(i + 1);
            uiItem.UpdateGetState();
            m_liQiRiLiBaoItem.Add(uiItem);
            // Items appear one at a time, 0.05 seconds apart.
            yield return new WaitForSeconds(0.05f);
        }
        // The auto-scroll runs only on this first build, and only if the panel is still shown
        // after the last item is made.
        if (ShowState)
        {
            StartCoroutine(IEScrollToFit());
        }
    }

    public void UpdateState()
    {
        for (int i = 0; i < m_liQiRiLiBaoItem.Count; i++)
        {
            m_liQiRiLiBaoItem[i].UpdateGetState();
        }
    }

    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
    }


    /// <summary>
    /// nCurDay is today's day counted from 1. The first scan looks forward for the nearest later
    /// day with a prop ID 18 reward and counts the days ahead in nAddDay. Example: today 2 and the
    /// first such reward on day 5 with count 500 give nAddDay 3 and nPropCount 500.
    /// </summary>
    public void UpdateBig()
    {
        int nCurDay = TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) + 1;
        int nAddDay = 0;
        int nPropCount = 0;
        for (int i = nCurDay + 1; i <= DataStorage.FresherQiRiLiBaoConfig.wCount; i++)
        {
            nAddDay++;
            List<tagPropItemInfo> liRewardItem = DataStorage.GetFresherQiRiLiBaoReward(i);
            bool bAble = false;
            if (liRewardItem.Count > 0)
            {
                for (int j = 0; j < liRewardItem.Count; j++)
                {
                    if (liRewardItem[j].dwPropID == 18)
                    {
                        nPropCount = (int)liRewardItem[j].dwCount;
                        bAble = true;
                        break;
                    }
                }
            }
            if (bAble)
            {
                break;
            }
        }

        // When nothing is found ahead, or the count found is zero, this scans backward from the
        // last day and shows the latest such amount with nAddDay 0.
        if (nPropCount == 0)
        {
            nAddDay = 0;
            bool bAble = false;
            for (int i = DataStorage.FresherQiRiLiBaoConfig.wCount; i > 0; i--)
            {
                List<tagPropItemInfo> liRewardItem = DataStorage.GetFresherQiRiLiBaoReward(i);
                if (liRewardItem.Count > 0)
                {
                    for (int j = 0; j < liRewardItem.Count; j++)
                    {
                        if (liRewardItem[j].dwPropID == 18)
                        {
                            nPropCount = (int)liRewardItem[j].dwCount;
                            bAble = true;
                            break;
                        }
                    }
                }
                if(bAble)
                {
                    break;
                }
            }
        }

        // If no day has a prop ID 18 reward with a positive count, the header is left untouched.
        if (nPropCount > 0)
        {
            //如果之前已经计算过，则不再重算，优化性能
            if (m_nCurBigAddDay == nAddDay && m_nCurBigPropCount == nPropCount)
            {
                return;
            }
            //记录当前数值
            m_nCurBigAddDay = nAddDay;
            m_nCurBigPropCount = nPropCount;

            // A day count with no matching sprite is drawn as 0.
            if (!AssetsLoadCtr.s_dtyQiRiDayCanGetNumSp.ContainsKey(nAddDay.ToString()))
            {
                nAddDay = 0;
            }
            Util.MatchingSpriteFromDty(m_imgBigDay, nAddDay.ToString(), AssetsLoadCtr.s_dtyQiRiDayCanGetNumSp, true);
            // The amount is shown divided by 100. Whole results appear as an integer with no
            // spacing, others are rounded to one decimal with tighter spacing. Example: 500 shows
            // "5" and 250 shows "2.5".
            if (nPropCount / 100.0f == nPropCount / 100)
            {
                m_CLBigCount.GetComponent<GridLayoutGroup>().spacing = Vector2.zero;
                m_CLBigCount.SetList((nPropCount / 100).ToString(), AssetsLoadCtr.s_dtyQiRiHuaFeiQuanNumSp);
            }
            else
            {
                m_CLBigCount.GetComponent<GridLayoutGroup>().spacing = new Vector2(-4, 0);
                m_CLBigCount.SetList(Util.Round(nPropCount / 100.0f, 1).ToString(), AssetsLoadCtr.s_dtyQiRiHuaFeiQuanNumSp);
            }
        }
    }

    /// <summary>
    /// Stores a one-shot callback, which is cleared after it runs.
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

    /// <summary>
    /// Runs the callback after the delay, then clears it and resets m_nHideID. The field is read
    /// only after the wait, so a callback set during the delay is the one that runs.
    /// </summary>
    IEnumerator DelayHideCallBack(float fdelayTime)
    {
        yield return new WaitForSeconds(fdelayTime);
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }
}
