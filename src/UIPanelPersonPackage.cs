/*
 * Backpack panel that shows every configured prop type in a grid, with the player's owned count on
 * each. Show opens it through UIPanelBase, rebuilds the grid with UpdatePropList, and preselects
 * HengZhangDaPao. UpdatePropList destroys the previous clones, makes new ones from a hidden
 * template, and binds each prop to a UIItemPackageProp, keyed by prop ID in m_dtyUIPropItem. Item
 * clicks and UpdatePropCount both open UIPanelPackagePropInfo for the chosen prop, and clicks also
 * move the selection mark across the items.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using RENLADOR;

public class UIPanelPersonPackage : UIPanelBase {

    public static UIPanelPersonPackage instance;

    const string TAG = "UIPanelPersonPackage-> ";

    Transform m_trSelfPanel;
    Button m_btnExit;
    Button m_btnBlack;

    ScrollRect m_SRProp;
    GameObject m_goPropItem;

    /// <summary>
    /// One page holds 16 slots, laid out in rows of 4.
    /// </summary>
    int    m_iPropMaxPageCount = 16;
    int    m_iPropMaxLineCount = 4;
    List<GameObject> m_liPropItemObj = new List<GameObject>();
    ArrangeDictionary<int, UIItemPackageProp> m_dtyUIPropItem = new ArrangeDictionary<int, UIItemPackageProp>();

    void Awake() {
        if (instance == null) {
            instance = this;
        }

        var tr = this.transform.FindChild("PanelPersonalPackage");
        // The outer panel is activated so its children show, then Hide(false) puts this panel in
        // its hidden state without animation.
        tr.gameObject.SetActive(true);
        m_trSelfPanel = tr.FindChild("PanelPackage");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent);
        Hide(false);

        m_SRProp = trContent.FindChild("ScrollViewProp").GetComponent<ScrollRect>();
        // The template stays inactive, and clones are made from it and parented beside it.
        m_goPropItem = m_SRProp.content.FindChild("Item").gameObject;
        m_goPropItem.SetActive(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
    }

    void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack) {
            Hide();
        }
    }

    public override void Show() {
        // The base Show runs only when the panel is not already showing, but the list is rebuilt
        // and the default prop selected on every call.
        if (ShowState == false) {                   // 不在动画状态&&不在显示状态         
            base.Show();
        }

        UpdatePropList();
        PropItemOnClickCallBack(0, (int)GlobalDef.EmPropOrder.HengZhangDaPao);
        DataeyeStatistic.Record("大厅-背包-显示");
    }

    public override void Hide(bool bHasAni = true) {
        base.Hide(bHasAni);
    }

    public void UpdatePropList() {
        var dtyPropItem = DataStorage.PropItemDty;
        var dtyUesrPropItem = DataStorage.UserPropItemDty;
        int nTotalCount = dtyPropItem.Count;
        // Fills at least one page, otherwise rounds up to whole rows: 10 props give 16 slots, 17
        // give 4 × (16 / 4 + 1) = 20, and 20 give 4 × (19 / 4 + 1) = 20.
        int nDisplayCount = nTotalCount <= m_iPropMaxPageCount ? m_iPropMaxPageCount : m_iPropMaxLineCount * ((nTotalCount - 1) / m_iPropMaxLineCount + 1);

        for (int i = 0; i < m_liPropItemObj.Count; ++i) {
            if (m_liPropItemObj[i]) {
                // Unity's null check skips clones that were already destroyed.
                Destroy(m_liPropItemObj[i]);
            }
        }
        m_liPropItemObj.Clear();
        for (int i = 0; i < nDisplayCount; ++i) {
            var goItem = Instantiate(m_goPropItem);
            goItem.transform.SetParent(m_goPropItem.transform.parent);
            // Scale is reset after reparenting so the clone keeps its layout size.
            goItem.GetComponent<RectTransform>().localScale = Vector3.one;
            goItem.SetActive(true);
            m_liPropItemObj.Add(goItem);
        }

        m_dtyUIPropItem.Clear();
        int iCurItemIndex = 0;
        // Props fill slots in dictionary order, and a skipped red-packet prop uses no slot, so
        // extra slots stay empty.
        foreach (var it in dtyPropItem.Values) {
            if (Constant.s_bCancelRedPacket) {
                if (it.dwPropID == (int)GlobalDef.EmPropOrder.RedPacket) {
                    continue;
                }
            }
            // Props the user doesn't own show a count of 0.
            int nCurCount = (int)(dtyUesrPropItem.ContainsKey((int)it.dwPropID) ? dtyUesrPropItem[(int)it.dwPropID].dwPropCount : 0);
            UIItemPackageProp item = Util.AddAnyComponent<UIItemPackageProp>(m_liPropItemObj[iCurItemIndex]);
            item.Set(iCurItemIndex, it, nCurCount, PropItemOnClickCallBack);

            m_dtyUIPropItem.Add((int)it.dwPropID, item);
            ++iCurItemIndex;
        }
    }

    public void UpdatePropCount(int nPropID, int nPropCount, bool bReset = true) {
        // Grid items are updated only while the panel is showing, but the detail panel below is
        // opened either way.
        if (ShowState) {                            // 正在显示才更新item
            if (m_dtyUIPropItem.ContainsKey(nPropID)) {
				m_dtyUIPropItem[nPropID].UpdateCount(nPropCount, bReset);
            }
        }

        if (DataStorage.PropItemDty.ContainsKey(nPropID)) {
            if (DataStorage.UserPropItemDty.ContainsKey(nPropID)) {
                UIPanelPackagePropInfo.instance.Show(DataStorage.PropItemDty[nPropID], DataStorage.UserPropItemDty[nPropID], true);
            } else {
                // When the user owns none, a default user record is passed with false.
                UIPanelPackagePropInfo.instance.Show(DataStorage.PropItemDty[nPropID], default, false);
            }
        }
    }

    void PropItemOnClickCallBack(int iItemID, int iPropID) {
        if (DataStorage.PropItemDty.ContainsKey(iPropID)) {
            if (DataStorage.UserPropItemDty.ContainsKey(iPropID)) {
                UIPanelPackagePropInfo.instance.Show(DataStorage.PropItemDty[iPropID], DataStorage.UserPropItemDty[iPropID], true);
            } else {
                UIPanelPackagePropInfo.instance.Show(DataStorage.PropItemDty[iPropID], default, false);
            }

            // The selection updates only if the clicked prop has a grid item, and then every item
            // with an ID from HengZhangDaPao to QianNengSaoDang is told the selected ID.
            if (m_dtyUIPropItem.ContainsKey(iPropID)) {
                for (int i = (int)GlobalDef.EmPropOrder.HengZhangDaPao; i <= (int)GlobalDef.EmPropOrder.QianNengSaoDang; ++i) {
                    if (m_dtyUIPropItem.ContainsKey(i)) {
                        m_dtyUIPropItem[i].SetOnSelect(iPropID);
                    }
                }
            }
        }
    }
}
