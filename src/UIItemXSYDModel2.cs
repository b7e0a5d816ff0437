/*
 * Drives an overlay made of a background, a highlight box, a click area, a finger pointer, an
 * animated tip and a second positional tip panel, each found by child name on first use. The
 * background's material gets a circle radius and centre for its shader. The box and the finger can
 * be placed either by anchored position or by world position. A click callback and a one-shot
 * timer can be set, and the timer can fire the click callback once. Reset hides all parts, stops
 * the timer and stops the tip animation.
 */
using UnityEngine;

using UnityEngine.UI;

using System;

public class UIItemXSYDModel2 : UIXSYDModelBase
{
    Image m_imgBg;
    Image m_imgBox;
    Button m_btnClick;
    RectTransform m_rtrPanelFinger;
    RectTransform m_rtrPanelTip;
    Text m_txTip;
    UITextAni m_uiTextAniTip;

    RectTransform m_rtrPanelPosTip;

    /// <summary>
    /// Set to true before the lookups, so a lookup that throws is not retried. The guard also keeps
    /// the click listener from being added twice.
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
        m_rtrPanelPosTip = transform.FindChild("PanelPosTip").GetComponent<RectTransform>();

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

    /// <summary>
    /// The two property names must match properties declared by the background's shader. The
    /// integer radius is passed in as a float, and both values are written even when the background
    /// is hidden.
    /// </summary>
    public void SetShowBg(bool bShowBg, int nCircleRadius, Vector4 v4CirclePos)
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(bShowBg);
        m_imgBg.material.SetFloat("_TransparentRaidus", nCircleRadius);
        m_imgBg.material.SetVector("_TransparentCenter", v4CirclePos);
    }

    public void SetBox(bool bShow, Vector2 v2Pos, Vector2 v2Size)
    {
        CheckInit();
        m_imgBox.gameObject.SetActive(bShow);
        m_imgBox.rectTransform.anchoredPosition = v2Pos;
        m_imgBox.rectTransform.sizeDelta = v2Size;
    }

    /// <summary>
    /// Writes RectTransform.position, which is a world position, instead of anchoredPosition. The
    /// Vector2 widens to a Vector3 with z set to 0.
    /// </summary>
    public void SetBox_WorldPos(bool bShow, Vector2 v2Pos, Vector2 v2Size)
    {
        CheckInit();
        m_imgBox.gameObject.SetActive(bShow);
        m_imgBox.rectTransform.position = v2Pos;
        m_imgBox.rectTransform.sizeDelta = v2Size;
    }

    public void SetFinger(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelFinger.gameObject.SetActive(bShow);
        m_rtrPanelFinger.anchoredPosition = v2Pos;
    }

    /// <summary>
    /// World-position counterpart of SetFinger. The pointer is still toggled by bShow.
    /// </summary>
    public void SetFinger_WorldPos(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelFinger.gameObject.SetActive(bShow);
        m_rtrPanelFinger.position = v2Pos;
    }

    public void SetTip(bool bShow, Vector2 v2Pos, string sText)
    {
        CheckInit();
        m_rtrPanelTip.gameObject.SetActive(bShow);
        m_rtrPanelTip.anchoredPosition = v2Pos;

        m_uiTextAniTip.PlayTextAni(sText);
    }

    System.Action AcClickCallBack = null;
    /// <summary>
    /// The callback is kept only when bShow is true. Hiding the button leaves the earlier callback
    /// stored, where TimeCallBack can still use it.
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

    public void SetPosTip(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelPosTip.gameObject.SetActive(bShow);
        m_rtrPanelPosTip.anchoredPosition = v2Pos;
    }


    bool m_bAutoHide = false;
    float m_fAutoHide;
    System.Action AcTimeCallBack = null;
    bool m_bCTimeClickCallBack;
    /// <summary>
    /// CancelInvoke removes any pending run before scheduling, so repeated calls replace the timer
    /// instead of stacking it. For example, a call with 2 and then a call with 4 one second later
    /// fires once, five seconds after the first call. Invoke goes by the method name TimeCallBack.
    /// </summary>
    public void SetTimeCallBack(float fTime, bool bClickCallBack, System.Action AcTimeCallBack)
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
    /// Fires the timer callback, then fires the click callback once if requested, clearing it so a
    /// later tap does not run it again.
    /// </summary>
    void TimeCallBack()
    {
        if (AcTimeCallBack != null)
        {
            AcTimeCallBack();
        }

        if (m_bCTimeClickCallBack && AcClickCallBack != null)
        {
            AcClickCallBack();
            AcClickCallBack = null;
        }
    }

    /// <summary>
    /// Hides every part, including the position tip, and stops the timer and the tip animation. The
    /// click callback stays as set, so ClearClickCallBacl is what drops it.
    /// </summary>
    public void Reset()
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(false);
        m_imgBox.gameObject.SetActive(false);
        m_btnClick.gameObject.SetActive(false);
        m_rtrPanelFinger.gameObject.SetActive(false);
        m_rtrPanelTip.gameObject.SetActive(false);
        m_rtrPanelPosTip.gameObject.SetActive(false);
        this.ClearTimeCallBack();
        m_uiTextAniTip.KillAni();
    }

}
