/*
 * Shows a panel for selling a prop back to the system. Show displays the minimum sale batch with
 * its unit, a price equal to the per-unit sale money times that minimum, and the VIP condition. It
 * also stores the count the user holds. The Sell handler refuses when the user holds fewer than
 * the minimum. Otherwise it hands the prop to UIPanelPackageSellSureTip for confirmation.
 */
using PtData;
using static GlobalDef;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPropSell : UIPanelBase
{
    public static UIPanelPropSell instance;
    Transform m_trSelfPanel;
    string m_sPropName = string.Empty;

    Button m_btnExit;
    Button m_btnBlack;
    Button m_btnSell;
    Image m_imgIcon;
    Text m_txName;
    Text m_txCount;
    Text m_txPrice;
    Text m_txCondition;
    Text m_txPropCount;

    tagPropItem m_PropItem;     //道具信息
    tagUserPropItem m_UserPropItem;     //道具信息
    /// <summary>
    /// This is a copy of the held count taken in Show. Sell compares against it, not against
    /// m_UserPropItem.
    /// </summary>
    uint m_uUserPropCount;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // This panel sits under PanelPersonalPackage, unlike the give and info panels, which sit
        // under PanelPackage.
        m_trSelfPanel = gameObject.transform.FindChild("PanelPersonalPackage").FindChild("PanelPropSell");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);
        base.Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnSell = trContent.FindChild("ButtonSell").GetComponent<Button>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = trContent.FindChild("TextName2").GetComponent<Text>();
        m_txCount = trContent.FindChild("TextSellCount2").GetComponent<Text>();
        m_txCondition = trContent.FindChild("TextCondition2").GetComponent<Text>();
        m_txPrice = trContent.FindChild("PanelSellPrice").GetComponent<Text>();
        m_txPropCount = trContent.FindChild("TextPropCount").GetComponent<Text>();

        m_btnExit.onClick.AddListener(()=>
        {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(()=>
        {
            OnClick(m_btnBlack);
        });
        // The Sell button goes through CustomEventTrigger with 0.5 and reaches the GameObject
        // overload of OnClick.
        CustomEventTrigger.Get(m_btnSell.gameObject,(float)0.5).onClick += OnClick;

    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
        }
    }

    void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn == m_btnSell.gameObject)
        {
            // For example, with a minimum of 10 and 7 held, the tip is shown and the panel closes
            // with the default animated Hide.
            if (m_uUserPropCount < m_PropItem.nBuySysCountMin)
            {
                UIPublicSmallTip.instance.AddMsg("道具数量不足，无法出售！");
                Hide();
                return;
            }

            DataeyeStatistic.Record("大厅-背包-出售-" + m_sPropName);       //DataEye
            // Set returns the confirm tip, so Show can be chained onto it. This panel stays open
            // behind the tip.
            UIPanelPackageSellSureTip.instance.Set(m_PropItem, m_UserPropItem, m_sPropName).Show();
        }
    }
  
    public void Show(tagPropItem PropItem,tagUserPropItem UserPropItem,int nPropCount)
    {
        base.Show();
        m_PropItem = PropItem;
        m_UserPropItem = UserPropItem;
        // The passed count is displayed as given, and the info panel passes 0.
        m_txPropCount.text = nPropCount.ToString();
        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_uUserPropCount = UserPropItem.dwPropCount;
        m_sPropName = DataConvert.ByteToString(PropItem.szName);
        m_txName.text = m_sPropName;
        m_txCount.text = PropItem.nBuySysCountMin + DataConvert.ByteToString(PropItem.szUnitName);
        // This is int arithmetic. For example, a sale money of 50 with a minimum of 10 gives 500.
        int nMoney = PropItem.nSaleSysMoney * PropItem.nBuySysCountMin;
        if (nMoney < 1000000)
        {
            m_txPrice.text = nMoney.ToString();
        }
        else
        {
            m_txPrice.text = nMoney.ToString();
        }

        // The condition text shows the required VIP level only when cbVIPUse is above 0.
        if (PropItem.cbVIPUse > 0){
            m_txCondition.text = "VIP XXX".Replace("XXX", PropItem.nVIPLevel.ToString());
        }else{
            m_txCondition.text = "无限制";
        }
    }
}
