/*
 * Shows the detail card for one prop in the personal package and routes its give, sell and buy
 * buttons to the matching dialogs. Show must run first: it stores the prop definition and the
 * user's entry, reads the owned count from DataStorage, and fills the icon, name and description.
 * From the prop's flags it also decides which buttons, price labels and currency icons appear.
 * OnClick then checks VIP status and the owned count before opening the give or sell panels, and
 * picks diamond or gold buying for the buy panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPackagePropInfo : MonoBehaviour
{
    public static UIPanelPackagePropInfo instance = null;

    private Button m_btnGive = null;
    private Button m_btnSell = null;
    private Button m_btnBuy = null;
    private Image m_imgIcon = null;
    private Text m_txPropName = null;
    private GameObject m_goBuyDes = null;
    private GameObject m_goSellDes = null;
    private GameObject m_goGold = null;
    private GameObject m_godiamond = null;
    private Text m_txBuyPrice = null;
    private Text m_txExplain = null;
    private Text m_txPropCount = null;
    private string m_sName = string.Empty;
    private string m_sUnitName = string.Empty;
    private GlobalDef.tagPropItem m_PropItem;
    private GlobalDef.tagUserPropItem m_UserPropItem;
    private bool m_bUserHas = false;
    //私有变量
    private Transform trSelf = null;
    /// <summary>
    /// Owned quantity cached by Show; zero makes give and sell open a prompt to go and earn the
    /// prop instead of their panels.
    /// </summary>
    private int m_nPropCount = 0;

    void Awake()
    {
        // Only the first component is stored as the shared instance, yet every instance still
        // finds its controls and binds its buttons below.
        if (instance == null)
        {
            instance = this;
        }
        trSelf = transform.FindChild("PanelPersonalPackage/PanelPackage/PanelContent/PanelPropInfo");
        Transform trBtns = trSelf.FindChild("PanelBtns");
        m_btnGive = trBtns.FindChild("ButtonGive").GetComponent<Button>();
        m_btnSell = trBtns.FindChild("ButtonSell").GetComponent<Button>();
        m_btnBuy = trBtns.FindChild("ButtonBuy").GetComponent<Button>();
        m_imgIcon = trSelf.FindChild("ImageIcon").GetComponent<Image>();
        m_txPropName = trSelf.FindChild("TextPropName").GetComponent<Text>();
        m_txBuyPrice = trSelf.FindChild("TextPriceNum").GetComponent<Text>();
        m_txExplain = trSelf.FindChild("TextExplain").GetComponent<Text>();
        m_goBuyDes = trSelf.FindChild("TextBuyPriceDes").gameObject;
        m_goSellDes = trSelf.FindChild("TextSellPriceDes").gameObject;
        m_goGold = trSelf.FindChild("Imagegold").gameObject;
        m_godiamond = trSelf.FindChild("Imagediamond").gameObject;
        m_txPropCount = trSelf.FindChild("TextPropNum").GetComponent<Text>();
        m_nPropCount = 0;
        m_btnGive.onClick.AddListener(delegate() { OnClick(m_btnGive); });
        m_btnSell.onClick.AddListener(delegate() { OnClick(m_btnSell); });
        m_btnBuy.onClick.AddListener(delegate() { OnClick(m_btnBuy); });

        // All price descriptors, both currency icons and the card itself start hidden until Show
        // decides what applies.
        m_godiamond.SetActive(false);
        m_goGold.SetActive(false);
        m_goBuyDes.SetActive(false);
        m_goSellDes.SetActive(false);
        trSelf.gameObject.SetActive(false);
    }

    //响应点击按钮
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnGive)
        {
            // Giving needs a positive VIP order; non-VIP users get a prompt whose accepting button
            // opens the shop on the gold purchase page.
            if (DataStorage.FishParamResult.nVipOrder > 0)
            {
                //--道具数量大于0
                if (m_nPropCount == 0)
                {
                    string sTip = "你还未获得<color=#E03533FF>XXX</color>，立即前往游戏获得吧！".Replace("XXX", m_sName);
                    UIPublicPanelTipMore.instance.ShowWithBts(sTip, UIPublicPanelTipMore.EnBtnType.QianWang, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) =>
                    {
                        if (bFlag)
                        {
                            // When the prompt's callback reports true, a quick logon starts only
                            // while the current scene is the ROOM_DZ scene; elsewhere nothing more
                            // happens.
                            if (GameScene.CheckScene(GameScene.EmType.ROOM_DZ))
                                RoomList3D.instance.QuickLogon();
                        }
                    }, true);
                }
                else
                {
                    UIPanelPackagePropGive.instance.Show(this.m_PropItem, m_UserPropItem);
                }
            }
            else
            {
                //--非会员
                string sTip = "您还不是VIP用户，无法赠送！是否立即开启VIP";
                UIPublicPanelTipMore.instance.ShowWithBts(sTip, UIPublicPanelTipMore.EnBtnType.KaiQi, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) =>
                {
                    if (bFlag)
                    {
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, false);
                    }
                }, true);
            }
        }
        else if (btn == m_btnSell)
        {
            //出售(道具数量大于0)
            if (m_nPropCount == 0)
            {
                string sTip = "你还未获得<color=#E03533FF>XXX</color>，立即前往游戏获得吧！".Replace("XXX", m_sName);
                UIPublicPanelTipMore.instance.ShowWithBts(sTip, UIPublicPanelTipMore.EnBtnType.QianWang, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) =>
                {
                    if (bFlag)
                    {
                        if (GameScene.CheckScene(GameScene.EmType.ROOM_DZ))
                            RoomList3D.instance.QuickLogon();
                    }
                }, true);
            }
            else
            {
                UIPanelPropSell.instance.Show(this.m_PropItem, m_UserPropItem, m_nPropCount);
            }
        }
        else if (btn == m_btnBuy)
        {
            DataeyeStatistic.Record("大厅-背包-道具-购买-");
            // Diamond buying (cbCanBuySys) takes priority and passes false to the buy panel, while
            // gold buying passes true. A prop with neither flag records the statistic and does
            // nothing else.
            if (m_PropItem.cbCanBuySys > 0)
            {
                UIPanelPropBuy.instance.Show(false, this.m_PropItem, m_nPropCount);
            }
            else
            {
                if (m_PropItem.cbCanBuySysByGold > 0)
                {
                    UIPanelPropBuy.instance.Show(true, this.m_PropItem, m_nPropCount);
                }
            }
        }
    }

    //隐藏自己
    public void Hide(bool bHide)
    {
        // The argument is ignored; the card is always deactivated.
        trSelf.gameObject.SetActive(false);
    }

    public void Show(GlobalDef.tagPropItem PropItem, GlobalDef.tagUserPropItem UserPropItem, bool bUserHas)
    {
        trSelf.gameObject.SetActive(true);
        //--基本参数
        this.m_PropItem = PropItem;
        this.m_UserPropItem = UserPropItem;
        this.m_bUserHas = bUserHas;

        if (this.m_bUserHas)
        {
            // The owned count is read from DataStorage.UserPropItemDty by prop ID rather than from
            // UserPropItem, so that collection must already hold an entry for this ID whenever
            // bUserHas is true.
            m_nPropCount = (int)DataStorage.UserPropItemDty[(int)this.m_PropItem.dwPropID].dwPropCount;
            this.m_txPropCount.text = m_nPropCount.ToString();
        }
        else
        {
            m_nPropCount = 0;
            this.m_txPropCount.text = "0";
        }

        //--图标
        Util.MatchingSpriteFromDty(this.m_imgIcon, this.m_PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);

        //--名称
        this.m_sName = DataConvert.ByteToString(this.m_PropItem.szName, true);
        DataeyeStatistic.Record("大厅-背包-道具-" + this.m_sName);
        this.m_sUnitName = DataConvert.ByteToString(this.m_PropItem.szUnitName, true);
        this.m_txPropName.text = this.m_sName;

        //--描述
        string sDescribe = DataConvert.ByteToString(this.m_PropItem.szDescribe, true);
        sDescribe = Util.ReplaceHuChang(sDescribe);
        this.m_txExplain.text = sDescribe;

        //--显示按钮
        this.m_btnSell.gameObject.SetActive(PropItem.cbCanSaleSys > 0);
        this.m_btnGive.gameObject.SetActive(PropItem.cbCanLargess > 0);
        bool bBuy = false;
        // The diamond price wins over the gold price for the buy label; bBuy records that some
        // kind of purchase is possible.
        if (PropItem.cbCanBuySys > 0)
        {
            bBuy = true;
            this.m_goBuyDes.SetActive(true);
            this.m_godiamond.SetActive(true);
            this.m_txBuyPrice.text = this.m_PropItem.nBuySysDiamond.ToString();
        }
        else if (PropItem.cbCanBuySysByGold > 0)
        {
            bBuy = true;
            this.m_goBuyDes.SetActive(true);
            this.m_txBuyPrice.text = this.m_PropItem.nBuySysByGold.ToString();
        }

        bool bSell = false;
        // Sale uses the same price text, which now holds nSaleSysMoney, and shows the sell
        // descriptor with the gold icon.
        if (PropItem.cbCanSaleSys > 0)
        {
            bSell = true;
            m_goSellDes.SetActive(true);
            this.m_txBuyPrice.text = this.m_PropItem.nSaleSysMoney.ToString();
            m_goGold.SetActive(true);
        }

        //--增加道具购买特殊处理
        if (PropItem.cbCanBuySysByGold > 0)
        {
            //增加道具购买字典的处理
            if (PropItem.dwPropID == 12 || PropItem.dwPropID == 11)
            {
                this.m_goBuyDes.SetActive(false);
                this.m_txBuyPrice.gameObject.SetActive(true);
                this.m_godiamond.SetActive(false);
                this.m_btnBuy.gameObject.SetActive(false);
                return;
            }
        }
        //--默认
        this.m_txBuyPrice.gameObject.SetActive(bBuy || bSell);
        this.m_goBuyDes.SetActive(bBuy);
        this.m_goSellDes.SetActive(bSell);
        this.m_godiamond.SetActive(bBuy);
        this.m_goGold.SetActive(bSell);
        this.m_btnBuy.gameObject.SetActive(bBuy);
        trSelf.gameObject.SetActive(true);
    }
}
