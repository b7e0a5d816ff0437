/*
 * Renders one gold-coin purchase offer. Set fills the icon, name and price, UpdataActivity chooses
 * between the base total and the bonus total, and a buy click passes the item id and that total to
 * the callback. The gold amounts are shown in units of ten thousand. The payment lookup uses the
 * GOLD pay type, and its key is read straight from the record.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemBuyGold : MonoBehaviour
{
    private Image m_imgIcon;
    private Text m_txName;
    private GameObject m_goHuoDong;
    private GameObject m_goPanelGiving;
    private Text m_txGivingCount;
    private Button m_btnBuy;
    private Text m_txCost;

    private int m_iItemID = -1;
    private bool m_bInited = false;

    private Action<int, int> AcClickCallBack;
    private int m_nToatlCount = 0;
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
        Util.MatchingSpriteFromDty(m_imgIcon, iItemID.ToString(), AssetsLoadCtr.s_dtySCGoldIconSp);
        // Integer division drops the remainder, so getjb 125000 becomes 12 before formatting,
        // followed by the ten-thousand unit.
        m_txName.text = "XXX万".Replace("XXX", Util.GetIntegerStringOnDescription( payItemGold.getjb / 10000));
        m_nToatlCount = payItemGold.getjb;
        try
        {
            double fNum = payItemGold.amount;
            string strCost = payItemGold.amount.ToString();
            // When the amount has no fractional part, the integer text is shown, so 30.0 appears
            // as 30.
            if(fNum == (int)fNum)
            {
                strCost = ((int)fNum).ToString();
            }
            m_txCost.text = "XXX 元".Replace("XXX", strCost);
            // The bonus is also divided by 10000 with integer division, so a bonus of 5000 shows
            // as 0.
            m_txGivingCount.text = "赠送  <color=#FFF600FF><size=25>XXX</size></color>  鱼币".Replace("XXX", (payItemGold.senddiamond / 10000) + "万");
        }
        catch (Exception)
        {

        }

        UpdataActivity();
        this.AcClickCallBack = AcClickCallBack;
    }

    public void UpdataActivity()
    {
        // The lookup key is the amount truncated to int; for example, 30.5 is checked as 30.
        bool bCanHavwSpecial = !(DataStorage.GetPayed((int)m_payItemGold.amount, WebInterface.EmSubPayType.GOLD));
        if (bCanHavwSpecial)
        {
            // While the bonus applies, the total is getjb plus senddiamond, for example 100000 +
            // 20000 = 120000. Equal values show the activity badge; otherwise the gift panel
            // appears only when the bonus is positive.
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
            // After a recorded payment, the callback receives only the base amount.
            m_nToatlCount = m_payItemGold.getjb;
            m_goPanelGiving.SetActive(false);
            m_goHuoDong.SetActive(false);
        }
    }
}
