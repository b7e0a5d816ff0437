/*
 * Plays holiday effects under this object. One second after Start, ShowEffect places one ribbon
 * prefab and starts ShowYanHuaEffect. That coroutine shows three firework objects one at a time
 * for 4 s each, creating each on its first turn, then pauses 3 to 5 s and starts itself again. The
 * name, position, angle and scale arrays are read by the same index, so entry i of each describes
 * one firework.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 播放节日特效.
/// </summary>
public class ShowHolidayEffect : MonoBehaviour
{
    // 特效参数
    private float m_fMinTime = 3.0f;
    private float m_fMaxTime = 5.0f;

    private float m_fHoldTime = 4.0f;

    // 特效名称
    private string[] m_sYanHuaName = new string[3]
    {
        "YanHua_Yellow",
        "YanHua_Blue",
        "YanHua_Green"
    };

    private Vector3[] m_v3YanHuaLocalPos = new Vector3[3]
    {
        new Vector3(-14.3f, 78.9f, -56.0f),
        new Vector3(-11.7f, 53.0f, -36.8f),
        new Vector3(37.5f, 81.9f, -56.1f)
    };

    private Vector3[] m_v3YanHuaLocalAngles = new Vector3[3]
    {
        new Vector3(-78.1f, 29.9f, 0),
        new Vector3(-126.9f, -148, 90),
        new Vector3(-106.47f, -90, 90),
    };

    private Vector3[] m_v3YanHuaLocalScale = new Vector3[3]
    {
        new Vector3(2, 2, 2),
        new Vector3(3, 3, 3),
        new Vector3(2, 2, 2),
    };

	// Use this for initialization
    void Start()
    {
        Invoke("ShowEffect", 1.0f);
    }

    private void ShowEffect() 
    {
        CreateNewYearEffectObj(transform);
        StartCoroutine(ShowYanHuaEffect(1.0f));
    }

    /// <summary>
    /// Created instances by slot. A slot whose prefab fails to load stays null and is tried again
    /// on the next pass.
    /// </summary>
    GameObject[] m_goYanHua = new GameObject[3];

    private IEnumerator ShowYanHuaEffect(float fDelayTime)
    {
        yield return new WaitForSeconds(fDelayTime);

        for (int i = 0; i < 3; i++ )
        {
            if (null == m_goYanHua[i])
            {
                m_goYanHua[i] = CreateYanHuaObj(i);
            }

            // Activates slot i and deactivates the other two, so at most one firework is on during
            // each 4 s hold.
            for (int j = 0; j < 3; j++ )
            {
                if (i == j)
                {
                    if (null != m_goYanHua[j])
                    {
                        m_goYanHua[j].SetActive(true);
                    }
                }
                else 
                {
                    if (null != m_goYanHua[j])
                    {
                        m_goYanHua[j].SetActive(false);
                    }
                }
            }

            // 显示指定时间
            yield return new WaitForSeconds(m_fHoldTime);
        }

        // The three holds take 12 s, and then this 3 to 5 s gap passes before the next pass.
        yield return new WaitForSeconds(Random.Range(m_fMinTime, m_fMaxTime));

        // Starts a fresh pass with no initial delay. The last firework stays active through the
        // gap until the next pass switches it off.
        StartCoroutine(ShowYanHuaEffect(0.0f));
    }

    private GameObject CreateYanHuaObj(int nID)
    {
        // Checks the slot against 3 and against every array's length, returning null for any other
        // index.
        if (nID >= 0 && nID < 3 && nID < m_sYanHuaName.Length && nID < m_v3YanHuaLocalPos.Length && nID < m_v3YanHuaLocalAngles.Length && nID < m_v3YanHuaLocalScale.Length)
        {
            return CreateObj(m_sYanHuaName[nID], m_v3YanHuaLocalPos[nID], m_v3YanHuaLocalAngles[nID], m_v3YanHuaLocalScale[nID]);
        }
        return null;
    }

    private GameObject CreateObj(string sName, Vector3 v3LocalPos, Vector3 v3LocalAngles, Vector3 v3LocalScale)
    {
        GameObject goObj = AssetsLoadCtr.GetPrefab("Plaza/" + sName);
        if (null != goObj)
        {
            GameObject go = GameObject.Instantiate(goObj) as GameObject;
            go.name = goObj.name;
            go.transform.SetParent(transform);
            go.transform.localPosition = v3LocalPos;
            go.transform.localEulerAngles = v3LocalAngles;
            go.transform.localScale = v3LocalScale;
            // Created inactive; ShowYanHuaEffect decides when each one is shown.
            go.SetActive(false);
            return go;
        }
        return null;
    }

    private void CreateNewYearEffectObj(Transform trParent)
    {
        GameObject goObj = AssetsLoadCtr.GetPrefab("Plaza/CaiDai");
        if (null != goObj)
        {
            GameObject go = GameObject.Instantiate(goObj) as GameObject;
            go.name = goObj.name;
            go.transform.SetParent(trParent);
            // Fixed local placement relative to trParent. The ribbon is created once, active, and
            // is never hidden here.
            go.transform.localPosition = new Vector3(-90f, 56f, 4.0f);
            go.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
            go.transform.localEulerAngles = new Vector3(-90f, 0, 0);
            go.gameObject.SetActive(true);
        }
    }
}
