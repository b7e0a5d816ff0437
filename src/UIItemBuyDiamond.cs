/*
 * Renders one diamond purchase offer and reports, on a buy click, the item id and the diamond
 * count the buyer would receive. Set fills the icon, name and price labels from a PayItemGold
 * record. UpdataActivity then uses DataStorage.GetPayed to decide whether the first-purchase bonus
 * still applies, and that sets both the bonus visuals and the total. UpdataActivity is public so
 * it can be rerun without Set, but Set must have stored the record first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemBuyDiamond : MonoBehaviour
{   
    private Image m_imgIcon;
    private Text m_txName;
    private GameObject m_goHuoDong;
    private GameObject m_goPanelGiving;
    private Text m_txGivingCount;
    private Button m_btnBuy;
    private Text m_txCost;

    private int m_iItemID = -1;
    private int m_nPrice = 0;
    private int m_nToatlCount = 0;
    private bool m_bInited = false;

    /// <summary>
    /// Receives the item id and the total count: the base amount plus the bonus while the bonus
    /// applies.
    /// </summary>
    private Action<int, int> AcClickCallBack;

    private PayItemGold m_payItemGold;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_goHuoDong = transform.FindChild("ImageHuoDong").gameObject;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_goPanelGiving = transform.FindChild("PanelGiving").gameObject;
        m_txGivingCount = m_goPanelGiving.transform.FindChild("TextCount").GetComponent<Text>();
        m_btnBuy = transform.FindChild("ButtonBuy").GetComponent<Button>();
        m_txCost = m_btnBuy.transform.FindChild("TextCost").GetComponent<Text>();

        m_btnBuy.onClick.AddListener(delegate () { OnClick(m_btnBuy); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnBuy && AcClickCallBack != null)
        {
            AcClickCallBack.Invoke(m_iItemID, m_nToatlCount);
        }
    }

    public void Set(int iItemID, PayItemGold payItemGold, Action<int, int> AcClickCallBack)
    {
        CheckInit();
        m_iItemID = iItemID;
        m_payItemGold = payItemGold;
        Util.MatchingSpriteFromDty(m_imgIcon, iItemID.ToString(), AssetsLoadCtr.s_dtySCDiamondIconSp);
        m_txName.text = "XXX 云钻".Replace("XXX", payItemGold.getjb.ToString());
        try
        {
            m_nToatlCount = payItemGold.getjb;
            double fNum = payItemGold.amount;
            string strCost = payItemGold.amount.ToString();
            // The truncated price is also the key UpdataActivity uses to look up past payments;
            // for example, an amount of 6.5 gives a key of 6.
            m_nPrice = (int)fNum;
            // For whole amounts, the label uses the integer text, so a price of 6 shows as 6
            // followed by the currency unit.
            if (fNum == m_nPrice)
            {
                strCost = m_nPrice.ToString();
            }            
            m_txCost.text = "XXX 元".Replace("XXX", strCost);
            m_txGivingCount.text = "首充赠送  <color=#FFF600FF><size=25>XXX</size></color>  云钻".Replace("XXX", payItemGold.senddiamond.ToString());
        }
        catch (Exception)
        {
            
        }

        // If formatting throws, the catch swallows the exception, and Set still runs
        // UpdataActivity and stores the callback.
        UpdataActivity();
        this.AcClickCallBack = AcClickCallBack;
    }

    public void UpdataActivity()
    {
        bool bCanHavwSpecial = !(DataStorage.GetPayed(m_nPrice, WebInterface.EmSubPayType.DIAMOND));
        // No payment is recorded, so the bonus applies. For example, getjb 100 with senddiamond
        // 100 gives a total of 200 and shows the activity badge instead of the gift panel. getjb
        // 100 with senddiamond 20 gives 120 and shows the gift panel. A bonus of 0 hides both.
        if (bCanHavwSpecial)
        {
            m_nToatlCount = m_payItemGold.getjb + m_payItemGold.senddiamond;
            if (m_payItemGold.getjb == m_payItemGold.senddiamond)
            {
                m_goHuoDong.SetActive(true);
                m_goPanelGiving.SetActive(false);
            }
            else
            {
                m_goHuoDong.SetActive(false);
                m_goPanelGiving.SetActive(m_payItemGold.senddiamond > 0);
            }
        }
        else
        {
            // After a recorded payment, only the base count is sent, and neither bonus visual is
            // shown.
            m_nToatlCount = m_payItemGold.getjb;
            m_goPanelGiving.SetActive(false);
            m_goHuoDong.SetActive(false);
        }
    }
}
