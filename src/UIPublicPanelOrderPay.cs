/*
 * Presents a pay-method choice for one item and reports the outcome through a single stored
 * callback. Awake registers the first component as the shared instance, and the instance getter
 * lazily runs Init. Init builds or reuses the panel hierarchy, wires both buttons and creates one
 * select item for each pay child it finds. Set fills in the icon, name and price and stores the
 * callback. Picking an item updates m_emCurPaySelect through OnSelectCallBack, the pay button
 * reports that value, and the exit button reports GiveUp and hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 订单支付面板（选择支付方式）
/// </summary>
public class UIPublicPanelOrderPay : UIPanelBase
{
    public enum EmItemType
    {
        Diamond,
        Gold,
        Other,
    }

    public enum EmPaySelect
    {
        ALi,
        WX,
        /// <summary>
        /// Set far from the pay methods' 0 and 1 so a callback can tell quitting apart from a real
        /// choice.
        /// </summary>
        GiveUp = 9999,
    }

    private static UIPublicPanelOrderPay _instance;

    private Transform m_trSelfPanel;
    private Button m_btnPay;
    private Button m_btnExit;
    private GameObject m_goImgDiamond;
    private GameObject m_goImgGold;
    private Text m_txName;
    private Text m_txRMB;
    /// <summary>
    /// Starts as ALi to match the ALi item, which Init sets up with true, so paying without
    /// touching a selection reports ALi.
    /// </summary>
    private EmPaySelect m_emCurPaySelect = EmPaySelect.ALi;

    private bool m_bInited = false;    //防止重复初始化

    private Action<EmPaySelect> AcSelectCallBack;

    /// <summary>
    /// Name position when an icon is shown; m_v3LocalPos2 moves the name left to x 4 when neither
    /// icon is visible.
    /// </summary>
    private Vector3 m_v3LocalPos1 = new Vector3(60f, 76.7f, 0f);
    private Vector3 m_v3LocalPos2 = new Vector3(4, 76.7f, 0f);

    private List<UIPublicItemPaySelect> m_liPaySelect = new List<UIPublicItemPaySelect>();

    /// <summary>
    /// Runs Init on every access, which does nothing after the first call; Awake must already have
    /// set _instance.
    /// </summary>
    public static UIPublicPanelOrderPay instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }


    /// <summary>
    /// Returns the instance without running Init, so its fields may still be unset.
    /// </summary>
    public static UIPublicPanelOrderPay instance2
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // Only the first panel to wake becomes the shared instance; later ones never replace it.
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

        //加载预制件
        m_trSelfPanel = transform.FindChild("PanelOrderPay");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Public/PanelOrderPay");
            GameObject goPrefabClone = GameObject.Instantiate(goPrefab);
            goPrefabClone.SetActive(false);

            goPrefabClone.name = "PanelOrderPay";
            goPrefabClone.transform.SetParent(transform);
            goPrefabClone.transform.localScale = Vector3.one;
            RectTransform rtCreatePanel = goPrefabClone.GetComponent<RectTransform>();
            rtCreatePanel.anchorMin = new Vector2(0.5f, 0.5f);
            rtCreatePanel.anchorMax = new Vector2(0.5f, 0.5f);
            rtCreatePanel.sizeDelta = new Vector2(1284, 742);
            rtCreatePanel.anchoredPosition3D = Vector3.zero;

            m_trSelfPanel = goPrefabClone.transform;
        }

        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        // Registers panel and content with the base class, then hides it at once so it starts
        // closed.
        base.SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Scale1);
        Hide(false);

        m_btnPay = trPanelContent.FindChild("ButtonPay").GetComponent<Button>();
        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_goImgDiamond = trPanelContent.FindChild("ImageDiamond").gameObject;
        m_goImgGold = trPanelContent.FindChild("ImageGold").gameObject;
        m_txName = trPanelContent.FindChild("TextItemName").GetComponent<Text>();
        m_txRMB = trPanelContent.FindChild("TextRMB").GetComponent<Text>();

        m_btnExit.onClick.AddListener(() =>
        {
            this.OnClick(m_btnExit);
        });

        // The pay button goes through CustomEventTrigger and lands on the GameObject overload of
        // OnClick, while exit uses the Button overload.
        CustomEventTrigger.Get(m_btnPay.gameObject).onClick += OnClick;

        Transform trPanelPaySelect = trPanelContent.FindChild("PanelPaySelect");
        // Cleared first; an item is added only when its child is found by name, so a missing child
        // leaves fewer methods to pick from.
        m_liPaySelect.Clear();

        Transform trALiSelect = trPanelPaySelect.FindChild("ItemALi");
        if (trALiSelect)
        {
            UIPublicItemPaySelect item = Util.AddAnyComponent<UIPublicItemPaySelect>(trALiSelect);
            item.Set(EmPaySelect.ALi,true, OnSelectCallBack);

            m_liPaySelect.Add(item);
        }

        Transform trWXSelect = trPanelPaySelect.FindChild("ItemWX");
        if (trWXSelect)
        {
            UIPublicItemPaySelect item = Util.AddAnyComponent<UIPublicItemPaySelect>(trWXSelect);
            item.Set(EmPaySelect.WX, false, OnSelectCallBack);

            m_liPaySelect.Add(item);
        }
    }

    /// <summary>
    /// 点击响应函数
    /// </summary>
    private void OnClick(Button btn)
    {
        // Exit reports GiveUp before hiding, so the caller hears about the abandoned order even
        // though the panel closes.
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            if (AcSelectCallBack != null)
            {
                AcSelectCallBack(EmPaySelect.GiveUp);
            }
            base.Hide();
        }
    }

    /// <summary>
    /// Reports the current selection but neither hides the panel nor clears the callback, so each
    /// press calls it again.
    /// </summary>
    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn == m_btnPay.gameObject && AcSelectCallBack != null)
        {
            AcSelectCallBack(m_emCurPaySelect);
        }
    }


    /// <summary>
    /// 选择回调函数
    /// </summary>
    private void OnSelectCallBack(EmPaySelect emPaySelect)
    {
        // Stores the choice and deselects every other item, leaving the chosen item itself
        // untouched. Example: picking WX sets m_emCurPaySelect to WX and calls SetSelect(false) on
        // the ALi item.
        m_emCurPaySelect = emPaySelect;

        //其他的置反
        for (int i = 0; i < m_liPaySelect.Count; i++)
        {
            if (m_liPaySelect[i].PaySelect != emPaySelect)
            {
                m_liPaySelect[i].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="emItemType"></param>
    /// <param name="sName"></param>
    /// <param name="nRmb"></param>
    /// <param name="AcSelectCallBack"></param>
    /// <returns></returns>
    public UIPublicPanelOrderPay Set(EmItemType emItemType, string sName, int nRmb, Action<EmPaySelect> AcSelectCallBack)
    {
        // Uses fields that Init sets, so the panel must be reached through instance first.
        // Example: Other with 30 hides both icons, moves the name to x 4 and shows "30 元".
        switch (emItemType)
        {
            case EmItemType.Diamond:
                m_goImgDiamond.SetActive(true);
                m_goImgGold.SetActive(false);
                m_txName.rectTransform.anchoredPosition3D = m_v3LocalPos1;
                break;
            case EmItemType.Gold:
                m_goImgDiamond.SetActive(false);
                m_goImgGold.SetActive(true);
                m_txName.rectTransform.anchoredPosition3D = m_v3LocalPos1;
                break;
            case EmItemType.Other:
                m_goImgDiamond.SetActive(false);
                m_goImgGold.SetActive(false);
                m_txName.rectTransform.anchoredPosition3D = m_v3LocalPos2;
                break;
        }

        m_txName.text = sName;
        m_txRMB.text = nRmb + " 元";

        // Replaces any earlier callback, so only the latest caller hears the result; the panel is
        // returned for chaining and is not shown here.
        this.AcSelectCallBack = AcSelectCallBack;
        return instance;
    }
}
