/*
 * Shows a prop's details and routes the user to the give, sell or buy panel. Show fills the icon,
 * name and description, and shows the Give and Sell buttons only when the prop's flags allow them.
 * It picks a price line from the diamond or gold purchase fields. Each action button opens its
 * panel with the same prop data and then hides this one without animation.
 */
using UnityEngine;
using static GlobalDef;
using UnityEngine.UI;

public class UIPanelPropInfo : UIPanelBase
{
    public static UIPanelPropInfo instance;
    Transform m_trSelfPanel;
    string m_sName = string.Empty;
    string m_sUnitName = string.Empty;

    Button m_btnExit;
    Button m_btnBlack;
    Button m_btnGive;
    Button m_btnSell;
    Button m_btnBuy;
    Image m_imgIcon;
    Text m_txPropName;
    Text m_txPrice;
    Text m_txExplain;

    tagPropItem m_PropItem;     //道具信息
    tagUserPropItem m_UserPropItem;     //道具信息
    bool m_bUserHas;

    void Awake()
    {
        // The first panel to wake keeps the slot; later ones do not replace it.
        if (instance == null) 
        {
            instance = this; 
        }

        m_trSelfPanel = gameObject.transform.FindChild("PanelPackage").FindChild("PanelPropInfo");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent,EmShowType.Shadow,DG.Tweening.Ease.Linear);
        base.Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        Transform trPanelBtns = trContent.FindChild("PanelBtns");
        m_btnGive = trPanelBtns.FindChild("ButtonGive").GetComponent<Button>();
        m_btnSell = trPanelBtns.FindChild("ButtonSell").GetComponent<Button>();
        m_btnBuy = trPanelBtns.FindChild("ButtonBuy").GetComponent<Button>();

        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txPropName = trContent.FindChild("TextPropName").GetComponent<Text>();
        m_txPrice = trContent.FindChild("TextPrice").GetComponent<Text>();
        m_txExplain = trContent.FindChild("TextExplain").GetComponent<Text>();

        m_btnExit.onClick.AddListener(()=>
        {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(()=>
        {
            OnClick(m_btnBlack);
        });
        m_btnGive.onClick.AddListener(() =>
        {
            OnClick(m_btnGive);
        });
        m_btnSell.onClick.AddListener(() =>
        {
            OnClick(m_btnSell);
        });
        m_btnBuy.onClick.AddListener(() =>
        {
            OnClick(m_btnBuy);
        });

    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
        }
        else if (btn == m_btnGive)
        {
            // The target panel opens before this one hides, and it receives the same pair of prop
            // records.
            UIPanelPropGive.instance.Show(m_PropItem,m_UserPropItem);
            Hide(false);
        }
        else if (btn == m_btnSell)
        {
            // The sell panel is given 0 as its displayed prop count.
            UIPanelPropSell.instance.Show(m_PropItem, m_UserPropItem,0);
            Hide(false);
        }
        else if (btn == m_btnBuy)
        {
            // Diamond purchase wins over gold when both flags are set. The first argument is false
            // for the diamond path and true for the gold path, the same order Show uses for the
            // price. If neither flag is set, the button only hides the panel.
            if (m_PropItem.cbCanBuySys > 0)
            {     //可系统购买
                UIPanelPropBuy.instance.Show(false, m_PropItem, 0);
            }
            else if (m_PropItem.cbCanBuySysByGold > 0)
            {     //可系统金币购买
                UIPanelPropBuy.instance.Show(true, m_PropItem, 0);
            }
            Hide(false);
        }
    }

    public void Show(tagPropItem PropItem,tagUserPropItem UserPropItem,bool bUserHas)
    {
        base.Show();
        m_PropItem = PropItem;
        m_UserPropItem = UserPropItem;
        m_bUserHas = bUserHas;
        Util.MatchingSpriteFromDty(m_imgIcon, m_PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_sName = DataConvert.ByteToString(m_PropItem.szName);
        DataeyeStatistic.Record("大厅-背包-道具-" + m_sName);       //DataEye
        m_sUnitName = DataConvert.ByteToString(m_PropItem.szUnitName);
        m_txPropName.text = m_sName;
        // The description bytes are converted to a string and passed through Util.ReplaceHuChang
        // before display.
        string sTem = DataConvert.ByteToString(m_PropItem.szDescribe); sTem = Util.ReplaceHuChang(sTem);
        m_txExplain.text = sTem;

        // Each flag counts as allowed when it is above 0.
        m_btnSell.gameObject.SetActive(PropItem.cbCanSaleSys > 0);
        m_btnGive.gameObject.SetActive(PropItem.cbCanLargess > 0);

        // bBuy records whether either purchase route exists. It drives the visibility of the price
        // and the Buy button.
        bool bBuy = false;
        if (PropItem.cbCanBuySys > 0){
            bBuy = true;
            m_txPrice.text = "XXX云钻".Replace("XXX", m_PropItem.nBuySysDiamond.ToString()); 
        } else if (PropItem.cbCanBuySysByGold > 0){
            bBuy = true;
            // The gold price is shown in units of 10000 using integer division. For example 25000
            // shows as 2 and 9999 shows as 0.
            m_txPrice.text = "XXX万鱼币".Replace("XXX", (m_PropItem.nBuySysByGold/ 10000).ToString()); 
        }
        // For Bomb and Laser this branch hides the price and the Buy button even when a diamond
        // price exists.
        if (!Constant.s_bCanBuyLeiByGold && (PropItem.dwPropID == (uint)PtData.EmPackagePropID.Bomb
            || PropItem.dwPropID == (uint)PtData.EmPackagePropID.Laser))
        {     //激光，炸弹，禁止鱼币购买时不显示购买
            m_txPrice.gameObject.SetActive(false);
            m_btnBuy.gameObject.SetActive(false);
        }
        else
        {
            m_txPrice.gameObject.SetActive(bBuy);
            m_btnBuy.gameObject.SetActive(bBuy);
        }            
    }
}
