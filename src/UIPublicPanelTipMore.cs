/*
 * A modal prompt panel that shows a message with a chosen set of answer buttons and reports the
 * click through a callback. Show and ShowWithBts both run PublicShow, set the text, store one
 * callback and enable only the requested buttons. OnClick later sorts the pressed button into an
 * affirmative group, a negative group or the background button, hides the panel and fires the
 * stored callback at most once. Init builds the panel lazily and must have run before any button
 * field is used; the instance property takes care of that.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 通用提示窗口,可显示多种按钮
/// </summary>
public class UIPublicPanelTipMore : UIPanelBase
{
    /// <summary>
    /// Set only by the first Awake to run; a later copy of the component never replaces it.
    /// </summary>
    static UIPublicPanelTipMore _instance;
    public static UIPublicPanelTipMore instance
    {
        // Reading this before any Awake has set _instance throws, because Init is called on a null
        // reference.
        get { _instance.Init(); return _instance; }
    }

    Transform m_trSelfPanel;

    Button m_btnSure;
    Button m_btnCancel;
    Button m_btnBuL;
    Button m_btnQianWang;
    Button m_btnHuoDe;
    Button m_btnKaiQi;
    Button m_btnBlack;
    Button m_btnCanRenTC;
    Button m_btnZaiWanYH;

    Text m_txTip;

    Action AcCallBack;
    Action<bool> AcBoolCallBack;

    bool m_bCanHide = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public enum EnBtnType
    {
        Sure,
        Cancel,
        BuL,
        QianWang,
        HuoDe,
        KaiQi,
        CanRenTuiChu,
        ZaiWanYiHui,
    }

    bool m_bInited = false;
    /// <summary>
    /// The preferred height of the empty text, taken in Init as the height of one line and used by
    /// SetText to tell single-line from multi-line text.
    /// </summary>
    float m_fTextBaseHeight = 1f;

    public void Init()
    {
        // Guards against attaching every click listener twice, since the instance property calls
        // Init on every read.
        if (m_bInited)
            return;
        m_bInited = true;
        m_trSelfPanel = this.transform.FindChild("PanelTipMore");
        // No child panel exists yet, so one is built from the prefab, kept inactive, centred on
        // the parent and given a fixed 1284 by 742 size.
        if (m_trSelfPanel == null)
        {
            GameObject goItem = AssetsLoadCtr.GetUIPrefab("Public/PanelTipMore");
            GameObject copy = GameObject.Instantiate(goItem) as GameObject;
            copy.SetActive(false);
            copy.name = "PanelTipMore";
            copy.transform.SetParent(this.transform);
            copy.transform.localScale = Vector3.one;
            RectTransform recttrans = copy.GetComponent<RectTransform>();
            recttrans.anchorMin = new Vector2(0.5f, 0.5f);
            recttrans.anchorMax = new Vector2(0.5f, 0.5f);
            recttrans.sizeDelta = new Vector2(1284, 742);
            recttrans.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = copy.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1);
        Hide(false);

        Transform trBtns = trContent.FindChild("PanelBtns");
        m_btnSure = trBtns.FindChild("ButtonSure").GetComponent<Button>();
        m_btnCancel = trBtns.FindChild("ButtonCancel").GetComponent<Button>();
        m_btnBuL = trBtns.FindChild("ButtonBuL").GetComponent<Button>();
        m_btnQianWang = trBtns.FindChild("ButtonQianWang").GetComponent<Button>();
        m_btnHuoDe = trBtns.FindChild("ButtonHuoDe").GetComponent<Button>();
        m_btnKaiQi = trBtns.FindChild("ButtonKaiQi").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_btnCanRenTC = trBtns.FindChild("ButtonCanRenTC").GetComponent<Button>();
        m_btnZaiWanYH = trBtns.FindChild("ButtonZaiWanYH").GetComponent<Button>();

        m_txTip = trContent.FindChild("Text").GetComponent<Text>();
        m_txTip.text = "";
        // Measured while the text is empty, before any message is set, so it reflects an empty
        // line.
        m_fTextBaseHeight = m_txTip.preferredHeight;

        m_btnSure.onClick.AddListener(delegate
        {
            this.OnClick(m_btnSure);
        });
        m_btnCancel.onClick.AddListener(delegate
        {
            this.OnClick(m_btnCancel);
        });
        m_btnBuL.onClick.AddListener(delegate
        {
            this.OnClick(m_btnBuL);
        });
        m_btnQianWang.onClick.AddListener(delegate
        {
            this.OnClick(m_btnQianWang);
        });
        m_btnHuoDe.onClick.AddListener(delegate
        {
            this.OnClick(m_btnHuoDe);
        });
        m_btnKaiQi.onClick.AddListener(delegate
        {
            this.OnClick(m_btnKaiQi);
        });
        m_btnCanRenTC.onClick.AddListener(delegate
        {
            this.OnClick(m_btnCanRenTC);
        });
        m_btnZaiWanYH.onClick.AddListener(delegate
        {
            this.OnClick(m_btnZaiWanYH);
        });
        m_btnBlack.onClick.AddListener(delegate
        {
            this.OnClick(m_btnBlack);
        });
    }


    /// <summary>
    /// A click always plays the key sound before the button is classified.
    /// </summary>
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // Affirmative group: the plain callback wins if set, otherwise the bool callback gets
        // true; each is cleared after it runs so it cannot fire twice.
        if (btn == m_btnSure || btn == m_btnQianWang || btn == m_btnHuoDe
            || btn == m_btnKaiQi || btn == m_btnCanRenTC)
        {
            Hide(false);
            if (AcCallBack != null)
            {
                AcCallBack();
                AcCallBack = null;
            }
            else if (AcBoolCallBack != null)
            {
                AcBoolCallBack(true);
                AcBoolCallBack = null;
            }
        }
        else if (btn == m_btnCancel || btn == m_btnBuL || btn == m_btnZaiWanYH)
        {
            Hide(false);
            if (AcBoolCallBack != null)
            {
                AcBoolCallBack(false);
                AcBoolCallBack = null;
            }
        }
        else if (btn == m_btnBlack)
        {
            if(m_bCanHide)
                Hide();
        }
    }

    void PublicShow()
    {
        UIPublicPanelKeepOut.instance.Hide();
        if (GameScene.CheckScene(GameScene.EmSceneType.Start))
        {
            UIPanelActivity.instance.Hide(false);
        }
        // Show is called only when the panel is not already visible, so a new message simply
        // replaces the old one on screen.
        if (!ShowState)
            Show();
    }
    /// <summary>
    /// 展示简单级别通用提示窗口,只有一个按钮
    /// </summary>
    public void Show(string sText, Action AcClickCallBack = null,bool bCanHide = false)
    {
        PublicShow();
        m_bCanHide = bCanHide;
        SetText(sText);
        AcCallBack = AcClickCallBack;
        // Clearing the bool callback keeps only one callback kind active, so OnClick cannot report
        // a stale answer from an earlier ShowWithBts.
        AcBoolCallBack = null;
        ShowBtn(EnBtnType.Sure);
    }

    /// <summary>
    /// The true or false result depends only on which button group OnClick finds, not on argument
    /// position: ShowWithBts(text, Cancel, Sure, cb) still passes true to cb when Sure is pressed.
    /// </summary>
    public void ShowWithBts(string sText, EnBtnType enBtnTrue, EnBtnType enBtnFalse, Action<bool> AcClickCallBack, bool bCanHide = false)
    {
        PublicShow();
        m_bCanHide = bCanHide;
        SetText(sText);
        AcCallBack = null;
        AcBoolCallBack = AcClickCallBack;
        ShowBtn(enBtnTrue, enBtnFalse);
    }

    void SetText(string sText)
    {
        m_txTip.text = sText;
        // With a base height of 30 and a two-line text measuring 60, the ratio is 2, so the text
        // is left aligned; single-line text stays centred.
        if (m_txTip.preferredHeight / m_fTextBaseHeight > 1f)
            m_txTip.alignment = TextAnchor.MiddleLeft;
        else
            m_txTip.alignment = TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// 据不同UIType show不同button
    /// </summary>
    void ShowBtn(params EnBtnType[] enBtns)
    {
        // Every answer button is hidden first so that none from an earlier call stays visible; the
        // background button is never touched here.
        ShowBtn(m_btnSure, false);
        ShowBtn(m_btnCancel, false);
        ShowBtn(m_btnBuL, false);
        ShowBtn(m_btnQianWang, false);
        ShowBtn(m_btnHuoDe, false);
        ShowBtn(m_btnKaiQi, false);
        ShowBtn(m_btnCanRenTC, false);
        ShowBtn(m_btnZaiWanYH, false);

        // Repeating a type is harmless, and passing no types leaves every answer button hidden.
        for (int i = 0; i < enBtns.Length; i++)
        {
            switch (enBtns[i])
            {
                case EnBtnType.Sure:
                    ShowBtn(m_btnSure);
                    break;
                case EnBtnType.Cancel:
                    ShowBtn(m_btnCancel);
                    break;
                case EnBtnType.BuL:
                    ShowBtn(m_btnBuL);
                    break;
                case EnBtnType.QianWang:
                    ShowBtn(m_btnQianWang);
                    break;
                case EnBtnType.HuoDe:
                    ShowBtn(m_btnHuoDe);
                    break;
                case EnBtnType.KaiQi:
                    ShowBtn(m_btnKaiQi);
                    break;
                case EnBtnType.CanRenTuiChu:
                    ShowBtn(m_btnCanRenTC);
                    break;
                case EnBtnType.ZaiWanYiHui:
                    ShowBtn(m_btnZaiWanYH);
                    break;
            }
        }
    }

    void ShowBtn(Button btn, bool bShow = true)
    {
        btn.gameObject.SetActive(bShow);
    }
}
