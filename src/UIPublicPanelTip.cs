/*
 * Shows a shared tip dialog with either one confirm button or confirm and cancel, and hands the
 * result to whichever callback the last show call stored. The instance getter runs Init once to
 * build or reuse the hierarchy, measure a reference text height and wire the three buttons. Show
 * and ShowWithBts then close other overlays, open the panel if needed, set the text and its
 * alignment through SetText, and pick the callback kind. OnClick hides the panel before running
 * the stored callback, and each show call leaves at most one of the two callback fields set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用的提示面板（单按钮/双按钮/背景黑可点击隐藏/内容随着字数增加而自动调整）
/// </summary>
public class UIPublicPanelTip : UIPanelBase
{
    private static UIPublicPanelTip _instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Button m_btnBlack;
    private Text m_txTip;
    /// <summary>
    /// Replaced in Init by the measured height; SetText divides by it.
    /// </summary>
    private float m_fTextBaseHeight = 1;    //单行文本的高度

    //数据
    private Action AcCallBack;              //回调函数，唯一按钮响应
    private Action<bool> AcBoolCallBack;    //回调函数，两个按钮响应
    /// <summary>
    /// When false, clicks on the dark background do nothing.
    /// </summary>
    private bool m_bCanHide;

    private bool m_bInited = false;    //防止重复初始化

    /// <summary>
    /// Lazily runs Init, which does nothing after the first call; Awake must already have set
    /// _instance.
    /// </summary>
    public static UIPublicPanelTip instance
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

        //加载预制件
        m_trSelfPanel = transform.FindChild("PanelTip");
        // Reuses an existing child with this name, or clones the prefab inactive, centred and
        // sized 1284 by 742.
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Public/PanelTip");
            GameObject goPrefabClone = GameObject.Instantiate(goPrefab);
            goPrefabClone.SetActive(false);

            goPrefabClone.name = "PanelTip";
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
        base.SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Scale1);
        base.SetFirstShowType(EmShowType.Shadow);
        Hide(false);

        Transform trPanelBtns = trPanelContent.FindChild("PanelBtns");
        m_btnSure = trPanelBtns.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trPanelBtns.FindChild("ButtonCancel").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_txTip = trPanelContent.FindChild("Text").GetComponent<Text>();


        // Measured after clearing the text so the reference height does not depend on what the
        // prefab held.
        m_txTip.text = string.Empty;
        m_fTextBaseHeight = m_txTip.preferredHeight;


        m_btnSure.onClick.AddListener(() =>
        {
            this.OnClick(m_btnSure);
        });

        m_btnCancel.onClick.AddListener(() =>
        {
            this.OnClick(m_btnCancel);
        });

        m_btnBlack.onClick.AddListener(() =>
        {
            this.OnClick(m_btnBlack);
        });
    }

    /// <summary>
    /// 点击响应函数
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnSure)
        {
            // Hiding first lets a callback open the panel again with new content.
            Hide(false);

            if (AcCallBack != null)
            {
                // Cleared before the call, so a callback that shows the panel again and sets a new
                // callback keeps it.
                Action acCallBack = AcCallBack;
                AcCallBack = null;
                acCallBack();
                return;
            }

            // Reached only when no single callback is set; a one-button tip shown with a null
            // callback just closes.
            if (AcBoolCallBack != null)
            {
                Action<bool> acBoolCallBack = AcBoolCallBack;
                AcBoolCallBack = null;
                acBoolCallBack(true);
            }
        }
        else if (btn == m_btnCancel)
        {
            // Cancel is visible only in the two-button form and answers false.
            Hide(false);

            if (AcBoolCallBack != null)
            {
                AcBoolCallBack(false);
                AcBoolCallBack = null;
            }
        }
        else if (btn == m_btnBlack && m_bCanHide)
        {
            Hide(false);
        }
    }

    /// <summary>
    /// 显示提示面板（含单按钮）
    /// </summary>
    /// <param name="sText"></param>
    /// <param name="AcClickCallBack"></param>
    /// <param name="bCanHide"></param>
    public void Show(string sText, Action AcClickCallBack = null, bool bCanHide = false)
    {
        // Same order as ShowWithBts: the keep-out panel is hidden first, and in the hall the
        // activity panel too, before this panel opens.
        if (UIPublicPanelKeepOut.instance.ShowState)
        {
            UIPublicPanelKeepOut.instance.Hide(true);
        }

        //显示活动层遮挡
        if (GameScene.CheckScene(EmScene.Hall))
        {
            UIPanelActivity.instance.Hide(false);
        }

        // A tip arriving while one is open only swaps text and callbacks instead of reopening the
        // panel.
        if (ShowState == false)
        {
            Show();
        }

        m_bCanHide = bCanHide;
        SetText(sText);

        m_btnCancel.gameObject.SetActive(false);
        // Setting one callback kind and nulling the other keeps OnClick from answering an earlier
        // two-button caller.
        AcCallBack = AcClickCallBack;
        AcBoolCallBack = null;
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 显示提示面板（含两个按钮）
    /// </summary>
    /// <param name="sText"></param>
    /// <param name="AcClickCallBack"></param>
    /// <param name="bCanHide"></param>
    public void ShowWithBts(string sText, Action<bool> AcClickCallBack, bool bCanHide = false)
    {
        if (UIPublicPanelKeepOut.instance.ShowState)
        {
            UIPublicPanelKeepOut.instance.Hide(true);
        }

        //显示活动层遮挡
        if (GameScene.CheckScene(EmScene.Hall))
        {
            UIPanelActivity.instance.Hide(false);
        }

        if (ShowState == false)
        {
            Show();
        }

        m_bCanHide = bCanHide;
        SetText(sText);

        m_btnCancel.gameObject.SetActive(true);
        AcCallBack = null;
        AcBoolCallBack = AcClickCallBack;
    }

    /// <summary>
    /// 设置文本，并调整对齐方式
    /// </summary>
    private void SetText(string sText)
    {
        m_txTip.text = sText;

        // Example: if one line measures 30 and the text wraps to 60, the ratio of 2 left-aligns
        // it; text that fits on one line stays centred.
        if (m_txTip.preferredHeight / m_fTextBaseHeight > 1)
        {
            m_txTip.alignment = TextAnchor.MiddleLeft;
        }
        else
        {
            m_txTip.alignment = TextAnchor.MiddleCenter;
        }
    }
}
