/*
 * Shows the VIP panel: current and next level badges, progress toward the next level, and a
 * scrollable row of one item per level that opens a description bubble when tapped. Awake caches
 * the child controls, hides the first scroll item as a template and hides the panel. Show fills
 * everything through SetPanel, which builds only once while items exist; scrolling or a repeated
 * tap hides the bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;

//VIP信息
public class UIPanelVip : UIPanelBase 
{
    private const string TAG = "UIPanelVip-> ";
    public static UIPanelVip instance;

    private List<GameObject> m_liItemVip = new List<GameObject>();
    private Transform m_trSelfPanel;
    private Button m_btnPay, m_btnExit, m_btnBlack;
    private Image m_imgCurVip, m_imgNextVip, m_imgArrow;
    private GameObject m_goPanelTipNormal, m_goPanelTipFull;
    private Image m_imgNextVip2;
    private ChildList m_CLRMBCount;
    private ScrollRect m_ScrollRectVip;
    private RectTransform m_rtrSRVipContent;
    private GameObject m_goPanelDialog;
    private Text m_txDialog;
    private GameObject m_goItemVip;
    /// <summary>
    /// Public, so other code can set it false and make the next Show rebuild from current
    /// DataStorage values.
    /// </summary>
    public bool m_bCreated = false;
    /// <summary>
    /// Last bubble position, kept so a second tap at the same spot closes the bubble instead of
    /// reopening it.
    /// </summary>
    private Vector2 m_v2DialogPos = Vector2.zero;

	public UIPanelVip() {}

	private void Awake()
	{
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = transform.FindChild("PanelVip");
        var trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1, Ease.Linear);
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_ScrollRectVip = trContent.FindChild("ScrollViewVip").GetComponent<ScrollRect>();
        m_goPanelDialog = trContent.FindChild("PanelDialog").gameObject;
        m_txDialog = m_goPanelDialog.transform.FindChild("Text").GetComponent<Text>();

        var trPanelVipPay = trContent.FindChild("PanelVipPay");
        m_imgCurVip = trPanelVipPay.FindChild("ImageCurVIP").GetComponent<Image>();
        m_imgNextVip = trPanelVipPay.FindChild("ImageNextVIP").GetComponent<Image>();
        m_btnPay = trPanelVipPay.FindChild("ButtonPay").GetComponent<Button>();
        m_imgArrow = trPanelVipPay.FindChild("ImageArrow").GetComponent<Image>();
        m_goPanelTipNormal = trPanelVipPay.FindChild("PanelTipNormal").gameObject;
        m_goPanelTipFull = trPanelVipPay.FindChild("PanelTipFull").gameObject;
        m_CLRMBCount = Util.AddChildListComponent(m_goPanelTipNormal.transform.FindChild("PanelRMBCount").gameObject);
        m_imgNextVip2 = m_goPanelTipNormal.transform.FindChild("ImageNextVIP2").GetComponent<Image>();

        m_btnPay.onClick.AddListener(delegate () { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });

        m_rtrSRVipContent = m_ScrollRectVip.content.GetComponent<RectTransform>();
        // The first content child is the template for every level item; it stays inactive and is
        // not in m_liItemVip, so ClearItemList never destroys it.
        m_goItemVip = m_rtrSRVipContent.GetChild(0).gameObject;
        m_goItemVip.SetActive(false);
        m_ScrollRectVip.onValueChanged.AddListener(OnScroll);
        Hide(true);//刚创建panel时隐藏
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnPay)
        {
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
            Hide();
        }
    }

    private void OnScroll(Vector2 v2Delta)
    {
        HidePanelDialog();
    }

	public override void Show()
	{
        SetPanel();
        //隐藏描述
        HidePanelDialog();
        base.Show();
	}

    /// <summary>
    /// Returns at once after a build that produced items; a build with nCount 0 leaves the list
    /// empty, so the next Show tries again.
    /// </summary>
    public void SetPanel()
    {
        if (m_bCreated && m_liItemVip.Count > 0)
        {
            return;
        }
        m_bCreated = true;
        CMD_Plaza.CMD_GP_Vip2_Experience_List cmdList = DataStorage.VipExperience;
        CMD_Plaza.CMD_GP_Fish_Param_Result cmdFishResult = DataStorage.FishParamResult;
        int nVipOrder = cmdFishResult.nVipOrder;
        SetVip(nVipOrder.ToString(), m_imgCurVip);
        // Below the top level, nExperience[nVipOrder] is the threshold for the next level: at
        // level 2 with threshold 500 and 200 experience, the arrow fills to 0.4 and 300 is drawn
        // with digit sprites.
        if (nVipOrder < cmdList.nCount)
        {
            SetVip((nVipOrder + 1).ToString(), m_imgNextVip);
            SetVip((nVipOrder + 1).ToString(), m_imgNextVip2);
            m_goPanelTipNormal.SetActive(true);
            m_goPanelTipFull.SetActive(false);
            if (cmdList.nCount > nVipOrder)
            {
                int nCurExperience = cmdList.nExperience[nVipOrder];
                m_imgArrow.fillAmount = cmdFishResult.nVip2Experience / (float)nCurExperience;
                m_CLRMBCount.SetList((nCurExperience - cmdFishResult.nVip2Experience).ToString(), AssetsLoadCtr.s_dtyVipPayNumSp);
            }
        }
        else if(nVipOrder > 0 && nVipOrder == cmdList.nCount)
        {
            // At the top level the next badge repeats the current one and the full tip replaces
            // the normal one; level 0 with nCount 0 matches neither branch.
            SetVip(nVipOrder.ToString(), m_imgNextVip);
            m_imgArrow.fillAmount = 1;
            m_goPanelTipNormal.SetActive(false);
            m_goPanelTipFull.SetActive(true);
        }

        ClearItemList();
        for (int i = 0; i < cmdList.nCount; ++i)
        {
            GameObject goItem = GameObject.Instantiate<GameObject>(m_goItemVip);
            goItem.transform.SetParent(m_goItemVip.transform.parent);
            goItem.GetComponent<RectTransform>().localScale = Vector3.one;
            // SetParent keeps the world position, so local z is reset to 0 to keep the clone in
            // the content's plane.
            Vector3 v3Pos = goItem.transform.localPosition;
            v3Pos.z = 0;
            goItem.transform.localPosition = v3Pos;
            goItem.SetActive(true);
            m_liItemVip.Add(goItem);
            UIItemVip cp = goItem.GetComponent<UIItemVip>();
            // Item i stands for level i + 1 with threshold nExperience[i], flagged when i is below
            // nVipOrder, so at level 2 the first two items are flagged.
            cp.Set(i, (uint)(i + 1), cmdList.nExperience[i].ToString(), i < nVipOrder, ItemClickCallBack);
        }
    }

    /// <summary>
    /// Positions are truncated to whole numbers so the equality check matches repeated taps on one
    /// item. A tap at the open bubble's spot closes it, an x outside 14 to 114 is ignored, and
    /// otherwise the level's text from VipDescribeDty is shown there if the level is below its
    /// Count.
    /// </summary>
    private void ItemClickCallBack(int iItemID, uint uVipLevel, Vector2 v2Pos)
    {
        v2Pos = new Vector2((int)v2Pos.x, (int)v2Pos.y);
        if (m_v2DialogPos == v2Pos && m_goPanelDialog.activeSelf)
        {
            HidePanelDialog();
        }
        else
        {
            //避免出边界
            if (v2Pos.x < 14 || v2Pos.x > 114)
            {
                return;
            }
            if (uVipLevel >= 0 && uVipLevel < DataStorage.VipDescribeDty.Count)
            {
                m_v2DialogPos = v2Pos;
                ShowPanelDialog(DataStorage.VipDescribeDty[uVipLevel], v2Pos);
            }
        }
    }

    private void ClearItemList()
    {
        if (m_liItemVip != null)
        {
            foreach (GameObject goItem in m_liItemVip)
            {
                // Unity's null check skips items already destroyed elsewhere.
                if (goItem)
                {
                    GameObject.Destroy(goItem);
                }
            }
            m_liItemVip.Clear();
        }
    }

    private void SetVip(string sVipOrder, Image image)
    {
        if (AssetsLoadCtr.s_dtyVipSp.ContainsKey(sVipOrder))
        {
            image.sprite = AssetsLoadCtr.s_dtyVipSp[sVipOrder];
        }
    }

    private void ShowPanelDialog(string sText, Vector2 v2Pos)
    {
        m_txDialog.text = sText;
        // The position is applied in world space through transform.position.
        m_goPanelDialog.transform.position = v2Pos;
        m_goPanelDialog.SetActive(true);
    }

    private void HidePanelDialog()
    {
        if (m_goPanelDialog.activeSelf)
        {
            m_goPanelDialog.SetActive(false);
        }
    }
}
