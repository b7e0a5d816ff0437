/*
 * Fills a standalone torpedo row with three parts. The icon sprite is looked up by prop ID in the
 * prop icon table, the name comes from the prop table, and the count is prefixed with "x".
 * CheckInit runs from both Awake and Set, so Set works even before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特惠礼包中单独展示的鱼雷：图标、名称和数量
/// </summary>
public class UIItemTeHuiYuLei : MonoBehaviour
{
    private Image m_imgIcon;
    private Text m_txName;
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
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }

    public void Set(int nPropID, int nCount)
    {
        CheckInit();
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        // If the prop ID is missing from PropItemDty, the name label is set to an empty string and
        // nothing is looked up.
        m_txName.text = DataStorage.PropItemDty.ContainsKey(nPropID) ? DataConvert.ByteToString(DataStorage.PropItemDty[nPropID].szName, true) : string.Empty;
        m_txCount.text = "x" + nCount;
    }
}
