/*
 * Moves its object along a quadratic Bézier curve from a start to a target once a wait has passed,
 * stepped by Update each frame. Init must come first: it fixes the curve and puts the object at
 * the start, and before it Update does nothing. On arrival the complete callback fires and, if
 * AutoDestroy asked for it, the object is destroyed after its delay.
 */
using System;
using UnityEngine;

/// <summary>
/// 曲线移动：等待一段时间后沿弧线（二次贝塞尔）从起点飞到终点，iSign 决定弧线弯向哪一侧
/// </summary>
public class CurveMove : MonoBehaviour
{
    private Vector3 m_v3Start;
    private Vector3 m_v3Control;
    private Vector3 m_v3Target;
    private float m_fMoveTime;
    private float m_fWaitTime;
    private float m_fTime;
    private bool m_bMoving;
    private bool m_bStarted;
    private bool m_bAutoDestroy;
    private float m_fDestroyDelay;
    private Action m_AcOnStartMove;
    private Action m_AcOnComplete;

    public void Init(Vector3 v3Start, Vector3 v3Target, float fMoveTime, float fWaitTime, int iSign)
    {
        m_v3Start = v3Start;
        m_v3Target = v3Target;
        m_fMoveTime = fMoveTime;
        m_fWaitTime = fWaitTime;
        Vector3 v3Dis = v3Target - v3Start;
        Vector3 v3Side = new Vector3(-v3Dis.y, v3Dis.x, 0).normalized;
        // The control point sits off the midpoint by a quarter of the distance, to the left of the
        // direction for iSign 1 and to the right for any other value; e.g. start (0,0) and target
        // (4,0) give control (2,1) or (2,-1).
        m_v3Control = (v3Start + v3Target) * 0.5f + v3Side * (v3Dis.magnitude * 0.25f * (iSign == 1 ? 1 : -1));
        m_fTime = 0;
        m_bStarted = false;
        m_bMoving = true;
        transform.position = v3Start;
    }

    /// <summary>
    /// 到达后是否在 fDelay 秒后销毁自己的物体
    /// </summary>
    public void AutoDestroy(bool bAutoDestroy, float fDelay)
    {
        m_bAutoDestroy = bAutoDestroy;
        m_fDestroyDelay = fDelay;
    }

    public void OnSatrtMove(Action AcOnStartMove)
    {
        m_AcOnStartMove = AcOnStartMove;
    }

    public void OnComplete(Action AcOnComplete)
    {
        m_AcOnComplete = AcOnComplete;
    }

    private void Update()
    {
        if (!m_bMoving) return;
        m_fTime += Time.deltaTime;
        if (m_fTime < m_fWaitTime) return;
        if (!m_bStarted)
        {
            m_bStarted = true;
            if (m_AcOnStartMove != null) m_AcOnStartMove();
        }
        // A move time of zero or less jumps straight to t = 1, the target.
        float t = m_fMoveTime > 0 ? Mathf.Clamp01((m_fTime - m_fWaitTime) / m_fMoveTime) : 1f;
        float u = 1 - t;
        // At t = 0.5 the weights are 0.25, 0.5 and 0.25, so the example curve passes (2,0.5).
        transform.position = m_v3Start * (u * u) + m_v3Control * (2 * u * t) + m_v3Target * (t * t);
        if (t >= 1f)
        {
            m_bMoving = false;
            if (m_AcOnComplete != null) m_AcOnComplete();
            if (m_bAutoDestroy && gameObject) Destroy(gameObject, m_fDestroyDelay);
        }
    }
}
