/*
 * Plays a pop-in from 0.3 to full scale with an overshooting ease each time the object is enabled.
 * The tween is built once with auto-kill off so it can be restarted; it is paused on disable and
 * killed on destroy.
 */
using UnityEngine;

using DG.Tweening;

public class TweenAni : MonoBehaviour
{
    bool m_bInited;

    Tweener m_twShow1;

    void Awake()
    {
        Init();
    }
    private void OnEnable()
    {
        // Awake has already run Init by the first enable, so this call returns at once.
        Init();
        if (m_twShow1 != null)
        {
            m_twShow1.Restart(true);
        }
    }
    private void OnDisable()
    {
        if (m_twShow1 != null)
        {
            m_twShow1.Pause();
        }
    }
    void Init()
    {
        if (m_bInited)
            return;
        m_bInited = true;
        CreateTween1();
    }

    public void CreateTween1()
    {
        Vector3 v3CurScale = new Vector3(0.3f, 0.3f, 1f);
        Vector3 v3MovedScale = new Vector3(1, 1, 1);

        transform.localScale = v3CurScale;

        float fAniTime = 0.3f;

        m_twShow1 = transform.DOScale(v3MovedScale, fAniTime).SetEase(Ease.OutBack);
        m_twShow1.SetAutoKill(false);
    }


    void OnDestroy()
    {
        if(m_twShow1 != null)
        {
            m_twShow1.Kill(false);
            m_twShow1 = null;
        }
    }
}
