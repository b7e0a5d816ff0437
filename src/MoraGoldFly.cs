using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class MoraGoldFly : MonoBehaviour
{
    void OnDestroy()
    {
        if (m_twMove != null)
        { 
            m_twMove.Kill();
            m_twMove = null;
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    private Action AcMoveDoneCallBack;
    private Tweener m_twMove;
    public void Set(float fDelay, Vector3 v3TargetPos, float fTime, Ease ease, bool bAutoDestroy, Action AcMoveDoneCallBack)
    {
        // Coroutines cannot start on an inactive object, so it is destroyed at once and the
        // callback is never run.
        if (!gameObject.activeInHierarchy)
        {
            Debug.Log("对象不可见，直接销毁");
            Destroy(gameObject);
            return;
        }

        // Stored in a field because the move finishes later, from a tween callback or after the
        // delay.
        this.AcMoveDoneCallBack = AcMoveDoneCallBack;

        if (fDelay > 0)
        { 
            StartCoroutine(IEDelayMove(fDelay, v3TargetPos, fTime, ease, bAutoDestroy));
        }
        else
        {
            Move(v3TargetPos, fTime, ease, bAutoDestroy);
        }
    }

    private IEnumerator IEDelayMove(float fDelay, Vector3 v3TargetPos, float fTime, Ease ease, bool bAutoDestroy)
    {
        yield return new WaitForSeconds(fDelay);

        Move(v3TargetPos, fTime, ease, bAutoDestroy);
    }

    private void Move(Vector3 v3TargetPos, float fTime, Ease ease, bool bAutoDestroy)
    {
        // When already at the target, no tween is made and MoveDone runs at once, inside this
        // call.
        if (transform.position != v3TargetPos)
        {
            m_twMove = transform.DOMove(v3TargetPos, fTime).SetEase(ease).OnComplete(() =>
            {
                MoveDone(bAutoDestroy);
            });
        }
        else
        {
            MoveDone(bAutoDestroy);
        }
    }

    private void MoveDone(bool bAutoDestroy)
    {
        if (AcMoveDoneCallBack != null)
        {
            AcMoveDoneCallBack();
        }

        if (bAutoDestroy)
        {
            Destroy(gameObject);
        }
    }
}
