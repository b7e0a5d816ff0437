/*
 * Plaza-loading panel with a numeric progress text and a row of dots that light up one after
 * another. StartLoad zeroes the text, resets every dot to the normal sprite and starts
 * ChangeSprite repeating every 0.3 seconds. Hide and OnDestroy stop that repetition. Dot sprites
 * are looked up by the keys "0" and "1" in the shared dot sprite dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;

/// <summary>
/// UILoadPanelPlazaLoad
/// </summary>
public class UILoadPanelPlazaLoad : UIPanelBase
{
    public static UILoadPanelPlazaLoad instance;

    Transform m_trSelfPanel;

    Text m_txProgress;
    Text m_txTip;

    float m_fChangeTipTimeDelta = 3;

    int m_nCurSpId = 0;
    int m_nLastSpId = 0;
    List<Image> m_liSpDot = new List<Image>();

    string m_sSpDotNormal = "0";
    string m_sSpDotLight = "1";
    void Awake()
    {
        instance = this;

        m_trSelfPanel = this.transform.FindChild("PanelPlazaLoad");
        SetSelfAndContent(m_trSelfPanel, null, EmShowType.None, Ease.Linear);

        m_txProgress = m_trSelfPanel.FindChild("PanelLoadingText").FindChild("TextProgress").GetComponent<Text>(); ;

        Transform trDots = m_trSelfPanel.FindChild("PanelLoadingpic");
        m_liSpDot.Clear();
        // Each direct child of PanelLoadingpic becomes one dot, in hierarchy order.
        foreach (Transform tr in trDots)
        {
            m_liSpDot.Add(tr.GetComponent<Image>());
        }

        Hide();
    }


    public void StartLoad()
    {
        SetProgress(0);
        ResetSprite();
        // The dot cursor is not reset here, so a restart continues from the dot after the last one
        // lit.
        InvokeRepeating("ChangeSprite", 0, 0.3f);
       
    }

    public void SetProgress(float fProgress)
    {
        // Shows the whole number only, with no percent sign; 0.376 shows 37.
        m_txProgress.text = ((int)(fProgress * 100)).ToString();
    }


    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
        CancelInvoke("ChangeSprite");
    }

    void ChangeTip()
    {
        if (AssetsLoadCtr.s_liLoadTipText.Count > 0)
        {
            int id = UnityEngine.Random.Range(0, AssetsLoadCtr.s_liLoadTipText.Count);
            m_txTip.text = AssetsLoadCtr.s_liLoadTipText[id];
        }
    }

    void OnDestroy()
    {
        CancelInvoke("ChangeSprite");
    }

    void ResetSprite()
    {
        for(int i = 0; i < m_liSpDot.Count; i++)
        {
            Util.MatchingSpriteFromDty(m_liSpDot[i], m_sSpDotNormal, AssetsLoadCtr.s_dtyResLoadDotSp);
        }
         
    }

    void ChangeSprite()
    {
        // Wraps the cursor so the lit dot cycles: with three dots it goes 0, 1, 2, 0, and each
        // step returns the previously lit dot to normal.
        if (m_nCurSpId >= m_liSpDot.Count)
        {
            m_nCurSpId = 0;
        }
        if (m_nCurSpId >= 0 && m_nCurSpId < m_liSpDot.Count)
        {
            if (m_nLastSpId >= 0 && m_nLastSpId != m_nCurSpId && m_nLastSpId < m_liSpDot.Count)
            {
                Util.MatchingSpriteFromDty(m_liSpDot[m_nLastSpId], m_sSpDotNormal, AssetsLoadCtr.s_dtyResLoadDotSp);
            }
            m_nLastSpId = m_nCurSpId;

            Util.MatchingSpriteFromDty(m_liSpDot[m_nCurSpId], m_sSpDotLight, AssetsLoadCtr.s_dtyResLoadDotSp);
        }
        m_nCurSpId++;

    }
}
