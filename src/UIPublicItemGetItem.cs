/*
 * Shows a reward item as an icon plus a count drawn with number sprites. The content starts hidden
 * and pops in after a delay. Set fills in the icon and count, then schedules ShowContent by name
 * after fShowDelay seconds.
 */
using UnityEngine;

using UnityEngine.UI;


using DG.Tweening;

public class UIPublicItemGetItem : MonoBehaviour
{
    Image m_imgIcon;
    ChildList m_CLCount;

    

    bool m_bInited = false;
    Transform m_trContent;
    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;

        m_trContent = transform.FindChild("PanelContent");
        m_trContent.gameObject.SetActive(false);
        m_imgIcon = m_trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_CLCount = Util.AddChildListComponent(m_trContent.FindChild("PanelCount").gameObject);
    }

    public void Set(int nItemID,int nPropID, int nCount, float fShowDelay)
    {
        CheckInit();
        m_trContent.gameObject.SetActive(false);
        m_CLCount.SetList(nCount.ToString(), AssetsLoadCtr.s_dtyRoomGoldNumSp);
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
        this.Invoke("ShowContent", fShowDelay);
    }

    /// <summary>
    /// Always shows a count of 1 and picks the icon by the key "propID_count"; for example, prop 5
    /// with count 10 gives "5_10". The first table is checked before the second, and if neither
    /// holds the key the icon keeps its previous sprite.
    /// </summary>
    public void Set(int nPropID,int nCount, float fShowDelay)
    {
        CheckInit();
        m_trContent.gameObject.SetActive(false);
        m_CLCount.SetList(1.ToString(), AssetsLoadCtr.s_dtyRoomGoldNumSp);
        // 领取话费
        if (AssetsLoadCtr.s_dtyLingQuHuaFeiSp.ContainsKey(nPropID.ToString() + "_" + nCount.ToString()))
        {
            Util.MatchingSpriteFromDty(m_imgIcon, (nPropID.ToString() + "_" + nCount.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuHuaFeiSp, true);
        }
        // 领取京豆
        else if(AssetsLoadCtr.s_dtyLingQuJingDongSp.ContainsKey(nPropID.ToString() + "_" + nCount.ToString()))
        {
            Util.MatchingSpriteFromDty(m_imgIcon, (nPropID.ToString() + "_" + nCount.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuJingDongSp, true);
        }
        this.Invoke("ShowContent", fShowDelay);
    }

    /// <summary>
    /// Starts from scale zero and tweens to full size over half a second with an OutBack ease,
    /// which overshoots slightly before settling.
    /// </summary>
    void ShowContent()
    {
        m_trContent.gameObject.SetActive(true);
        m_trContent.localScale = Vector3.zero;
        m_trContent.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }
}
