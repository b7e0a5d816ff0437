/*
 * Shows a leaderboard panel with one tab and one scrolling list per ranking type, filling each
 * list in pages of up to ten rows. Rows are built from the shared DataStorage.TotalRankingList.
 * When that store has nothing at the requested offset, a request goes to the hall message handler
 * instead. Init must run before anything else; the instance getter forces it. Choosing a tab shows
 * only that type's list and loads its first page once. Reaching the end of a list appends the next
 * page until 50 rows are shown. ClearAllData wipes the rows, the per-type counters and the shared
 * store together, so the next display starts again from the first page.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class UIPanelRankingList : UIPanelBase
{
    private const string TAG = "UIPanelRankingList-> ";
    /// <summary>
    /// Set by the first Awake only; the public getter runs Init on it before returning it, so
    /// callers never get a panel whose references are unset.
    /// </summary>
    private static UIPanelRankingList _instance;
    private Transform m_trSelfPanel;

    private Button m_btnExit, m_btnBlack;

    /// <summary>
    /// The tab selected after Init and shown by the first Show; m_emCurShowTopType then tracks the
    /// last tab shown, so reopening the panel returns to it.
    /// </summary>
    private CMD_Plaza.enTopType m_emDefultTopType = CMD_Plaza.enTopType.enTop_Gold;
    private CMD_Plaza.enTopType m_emCurShowTopType = CMD_Plaza.enTopType.enTop_Gold;

    /// <summary>
    /// Number of row objects created per ranking type; it is the next start index for paging and
    /// the marker that a type's first page is already loaded.
    /// </summary>
    private Dictionary<CMD_Plaza.enTopType, int> m_dtyCurShowCount = new Dictionary<CMD_Plaza.enTopType, int>();//已显示个数
    //数据
    //Model
    private Dictionary<CMD_Plaza.enTopType, GameObject> m_dtyGameObjItemModel = new Dictionary<CMD_Plaza.enTopType, GameObject>();
    //按钮
    private Dictionary<CMD_Plaza.enTopType, UIItemRankingBtn> m_dtyUIItemRankingBtn = new Dictionary<CMD_Plaza.enTopType, UIItemRankingBtn>();
    //ScrollViewRect
    private Dictionary<CMD_Plaza.enTopType, GameObject> m_dtyScrollRectGameObj = new Dictionary<CMD_Plaza.enTopType, GameObject>();

    /// <summary>
    /// Together with m_enLastSendTopType and m_fSendGetCD, this throttles requests: a repeat
    /// request for the same type within one second of the last one is dropped.
    /// </summary>
    private float m_fLastSendGetTime;
    private float m_fSendGetCD = 1f;
    private CMD_Plaza.enTopType m_enLastSendTopType = CMD_Plaza.enTopType.enTop_Warhead;

    private bool m_bInited = false;

    //一次清除所有内容
    private List<GameObject> m_liAllGameObj = new List<GameObject>();
    /// <summary>
    /// Every access calls Init, which returns at once after its first run, so the cost after setup
    /// is one flag check.
    /// </summary>
    public static UIPanelRankingList instance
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
    /// Runs once (guarded by m_bInited). It locates or builds the panel, then indexes the scroll
    /// views, row templates and tab buttons by ranking type, and wires the close buttons. The
    /// dictionary Add calls would throw on a second run, which the guard prevents.
    /// </summary>
    public void Init()
    {
        if (m_bInited) { return; }
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelRankingList");
        // When no child of that name exists, the panel prefab is instantiated inactive,
        // reparented, and pinned to the centre at a fixed 1284 by 742 size.
        if (m_trSelfPanel == null)//创建
        {
            GameObject goModelPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelRankingList");
            GameObject goInsObj = Instantiate(goModelPanel) as GameObject;
            goInsObj.SetActive(false);
            goInsObj.name = "PanelRankingList";
            goInsObj.transform.SetParent(this.transform);
            goInsObj.transform.localScale = Vector3.one;
            RectTransform rtr = goInsObj.GetComponent<RectTransform>();
            rtr.anchorMin = new Vector2(0.5f, 0.5f);
            rtr.anchorMax = new Vector2(0.5f, 0.5f);
            rtr.sizeDelta = new Vector2(1284, 742);
            rtr.anchoredPosition3D = new Vector3(0, 0, 0);
            this.m_trSelfPanel = goInsObj.transform;
        }

        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Shadow, Ease.Linear);

        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();


        // Counts every name in the enum, so the loops below try one child per enum member; members
        // with no matching child are skipped by the null checks.
        int nTopTypeLength = Enum.GetNames(typeof(CMD_Plaza.enTopType)).GetLength(0);//获取列表长度
        Transform trScrollViewList = trPanelContent.FindChild("PanelScrollViewList");

        for (int i = 0; i < nTopTypeLength; i++)
        {
            Transform tr = trScrollViewList.FindChild("ScrollView_" + i);
            if (tr == null) { continue; }

            // The loop index is cast straight to the enum, so child "ScrollView_2" belongs to the
            // member whose underlying value is 2; renaming children or renumbering the enum
            // changes which list shows which ranking.
            CMD_Plaza.enTopType emTopType = (CMD_Plaza.enTopType)i;
            GameObject goScrllView = tr.gameObject;
            // The scroll helper reports the type it is tagged with when scrolled to the end, which
            // drives paging through OnScrollToEnd; no callback is passed for reaching the top.
            goScrllView.AddAnyComponent<UIRankingScrollValueChange>()
                .SetTag(emTopType)
                .SetScrollUpDownEndCallBack(null, OnScrollToEnd);
            m_dtyScrollRectGameObj.Add(emTopType, goScrllView);

            // The first child of each list's content is kept hidden as the template that rows are
            // cloned from, so the prefab needs at least one child there.
            GameObject goItemModel = goScrllView.GetComponent<ScrollRect>().content.GetChild(0).gameObject;
            goItemModel.SetActive(false);
            m_dtyGameObjItemModel.Add(emTopType, goItemModel);
        }

        Transform trBtnList = trPanelContent.FindChild("PanelBtnList");
        for (int i = 0; i < nTopTypeLength; i++)
        {
            Transform tr = trBtnList.FindChild("Button_" + i);
            if (tr == null) { continue; }

            CMD_Plaza.enTopType emTopType = (CMD_Plaza.enTopType)i;
            GameObject goBtn = tr.gameObject;
            UIItemRankingBtn uiComp = goBtn.AddAnyComponent<UIItemRankingBtn>();
            uiComp.Set(emTopType, OnBtnClickCallBack);
            m_dtyUIItemRankingBtn.Add(emTopType, uiComp);
        }

        m_btnExit.onClick.AddListener(() =>
        {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(() =>
        {
            OnClick(m_btnBlack);
        });

        // The panel is hidden and the selection reset before the first Show, so Show always opens
        // on the default tab.
        Hide(false);
        m_emCurShowTopType = m_emDefultTopType;

        //所有物品列表
        m_liAllGameObj.Clear();
    }
    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="btn"></param>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
    }
    /// <summary>
    /// The selected tab's button gets SetClickState(false) and all others true. Only the matching
    /// scroll view is activated, and its rows load through ShowByType. A statistic is recorded only
    /// for the gold, experience and warhead tabs.
    /// </summary>
    private void OnBtnClickCallBack(CMD_Plaza.enTopType enTopType)
    {
        foreach (var value in m_dtyUIItemRankingBtn)
        {
            value.Value.SetClickState(value.Key != enTopType);
        }
        foreach (var value in m_dtyScrollRectGameObj)
        {
            value.Value.SetActive(value.Key == enTopType);
            if (value.Key == enTopType)
            {
                ShowByType(enTopType);
                if(enTopType == CMD_Plaza.enTopType.enTop_Gold)
                {
                    DataeyeStatistic.Record("大厅-排行-鱼币");
                }
                else if (enTopType == CMD_Plaza.enTopType.enTop_Exp)
                {
                    DataeyeStatistic.Record("大厅-排行-经验");
                }
                else if (enTopType == CMD_Plaza.enTopType.enTop_Warhead)
                {
                    DataeyeStatistic.Record("大厅-排行-鱼雷");
                }
            }
        }
    }
    /// <summary>
    /// Loads the next page starting at the number of rows already shown. For example, with 40 rows
    /// shown it asks for ranks 41 to 50; at 50 or more rows nothing further is loaded.
    /// </summary>
    private void OnScrollToEnd(CMD_Plaza.enTopType enTopType)
    {
        int nshowCount = 0;
        if (m_dtyCurShowCount.ContainsKey(enTopType))
        {
            nshowCount = m_dtyCurShowCount[enTopType];
        }
        if (nshowCount < 50)
        {
            ShowRank(enTopType, nshowCount);
        }
    }
    /// <summary>
    /// Replaces the list passed in and copies at most ten entries from nStartIndex onward. It
    /// returns false when the type has no stored list or the list has no entry at nStartIndex. For
    /// example, with 25 stored entries and start 20 it returns entries 20 to 24 and true; with
    /// start 25 it returns false and an empty list.
    /// </summary>
    public bool GetRankingData(CMD_Plaza.enTopType enTopType, int nStartIndex, ref List<CMD_Plaza.tagTopInfo> liTakeOutTopInfo)
    {
        //先判断有没有数据
        liTakeOutTopInfo = new List<CMD_Plaza.tagTopInfo>();
        if (DataStorage.TotalRankingList.ContainsKey(enTopType))
        {
            List<CMD_Plaza.tagTopInfo> li = DataStorage.TotalRankingList[enTopType];
            if (li.Count > nStartIndex)
            {
                for (int i = nStartIndex; i < li.Count; i++)
                {
                    if (liTakeOutTopInfo.Count < 10)
                    {
                        liTakeOutTopInfo.Add(li[i]);
                    }
                }
                return true;
            }
        }
        return false;
    }

    private void SendGetData(CMD_Plaza.enTopType enTopType, int nStartIndex)
    {
        // A request for a different type is always sent at once; only repeats of the last type are
        // held back by the cooldown.
        if (m_enLastSendTopType == enTopType && Time.time - m_fLastSendGetTime < m_fSendGetCD)
        {
            return;
        }
        m_enLastSendTopType = enTopType;
        m_fLastSendGetTime = Time.time;
        // The start index is narrowed to ushort, matching the message field.
        MsgHallDeal.instance.SendGetRankingList(enTopType, (ushort)nStartIndex);
    }

    /// <summary>
    /// Re-runs the tab selection for the current type, which refreshes button states and visible
    /// list and loads the first page if that type has no rows yet.
    /// </summary>
    public override void Show()
    {
        base.Show();
        DataeyeStatistic.Record("大厅-排行-显示");

        OnBtnClickCallBack(m_emCurShowTopType);
    }
    /// <summary>
    /// Switching back to a tab that already has rows keeps them and does no reload; only a type
    /// with zero rows fetches its first page.
    /// </summary>
    private void ShowByType(CMD_Plaza.enTopType enTopType)
    {
        m_emCurShowTopType = enTopType;
        if (m_dtyCurShowCount.ContainsKey(enTopType))
        {
            if (m_dtyCurShowCount[enTopType] > 0)
            {
                return;
            }
        }
        ShowRank(enTopType, 0);
    }
    /// <summary>
    /// Stored data is used directly when present; otherwise a server request is sent, and no rows
    /// are added in this call.
    /// </summary>
    private void ShowRank(CMD_Plaza.enTopType enTopType, int nStartIndex)
    {
        List<CMD_Plaza.tagTopInfo> li = new List<CMD_Plaza.tagTopInfo>();

        if (GetRankingData(enTopType, nStartIndex, ref li))
        {
            CreateGameObjItem(enTopType, nStartIndex, li);
        }
        else
        {
            SendGetData(enTopType, nStartIndex);
        }
    }
    private void CreateGameObjItem(CMD_Plaza.enTopType enTopType, int nStartIndex, List<CMD_Plaza.tagTopInfo> liTopInfo)
    {
        if (liTopInfo == null || liTopInfo.Count < 1) { return; }

        for (int i = 0; i < liTopInfo.Count; i++)
        {
            // Ranks are one-based: the entry at start index 10, position 0, becomes rank 11.
            CreateGameObjItem(enTopType, nStartIndex + i + 1, liTopInfo[i]);
        }
    }
    /// <summary>
    /// 创建一个对应类型的排行GameObj
    /// </summary>
    /// <param name="enTopTyp"></param>
    /// <param name="nRankId">排名</param>
    /// <param name="TopInfo"></param>
    private void CreateGameObjItem(CMD_Plaza.enTopType enTopTyp, int nRankId, CMD_Plaza.tagTopInfo TopInfo)
    {
        // A type without a scroll view in the prefab has no template, so its rows are silently not
        // created and its count does not grow.
        if (!m_dtyGameObjItemModel.ContainsKey(enTopTyp))
        {
            return;
        }

        // The clone is parented to the template's parent, the scroll content, so it joins the same
        // layout after the existing rows.
        GameObject goIns = GameObject.Instantiate(m_dtyGameObjItemModel[enTopTyp]) as GameObject;
        goIns.transform.SetParent(m_dtyGameObjItemModel[enTopTyp].transform.parent);
        goIns.transform.localScale = Vector3.one;

        goIns.SetActive(true);

        //所有物品列表
        m_liAllGameObj.Add(goIns);

        // Only experience, gold and warhead rows get a display component; rows for the other types
        // stay as plain template copies but are still counted below.
        switch (enTopTyp)
        {
            case CMD_Plaza.enTopType.enTop_Exp:
                UIItemRankingExp uiCompExp = goIns.AddAnyComponent<UIItemRankingExp>();
                uiCompExp.Set(nRankId, TopInfo);
                break;
            case CMD_Plaza.enTopType.enTop_Gold:
                UIItemRankingGold uiCompGold = goIns.AddAnyComponent<UIItemRankingGold>();
                uiCompGold.Set(nRankId, TopInfo);
                break;
            case CMD_Plaza.enTopType.enTop_Warhead:
                UIItemRankingYuLei uiCompYulei = goIns.AddAnyComponent<UIItemRankingYuLei>();
                uiCompYulei.Set(nRankId, TopInfo);
                break;
            case CMD_Plaza.enTopType.enTop_Pay:
                break;
            case CMD_Plaza.enTopType.enTop_Diamond:
                break;
            case CMD_Plaza.enTopType.enTop_Max:
                break;
            default:
                break;
        }

        //更新计数
        if (m_dtyCurShowCount.ContainsKey(enTopTyp))
        {
            // The count advances per row created, so the next page starts right after the last row
            // added.
            m_dtyCurShowCount[enTopTyp]++;
        }
        else
        {
            m_dtyCurShowCount.Add(enTopTyp, 1);
        }
    }

    /// <summary>
    /// Appends rows from stored data only; unlike ShowRank it never sends a request when nothing is
    /// stored at that offset.
    /// </summary>
    public void UpdateList(CMD_Plaza.enTopType enTopType, ushort uStartIndex)
    {
        List<CMD_Plaza.tagTopInfo> li = new List<CMD_Plaza.tagTopInfo>();

        if (GetRankingData(enTopType, uStartIndex, ref li))
        {
            CreateGameObjItem(enTopType, uStartIndex, li);
        }
    }

    /// <summary>
    /// 清除所有数据
    /// </summary>
    public void ClearAllData()
    {
        // Tracked rows are destroyed, skipping any already destroyed, so re-creating rows cannot
        // leave duplicates behind.
        for (int i = 0; i < m_liAllGameObj.Count; i++)
        {
            if (m_liAllGameObj[i])
            {
                Destroy(m_liAllGameObj[i]);
            }
        }
        m_liAllGameObj.Clear();
        m_dtyCurShowCount.Clear();
        // Clearing the shared store makes the next GetRankingData fail, so every list refetches
        // from rank 1 when next shown.
        DataStorage.TotalRankingList.Clear();
    }
}
