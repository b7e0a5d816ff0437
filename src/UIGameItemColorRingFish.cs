/*
 * Shows a catch pop-up at a seat. It sets the fish sprite by fish type and the gold amount as
 * digit sprites, gold for the local player and silver otherwise, then scales the content up from
 * zero with an OutBack ease.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 捕获特殊鱼时座位上飘出的色环：鱼种图和获得金币数(自己金色数字，别人银色数字)，
/// 回收由UIGamePanelColorRing负责
/// </summary>
public class UIGameItemColorRingFish : MonoBehaviour
{
    private Image m_imgFish;
    private ChildList m_CLGold;
    private Transform m_trContent;
    private bool m_bInited;

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_trContent = transform.FindChild("PanelContent");
        m_imgFish = m_trContent.FindChild("ImageFish").GetComponent<Image>();
        m_CLGold = Util.AddChildListComponent(m_trContent.FindChild("PanelGold").gameObject);
    }

    public void Set(int nFishType, string sGold, bool bSelf)
    {
        CheckInit();
        Util.MatchingSpriteFromDty(m_imgFish, nFishType.ToString(), AssetsLoadCtr.s_dtyColorRingFishSp);
        m_CLGold.SetList(sGold, bSelf ? AssetsLoadCtr.s_dtyColorRingGoldNumSp : AssetsLoadCtr.s_dtyColorRingSliverNumSp);

        // 从小弹出
        m_trContent.DOKill();
        m_trContent.localScale = Vector3.zero;
        m_trContent.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
    }
}
