/*
 * Repeatedly shows m_trYu at a random child of m_trPos. Each cycle waits 4 to 6 s, copies that
 * child's local position and rotation, shows the object for m_fHoldTime, hides it and starts
 * again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 展示热点鱼.
/// </summary>
public class ShowYuAni : MonoBehaviour
{
    public Transform m_trYu;
    public Transform m_trPos;
    public float m_fMinTime = 4.0f;
    public float m_fMaxTime = 6.0f;
    public float m_fHoldTime = 2.0f;

    void Start()
    {
        m_trYu.gameObject.SetActive(false);
        m_trPos.gameObject.SetActive(false);
        StartCoroutine(ShowAni());
    }

    private IEnumerator ShowAni() 
    {
        yield return new WaitForSeconds(Random.Range(m_fMinTime, m_fMaxTime));

        m_trYu.gameObject.SetActive(false);
        // 随机挑选点
        int nChildCount = m_trPos.childCount;

        // With no children the object reappears at its last position. The integer Random.Range
        // excludes its upper bound, so any index from 0 to count - 1 can be picked.
        if (nChildCount > 0) 
        {
            Transform trChild = m_trPos.GetChild(Random.Range(0, nChildCount));
            m_trYu.localPosition = trChild.localPosition;
            m_trYu.localRotation = trChild.localRotation;
        }
        
        m_trYu.gameObject.SetActive(true);
        yield return new WaitForSeconds(m_fHoldTime);

        m_trYu.gameObject.SetActive(false);
        StartCoroutine(ShowAni());
    }
}
