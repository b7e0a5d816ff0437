/*
 * Shows the level-up reward panel. SetData writes the new level as digit sprites and builds one
 * reward row per nonzero reward type from a hidden template row. Show then opens the panel, plays
 * the level-up sound and starts a ten-second timer that closes it, and the Get button closes it
 * early and cancels that timer. AddToCount walks the same row list to add each reward to stored
 * counts and launch a drop from the row's position. Callers reach the panel through the static
 * accessor, which runs Init once first.
 */
#region Imports

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

#endregion

/// <summary>
/// 升级奖励界面封装类
/// </summary>
public class UIGamePanelLevelUp : UIPanelBase {
    private static UIGamePanelLevelUp _instance;
    private Transform m_trSelfPanel;
    private Button m_btnGet;
    private ChildList m_CLLevel;
    private Transform m_trPanelPropList;
    private GameObject m_goItemProp;
    private CMD_GameScene.CMD_S_Level_Up_Score m_LevelUpScore;
    private bool m_bInited;
    private List<UIGameItemLevelUpProp> m_liUIItemLevelUpProp = new List<UIGameItemLevelUpProp>();
    /// <summary>
    /// Seconds before the AutoHide queued by Show closes the panel.
    /// </summary>
    private float m_fAutoHideTime = 10f;

    public static UIGamePanelLevelUp instance {
        get {
            _instance.Init();
            return _instance;
        }
    }

    private void Awake() {
        if (_instance == null) _instance = this;
    }

    public void Init() {
        if (m_bInited) return;
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelLevelUp");
        if (m_trSelfPanel == null) {
            var goTarget = AssetsLoadCtr.GetUIPrefab("Game/PanelLevelUp");
            var goSelfInstantiate = (GameObject) Instantiate(goTarget);
            // Built inactive and placed at z -400 relative to the parent centre.
            goSelfInstantiate.SetActive(false);
            goSelfInstantiate.name = "PanelLevelUp";
            goSelfInstantiate.transform.SetParent(transform);
            goSelfInstantiate.transform.localScale = Vector3.one;
            var rectS = goSelfInstantiate.GetComponent<RectTransform>();
            rectS.anchorMin = new Vector2(0.5f, 0.5f);
            rectS.anchorMax = new Vector2(0.5f, 0.5f);
            rectS.sizeDelta = new Vector2(1284, 742);
            rectS.anchoredPosition3D = new Vector3(0, 0, -400);
            m_trSelfPanel = goSelfInstantiate.transform;
        }
        var trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);
        Hide(false);

        m_trPanelPropList = trContent.FindChild("PanelPropList");
        m_goItemProp = m_trPanelPropList.FindChild("PanelItemProp").gameObject;
        // The template row stays hidden; only its clones are shown.
        m_goItemProp.SetActive(false);
        m_CLLevel = Util.AddAnyComponent<ChildList>(trContent.FindChild("PanelLevel"));

        m_btnGet = trContent.FindChild("ButtonGet").GetComponent<Button>();
        m_btnGet.onClick.AddListener(() => { OnClick(m_btnGet); });
    }

    private void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnGet) {
            Hide(true);
            // Cancelling here stops a later AutoHide from running Hide again after the player has
            // already closed the panel.
            CancelInvoke("AutoHide");
        }
    }

    /// <summary>
    ///  发放奖励道具并播放掉落
    /// </summary>
    private void AddToCount() {
        foreach (var item in m_liUIItemLevelUpProp) {
            // Each row carries the prop ID and count set in SetData, so stored counts and drops
            // match what was displayed.
            DataStorage.UpdateUserPropCount(item.PropID, item.PropCount);
            UIDropsCtr.instance.DropProp(GameLogic.s_iSelfChairID, item.PropID, item.PropCount, item.transform.position);
        }
    }

    public UIGamePanelLevelUp SetData(CMD_GameScene.CMD_S_Level_Up_Score LevelUpScore) {
        m_LevelUpScore = LevelUpScore;
        m_CLLevel.SetList(LevelUpScore.user_level_.ToString(), AssetsLoadCtr.s_dtyLevelUpSp);
        // Destroy takes effect at the end of the frame, so removing clones while iterating the
        // children does not disturb the loop; only the template survives.
        foreach (Transform item in m_trPanelPropList) {
            if (item.gameObject != m_goItemProp) {
                Destroy(item.gameObject);
            }
        }
        m_liUIItemLevelUpProp.Clear();
        // Rows are added in a fixed order, energy (ID 5), focus (ID 3), diamond (ID 1), skipping
        // zero counts; for example energy 2, focus 0, diamond 10 gives two rows with IDs 5 and 1.
        if (LevelUpScore.energy_count_ > 0) {
            var goEnergy = InstantiateAnPropItem();
            goEnergy.Set(5, LevelUpScore.energy_count_);
            m_liUIItemLevelUpProp.Add(goEnergy);
        }
        if (LevelUpScore.focus_count_ > 0) {
            var goFocus = InstantiateAnPropItem();
            goFocus.Set(3, LevelUpScore.focus_count_);
            m_liUIItemLevelUpProp.Add(goFocus);
        }
        if (LevelUpScore.daimond_count_ > 0) {
            var goDiamond = InstantiateAnPropItem();
            goDiamond.Set(1, (int) LevelUpScore.daimond_count_);
            m_liUIItemLevelUpProp.Add(goDiamond);
        }
        // Returns the accessor result so the call can be chained into Show.
        return instance;
    }

    /// <summary>
    /// 实例化一个奖励物品
    /// </summary>
    private UIGameItemLevelUpProp InstantiateAnPropItem() {
        var goSelfInstantiate = (GameObject) Instantiate(m_goItemProp);
        goSelfInstantiate.transform.SetParent(m_trPanelPropList);
        goSelfInstantiate.transform.localScale = Vector3.one;
        goSelfInstantiate.SetActive(true);
        var goItem = goSelfInstantiate.GetComponent<UIGameItemLevelUpProp>();
        if (goItem == null) {
            goItem = goSelfInstantiate.AddComponent<UIGameItemLevelUpProp>();
        }
        return goItem;
    }

    #region 显示&隐藏

    public override void Show() {
        base.Show();
        // Cancelling first means a repeated Show restarts the full ten seconds instead of stacking
        // two timers.
        CancelInvoke("AutoHide");
        Invoke("AutoHide", m_fAutoHideTime);
        AudioCtr.instance.PlayEffectAudio("levelup");
    }

    private void AutoHide() {
        Hide(true);
    }

    #endregion
}
