using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级奖励界面中的一个奖励道具：图标和数量，道具ID与数量供面板发放
/// </summary>
public class UIGameItemLevelUpProp : MonoBehaviour
{
    private Image m_imgIcon;
    private Text m_txCount;
    private bool m_bInited;

    public int PropID { get; set; }
    public int PropCount { get; set; }

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }

    public void Set(int nPropID, int nCount)
    {
        CheckInit();
        PropID = nPropID;
        PropCount = nCount;
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_txCount.text = "x" + nCount;
    }
}
