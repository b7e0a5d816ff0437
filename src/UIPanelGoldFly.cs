/*
 * Shows a floating "+N" gold amount on one player's side of the screen. Each call clones an
 * inactive template and renders the digits with the gold number sprites. It places the clone left
 * or right by seat, tweens it upward and destroys it when done, so several amounts can float at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

/// <summary>
/// UIPanelGoldFly
/// </summary>
public class UIPanelGoldFly : MonoBehaviour
{
    public static UIPanelGoldFly instance;

    Transform m_trSelfPanel;

    GameObject m_goGoldNum;

    Vector3 m_v3LeftVec3 = new Vector3(-515f, -260f, 0f);
    Vector3 m_v3RightVec3 = new Vector3(550f, -260f, 0f);


    void Awake()
    {
        // Only the first panel to wake becomes the shared instance.
        if (instance == null)
        {
            instance = this;
        }

        m_trSelfPanel = this.transform.FindChild("PanelGoldFly");

        m_goGoldNum = m_trSelfPanel.FindChild("PanelNum").gameObject;

        // The template stays inactive and is only ever cloned.
        m_goGoldNum.SetActive(false);

    }
    /// <summary>
    /// 显示金币数字上飘
    /// </summary>
    /// <param name="chairId"></param>
    /// <param name="showgold"></param>
    public void SetGlodShow(int chairId, int showgold)
    {
        string showgoldStr = "+" + showgold.ToString();
        GameObject clonegoGoldNum = GameObject.Instantiate(m_goGoldNum);


        clonegoGoldNum.transform.SetParent(m_goGoldNum.transform.parent);

        ChildList clonecl = clonegoGoldNum.AddChildListComponent();

        RectTransform numTrans = clonegoGoldNum.transform.GetComponent<RectTransform>();

        clonecl.SetList(showgoldStr, AssetsLoadCtr.s_dtyGoldNumSp);

        if (Util.IsPlayerLeft(chairId))
        {
            numTrans.anchoredPosition = m_v3LeftVec3;
            numTrans.localScale = Vector3.one;

        }
        else
        {
            numTrans.anchoredPosition = m_v3RightVec3;
            numTrans.localScale = Vector3.one;
        }

        clonegoGoldNum.SetActive(true);

        // Both start points sit at y -260, so the number rises 70 units over 0.75 seconds before
        // it is removed.
        numTrans.DOAnchorPosY(-190, 0.75f).OnComplete(() =>
        {
            GameObject.Destroy(clonegoGoldNum);
        });

    }

}
