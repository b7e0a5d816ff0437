/*
 * Game-loading panel with a fill bar, a percentage label that travels with the fill edge, a random
 * tip and a randomly chosen fish sprite. Awake caches the child widgets and the bar width, hides
 * the panel and sets the sprite. UILoad then calls StartLoad once and SetProgress repeatedly with
 * a fraction from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;

/// <summary>
/// UILoadPanelGameLoad
/// </summary>
public class UILoadPanelGameLoad : UIPanelBase
{
    /// <summary>
    /// Set in Awake; the last instance to wake is the one other code reaches.
    /// </summary>
    public static UILoadPanelGameLoad instance;

    Transform m_trSelfPanel;

    Image m_imgFish;
    Image m_imgProgress;
    Vector2 m_v2TextProgressPos = Vector2.zero;
    Text m_txPropgress;
    Text m_txTip;

    RectTransform m_rtrTextProgressPos;

    float m_fImgProgressWidth = 0;
    float m_fChangeTipTimeDelta = 3;

    GameObject m_goTipBg;
    int m_nCurSpId = 0;
    void Awake()
    {
        instance = this;

        m_trSelfPanel = this.transform.FindChild("PanelGameLoad");
        SetSelfAndContent(m_trSelfPanel, null, EmShowType.None, Ease.Linear);

        m_imgFish = m_trSelfPanel.FindChild("ImageFish").FindChild("ImageFish").GetComponent<Image>();
        m_imgProgress = m_trSelfPanel.FindChild("ImageProgress").GetComponent<Image>();
        m_txPropgress = m_trSelfPanel.FindChild("TextProgress").GetComponent<Text>();
        m_txTip = m_trSelfPanel.FindChild("TextTip").GetComponent<Text>();
        m_rtrTextProgressPos = m_txPropgress.GetComponent<RectTransform>();
        m_v2TextProgressPos = m_rtrTextProgressPos.anchoredPosition;
        m_fImgProgressWidth = m_imgProgress.GetComponent<RectTransform>().sizeDelta.x;
        m_goTipBg = m_trSelfPanel.FindChild("ImageTipBg").gameObject;

        Hide();
        ChangeSprite();
    }


    public void StartLoad()
    {
        SetProgress(0);
        ChangeTip();

    }

    public void SetProgress(float fProgress)
    {
        m_imgProgress.fillAmount = fProgress;
        // The percentage is truncated, so 0.999 shows 99%.
        m_txPropgress.text = (int)(fProgress* 100) + "%";

        // The label's x runs from -width/2 at 0 to +width/2 at 1; a 400-wide bar at 0.25 gives
        // -200 + 100 = -100.
        m_v2TextProgressPos.x = -m_fImgProgressWidth * 0.5f + fProgress * m_fImgProgressWidth;

        m_rtrTextProgressPos.anchoredPosition = m_v2TextProgressPos;
    }

      public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
    }

    void ChangeTip()
    {
        if (AssetsLoadCtr.s_liLoadTipText.Count > 0)
        {
           // The int Random.Range excludes its upper bound, so the index always falls inside the
           // list.
           int id = UnityEngine.Random.Range(0, AssetsLoadCtr.s_liLoadTipText.Count);
            m_txTip.text = AssetsLoadCtr.s_liLoadTipText[id];
        }
    }

    void OnDestroy()
    {
    }

    void ChangeSprite()
    {
        List<Sprite> li = new List<Sprite>(AssetsLoadCtr.s_dtyResLoadFishSp2.Values);
        if (li.Count > 0)
        {
          // The sprite shown is the first element of the list returned by Util.RangeList.
          List<Sprite> liRange = Util.RangeList(li);
          m_imgFish.sprite = liRange[0];
        }

    }
}
