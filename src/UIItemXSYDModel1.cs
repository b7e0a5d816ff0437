/*
 * Drives an overlay made of a background, a highlight box, a click area, a finger pointer and an
 * animated tip text, each found by child name the first time any public method runs. Callers show,
 * hide and place each part with the setters, register a click callback, and may start a one-shot
 * timer. When the timer fires it runs its own callback and can also fire the click callback once,
 * as if the area had been tapped. Reset hides every part and drops both callbacks.
 */
using UnityEngine;

using UnityEngine.UI;


using System;

public class UIItemXSYDModel1 : UIXSYDModelBase
{
    Image m_imgBg;
    Image m_imgBox;
    Button m_btnClick;
    RectTransform m_rtrPanelFinger;
    RectTransform m_rtrPanelTip;
    Text m_txTip;
    UITextAni m_uiTextAniTip;

    /// <summary>
    /// Set to true before the lookups, so a child lookup that throws is not retried on later calls.
    /// The guard also keeps the click listener from being added more than once.
    /// </summary>
    bool m_bInited = false;
    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;

        m_imgBg = transform.FindChild("ImageBg").GetComponent<Image>();
        m_imgBox = transform.FindChild("ImageBox").GetComponent<Image>();
        m_btnClick = transform.FindChild("ButtonClick").GetComponent<Button>();
        m_rtrPanelFinger = transform.FindChild("PanelFinger").GetComponent<RectTransform>();
        m_rtrPanelTip = transform.FindChild("PanelTip").GetComponent<RectTransform>();
        m_txTip = m_rtrPanelTip.FindChild("Text").GetComponent<Text>();
        m_uiTextAniTip = Util.AddAnyComponent<UITextAni>(m_txTip.gameObject);

        m_btnClick.onClick.AddListener(delegate
        {
            OnClick(m_btnClick);
        });

    }

    void OnClick(Button btn)
    {
        if (m_btnClick == btn)
        {
            if (AcClickCallBack != null)
            {
                AcClickCallBack();
            }
        }
        
    }

    public void SetShowBg(bool bShowBg)
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(bShowBg);
    }

    /// <summary>
    /// Position and size are written even when bShow is false, so the next time the box is shown it
    /// keeps them.
    /// </summary>
    public void SetBox(bool bShow, Vector2 v2Pos, Vector2 v2Size)
    {
        CheckInit();
        m_imgBox.gameObject.SetActive(bShow);
        m_imgBox.rectTransform.anchoredPosition = v2Pos;
        m_imgBox.rectTransform.sizeDelta = v2Size;
    }

    public void SetFinger(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelFinger.gameObject.SetActive(bShow);
        m_rtrPanelFinger.anchoredPosition = v2Pos;
    }

    /// <summary>
    /// The tip text animation is started even when bShow is false.
    /// </summary>
    public void SetTip(bool bShow, Vector2 v2Pos, string sText)
    {
        CheckInit();
        m_rtrPanelTip.gameObject.SetActive(bShow);
        m_rtrPanelTip.anchoredPosition = v2Pos;
        m_uiTextAniTip.PlayTextAni(sText);
    }

    System.Action AcClickCallBack = null;
    /// <summary>
    /// The callback is stored only when bShow is true. Hiding the button leaves any earlier
    /// callback in place, and TimeCallBack can still fire it.
    /// </summary>
    public void SetClickCallBack(bool bShow, Vector2 v2Pos, Vector2 v2Size, System.Action AcClickCallBack)
    {
        CheckInit();
        m_btnClick.gameObject.SetActive(bShow);
        if (bShow)
        {
            m_btnClick.GetComponent<RectTransform>().anchoredPosition = v2Pos;
            m_btnClick.GetComponent<RectTransform>().sizeDelta = v2Size;
            this.AcClickCallBack = AcClickCallBack;
        }
    }

    public void ClearClickCallBacl()
    {
        this.AcClickCallBack = null;
    }


    bool m_bAutoHide = false;
    float m_fAutoHide;
    System.Action AcTimeCallBack = null;
    bool m_bCTimeClickCallBack;
    /// <summary>
    /// Restarts the one-shot timer. CancelInvoke drops any pending run first, so a call with 3
    /// followed a second later by a call with 5 fires once, six seconds after the first call.
    /// Invoke finds TimeCallBack by its name, so that method must keep its name.
    /// </summary>
    public void SetTimeCallBack(float fTime, bool bClickCallBack,System.Action AcTimeCallBack)
    {
        m_bAutoHide = true;
        m_fAutoHide = fTime;
        this.AcTimeCallBack = AcTimeCallBack;
        m_bCTimeClickCallBack = bClickCallBack;

        this.CancelInvoke("TimeCallBack");
        this.Invoke("TimeCallBack", m_fAutoHide);
    }

    public void ClearTimeCallBack()
    {
        m_bAutoHide = false;
        this.AcTimeCallBack = null;
        this.CancelInvoke("TimeCallBack");
    }

    /// <summary>
    /// Runs the timer callback first. Then, if bClickCallBack was set, it fires the click callback
    /// once and clears it, so a later tap on the button does nothing.
    /// </summary>
    void TimeCallBack()
    {
        if(AcTimeCallBack != null)
        {
            AcTimeCallBack();
        }

        if(m_bCTimeClickCallBack && AcClickCallBack != null)
        {
            AcClickCallBack();
            AcClickCallBack = null;
        }
    }

    void ShowTipTextAni(string sText)
    {
        
    }

    /// <summary>
    /// Calls CheckInit first, so this can run before any setter. It then stops the timer and the
    /// tip animation as well as hiding the parts.
    /// </summary>
    public void Reset()
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(false);
        m_imgBox.gameObject.SetActive(false);
        m_btnClick.gameObject.SetActive(false);
        m_rtrPanelFinger.gameObject.SetActive(false);
        m_rtrPanelTip.gameObject.SetActive(false);
        this.AcClickCallBack = null;
        this.ClearTimeCallBack();
        m_uiTextAniTip.KillAni();
    }
}
