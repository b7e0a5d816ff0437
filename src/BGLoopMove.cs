/*
 * Scrolls one background layer left without end, using two copies of its first child. CkeckInit
 * clones that child to make the second copy, and StartMove places the copies one width plus a gap
 * apart. Update then moves both copies each frame while started. A copy that passes one width left
 * of the origin jumps forward by two widths plus two gaps, which puts it right behind the other
 * copy.
 */
using UnityEngine;

public class BgLoopMove : MonoBehaviour
{
    private bool m_bStarted = false;
    private bool m_bInited = false;

    private Transform[] m_trChildItem; //连续两个背景图

    Vector3 m_v3NowBg1Pos = Vector3.zero;
    Vector3 m_v3NowBg2Pos = Vector3.zero;
    Vector3 m_v3MovePer = Vector3.zero;
    private float m_fBgLength;
    private float m_fIntervalDis;
    private float m_fSpeed;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bStarted)
        {
            UpdatePos();
        }
    }

    /// <summary>
    /// Calling this again fills only slots that are still empty, so the clone is created once.
    /// </summary>
    private void CkeckInit()
    {
        if (null == m_trChildItem)
            m_trChildItem = new Transform[2];

        if (null == m_trChildItem[0] && transform.childCount > 0)
            m_trChildItem[0] = transform.GetChild(0);

        if (null == m_trChildItem[1] && null != m_trChildItem[0])
        {
            GameObject bg = GameObject.Instantiate(m_trChildItem[0].gameObject);
            m_trChildItem[1] = bg.transform;
            m_trChildItem[1].SetParent(m_trChildItem[0].parent);
            m_trChildItem[1].localScale = m_trChildItem[0].localScale;
            m_trChildItem[1].localPosition = m_trChildItem[0].localPosition;
            bg.SetActive(true);
        }
    }

    public void Pause(bool bPause)
    {
        m_bStarted = bPause;
    }

    public void StartMove(float fSpeed, float fIntervalDis)
    {
        CkeckInit();

        Vector3 v3Scale = m_trChildItem[0].localScale;
        Vector3 v3Bg1Pos = m_trChildItem[0].localPosition;
        v3Bg1Pos.x = 0;
        Vector3 v3Bg2Pos = m_trChildItem[1].localPosition;
        // The width is taken from the first copy's local X scale. Example: scale 100 and gap -0.3
        // put the second copy at x = 99.7, slightly overlapping the first.
        v3Bg2Pos.x = v3Scale.x * 1 + fIntervalDis;

        m_trChildItem[0].localPosition = v3Bg1Pos;
        m_trChildItem[1].localPosition = v3Bg2Pos;
        m_fBgLength = v3Scale.x;
        m_fIntervalDis = fIntervalDis;
        m_fSpeed = fSpeed;
        m_bStarted = true;
    }

    private void UpdatePos()
    {
        if (m_trChildItem != null)
        {
            if (m_trChildItem[0] != null && m_trChildItem[1] != null)
            {
                // The move is scaled by Time.deltaTime, so the speed is in local units per second.
                m_v3MovePer.x = -m_fSpeed * Time.deltaTime;
                m_v3NowBg1Pos = m_trChildItem[0].localPosition + m_v3MovePer;
                // Example with width 100 and gap -0.3: once x drops below -100, it gains 199.4 and
                // ends up 99.7 to the right of the other copy, keeping the same spacing.
                if (m_v3NowBg1Pos.x < -m_fBgLength * 1)
                    m_v3NowBg1Pos.x += m_fBgLength * 2 + m_fIntervalDis * 2;

                m_v3NowBg2Pos = m_trChildItem[1].localPosition + m_v3MovePer;
                if (m_v3NowBg2Pos.x < -m_fBgLength * 1)
                    m_v3NowBg2Pos.x += m_fBgLength * 2 + m_fIntervalDis * 2;

                m_trChildItem[0].localPosition = m_v3NowBg1Pos;
                m_trChildItem[1].localPosition = m_v3NowBg2Pos;
            }
        }
    }
}
