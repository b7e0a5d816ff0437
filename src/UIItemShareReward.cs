using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分享奖励中的一项：道具图标和数量
/// </summary>
public class UIItemShareReward : MonoBehaviour
{
    private Image m_imgIcon;
    private Text m_txCount;
    private bool m_bInited = false;

    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }

    public void Set(int nItemID, int nPropID, int nCount)
    {
        CheckInit();
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_txCount.text = CountText(nPropID, nCount);
    }

    protected virtual string CountText(int nPropID, int nCount)
    {
        return "x" + nCount;
    }
}
