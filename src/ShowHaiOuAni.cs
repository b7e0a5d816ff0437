/*
 * Loops each transform in m_trYu through hidden and shown phases, each with its own ShowAni
 * coroutine staggered by 3 s per index. Each cycle waits a random 4 to 6 s, maybe shows the object
 * with a random mirror and heading, holds for m_fHoldTime, hides it and starts again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 海鸥动画.
/// </summary>
public class ShowHaiOuAni : MonoBehaviour
{
    public Transform[] m_trYu;
    public float m_fMinTime = 4.0f;
    public float m_fMaxTime = 6.0f;
    // 出现存在时间
    public float m_fHoldTime = 18.0f;

    void Start()
    {
        for (int i = 0; i < m_trYu.Length; i++) 
        {
            if (null != m_trYu[i]) 
            {
                m_trYu[i].gameObject.SetActive(false);
                float fDealy = 3 * i;
                StartCoroutine(ShowAni(m_trYu[i], fDealy, (0 == i)));
            }
        }
    }

    private IEnumerator ShowAni(Transform trGo, float fDelay, bool bForceShow) 
    {
        bool bShow = true;
        // 强制第一个出现
        if (!bForceShow)
        {
            // Integer range 0..99, so only 51..99 show, 49 of 100 outcomes. Index 0 always shows.
            bShow = Random.Range(0, 100) > 50;
        }

        yield return new WaitForSeconds(fDelay + Random.Range(m_fMinTime, m_fMaxTime));

        if (bShow)
        {
            // 反向看,顺序看
            trGo.localScale = new Vector3(Mathf.Sign(Random.Range(-1, 1)), 1, Mathf.Sign(Random.Range(-1, 1)));
            trGo.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
            trGo.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(m_fHoldTime);

        // 隐藏继续循环
        trGo.gameObject.SetActive(false);
        StartCoroutine(ShowAni(trGo, 0, bForceShow));
    }
}
