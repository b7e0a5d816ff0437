/*
 * A shop row that offers one prop for either gold or diamonds. Set caches the prop record, then
 * shows its icon, name and price with the matching currency icon. It also builds an explanation
 * string and stores two callbacks from the owner. A click on the item body passes the explanation
 * to one callback. A click on the buy button passes the prop ID and the gold flag to the other.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemExchangeProp : MonoBehaviour
{
    private int m_iItemID = -1;
    private string m_sExplain = string.Empty;
    private Button m_btnItem;
    private Image m_imgIcon;
    private Text m_txName;
    private Text m_txCost;
    private GameObject m_goPanelGiving;
    private Text m_txGivingCount;
    private Button m_btnBuy;
    private GameObject m_goImgGold;
    private GameObject m_goImgDiamond;
    private bool m_bInited = false;
    private GlobalDef.tagPropItem m_PropItem;
    private Action<int, bool> AcClickCallBack;
    private Action<string> AcShowExplainCallBack;
    private bool m_bByGold = false;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_goPanelGiving = transform.FindChild("PanelGiving").gameObject;
        // The giving panel starts hidden, and nothing in this class shows it.
        m_goPanelGiving.SetActive(false);

        Transform trBuy = transform.FindChild("ButtonBuy");
        m_btnBuy = trBuy.GetComponent<Button>();
        m_txCost = trBuy.FindChild("TextCost").GetComponent<Text>();
        m_goImgGold = trBuy.FindChild("ImageGold").gameObject;
        m_goImgDiamond = trBuy.FindChild("ImageDiamond").gameObject;

        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();

        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
        m_btnBuy.onClick.AddListener(() => { OnClick(m_btnBuy); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            if (AcShowExplainCallBack != null)
            {
                // An empty explanation is skipped. m_sExplain starts empty, so item clicks before
                // Set do nothing.
                if (m_sExplain.Length > 0)
                {
                    AcShowExplainCallBack(m_sExplain);
                }
            }
        }
        else if (btn == m_btnBuy)
        {
            if (AcClickCallBack != null)
            {
                // Tells the owner which prop to buy and, through m_bByGold, which currency this
                // row priced it in.
                AcClickCallBack((int)m_PropItem.dwPropID, m_bByGold);
            }
        }
    }

    public void Set(int iItemID, bool bGold, GlobalDef.tagPropItem PropItem, Action<string> AcShowExplainCallBack, Action<int, bool> AcClickCallBack)
    {
        CheckInit();
        m_bByGold = bGold;
        m_iItemID = iItemID;
        m_PropItem = PropItem;

        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
        m_txName.text = DataConvert.ByteToString(PropItem.szName, true);

        m_goImgGold.SetActive(bGold);
        m_goImgDiamond.SetActive(!bGold);
        if (bGold)
        {
            // Gold price is the minimum count times the unit gold price, divided by 10000, with 万
            // appended. For example, 10 × 50000 = 500000 becomes "50万". If the fields are
            // integers, any remainder is dropped: 10 × 1500 = 15000 becomes "1万".
            m_txCost.text = PropItem.nBuySysCountMin * PropItem.nBuySysByGold / 10000 + "万";
        }
        else
        {
            // Diamond price is shown as the full product, with no unit scaling.
            m_txCost.text = (PropItem.nBuySysCountMin * PropItem.nBuySysDiamond).ToString();
        }

        //道具说明
        m_sExplain = DataConvert.ByteToString(PropItem.szName, true) + "：" + DataConvert.ByteToString(PropItem.szDescribe, true);
        // Produces "name：description" and passes it through Util.ReplaceHuChang before it is
        // stored for the explain callback.
        m_sExplain = Util.ReplaceHuChang(m_sExplain);

        // The callbacks are replaced on every Set. The this. qualifier is needed because the
        // parameters shadow the fields.
        this.AcShowExplainCallBack = AcShowExplainCallBack;
        this.AcClickCallBack = AcClickCallBack;
    }

}
