/*
 * Confirms buying a shop prop at its minimum purchase count, paid with either gold (鱼币) or
 * diamonds (云钻). Show stores the prop and the chosen currency, then fills the icon, name, count,
 * owned amount, price and VIP condition. OnClick reads that stored state, compares the total cost
 * with the user's balance in the same currency, and either offers the matching top-up page or
 * sends the buy request behind a keep-out overlay. The panel stays open after sending; something
 * else must hide it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城道具页的购买确认：用鱼币或云钻购买道具的最少购买数量，结果由道具购买回包关闭本面板
/// </summary>
public class UIPanelSCPropBuy : UIPanelBase
{
    private const string TAG = "UIPanelSCPropBuy-> ";
    /// <summary>
    /// Only the first Awake sets this; any later copy returns at once and never looks up its
    /// children.
    /// </summary>
    public static UIPanelSCPropBuy instance;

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
    /// Set by Show and read by the Buy branch of OnClick, so Buy always uses the prop and currency
    /// from the last Show.
    /// </summary>
    GlobalDef.tagPropItem m_PropItem;
    bool m_bGold;

    void Awake()
    {
        if (instance != null) return;
        instance = this;

        // The panel sits under PanelShangCheng; it is registered with the base class using the
        // Shadow show type, then hidden at once.
        m_trSelfPanel = transform.FindChild("PanelShangCheng").FindChild("PanelSCPropBuy");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnBuy = trContent.FindChild("ButtonBuy").GetComponent<Button>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = trContent.FindChild("TextName").GetComponent<Text>();
        m_txCount = trContent.FindChild("TextBuyCount").GetComponent<Text>();
        m_txPrice = trContent.FindChild("TextPrice").GetComponent<Text>();
        m_txCondition = trContent.FindChild("TextCondition").GetComponent<Text>();
        m_txPropCount = trContent.FindChild("TextPropCount").GetComponent<Text>();

        // All three buttons share OnClick, which tells them apart by comparing the sender with the
        // stored fields.
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        m_btnBuy.onClick.AddListener(() => { OnClick(m_btnBuy); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnBuy)
        {
            // Total cost is the unit price in the chosen currency times the minimum count, and the
            // count is cast to long first. For example, a gold price of 5000 with a minimum of 10
            // gives 50000, compared below in raw units.
            long lCost = (m_bGold ? m_PropItem.nBuySysByGold : m_PropItem.nBuySysDiamond) * (long)m_PropItem.nBuySysCountMin;
            long lHas = m_bGold ? GlobalUnits.s_gUserData.lGameGold : GlobalUnits.s_gUserData.lDiamond;
            if (lHas < lCost)
            {
                // When the balance is short, the prompt offers two buttons; true opens the shop on
                // the gold or diamond page and closes this panel, and false leaves the panel as it
                // is.
                UIPublicPanelTipMore.instance.ShowWithBts(m_bGold ? "您的鱼币不足，是否立即获得？" : "您的云钻不足，是否立即获得？"
                    , UIPublicPanelTipMore.EnBtnType.HuoDe
                    , UIPublicPanelTipMore.EnBtnType.BuL
                    , (bool bFlag) => {
                        if (bFlag) {
                            UIPanelShangCheng.instance.ShowSCData(m_bGold ? UIPanelShangCheng.EmShangChengType.BuyGold : UIPanelShangCheng.EmShangChengType.BuyDiamond);
                            Hide(false);
                        }
                    });
                // Nothing is sent and no overlay is shown when funds are short.
                return;
            }
            // 回包前遮挡，防止重复购买
            UIPublicPanelKeepOut.instance.Show();
            // Both requests carry the same prop id, count and expected cost; only the currency
            // decides which message is sent.
            if (m_bGold)
                MsgHallDeal.instance.SendUserPropBuySysByGold(m_PropItem.dwPropID, (uint)m_PropItem.nBuySysCountMin, lCost);
            else
                MsgHallDeal.instance.SendUserPropBuySys(m_PropItem.dwPropID, (uint)m_PropItem.nBuySysCountMin, lCost);
        }
    }

    /// <summary>
    /// Must run before Buy is pressed, because it supplies the state that OnClick reads.
    /// </summary>
    public void Show(bool bGold, GlobalDef.tagPropItem PropItem)
    {
        base.Show();
        m_bGold = bGold;
        m_PropItem = PropItem;

        // The icon sprite is looked up by the prop id as a string.
        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_txName.text = DataConvert.ByteToString(PropItem.szName, true);
        // The count text is the minimum count followed by the prop's unit name.
        m_txCount.text = PropItem.nBuySysCountMin + DataConvert.ByteToString(PropItem.szUnitName, true);
        m_txPropCount.text = DataStorage.GetUserPropCount((int)PropItem.dwPropID).ToString();
        // The gold price is shown divided by 10000 with integer division, while OnClick compares
        // raw units. For example, 5000 × 3 = 15000 is shown as 1, and 5000 × 1 is shown as 0.
        // Diamond prices are shown as they are.
        if (bGold)
            m_txPrice.text = Constant.c_sPropUnitGoldPriceText.Replace(Constant.c_sReplaceText, (PropItem.nBuySysByGold * PropItem.nBuySysCountMin / 10000).ToString());
        else
            m_txPrice.text = Constant.c_sPropUnitDiamondPriceText.Replace(Constant.c_sReplaceText, (PropItem.nBuySysDiamond * PropItem.nBuySysCountMin).ToString());
        // A VIP-only prop shows its required VIP level; any other prop shows the no-condition
        // text.
        m_txCondition.text = PropItem.cbVIPUse > 0 ? Constant.c_sVipText.Replace(Constant.c_sReplaceText, PropItem.nVIPLevel.ToString()) : Constant.c_sNoConditionText;
    }
}
