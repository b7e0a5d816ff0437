/*
 * Shows one reward entry inside a gift card: prop icon, count text and a coloured background, with
 * an outline colour that the owning card switches through SetColor. Set must run before SetColor
 * because SetColor's choice depends on the prop ID that Set stores. Prop 18 is drawn differently
 * from every other prop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemQiRiLiBaoReward : MonoBehaviour
{
    Image m_imgIcon;
    Text m_txCount;
    private GameObject m_goImgBlue;
    private GameObject m_goImgRed;
    bool m_bInited = false;
    int m_nPropID;
    private Color m_colorRed = new Color(0.596f,0.196f,0.114f);
    private Color m_colorBlue = new Color(0.008f,0.1568f,0.404f);
    /// <summary>
    /// Holds the last outline colour applied; SetColor compares against it so the Outline component
    /// is written only when the colour changes.
    /// </summary>
    private Color m_colorNow = Color.white;
    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_goImgBlue = transform.FindChild("ImageBgBlue").gameObject;
        m_goImgRed = transform.FindChild("ImageBgRed").gameObject;
        m_imgIcon = transform.FindChild("Image").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
    }
    public void Set(int nPropID,int nPropCount)
    {
        CheckInit();
        Util.MatchingSpriteFromDty(m_imgIcon, "" + nPropID, AssetsLoadCtr.s_dtyPropIconSp);
        m_goImgBlue.SetActive(false);
        m_goImgRed.SetActive(false);
        m_nPropID = nPropID;
        // Prop 18 gets an enlarged icon and no background, and its count is divided by 100, passed
        // through Util.Round and followed by 元. Every other prop shows the raw count on the blue
        // background.
        if (nPropID == 18)
        {
            m_imgIcon.transform.localScale = Vector3.one*1.2f;
            if (nPropCount / 100f - nPropCount / 100f == 0)
                m_txCount.text = Util.Round(nPropCount / 100f, 1) + "元";
            else
                m_txCount.text = Util.Round(nPropCount / 100f, 0) + "元";
        }
        else
        {
            m_imgIcon.transform.localScale = Vector3.one;
            m_txCount.text = "" + nPropCount;
            m_goImgBlue.SetActive(true);
        }
    }

    public void SetColor(bool bCanGet)
    {
        // Prop 18 keeps the red outline whatever bCanGet says.
        if(m_nPropID == 18)
        {
            if (m_colorNow != m_colorRed)
            {
                m_colorNow = m_colorRed;
                m_txCount.GetComponent<Outline>().effectColor = m_colorRed;
            }
        }
        else
        {
            if (bCanGet)
            {
                if (m_colorNow != m_colorRed)
                {
                    m_colorNow = m_colorRed;
                    m_txCount.GetComponent<Outline>().effectColor = m_colorRed;
                }
            }
            else
            {
                if (m_colorNow != m_colorBlue)
                {
                    m_colorNow = m_colorBlue;
                    m_txCount.GetComponent<Outline>().effectColor = m_colorBlue;
                }
            }
        }
    }
}
