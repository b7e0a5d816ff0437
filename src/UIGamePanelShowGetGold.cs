/*
 * Shows a gold amount as a row of per-digit items that animate to their values, then hide
 * themselves. Init finds or instantiates the panel and turns each child of "PanelRewardGold" into
 * a digit slot. Set assigns the digits and computes how long the panel stays up, and Show
 * schedules Hide after that time.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UIGamePanelShowGetGold : UIPanelBase
{
    static private UIGamePanelShowGetGold _instance;		//唯一实例

    static public UIGamePanelShowGetGold instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    private GameObject m_goSelfPanel;
    private Transform m_trPanelRewardGold;
    private float m_fBaseChangeTime = 0.3f;
    private float m_fChangeAddPerTime = 0.3f;
    /// <summary>
    /// Overwritten by Set; the 5-second default applies only when Show runs without a prior Set.
    /// </summary>
    private float m_fAutoHideTime = 5.0f;
    private float m_fBaseAutoHideTime = 2.0f;
    private List<UIGameItemShowGetGold> m_liItemShowGetGold = new List<UIGameItemShowGetGold>();

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private bool m_bInited = false;
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;
        Transform trPanelShowGetGold = transform.FindChild("PanelShowGetGold");
        if (trPanelShowGetGold == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Game/PanelShowGetGold");
            GameObject goShowGetGold = UnityEngine.Object.Instantiate(goPrefab) as GameObject;
            goShowGetGold.SetActive(false);
            goShowGetGold.name = "PanelShowGetGold";
            goShowGetGold.transform.SetParent(this.transform);
            goShowGetGold.transform.localScale = Vector3.one;

            RectTransform rtrt = goShowGetGold.GetComponent<RectTransform>();
            rtrt.anchorMin = new Vector2(0.5f, 0.5f);
            rtrt.anchorMax = new Vector2(0.5f, 0.5f);
            rtrt.sizeDelta = new Vector2(1284f, 742f);
            rtrt.anchoredPosition3D = new Vector3(0, 0, -400);
            trPanelShowGetGold = goShowGetGold.transform;
        }
        SetSelfAndContent(trPanelShowGetGold, null, EmShowType.None, Ease.Linear);
        m_goSelfPanel = trPanelShowGetGold.gameObject;

        m_trPanelRewardGold = trPanelShowGetGold.FindChild("PanelRewardGold");
        // Slots follow child order, so child 0 shows the leftmost digit.
        for (int i = 0, count = m_trPanelRewardGold.childCount; i < count; i++)
        {
            GameObject go = m_trPanelRewardGold.GetChild(i).gameObject;
            m_liItemShowGetGold.Add(Util.AddAnyComponent<UIGameItemShowGetGold>(go));
            go.SetActive(false);
        }

        Hide();
    }

    public UIGamePanelShowGetGold Set(int nNum)
    {
        string sTemp = nNum.ToString();

        for (int i = 0; i < sTemp.Length; i++)
        {
            // Digits beyond the number of slots are dropped.
            if (i < m_liItemShowGetGold.Count)
            {
                m_liItemShowGetGold[i].gameObject.SetActive(true);
                // Each digit's change time is 0.3 + 0.3 × (length − index), so for 1250 the digits
                // take 1.5, 1.2, 0.9 and 0.6 seconds, and the leftmost runs longest.
                m_liItemShowGetGold[i].Set(int.Parse(sTemp.Substring(i, 1)), m_fBaseChangeTime + m_fChangeAddPerTime * (sTemp.Length - i), true, false);
            }
        }

        for (int i = sTemp.Length; i < m_liItemShowGetGold.Count; i++)
        {
            m_liItemShowGetGold[i].gameObject.SetActive(false);
        }
        // The panel stays up 2 seconds beyond the longest digit animation, so a 4-digit number
        // gives 2 + 0.3 + 1.2 = 3.5 seconds.
        m_fAutoHideTime = m_fBaseAutoHideTime + m_fBaseChangeTime + m_fChangeAddPerTime * sTemp.Length;
        // Returns the instance so Show can be chained after Set.
        return instance;
    }

    public override void Show()
    {
        base.Show();

        // Cancelling first restarts the timer when Show is called again while visible.
        CancelInvoke("Hide");
        Invoke("Hide", m_fAutoHideTime);
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        Hide(true);
    }
}
