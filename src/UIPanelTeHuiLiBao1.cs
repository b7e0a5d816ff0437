/*
 * Shows a VIP level browser built on the same Plaza/PanelTeHuiLiBao prefab as the gift pack panel.
 * Init finds or instantiates it, clones the ItemProp template into two reward slots and wires the
 * buttons. Show draws the player's VIP order through FindCurVip, using level 1 when the order is
 * 0. The arrows step m_nCurVipID within 1 to VIPDescribeInfoDty.Count - 1. The pay button buys
 * nothing; it opens the shop's diamond page and hides this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;

public class UIPanelTeHuiLiBao1 : UIPanelBase
{
    private const string TAG = "UIPanelTeHuiLiBao-> ";
    private static UIPanelTeHuiLiBao1 _instance;

    private Transform m_trSelfPanel;

    private Button m_btnPay;
    private Button m_btnExit;
    private Button m_btnBlack;

    #region VIP内容

    private ChildList m_CLRMBCount;
    private ChildList m_CLRate;
    private Button m_btnLeft;
    private Button m_btnRight;
    private GameObject m_goImageLeft;
    private GameObject m_goImageRight;
    private GameObject m_goItemProp;
    private Image m_imgYulei;

    #endregion

    /// <summary>
    /// Runs Init on every access; the m_bInited guard makes repeat calls return at once.
    /// </summary>
    public static UIPanelTeHuiLiBao1 instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    /// <summary>
    /// Only the first component to wake becomes the shared instance.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private bool m_bInited = false;
    public void Init()
    {
        if (m_bInited == true)
        {
            return;
        }
        m_bInited = true;

        // Reuses an existing child or instantiates the prefab inactive, parented here and centred
        // at 1284x742.
        m_trSelfPanel = this.transform.FindChild("PanelTeHuiLiBao");
        if (m_trSelfPanel == null)
        {
            GameObject goTemp = AssetsLoadCtr.GetUIPrefab("Plaza/PanelTeHuiLiBao");
            GameObject goSelf = (GameObject)Instantiate(goTemp);
            goSelf.SetActive(false);
            goSelf.name = "PanelTeHuiLiBao";
            goSelf.transform.SetParent(this.transform);
            goSelf.transform.localScale = Vector3.one;

            RectTransform rectT = goSelf.GetComponent<RectTransform>();
            rectT.anchorMin = new Vector2(0.5f, 0.5f);
            rectT.anchorMax = new Vector2(0.5f, 0.5f);
            rectT.sizeDelta = new Vector2(1284, 742);
            rectT.anchoredPosition3D = new Vector3(0, 0, 0);

            m_trSelfPanel = goSelf.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        this.SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();

        Transform trPayPanel = trContent.FindChild("PanelVipPay");

        ////头部的道具设置
        m_goItemProp = trContent.FindChild("PanelSendList").FindChild("ItemProp").gameObject;
        m_goItemProp.SetActive(false);

        //设置左右下一个
        m_liUIItemVipProp.Clear();
        // Makes exactly two slots, index 0 for gold and index 1 for diamonds. ShowVip activates a
        // slot only when its amount is positive.
        for (int i = 0; i < 2; i++)
        {
            GameObject goItemSendProp = (GameObject)Instantiate(m_goItemProp);
            goItemSendProp.transform.SetParent(m_goItemProp.transform.parent);
            goItemSendProp.transform.localScale = Vector3.one;
            
            UIItemVipProp uiItemSendProp = Util.AddAnyComponent<UIItemVipProp>(goItemSendProp);
            m_liUIItemVipProp.Add(uiItemSendProp);
        }

        m_btnLeft = trContent.FindChild("ButtonLeft").GetComponent<Button>();
        m_btnRight = trContent.FindChild("ButtonRight").GetComponent<Button>();
        m_btnPay = trContent.FindChild("ButtonPay").GetComponent<Button>();

        m_goImageLeft = trContent.FindChild("ImageLeft").gameObject;
        m_goImageRight = trContent.FindChild("ImageRight").gameObject;

        Hide(false);

        m_btnPay.onClick.AddListener(() => { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });

        m_btnLeft.onClick.AddListener(() => { OnClick(m_btnLeft); });
        
        m_btnRight.onClick.AddListener(() => { OnClick(m_btnRight); });
    }
    
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // Closing here has no callback, unlike the gift pack panel.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnPay)
        {
            DataeyeStatistic.Record("大厅-VIP-充值");
            
            // Opens the shop on the diamond page, then hides this panel.
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, true);
            Hide(false);
        }
        else if (btn == m_btnLeft)
        {
            DataeyeStatistic.Record("大厅-VIP-左右");
            
            ShowNextVip(false);
        }
        else if (btn == m_btnRight)
        {
            DataeyeStatistic.Record("大厅-VIP-左右");
            
            ShowNextVip(true);
        }
    }
     
    public override void Show()
    {
        ShowCurVipPay();
        // Draws the player's own level before the base Show runs.
        FindCurVip();
        
        base.Show();

        DataeyeStatistic.Record("大厅-VIP-显示");
    }
    
    void ShowCurVipPay()
    {
        CMD_Plaza.CMD_GP_Vip2_Experience_List gpVipInfo = DataStorage.VipExperience;
        CMD_Plaza.CMD_GP_Fish_Param_Result gpFishParamResult = DataStorage.FishParamResult;
        int iVipOrder = gpFishParamResult.nVipOrder;
    }

    void FindCurVip()
    {
        CMD_Plaza.CMD_GP_Fish_Param_Result gpFishParamResult = DataStorage.FishParamResult;
        // An order of 0 is shown as level 1, the lowest level the browser pages to.
        if (gpFishParamResult.nVipOrder == 0)
        {
            ShowVip(1);
        }
        else
        {
            ShowVip((int)gpFishParamResult.nVipOrder);
        }
    }

    /// <summary>
    /// Current level; ShowNextVip keeps it between 1 and VIPDescribeInfoDty.Count - 1.
    /// </summary>
    private int m_nCurVipID = 1;
    List<UIItemVipProp> m_liUIItemVipProp = new List<UIItemVipProp>();

    void ShowNextVip(bool bNext)
    {
        // Steps by one and clamps at either end without redrawing. With Count 11 at level 10,
        // pressing right gives 11, which is clamped back to 10 and nothing is redrawn.
        m_nCurVipID += (bNext ? 1 : -1);
        if (m_nCurVipID < 1)
        {
            m_nCurVipID = 1;
            return;
        }
        else if (m_nCurVipID > DataStorage.VIPDescribeInfoDty.Count - 1)
        {
            m_nCurVipID = DataStorage.VIPDescribeInfoDty.Count - 1;
            return;
        }
        ShowVip(m_nCurVipID);
    }

    /// <summary>
    /// 传入VIP等级
    /// </summary>
    /// <param name="nVipLevel"></param>
    void ShowVip(int nVipLevel)
    {
        // Levels below 1 are ignored. The arrow state is set before the key check, so a level
        // missing from VIPDescribeInfoDty updates the arrows but leaves the content and
        // m_nCurVipID unchanged.
        if (nVipLevel < 1)
        {
            return;
        }
        else
        {
            if (nVipLevel == 1)
            {
                EnableBtnLeft(false);
                EnableBtnRight(true);
            }
            else if (nVipLevel == DataStorage.VIPDescribeInfoDty.Count - 1)
            {
                EnableBtnLeft(true);
                EnableBtnRight(false);
            }
            else
            {
                EnableBtnLeft(true);
                EnableBtnRight(true);
            }

            if (!DataStorage.VIPDescribeInfoDty.ContainsKey((uint)nVipLevel))
            {
                return;
            }
        }

        m_nCurVipID = nVipLevel;

        ClVIPDescribeInfo vipInfoDty = DataStorage.VIPDescribeInfoDty[(uint)nVipLevel];

        //vip文本
        string sVip = vipInfoDty.nVipLevel.ToString();
        
        // Fills the slots only when both exist. Gold goes to slot 0 and diamonds to slot 1, each
        // with its one-time amount; an amount of 0 hides that slot.
        if(m_liUIItemVipProp.Count == 2)
        {
            if(vipInfoDty.nAwardOneTimeGold > 0)
            {
                m_liUIItemVipProp[0].Set(0, 0, (int)(vipInfoDty.nAwardOneTimeGold));
                m_liUIItemVipProp[0].gameObject.SetActive(true);
            }
            else
            {
                m_liUIItemVipProp[0].gameObject.SetActive(false);
            }

            if(vipInfoDty.nAwardOneTimeDiamond > 0)
            {
                m_liUIItemVipProp[1].Set(1, 1, (int)(vipInfoDty.nAwardOneTimeDiamond));
                m_liUIItemVipProp[1].gameObject.SetActive(true);
            }
            else
            {
                m_liUIItemVipProp[1].gameObject.SetActive(false);
            }
        }

        UpdateRewardGetState();
    }

    void EnableBtnLeft(bool bEnable)
    {
        m_btnLeft.gameObject.SetActive(bEnable);
        m_goImageLeft.SetActive(!bEnable);
    }

    void EnableBtnRight(bool bEnable)
    {
        m_btnRight.gameObject.SetActive(bEnable);
        m_goImageRight.SetActive(!bEnable);
    }

    /// <summary>
    /// Joins the non-empty strings with newlines and counts them. For example, {"a", "", "b"} gives
    /// "a\nb" with a count of 2. A newline follows every non-empty entry except the last array
    /// entry, so {"a", "b", ""} gives "a\nb\n".
    /// </summary>
    string GetCombineString(string[] stringArray, ref int nLineCount)
    {
        nLineCount = 0;
        StringBuilder sbTempResult = new StringBuilder();

        for (int i = 0; i < stringArray.Length; i++)
        {
            if (stringArray[i] != null && stringArray[i].Length > 0)
            {
                nLineCount++;
                sbTempResult.Append(stringArray[i]);
                if (i < stringArray.Length - 1)
                {
                    sbTempResult.Append("\n");
                }
            }
        }
        return sbTempResult.ToString();
    }

    public void UpdateRewardGetState()
    {

    }
}
