/*
 * Drives the VIP panel, which shows the player's progress toward the next VIP level and a page of
 * perks and one-time rewards for a chosen level. The first access to `instance` runs `Init` once,
 * which finds or builds the panel, caches its widgets, clones two reward slots and wires every
 * button to `OnClick`. `Show` fills the progress bar from `DataStorage`, then opens the page for
 * the player's own level. The left and right buttons step `m_nCurVipID` through the pages.
 * `ShowVip` redraws the page and refreshes the claim button, which sends a reward request for the
 * page shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using static CMD_Plaza;
using DG.Tweening;
using LitJson;

public class UIPanelVip2 : UIPanelBase
{
    private const string TAG = "UIPanelVip2-> ";

    private static UIPanelVip2 _instance;
    /// <summary>
    /// Every read runs `Init` first, so the first caller builds the UI; later reads return straight
    /// away because `Init` guards itself with `m_bInited`.
    /// </summary>
    public static UIPanelVip2 instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    bool m_bInited;

    Transform m_trSelfPanel;

    Button m_btnPay;
    Button m_btnExit;
    Button m_btnBlack;

    Image m_imgCurVip;
    Image m_imgArrow;
    Text m_txRMB;
    Text m_txNextVip;
    Text m_txProgress;
    GameObject m_goPanelTipNormal;
    GameObject m_goPanelTipFull;

    Text m_txShowVip;
    Text m_txTeQuan;
    RectTransform m_rtrTeQuan;
    /// <summary>
    /// Starting value only; `Init` replaces it with the height of the perks scroll view, so the
    /// text box never gets shorter than its viewport.
    /// </summary>
    float m_fTxTeQuanMinHeight = 310f;
    float m_fTxTeQuanHeightAddPerLine = 36f;

    GameObject m_goPanelDialog;
    Button m_btnDialogBlack;
    Text m_txDialog;
    Image m_imgPao;
    Image m_imgPaoName;
    Button m_btnLingQu;
    Button m_btnXiangQing;
    Button m_btnLeft;
    Button m_btnRight;
    GameObject m_goImageLeft;
    GameObject m_goImageRight;
    GameObject m_goItemProp;
    /// <summary>
    /// Holds exactly two clones after `Init`: slot 0 shows gold and slot 1 shows diamonds.
    /// `ShowVip` skips the reward slots if the count is not 2.
    /// </summary>
    List<UIItemVipProp> m_liUIItemVipProp = new List<UIItemVipProp>(); 

	// Use this for initialization
	public void Init () {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        // Reuses a panel already under this object; otherwise it instantiates the prefab hidden
        // and centres it at 1284x742 under this transform.
        m_trSelfPanel = transform.FindChild("PanelVip2");
        if (m_trSelfPanel == null)
        {
            GameObject goPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelVip2");
            GameObject goPanelIns = Instantiate(goPanel);
            goPanelIns.SetActive(false);
            goPanelIns.name = "PanelVip2";

            goPanelIns.transform.SetParent(transform);
            goPanelIns.transform.localScale = Vector3.one;
            RectTransform rtr = goPanelIns.GetComponent<RectTransform>();
            rtr.anchorMin = new Vector2(0.5f, 0.5f);
            rtr.anchorMax = new Vector2(0.5f, 0.5f);
            rtr.sizeDelta = new Vector2(1284f, 742f);
            rtr.anchoredPosition3D = new Vector3(0, 0, 0);

            m_trSelfPanel = goPanelIns.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();

        Transform trPanelPay = trContent.FindChild("PanelVipPay");
        
        m_imgCurVip = trPanelPay.FindChild("ImageCurVIP").GetComponent<Image>();

        m_btnPay = trPanelPay.FindChild("ButtonPay").GetComponent<Button>();

        m_imgArrow = trPanelPay.FindChild("ImageArrow").GetComponent<Image>();

        m_txProgress = trPanelPay.FindChild("TextProgress").GetComponent<Text>();

        m_goPanelTipNormal = trPanelPay.FindChild("PanelTipNormal").gameObject;
        m_txRMB = m_goPanelTipNormal.transform.FindChild("TextRMB").GetComponent<Text>();
        m_txNextVip = m_goPanelTipNormal.transform.FindChild("TextVIP").GetComponent<Text>();

        m_goPanelTipFull = trPanelPay.FindChild("PanelTipFull").gameObject;
        
        m_txShowVip = trContent.FindChild("TextVIP").GetComponent<Text>();
        m_txTeQuan = trContent.FindChild("ScrollViewVIPTeQuan").GetComponent<ScrollRect>().content.GetComponent<Text>();

        m_rtrTeQuan = m_txTeQuan.GetComponent<RectTransform>();

        m_fTxTeQuanMinHeight = trContent.FindChild("ScrollViewVIPTeQuan").GetComponent<RectTransform>().sizeDelta.y;

        m_btnXiangQing = trContent.FindChild("ButtonXiangQing").GetComponent<Button>();

        m_imgPao = trContent.FindChild("ImagePao").GetComponent<Image>();
        m_imgPaoName = trContent.FindChild("ImagePaoName").GetComponent<Image>();
        
        // The template stays inactive and serves only as a source for the clones made below, which
        // are placed under the same parent.
        m_goItemProp = trContent.FindChild("PanelSendList").FindChild("ItemProp").gameObject;
        m_goItemProp.SetActive(false);

        m_liUIItemVipProp.Clear();
        for (int i = 0; i < 2; i++)
        {
            GameObject goItemIns = Instantiate(m_goItemProp);
            goItemIns.transform.SetParent(m_goItemProp.transform.parent);
            goItemIns.transform.localScale = Vector3.one;
            UIItemVipProp uiItemVipProp = Util.AddAnyComponent<UIItemVipProp>(goItemIns);
            m_liUIItemVipProp.Add(uiItemVipProp);
        }

        m_btnLingQu = trContent.FindChild("ButtonLingQu").GetComponent<Button>();

        m_btnLeft = trContent.FindChild("ButtonLeft").GetComponent<Button>();
        m_btnRight = trContent.FindChild("ButtonRight").GetComponent<Button>();
        m_goImageLeft = trContent.FindChild("ImageLeft").gameObject;
        m_goImageRight = trContent.FindChild("ImageRight").gameObject;

        m_goPanelDialog = trContent.FindChild("PanelDialog").gameObject;
        m_btnDialogBlack = m_goPanelDialog.transform.FindChild("ButtonBlack").GetComponent<Button>();
        m_txDialog = m_goPanelDialog.transform.FindChild("PanelDialog").FindChild("Text").GetComponent<Text>();

        Hide(false);

        
        m_btnPay.onClick.AddListener(() => { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        m_btnDialogBlack.onClick.AddListener(() => { OnClick(m_btnDialogBlack); });
        m_btnLingQu.onClick.AddListener(() => { OnClick(m_btnLingQu); });
        m_btnXiangQing.onClick.AddListener(() => { OnClick(m_btnXiangQing); });

        m_btnLeft.onClick.AddListener(() => { OnClick(m_btnLeft); });
        m_btnRight.onClick.AddListener(() => { OnClick(m_btnRight); });

        // The details button shows only when `Constant.s_bEnableSend` is set, so on builds without
        // it the dialog cannot be opened from this panel.
        m_btnXiangQing.gameObject.SetActive(Constant.s_bEnableSend);
	}

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if(btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
        else if(btn == m_btnPay)
        {
            DataeyeStatistic.Record("大厅-VIP-充值");
            // Opens the shop on the buy-diamond tab and hides this panel with the flag false, the
            // same call `Init` makes.
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, true);
            Hide(false);
        }
        else if(btn == m_btnDialogBlack)
        {
            ShowPanelDialog(false);
        }
        else if (btn == m_btnLingQu)
        {
            DataeyeStatistic.Record("大厅-VIP-领取");
            // Ignores presses within 2 seconds of the last accepted one. The request names the
            // page on screen, not the player's level.
            if (Time.time - m_fLingQuLastClickTime > m_fLingQuClickCD)
            {
                m_fLingQuLastClickTime = Time.time;
                if (m_nCurVipID > 0)
                {
                    MsgHallDeal.instance.SendGetVipReward((uint) m_nCurVipID);
                }
            }
        }
        else if (btn == m_btnXiangQing)
        {
            DataeyeStatistic.Record("大厅-VIP-详情");
            ShowPanelDialog(true);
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

    float m_fLingQuLastClickTime = 0f;//领取福利操作上次点击时间
    float m_fLingQuClickCD = 2f;//领取福利操作CD
    public override void Show()
    {
        // Progress is drawn first; `FindCurVip` then selects the page, and that page's redraw also
        // refreshes the claim button. Any open details dialog is closed before the base class
        // shows the panel.
        ShowCurVipPay();
        FindCurVip();

        ShowPanelDialog(false);
        base.Show();

        DataeyeStatistic.Record("大厅-VIP-显示");
    }

    void ShowCurVipPay()
    {
        CMD_GP_Vip2_Experience_List cmdVipExperienceList = DataStorage.VipExperience;
        CMD_GP_Fish_Param_Result cmdGpFishParamResult = DataStorage.FishParamResult;
        int nCurVipLevel = cmdGpFishParamResult.nVipOrder;

        Util.MatchingSpriteFromDty(m_imgCurVip, nCurVipLevel.ToString(), AssetsLoadCtr.s_dtyVipSp, false);
        // Example with level 2, `nCount` 5, `nExperience[2]` = 500 and experience 200: the fill is
        // 0.4, the progress text is "200/500", the next-level text is "VIP 3" and the remaining
        // text is "300元".
        if (nCurVipLevel < cmdVipExperienceList.nCount)
        {
            m_goPanelTipNormal.SetActive(true);
            m_goPanelTipFull.SetActive(false);

            if (cmdVipExperienceList.nCount > nCurVipLevel)
            {
                int nMax = cmdVipExperienceList.nExperience[nCurVipLevel];
                m_imgArrow.fillAmount = (float)(cmdGpFishParamResult.nVip2Experience) / nMax;
                m_txProgress.text = cmdGpFishParamResult.nVip2Experience.ToString() + @"/" + nMax.ToString();
                m_txNextVip.text = @"VIP XXX".Replace(@"XXX", (nCurVipLevel + 1).ToString());
                m_txRMB.text = @"XXX元".Replace(@"XXX", (nMax - cmdGpFishParamResult.nVip2Experience).ToString());
            }
        }
        else 
        {
            // At the top level (level equal to `nCount` and above 0) the bar is full and shows the
            // last threshold over itself. Any other level leaves both tip panels and the bar as
            // they were.
            if (nCurVipLevel > 0 && nCurVipLevel == cmdVipExperienceList.nCount)
            {
                int nValue = cmdVipExperienceList.nExperience[nCurVipLevel - 1];
                m_imgArrow.fillAmount = 1f;
                m_txProgress.text = nValue.ToString() + "/" + nValue.ToString();

                m_goPanelTipNormal.SetActive(false);
                m_goPanelTipFull.SetActive(true);
            }
        }
    }

    void FindCurVip()
    {
        CMD_GP_Fish_Param_Result cmdGpFishParamResult = DataStorage.FishParamResult;
        // A player at level 0 still sees page 1, since pages start at 1.
        if(cmdGpFishParamResult.nVipOrder == 0)
        {
            ShowVip(1);
            return;
        }
        ShowVip(cmdGpFishParamResult.nVipOrder);
    }

    void ShowPanelDialog(bool bShow)
    {
        m_goPanelDialog.SetActive(bShow);
    }

    /// <summary>
    /// Page currently shown, kept between 1 and `VIPDescribeInfoDty.Count - 1` by `ShowNextVip`;
    /// `ShowVip` sets it only when the dictionary has that key.
    /// </summary>
    int m_nCurVipID = 1;
    void ShowNextVip(bool bNext)
    {
        // When the step leaves the range, the value is pulled back and the method returns without
        // redrawing. With 11 entries the pages run from 1 to 10, and pressing right on page 10
        // leaves page 10 on screen.
        m_nCurVipID += bNext ? 1 : -1;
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
    void ShowVip(int nVipLevel)
    {
        if (nVipLevel < 1)
        {
            return;
        }
        // The arrows are set before the dictionary check below, so a missing key still updates
        // them but leaves the rest of the page unchanged.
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

        if (!DataStorage.VIPDescribeInfoDty.ContainsKey((uint) nVipLevel))
        {
            return;
        }
        m_nCurVipID = nVipLevel;

        ClVIPDescribeInfo vipInfo = DataStorage.VIPDescribeInfoDty[(uint) nVipLevel];
        string sLevel = vipInfo.nVipLevel.ToString();
        m_txShowVip.text = @"VIP XXX".Replace(@"XXX", sLevel);
        int nLineCount = 0;
        m_txTeQuan.text = GetCombineString(vipInfo.sTeQuanDescribe, ref nLineCount);
        //根据文本内容设置特权描述框的高度
        Vector2 size = m_rtrTeQuan.sizeDelta;
        // The height is the larger of the viewport height and the text's preferred height. The y
        // position is then set to minus half that height, so a centre-pivoted box keeps its top
        // edge at the anchor as it grows.
        size.y = Mathf.Max(m_fTxTeQuanMinHeight, m_txTeQuan.preferredHeight);
        m_rtrTeQuan.sizeDelta = size;
        Vector2 sizePos = m_rtrTeQuan.anchoredPosition;
        sizePos.y = -size.y * 0.5f;
        m_rtrTeQuan.anchoredPosition = sizePos;

        // `nLineCount` is overwritten here; the count from the perks text is not kept.
        m_txDialog.text = GetCombineString(vipInfo.sSendYuLeiDescribe, ref nLineCount);

        Util.MatchingSpriteFromDty(m_imgPao, sLevel, AssetsLoadCtr.s_dtyVipPaoSp, true);
        Util.MatchingSpriteFromDty(m_imgPaoName, sLevel, AssetsLoadCtr.s_dtyVipPaoNameSp, true);

        if (m_liUIItemVipProp.Count == 2)
        {
            // A slot shows only when its amount is above zero; otherwise it is hidden, so a level
            // can show zero, one or two rewards.
            if (vipInfo.nAwardOneTimeGold > 0)
            {
                m_liUIItemVipProp[0].Set(0, 0, (int) vipInfo.nAwardOneTimeGold);
                m_liUIItemVipProp[0].gameObject.SetActive(true);
            }
            else
            {
                m_liUIItemVipProp[0].gameObject.SetActive(false);
            }

            if (vipInfo.nAwardOneTimeDiamond > 0)
            {
                m_liUIItemVipProp[1].Set(1, 1, (int) vipInfo.nAwardOneTimeDiamond);
                m_liUIItemVipProp[1].gameObject.SetActive(true);
            }
            else
            {
                m_liUIItemVipProp[1].gameObject.SetActive(false);
            }
        }

        UpdateRewardGetState();
    }

    /// <summary>
    /// The button and its greyed image are opposites, so exactly one of them is visible at each
    /// end.
    /// </summary>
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

    string GetCombineString(string[] stringArray, ref int nLineCount)
    {
        nLineCount = 0;
        StringBuilder sbr = new StringBuilder();
        // Null and empty entries are skipped. A newline follows each kept entry unless it is the
        // array's last index, so a trailing empty entry leaves a newline at the end.
        for (int index = 0; index < stringArray.Length; index++)
        {
            if (stringArray[index] != null && stringArray[index].Length > 0)
            {
                nLineCount++;
                sbr.Append(stringArray[index]);
                if (index < stringArray.Length - 1)
                {
                    sbr.Append("\n");
                }
            }
        }
        return sbr.ToString();
    }

    public void UpdateRewardGetState()
    {
        int nCanGetRewardType = DataStorage.FishParamResult.nVipOneTimeRewardType;
        // Shown only for a page from 1 up to the player's level that has an entry in the reward
        // mask table and whose bit is not yet set in `nVipOneTimeRewardType`. For example, a mask
        // of 4 with type 5 gives 5 & 4 = 4, so the button is hidden.
        if (m_nCurVipID > 0 && m_nCurVipID <= DataStorage.FishParamResult.nVipOrder && m_nCurVipID < GlobalDef.g_dwVipOneTimeReward.Length
            && ((nCanGetRewardType & GlobalDef.g_dwVipOneTimeReward[m_nCurVipID]) == 0))
        {
            m_btnLingQu.gameObject.SetActive(true);
        }
        else
        {
            m_btnLingQu.gameObject.SetActive(false);
        }
    }
}
