/*
 * Shows the cannon switch panel: the same level progress header as the cannon level panel, plus a
 * list with one cannon entry per level that highlights the cannon now in use. Show rebuilds the
 * header and the list from DataStorage before the base class shows the panel. Entries are clones
 * of a hidden template and are tracked in two parallel lists: one holds the GameObjects to
 * destroy, the other holds their scripts for selection updates. SetItemList reads the local
 * player's cannon model from GameLogic and can be called from outside to refresh the highlight. A
 * click is sent to GameLogic.ClientChangeCannonLevel unless it comes within the cooldown of the
 * previous accepted click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using XLua;
using cn.sharesdk.unity3d;
using DG.Tweening;
using LitJson;

/// <summary>
/// 游戏界面的切换炮台界面
/// </summary>
public class UIGamePanelCannonModel : UIPanelBase
{
    public static UIGamePanelCannonModel instance;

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

    //炮台列表
    private ScrollRect m_ScrollRectCannonModel;
    private RectTransform m_rtrSRVipContent;
    private GameObject m_goItemModel;

    private List<GameObject> m_liItemModel = new List<GameObject>();
    /// <summary>
    /// Holds the item scripts in the same order as the objects in m_liItemModel, for selection
    /// refreshes.
    /// </summary>
    private List<UIGameItemCannonModel> m_liScriptItemModel = new List<UIGameItemCannonModel>();
    /// <summary>
    /// Time.time of the last accepted click. Starting at 0 means clicks in the first 0.3 seconds of
    /// play are also ignored.
    /// </summary>
    private float m_fLastClickTime = 0;
    /// <summary>
    /// Cooldown in seconds between accepted item clicks.
    /// </summary>
    private float m_fClickCD = 0.3f;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }


        #region 各种查找

        m_trSelfPanel = transform.FindChild("PanelCannonModel");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1, Ease.Linear);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        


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

        m_ScrollRectCannonModel = trContent.FindChild("ScrollViewCannonModel").GetComponent<ScrollRect>();

        m_rtrSRVipContent = m_ScrollRectCannonModel.content.GetComponent<RectTransform>();
        // The first child of the scroll content is the clone template and stays hidden.
        m_goItemModel = m_rtrSRVipContent.GetChild(0).gameObject;
        m_goItemModel.SetActive(false);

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
            // Records the shop entry from this panel, then opens the gold page and closes this
            // panel.
            DataeyeStatistic.Record("游戏-切炮-商城");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
            Hide(true);
        }
    }

    public override void Show()
    {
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
                // Fill is earned over needed: 200 of 500 gives 0.4, and 300 is shown as still
                // required.
                m_imgArrow.fillAmount = (float)stResult.nVip2Experience / nNum;

                m_CLRMBCount.SetList((nNum - stResult.nVip2Experience).ToString(), AssetsLoadCtr.s_dtyVipPayNumSp);
            }
        }
        else if (nCurVip > 0 && nCurVip == stVips.nCount)
        {
            SetVip(nCurVip.ToString(), m_imgNextVip);

            m_imgArrow.fillAmount = 1.0f;

            m_goPanelTipNormal.SetActive(false);
            m_goPanelTipFull.SetActive(true);
        }


        ClearItemList();

        // The script list is cleared here, apart from ClearItemList, so it matches the objects
        // rebuilt below.
        m_liScriptItemModel.Clear();
        for (int i = 0; i <= stVips.nCount; i++)
        {
            GameObject goItem = Instantiate(m_goItemModel);
            goItem.transform.SetParent(m_goItemModel.transform.parent);
            goItem.GetComponent<RectTransform>().localScale = Vector3.one;
            Vector3 v3Pos = goItem.transform.localPosition;
            v3Pos.z = 0;
            goItem.transform.localPosition = v3Pos;
            goItem.SetActive(true);
            m_liItemModel.Add(goItem);
            UIGameItemCannonModel cp = goItem.GetComponent<UIGameItemCannonModel>();
            m_liScriptItemModel.Add(cp);
            // Entries for levels at or below the current level get true, and all of them report
            // clicks to ItemClickCallBack.
            cp.Set(i, stVips.nExperience[i].ToString(), i <= nCurVip, ItemClickCallBack);

            // Runs after each entry is added, so by the end of the loop every entry has had its
            // selection set.
            SetItemList();
        }
    }


    public void SetItemList()
    {

        // The selected cannon model comes from the local player's entry, keyed by s_iSelfChairID.
        int nCurModel = GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].GetCannonModel();

        if (m_liScriptItemModel != null)
        {
            foreach (UIGameItemCannonModel mo in m_liScriptItemModel)
            {
                // Entries whose objects were destroyed compare equal to null and are skipped.
                if (mo != null)
                {
                    mo.SetSelect(nCurModel);
                }
            }
        }
    }

    private void ItemClickCallBack(int iItemID)
    {
        // Clicks at 10.0 and 10.2 seconds: the second is ignored. A click at 10.35 is accepted and
        // restarts the cooldown.
        if (Time.time - m_fLastClickTime < m_fClickCD)
        {
            return;
        }
        m_fLastClickTime = Time.time;
        // The recorded event name ends with the clicked item's ID.
        DataeyeStatistic.Record("游戏-切炮-vip" + iItemID);
        GameLogic.instance.ClientChangeCannonLevel(iItemID);
    }

    /// <summary>
    /// Destroys only the tracked clones and empties the object list, so the template survives.
    /// </summary>
    private void ClearItemList()
    {
        if (m_liItemModel != null)
        {
            foreach (GameObject go in m_liItemModel)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
            m_liItemModel.Clear();
        }
    }

    private void SetVip(string sVipOrder, Image image)
    {
        // Icons are looked up by level number as a string, and a missing key leaves the image
        // unchanged.
        if (AssetsLoadCtr.s_dtyVipSp.ContainsKey(sVipOrder))
        {
            image.sprite = AssetsLoadCtr.s_dtyVipSp[sVipOrder];
        }
    }
}
