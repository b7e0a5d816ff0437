/*
 * Starts route recording on every child of m_trFishFather, optionally one at a time with a delay,
 * and logs once all of them have reported completion through DoneCallBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneScenePath : MonoBehaviour
{
    public Transform m_trFishFather;

    private GetRouteByPoint[] m_aGetRouteByPoint;
    private int m_iPathCount;

    private int m_iDoneCount;
    public bool m_bStart;

    void Start()
    {
        m_iPathCount = m_trFishFather.childCount;
        m_aGetRouteByPoint = new GetRouteByPoint[m_iPathCount];
        for (int i = 0; i < m_iPathCount; i++)
        {
            m_aGetRouteByPoint[i] = m_trFishFather.GetChild(i).GetComponent<GetRouteByPoint>();
        }

    }

    private void Update()
    {
        if (m_bStart)
        {
            // Ticking m_bStart in the inspector starts one run, and clearing the flag first makes
            // it fire only once.
            m_bStart = false;
            StartGetPath();
        }
    }

    public void StartGetPath(float fDelay = 0f)
    {
        m_iDoneCount = 0;
        StartCoroutine(StartGetPathInOrder(fDelay));
    }

    private IEnumerator StartGetPathInOrder(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        for (int i = 0; i < m_iPathCount; i++)
        {
            m_aGetRouteByPoint[i].StartRun(DoneCallBack);
            // With a zero delay all runs start in the same pass. A positive delay waits that long
            // before the first run and again between runs.
            if (fDelay > 0f)
            {
                yield return new WaitForSeconds(fDelay);
            }
        }
    }

    private void DoneCallBack()
    {
        m_iDoneCount++;
        if (m_iDoneCount >= m_iPathCount)
        {
            Debug.Log("All Path Done");
        }
    }
}
