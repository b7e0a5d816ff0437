/*
 * Runs one timed fish-catching mission row. Set loads the server mission, shortens the time limit
 * by the message delay, and shows the fish icon, reward digits, remaining count and seconds. While
 * running, Update counts the time down each frame, and CheckMission decrements the count for
 * matching catches. Timeout and MissionCompulete both end in Finish, which clears m_bRunning and
 * returns the GameObject to the pool; that flag gates every later call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 捕鱼任务条：限时内捕获指定数量的某种鱼。捕获数在本地计数，完成与奖励由服务器通知，
/// 超时或完成后回收到对象池
/// </summary>
public class UIGameItemMission2 : MonoBehaviour
{
    private const string TAG = "UIGameItemMission2-> ";
    private Image m_imgFish;
    private Text m_txCount;
    private Text m_txTime;
    private ChildList m_CLGold;
    private bool m_bInited;

    private int m_nFishType;
    private int m_nLeftCount;
    private float m_fLeftTime;
    private int m_nLastShowTime = -1;
    private bool m_bRunning;

    private void CheckInit()
    {
        if (m_bInited) return;
        m_bInited = true;

        m_imgFish = transform.FindChild("ImageFish").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
        m_txTime = transform.FindChild("TextTime").GetComponent<Text>();
        m_CLGold = Util.AddChildListComponent(transform.FindChild("PanelGold").gameObject);
    }

    /// <summary> 设置任务，限时扣除消息延迟 </summary>
    public void Set(CMD_GameScene.CMD_S_Send_Mission SendMission, float fMsgDelayTime)
    {
        CheckInit();
        m_nFishType = SendMission.mission_bird_type_;
        m_nLeftCount = SendMission.mission_bird_count_;
        m_fLeftTime = SendMission.mission_time_ - fMsgDelayTime;
        m_nLastShowTime = -1;
        m_bRunning = true;
        gameObject.SetActive(true);     // the pool hands the item out inactive

        Util.MatchingSpriteFromDty(m_imgFish, m_nFishType.ToString(), AssetsLoadCtr.s_dtyFishTypeSp);
        m_CLGold.SetList(SendMission.mission_reward_.ToString(), AssetsLoadCtr.s_dtyMissionGoldNumSp);
        UpdateCount();
        UpdateTime();
    }

    void Update()
    {
        if (!m_bRunning) return;
        m_fLeftTime -= Time.deltaTime;
        if (m_fLeftTime <= 0)
        {
            Debug.Log(TAG + "任务超时:" + m_nFishType);
            Finish();
            return;
        }
        UpdateTime();
    }

    /// <summary> 捕获一条鱼，是任务鱼则剩余数减一 </summary>
    public void CheckMission(int nFishType)
    {
        // Ignored when stopped, for other fish, or once the count reaches zero, so the count never
        // goes below zero.
        if (!m_bRunning || nFishType != m_nFishType || m_nLeftCount <= 0) return;
        m_nLeftCount--;
        UpdateCount();
    }

    /// <summary> 服务器通知任务完成：弹出完成奖励并回收 </summary>
    public void MissionCompulete(long rewardGold)
    {
        if (UIGamePanelMissionComplete.instance != null)
        {
            UIGamePanelMissionComplete.instance.Set(rewardGold).Show();
        }
        // The completion panel shows even if the row already timed out; Finish runs only while
        // running, so FreeItemMission is not called twice for one mission.
        if (m_bRunning)
        {
            Finish();
        }
    }

    private void Finish()
    {
        m_bRunning = false;
        GameObjPoolCtr.instance.FreeItemMission(gameObject);
    }

    private void UpdateCount()
    {
        m_txCount.text = "x" + m_nLeftCount;
    }

    private void UpdateTime()
    {
        int nTime = Mathf.CeilToInt(m_fLeftTime);
        // The text is rewritten only when the whole-second value changes; for example, 9.8 and 9.1
        // both show "10s", and 8.9 shows "9s".
        if (nTime != m_nLastShowTime)
        {
            m_nLastShowTime = nTime;
            m_txTime.text = nTime + "s";
        }
    }
}
