/*
 * Fills one row of the experience ranking with rank, head image, VIP badge, nickname, level and
 * total experience, all taken from a CMD_Plaza.tagTopInfo. Digit strings are drawn as sprites
 * through ChildList components that CheckInit adds to the number panels. Set ignores ranks of zero
 * or below and leaves the row as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemRankingExp : MonoBehaviour
{
    ChildList m_CLRankingID;
    Image m_imgRankingID;
    Image m_imgHead;
    Image m_imgVip;
    Text m_txName;
    ChildList m_CLLevel;
    ChildList m_CLExpCount;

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
        m_CLLevel = Util.AddChildListComponent(transform.FindChild("PanelLevelNum").gameObject);
        m_CLExpCount = Util.AddChildListComponent(transform.FindChild("PanelExpCount").gameObject);
    }
	public void Set(int nRankId, CMD_Plaza.tagTopInfo TopInfo){
        if (nRankId <= 0)//无效nRankId
            return;
        CheckInit();
        // Ranks 1 to 3 use a dedicated rank sprite keyed by the rank number; rank 4 and above are
        // spelled out in sprite digits.
        if(nRankId<=3)
        {
            m_CLRankingID.gameObject.SetActive(false);
            m_imgRankingID.gameObject.SetActive(true);
            Util.MatchingSpriteFromDty(m_imgRankingID, ""+nRankId, AssetsLoadCtr.s_dtyRankingSp);
        }
        else
        {
            m_imgRankingID.gameObject.SetActive(false);
            m_CLRankingID.gameObject.SetActive(true);
            m_CLRankingID.SetList(""+nRankId, AssetsLoadCtr.s_dtyRankingNumSp);
        }
        Util.MatchingSpriteFromDty(m_imgHead, "" + TopInfo.wFaceID, AssetsLoadCtr.s_dtyHeadImgSp);
        // A VIP order of 0 hides the badge.
        if (TopInfo.wVipOrder > 0)
        {
            m_imgVip.gameObject.SetActive(true);
            Util.MatchingSpriteFromDty(m_imgVip, "" + TopInfo.wVipOrder, AssetsLoadCtr.s_dtyFriendVipSp);
        }
        else
        {
            m_imgVip.gameObject.SetActive(false);
        }
        m_txName.text = DataConvert.ByteToString(TopInfo.szNickname, true);
        m_CLLevel.SetList(""+ TopInfo.nGameLevel, AssetsLoadCtr.s_dtyRankingLevelNumSp);
        // The shown experience is the amount DataStorage.GetTotalExp returns for nGameLevel plus
        // nScore, so nScore is added on top of the level total.
        m_CLExpCount.SetList(""+(DataStorage.GetTotalExp(TopInfo.nGameLevel)+TopInfo.nScore), AssetsLoadCtr.s_dtyRankingGoldNumSp);
    }
}
