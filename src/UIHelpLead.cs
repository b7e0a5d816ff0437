/*
 * Shows a guide overlay with a finger image that slides from one child marker to another, plus a
 * button that closes it. Show stores a one-shot callback, can schedule an automatic Hide, and
 * starts the looping slide. Pressing the button cancels that schedule, hides the overlay and then
 * runs the callback. Hide stops the slide and, after SetHideDestroy(true), destroys the whole
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIHelpLead : MonoBehaviour
{
    bool m_bInited = false;
    Transform m_trHand;
    Transform m_trPosHandStart;
    Transform m_trPosHandEnd;
    Button m_btnKnow = null;

    float m_fAutoHideTime = 0f;
    Action AcClickCallBack = null;

    DG.Tweening.Tweener m_twHand = null;

    bool m_bHideDestroy = false;

    /// <summary>
    /// Finds the child objects and wires the button on first use only, so Show, Hide and
    /// SetHideDestroy can each be called first in any order.
    /// </summary>
    void CkeckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_trHand = transform.FindChild("ImageFinger");
        m_trPosHandStart = transform.FindChild("PosStart");
        m_trPosHandEnd = transform.FindChild("PosEnd");

        m_btnKnow = transform.FindChild("PanelTip/ButtonKnow").GetComponent<Button>();

        m_btnKnow.onClick.AddListener(()=> { OnClick(m_btnKnow); });

    }

    void OnClick(Button btn)
    {

        if (btn == m_btnKnow)
        {
            // Stops a pending automatic Hide so it cannot fire after this manual close.
            CancelInvoke("Hide");
            Hide();
            if (AcClickCallBack != null)
            {
                Action acCallBack = AcClickCallBack;
                // The callback is cleared before use so it fires at most once per Show.
                AcClickCallBack = null;
                acCallBack();
            }
        }
    }

    public void Show(Action AcClickCallBack, float fTime = 0)
    {
        CkeckInit();
        this.gameObject.SetActive(true);

        this.AcClickCallBack = AcClickCallBack;
       
        m_fAutoHideTime = fTime;
        CancelInvoke("Hide");
        // A time of zero or less keeps the overlay up until the button is pressed.
        if (m_fAutoHideTime > 0)
        {
            Invoke("Hide", m_fAutoHideTime);
        }

        CreateAni();
    }

    public void Hide()
    {
        CkeckInit();
        this.gameObject.SetActive(false);
        KillTween();

        if (m_bHideDestroy)
        {
            GameObject.Destroy(this.gameObject);
        }

    }

    void CreateAni()
    {
        m_trHand.transform.localPosition = m_trPosHandStart.localPosition;
        // One-second eased move from the start marker to the end marker; with DOTween's default
        // restart looping, each repeat jumps back to the start.
        m_twHand = m_trHand.DOLocalMove(m_trPosHandEnd.localPosition, 1).SetEase(Ease.OutQuad);
        m_twHand.SetLoops(99999);
    }

    void KillTween()
    {
        if (m_twHand != null)
        {
            m_twHand.Kill();
            m_twHand = null;
        }
    }

    public void SetHideDestroy(bool bDestroy)
    {
        CkeckInit();
        m_bHideDestroy = bDestroy;
    }

    void OnDestroy()
    {
        KillTween();
    }
}
