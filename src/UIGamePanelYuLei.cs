/*
 * Controls a button that slides out a row of items: an arrow, one rate selector, and one item per
 * type in Util.YuLeiLevelList. Init runs lazily, either from the instance getter or from Start
 * through CheckShow. If the panel child is missing, Init creates it from a prefab and then builds
 * the items. Showing the row moves each item left with staggered tweens, and hiding moves the
 * items back. The button is disabled while the tweens run and re-enabled when the last tween
 * finishes. A timer hides the row automatically, and every interaction with an item restarts that
 * timer. The selected rate is stored and sent with each use request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class UIGamePanelYuLei : MonoBehaviour
{
    private static UIGamePanelYuLei _instance;
    /// <summary>
    /// Calls Init on every access; after the first run Init returns at once.
    /// </summary>
    public static  UIGamePanelYuLei instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    private Transform m_trSelfPanel;

    private UnityEngine.UI.Button m_btnShowYuLeiList;
    private GameObject m_goPanelYuLeiList;
    private GameObject m_goYuLeiItemModel;
    private GameObject m_goYuLeiItemArrow;

    private bool m_bYuLeiListShowed;

    private bool m_bYuLeiShowSeqCreated;
    private bool m_bYuLeiHideSeqCreated;

    /// <summary>
    /// Disabled as soon as a show or hide starts. Re-enabled in the OnComplete of the last item's
    /// tween, so clicks made during the slide are ignored.
    /// </summary>
    private bool m_bEnableYuLeiBtn = true;
    Sequence m_seqYuLeiShow = DOTween.Sequence();
    /// <summary>
    /// Seconds until the row hides automatically; used when ResetYuLeiHideCD receives 0.
    /// </summary>
    float m_fAutoHideYuLeiTime = 10;
    Sequence m_seqYuLeiHide = DOTween.Sequence();

    private GameObject m_goPanelTip;

    /// <summary>
    /// Rate choices passed to the rate item.
    /// </summary>
    int[] m_nYuLeiRate = new int[4] { 1, 5, 10, 20 };
    /// <summary>
    /// Rate sent with each use request; OnYuLeiRateCallBack keeps it at 1 or more.
    /// </summary>
    int m_nCurYuLeiRate = 1;

    List<UIGameItemYuLei> m_liYuLeiItem = new List<UIGameItemYuLei>();
    List<GameObject> m_liYuLeiItemObj = new List<GameObject>();

    List<Tween> m_liShow = new List<Tween>();
    List<Tween> m_liHide = new List<Tween>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start() 
    {
        CheckShow();
    }

    /// <summary>
    /// Guard that lets both the instance getter and Start call Init safely.
    /// </summary>
    bool m_bInited = false;
    public void Init()
    {
        if (m_bInited)
            return;

        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelYuLei");
        // With no existing child, the prefab is instantiated with centered anchors, a fixed size
        // of 1284×742 and zero offset.
        if (m_trSelfPanel == null)
        {
            GameObject prefab = AssetsLoadCtr.GetUIPrefab("Game/PanelYuLei");
            GameObject go = GameObject.Instantiate<GameObject>(prefab);
            go.SetActive(false);
            go.name = "PanelYuLei";
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;
            RectTransform rtrSelfRT = go.GetComponent<RectTransform>();
            rtrSelfRT.anchorMin = new Vector2(0.5f, 0.5f);
            rtrSelfRT.anchorMax = new Vector2(0.5f, 0.5f);
            rtrSelfRT.sizeDelta = new Vector2(1284f, 742f);
            rtrSelfRT.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = go.transform;
        }
        // The panel stays inactive until CheckShow turns it on.
        m_trSelfPanel.gameObject.SetActive(false);

        m_btnShowYuLeiList = m_trSelfPanel.FindChild("ButtonShowYuLeiList").GetComponent<UnityEngine.UI.Button>();
        m_goPanelYuLeiList = m_trSelfPanel.FindChild("PanelYuLeiList").gameObject;
        m_goYuLeiItemArrow = m_goPanelYuLeiList.transform.FindChild("ItemArrow").gameObject;
        m_goYuLeiItemArrow.gameObject.SetActive(true);
        // This is the template that CreateYuLeiItem clones. It stays inactive itself, and its
        // position is the start and end point of the slide tweens.
        m_goYuLeiItemModel = m_goPanelYuLeiList.transform.FindChild("Item").gameObject;
        m_goYuLeiItemModel.SetActive(false);
        m_goPanelYuLeiList.SetActive(false);

        m_goPanelTip = m_trSelfPanel.FindChild("PanelTip").gameObject;
        m_goPanelTip.SetActive(false);

        m_btnShowYuLeiList.onClick.AddListener(() =>
        {
            OnClick(m_btnShowYuLeiList);
        });

        m_fAutoHideYuLeiTime = 10f;

        // This must run after the lookups above, because it clones the template and adds the arrow
        // to the animated list.
        SetYuLeiList();
    }

    void OnClick(UnityEngine.UI.Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnShowYuLeiList)
        {
            // Clicks are ignored while a show or hide tween is still running.
            if (!m_bEnableYuLeiBtn)
                return;

            if (!m_bYuLeiListShowed)
            {
                DataeyeStatistic.Record("游戏-主界面-鱼雷");
                ShowPanelYuLeiList();
            }
            else
            {
                HidePanelYuLeiList();
            }
        }
    }

    /// <summary>
    /// Attaches the guide callback to every item with a count above 0. It then returns the world
    /// position of the item matching nPropID if that item has stock, otherwise the first stocked
    /// item, otherwise Vector3.zero. For example, if the item for 5 has count 0 and the item for 7
    /// has count 2, asking for 5 returns the position of 7's item.
    /// </summary>
    public Vector3 GuideUseYuLei(int nPropID, Action AcGuideYuLeiCallBack)
    {
        for (int i = 0; i < m_liYuLeiItem.Count; i++ )
        {
            if (m_liYuLeiItem[i].PropCount > 0)
                m_liYuLeiItem[i].AcGuideCallBack = AcGuideYuLeiCallBack;
        }

        for (int i = 0; i < m_liYuLeiItem.Count; i++)
        {
            if (m_liYuLeiItem[i].PropID == nPropID && m_liYuLeiItem[i].PropCount > 0)
                return m_liYuLeiItem[i].transform.position;
        }

        for (int i = 0; i < m_liYuLeiItem.Count; i++)
        {
            if (m_liYuLeiItem[i].PropCount > 0)
                return m_liYuLeiItem[i].transform.position;
        }

        return Vector3.zero;
    }

    public void  ClearGuideCallBack()
    {
        // Clears the callback on the items that currently have stock.
        for (int i = 0; i < m_liYuLeiItem.Count; i++)
        {
            if (m_liYuLeiItem[i].PropCount > 0)
                m_liYuLeiItem[i].AcGuideCallBack = null;
        }
    }

    void OnYuLeiRateCallBack(int nRate, bool bHideTip)
    {
        DataeyeStatistic.Record("游戏-鱼雷-倍率-" + nRate);

        // Choosing a rate restarts the auto-hide timer.
        ResetYuLeiHideCD();
        m_nCurYuLeiRate = nRate;

        if (m_nCurYuLeiRate < 1)
            m_nCurYuLeiRate = 1;

        RecordTipShow();
        ShowTip(false);
    }

    void OnYuLeiCallBack(int nYuLeiType)
    {
        ResetYuLeiHideCD();

        // A request is sent only for a non-negative type.
        if (nYuLeiType >= 0 && m_nCurYuLeiRate > 0)
        {
            GameLogic.instance.ClientYuleiApply(nYuLeiType, m_nCurYuLeiRate);
            DataeyeStatistic.Record("游戏-鱼雷-使用-" + DataStorage.GetPropName(nYuLeiType));
        }
    }

    void SetYuLeiList()
    {
        // The object order is the arrow, then the rate item, then one item per type in list order.
        // This index sets each item's slide distance and duration.
        List<int> liYuLeiType = Util.YuLeiLevelList;
        m_liYuLeiItem = new List<UIGameItemYuLei>();
        m_liYuLeiItemObj = new List<GameObject>();
        m_liYuLeiItemObj.Add(m_goYuLeiItemArrow);

        GameObject goItem = CreateYuLeiItem();
        UIGameItemYuLei scrItem = Util.AddAnyComponent<UIGameItemYuLei>(goItem);
        scrItem.SetTypeRate(m_nYuLeiRate, OnYuLeiRateCallBack);
        m_liYuLeiItem.Add(scrItem);
        m_liYuLeiItemObj.Add(goItem);

        for (int i = 0; i < liYuLeiType.Count; i++)
        {
            GameObject goYuLeiItem = CreateYuLeiItem();
            UIGameItemYuLei scrYuLeiItem = Util.AddAnyComponent<UIGameItemYuLei>(goYuLeiItem);
            scrYuLeiItem.SetTypeYuLei(Util.GetYuLeiSelfTypeID(liYuLeiType[i]), liYuLeiType[i], OnYuLeiCallBack);
            m_liYuLeiItem.Add(scrYuLeiItem);
            m_liYuLeiItemObj.Add(goYuLeiItem);
        }
    }

    GameObject CreateYuLeiItem()
    {
        // Clones start inactive; CreateYuLeiShowSequence activates them when the row is shown.
        GameObject goYuLeiItem = GameObject.Instantiate(m_goYuLeiItemModel) as GameObject;
        goYuLeiItem.transform.SetParent(m_goYuLeiItemModel.transform.parent);
        goYuLeiItem.transform.localScale = Vector3.one;
        goYuLeiItem.SetActive(false);
        return goYuLeiItem;
    }

    void CreateYuLeiShowSequence()
    {
        if (m_bYuLeiShowSeqCreated)
            return;

        m_bYuLeiShowSeqCreated = false;

        // Horizontal spacing between the end positions of neighbouring items.
        float fDelayX = 8.6f;

        ClearShowTween();

        // Each object starts at the template's position and moves to x − 15.4 − i·8.6 over 0.2 +
        // 0.1·i s. For example, the object at index 2 moves 32.6 units left in 0.4 s.
        for (int i = 0; i < m_liYuLeiItemObj.Count; i++)
        {
            GameObject go = m_liYuLeiItemObj[i];
            Vector3 v = m_goYuLeiItemModel.transform.position;
            go.transform.position = v;
            go.SetActive(true);
            var tween = go.transform.DOMoveX(v.x - 15.4f - i * fDelayX, 0.2f + i * 0.1f)
                 .SetEase(Ease.OutBack);
            // The last index has the longest duration, so its completion marks the end of the
            // whole slide.
            if (i == m_liYuLeiItemObj.Count - 1)
            {
                tween.OnComplete(() =>
                {
                    m_bEnableYuLeiBtn = true;
                    CheckShowTip();
                });
            }
            m_liShow.Add(tween);
        }
    }

    /// <summary>
    /// An fTime of 0 means the default auto-hide delay is used.
    /// </summary>
    public void ShowPanelYuLeiList(float fTime = 0)
    {
        ResetYuLeiHideCD(fTime);

        m_bYuLeiListShowed = true;
        m_bEnableYuLeiBtn = false;
        m_goPanelYuLeiList.SetActive(true);

        CreateYuLeiShowSequence();
    }

    void ResetYuLeiHideCD(float fTime = 0)
    {
        // Cancelling first keeps at most one pending auto-hide.
        CancelInvoke("HidePanelYuLeiList");
        if (fTime == 0)
        {
            Invoke("HidePanelYuLeiList", m_fAutoHideYuLeiTime);
        }
        else
        {
            Invoke("HidePanelYuLeiList", fTime);
        }
    }

    void CreateYuLeiHideSequence()
    {
        if (m_bYuLeiHideSeqCreated)
            return;

        m_bYuLeiHideSeqCreated = false;

        m_seqYuLeiHide = DOTween.Sequence();
        ClearHideTween();

        for (int i = 0; i < m_liYuLeiItemObj.Count; i++)
        {
            GameObject go = m_liYuLeiItemObj[i];
            // Each object moves back to the template's x with the same staggered durations. When
            // the last tween finishes, the list is deactivated.
            var tween = go.transform.DOMoveX(m_goYuLeiItemModel.transform.position.x, 0.2f + i * 0.1f)
                  .SetEase(Ease.InBack);
            if (i == m_liYuLeiItemObj.Count - 1)
            {
                tween.OnComplete(() =>
                {
                    m_bEnableYuLeiBtn = true;
                    m_goPanelYuLeiList.SetActive(false);
                });
            }
            m_liHide.Add(tween);
        }
    }

    public void ClearShowTween()
    {
        for (int i = 0; i < m_liShow.Count; i++)
        {
            if (m_liShow[i] != null)
            {
                m_liShow[i].Kill();
                // Each tween is killed before the list is emptied, so old tweens stop fighting new
                // ones over the same transforms.
                m_liShow[i] = null;
            }
        }
        m_liShow.Clear();
    }

    public void ClearHideTween()
    {
        for (int i = 0; i < m_liHide.Count; i++)
        {
            if (m_liHide[i] != null)
            {
                m_liHide[i].Kill();
                m_liHide[i] = null;
            }
        }
        m_liHide.Clear();
    }

    public void HidePanelYuLeiList()
    {
        CancelInvoke("HidePanelYuLeiList");
        m_bEnableYuLeiBtn = false;
        m_bYuLeiListShowed = false;

        if (m_seqYuLeiShow != null)
            m_seqYuLeiShow.Pause();

        ShowTip(false);

        CreateYuLeiHideSequence();
    }

    /// <summary>
    /// Casts each entry's id and count to int and forwards it to the single-item overload.
    /// </summary>
    public void UpdateYuLeiCount(List<GlobalDef.tagPropItemInfo> liItem)
    {
        for (int i = 0; i < liItem.Count; i++)
        {
            UpdateYuLeiCount((int)liItem[i].dwPropID, (int)liItem[i].dwCount, false);
        }
    }

    /// <summary>
    /// 更新鱼雷数量
    /// </summary>
    public void UpdateYuLeiCount(int nYuLeiType, int nCount, bool bReset = false)
    {
        // Only the first item with a matching PropID is updated; ids with no item are ignored.
        for (int i = 0; i < m_liYuLeiItem.Count; i++)
        {
            if (m_liYuLeiItem[i].PropID == nYuLeiType)
            {
                m_liYuLeiItem[i].UpdateCount(nCount, false);
                break;
            }
        }
    }

    /// <summary>
    /// 判断是否需要提示
    /// </summary>
    void CheckShowTip()
    {
        if (LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.YuLeiRateTip, string.Empty).Equals("1"))
        {
            return;
        }
    }

    void RecordTipShow()
    {
    }

    /// <summary>
    /// 是否显示提示
    /// </summary>
    void ShowTip(bool bShow)
    {
        // SetActive is called only when the state actually changes.
        if (m_goPanelTip.activeSelf != bShow)
        {
            m_goPanelTip.SetActive(bShow);
        }
    }

    void CheckShow()
    {
        // Init is called here so the panel is built even if the instance getter was never used,
        // and then the panel is turned on.
        Init();

        m_trSelfPanel.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        // Remaining tweens are killed so none keep running or call back after this object is
        // destroyed.
        ClearShowTween();
        ClearHideTween();
    }

}
