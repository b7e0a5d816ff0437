/*
 * Each click of the Button on this object shrinks it to 60% of its Awake scale and back in two
 * 0.08 s yoyo loops, then snaps it to that scale. The tween is created once, kept alive and
 * restarted on every click.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIButtonAni : MonoBehaviour
{
    private Vector3 m_v3OriScale;
    private Tweener m_tween;

    void Awake()
    {
        m_v3OriScale = transform.localScale;
        transform.GetComponent<Button>().onClick.AddListener(()=>{
            OnClick();
        });
    }
    private void OnClick()
    {
        if(m_tween==null)
        {
            m_tween = transform.DOScale(m_v3OriScale*0.6f, 0.08f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                transform.localScale = m_v3OriScale;
            });
            m_tween.SetAutoKill(false);
        }
        m_tween.Restart(true);
    }

    void OnDestroy()
    {
        if(m_tween!=null)
        {
            m_tween.Kill(false);
            m_tween = null;
        }
    }
}
