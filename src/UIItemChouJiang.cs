/*
 * One raffle reward cell. Set picks the nIndex-th prop of the step, sets its icon by prop ID and
 * shows "x" plus its count; nIndex must be within step.prop_item_ or the indexing throws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抽奖奖励列表中的一项：某抽奖档位的第nIndex个奖励道具(图标和数量)
/// </summary>
public class UIItemChouJiang : MonoBehaviour
{
    private Image m_imgIcon;
    private Text m_txCount;
    private bool m_bInited = false;

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }

    public void Set(int nIndex, CMD_GameScene.CMD_S_Golden_Raffle_Step step)
    {
        CheckInit();
        GlobalDef.tagPropItemInfo prop = step.prop_item_[nIndex];
        Util.MatchingSpriteFromDty(m_imgIcon, prop.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_txCount.text = "x" + prop.dwCount;
    }
}
