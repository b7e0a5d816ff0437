/*
 * Drives an overlay with a background, a prop image with an inner icon, a click area, a skip
 * button, a finger pointer and two animated tip panels, all found by child name on first use. Both
 * buttons feed one OnClick handler. The click callback can fire on every tap, while the skip
 * callback fires only once. The finger and the second tip can be placed by world position, with
 * their local depth forced back to zero. A one-shot timer can run its own callback and, if asked,
 * the click callback once. Reset hides everything, stops the timer and both text animations, and
 * drops the skip callback.
 */
using UnityEngine;

using UnityEngine.UI;

using System;

public class UIItemXSYDModel3 : UIXSYDModelBase
{
    Image m_imgBg;
    Image m_imgProp;
    Image m_imgIcon;
    Button m_btnSkip;
    Button m_btnClick;
    RectTransform m_rtrPanelFinger;
    RectTransform m_rtrPanelTip;
    Text m_txTip;
    UITextAni m_uiTextAniTip;
    RectTransform m_rtrPanelTip2;
    Text m_txTip2;
    UITextAni m_uiTextAniTip2;

    bool m_bInited = false;
    /// <summary>
    /// The m_bInited guard is set before the lookups, so the two button listeners are each added
    /// only once.
    /// </summary>
    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;

        m_imgBg = transform.FindChild("ImageBg").GetComponent<Image>();
        m_imgProp = transform.FindChild("ImageProp").GetComponent<Image>();
        m_imgIcon = m_imgProp.transform.FindChild("ImageIcon").GetComponent<Image>();
        m_btnClick = transform.FindChild("ButtonClick").GetComponent<Button>();
        m_rtrPanelFinger = transform.FindChild("PanelFinger").GetComponent<RectTransform>();
        m_rtrPanelTip = transform.FindChild("PanelTip").GetComponent<RectTransform>();
        m_txTip = m_rtrPanelTip.FindChild("Text").GetComponent<Text>();
        m_uiTextAniTip = Util.AddAnyComponent<UITextAni>(m_txTip.gameObject);
        m_rtrPanelTip2 = transform.FindChild("PanelTip2").GetComponent<RectTransform>();
        m_txTip2 = m_rtrPanelTip2.FindChild("Text").GetComponent<Text>();
        m_uiTextAniTip2 = Util.AddAnyComponent<UITextAni>(m_txTip2.gameObject);

        m_btnClick.onClick.AddListener(delegate
        {
            OnClick(m_btnClick);
        });

