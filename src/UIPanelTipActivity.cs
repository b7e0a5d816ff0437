/*
 * Shows a popup that rotates through festival activity banners, each with its activity days. Set
 * keeps only the requested IDs whose festival config entry is present with wType 2 and cbStatus 0,
 * and returns the singleton so Show can be chained. Show starts at index 0. ShowByID draws one
 * banner, updates the arrows and schedules AutoShow, which steps forward and wraps, so the
 * rotation runs until Hide cancels it. Closing through the confirm or backdrop button also runs
 * and clears the callback from SetHideCallBack.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//活动提示
public class UIPanelTipActivity : UIPanelBase
{
    //活动资源ID
    public enum EnActivitySpID : int
    {
        RuiGou = 1,                    //瑞狗
        YuanXiao = 2,                  //元宵
    }

    //轮播间隔时间
    private float m_fAutoChangeTime = 5.0f;
    
    private const string TAG = "UIPanelTipActivity-> ";
    private static UIPanelTipActivity _instance;

    private Transform m_trSelfPanel;
    private Image m_imgActivity;
    private Button m_btnKnow, m_btnBlack, m_btnLeft, m_btnRight, m_btnTip;
    private Text m_txTime;
    
    //活动列表
    private List<EnActivitySpID> m_liActivitySpriteID = new List<EnActivitySpID>();
    private List<string> m_liActivityTime = new List<string>();
    
    private bool m_bInited = false;
    
    //弹窗ID
    private int m_nHideID = -1;
    //关闭回调
    private System.Action AcHideCallBack;

    //当前ID
    private int m_nCurShowID;

    /// <summary>
    /// Every access runs Init, which returns at once after the first call, so callers get a panel
    /// whose child references and button listeners are set up.
    /// </summary>
    public static UIPanelTipActivity instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    /// <summary>
    /// Only the first instance to wake is kept; a later copy leaves _instance pointing at the
    /// first.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited) return;
        // The flag is set before any lookup, so a later call never repeats the build or adds a
        // second set of listeners.
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelTipActivity");
        // When the scene lacks the panel, it is built from the Plaza/PanelTipActivity prefab, kept
        // inactive, named so the lookup above matches, and centered at a fixed 1284 by 742 size.
        if(m_trSelfPanel == null)
        {
            //利用脚本自动创建一个活动提示界面
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelTipActivity");
            GameObject goContainer = GameObject.Instantiate<GameObject>(goPrefab);
            goContainer.SetActive(false);
            goContainer.name = "PanelTipActivity";
            goContainer.transform.SetParent(transform);
            goContainer.transform.localScale = Vector3.one;
            RectTransform rtr = goContainer.GetComponent<RectTransform>();
            rtr.anchorMin = new Vector2(0.5f, 0.5f);
            rtr.anchorMax = new Vector2(0.5f, 0.5f);
            rtr.sizeDelta = new Vector2(1284.0f, 742.0f);
            rtr.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = goContainer.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);
        m_imgActivity = trContent.FindChild("ImageTip").GetComponent<Image>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnKnow = trContent.FindChild("ButtonKnow").GetComponent<Button>();
        m_btnLeft = trContent.FindChild("ButtonLeft").GetComponent<Button>();
        m_btnRight = trContent.FindChild("ButtonRight").GetComponent<Button>();
        m_txTime = trContent.FindChild("TextTime").GetComponent<Text>();
        m_btnTip = trContent.FindChild("ButtonTip").GetComponent<Button>();

        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });
        m_btnKnow.onClick.AddListener(delegate () { OnClick(m_btnKnow); });
        m_btnLeft.onClick.AddListener(delegate () { OnClick(m_btnLeft); });
        m_btnRight.onClick.AddListener(delegate () { OnClick(m_btnRight); });
        m_btnTip.onClick.AddListener(delegate () { OnClick(m_btnTip); });

        //初始化后隐藏
        Hide(false);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnKnow || btn == m_btnBlack)
        {
            // Hide first, then run the callback, which is cleared once it runs so it fires once
            // per SetHideCallBack.
            Hide();
            HideCallBack();
        }
        else if (btn == m_btnLeft)
        {
            // Arrows are disabled at the ends of the list, so this guard stops stepping past the
            // first or last banner; the pending AutoShow is cancelled because ShowByID schedules a
            // fresh one.
            if (!m_btnLeft.interactable) return;
            CancelInvoke("AutoShow");
            DataeyeStatistic.Record("大厅-活动提醒-左");
            ShowNext(false);
        }
        else if (btn == m_btnRight)
        {
            if (!m_btnRight.interactable) return;
            CancelInvoke("AutoShow");
            DataeyeStatistic.Record("大厅-活动提醒-右");
            ShowNext(true);
        }
        else if(btn == m_btnTip)
        {
            // Guards an empty list, where index 0 has no entry; the banner's ID picks which
            // UIPanelActivity2 page opens, and this path hides without running the hide callback.
            if (m_nCurShowID >= m_liActivitySpriteID.Count) return;
            if (m_liActivitySpriteID[m_nCurShowID] == EnActivitySpID.RuiGou)
            {
                Debug.Log("显示瑞狗");
                Hide();
                UIPanelActivity2.instance.Show(UIPanelActivity2.EnPageType.RuiGou);
                DataeyeStatistic.Record("大厅-活动提醒-瑞狗");
            }
            else if (m_liActivitySpriteID[m_nCurShowID] == EnActivitySpID.YuanXiao)
            {
                Debug.Log("显示元宵");
                Hide();
                UIPanelActivity2.instance.Show(UIPanelActivity2.EnPageType.YuanXiao);
                DataeyeStatistic.Record("大厅-活动提醒-元宵");
            }
        }
    }

    /// <summary>
    /// Rebuilds both lists from scratch. An ID is kept only when its config entry (key 1001 for
    /// RuiGou, 1002 for YuanXiao) exists with wType 2 and cbStatus 0; otherwise sTime stays empty
    /// and the ID is dropped. Passing RuiGou and YuanXiao when only key 1002 qualifies leaves one
    /// banner, so the arrows stay hidden.
    /// </summary>
    public UIPanelTipActivity Set(List<EnActivitySpID> liSpID)
    {
        m_liActivitySpriteID.Clear();
        m_liActivityTime.Clear();
        for(int i = 0; i < liSpID.Count; ++i)
        {
            string sTime = string.Empty;
            if(liSpID[i] == EnActivitySpID.RuiGou)
            {
                if (DataStorage.FestivalConfigDty.ContainsKey(1001))
                {
                    CMD_Plaza.CMD_GP_FestivalConfigResult  cmdFestivalConfig = DataStorage.FestivalConfigDty[1001];
                    if(cmdFestivalConfig.wType == 2 && cmdFestivalConfig.cbStatus == 0)
                    {
                        Debug.Log("活动提示1：" + DataConvert.ByteToString(cmdFestivalConfig.szName, true));
                        DateTime tStart = TimeUtil.TimeStampToDateTime(cmdFestivalConfig.dwStartDate);
                        DateTime tEnd = TimeUtil.TimeStampToDateTime(cmdFestivalConfig.dwEndDate);
                        // The text keeps only month and day of each timestamp, joined by ~; the
                        // year is dropped.
                        sTime = "活动时间：" + tStart.Month + "月" + tStart.Day + "日~" + tEnd.Month + "月" + tEnd.Day + "日";
                    }
                }
            }
            else if(liSpID[i] == EnActivitySpID.YuanXiao)
            {
                if (DataStorage.FestivalConfigDty.ContainsKey(1002))
                {
                    CMD_Plaza.CMD_GP_FestivalConfigResult cmdFestivalConfig = DataStorage.FestivalConfigDty[1002];
                    if (cmdFestivalConfig.wType == 2 && cmdFestivalConfig.cbStatus == 0)
                    {
                        Debug.Log("活动提示2：" + DataConvert.ByteToString(cmdFestivalConfig.szName, true));
                        DateTime tStart = TimeUtil.TimeStampToDateTime(cmdFestivalConfig.dwStartDate);
                        DateTime tEnd = TimeUtil.TimeStampToDateTime(cmdFestivalConfig.dwEndDate);
                        sTime = "活动时间：" + tStart.Month + "月" + tStart.Day + "日~" + tEnd.Month + "月" + tEnd.Day + "日";
                    }
                }
            }
            // Both lists grow together here, so index i in m_liActivityTime belongs to index i in
            // m_liActivitySpriteID.
            if (!sTime.Equals(string.Empty))
            {
                m_liActivitySpriteID.Add(liSpID[i]);
                m_liActivityTime.Add(sTime);
            }
        }
        return instance;
    }

    public override void Show()
    {
        base.Show();
        // Clears any timer left from an earlier showing, because ShowByID adds a new one each
        // time.
        CancelInvoke("AutoShow");
        ShowByID(0);
    }

    public override void Hide(bool bHasAni = true)
    {
        CancelInvoke("AutoShow");
        base.Hide(bHasAni);
    }

    /// <summary>
    /// A second call before closing replaces the stored callback.
    /// </summary>
    public void SetHideCallBack(int nHideID, System.Action AcHideCallBack)
    {
        m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    private void HideCallBack()
    {
        if(AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }

    private void ShowNext(bool bNext)
    {
        if (bNext)
            m_nCurShowID++;
        else
            m_nCurShowID--;
        ShowByID(m_nCurShowID);
    }

    /// <summary>
    /// Redraws only when nID is in range of both lists, but always refreshes the arrows and
    /// schedules AutoShow by name after m_fAutoChangeTime seconds without cancelling earlier ones,
    /// so callers other than AutoShow cancel first. Renaming AutoShow breaks the string-based
    /// Invoke and CancelInvoke calls.
    /// </summary>
    private void ShowByID(int nID)
    {
        if (nID >= 0 && nID < m_liActivitySpriteID.Count && nID < m_liActivityTime.Count)
        {
            m_nCurShowID = nID;
            // The sprite key is the enum's integer as text, so YuanXiao looks up "2".
            Util.MatchingSpriteFromDty(m_imgActivity, ((int)m_liActivitySpriteID[nID]).ToString(), AssetsLoadCtr.s_dtyTipActivitySp);
            m_txTime.text = m_liActivityTime[nID];
        }
        // With one banner or none both arrows are hidden; otherwise left is disabled at index 0
        // and right at the last index. With three banners at index 2, only left is usable.
        if (m_liActivitySpriteID.Count <= 1)
        {
            m_btnLeft.gameObject.SetActive(false);
            m_btnRight.gameObject.SetActive(false);
        }
        else
        {
            m_btnLeft.gameObject.SetActive(true);
            m_btnRight.gameObject.SetActive(true);
            m_btnLeft.interactable = !IsStart();
            m_btnRight.interactable = !IsEnd();
        }
        //自动轮播
        Invoke("AutoShow", m_fAutoChangeTime);
    }

    /// <summary>
    /// Runs from Invoke after the delay. At the last banner it wraps to index 0, otherwise it steps
    /// forward; either path schedules the next call, so two banners alternate 0, 1, 0 every five
    /// seconds.
    /// </summary>
    private void AutoShow()
    {
        if (IsEnd())
        {
            m_nCurShowID = 0;
            ShowByID(0);
        }
        else
        {
            ShowNext(true);
        }
    }

    private bool IsStart()
    {
        return (m_nCurShowID == 0);
    }

    private bool IsEnd()
    {
        return (m_nCurShowID == m_liActivitySpriteID.Count - 1);
    }
}
