/*
 * Shows a daily sign-in reward panel built once from a prefab, with one row per configured day.
 * Each row is marked claimed, claimable or upcoming from the user's day flag. The claim button
 * shows an input blocker and sends a sign-in request to the hall server. GetMeiRiReward then marks
 * the claimed day and closes the panel 0.2 s later with a gold refresh. Closing by either path
 * runs a one-shot hide callback set through SetHideCallBack.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Protocol;
using UnityEngine;
using UnityEngine.UI;
using static CMD_Plaza;

public class UIPanelMeiRiLogonReward : UIPanelBase
{
    private static UIPanelMeiRiLogonReward _instance;

    private Transform m_trSelfPanel;

    private Button m_btnExit;

    private Button m_btnGet;

    private GameObject m_goItemModel;

    private Action AcHideCallBack;

    private bool m_bInited;

    private List<UIItemMeiRiLogonReward> m_ItemMeiRiLogonReward = new List<UIItemMeiRiLogonReward>();

    private int m_nHideID = -1;

    public static UIPanelMeiRiLogonReward instance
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
        m_trSelfPanel = base.transform.FindChild("PanelMeiRiLogonReward");
        if (m_trSelfPanel == null)
        {
            GameObject uIPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelMeiRiLogonReward");
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(uIPrefab);
            gameObject.SetActive(false);
            gameObject.name = "PanelMeiRiLogonReward";
            gameObject.transform.SetParent(base.transform);
            gameObject.transform.localScale = Vector3.one;
            RectTransform component = gameObject.GetComponent<RectTransform>();
            component.anchorMin = new Vector2(0.5f, 0.5f);
            component.anchorMax = new Vector2(0.5f, 0.5f);
            component.sizeDelta = new Vector2(1284f, 742f);
            component.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trSelfPanel = gameObject.transform;
        }
        Transform transform = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, transform, UIPanelBase.EmShowType.UpDown, Ease.Linear);
        SetFirstShowType(UIPanelBase.EmShowType.Shadow);
        SetUpDownPos(new Vector2(0f, 700f), Vector2.zero);
        Hide(false);
        m_btnExit = transform.FindChild("ButtonExit").GetComponent<Button>();
        m_btnGet = transform.FindChild("ButtonGet").GetComponent<Button>();
        m_btnExit.onClick.AddListener(delegate
        {
            OnClick(m_btnExit);
        });
        Transform trItemList = transform.FindChild("PanelRewardList");
        m_goItemModel = trItemList.FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);
        // The claim button goes through CustomEventTrigger with a 2f argument to the GameObject
        // OnClick overload, unlike the exit Button.
        CustomEventTrigger.Get(m_btnGet.gameObject, 2f).onClick = new CustomEventTrigger.VoidDelegate(OnClick);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide(true);
            HideCallBack();
        }
    }

    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn == m_btnGet.gameObject)
        {
            DataeyeStatistic.Record("大厅-每日登录-领取");
            // Blocks input while the sign-in request is out.
            UIPublicPanelKeepOut.instance.Show();
            MsgHallDeal.instance.SendGetQianDao();
        }
    }

    /// <summary>
    /// Calling Show while the panel is visible takes its update branch and marks the claimed day;
    /// DelayHide then closes the panel 0.2 s later.
    /// </summary>
    public void GetMeiRiReward()
    {
        Show();
        base.Invoke("DelayHide", 0.2f);
    }

    private void DelayHide()
    {
        Hide(true);
        MsgHallDeal.instance.SendUpdateGold();
        HideCallBack();
    }

    public override void Show()
    {
        // Rows are rebuilt only when the panel goes from hidden to shown; a call while it is
        // already shown only updates the claimed day.
        if (!ShowState)
        {
            base.Show();
            DataeyeStatistic.Record("大厅-每日登录-显示");
            CMD_GP_PhoneGetQianDaoConfig phoneGetQianDaoConfig = DataStorage.PhoneGetQianDaoConfig;
            uint nDayFlag = GlobalUnits.s_gUserData.nDayFlag;
            // Destroys the previous rows so reopening does not stack duplicates.
            foreach (UIItemMeiRiLogonReward item in m_ItemMeiRiLogonReward)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            m_ItemMeiRiLogonReward.Clear();
            for (int i = 0; i < phoneGetQianDaoConfig.nCount; i++)
            {
                m_ItemMeiRiLogonReward.Add(CreateAnItem());
                if (i < m_ItemMeiRiLogonReward.Count)
                {
                    // nDayFlag is the 1-based day waiting to be claimed: nDayFlag 3 marks rows 0
                    // and 1 GOT, row 2 WAITTOGET and later rows NOTGET. With nDayFlag 0 the
                    // unsigned subtraction wraps to 4294967295, so every row shows GOT.
                    if ((long)i < (long)((ulong)(nDayFlag - 1u)))
                    {
                        m_ItemMeiRiLogonReward[i].Set(phoneGetQianDaoConfig.nDay[i], phoneGetQianDaoConfig.nSendGold[i].ToString(), UIItemMeiRiLogonReward.EmGetState.GOT);
                    }
                    else if ((long)i == (long)((ulong)(nDayFlag - 1u)))
                    {
                        m_ItemMeiRiLogonReward[i].Set(phoneGetQianDaoConfig.nDay[i], phoneGetQianDaoConfig.nSendGold[i].ToString(), UIItemMeiRiLogonReward.EmGetState.WAITTOGET);
                    }
                    else
                    {
                        m_ItemMeiRiLogonReward[i].Set(phoneGetQianDaoConfig.nDay[i], phoneGetQianDaoConfig.nSendGold[i].ToString(), UIItemMeiRiLogonReward.EmGetState.NOTGET);
                    }
                }
            }
        }
        else
        {
            CMD_GP_PhoneGetQianDao phoneGetQianDao = DataStorage.PhoneGetQianDao;
            // nDay is 1-based; day 0 or a day past the row count changes nothing.
            if (phoneGetQianDao.nDay > 0u && (long)((ulong)(phoneGetQianDao.nDay - 1u)) < (long)m_ItemMeiRiLogonReward.Count)
            {
                m_ItemMeiRiLogonReward[(int)phoneGetQianDao.nDay - 1].ChangeGetState(UIItemMeiRiLogonReward.EmGetState.GOT);
            }
        }
    }

    private UIItemMeiRiLogonReward CreateAnItem()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(m_goItemModel);
        gameObject.transform.SetParent(m_goItemModel.transform.parent);
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        return Util.AddAnyComponent<UIItemMeiRiLogonReward>(gameObject);
    }

    public void SetHideCallBack(int nHideID, Action AcHideCallBack)
    {
        m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    /// <summary>
    /// Clears the callback after the call so it runs at most once per SetHideCallBack.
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
}
