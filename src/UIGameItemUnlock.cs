/*
 * Shows one cannon-unlock entry: Set fills the gun value, diamond cost and award from FishGameCfg
 * and shows either the locked or the unlocked panel, and UnLock switches to the unlocked panel.
 * Clicking unlock first checks the player's diamonds, then lets only the next cannon in order send
 * an unlock request to GameLogic. When diamonds are short, it offers to close the unlock panel and
 * open the diamond shop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGameItemUnlock : MonoBehaviour
{
    /// <summary>
    /// -1 until Set; compared with the player's current cannon type plus one to find the entry that
    /// can be unlocked next.
    /// </summary>
    private int m_iItemId = -1;
    private GameObject m_goPanelLock;
    private GameObject m_PanelHasUnlock;
    private GameObject m_goLightBg;
    private Text m_txtCannonType;
    private Text m_extDiomandCost;
    private Text m_extAward;
    private int icurcannontype;
    private bool m_bInited;
    private Button m_btnUnlockItem;

    private void CheckInit()
    {

        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_goPanelLock = transform.FindChild("PanelLock").gameObject;
        m_PanelHasUnlock = transform.FindChild("PanelHasUnlock").gameObject;
        m_txtCannonType = transform.FindChild("TextCannonType").GetComponent<Text>();
        m_extDiomandCost = m_goPanelLock.transform.FindChild("Textdiamondcost").GetComponent<Text>();
        m_extAward = m_goPanelLock.transform.FindChild("TextAward").GetComponent<Text>();
        m_btnUnlockItem = m_goPanelLock.transform.FindChild("Buttonunlock").GetComponent<Button>();
        // The lambda passes the button so OnClick can tell which one was pressed.
        m_btnUnlockItem.onClick.AddListener(delegate () { OnClick(m_btnUnlockItem); });
        m_goLightBg = transform.FindChild("ImageLightbg").gameObject;
        m_goLightBg.SetActive(false);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnUnlockItem)
        {
            // Requires the self player's entry in s_dtyPlayers.
            if (GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].Checkdiamond())
            {
                // E.g. with type 3 unlocked, only item 4 sends the request; any other item shows
                // the order tip.
                if (m_iItemId == GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_nNowUnlockCannonType+1)
                {
                    GameLogic.instance.ClientUnlockCannon();
                }
                else
                {
                    UIPublicSmallTip.instance.AddMsg("请按照次序解锁炮台");
                }
            }
            else
            {
                UIPublicPanelTipMore.instance.ShowWithBts("您的云钻不足，是否立即获得？", UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, delegate (bool bFlag)
                {
                    if (bFlag)
                    {
                        UIGamePanelUnlockInfo.instance.Hide(true);
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
                    }
                });
            }

        }
    }



    public void Set(int iItemID, bool bhasUnLocked)
    {
        CheckInit();
        m_iItemId = iItemID;
        icurcannontype = iItemID;
        // The gun value is read at iItemID while the cost and award are read at iItemID - 1; e.g.
        // item 4 uses index 4 for the value and 3 for the cost and award.
        m_txtCannonType.text = FishGameCfg.GetLockInfo_GunValue(icurcannontype).ToString();
        m_extDiomandCost.text = FishGameCfg.GetLockInfo_DiamondCost(icurcannontype - 1).ToString();
        m_extAward.text = FishGameCfg.GetLockInfo_Award(icurcannontype - 1).ToString();
        // Highlights the entry that is next in order.
        if (m_iItemId == GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_nNowUnlockCannonType + 1)
        {
            m_goLightBg.SetActive(true);
        }

        m_goPanelLock.SetActive(!bhasUnLocked);
        m_PanelHasUnlock.SetActive(bhasUnLocked);
    }

    /// <summary>
    /// Changes only the panels; the highlight and m_iItemId stay as they were.
    /// </summary>
    public void UnLock()
    {
        m_goPanelLock.SetActive(false);
        m_PanelHasUnlock.SetActive(true);
    }
}
