/*
 * Shows one jellyfish effect over and over. A coroutine waits a random cooldown, builds the prefab
 * under this object the first time only, drops it at a random x, keeps it visible for m_fStayTime
 * seconds, hides it, then starts a fresh run of itself.
 */
using System;
using System.Collections;
using UnityEngine;
using Torbedex.Util;
using Random = UnityEngine.Random;

public class EffectsShuiMuCtr : MonoBehaviour {

    public static EffectsShuiMuCtr instance;
    private GameObject m_goShuiMu;
    public Vector2 m_v2ShuiMuCDRange;
    public Vector2 m_v2ShuiMuXRange;
    private float m_fStayTime = 16;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        StartCoroutine(ShowShuiMu());
    }

    IEnumerator ShowShuiMu()
    {
        float fCD = Random.Range(m_v2ShuiMuCDRange.x, m_v2ShuiMuCDRange.y);
        // The wait never drops below the stay time: a draw of 10 with a stay of 16 waits 16
        // seconds.
        if (fCD < m_fStayTime) {
            fCD = m_fStayTime;
        }
        yield return new WaitForSeconds(fCD);
        if (!m_goShuiMu)
        {
            m_goShuiMu = GameObject.Instantiate(AssetsLoadCtr.GetPrefab("Game/ShuiMu"));
            m_goShuiMu.transform.SetParent(transform);
            m_goShuiMu.transform.localScale = Vector3.one;
        }
        Vector3 v3Pos = m_goShuiMu.transform.position;
        v3Pos.x = Random.Range(m_v2ShuiMuXRange.x, m_v2ShuiMuXRange.y);
        m_goShuiMu.transform.position = v3Pos;
        m_goShuiMu.SetActive(true);
        yield return new WaitForSeconds(m_fStayTime);
        m_goShuiMu.SetActive(false);

        StartCoroutine(ShowShuiMu());
    }
}
