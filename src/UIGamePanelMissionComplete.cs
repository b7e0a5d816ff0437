/*
 * Shows the mission-complete panel with the reward amount. Set writes the gold as digit sprites.
 * Show opens the panel with the digits hidden, reveals them and plays a coin burst for the local
 * seat after 1.333 seconds, and closes the panel at 3 seconds.
 */
#region Imports

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

#endregion

/// <summary>
/// 任务完成界面封装类
/// </summary>
public class UIGamePanelMissionComplete : UIPanelBase {
    /// <summary>
    /// Set by the first Awake only; Set returns it for chaining into Show.
    /// </summary>
    public static UIGamePanelMissionComplete instance;
    private Transform m_trSelfPanel;
    private ChildList m_CLGold;
    private long m_lGold;
    private Transform m_trCoinPos;
    private void Awake() {
        if (instance == null) instance = this;
        m_trSelfPanel = transform.FindChild("PanelMissionComplete");
        var trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);
        Hide(false);
        m_CLGold = Util.AddChildListComponent(trContent.FindChild("PanelGold").gameObject);
        m_trCoinPos = trContent.FindChild("PosCoin");
    }

    public UIGamePanelMissionComplete Set(long lGold) {
        m_lGold = lGold;
        m_CLGold.SetList(lGold.ToString(), AssetsLoadCtr.s_dtyColorRingNum);
        return instance;
    }

    public override void Show() {
        base.Show();
        m_CLGold.gameObject.SetActive(false);
        // Both timers start together, so the digits appear 1.333 s in and the panel closes 1.667 s
        // after that; calling Show again before they fire queues another pair.
        Invoke("DelayShow", 1.333f);
        Invoke("DelayHide", 3f);
    }
    private void DelayShow()
    {
        m_CLGold.gameObject.SetActive(true);
        // The burst only plays if the local seat has a player entry; the reward is on the seat already
        // (GameLogic.Sub_CompuleteMission), so the burst adds none.
        if(GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
        {
            GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].BoomJumpCoin(0, m_trCoinPos.position);
        }
    }
    private void DelayHide() {
        Hide(true);
    }
}
