/*
 * Shows one prop icon and its count, looking up the sprite by prop ID and writing the count after
 * an X, so a count of 5 reads X5; CheckInit runs on the first Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemQiHang : MonoBehaviour
{
    Image m_imgIcon;
    Text m_txCount;

    bool m_bInited = false;

    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }

    public void Set(uint dwPropID, uint dwCount)
    {
        CheckInit();

        Util.MatchingSpriteFromDty(m_imgIcon, "" + dwPropID, AssetsLoadCtr.s_dtyPropIconSp);
        m_txCount.text = "X" + ""+dwCount;
    }
}
