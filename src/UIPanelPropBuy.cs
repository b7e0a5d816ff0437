/*
 * Purchase dialog for a single prop, paid in either gold or diamonds. Show stores the prop and the
 * currency choice, then fills the icon, name, minimum quantity, price and VIP condition. The buy
 * button checks the balance against the unit price times the minimum count. If the balance is
 * short, a prompt can open the shop; otherwise it shows the keep-out overlay and sends the
 * matching buy request through MsgHallDeal. Exit and black close it without animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using RENLADOR;

public class UIPanelPropBuy : UIPanelBase {
    public static UIPanelPropBuy instance;

    Transform m_trSelfPanel;
    Button m_btnExit;
    Button m_btnBlack;

    Button m_btnBuy;
    Image m_imgIcon;
    Text m_txName;
    Text m_txCount;
    Text m_txPrice;
    Text m_txCondition;
    Text m_txPropCount;         // 当前拥有量

    /// <summary>
    /// Set by Show and read by the buy click, so Show must run before the buy button is used.
    /// </summary>
    GlobalDef.tagPropItem m_PropItem;
    /// <summary>
    /// True pays with gold and false with diamonds.
    /// </summary>
    bool m_bGold;
    
    void Awake() {
        if (instance == null) {
            instance = this;
        }

        m_trSelfPanel = transform.FindChild("PanelPersonalPackage").FindChild("PanelPropBuy");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_btnBuy = trContent.FindChild("ButtonBuy").GetComponent<Button>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = trContent.FindChild("TextName").GetComponent<Text>();
        m_txCount = trContent.FindChild("TextBuyCount2").GetComponent<Text>();
        m_txCondition = trContent.FindChild("TextCondition2").GetComponent<Text>();
        m_txPrice = trContent.FindChild("TextPrice2").GetComponent<Text>();
        m_txPropCount = trContent.FindChild("TextPropCount").GetComponent<Text>();

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });

        m_btnBuy.onClick.AddListener(() => { OnClick(m_btnBuy); });
    }

    void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack) {
            Hide(false);
        } else if (btn == m_btnBuy) {
            Debug.Log("购买道具");
            if (m_bGold) {
                // Total cost is the unit price times the minimum count, so a price of 50000 and a
                // minimum of 10 needs 500000 gold.
                if (GlobalUnits.s_gUserData.lGameGold < m_PropItem.nBuySysByGold * m_PropItem.nBuySysCountMin) {
                    UIPublicPanelTipMore.instance.ShowWithBts("您的鱼币不足，是否立即获得？"
                        , UIPublicPanelTipMore.EnBtnType.HuoDe
                        , UIPublicPanelTipMore.EnBtnType.BuL
                        , (bool bFlag) => {
                        // When the prompt callback reports true, the gold shop opens.
                        if (bFlag) {
                            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, false);
                        }
                    });
                } else {
                    // The keep-out overlay goes up before the request is sent, and nothing here
                    // takes it down.
                    UIPublicPanelKeepOut.instance.Show();
                    // Sends the prop ID, the minimum count and the total gold cost computed the
                    // same way as the check above.
                    MsgHallDeal.instance.SendUserPropBuySysByGold(m_PropItem.dwPropID, (uint)m_PropItem.nBuySysCountMin, m_PropItem.nBuySysByGold * m_PropItem.nBuySysCountMin);
                }
            } else {
                if (GlobalUnits.s_gUserData.lDiamond < m_PropItem.nBuySysDiamond * m_PropItem.nBuySysCountMin) {
                    UIPublicPanelTipMore.instance.ShowWithBts("您的云钻不足，是否立即获得？"
                        , UIPublicPanelTipMore.EnBtnType.HuoDe
                        , UIPublicPanelTipMore.EnBtnType.BuL
                        , (bool bFlag) => {
                        // When the prompt callback reports true, the diamond shop opens.
                        if (bFlag) {
                            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, false);
                        }
                    });
                } else {
                    UIPublicPanelKeepOut.instance.Show();
                    // Sends the prop ID, the minimum count and the total diamond cost computed the
                    // same way as the check above.
                    MsgHallDeal.instance.SendUserPropBuySys(m_PropItem.dwPropID, (uint)m_PropItem.nBuySysCountMin, m_PropItem.nBuySysDiamond * m_PropItem.nBuySysCountMin);
                }
            }
        }
    }

    public void Show(bool bGold, GlobalDef.tagPropItem PropItem, int nCount) {
        // Unlike the backpack panel, this calls the base Show on every call.
        base.Show();

        m_bGold = bGold;
        m_PropItem = PropItem;

        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_txPropCount.text = nCount.ToString();

        m_txName.text = DataConvert.ByteToString(PropItem.szName);
        // The minimum count is followed directly by the prop's unit name.
        m_txCount.text = PropItem.nBuySysCountMin + DataConvert.ByteToString(PropItem.szUnitName);
        if (bGold && PropItem.cbCanBuySysByGold > 0) {
            // Shown in units of 10,000 with integer division, so 50000 × 10 / 10000 gives "50万鱼币",
            // and any remainder under 10,000 is dropped.
            m_txPrice.text = "XXX万鱼币".Replace("XXX", (PropItem.nBuySysByGold * PropItem.nBuySysCountMin / 10000).ToString());
        } else {
            m_txPrice.text = "XXX云钻".Replace("XXX", (PropItem.nBuySysDiamond * PropItem.nBuySysCountMin).ToString());
        }
        // With a VIP requirement, the label shows the required level; otherwise it shows no
        // restriction.
        if (PropItem.cbVIPUse > 0) {
            m_txCondition.text = "VIP XXX".Replace("XXX", PropItem.nVIPLevel.ToString());
        } else {
            m_txCondition.text = "无限制";
        }
    }
}
