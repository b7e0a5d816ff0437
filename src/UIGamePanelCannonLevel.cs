/*
 * Shows the cannon level panel: the player's current and next level icons, progress toward the
 * next level, and a scrollable list with one entry per level. Show rebuilds everything from
 * DataStorage.VipExperience and DataStorage.FishParamResult before the base class shows the panel,
 * so the content is always current when it becomes visible. List entries are clones of a hidden
 * template that is the first child of the scroll content. Each clone is tracked so the next
 * rebuild can destroy it. Clicking an entry sends its index to GameLogic.ClientChangeVipPlusLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using XLua;
using cn.sharesdk.unity3d;
using DG.Tweening;
using LitJson;

/// <summary>
/// 游戏界面的炮台等级界面
/// </summary>
public class UIGamePanelCannonLevel : UIPanelBase
{
    public static UIGamePanelCannonLevel instance;

    private Transform m_trSelfPanel;

    private Button m_btnPay;
    private Button m_btnExit;
    private Button m_btnBlack;

    //进度
    private Image m_imgCurVip;
    private Image m_imgNextVip;
    private Image m_imgArrow;
    private GameObject m_goPanelTipNormal;
    private GameObject m_goPanelTipFull;
    private Image m_imgNextVip2;
    private ChildList m_CLRMBCount;

    //炮台等级列表
    private ScrollRect m_ScrollRectCannonLv;
    private RectTransform m_rtrSRVipContent;
    private GameObject m_goItemVip;

    /// <summary>
    /// Holds only the clones, not the template, so clearing never destroys the template.
    /// </summary>
    private List<GameObject> m_liItemVip = new List<GameObject>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }


        #region 各种查找

        m_trSelfPanel = transform.FindChild("PanelCannonLevel");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        // Passes the panel root and its content to the base class with a Scale1 effect and linear
        // easing.
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1, Ease.Linear);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_ScrollRectCannonLv = trContent.FindChild("ScrollViewCannonLv").GetComponent<ScrollRect>();


        Transform tr = trContent.FindChild("PanelVipPay");
        m_imgCurVip = tr.FindChild("ImageCurVIP").GetComponent<Image>();
        m_imgNextVip = tr.FindChild("ImageNextVIP").GetComponent<Image>();
        m_btnPay = tr.FindChild("ButtonPay").GetComponent<Button>();
        m_imgArrow = tr.FindChild("ImageArrow").GetComponent<Image>();
        m_goPanelTipNormal = tr.FindChild("PanelTipNormal").gameObject;
        m_goPanelTipFull = tr.FindChild("PanelTipFull").gameObject;
        m_CLRMBCount = Util.AddChildListComponent(m_goPanelTipNormal.transform.FindChild("PanelRMBCount").gameObject);
        m_imgNextVip2 = m_goPanelTipNormal.transform.FindChild("ImageNextVIP2").GetComponent<Image>();

        #endregion

        #region 各种绑定

        m_btnPay.onClick.AddListener(delegate () { OnClick(m_btnPay); });
        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });

        m_rtrSRVipContent = m_ScrollRectCannonLv.content.GetComponent<RectTransform>();
        // The first child of the scroll content acts as the template and is hidden so it never
        // shows as a real entry.
        m_goItemVip = m_rtrSRVipContent.GetChild(0).gameObject;
        m_goItemVip.SetActive(false);
        m_ScrollRectCannonLv.onValueChanged.AddListener(OnScroll);

        #endregion
        // The panel starts hidden and opens only through Show.
        Hide(true);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
        else if (btn == m_btnPay)
        {
            // Paying opens the shop on the gold page and closes this panel.
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
            Hide(true);
        }
    }

    private void OnScroll(Vector2 v2Delta)
    {

    }

    public override void Show()
    {
        // The content is built before the base Show, so it is ready when the panel appears.
        SetPanel();
        base.Show();
    }

    private void SetPanel()
    {
        #region [信息准备]
        CMD_Plaza.CMD_GP_Vip2_Experience_List stVips = DataStorage.VipExperience;
        CMD_Plaza.CMD_GP_Fish_Param_Result stResult = DataStorage.FishParamResult;
        #endregion  信息准备

        int nCurVip = stResult.nVipOrder;
        SetVip(nCurVip.ToString(), m_imgCurVip);

        // A next level exists when the current level is below nCount. Otherwise the level is
        // treated as the maximum.
        if (nCurVip < (int)stVips.nCount)
        {
            //还有下一级
            SetVip((nCurVip + 1).ToString(), m_imgNextVip);
            SetVip((nCurVip + 1).ToString(), m_imgNextVip2);

            m_goPanelTipNormal.SetActive(true);
            m_goPanelTipFull.SetActive(false);

            if (stVips.nCount > nCurVip)
            {
                int nNum = stVips.nExperience[nCurVip];
                // nExperience[nCurVip] is the amount needed for the next level: with 500 needed
                // and 200 earned, the fill is 0.4 and the remaining amount shown is 300.
                m_imgArrow.fillAmount = (float)stResult.nVip2Experience / nNum;

                // The remaining amount is drawn as a row of digit sprites from s_dtyVipPayNumSp.
                m_CLRMBCount.SetList((nNum - stResult.nVip2Experience).ToString(), AssetsLoadCtr.s_dtyVipPayNumSp);
            }
        }
        else if (nCurVip > 0 && nCurVip == stVips.nCount)
        {
            // At the top level the next icon repeats the current level and the bar is full.
            SetVip(nCurVip.ToString(), m_imgNextVip);

            m_imgArrow.fillAmount = 1.0f;

            m_goPanelTipNormal.SetActive(false);
            m_goPanelTipFull.SetActive(true);
        }


        // If neither branch above ran, for example with level 0 and nCount 0, the progress widgets
        // keep whatever they showed last time.
        ClearItemList();
        // Builds nCount + 1 entries for levels 0 through nCount. Levels at or below the current
        // one are passed true.
        for (int i = 0; i <= stVips.nCount; i++)
        {
            GameObject goItem = Instantiate(m_goItemVip);
            goItem.transform.SetParent(m_goItemVip.transform.parent);
            goItem.GetComponent<RectTransform>().localScale = Vector3.one;
            Vector3 v3Pos = goItem.transform.localPosition;
            v3Pos.z = 0;
            // Resets z after reparenting so the clone lies on the canvas plane.
            goItem.transform.localPosition = v3Pos;
            goItem.SetActive(true);
            m_liItemVip.Add(goItem);
            UIItemCannonLevel cp = goItem.GetComponent<UIItemCannonLevel>();
            // The item reports an int ID, which is cast to uint for the level request.
            cp.Set(i, stVips.nExperience[i].ToString(), i <= nCurVip, nItemID => ItemClickCallBack((uint)nItemID));
        }
    }

    private void ItemClickCallBack(uint iItemID)
    {
        // Logs at error level, so it also appears in builds that only show errors.
        Debug.LogError("iItemID::" + iItemID);
        GameLogic.instance.ClientChangeVipPlusLevel(iItemID);
    }

    private void ClearItemList()
    {
        if (m_liItemVip != null)
        {
            foreach (GameObject go in m_liItemVip)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
            m_liItemVip.Clear();
        }
    }

    private void SetVip(string sVipOrder, Image image)
    {
        // A level with no sprite leaves the image as it was.
        if (AssetsLoadCtr.s_dtyVipSp.ContainsKey(sVipOrder))
        {
            image.sprite = AssetsLoadCtr.s_dtyVipSp[sVipOrder];
        }
    }
}