        m_btnSkip = transform.FindChild("ButtonSkip").GetComponent<Button>();
        m_btnSkip.onClick.AddListener(delegate
        {
            OnClick(m_btnSkip);
        });

    }

    /// <summary>
    /// Tells the two buttons apart by reference. The click callback stays set after a tap, but the
    /// skip callback is cleared after it runs, so repeated taps on skip invoke it only once.
    /// </summary>
    void OnClick(Button btn)
    {
        if (m_btnClick == btn)
        {
            if (AcClickCallBack != null)
            {
                AcClickCallBack();
            }
        }
        else if (m_btnSkip == btn)
        {
            if (AcSkipCallBack != null)
            {
                AcSkipCallBack();
                AcSkipCallBack = null;
            }
        }

    }

    public void SetShowBg(bool bShowBg)
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(bShowBg);
    }

    /// <summary>
    /// The IDs are turned into strings to key the sprite tables; for example, nBigPropID 12 looks
    /// up "12". The prop sprite is loaded even when bShow is false, but the inner icon sprite is
    /// loaded only when bShowIcon is true.
    /// </summary>
    public void SetProp(bool bShow,bool bShowIcon, int nBigPropID, int nPropID, Vector2 v2Pos)
    {
        CheckInit();
        m_imgProp.gameObject.SetActive(bShow);
        m_imgProp.rectTransform.anchoredPosition = v2Pos;
        Util.MatchingSpriteFromDty(m_imgProp, nBigPropID.ToString(), AssetsLoadCtr.s_dtyGuidePropSp, false);
        m_imgIcon.gameObject.SetActive(bShowIcon);
        if(bShowIcon)
        {
            Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
        }
    }

    public void SetFinger(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelFinger.gameObject.SetActive(bShow);
        m_rtrPanelFinger.anchoredPosition = v2Pos;
    }

    /// <summary>
    /// Setting a world position can leave a nonzero local z under the parent. Zeroing it keeps the
    /// pointer in the parent's plane.
    /// </summary>
    public void SetFinger_WorldPos(bool bShow, Vector2 v2Pos)
    {
        CheckInit();
        m_rtrPanelFinger.gameObject.SetActive(bShow);
        m_rtrPanelFinger.transform.position = v2Pos;
        // z -->0
        Vector3 vec3 = m_rtrPanelFinger.transform.localPosition;
        vec3.z = 0;
        m_rtrPanelFinger.transform.localPosition = vec3;
    }

    public void SetTip(bool bShow, Vector2 v2Pos, string sText)
    {
        CheckInit();
        m_rtrPanelTip.gameObject.SetActive(bShow);
        m_rtrPanelTip.anchoredPosition = v2Pos;

        m_uiTextAniTip.PlayTextAni(sText);
    }

    public void SetTip2(bool bShow, Vector2 v2Pos, string sText)
    {
        CheckInit();
        m_rtrPanelTip2.gameObject.SetActive(bShow);
        m_rtrPanelTip2.anchoredPosition = v2Pos;

        m_uiTextAniTip2.PlayTextAni(sText);
    }

    /// <summary>
    /// Uses the same world-position placement and local z reset as SetFinger_WorldPos, then starts
    /// the second tip's animation whether or not the panel is shown.
    /// </summary>
    public void SetTip2_WorldPos(bool bShow, Vector2 v2Pos, string sText)
    {
        CheckInit();
        m_rtrPanelTip2.gameObject.SetActive(bShow);
        m_rtrPanelTip2.transform.position = v2Pos;
        // z -->0
        Vector3 vec3 = m_rtrPanelTip2.transform.localPosition;
        vec3.z = 0;
        m_rtrPanelTip2.transform.localPosition = vec3;

        m_uiTextAniTip2.PlayTextAni(sText);
    }

    System.Action AcClickCallBack = null;
    /// <summary>
    /// The callback is stored only when bShow is true, so hiding the button keeps any earlier
    /// callback.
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

    public void ClearClickCallBack()
    {
        this.AcClickCallBack = null;
    }

    System.Action AcSkipCallBack = null;
    /// <summary>
    /// The callback is stored whether or not the button is shown, and it replaces any earlier one.
    /// </summary>
    public void SetSkipButton(bool bShow, System.Action AcSkipCallBack)
    {
        CheckInit();
        m_btnSkip.gameObject.SetActive(bShow);
        this.AcSkipCallBack = AcSkipCallBack;
    }

    public void ClearSkipCallBack()
    {
        this.AcSkipCallBack = null;
    }


    bool m_bAutoHide = false;
    float m_fAutoHide;
    System.Action AcTimeCallBack = null;
    bool m_bCTimeClickCallBack;
    /// <summary>
    /// Any pending timer is cancelled before a new one is scheduled by method name, so only the
    /// latest delay counts.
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
    /// Runs the timer callback. Then, if bClickCallBack was set, it fires the click callback once
    /// and clears it.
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
    /// Clears the timer inline, with the same steps as ClearTimeCallBack, then also drops the skip
    /// callback. The click callback is left as set.
    /// </summary>
    public void Reset()
    {
        CheckInit();
        m_imgBg.gameObject.SetActive(false);
        m_imgProp.gameObject.SetActive(false);
        m_imgIcon.gameObject.SetActive(false);
        m_btnClick.gameObject.SetActive(false);
        m_btnSkip.gameObject.SetActive(false);
        m_rtrPanelFinger.gameObject.SetActive(false);
        m_rtrPanelTip.gameObject.SetActive(false);
        m_rtrPanelTip2.gameObject.SetActive(false);
        this.m_bAutoHide = false;
        this.CancelInvoke("TimeCallBack");
        this.AcTimeCallBack = null;
        m_uiTextAniTip.KillAni();
        m_uiTextAniTip2.KillAni();

        this.AcSkipCallBack = null;
    }
}
