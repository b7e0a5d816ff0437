/*
 * Builds and drives the in-game prop bar: a lazily initialised singleton that creates one
 * UIGameItemProp row for each of props 3 to 6 found in the prop table. Count changes, use results,
 * guide callbacks and auto-use cancellation are routed to those rows by prop ID. Accessing
 * instance runs Init, which loads the panel prefab if the scene lacks it, clones a hidden template
 * row per prop and freezes the grid layout a second later. A one-time tip pointing at an
 * auto-usable prop is shown until the player confirms it, and the confirmation is stored in local
 * prefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePanelProp : MonoBehaviour {

    private const string TAG = "UIGamePanelProp-> ";
    private static UIGamePanelProp _instance;
    /// <summary>
    /// Returns the component registered in Awake and initialises it on access. There is no null
    /// check, so Awake must already have run.
    /// </summary>
    public static UIGamePanelProp instance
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


    private bool m_bInited;

    private Transform m_trSelfPanel;

    private GameObject m_goItemModel;
    private Transform m_trPanelPropList;

    private GameObject m_goPanelTip;
    private GameObject m_btnGetKnow;
    private bool m_bAutoFireState;
    private float m_fOriZPos;
    public Dictionary<int, int> m_dtyVip = new Dictionary<int, int>();

    private Dictionary<int, UIGameItemProp> m_dtyUIGameItemProp = new Dictionary<int, UIGameItemProp>();
    /// <summary>
    /// Every instance access calls this. The m_bInited guard keeps each call from cloning another
    /// set of item rows.
    /// </summary>
    public void Init() {
        if (m_bInited)
            return;
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelProps");
        // If the scene has no PanelProps child, the prefab is instantiated, centred at a fixed
        // 1284 by 742 size and pushed to z -400.
        if (m_trSelfPanel == null)
        {
            GameObject goPrefabSelfPanel = AssetsLoadCtr.GetUIPrefab("Game/PanelProps");
            GameObject goSelfPanel = GameObject.Instantiate(goPrefabSelfPanel);
            goSelfPanel.SetActive(true);
            goSelfPanel.name = "PanelProps";
            goSelfPanel.transform.SetParent(transform);
            goSelfPanel.transform.localScale = Vector3.one;
            RectTransform rtSelfPanel = goSelfPanel.GetComponent<RectTransform>();
            rtSelfPanel.anchorMin = new Vector2(0.5f, 0.5f);
            rtSelfPanel.anchorMax = new Vector2(0.5f, 0.5f);
            rtSelfPanel.sizeDelta = new Vector2(1284, 742);
            rtSelfPanel.anchoredPosition3D = new Vector3(0, 0, -400);
            m_trSelfPanel = goSelfPanel.transform;
        }

        m_trPanelPropList = m_trSelfPanel.FindChild("PanelPropList");
        m_goItemModel = m_trPanelPropList.FindChild("PanelPropItem").gameObject;

        m_goPanelTip = m_trSelfPanel.FindChild("PanelPropTip").gameObject;
        m_btnGetKnow = m_goPanelTip.transform.FindChild("PanelTip/ButtonKnow").gameObject;
        CustomEventTrigger.Get(m_btnGetKnow,1).onClick += Onclick;
        // The template row stays hidden; only its clones are shown.
        m_goItemModel.SetActive(false);
        m_goPanelTip.SetActive(false);

        // The template's z is recorded so each clone can be reset to it after reparenting.
        m_fOriZPos = m_goItemModel.GetComponent<RectTransform>().anchoredPosition3D.z;

        m_dtyUIGameItemProp.Clear();

        InitdDtyVip();

        // Only props whose IDs exist in the prop table get a row, which is why the lookups below
        // check ContainsKey first.
        AddProp(3);
        AddProp(4);
        AddProp(5);
        AddProp(6);
        // The GridLayoutGroup is switched off after a one-second delay, so the positions it
        // computed for the rows stay fixed from then on.
        Invoke("DisableGridLayout", 1);
    }

    /// <summary>
    /// Maps props 3, 5 and 6 to VIP-level constants; prop 4 has no entry.
    /// </summary>
    void InitdDtyVip() {
        m_dtyVip.Clear();
        m_dtyVip.Add(3, (int)CMD_GameScene.AUTO_ITEM_FOCUS_VIP);
        m_dtyVip.Add(5, (int)CMD_GameScene.AUTO_ITEM_ENERGY_VIP);
        m_dtyVip.Add(6, (int)CMD_GameScene.AUTO_ITEM_FAST_VIP);
    }
    void Onclick(GameObject goBtn)
    {
        if (goBtn == m_btnGetKnow.gameObject)
        {
            RecordTipShow();
        }
    }
    public void CheckShowTip()
    {
        // A stored value of "1" means the tip was already confirmed, so it is not shown again.
        string sPropAutoTip = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.PropAutoTip, string.Empty);
        if (!sPropAutoTip.Equals("1"))
        {
            // Props 3, 5 and 6 are checked in that order, and the tip is placed at the first one
            // that asks for it. All three must already have rows, because the indexer is used
            // without ContainsKey.
            if(m_dtyUIGameItemProp[3].GetShowTip())
            {
                m_goPanelTip.transform.position = m_dtyUIGameItemProp[3].GetPosition();
                m_goPanelTip.SetActive(true);
                return;
            }
            if(m_dtyUIGameItemProp[5].GetShowTip())
            {
                m_goPanelTip.transform.position = m_dtyUIGameItemProp[5].GetPosition();
                m_goPanelTip.SetActive(true);
                return;
            }
            if(m_dtyUIGameItemProp[6].GetShowTip())
            {
                m_goPanelTip.transform.position = m_dtyUIGameItemProp[6].GetPosition();
                m_goPanelTip.SetActive(true);
                return;
            }            
        }
    }
    public void RecordTipShow()
    {
        // Only a visible tip counts as confirmed, so a click while it is hidden records nothing.
        if (m_goPanelTip.activeSelf)
        {
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.PropAutoTip, "1");
            m_goPanelTip.SetActive(false);
        }
    }
    void DisableGridLayout() {
        GridLayoutGroup glg = m_trPanelPropList.GetComponent<GridLayoutGroup>();
        if (glg)
        {
            glg.enabled = false;
        } 
    }

    void AddProp(int nPropID) {
        RENLADOR.ArrangeDictionary<int, GlobalDef.tagUserPropItem> dtyUserPropItem = DataStorage.UserPropItemDty;
        RENLADOR.ArrangeDictionary<int, GlobalDef.tagPropItem> dtyPropItem = DataStorage.PropItemDty;
        if (!dtyPropItem.ContainsKey(nPropID))
            return;
        int nPropCount = 0;
        // A player who owns none of the prop still gets a row, with count 0.
        if (dtyUserPropItem.ContainsKey(nPropID)) {
            nPropCount = (int)dtyUserPropItem[nPropID].dwPropCount;
        }
        GameObject goItem = GameObject.Instantiate(m_goItemModel);
        goItem.transform.SetParent(m_trPanelPropList);
        goItem.transform.localScale = Vector3.one;
        RectTransform rt = goItem.GetComponent<RectTransform>();
        // SetParent keeps the world position by default, so z is restored to the template's value.
        Vector3 v3 = rt.anchoredPosition3D;
        v3.z = m_fOriZPos;
        rt.anchoredPosition3D = v3;
        goItem.SetActive(true);

        UIGameItemProp item = goItem.GetComponent<UIGameItemProp>();
        // The component is added when the template lacks it, so every row has a UIGameItemProp.
        if (item == null) {
            item =  goItem.AddComponent<UIGameItemProp>();
        }
            
        item.Set(nPropID, nPropCount, DataStorage.PropItemDty[nPropID].nBuySysDiamond);
        m_dtyUIGameItemProp.Add(nPropID, item);
    }

    public void SetGuidePropBtnClickCallBack(int nPropID, Action AcClickCallBack) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            m_dtyUIGameItemProp[nPropID].SetGuideClickCallBack(AcClickCallBack);
        }
    }

    public void ClearGuidePropBtnClickCallBack(int nPropID) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            m_dtyUIGameItemProp[nPropID].ClearGuideClickCallBack();
        }
    }
    public void ClearAllGuidePropBtnClickCallBack(){
        //清除道具被点击的引导回调
        foreach(var kv in m_dtyUIGameItemProp)
        {
            kv.Value.ClearGuideClickCallBack();
        }
    }

    /// <summary>
    /// Returns the world position reduced to x and y, or the origin when the prop has no row.
    /// GetPropPos is the three-dimensional version.
    /// </summary>
    public Vector2 GetPropBtnPos(int nPropID) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            return m_dtyUIGameItemProp[nPropID].transform.position;
        }
        return Vector2.zero;
    }

    public void ChangePropCount(int nPropID, int nCount, bool bReset) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            m_dtyUIGameItemProp[nPropID].UpdateCount(nCount, bReset);
        }
    }

    public void EnableItemButton(int nPropID) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            m_dtyUIGameItemProp[nPropID].EnableButton();
        }
    }

    public void CancelAutoPlay(int nPropID)
    {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID))
        {
            // For prop 3 only: if the local player is not auto-firing while any prop is set to
            // auto-use, auto mode is cancelled on every row and a short notice is shown, instead
            // of cancelling just this row.
            if (nPropID == 3)
            {
                if (GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
                {
                    if (!GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_bAutoFire && instance.CheckIfHasAutoPlay())
                    {
                        CancelAutoPlayAll();
                        UIPublicSmallTip.instance.AddMsg("您未开炮，已取消自动使用技能", 0);
                        return;
                    }
                }
            }
            m_dtyUIGameItemProp[nPropID].CancelAuto();
        }
    }
    public void CancelAutoPlayAll()
    {
        foreach(var item in m_dtyUIGameItemProp.Values)
        {
            item.CancelAuto();            
        }
    }
    /// <summary>
    /// True as soon as any row has m_bAuto set; false for an empty bar.
    /// </summary>
    public bool CheckIfHasAutoPlay()
    {
        foreach (var item in m_dtyUIGameItemProp.Values)
        {
            if (item.m_bAuto)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A positive diamond cost turns off auto-use for this prop before UseSuc gets fLastTime. In
    /// every case, both the row's count and the stored count then drop by one.
    /// </summary>
    public void PropUseSuc(int nPropID, float fLastTime,int nCostDiamond) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            if (nCostDiamond>0)
            {
                m_dtyUIGameItemProp[nPropID].CancelAuto();
            }
            m_dtyUIGameItemProp[nPropID].UseSuc(fLastTime);
            m_dtyUIGameItemProp[nPropID].UpdateCount(-1, false);
            DataStorage.UpdateUserPropCount(nPropID, -1, false);
        }
    }

    public Vector3 GetPropPos(int nPropID) {
        if (m_dtyUIGameItemProp.ContainsKey(nPropID)) {
            return m_dtyUIGameItemProp[nPropID].transform.position;
        }
        return Vector3.zero;
    }
}
