/*
 * Shows one red-packet slot and moves it between the empty, can-unlock, unlocking, diamond-unlock
 * and can-open looks. Set gives the slot its ID and its click and unlock callbacks and empties it;
 * SetRedPacket then loads packet data, picks a state from wStatus (type 3 enters unlocking first)
 * and picks a boss or gold layout. For type 2, unlocking starts a named countdown that writes the
 * remaining seconds back into the packet data and, at zero, sets status 2, notifies the owner and
 * switches to open. A click reports the packet ID, the current click type and the remaining time
 * rounded up to whole minutes; on destroy the countdown stops and boss packet data is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameItemRedPacket : MonoBehaviour
{
    // ( 红包物品框 )
    enum EmState
    {
        Empty,              // 空
        CanUnlock,          // 可以解锁
        Unlocking,          // 解锁中
        CanDiamondUnlock,   // 可以钻石解锁
        CanOpen,            // 可以开启

    }

    /// <summary>
    /// TAG plus ItemID names this slot's countdown timer, so slots with different item IDs get
    /// different timers.
    /// </summary>
    private const string TAG = "UIGameItemRedPacket-> ";

    public int ItemID { get; set; }
    /// <summary>
    /// Current packet data; the countdown rewrites its dwUnLockTime and wStatus, and ClearData
    /// replaces it with a default value.
    /// </summary>
    public GlobalDef.tagRedPacketsInfo m_RedPacketsInfo;

    private GameObject m_goImgEmpty;
    private GameObject m_goPanelNoEmpty;
    private GameObject m_goPanelBoss;
    private GameObject m_goPanelGold;
    private Image m_imgIcon;
    private GameObject m_goImgLock;
    private Image m_imgCD;
    private GameObject m_goImgUnlock;
    private Text m_txTimeDone;
    private GameObject m_goImgOpen;
    private Text m_txCount;
    private Button m_btnItem;

    private bool m_bInited;

    private EmState m_emState;
    private GameObject m_goStarLight;

    private int m_nLastCostDiamond;

    private System.Action<uint,UIGamePanelRedPacket.EmItemClickType, int> AcClickCallBack;  // 点击回调 (红包ID, 点击状态,  若钻石解锁状态时则是剩余分钟)
    private System.Action<uint, int> AcCostChangeCallBack;
    /// <summary>
    /// Reported by OnClick; each state setter assigns it, and ClearData resets it to Unless.
    /// </summary>
    private UIGamePanelRedPacket.EmItemClickType m_emCurClickType;

    /// <summary>
    /// Seconds left on a boss countdown, updated on every timer tick; the minute cost is computed
    /// from it.
    /// </summary>
    private float m_fLeftTime;  // 剩余时间

    /// <summary>
    /// Last whole second written to the text; -1 forces the first write. Ticks every 0.3 s often
    /// land in the same second, and this skips the repeated writes.
    /// </summary>
    private int m_nLastTime = -1;   // 上次时间缓存
    private int m_nCostDiamond;
    private System.Action<uint> AcUnlockTimeCallBack;


    /// <summary>
    /// Called only from Set, so Set must run before SetRedPacket or any state change.
    /// </summary>
    private void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_goImgEmpty = transform.FindChild("ImageEmpty").gameObject;
        Transform tfPanelNoEmpty = transform.FindChild("PanelNoEmpty");
        m_goPanelNoEmpty = tfPanelNoEmpty.gameObject;
        m_btnItem = tfPanelNoEmpty.FindChild("ButtonIcon").GetComponent<Button>();
        m_imgIcon = m_btnItem.GetComponent<Image>();
        Transform tfPanelBoss = tfPanelNoEmpty.FindChild("PanelBoss");
        m_goPanelBoss = tfPanelBoss.gameObject;
        Transform tfPanelGold = tfPanelNoEmpty.FindChild("PanelGold");
        m_goPanelGold = tfPanelGold.gameObject;
        m_goImgLock = tfPanelBoss.FindChild("ImageLock").gameObject;
        m_imgCD = tfPanelBoss.FindChild("ImageCD").GetComponent<Image>();
        m_goImgUnlock = tfPanelBoss.FindChild("ImageUnlock").gameObject;
        m_txTimeDone = tfPanelBoss.FindChild("TextTimeDone").GetComponent<Text>();
        m_txCount = tfPanelGold.FindChild("TextCount").GetComponent<Text>();
        m_goStarLight = tfPanelNoEmpty.FindChild("PanelStarLight").gameObject;
        m_goStarLight.SetActive(false);
        m_goImgOpen = tfPanelNoEmpty.FindChild("ImageOpen").gameObject;

        CustomEventTrigger.Get(m_btnItem.gameObject, 1f).onClick += OnClick;
    }

    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn == m_btnItem.gameObject)
        {
            // 点击状态回调
            if (AcClickCallBack != null)
            {
                // Rounds the remaining seconds up to whole minutes: 61 s is about 1.02 min,
                // truncated to 1 and raised to 2; exactly 120 s stays 2; 0 s gives 0.
                float fDivMin = m_fLeftTime / 60.0f;
                m_nCostDiamond = (int)fDivMin;
                m_nCostDiamond = fDivMin > m_nCostDiamond ? m_nCostDiamond + 1 : m_nCostDiamond;
                AcClickCallBack(m_RedPacketsInfo.dwID, m_emCurClickType, m_nCostDiamond);
            }
        }
    }

    #region 调用接口

    /// <summary>
    /// Same round-up to minutes as the click path, stored in m_nCostDiamond.
    /// </summary>
    private void CalCostDiamond()
    {
        float fDivMin = m_fLeftTime / 60.0f;
        m_nCostDiamond = (int)fDivMin;
        m_nCostDiamond = fDivMin > m_nCostDiamond ? m_nCostDiamond + 1 : m_nCostDiamond;
    }

    /// <summary> 设置为红包 </summary>
    public void SetRedPacket(GlobalDef.tagRedPacketsInfo RedPacketsInfo)
    {
        m_RedPacketsInfo = RedPacketsInfo;

        // The state is chosen before the layout and before m_fLeftTime is set; StartTimeDone reads
        // dwUnLockTime directly, so for a boss packet m_fLeftTime here only matters until the
        // first tick.
        SetState();

        string sLevel = RedPacketsInfo.wRedLevel.ToString();
        if (RedPacketsInfo.wType == 2)
        {//BOSS
            SetTypeBoss();
            m_fLeftTime = RedPacketsInfo.dwUnLockTime;
        }
        else if (RedPacketsInfo.wType == 3)
        {//金币
            // Gold packets use the icon key "99" instead of their level.
            sLevel = "99";
            SetTypeGold();
            // For gold packets dwStartUnLockTime and dwUnLockTime are passed as the current and
            // target counts; reaching the target switches the slot to open.
            UpdateGoldCount(RedPacketsInfo.dwStartUnLockTime, RedPacketsInfo.dwUnLockTime);
        }

        Util.MatchingSpriteFromDty(m_imgIcon, sLevel, AssetsLoadCtr.s_dtyRedPacketSp);
    }

    /// <summary> 设置物品框 </summary>
    public void Set(int nItemId, System.Action<uint, UIGamePanelRedPacket.EmItemClickType, int> AcClickCallBack, System.Action<uint> AcUnlockTimeCallBack)
    {
        CheckInit();

        ItemID = nItemId;

        // Emptying stops any countdown named with the ID just assigned and clears the packet data.
        SetStateEmpty();

        this.AcClickCallBack = AcClickCallBack;
        this.AcUnlockTimeCallBack = AcUnlockTimeCallBack;
    }


    /// <summary> 设置红包状态 </summary>
    private void SetState()
    {
        if (m_RedPacketsInfo.wType == 3)
        {   // 金币红包
            SetStateUnlocking();
            return;
        }

        // Status 0 means can unlock, 1 unlocking, 2 can open and 3 empty; any other value keeps
        // the previous state and visuals.
        switch (m_RedPacketsInfo.wStatus)
        {
            case 0: SetStateCanUnlock(); break;
            case 1: SetStateUnlocking(); break;
            case 2: SetStateCanOpen(); break;
            case 3: SetStateEmpty(); break;
        }
    }

    /// <summary> 清理数据  </summary>
    private void ClearData()
    {
        m_RedPacketsInfo = new GlobalDef.tagRedPacketsInfo();
        m_emState = EmState.Empty;
        m_emCurClickType = UIGamePanelRedPacket.EmItemClickType.Unless;
    }

    /// <summary> 开始倒计时完成 </summary>
    private void StartTimeDone()
    {
        // A boss packet already at zero skips the timer and goes straight to open, notifying the
        // owner the same way the timer's end does.
        if (m_RedPacketsInfo.dwUnLockTime <= 0)
        {
            m_RedPacketsInfo.wStatus = 2;
            if (AcUnlockTimeCallBack != null)
            {
                AcUnlockTimeCallBack(m_RedPacketsInfo.dwID);
            }

            SetStateCanOpen();

            return;
        }

        float timedone = m_RedPacketsInfo.dwUnLockTime;
        // Reset so the first text write happens even if the starting second equals the last one
        // shown.
        m_nLastTime = -1;

        SetTimeDoneText((int)(timedone));

        // Ticks every 0.3 s with the time left; StopTimeDone finds the timer under the same name.
        TimerUnAffectMgr.Register(TAG + ItemID,
                               timedone,
                               0.3f,
            delegate (float fTime)
            {
                m_fLeftTime = fTime;
                SetTimeDoneText((int)fTime);
            },
            delegate ()
            {
                m_RedPacketsInfo.wStatus = 2;
                if (AcUnlockTimeCallBack != null)
                {
                    AcUnlockTimeCallBack(m_RedPacketsInfo.dwID);
                }

                SetStateCanOpen();
            });
    }

    /// <summary> 停止倒计时完成 </summary>
    private void StopTimeDone()
    {
        TimerUnAffectMgr.UnRegister(TAG + ItemID);
    }

    /// <summary> 设置结束时间 </summary>
    private void SetTimeDoneText(int nTime)
    {
        if (nTime != m_nLastTime)
        {
            // Writes the shown second back into the packet, so the data saved on destroy keeps the
            // remaining time; e.g. 125.7 s left is stored as 125.
            m_RedPacketsInfo.dwUnLockTime = (uint)nTime;
            m_nLastTime = nTime;
            m_txTimeDone.text = TimeUtil.SecondToStrTime(nTime);
        }
    }

    /// <summary> 设置数量 </summary>
    private void SetCountText(uint uNow, uint uTarget)
    {
        m_txCount.text = uNow + "/" + uTarget;
    }

    /// <summary> 设置为空状态 </summary>
    public void SetStateEmpty()
    {
        // Stops the countdown before ClearData wipes the packet data that the countdown writes to.
        StopTimeDone();
        m_emState = EmState.Empty;

        m_goImgEmpty.gameObject.SetActive(true);
        m_goPanelNoEmpty.gameObject.SetActive(false);

        ClearData();
    }

    /// <summary> 设置为可解锁状态 </summary>
    private void SetStateCanUnlock()
    {
        m_emState = EmState.CanUnlock;
        m_emCurClickType = UIGamePanelRedPacket.EmItemClickType.Unlock;

        m_goImgEmpty.gameObject.SetActive(false);
        m_goPanelNoEmpty.gameObject.SetActive(true);

        m_goImgLock.SetActive(false);
        m_imgCD.gameObject.SetActive(false);
        m_goImgUnlock.SetActive(true);
        m_txTimeDone.gameObject.SetActive(false);
        m_goImgOpen.SetActive(false);
        m_goStarLight.SetActive(false);
    }

    /// <summary> 设置为解锁中状态 </summary>
    private void SetStateUnlocking()
    {
        m_emState = EmState.Unlocking;
        // A click while unlocking reports DiamondUnlock, the same type as the diamond-unlock
        // state, together with the minute cost.
        m_emCurClickType = UIGamePanelRedPacket.EmItemClickType.DiamondUnlock;

        m_goImgEmpty.gameObject.SetActive(false);
        m_goPanelNoEmpty.gameObject.SetActive(true);

        m_goImgLock.SetActive(false);
        m_imgCD.gameObject.SetActive(true);
        m_goImgUnlock.SetActive(false);
        m_txTimeDone.gameObject.SetActive(true);
        m_goImgOpen.SetActive(false);

        // Starts the boss countdown; gold packets get their counts through UpdateGoldCount
        // instead.
        UpdateUnlocking();
        m_goStarLight.SetActive(false);
    }

    /// <summary> 设置为钻石解锁状态 </summary>
    private void SetStateDiamondUnlock()
    {
        m_emState = EmState.CanDiamondUnlock;
        m_emCurClickType = UIGamePanelRedPacket.EmItemClickType.DiamondUnlock;

        m_goImgEmpty.gameObject.SetActive(false);
        m_goPanelNoEmpty.gameObject.SetActive(true);

        m_goImgLock.SetActive(true);
        m_imgCD.gameObject.SetActive(false);
        m_goImgUnlock.SetActive(true);
        m_txTimeDone.gameObject.SetActive(false);
        m_goImgOpen.SetActive(false);
        m_goStarLight.SetActive(false);
    }

    /// <summary> 设置为可开启状态 </summary>
    private void SetStateCanOpen()
    {
        m_emState = EmState.CanOpen;
        m_emCurClickType = UIGamePanelRedPacket.EmItemClickType.Open;

        m_goImgEmpty.gameObject.SetActive(false);
        m_goPanelNoEmpty.gameObject.SetActive(true);

        m_goImgLock.SetActive(false);
        m_imgCD.gameObject.SetActive(false);
        m_goImgUnlock.SetActive(false);
        m_txTimeDone.gameObject.SetActive(false);
        m_goImgOpen.SetActive(true);
        m_goStarLight.SetActive(true);
    }

    /// <summary> 设置为boss红包类型 </summary>
    private void SetTypeBoss()
    {
        m_goPanelGold.SetActive(false);
        m_goPanelBoss.SetActive(true);
        m_txCount.gameObject.SetActive(true);
    }

    /// <summary> 设置为金币红包类型 </summary>
    private void SetTypeGold()
    {
        m_goPanelGold.SetActive(true);
        m_goPanelBoss.SetActive(false);
    }


    /// <summary> 解锁中进行刷新  </summary>
    private void UpdateUnlocking()
    {
        if (m_RedPacketsInfo.wType == 2)
        {
            StartTimeDone();
        }
        else if (m_RedPacketsInfo.wType == 3)
        {
            // 金币红包数显示 有服务器进行更新
        }
    }

    /// <summary> 金币红包数量变更通知更新  </summary>
    public void UpdateGoldCount(uint uNow, uint uTarget)
    {
        // E.g. 5 of 5 hides the count and switches to open; 3 of 5 shows "3/5".
        if (uNow >= uTarget)
        {
            m_txCount.gameObject.SetActive(false);
            SetStateCanOpen();
        }
        else
        {
            m_txCount.gameObject.SetActive(true);
            SetCountText(uNow, uTarget);
        }
    }

    /// <summary> 设置为钻石解锁状态  </summary>
    public void SetToDiamondUnlock()
    {
        // Only a boss packet in the can-unlock state switches to the diamond look, and
        // CancelDiamondUnlock reverses only that case; in any other state both calls do nothing.
        if (m_emState == EmState.CanUnlock && m_RedPacketsInfo.wType == 2)
        {
            SetStateDiamondUnlock();
        }
    }

    /// <summary> 取消钻石解锁状态  </summary>
    public void CancelDiamondUnlock()
    {
        if (m_emState == EmState.CanDiamondUnlock && m_RedPacketsInfo.wType == 2)
        {
            SetStateCanUnlock();
        }
    }

    #endregion


    #region 系统接口

    private void OnDestroy()
    {
        // The countdown is stopped first so no tick writes to the packet after it has been saved.
        StopTimeDone();
        UpdateStoredDataLeftTime();
    }

    /// <summary> 更新要存储的红包剩余时间 </summary>
    private void UpdateStoredDataLeftTime()
    {
        if (m_RedPacketsInfo.wType == 2)
        {   // BOSS图标 => 记录图标数据
            // Only boss packets are stored, keyed by dwID, together with the remaining time
            // written by SetTimeDoneText.
            DataStorage.RedPacketsDty.UpdateValue(m_RedPacketsInfo.dwID, m_RedPacketsInfo);
        }
    }

    #endregion



}
