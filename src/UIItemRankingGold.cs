/*
 * One leaderboard row. Set shows a medal sprite for ranks 1 to 3 and digit sprites for higher
 * ranks, along with the head sprite by face ID, a VIP badge only above order 0, the decoded
 * nickname and the score as digits. Subclasses change only which child holds the count digits,
 * through CountPanelName.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鱼币排行榜的一行：名次、头像、VIP、昵称、鱼币数量
/// </summary>
public class UIItemRankingGold : MonoBehaviour
{
    ChildList m_CLRankingID;
    Image m_imgRankingID;
    Image m_imgHead;
    Image m_imgVip;
    Text m_txName;
    ChildList m_CLGoldCount;

    bool m_bInited = false;
    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_CLRankingID = Util.AddChildListComponent(transform.FindChild("PanelRankingID").gameObject);
        m_imgRankingID = transform.FindChild("ImageRankingID").GetComponent<Image>();
        m_imgHead = transform.FindChild("ImageHead").GetComponent<Image>();
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_CLGoldCount = Util.AddChildListComponent(transform.FindChild(CountPanelName).gameObject);
    }

    //数量所在的节点
    protected virtual string CountPanelName { get { return "PanelGoldCount"; } }

    public void Set(int nRankId, CMD_Plaza.tagTopInfo TopInfo)
    {
        // Ranks of 0 or below leave the row unchanged, including anything shown before.
        if (nRankId <= 0)//无效nRankId
            return;
        CheckInit();
        // 前三名用奖牌图，其余用数字
        m_imgRankingID.gameObject.SetActive(nRankId <= 3);
        m_CLRankingID.gameObject.SetActive(nRankId > 3);
        if (nRankId <= 3)
            Util.MatchingSpriteFromDty(m_imgRankingID, "" + nRankId, AssetsLoadCtr.s_dtyRankingSp);
        else
            m_CLRankingID.SetList("" + nRankId, AssetsLoadCtr.s_dtyRankingNumSp);
        Util.MatchingSpriteFromDty(m_imgHead, "" + TopInfo.wFaceID, AssetsLoadCtr.s_dtyHeadImgSp);
        m_imgVip.gameObject.SetActive(TopInfo.wVipOrder > 0);
        if (TopInfo.wVipOrder > 0)
            Util.MatchingSpriteFromDty(m_imgVip, "" + TopInfo.wVipOrder, AssetsLoadCtr.s_dtyFriendVipSp);
        m_txName.text = DataConvert.ByteToString(TopInfo.szNickname, true);
        m_CLGoldCount.SetList("" + TopInfo.nScore, AssetsLoadCtr.s_dtyRankingGoldNumSp);
    }
}
