using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包(特惠、每日、特惠礼包、直升礼包)内容中的一项：道具图标和数量，鱼币满万以"万"显示
/// </summary>
public class UIItemTeHui : MonoBehaviour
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
        if (nPropID == (int)GlobalDef.enPropId.yu_bi && nCount >= 10000 && nCount % 10000 == 0)
        {
            m_txCount.text = "x" + (nCount / 10000) + "万";
        }
        else
        {
            m_txCount.text = "x" + nCount;
        }
    }
}
