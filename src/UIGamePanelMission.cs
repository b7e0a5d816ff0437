/*
 * Places mission items in the mission panel and forwards mission events to the latest one. Show
 * rejects a mission whose fish type has no sprite, takes an item from the object pool, puts it
 * first among the panel's children and hands it the mission data. CheckMission and
 * MissionCompulete then go only to the item most recently shown.
 */
#region Imports

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

#endregion

/// <summary>
/// 任务界面封装类
/// </summary>
public class UIGamePanelMission : MonoBehaviour {
    public static UIGamePanelMission instance;
    private GameObject m_goSelfPanel;
    private UIGameItemMission2 m_UIItemMission;
    private void Awake() {
        if (instance == null) instance = this;
        var trSelfPanel = transform.FindChild("PanelMission");
        m_goSelfPanel = trSelfPanel.gameObject;
        m_goSelfPanel.SetActive(true);
    }

    /// <summary>
    /// 设置任务数据
    /// </summary>
    public void Show(CMD_GameScene.CMD_S_Send_Mission SendMission, float fMsgDelayTime) {
        // The fish type is checked as a string key against the sprite dictionary; an unknown type
        // logs an error and shows nothing.
        if (!AssetsLoadCtr.s_dtyFishTypeSp.ContainsKey(SendMission.mission_bird_type_.ToString())) {
            Debug.LogError("任务鱼种未找到:" + SendMission.mission_bird_type_);
            return;
        }
        var goItemMission = GameObjPoolCtr.instance.GetItemMission();
        goItemMission.transform.SetParent(m_goSelfPanel.transform);
        var rectT = goItemMission.GetComponent<RectTransform>();
        rectT.localScale = Vector3.one;
        rectT.SetAsFirstSibling();
        
        m_UIItemMission = Util.AddAnyComponent<UIGameItemMission2>(goItemMission);
        m_UIItemMission.Set(SendMission, fMsgDelayTime);
    }

    /// <summary>
    /// 检查任务
    /// </summary>
    public void CheckMission(int nFishType) {
        // Unity's bool check is false for a destroyed component, so events are dropped once the
        // item is gone.
        if (m_UIItemMission && m_UIItemMission.gameObject) {
            m_UIItemMission.CheckMission(nFishType);
        }
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public void MissionCompulete(long rewardGold) {
        if (m_UIItemMission && m_UIItemMission.gameObject) {
            m_UIItemMission.MissionCompulete(rewardGold);
        }
    }
}
