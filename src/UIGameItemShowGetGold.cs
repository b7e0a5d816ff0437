/*
 * Animates one digit image as a rolling counter: Set or SetLuckyNum starts cycling through the
 * digits 0–9, Update shows the next digit about every 0.06 s, and once fChangeTime has passed
 * since the start the image settles on the final number. With random on, the digit order is
 * reshuffled through Util.RangeList at the start and each time the list wraps; SetLuckyNum keeps
 * the order 0–9 and can hold the first digit for an extra delay. The lucky flag chooses which
 * sprite table the digits come from.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGameItemShowGetGold : MonoBehaviour
{
    private Image m_imgNum;

    private bool m_bInited;

    /// <summary>
    /// Holds the digits 0–9, filled once by CheckInit; a reshuffle replaces it with the list
    /// returned by Util.RangeList.
    /// </summary>
    List<int> m_liNum = new List<int>();

    private float m_fChangeTime;
    private int m_nFianlNum;
    private float m_fStartTime;
    private float m_fLastChangeTime;
    private float m_fChangeTimeDelta = 0.06f;
    private bool m_bStartChange;
    private int m_nCurNumID;
    private bool m_bLuckyNum;
    private bool m_bRandon = true;
    private float m_fDelayTime;

    private void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_imgNum = transform.GetComponent<Image>();

        if (m_liNum == null)
        {
            m_liNum = new List<int>();
        }

        for (int i = 0; i < 10; i++)
        {
            m_liNum.Add(i);
        }
    }

    public void Set(int nFinalNum, float fChangeTime, bool bRandom = true, bool bLuckyNum = false)
    {
        CheckInit();

        m_nFianlNum = nFinalNum;
        m_fChangeTime = fChangeTime;
        m_bRandon = bRandom;
        m_bLuckyNum = bLuckyNum;

        if (m_bRandon)
        {
            m_liNum = Util.RangeList(m_liNum);
        }

        Util.ToJsonStr(m_liNum);

        m_nCurNumID = 0;
        // Shows the first digit at once instead of waiting for the first Update interval.
        ChangeNum();

        m_fStartTime = Time.time;
        m_bStartChange = true;
    }

    public void SetLuckyNum(int nFinalNum, float fChangeTime,float fDelayTime,bool bLuckyNum = false)
    {
        CheckInit();

        m_nFianlNum = nFinalNum;
        m_fChangeTime = fChangeTime;
        m_bRandon = false;
        m_bLuckyNum = bLuckyNum;
        m_fDelayTime = fDelayTime;

        if (m_bRandon)
        {
            m_liNum = Util.RangeList(m_liNum);
        }

        Util.ToJsonStr(m_liNum);

        m_nCurNumID = 0;
        ChangeNum();

        m_fStartTime = Time.time;
        m_bStartChange = true;
    }

    void Update()
    {
        // Both the next step and the end wait for the 0.06 s interval, so the final number can
        // appear up to one interval late; e.g. an fChangeTime of 1 s shows roughly 16 digits.
        if (m_bStartChange && Time.time - m_fLastChangeTime > m_fChangeTimeDelta)
        {
            if (Time.time - m_fStartTime > m_fChangeTime)
            {
                EndChange();
            }
            else
            {
                ChangeNum();
            }
        }
    }

    private void ChangeNum()
    {
        // Adding the delay pushes the next change later; it is added on the first change only.
        m_fLastChangeTime = Time.time + m_fDelayTime;
        m_fDelayTime = 0f;
        // After all ten digits have been shown, the index wraps to 0.
        if (m_nCurNumID >= m_liNum.Count)
        {
            m_nCurNumID = 0;
            if (m_bRandon)
            {
                m_liNum = Util.RangeList(m_liNum);
            }
            Util.ToJsonStr(m_liNum);
        }

        ChangeNumSprite(m_liNum[m_nCurNumID]);

        m_nCurNumID++;
    }

    private void EndChange()
    {
        m_bStartChange = false;
        ChangeNumSprite(m_nFianlNum);
    }

    /// <summary>
    /// nNum is looked up by its decimal string, so it must be a key in the chosen sprite table; the
    /// roll itself only uses 0–9.
    /// </summary>
    private void ChangeNumSprite(int nNum)
    {

        if (m_bLuckyNum)
        {
            Util.MatchingSpriteFromDty(m_imgNum, nNum.ToString(), AssetsLoadCtr.s_dtyLuckyRingNum);
        }
        else
        {
            Util.MatchingSpriteFromDty(m_imgNum, nNum.ToString(), AssetsLoadCtr.s_dtyColorRingNum);
        }
    }
}
