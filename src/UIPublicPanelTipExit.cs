/*
 * Shows a confirm-or-stay dialog for leaving the game or a room, with its buttons chosen from
 * four. The instance getter runs Init once to build or reuse the hierarchy and route every button
 * into OnClick. Show picks its text from the current scene and shows Sure and Cancel. ShowWithBtns
 * first runs PublicShow to close other overlays, then takes the caller's text and any two button
 * types. Both store a confirm and a cancel callback plus the background and hide-animation flags,
 * and ShowBtn hides all four buttons before re-enabling only the requested ones.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 专用作为大厅退出的提示界面
/// </summary>
public class UIPublicPanelTipExit : UIPanelBase
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum EnBtnType
    {
        /// <summary>
        /// Sure and LiKai both take the confirm path in OnClick, and Cancel and LiuXia the cancel
        /// path; they differ only in which button object is shown.
        /// </summary>
        Sure,
        Cancel,
        LiKai,
        LiuXia,
    }

    private static UIPublicPanelTipExit _instance;

    private Transform m_trSelfPanel;
    private Button m_btnSure;
    private Button m_btnCancel;
    private Button m_btnLiKai;
    private Button m_btnLiuXia;
    private Button m_btnBlack;
    private Text m_txTip;

    //数据
    private string m_sDefultText = "确定要退出游戏吗？";     //默认文本值（源数据）
    /// <summary>
    /// Shown by Show when the current scene is Room; any other scene gets the default text.
    /// </summary>
    private string m_sExitRoomText = "确定要退出当前房间吗？";
    private Action AcSureCallBack;                      //确认按钮回调函数，唯一按钮响应
    private Action AcCancelCallBack;                    //取消按钮回调函数，两个按钮响应
    private bool m_bCanHide;
    private bool m_bInited = false;    //防止重复初始化

    /// <summary>
    /// Set on every show and read only by the confirm path.
    /// </summary>
    private bool m_bHasHideAni;     //是否有隐藏动画

    /// <summary>
    /// Runs Init lazily; Awake must already have set _instance.
    /// </summary>
    public static UIPublicPanelTipExit instance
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
        m_trSelfPanel = transform.FindChild("PanelTipExit");
        // Clones the prefab only when no child with this name exists, then centres it and sizes it
        // 1284 by 742.
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Public/PanelTipExit");
            GameObject goPrefabClone = GameObject.Instantiate(goPrefab);
            goPrefabClone.SetActive(false);

            goPrefabClone.name = "PanelTipExit";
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

        m_btnSure = trPanelContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trPanelContent.FindChild("ButtonCancel").GetComponent<Button>();
        m_btnLiKai = trPanelContent.FindChild("ButtonLiKai").GetComponent<Button>();
        m_btnLiuXia = trPanelContent.FindChild("ButtonLiuXia").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_txTip = trPanelContent.FindChild("Text").GetComponent<Text>();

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

        m_btnLiKai.onClick.AddListener(() =>
        {
            this.OnClick(m_btnLiKai);
        });

        m_btnLiuXia.onClick.AddListener(() =>
        {
            this.OnClick(m_btnLiuXia);
        });
    }

    /// <summary>
    /// 点击响应函数
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnSure || btn == m_btnLiKai)
        {
            // Only confirming honours bHasHideAni; cancel and background use the base Hide
            // default. Callbacks run after hiding and are cleared, so each fires once.
            Hide(m_bHasHideAni);

            if (AcSureCallBack != null)
            {
                Action acSure = AcSureCallBack;
                AcSureCallBack = null;
                acSure();
            }
        }
        else if (btn == m_btnCancel || btn == m_btnLiuXia)
        {
            // The cancel callback runs after hiding and is then cleared.
            Hide();

            if (AcCancelCallBack != null)
            {
                AcCancelCallBack();
                AcCancelCallBack = null;
            }
        }
        else if (btn == m_btnBlack && m_bCanHide)
        {
            Hide();
        }
    }

    /// <summary>
    /// 显示提示面板（含两个按钮）
    /// </summary>
    public void Show(Action AcSureCallBack, Action AcCancelCallBack, bool bCanHide = false, bool bHasHideAni =false)
    {
        //显示活动层遮挡
        if (GameScene.CheckScene(EmScene.Hall))
        {
            // Unlike ShowWithBtns, this path does not touch the keep-out panel and calls Show even
            // when the panel is already open.
            UIPanelActivity.instance.Hide(false);
        }

        Show();

        if (GameScene.CheckScene(EmScene.Room))
        {
            m_txTip.text = m_sExitRoomText;
        }
        else
        {
            m_txTip.text = m_sDefultText;
        }

        m_bCanHide = bCanHide;
        m_bHasHideAni = bHasHideAni;
        this.AcSureCallBack = AcSureCallBack;
        this.AcCancelCallBack = AcCancelCallBack;
        // The fixed pair hides LiKai and LiuXia, so a dialog opened this way never shows them.
        ShowBtn(EnBtnType.Sure, EnBtnType.Cancel);
    }

    //自己先显示
    private void PublicShow()
    {
        // Hides the keep-out panel without checking its state, then hides the hall activity panel,
        // and opens this panel only if it is closed.
        UIPublicPanelKeepOut.instance.Hide();

        //显示活动层遮挡
        if (GameScene.CheckScene(EmScene.Hall))
        {
            UIPanelActivity.instance.Hide(false);
        }

        if (ShowState == false)
        {
            Show();
        }
    }

    /// <summary>
    /// 显示提示面板，可自定义按钮
    /// </summary>
    public void ShowWithBtns(string sText, EnBtnType enBtnTrue, EnBtnType enBtnFalse, Action AcSureCallBack, Action AcCancelCallBack = null, bool bCanHide = false, bool bHasHideAni = false)
    {
        PublicShow();

        // The callbacks replace earlier ones; AcCancelCallBack defaults to null, so a cancel press
        // then just closes.
        m_txTip.text = sText;

        m_bCanHide = bCanHide;
        m_bHasHideAni = bHasHideAni;
        this.AcSureCallBack = AcSureCallBack;
        this.AcCancelCallBack = AcCancelCallBack;
        ShowBtn(enBtnTrue, enBtnFalse);
    }

    private void ShowBtn(params EnBtnType[] enBtns)
    {
        // Every button is hidden first, so only the listed types stay visible. Example: passing
        // LiKai and LiuXia shows those two and hides Sure and Cancel, and a type listed twice is
        // simply shown once.
        ShowBtn(m_btnSure, false);
        ShowBtn(m_btnCancel, false);
        ShowBtn(m_btnLiKai, false);
        ShowBtn(m_btnLiuXia, false);

        for (int i = 0; i < enBtns.Length; i++)
        {
            switch (enBtns[i])
            {
                case EnBtnType.Sure:
                    ShowBtn(m_btnSure, true);
                    break;
                case EnBtnType.Cancel:
                    ShowBtn(m_btnCancel, true);
                    break;
                case EnBtnType.LiKai:
                    ShowBtn(m_btnLiKai, true);
                    break;
                case EnBtnType.LiuXia:
                    ShowBtn(m_btnLiuXia, true);
                    break;
            }
        }
    }

    private void ShowBtn(Button btn, bool bShow)
    {
        btn.gameObject.SetActive(bShow);
    }
}
