/*
 * Shows a notice panel whose tab buttons and content pages are found as children and paired by the
 * number after the underscore in their names. Clicking a tab passes its number through
 * BtnOnClickCallBack to ShowPage, which opens the matching button and page and closes the rest.
 * Each Show resets to the DataTip page. Closing by the exit or background button runs a one-shot
 * hide callback.
 */
using System;
using System.Collections.Generic;
using static CMD_Plaza;
using DG.Tweening;
using Protocol;
using UnityEngine;

public class UIPanelNotice : UIPanelBase
{
    /// <summary>
    /// Values match the numbers in child names: DataTip is 0 and NewVersion is 1. None is the
    /// starting value of m_emCurPageType, so the first ShowPage with a real page takes effect.
    /// </summary>
    public enum EmPageType
    {
        DataTip,
        NewVersion,
        None = 9999
    }

    private const string TAG = "UIPanelNotice-> ";

    private static UIPanelNotice _instance;

    private Transform m_trSelfPanel;

    private GameObject m_btnExit;

    private GameObject m_btnBlack;

    private GameObject m_goPanelFriendList;

    private GameObject m_goPanelFriendApply;

    private GameObject m_btnNewVersion;

    private GameObject m_btnDataTip;

    private bool m_bInited;

    private Action AcHideCallBack;

    private UIPanelNotice.EmPageType m_emCurPageType = UIPanelNotice.EmPageType.None;

    /// <summary>
    /// Tab buttons keyed by the number parsed from their object names.
    /// </summary>
    private Dictionary<int, UIItemNoticeBtn> m_dtyUIItemFriendBtn = new Dictionary<int, UIItemNoticeBtn>();

    /// <summary>
    /// Content pages keyed the same way, so a key present in both maps links a tab to its page.
    /// </summary>
    private Dictionary<int, GameObject> m_dtyContents = new Dictionary<int, GameObject>();

    private int m_nHideID = -1;

    public static UIPanelNotice instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_trSelfPanel = base.transform.FindChild("PanelNotice");
        if (m_trSelfPanel == null)
        {
            GameObject uIPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelNotice");
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(uIPrefab);
            gameObject.SetActive(false);
            gameObject.name = "PanelNotice";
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
        SetUpDownPos(new Vector2(0f, 680f), Vector2.zero);
        Hide(false);
        m_btnBlack = transform.FindChild("ButtonBlack").gameObject;
        m_btnExit = transform.FindChild("ButtonExit").gameObject;
        Transform transform2 = transform.FindChild("PanelNoticeContent");
        int childCount = transform2.childCount;
        m_dtyContents.Clear();
        for (int i = 0; i < childCount; i++)
        {
            GameObject gameObject2 = transform2.GetChild(i).gameObject;
            int key = 0;
            try
            {
                // Takes the text after the first underscore; for example, "Page_1" gives key 1. A
                // name with no underscore or a non-numeric part throws, and that child is skipped.
                // A repeated number makes Add throw, since Add sits outside the try.
                key = int.Parse(gameObject2.name.Split(new char[]
                {
                    '_'
                })[1]);
            }
            catch (Exception)
            {
                continue;
            }
            m_dtyContents.Add(key, gameObject2);
        }
        Transform transform3 = transform.FindChild("PanelButtonList");
        int childCount2 = transform3.childCount;
        m_dtyUIItemFriendBtn.Clear();
        for (int j = 0; j < childCount2; j++)
        {
            GameObject gameObject3 = transform3.GetChild(j).gameObject;
            int nItemID = 0;
            try
            {
                nItemID = int.Parse(gameObject3.name.Split(new char[]
                {
                    '_'
                })[1]);
            }
            catch (Exception)
            {
                continue;
            }
            UIItemNoticeBtn uIItemNoticeBtn = Util.AddAnyComponent<UIItemNoticeBtn>(gameObject3);
            // Each button reports its own number back to BtnOnClickCallBack and starts closed with
            // no dot.
            uIItemNoticeBtn.Set(nItemID, new Action<int>(BtnOnClickCallBack));
            uIItemNoticeBtn.SetShowDot(false);
            uIItemNoticeBtn.SetOpenState(false);
            m_dtyUIItemFriendBtn.Add(nItemID, uIItemNoticeBtn);
        }
        // Exit and background both go through the same GameObject handler.
        CustomEventTrigger.Get(m_btnExit, 0f).onClick += new CustomEventTrigger.VoidDelegate(OnClick);
        CustomEventTrigger.Get(m_btnBlack, 0f).onClick += new CustomEventTrigger.VoidDelegate(OnClick);
    }

    private void OnClick(GameObject obj)
    {
        AudioCtr.instance.PlayKeySound();
        if (obj == m_btnExit || obj == m_btnBlack)
        {
            Hide(true);
            HideCallBack();
        }
    }

    public override void Show()
    {
        CheckIfIOSCheckState();
        // Forces the DataTip page on each opening; if it is already current, ShowPage leaves the
        // state as it is.
        ShowPage(UIPanelNotice.EmPageType.DataTip);
        base.Show();
    }

    private void BtnOnClickCallBack(int nItemID)
    {
        UIPanelNotice.EmPageType emPageType;
        try
        {
            // Any int casts to the enum, so a number with no named value still reaches ShowPage
            // and closes every tab and page.
            emPageType = (UIPanelNotice.EmPageType)nItemID;
        }
        catch (Exception e)
        {
            Debug.LogError("UIPanelNotice-> BtnOnClickCallBack:" + e);
            return;
        }
        ShowPage(emPageType);
    }

    private void ShowPage(UIPanelNotice.EmPageType emPageType)
    {
        if (m_emCurPageType != emPageType)
        {
            m_emCurPageType = emPageType;
            foreach (KeyValuePair<int, UIItemNoticeBtn> current in m_dtyUIItemFriendBtn)
            {
                // Only the matching key is opened; pages with no button of the same number are not
                // touched.
                bool nOpenState = current.Key == (int)emPageType;
                current.Value.SetOpenState(nOpenState);
                if (m_dtyContents.ContainsKey(current.Key))
                {
                    m_dtyContents[current.Key].SetActive(nOpenState);
                }
            }
        }
    }

    public void SetHideCallBack(int nHideID, Action AcHideCallBack)
    {
        m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    /// <summary>
    /// Runs and clears the callback so it fires at most once per SetHideCallBack.
    /// </summary>
    private void HideCallBack()
    {
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }

    private bool CheckIfIOSCheckState()
    {
        return false;
    }

    /// <summary>
    /// Hides the tab button and page of one page type, leaving the others as they are.
    /// </summary>
    private void DisableNotie(UIPanelNotice.EmPageType emPageType)
    {
        foreach (KeyValuePair<int, UIItemNoticeBtn> current in m_dtyUIItemFriendBtn)
        {
            if (current.Key == (int)emPageType)
            {
                current.Value.gameObject.SetActive(false);
                if (m_dtyContents.ContainsKey(current.Key))
                {
                    m_dtyContents[current.Key].SetActive(false);
                }
            }
        }
    }
}
