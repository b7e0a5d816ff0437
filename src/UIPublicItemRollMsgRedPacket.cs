/*
 * Lays out one red-packet roll message as a single row of texts and images, and measures how long
 * that row is. Set first looks up the children through CheckInit and fills the three texts. It
 * then shows or hides the VIP image and up to two amount-digit images. Last, ListChild places
 * every active child from left to right and stores the end position in TotalLength.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动消息条目
/// </summary>
public class UIPublicItemRollMsgRedPacket : MonoBehaviour
{
    #region 属性
    /// <summary>
    /// 子节点总长度 自动创建时长度
    /// </summary>
    public float TotalLength { set; get; }
    #endregion

    #region 变量
    Text m_tx1;
    Text m_tx2;
    Text m_tx3;

    Image m_imgVip;

    Image m_imgRMB1;
    Image m_imgRMB2;
    Image m_imgYuan;

    bool m_bInited = false;
    /// <summary>
    /// This gap is added after each active child, the last one included, so TotalLength ends with
    /// one trailing gap.
    /// </summary>
    float m_fDeltaX = 2;  //文字 图片之间间隔
    #endregion

    #region 相关方法
    /// <summary>
    /// 检查初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
        {
            return;
        }

        // Each child must exist under exactly this name; otherwise FindChild returns null and the
        // GetComponent call on it throws.
        m_tx1 = transform.FindChild("Text1").GetComponent<Text>();

        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();

        m_tx2 = transform.FindChild("Text2").GetComponent<Text>();

        m_imgRMB1 = transform.FindChild("ImageRMB1").GetComponent<Image>();
        m_imgRMB2 = transform.FindChild("ImageRMB2").GetComponent<Image>();
        m_imgYuan = transform.FindChild("ImageYuan").GetComponent<Image>();

        m_tx3 = transform.FindChild("Text3").GetComponent<Text>();
    }

    /// <summary>
    /// 设置子节点 创建出节点长度
    /// </summary>
    /// <param name="sText1"></param>
    public void Set(string sText1, string sText2, string sText3, string sVip, string sRMB)
    {
        CheckInit();
        m_tx1.text = sText1;
        m_tx2.text = sText2;
        m_tx3.text = sText3;

        //VIP
        if (sVip.Length > 0)
        {
            // sVip and sRMB must not be null, because Length is read directly. An empty sVip hides
            // the VIP image, so it takes no room in the layout.
            m_imgVip.gameObject.SetActive(true);
            Util.MatchingSpriteFromDty(m_imgVip, sVip, AssetsLoadCtr.s_dtyFriendVipSp, false);
        }
        else
        {
            m_imgVip.gameObject.SetActive(false);
        }

        //金额
        if (sRMB.Length > 0)
        {
            m_imgRMB1.gameObject.SetActive(true);

            // Only the first two characters of sRMB are shown, each as its own sprite looked up by
            // that character. For "5" only the first image shows; for "520" the "0" is dropped.
            Util.MatchingSpriteFromDty(m_imgRMB1, sRMB.Substring(0, 1), AssetsLoadCtr.s_dtyRedPacketMsgRMBSp, false);

            if (sRMB.Length > 1)
            {
                m_imgRMB2.gameObject.SetActive(true);
                Util.MatchingSpriteFromDty(m_imgRMB2, sRMB.Substring(1, 1), AssetsLoadCtr.s_dtyRedPacketMsgRMBSp, false);
            }
            else
            {
                m_imgRMB2.gameObject.SetActive(false);
            }
        }
        else
        {
            m_imgRMB1.gameObject.SetActive(false);
            m_imgRMB2.gameObject.SetActive(false);
        }


        ListChild();  //子节点排版 计算长度
    }

    /// <summary>
    /// 排列子节点位置 计算总长度
    /// </summary>
    void ListChild()
    {
        TotalLength = 0.0f;
        float fNextPosX = 0.0f;
        // Example with Text1 at 100 wide, VIP at 40 wide, Text2 at 60 wide and nothing else
        // active: Text1 sits at 0, the VIP is centred at 122, Text2 sits at 144, and TotalLength
        // is 206.
        fNextPosX = SetTextPos(m_tx1, fNextPosX);
        fNextPosX = SetImagePos(m_imgVip, fNextPosX);
        fNextPosX = SetTextPos(m_tx2, fNextPosX);
        fNextPosX = SetImagePos(m_imgRMB1, fNextPosX);
        fNextPosX = SetImagePos(m_imgRMB2, fNextPosX);
        fNextPosX = SetImagePos(m_imgYuan, fNextPosX);
        fNextPosX = SetTextPos(m_tx3, fNextPosX);
        TotalLength = fNextPosX;
    }

    float SetTextPos(Text text, float fPosX)
    {
        // An inactive or missing child leaves fPosX unchanged, so it takes neither width nor a
        // gap.
        if (text != null && text.gameObject.activeSelf == true)
        {
            RectTransform rt = text.GetComponent<RectTransform>();
            Vector2 v2AnchoredPos = rt.anchoredPosition;
            v2AnchoredPos.x = fPosX;
            rt.anchoredPosition = v2AnchoredPos;
            // A text is placed by its left edge and advances by preferredWidth, which is the width
            // its current string needs rather than the rect's set width.
            return fPosX + text.preferredWidth + m_fDeltaX;
        }
        return fPosX;
    }

    float SetImagePos(Image image, float fPosX)
    {
        if (image != null && image.gameObject.activeSelf == true)
        {
            RectTransform rt = image.GetComponent<RectTransform>();
            Vector2 v2AnchoredPos = rt.anchoredPosition;
            float fWidth = rt.sizeDelta.x;
            // An image is placed by its centre, so half its width is added first. sizeDelta.x
            // equals the full width only when both x anchors coincide.
            v2AnchoredPos.x = fPosX + fWidth * 0.5f;
            rt.anchoredPosition = v2AnchoredPos;
            return fPosX + fWidth + m_fDeltaX;
        }
        return fPosX;
    }
    #endregion
}
