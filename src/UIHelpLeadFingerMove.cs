/*
 * Plays a looping finger slide between two child markers while the object is active, with no other
 * controls. The tween is built once during the first Awake. Each enable restarts it from the start
 * marker and each disable rewinds it, so the finger begins from the same place every time it
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIHelpLeadFingerMove : MonoBehaviour
{
    bool m_bInited = false;
    Transform m_trHand;
    Transform m_trPosHandStart;
    Transform m_trPosHandEnd;

    DG.Tweening.Tweener m_twHand = null;

    void Awake()
    {
        CkeckInit();
    }

    void OnEnable()
    {
        CkeckInit();

        if (m_twHand != null)
        {
            m_twHand.Restart();
        }
    }

    void OnDisable()
    {
        if (m_twHand != null)
        {
            // Rewinding puts the finger back at the start position while it is hidden, so the next
            // OnEnable restarts cleanly.
            m_twHand.Rewind();
        }
    }

    void CkeckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_trHand = transform.FindChild("ImageFinger");
        m_trPosHandStart = transform.FindChild("PosStart");
        m_trPosHandEnd = transform.FindChild("PosEnd");
        CreateAni();
    }

    void CreateAni()
    {
        m_trHand.transform.localPosition = m_trPosHandStart.localPosition;
        m_twHand = m_trHand.DOLocalMove(m_trPosHandEnd.localPosition, 2).SetEase(Ease.InOutQuad);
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

    void OnDestroy()
    {
        KillTween();
    }
}
