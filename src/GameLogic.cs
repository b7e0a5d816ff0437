/*
 * Runs the client side of a shared fish-shooting table. It keeps a seat-indexed registry of
 * PlayerCtr objects and static dictionaries of bullets and fish. It turns each server message (a
 * Sub_ handler that receives the struct and usually a delay in seconds) into player, fish, drop
 * and panel updates. It also packs outgoing requests through MsgGameDeal.ClientSendDataDo with a
 * numeric command ID. Awake and Start reset shared state, and InitClientKernel then starts a
 * repeating time-sync check that acts once the own chair is known. Most handlers look the chair up
 * in s_dtyPlayers and branch on whether it is s_iSelfChairID, touching local storage and own
 * panels just for the local player.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLADOR;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// Prefix put in front of the Debug.Log lines in the torpedo and level-up handlers, so their
    /// output can be filtered together.
    /// </summary>
    private const string TAG = "GameLogic-> ";

    // 实例
    public static GameLogic instance;

    #region 游戏变量定义

    #region 游戏对象
    //游戏UI对象
    public GameObject m_goFishDialog;
    //游戏object
    public Transform m_trFatherFish;
    public Transform m_trFatherFishClone;
    public Transform m_trFatherNet;
    /// <summary>
    /// Awake deactivates this object and the dialog and clean models, so the table opens with all
    /// of them hidden.
    /// </summary>
    public GameObject m_goBaoXiangModel;
    public GameObject m_goCleanModel;
    //小清理道具
    public GameObject m_goSmallCleanModel;
    //体验卡提示
    public GameObject m_goImageYueKa;
    public GameObject m_trChouJiang;
    /// <summary>
    /// Parent of the pre-placed seat objects. PlayerEnter finds the child named "Player" plus the
    /// chair number, e.g. "Player2" for chair 2, and reads its PlayerCtr.
    /// </summary>
    public Transform players;

    /// <summary>
    /// Realtime stamp of the last local time-order dispatch. It starts at 0, so the first
    /// CheckOrderTime tick after m_fOderInterval seconds of realtime can fire.
    /// </summary>
    private float m_fLastOdertime = 0f;
    /// <summary>
    /// Cached in Start from the pool singleton. It is not read anywhere in this class after that.
    /// </summary>
    private GameObjPoolCtr m_GameObjPoolCtr;
    /// <summary>
    /// Cached in Start. The fish-creation, catch, speed-up and scene-change paths go through it, so
    /// those handlers need Start to have run first.
    /// </summary>
    private FishCtr m_FishCtr;
    /// <summary>
    /// Maps chair ID to seated PlayerCtr. Nearly every server handler checks this before acting, so
    /// a message for a chair missing here is logged or ignored. It is static and outlives a
    /// GameLogic instance, so ClearAllPlayer and OnDestroy empty it explicitly.
    /// </summary>
    public static Dictionary<int, PlayerCtr> s_dtyPlayers = new Dictionary<int, PlayerCtr>();
    /// <summary>
    /// Maps bullet ID to bullet object. It is filled and pruned through OperateDtyBulletsAdd and
    /// OperateDtyBulletsRemove, and emptied in ClearData and OnDestroy.
    /// </summary>
    public static Dictionary<int, GameObject> s_dtyBullets = new Dictionary<int, GameObject>();
    /// <summary>
    /// Maps fish ID to fish object. Sub_StatusfreeFreezeBird reads it to find the fish to freeze.
    /// It is not one of the collections emptied in ClearData or OnDestroy.
    /// </summary>
    public static Dictionary<int, GameObject> s_dtyFishs = new Dictionary<int, GameObject>();
    /// <summary>
    /// Emptied together with the bullet dictionaries in ClearData and again in OnDestroy.
    /// </summary>
    public static Dictionary<int, GameObject> s_dtyFishClones = new Dictionary<int, GameObject>();
    public static Dictionary<int, GameObject> s_dtyMyNoIDBullets = new Dictionary<int, GameObject>();
    /// <summary>
    /// The value 10,000,000,000 exceeds int range, which is why the field is a long.
    /// </summary>
    public static long MaxScore = 10000000000;

    /// <summary>
    /// Reset to 0 in ClearData, i.e. on Awake and on every InitClientKernel.
    /// </summary>
    public static int s_iCurBulletCount = 0;
    /// <summary>
    /// Stays at -1 until PlayerEnter sees the local user's chair. CheckOrderTime stays idle while
    /// it is -1, and handlers comparing a message chair to it treat nobody as self in the meantime.
    /// </summary>
    public static int s_iSelfChairID = -1;
    public static bool s_bIsInitSelf = false;
    /// <summary>
    /// Set by Sub_GameScene when the room's room_down_cannon_ equals 1, and cleared otherwise.
    /// </summary>
    public static bool s_bIsXinShouChang = false;

    //小游戏类型
    public static int s_nSmallGameType = 0;//0:没在玩小游戏，1,2,3等各种小游戏
    //客户端消息
    public enum ClientMsgID
    {
        /// <summary>
        /// The first request ID reuses the protocol constant SUB_C_USER_INFO; the second is the
        /// literal 231.
        /// </summary>
        CMSG_GET_PICTURE = CMD_GameScene.SUB_C_USER_INFO,//获取玩家信息
        CMSG_GET_RELIEFGOLD_CONDITION = 231,//获取救济金条件
    }
    //抽奖
    public static bool s_bCanChouJiang = false;//是否可以抽奖
    /// <summary>
    /// Index into DataStorage.GoldenRaffleStepList of the highest step whose fish-count and pool
    /// thresholds are both met. It is 0, together with s_bCanChouJiang false, when no step
    /// qualifies.
    /// </summary>
    public static int s_nChouJiangStep = 0; //第几档的抽奖
    /// <summary>
    /// Set false by Sub_GoldenParam. Set true by Sub_GoldenPoolAdd and by a successful own raffle
    /// result. Start resets it to false.
    /// </summary>
    public static bool s_IsTanChuang = false;//是否自动弹出抽奖（自动弹出一次）
    /// <summary>
    /// Highest step index whose pool threshold alone is met, or -1 when none is met. It is written
    /// by CheckGoldPool and keeps its previous value if the step list is empty.
    /// </summary>
    public static int s_nGoldPoolStep = 0;//金池第几档
    /// <summary>
    /// Own unlocked cannon type. Sub_GameScene stores the server's unlock_cannon_type_ minus one,
    /// while Sub_UnlockCannon stores cannon_type_ as it arrives.
    /// </summary>
    public static int s_nSelfCannontype = 0;//本家的炮倍
    //在这里还没获取玩家id
    public static bool s_bReady = false;

    //即将入座的玩家队列，由于GameScene的坐位序号与房间服坐位序号互反，所以用队列类型
    public static Queue<ushort> s_quWaitSitUser = new Queue<ushort>();
    #endregion

    #region 定时任务
    //当前定时器执行时间延时 
    //用于判断什么时候发送定时器指令
    private bool m_bOderTime = true;
    //定时器间隔 单位秒
    private float m_fOderInterval = 3f;

    #endregion
    #region 协议结构体
    //定时任务数据提高性能，用变量
    private CMD_GameScene.CMD_S_OrderTimeCheck m_OTCTimeOrder = new CMD_GameScene.CMD_S_OrderTimeCheck();
    /// <summary>
    /// Reused request struct. ClientTimeCheck overwrites both of its fields before each send, so
    /// nothing stale is carried between sends.
    /// </summary>
    private CMD_GameScene.CMD_C_TimeCheck m_TimeCheck = new CMD_GameScene.CMD_C_TimeCheck();
    #endregion
    #region 场景特有变量

    //当前使用的鱼雷
    private CMD_GameScene.CMD_S_Use_Yu_Lei m_UseYuLei = new CMD_GameScene.CMD_S_Use_Yu_Lei();
    #endregion

    #region 本地数据变量
    /// <summary>
    /// Turned true by Sub_GoldenParam once the own raffle parameters are stored.
    /// Sub_GoldenRaffleConfigEnd evaluates steps only after that. Nothing in this class sets it
    /// back to false.
    /// </summary>
    private bool m_bChouJiangCheck = false;
    //特殊鱼
    private FishLayerCtr.StFishLayer stSpecialFishLayer = new FishLayerCtr.StFishLayer();

    #endregion

    #endregion
    #region unity生命周期函数

    /// <summary>
    /// Publishes the singleton, hides the four model objects, resets room config and the pause
    /// flag, then ClearData drops seats, bullets and own-seat data left over from an earlier table
    /// in the static fields.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_goFishDialog.SetActive(false);
        m_goBaoXiangModel.SetActive(false);
        m_goCleanModel.SetActive(false);
        m_goSmallCleanModel.SetActive(false);

        FishGameCfg.ResetRoomCfg();
        DataGameDeal.s_bPause = false;

        ClearData();
    }
    /// <summary>
    /// Caches the pool and fish controllers that later handlers call through. InitClientKernel then
    /// resets state again and schedules the time check. Finally a HeiDongCtr is attached to this
    /// object, since Sub_CatchBirdGroup calls HeiDongCtr.instance.
    /// </summary>
    void Start()
    {
        m_GameObjPoolCtr = GameObjPoolCtr.instance;
        m_FishCtr = FishCtr.instance;
        UIPublicPanelKeepOut.instance.Hide(false);

        // InitClientKernel calls ClearData again, so the statics are reset twice on entry, once in
        // Awake and once here.
        InitClientKernel();

        // These raffle and small-game fields are reset after the kernel init, so each new table
        // starts with no small game running and no raffle step chosen.
        s_nSmallGameType = 0;
        s_nChouJiangStep = 0;
        s_IsTanChuang = false;

        Util.AddAnyComponent<HeiDongCtr>(this.gameObject);
    }

    #endregion


    #region 游戏客户端动作

    /// <summary>
    /// Resets per-table static state: the bullet and clone dictionaries, the own-seat fields, the
    /// ready flag and the small-game type. It then removes every seated player and resets the room
    /// config. InitClientKernel sets s_bReady back to true right after calling this.
    /// </summary>
    public void ClearData()
    {
        s_dtyFishClones.Clear();
        s_dtyBullets.Clear();
        s_dtyMyNoIDBullets.Clear();

        s_iCurBulletCount = 0;

        //GameData
        s_bIsInitSelf = false;
        s_iSelfChairID = -1;
        s_bReady = false;
        s_nSmallGameType = 0;

        // s_iSelfChairID is already -1 and ClearAllPlayer passes bSelfClose false. Every seat, the
        // own one included, therefore goes through the branch that resets its UI, rather than the
        // one that closes the client.
        ClearAllPlayer();

        //特殊操作
        FishGameCfg.ResetRoomCfg();
    }
    /// <summary>
    /// Prepares the client for a new table. It clears state, marks room login unfinished, lets the
    /// room view refresh its own data, re-enables the order-time flag and marks the client ready.
    /// </summary>
    public void InitClientKernel()
    {
        ClearData();

        //数据初始化
        RoomView.m_bLoginFinsh = false;
        //UI更新 把主页面自己的数据更新刷新
        RoomView.m_RoomInstance.OnPerpareGame();
        m_bOderTime = true;
        s_bReady = true;
        // Unity's InvokeRepeating runs CheckOrderTime at once and then every m_fOderInterval
        // seconds (3) until cancelled or destroyed. Each call of InitClientKernel adds another
        // such schedule.
        InvokeRepeating("CheckOrderTime", 0f, m_fOderInterval);
    }

    #region 使用道具
    /// <summary>
    /// 开启锁定
    /// </summary>
    public void ClientOpenLockFire()
    {
        // Sends command 209 with no body. Nothing changes locally; the effect waits for the
        // server's reply.
        MsgGameDeal.ClientSendDataDo(209, null);
    }

    /// <summary>
    /// 开启冰冻
    /// </summary>
    public void ClientOpenFrozen()
    {
        // Stamps the request with the unified clock. Sub_FreezeFish likewise measures elapsed time
        // from a time_ field through Timers.GetTimeDifference.
        CMD_GameScene.CMD_C_Freeze_Fish freeze_fish = new CMD_GameScene.CMD_C_Freeze_Fish();
        freeze_fish.time_ = Timers.GetInstance().get_unified_time();
        MsgGameDeal.ClientSendDataDo(208, freeze_fish);
    }

    /// <summary>
    /// 开启特殊子弹
    /// </summary>
    public void ClientOpenPowerbullet()
    {
        // Request without a body; local state is untouched until a reply arrives.
        MsgGameDeal.ClientSendDataDo(210, null);
    }

    /// <summary>
    /// 开启加速
    /// </summary>
    public void ClientOpenSpeedUp()
    {
        // Request without a body, reached from UseProp for the ENERGY item.
        MsgGameDeal.ClientSendDataDo(219, null);
    }

    public void ClientCloseFrozen()
    {
    }

    #endregion

    /// <summary>
    /// Identifies the user by SDKConstant.s_sWX_OpenId when the logon type is WX, and by the
    /// numeric user ID otherwise. Both that string and the unique identifier are converted to bytes
    /// and fitted to the 64-byte fields of the request struct.
    /// </summary>
    public void ClientGetShareReward()
    {
        string str = DataStorage.LogonType == DataStorage.EmLogonType.WX ? SDKConstant.s_sWX_OpenId : GlobalUnits.s_gUserData.dwUserID.ToString();
        string strm = SDKConstant.s_sUniqueIdentifier;
        CMD_Plaza.CMD_GP_GetShareReward GetShareReward = new CMD_Plaza.CMD_GP_GetShareReward();
        GetShareReward.szOpenID = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(str), 64);
        GetShareReward.szMobileCode = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(strm), 64);
        MsgGameDeal.ClientSendDataDo(300, GetShareReward);
    }

    /// <summary>
    /// Either ID may be zero. On receipt, Sub_Chat shows the emoticon when its ID is positive and
    /// falls back to the phrase only when the emoticon ID is 0.
    /// </summary>
    public void ClientSendChat(uint uEmoticonID, uint uPhrasesID)
    {
        CMD_GameScene.CMD_C_Chat Chat = new CMD_GameScene.CMD_C_Chat();
        Chat.emoticon_id_ = uEmoticonID;
        Chat.phrases_id_ = uPhrasesID;
        MsgGameDeal.ClientSendDataDo(600, Chat);
    }


    /// <summary>
    /// Asks for the raffle step list. The reply is expected as Sub_GoldenRaffleConfigStart, then
    /// one Sub_GoldenRaffleConfigList per step, then Sub_GoldenRaffleConfigEnd.
    /// </summary>
    public void ClientGoldenRaffleConfig()
    {
        MsgGameDeal.ClientSendDataDo(229, null);
    }

    /// <summary>
    /// Asks for the own raffle parameters, which Sub_GoldenParam stores and uses to unlock the step
    /// evaluation in Sub_GoldenRaffleConfigEnd.
    /// </summary>
    public void ClientGoldenRaffleParam()
    {
        MsgGameDeal.ClientSendDataDo(228, null);
    }
    /// <summary>
    /// uStepType picks the raffle tier. Sub_GoldenRaffleResult adds a follow-up guide when
    /// step_type_ 1 yields a JIANG_QUAN prize.
    /// </summary>
    public void ClientGoldenRaffle(uint uStepType)
    {
        CMD_GameScene.CMD_C_Golden_Raffle GoldenRaffle = new CMD_GameScene.CMD_C_Golden_Raffle();
        GoldenRaffle.step_type_ = uStepType;
        MsgGameDeal.ClientSendDataDo(230, GoldenRaffle);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseProp(int nPropID)
    {
        // Maps an item type to its request: FOCUS to lock fire, FREEZE to frozen, LUCKY to power
        // bullet and ENERGY to speed-up. Any other ID falls into default and sends nothing, so a
        // new item type needs its own case here.
        switch (nPropID)
        {
            case (int)CMD_GameScene.EmItemType.FOCUS://专注瞄准
                ClientOpenLockFire();
                break;
            case (int)CMD_GameScene.EmItemType.FREEZE://冰冻
                ClientOpenFrozen();
                break;
            case (int)CMD_GameScene.EmItemType.LUCKY://幸运弹头
                ClientOpenPowerbullet();
                break;
            case (int)CMD_GameScene.EmItemType.ENERGY://能量弹头
                ClientOpenSpeedUp();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Also stops the order-time check by clearing m_bOderTime, which only InitClientKernel turns
    /// back on. The own player's auto fire is closed only while the own seat is registered.
    /// </summary>
    public void CloseAutoFire()
    {
        CloseOrderTime();
        if (s_dtyPlayers.ContainsKey(s_iSelfChairID))
        {
            s_dtyPlayers[s_iSelfChairID].CloseAutoFire();
        }
    }


    #region 定时任务检测函数
    /// <summary>
    /// Driven by InvokeRepeating. It acts only while m_bOderTime is set and the own chair is known,
    /// and it also requires a full interval of Time.realtimeSinceStartup, which ignores timeScale.
    /// Example with the 3 s interval: last send at 0, a tick at 2.9 does nothing, a tick at 3.0
    /// dispatches and stores 3.0. The dispatch is local: it fills m_OTCTimeOrder and calls
    /// Sub_OrderTimeCheck directly, which then sends ClientTimeCheck.
    /// </summary>
    void CheckOrderTime()
    {
        if (m_bOderTime && s_iSelfChairID != -1)
        {
            if (Time.realtimeSinceStartup >= (m_fLastOdertime + m_fOderInterval))
            {
                m_fLastOdertime = Time.realtimeSinceStartup;
                m_OTCTimeOrder.chair_id_ = (ushort)s_iSelfChairID;
                Sub_OrderTimeCheck(m_OTCTimeOrder);
            }
        }

    }

    /// <summary>
    /// Only clears the flag. The InvokeRepeating schedule keeps ticking, but each tick now returns
    /// at the first test.
    /// </summary>
    void CloseOrderTime()
    {
        //关闭定时器检查
        m_bOderTime = false;
    }
    #endregion


    #region 子游戏命令消息处理回调

    /// <summary>
    /// Copies the keys into a list first, because Sub_OnUserLeaveTable removes entries and a
    /// Dictionary may not be modified while its key collection is being enumerated. The final Clear
    /// empties the dictionary whatever the loop left.
    /// </summary>
    public void ClearAllPlayer()
    {
        List<int> deletekeys = new List<int>(s_dtyPlayers.Keys);
        for (int i = 0; i < deletekeys.Count; i++)
        {
            Sub_OnUserLeaveTable((ushort)deletekeys[i], false);
        }
        s_dtyPlayers.Clear();
    }
    /// <summary>
    /// Handles a seat filled by the room. An already registered chair has its UI reset and its
    /// entry dropped, so the player is rebuilt from fresh RoomView data. If the chair belongs to
    /// the local user, the own seat and viewpoint are fixed before the overload below runs. The
    /// overload compares against s_iSelfChairID to decide on buttons and the sit-down request.
    /// </summary>
    public void PlayerEnter(ushort wChairID)
    {
        if (s_dtyPlayers.ContainsKey(wChairID))
        {
            PlayerCtr pctrl = s_dtyPlayers[wChairID];
            Transform playerui = UICtr.instance.GetPlayerUI(wChairID);
            pctrl.UpdateUIInfo(false, playerui);

            s_dtyPlayers.Remove(wChairID);
        }

        GlobalDef.TagUserData pUser = RoomView.GetUserData(wChairID);
        string strNickName = RoomView.m_pTableUser[wChairID].GetUserName();

        if (pUser.wChairID == RoomView.m_pMeUserItem.GetUserData().wChairID)
        {
            //自己
            s_bIsInitSelf = true;
            s_iSelfChairID = wChairID;

            // Chairs 0 and 1 call SetViewPoint(true); chairs 2 and above call it with false. For
            // example, chair 3 gets false.
            if (s_iSelfChairID < 2)
            {
                ViewPointCtr.instance.SetViewPoint(true);
            }
            else
            {
                ViewPointCtr.instance.SetViewPoint(false);
            }
        }
        else
        {
        }


        if (s_dtyPlayers.ContainsKey(wChairID))
        {
            UnityEngine.Debug.LogError("Error>>>>>>>>>>Client Repeat ChairID：" + wChairID);
            return;
        }

        PlayerEnter(pUser, wChairID, strNickName);
    }

    /// <summary>
    /// Binds a pre-placed seat object to the user. It finds the child "Player" plus chairID under
    /// players and registers its PlayerCtr only if the component's own ChairId matches the
    /// requested chair; on a mismatch nothing is stored. A chair that is already registered is
    /// logged and left as it is.
    /// </summary>
    public void PlayerEnter(GlobalDef.TagUserData user, ushort chairID, string name)
    {
        if (s_dtyPlayers.ContainsKey(chairID))
        {
            Debug.Log("Player Exist:" + chairID);
            return;
        }

        Transform ui = UICtr.instance.GetPlayerUI(chairID);

        Transform tobj = players.FindChild(("Player" + chairID).Trim());

        PlayerCtr p = tobj.GetComponent<PlayerCtr>();

        if ((int)p.ChairId == chairID)
        {

            p.userData = user;
            // The server lock level is kept zero-based: lGunLockLevel 5 becomes 4. This matches
            // how Sub_GameScene subtracts one from unlock_cannon_type_.
            p.m_nNowUnlockCannonType = user.lGunLockLevel - 1;

            s_dtyPlayers.Add(chairID, p);
            p.UpdateUIInfo(true, ui, name);

            if (chairID == s_iSelfChairID)
            {
                //摆发射球，锁定，加，减等button，自动发射开起，
                p.ShowButton(true);

                // The sit-down request goes out only after the own entry is in s_dtyPlayers, so
                // handlers replying for this chair find it registered.
                ClientSitDowm();
            }
            else
            {
                //隐藏button
                p.ShowButton(false);
            }
        }
    }

    ///用户离开,外部调用（通知自己的玩家）,机器人需重新入座
    public void Sub_OnUserLeaveTable(ushort wChairID, bool bSelfClose)
    {
        // For the own chair with bSelfClose true, the client is closed through MsgGameDeal and the
        // entry stays. In every other case the seat UI is reset and the entry removed. Unknown
        // chairs only produce a log line, so repeated leave messages change nothing.
        if (s_dtyPlayers.ContainsKey(wChairID))
        {
            if (s_iSelfChairID == wChairID && bSelfClose)
            {
                MsgGameDeal.instance.CBCloseClientDo();
            }
            else
            {
                PlayerCtr p = s_dtyPlayers[wChairID];

                Transform ui = UICtr.instance.GetPlayerUI(wChairID);

                p.UpdateUIInfo(false, ui);

                s_dtyPlayers.Remove(wChairID);
            }
        }
        else
        {
            Debug.Log("Error No This Player!!wChairID:" + wChairID);
        }
    }

    /// <summary>
    /// Acts on the own seat and consults no chair from the message. success_ 1 turns auto fire on.
    /// Any other value turns it off and shows the server's back_info_ bytes as a tip.
    /// </summary>
    public void Sub_AutoFire(CMD_GameScene.CMD_S_AutoFire AutoFire, float fMsgDelay)
    {
        if (AutoFire.success_ == 1)
        {
            if (s_dtyPlayers.ContainsKey(s_iSelfChairID))
            {
                s_dtyPlayers[s_iSelfChairID].SetAutoFire();
            }
        }
        else
        {
            if (s_dtyPlayers.ContainsKey(s_iSelfChairID))
            {
                s_dtyPlayers[s_iSelfChairID].CloseAutoFire();
            }
            UIPublicSmallTip.instance.AddMsg(DataConvert.ByteToString(AutoFire.back_info_, true), 0);
        }
    }

    #region 鱼类生成和管理
    /// <summary>
    /// The fish-creation handlers pass the message and its delay unchanged to FishCtr, which owns
    /// spawning. This class records nothing about the new fish here.
    /// </summary>
    public void Sub_CreateOneFish(CMD_GameScene.CMD_S_Send_Path_Bird pathBird, float fMsgDelay)
    {
        m_FishCtr.CreateFish(pathBird, fMsgDelay);
    }

    public void Sub_CreateMixGroupFish(CMD_GameScene.CMD_S_Send_Path_Mix_Group_Bird SubsMix_GroupFish, float fMsgDelay)
    {
        m_FishCtr.CreateMixGroupFish(SubsMix_GroupFish, fMsgDelay);
    }

    public void Sub_CreateGroupFish(CMD_GameScene.CMD_S_Send_Combine_Bird_Group groupFish, float fMsgDelay)
    {
        m_FishCtr.CreateGroupFish(groupFish, fMsgDelay);
    }
    /// <summary>
    /// The bankrupt mark is shown for any registered chair, whatever the amount. The relief panel
    /// opens only for the own chair with a positive amount, and gets the side, the gold, the wait
    /// time and the message delay.
    /// </summary>
    public void Sub_ReliefGold(CMD_GameScene.CMD_S_Relief_Gold ReliefGold, float fMsgDelayTime)
    {
        ShowPoChan(true, ReliefGold.chair_id_);
        if ((ReliefGold.chair_id_ == s_iSelfChairID) && (ReliefGold.relief_gold_ > 0))
        {
            //显示破产面板
            UIGamePanelReliefGold.instance.Show(Util.IsPlayerLeft(s_iSelfChairID), ReliefGold.relief_gold_, ReliefGold.last_time_, fMsgDelayTime);
        }
    }

    /// <summary>
    /// Runs only while the game-room view is active. dwSubFlag is a bit set: bit i grants reward
    /// task i, for i below the length of g_dwOnlineRewardType, and olRewardCfgs[i] gives that
    /// task's prop and count. Grants of the same prop are summed, each multiplied by dwVIPplus when
    /// that is positive. Example: bits 0 and 2 set, both configs giving prop 1 × 10, dwVIPplus 2 →
    /// a single entry for prop 1 with count 40.
    /// </summary>
    public void Sub_GetOnlineReward(CMD_Game.CMD_GR_GetOneLineReward GetOneLineReward)
    {
        if (GameScene.CheckScene(EnGameViewType.gameRoom))
        {
            List<GlobalDef.tagOnlineRewardInfo> olRewardCfgs = FishGameCfg.OnlineRewardConfigList;
            int rewardTaskLen = GlobalDef.g_dwOnlineRewardType.Length;

            //获取所有达成道具，整合
            ArrangeDictionary<uint, GlobalDef.tagPropItemInfo> PropItems = new ArrangeDictionary<uint, GlobalDef.tagPropItemInfo>();
            for (int i = 0; i < rewardTaskLen; i++)
            {
                // Shifting right by i and taking the value mod 2 tests bit i. Flag 5 (binary 101)
                // passes for i = 0 and i = 2 and fails for i = 1.
                if ((GetOneLineReward.dwSubFlag >> i) % 2 == 1)//中
                {
                    if (PropItems.ContainsKey(olRewardCfgs[i].dwPropID))
                    {
                        GlobalDef.tagPropItemInfo propItem = PropItems[olRewardCfgs[i].dwPropID];
                        // The accumulated entry is read out, increased and written back with
                        // UpdateValue, so the summed count is what stays in PropItems.
                        propItem.dwCount += (GetOneLineReward.dwVIPplus > 0) ? olRewardCfgs[i].dwCount * GetOneLineReward.dwVIPplus : olRewardCfgs[i].dwCount;
                        PropItems.UpdateValue(propItem.dwPropID, propItem);
                    }
                    else
                    {
                        GlobalDef.tagPropItemInfo propItem = new GlobalDef.tagPropItemInfo();
                        propItem.dwPropID = olRewardCfgs[i].dwPropID;
                        propItem.dwCount = (GetOneLineReward.dwVIPplus > 0) ? olRewardCfgs[i].dwCount * GetOneLineReward.dwVIPplus : olRewardCfgs[i].dwCount;
                        PropItems.Add(propItem.dwPropID, propItem);
                    }
                }
            }

            //如果有道具，设置在线奖励面板，并显示获得面板
            if (PropItems.Count > 0)
            {
                // Removes the granted bits from the stored flag: a stored flag of 7 with dwSubFlag
                // 5 leaves 2. The panel refresh on the next line then reads the reduced set.
                FishGameCfg.RoomLogonSuccess.dwOnlineRewardFlag &= ~GetOneLineReward.dwSubFlag;
                // UpdateAlGet reports whether any reward is still pending. When none is, the
                // online panel is hidden after the item panel has been shown.
                bool bHaveLeft = UIGamePanelOnline.instance.UpdateAlGet();

                List<GlobalDef.tagPropItemInfo> liPropItem = new List<GlobalDef.tagPropItemInfo>();
                foreach (GlobalDef.tagPropItemInfo propItem in PropItems.Values)
                {
                    liPropItem.Add(propItem);
                }

                // Local storage is updated first, then the own seat and panels through
                // UpdateSelfGoldAndDiamondAndPropCount, which sends gold and diamond IDs to the
                // seat and other props to their panels.
                DataStorage.UpdateUserPropCount(liPropItem, false);
                instance.UpdateSelfGoldAndDiamondAndPropCount(liPropItem);

                UIPublicPanelGetItem.instance.Set(liPropItem).Show();

                if (!bHaveLeft)
                {
                    UIGamePanelOnline.instance.Hide(true);
                }
            }
        }
    }

    /// <summary>
    /// Clears the bankrupt mark and adds the relief gold to any registered seat. For the own chair
    /// with a positive amount, it also increments the stored count of relief claims and shows the
    /// received panel.
    /// </summary>
    public void Sub_AddReliefGold(CMD_GameScene.CMD_S_Add_Relief_Gold AddReliefGold)
    {
        ShowPoChan(false, AddReliefGold.chair_id_);

        if (s_dtyPlayers.ContainsKey(AddReliefGold.chair_id_))
        {
            //更新金币数量
            s_dtyPlayers[AddReliefGold.chair_id_].UpdatePlayerGold(AddReliefGold.relief_gold_, false);
        }

        if ((AddReliefGold.chair_id_ == s_iSelfChairID) && (AddReliefGold.relief_gold_ > 0))
        {
            //显示补贴金面板
            FishGameCfg.RoomLogonSuccess.lGetReliefGoldTimes++;
            UIGamePanelReliefGold.instance.ShowGot(AddReliefGold.relief_gold_);
        }
    }

    public void Sub_CannclePochan(CMD_GameScene.CMD_S_Canncle_Pochan CannclePochan)
    {
        ShowPoChan(false, CannclePochan.chair_id_);
    }

    /// <summary>
    /// Does nothing for an unregistered chair, so bankrupt messages arriving before a seat
    /// registers leave no mark.
    /// </summary>
    void ShowPoChan(bool bPoChan, ushort uChairID)
    {
        if (s_dtyPlayers.ContainsKey(uChairID))
        {
            s_dtyPlayers[uChairID].ShowPoChan(bPoChan);
        }
    }

    public void Sub_YuLeiFailed(CMD_GameScene.CMD_S_YuLei_Failed YuLeiFailed)
    {
        // The failure text arrives as a byte buffer and is converted to a string before being
        // shown as a small tip.
        string str = DataConvert.ByteToString(YuLeiFailed.failed_info_, true);
        UIPublicSmallTip.instance.AddMsg(str);
    }
    public void Sub_SendGroupBullet(CMD_GameScene.CMD_S_Send_Group_Bullet GroupBullet, float fMsgDelay)
    {
    }
    #endregion

    #region 好礼
    public void Sub_HaoJiaoFailed(CMD_GameScene.CMD_S_Hao_Jiao_FAILED HaoJiaoFAILED)
    {
        string str = DataConvert.ByteToString(HaoJiaoFAILED.failed_info_, true);
        UIPublicSmallTip.instance.AddMsg(str);
    }
    #endregion

    #region 鱼雷处理
    /// <summary>
    /// Approval of a torpedo request. It closes the selection list and hands type, count and chair
    /// to the use panel; no counts or diamonds are deducted in this handler.
    /// </summary>
    public void Sub_YuLeiApplySucces(CMD_GameScene.CMD_S_YuLei_Succes YuLeiSucces)
    {
        Debug.Log(TAG + "鱼雷请求成功:" + Util.ToJsonStr(YuLeiSucces));
        if (s_dtyPlayers.ContainsKey(YuLeiSucces.chair_id_))
        {
            UIGamePanelYuLei.instance.HidePanelYuLeiList();
            UIGamePanelYuLeiUse.instance.UseYuLei((int)YuLeiSucces.yulei_type_, (int)YuLeiSucces.yulei_count_, YuLeiSucces.chair_id_);
        }
        else
        {
            Debug.Log("鱼雷请求成功chairID不存在！");
        }
    }
    /// <summary>
    /// Deducts a positive diamond cost from the seat. It then maps the server hit point into scene
    /// space in three steps: server-to-screen conversion, a mirror when the view is reversed, then
    /// screen-to-scene. With the mapped point it starts the firing effect. The whole message is
    /// kept in m_UseYuLei because Sub_UseYuLeiResult reads the hit point back from it.
    /// </summary>
    public void Sub_UseYuLei(CMD_GameScene.CMD_S_Use_Yu_Lei UseYuLei)
    {
        Debug.Log(TAG + "使用鱼雷成功:" + UseYuLei.hit_pt_.x + "," + UseYuLei.hit_pt_.y);

        //扣除鱼雷点券
        if (UseYuLei.cost_daimond_ > 0)
        {
            UpdateDiamondCount(UseYuLei.chair_id_, -UseYuLei.cost_daimond_);

            // Only type 13 with a positive diamond cost also adjusts the stored prop count, by
            // yulei_count_ with reset false.
            if (UseYuLei.yulei_type_ == 13)
            {
                DataStorage.UpdateUserPropCount((int)UseYuLei.yulei_type_, (int)UseYuLei.yulei_count_, false);
            }
        }
        else
        {

        }

        Vector2 hitV2 = Util.PointToVector3(UseYuLei.hit_pt_);
        hitV2 = Util.ScreenServerPosChange(hitV2);
        if (Constant.s_bReverseView)
        {
            hitV2 = Util.ScreenReverse(hitV2);
        }
        UIGamePanelYuLeiUse.instance.YuLeiFire(UseYuLei.chair_id_, (int)UseYuLei.yulei_type_, (int)UseYuLei.yulei_count_, Util.ScreenToScene(hitV2));

        m_UseYuLei = UseYuLei;
    }

    public void Sub_UseHaoJiao(CMD_GameScene.CMD_S_Use_Hao_Jiao UseHaoJiao)
    {
        DataStorage.UpdateUserPropCount((int)CMD_GameScene.EmItemType.HAO_JIAO, -1, false);
        UIGamePanelZhaohuan.instance.UpdateCount(-1, false);
        UpdateDiamondCount(UseHaoJiao.chair_id_, -UseHaoJiao.cost_daimond_);
    }

    /// <summary>
    /// For the own chair, the used torpedoes are subtracted from storage and from the torpedo
    /// panel. Each removed fish is caught at once through FishCtr.CatchBird; if it was found, the
    /// seat bursts a zero-gold coin effect at the fish. Gold then reaches the seat one of two ways.
    /// With no fish removed, one burst at the stored hit point carries catch_gold_. Otherwise
    /// catch_gold_ is added straight to the seat's gold.
    /// </summary>
    public void Sub_UseYuLeiResult(CMD_GameScene.CMD_S_Yu_Lei_Result UseYuLeiResult)
    {
        Debug.Log(TAG + "使用鱼雷结果:" + UseYuLeiResult.catch_gold_);

        if (UseYuLeiResult.chair_id_ == s_iSelfChairID)
        {
            DataStorage.UpdateUserPropCount((int)UseYuLeiResult.yulei_type_, -(int)UseYuLeiResult.yulei_count_, false);
            UIGamePanelYuLei.instance.UpdateYuLeiCount((int)UseYuLeiResult.yulei_type_, -(int)UseYuLeiResult.yulei_count_, false);
        }


        #region 鱼的连锁反应效果
        float delayTime = 0;    //第一条鱼，不需要延迟  刺客才需要延迟 鱼雷炸弹都是0
        int iRemoveBirdCount = UseYuLeiResult.remove_bird_count_;
        bool bPlayerShow = UseYuLeiResult.remove_bird_count_ > 0;
        for (int i = 0; i < UseYuLeiResult.remove_bird_count_; i++)
        {
            Vector3 birdPos;
            OneFish fi;
            if (FishCtr.instance.CatchBird((int)UseYuLeiResult.bird_id_[i], 0f, out birdPos, out fi))
            {
                delayTime += 0.04f;    //后面的每条鱼，延迟0.04秒
                Vector3 birdPos2 = birdPos;
                if (s_dtyPlayers.ContainsKey(UseYuLeiResult.chair_id_))
                {
                    s_dtyPlayers[UseYuLeiResult.chair_id_].BoomFishCoin(0, birdPos2, 1, iRemoveBirdCount);
                }
            }
        }
        #endregion
        #region 鱼雷爆炸的操作
        //判断列表里面是否可以获得并优化鱼雷爆炸范围
        if (s_dtyPlayers.ContainsKey(UseYuLeiResult.chair_id_))
        {
            if (!bPlayerShow)
            {
                //如果发现播放渔民获得金币渔雷操作，抛出获得金币
                Vector2 hitV2 = Util.PointToVector3(m_UseYuLei.hit_pt_);
                hitV2 = Util.ScreenServerPosChange(hitV2);
                if (Constant.s_bReverseView)
                {
                    hitV2 = Util.ScreenReverse(hitV2);
                }
                s_dtyPlayers[UseYuLeiResult.chair_id_].BoomFishCoin((int)UseYuLeiResult.catch_gold_, Util.ScreenToScene(hitV2), 99999999f, iRemoveBirdCount);
            }
            else
            {
                s_dtyPlayers[UseYuLeiResult.chair_id_].UpdatePlayerGold(UseYuLeiResult.catch_gold_, false);
            }
        }
        #endregion
        #region 大鱼动画显示
        //触发鱼雷大鱼升起来播特效板
        if (UseYuLeiResult.chair_id_ == s_iSelfChairID)
        {
            // The gold panel opens for the own chair even when catch_gold_ is 0.
            UIGamePanelShowGetGold.instance.Set((int)UseYuLeiResult.catch_gold_).Show();
        }
        #endregion

    }
    #endregion

    #region [DropItem]道具掉落
    /// <summary>
    /// The drop origin is the fish's 2D position, or the screen middle when FishCtr can no longer
    /// locate the fish.
    /// </summary>
    public void Sub_DropItem(CMD_GameScene.CMD_S_Drop_Diamond_Item DropItem)
    {
        Vector2 dropV2;
        if (!FishCtr.instance.GetFishPos2D((int)DropItem.bird_id_, out dropV2))
        {
            dropV2 = Util.GetSceenMiddlePos();
        }

        #region 点券掉落
        if (DropItem.drop_diamond_count_ > 0)
        {
            if (DropItem.chair_id_ == s_iSelfChairID)
            {
                // Only the own user's stored diamond total is raised here. The seat display below
                // is updated for any chair.
                GlobalUnits.s_gUserData.lDiamond += DropItem.drop_diamond_count_;
            }

            UpdateDiamondCount(DropItem.chair_id_, DropItem.drop_diamond_count_);


            AudioCtr.instance.PlayEffectAudio("diamondChange");
            UIDropsCtr.instance.DropDiamond(DropItem.chair_id_, DropItem.drop_diamond_count_, dropV2);
        }
        #endregion

        // drop_item_ holds four (prop ID, count) pairs laid out flat: indices 0 and 1 are pair 0,
        // 2 and 3 pair 1, up to 6 and 7. Pairs with a count of 0 are skipped.
        for (int i = 0; i < 4; i++)
        {
            if (DropItem.drop_item_[i * 2 + 1] > 0)
            {
                if (DropItem.chair_id_ == s_iSelfChairID)
                {
                    DataStorage.UpdateUserPropCount((int)DropItem.drop_item_[i * 2], (int)DropItem.drop_item_[i * 2 + 1]);
                    UpdateSelfPropCount(DropItem.drop_item_[i * 2], DropItem.drop_item_[i * 2 + 1], false);

                    // For the own chair, the drop guide for that prop is shown when the second
                    // guide instance allows it.
                    if (UIPublicPanelXSYD.instance2.CanShowType2(UIPublicPanelXSYD.instance2.GetGuideType2_DropProp(DropItem.drop_item_[i * 2])))
                    {
                        UIPublicPanelXSYD.instance.ShowGuideType2_DropProp(DropItem.drop_item_[i * 2]);
                    }
                }
                UIDropsCtr.instance.DropMultipyProp(DropItem.chair_id_, DropItem.drop_item_[i * 2], DropItem.drop_item_[i * 2 + 1], dropV2);
            }
        }
    }
    #endregion

    #region 鱼雷道具掉落
    /// <summary>
    /// One message covers all four chairs. drop_gold_[i] is chair i's gold. drop_yulei_count_ is a
    /// 4 × 6 table flattened by chair, so entry i*6+j is the count of torpedo kind j for chair i;
    /// chair 1, kind 4 is index 10. Util.GetYuLeiItemID turns j into a prop ID.
    /// </summary>
    public void Sub_DropYuLei(CMD_GameScene.CMD_S_Drop_YuLei DropYuLei)
    {
        Vector2 v2DropFishPos = Util.GetSceenMiddlePos();
        Vector2 v2DropDst = v2DropFishPos;
        v2DropDst.y += 5;
        for (int i = 0; i < 4; i++)
        {
            //处理金币
            if (DropYuLei.drop_gold_[i] > 0)
            {
                // Gold is added to chair i's seat if it is registered. The gold panel appears only
                // when i is the own chair.
                if (s_dtyPlayers.ContainsKey(i))
                {
                    s_dtyPlayers[i].UpdatePlayerGold((int)DropYuLei.drop_gold_[i], false);
                }
                if (i == s_iSelfChairID)
                {
                    UIGamePanelShowGetGold.instance.Set((int)DropYuLei.drop_gold_[i]).Show();
                }
            }
            //处理道具
            bool bShouldShowUI = false;
            List<GlobalDef.tagPropItemInfo> liGetItems = new List<GlobalDef.tagPropItemInfo>();
            for (int j = 0; j < 6; j++)
            {
                int nCount = DropYuLei.drop_yulei_count_[i * 6 + j];
                if (nCount == 0)
                {
                    continue;
                }
                int nPropID = Util.GetYuLeiItemID(j);
                // Prop 15 is put at the front of the showcase list, and it forces the showcase
                // only when 5 or more drop; any other prop forces it at any count. Example: 3 of
                // prop 15 alone are animated with no showcase; 3 of prop 15 plus 1 of another prop
                // show a showcase listing prop 15 first.
                if (nPropID == 15)
                {
                    if (nCount >= 5)
                    {
                        bShouldShowUI = true;
                    }
                    liGetItems.Insert(0, Util.CreateAnPropItemInfo((uint)nPropID, (uint)nCount));
                }
                else
                {
                    bShouldShowUI = true;
                    liGetItems.Add(Util.CreateAnPropItemInfo((uint)nPropID, (uint)nCount));
                }
                // Storage, the torpedo panel and the guide coroutine are updated only for the own
                // chair. The flying drop animation on the next lines plays for every chair.
                if (i == s_iSelfChairID)
                {
                    DataStorage.UpdateUserPropCount(nPropID, nCount);
                    UIGamePanelYuLei.instance.UpdateYuLeiCount(nPropID, nCount);
                    if (UIPublicPanelXSYD.instance2.CanShowType2(UIPublicPanelXSYD.EnGuideType2.DropYuLei))
                    {
                        StartCoroutine(UIPublicPanelXSYD.instance.IEShowGuideType2_DropPropYuLei(nPropID));
                    }
                }

                UIDropsCtr.instance.DropMultipyYuLei(i, nPropID, nCount, v2DropFishPos);
            }
            if (liGetItems.Count > 0 && bShouldShowUI)
            {
                if (i != s_iSelfChairID && s_dtyPlayers.ContainsKey(i))
                {
                    // The own chair's showcase heads 5 units above the screen middle. Other
                    // registered chairs use their seat's color-ring position as the target.
                    v2DropDst = s_dtyPlayers[i].PosColorRing;
                }
                UIDropsCtr.instance.DropYuLeiUI(i, v2DropDst, liGetItems);
            }
        }
    }
    #endregion

    #region 场景内鱼警告
    public void Sub_SceneComming(CMD_GameScene.CMD_S_Scene_Coming SceneComing, float fMsgDelayTime)
    {
        // Warnings whose message delay exceeds 3 seconds are dropped, since the arrival they
        // announce is already that far along.
        if (fMsgDelayTime > 3)
        {
            return;
        }
        // A bird_type_ above 0 and not 0xFFFFFFFF shows the boss warning for that type. Both 0 and
        // 0xFFFFFFFF show the group warning.
        if (SceneComing.bird_type_ > 0 && SceneComing.bird_type_ != 0xFFFFFFFF)
        {
            UIGamePanelTipFishCome.instance.Set(UIGamePanelTipFishCome.EmTipType.BossFish, (int)SceneComing.bird_type_).Show();
        }
        else
        {
            UIGamePanelTipFishCome.instance.Set(UIGamePanelTipFishCome.EmTipType.GroupFish, (int)SceneComing.bird_type_).Show();
        }
    }
    #endregion
    #region 解锁炮台
    /// <summary>
    /// GunlockConfig is keyed by cannon_type_ + 1: type 4 reads entry 5 and copies its lock level
    /// and bullet value into FishParamResult. The own chair gets the reward through the unlock
    /// panel, without adding gold to the seat here. Other chairs get the reward gold added
    /// directly. Every registered chair then updates the cannon UI and unlocked type and pays
    /// diamond_cost_.
    /// </summary>
    public void Sub_UnlockCannon(CMD_GameScene.CMD_S_Unlock_Cannon UnlockCannon)
    {
        if (s_dtyPlayers.ContainsKey(UnlockCannon.chair_id_))
        {
            if (UnlockCannon.chair_id_ == s_iSelfChairID)
            {
                //解锁提示
                if (DataStorage.GunlockConfig.ContainsKey((int)(UnlockCannon.cannon_type_ + 1)))
                {
                    GlobalDef.tagLockInfo lockinfo = DataStorage.GunlockConfig[(int)(UnlockCannon.cannon_type_ + 1)];
                    DataStorage.FishParamResult.nLockLevel = (int)lockinfo.lLockLevel;
                    DataStorage.FishParamResult.nBulletValue = (int)lockinfo.lGunValue;
                }

                UIGamePanelUnlockGun.instance.UnlockSuc((int)UnlockCannon.reward_gold_);
                s_nSelfCannontype = UnlockCannon.cannon_type_;
            }
            else
            {
                s_dtyPlayers[UnlockCannon.chair_id_].UpdatePlayerGold((int)UnlockCannon.reward_gold_, false);
            }

            s_dtyPlayers[UnlockCannon.chair_id_].UpdateCannonTypeUI(UnlockCannon.cannon_type_, false);
            s_dtyPlayers[UnlockCannon.chair_id_].UpdateUnlockCannontype(UnlockCannon.cannon_type_);
            s_dtyPlayers[UnlockCannon.chair_id_].UpdatePlayerDiamond(-(long)UnlockCannon.diamond_cost_, false);
        }
        else
        {
            UnityEngine.Debug.Log("不含有此玩家");
        }

        // Runs for the own chair even when the seat is not registered, so the unlock info panel
        // still refreshes.
        if (UnlockCannon.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelUnlockInfo.instance.UpdateShow();
        }
    }
    #endregion

    #region 升级提示
    /// <summary>
    /// For the own chair: sets the level and resets experience to 0, adds diamonds to the user data
    /// and seat, and adds energy_count_ to LUCKY and focus_count_ to FOCUS in storage and in the
    /// prop panel, then shows the level-up panel. Other chairs only receive daimond_count_ on their
    /// seat, even when it is 0.
    /// </summary>
    public void Sub_LevelUpScore(CMD_GameScene.CMD_S_Level_Up_Score LevelUpScore)
    {
        if (s_dtyPlayers.ContainsKey(LevelUpScore.chair_id_))
        {
            if (LevelUpScore.chair_id_ == s_iSelfChairID)
            {
                DataStorage.FishParamResult.nGameLevel = (int)LevelUpScore.user_level_;
                DataStorage.FishParamResult.nExperience = 0;

                if (LevelUpScore.daimond_count_ > 0)
                {
                    GlobalUnits.s_gUserData.lDiamond += LevelUpScore.daimond_count_;
                    UpdateDiamondCount(s_iSelfChairID, (int)LevelUpScore.daimond_count_, false);
                }
                if (LevelUpScore.energy_count_ > 0)
                {
                    DataStorage.UpdateUserPropCount((int)CMD_GameScene.EmItemType.LUCKY, (int)LevelUpScore.energy_count_, false);
                    UIGamePanelProp.instance.ChangePropCount((int)CMD_GameScene.EmItemType.LUCKY, LevelUpScore.energy_count_, false);
                }
                if (LevelUpScore.focus_count_ > 0)
                {
                    DataStorage.UpdateUserPropCount((int)CMD_GameScene.EmItemType.FOCUS, (int)LevelUpScore.focus_count_, false);
                    UIGamePanelProp.instance.ChangePropCount((int)CMD_GameScene.EmItemType.FOCUS, LevelUpScore.focus_count_, false);
                }
                UIGamePanelLevelUp.instance.SetData(LevelUpScore).Show();
            }
            else
            {
                s_dtyPlayers[LevelUpScore.chair_id_].UpdatePlayerDiamond((int)LevelUpScore.daimond_count_, false);
            }
        }
        else
        {
            Debug.LogError(TAG + "不含有此升级玩家chairid：：" + LevelUpScore.chair_id_);
        }
    }
    #endregion

    #region 道具处理
    public void Sub_PropFail(CMD_GameScene.CMD_S_Item_FAILED ItemFailed)
    {
        // Auto-play for the failed item type is cancelled before the tip, so the panel does not
        // keep retrying that item.
        UIGamePanelProp.instance.CancelAutoPlay(ItemFailed.item_type_);

        string str = DataConvert.ByteToString(ItemFailed.failed_info_, true);
        UIPublicSmallTip.instance.AddMsg(str);
    }
    #endregion

    #region 任务处理
    public void Sub_SendMission(CMD_GameScene.CMD_S_Send_Mission SendMission, float fMsgDelayTime)
    {
        UIGamePanelMission.instance.Show(SendMission, fMsgDelayTime);
    }

    /// <summary>
    /// Reward gold is added to any registered seat. The mission panel reacts only for the own
    /// chair.
    /// </summary>
    public void Sub_CompuleteMission(CMD_GameScene.CMD_S_Compulete_Mission CompuleteMission)
    {
        if (!s_dtyPlayers.ContainsKey(CompuleteMission.chair_id_))
        {
            return;
        }
        PlayerCtr ctr = s_dtyPlayers[CompuleteMission.chair_id_];

        ctr.UpdatePlayerGold(CompuleteMission.mission_reward_);

        //自己任务完成刷新ui
        if (CompuleteMission.chair_id_ == s_iSelfChairID)//自己 刷新自己的UI
        {
            UIGamePanelMission.instance.MissionCompulete(CompuleteMission.mission_reward_);
        }
    }
    #endregion

    public void Sub_BuyBulletOK(CMD_GameScene.CMD_S_Buy_Bullet_Success success)
    {
        if (s_dtyPlayers.ContainsKey(success.chair_id_))
        {
            // count_ from the purchase reply is added as gold to the buyer's seat, using
            // UpdatePlayerGold's default flags.
            s_dtyPlayers[success.chair_id_].UpdatePlayerGold(success.count_);
        }
    }

    public void Sub_BuyBulletFail(CMD_GameScene.CMD_S_Buy_Bullet_Failed failed)
    {
        if (s_dtyPlayers.ContainsKey(failed.chair_id_))
        {
        }
    }

    /// <summary>
    /// Diamonds and score are applied only to other chairs. The own chair is left untouched by this
    /// handler.
    /// </summary>
    public void Sub_SystemAddSuccess(CMD_GameScene.CMD_S_System_Add_Success AddSuccess)
    {
        if (AddSuccess.wChairID != s_iSelfChairID)
        {
            UpdateDiamondCount(AddSuccess.wChairID, AddSuccess.nAddDiamond);
            UpdateGoldCount(AddSuccess.wChairID, AddSuccess.iAddScore);
        }

        if (AddSuccess.wChairID == s_iSelfChairID)
        {
            return;
        }
    }

    /// <summary>
    /// 切换炮倍类型
    /// </summary>
    /// <param name="cannon"></param>
    public void Sub_ChangeCannon(CMD_GameScene.CMD_S_Change_Cannon cannon)
    {
        // Unknown chairs are ignored. The cannon UI update here passes true, whereas the unlock
        // path passes false.
        if (!s_dtyPlayers.ContainsKey(cannon.chair_id_))
        {
            return;
        }
        s_dtyPlayers[cannon.chair_id_].UpdateCannonTypeUI(cannon.cannon_type_, true);
    }

    public void Sub_SendHugeDragonBird(CMD_GameScene.CMD_S_Send_Huge_Dragon_Bird HugeDragonBird, float fMsgDelay)
    {
    }

    public void Sub_CallBoss(CMD_GameScene.CMD_S_Call_Boss CallBoss, float fMsgDelay)
    {
    }

    /// <summary>
    /// Charges the diamonds, plays the freeze effect for the chair and, for the own chair, reports
    /// success with last_time_ minus the delay. The frozen background and the freeze on every fish
    /// then run for whatever part of last_time_ has not yet elapsed.
    /// </summary>
    public void Sub_FreezeFish(CMD_GameScene.CMD_S_Freeze_Fish FreezeFish, float fMsgDelay)
    {
        UpdateDiamondCount(FreezeFish.chair_id_, -FreezeFish.cost_daimond_);
        UIGamePanelPropIDEffect.instance.CreatPropIDEffect((ushort)CMD_GameScene.EmItemType.FREEZE, FreezeFish.chair_id_);
        if (FreezeFish.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelProp.instance.PropUseSuc((int)CMD_GameScene.EmItemType.FREEZE, FreezeFish.last_time_ - fMsgDelay, FreezeFish.cost_daimond_);
        }

        uint dsub = Timers.GetInstance().GetTimeDifference(FreezeFish.time_);
        // Elapsed time is the message delay plus the clock difference from time_ in milliseconds.
        // Example: delay 0.5, difference 1500 ms → 2.0 s passed, so with last_time_ 10 the freeze
        // runs 8 more seconds.
        float fPassTime = fMsgDelay + (float)dsub * 0.001f;

        //冰冻背景和冰冻鱼
        UIGamePanelFrozenBg.instance.SetFrozenBgState(true);
        // An earlier pending hide is cancelled first, so a second freeze restarts the background
        // timer and the earlier timer cannot end it early.
        CancelInvoke("DelayHideFrozenBg");
        Invoke("DelayHideFrozenBg", FreezeFish.last_time_ - fPassTime);
        Subs_OpenFrozen(FreezeFish.last_time_ - fPassTime);
    }

    /// <summary>
    /// 展示道具ui buff 的小样式，不同于道具ui选中样式。
    /// </summary>
    /// <param name="uItemProdID"></param>
    private void ShowBuff(int nChairID, ushort uItemProdID, float fLasttime)
    {
        // The buff icon is set only for registered seats, but the effect object is created for the
        // chair either way.
        if (s_dtyPlayers.ContainsKey(nChairID))
        {
            s_dtyPlayers[nChairID].SetBuff(uItemProdID, fLasttime);
        }
        //独立出来buff特效开启和销毁
        UIGamePanelPropIDEffect.instance.CreatPropIDEffect(uItemProdID, (ushort)nChairID);
    }

    /// <summary>
    /// Invoked by name from Sub_FreezeFish, so renaming it means changing the strings there too.
    /// </summary>
    public void DelayHideFrozenBg()
    {
        UIGamePanelFrozenBg.instance.SetFrozenBgState(false);
    }

    public void Subs_OpenFrozen(float fFrozenLastTime)
    {
        // FindGameObjectsWithTag returns only active objects carrying the Fish tag at this moment.
        // Fish spawned afterwards, or currently inactive, are not frozen by this call.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Fish");
        for (int i = 0; i < gos.Length; i++)
        {
            OneFish of = gos[i].GetComponent<OneFish>();
            if (of != null)
            {
                of.OpenFishFrozen(fFrozenLastTime);
            }
        }
    }

    /// <summary>
    /// Charges diamonds, shows the FOCUS buff for last_time_ minus the delay, reports success to
    /// the own prop panel, and starts lock fire on the seat for the same remaining time.
    /// </summary>
    public void Subs_LockingFish(CMD_GameScene.CMD_S_Locking_Fish LockingFish, float fMsgDelay)
    {
        UpdateDiamondCount(LockingFish.chair_id_, -LockingFish.cost_daimond_);

        ShowBuff(LockingFish.chair_id_, (ushort)CMD_GameScene.EmItemType.FOCUS, LockingFish.last_time_ - fMsgDelay);
        if (LockingFish.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelProp.instance.PropUseSuc((int)CMD_GameScene.EmItemType.FOCUS, LockingFish.last_time_ - fMsgDelay, LockingFish.cost_daimond_); //道具开启使用成功，提示
        }

        if (s_dtyPlayers.ContainsKey(LockingFish.chair_id_))
        {
            s_dtyPlayers[LockingFish.chair_id_].Subs_OpenLockFire(LockingFish.last_time_ - fMsgDelay);
        }
    }

    public void Sub_MultiFire(CMD_GameScene.CMD_S_Multi_Fire MultiFire, float fMsgDelay)
    {
        // Only diamonds and the own prop panel change here; no seat effect is started for this
        // item.
        UpdateDiamondCount(MultiFire.chair_id_, -MultiFire.cost_daimond_);
        if (MultiFire.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelProp.instance.PropUseSuc(8, MultiFire.last_time_ - fMsgDelay, MultiFire.cost_daimond_);//燃料卡处理
        }
    }

    public void Subs_PowerBullet(CMD_GameScene.CMD_S_Power_Bullet PowerBullet, float fMsgDelay)
    {
        // Unlike the lock and speed handlers, everything here, including the charge and the buff,
        // requires the chair to be registered.
        if (s_dtyPlayers.ContainsKey(PowerBullet.chair_id_))
        {
            UpdateDiamondCount(PowerBullet.chair_id_, -PowerBullet.cost_daimond_);//特殊子弹减少

            ShowBuff(PowerBullet.chair_id_, (ushort)CMD_GameScene.EmItemType.LUCKY, PowerBullet.last_time_ - fMsgDelay);

            s_dtyPlayers[PowerBullet.chair_id_].OpenPowerbullet(PowerBullet.last_time_ - fMsgDelay);

            if (PowerBullet.chair_id_ == s_iSelfChairID)
            {
                UIGamePanelProp.instance.PropUseSuc((int)CMD_GameScene.EmItemType.LUCKY, PowerBullet.last_time_ - fMsgDelay, PowerBullet.cost_daimond_);
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Fish IDs missing from s_dtyFishs are ignored. Elapsed time is the delay plus the clock
    /// difference in ms times 0.001. The freeze continues only for what remains. Example:
    /// freeze_left_time_ 5, delay 0.2, difference 800 ms → 1.0 s elapsed → frozen 4 more seconds.
    /// If elapsed reaches 5 or more, nothing happens.
    /// </summary>
    public void Sub_StatusfreeFreezeBird(CMD_GameScene.CMD_S_StatusFree_Freeze_Bird FreezeBird, float fMsgDelay)
    {
        int birdID = (int)FreezeBird.bird_id_;

        //鱼刚创建没有加入到当前字典，忽略
        if (!s_dtyFishs.ContainsKey(birdID))
        {
            return;
        }
        uint dsub = Timers.GetInstance().GetTimeDifference(FreezeBird.time_);

        float leftTime = fMsgDelay + (float)dsub * 0.001f;  //服务器第一次冰冻鱼发送过来时候的时间，dsub为延迟时间

        if (leftTime < FreezeBird.freeze_left_time_)
        {
            // Util.AddAnyComponent supplies the FishMove on the fish object before the remaining
            // freeze time is applied.
            FishMove fm = Util.AddAnyComponent<FishMove>(s_dtyFishs[birdID]);
            fm.SubsOpenfishfrozen(FreezeBird.freeze_left_time_ - leftTime);
        }
        else
        {
            return;
        }
    }

    public void Sub_Fast(CMD_GameScene.CMD_S_Fast Fast, float fMsgDelay)
    {
        // Charges diamonds, shows the ENERGY buff and own success for last_time_ minus the delay,
        // then starts speed-up on the seat if it is registered.
        UpdateDiamondCount(Fast.chair_id_, -Fast.cost_daimond_);//加速道具

        ShowBuff(Fast.chair_id_, (ushort)CMD_GameScene.EmItemType.ENERGY, Fast.last_time_ - fMsgDelay);

        if (Fast.chair_id_ == s_iSelfChairID)
        {//能量道具显示
            UIGamePanelProp.instance.PropUseSuc((int)CMD_GameScene.EmItemType.ENERGY, Fast.last_time_ - fMsgDelay, Fast.cost_daimond_);
        }

        if (s_dtyPlayers.ContainsKey(Fast.chair_id_))
        {
            s_dtyPlayers[Fast.chair_id_].SubsOpenSpeedUp(Fast.last_time_ - fMsgDelay);
        }
    }
#endregion

    #region Resources_Model更新
    /// <summary>
    /// 更新自己的玩家ui数据
    /// </summary>
    public void UpdateSelfGoldAndDiamondCount()
    {
        // Passes the stored totals with bReset true. The message handlers pass signed deltas with
        // bReset false.
        UpdateDiamondCount(s_iSelfChairID, GlobalUnits.s_gUserData.lDiamond, true);

        UpdateGoldCount(s_iSelfChairID, GlobalUnits.s_gUserData.lGameGold, true);
    }
    /// <summary>
    /// 更新玩家ui点券数据
    /// </summary>
    public void UpdateDiamondCount(int nChairID, long nDiamond, bool bReset = false)
    {
        // A zero amount is skipped even when bReset is true, and unregistered chairs are ignored.
        if (s_dtyPlayers.ContainsKey(nChairID) && nDiamond != 0)
        {
            s_dtyPlayers[nChairID].UpdatePlayerDiamond(nDiamond, bReset);
        }
    }

    public void UpdateGoldCount(int nChairID, long nGold, bool bReset = false)
    {
        if (s_dtyPlayers.ContainsKey(nChairID) && nGold != 0)
        {
            s_dtyPlayers[nChairID].UpdatePlayerGold(nGold, bReset);
        }
    }

    /// <summary>
    /// Prop ID 0 goes to gold and ID 1 to diamonds. Other IDs, a count of 0 or an unregistered
    /// chair change nothing.
    /// </summary>
    public void UpdateGoldAndDiamondCount(int nChairID, GlobalDef.tagPropItemInfo PropItemInfo, bool bReset = false)
    {
        if (s_dtyPlayers.ContainsKey(nChairID) && PropItemInfo.dwCount > 0)
        {
            if (PropItemInfo.dwPropID == 0)
            {
                s_dtyPlayers[nChairID].UpdatePlayerGold(PropItemInfo.dwCount, bReset);
            }
            else if (PropItemInfo.dwPropID == 1)//点券
            {
                s_dtyPlayers[nChairID].UpdatePlayerDiamond(PropItemInfo.dwCount, bReset);
            }
        }
    }

    public void UpdateSelfGoldAndDiamondAndPropCount(GlobalDef.tagPropItemInfo PropItemInfo)
    {
        // Routes through UpdateSelfPropCount, which treats ID 0 as gold and ID 1 as diamonds, so
        // one call covers currency and props alike.
        UpdateSelfPropCount(PropItemInfo.dwPropID, PropItemInfo.dwCount, false);
    }

    public void UpdateSelfGoldAndDiamondAndPropCount(List<GlobalDef.tagPropItemInfo> liItem)
    {
        for (int i = 0; i < liItem.Count; i++)
        {
            UpdateSelfPropCount(liItem[i].dwPropID, liItem[i].dwCount, false);
        }
    }

    /// <summary>
    /// Dispatch by prop ID for the own seat: 0 to gold, 1 to diamonds, 18 only asks the raffle
    /// button to refresh its count, IDs in Util.YuLeiList to the torpedo panel, anything else to
    /// the prop panel. Nothing happens until the own seat is registered.
    /// </summary>
    public void UpdateSelfPropCount(uint uPropID, uint uPropCount, bool bReset)
    {
        if (s_dtyPlayers.ContainsKey(s_iSelfChairID))
        {
            if (uPropID == 0)
            {
                s_dtyPlayers[s_iSelfChairID].UpdatePlayerGold(uPropCount, bReset);
            }
            else if (uPropID == 1)//点券
            {
                s_dtyPlayers[s_iSelfChairID].UpdatePlayerDiamond(uPropCount, bReset);
            }
            else if (uPropID == 18)
            {
                UIGameShowChouJiangBtn.instance.UpdateJiangQuan();
            }
            else if (Util.YuLeiList.Contains((int)uPropID))
            {
                UIGamePanelYuLei.instance.UpdateYuLeiCount((int)uPropID, (int)uPropCount, bReset);
            }
            else
            {
                UIGamePanelProp.instance.ChangePropCount((int)uPropID, (int)uPropCount, bReset);
            }
        }
    }
    #endregion

    #region 其他逻辑处理函数
    public void Sub_ChangeCannonLevel(CMD_GameScene.CMD_S_Cannon_Level level)
    {
        if (s_dtyPlayers.ContainsKey(level.chair_id_))
        {
            // The cannon model list is rebuilt after any registered chair changes level, not just
            // the own chair.
            s_dtyPlayers[level.chair_id_].UpdateCannonLevel(level.level_);
            UIGamePanelCannonModel.instance.SetItemList();
        }
        else
        {
            Debug.LogError("客户端和服务端传的游戏id不符合");
        }
    }

    public void Sub_ChangeRoom(CMD_GameScene.CMD_S_Need_Change_Room ChangeRoom)
    {
        // Only the own chair reacts. A positive change_type_gold_ opens a choice dialog whose
        // accept callback quick-logs-on only if the room-list view is current when the button is
        // pressed; otherwise a plain tip about cannon level is shown.
        if (ChangeRoom.chair_id_ == s_iSelfChairID)
        {
            if (ChangeRoom.change_type_gold_ > 0)
            {
                UIPublicPanelTipMore.instance.ShowWithBts("土豪，您的鱼币数大于房间限制，去更高级的房间玩吧！", UIPublicPanelTipMore.EnBtnType.QianWang, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) =>
                {
                    if (bFlag && GameScene.CheckScene(EnGameViewType.roomList))
                    {
                        RoomList3D.instance.QuickLogon();
                    }
                });
            }
            else
            {
                UIPublicPanelTip.instance.Show("您的炮台等级大于房间最大限制，试试其他房间吧！");
            }
        }
    }

    public void Sub_ChangeVipPlus(CMD_GameScene.CMD_S_Vip_Plus vipplus)
    {
        if (s_dtyPlayers.ContainsKey(vipplus.chair_id_))
        {
            s_dtyPlayers[vipplus.chair_id_].UpdateVipPlus(vipplus.level_);
        }
        else
        {
            Debug.LogError("客户端和服务端传的游戏id不符合");
        }
    }

    public void Sub_DropRedStar(CMD_GameScene.CMD_S_Drop_Red_Star DropRedStar)
    {
        if (s_dtyPlayers.ContainsKey(DropRedStar.chair_id_))
        {
            Vector2 dropV2;
            if (FishCtr.instance.GetFishPos2D((int)DropRedStar.bird_id_, out dropV2))
            {
                // The red-star animation uses prop 17 and starts at the fish. It is skipped when
                // FishCtr no longer knows the fish, but the storage update below still runs.
                UIDropsCtr.instance.DropMultipyProp(DropRedStar.chair_id_, 17, DropRedStar.drop_count_, dropV2);
            }

            if (DropRedStar.chair_id_ == s_iSelfChairID)
            {
                // The HONG_BAO count is set from total_count_ with the true flag, unlike the
                // add-style calls elsewhere that pass false.
                DataStorage.UpdateUserPropCount((int)CMD_GameScene.EmItemType.HONG_BAO, (int)DropRedStar.total_count_, true);
                //更新红包，减少本周的红包掉落数量
                for (int i = DataStorage.RedPacketsDty.Count, j = 0; j < i; j++)
                {
                    // The first red-packet entry with wType 3 has dwStartUnLockTime incremented by
                    // one and is written back with UpdateValue; the loop stops at that first
                    // match. The count is read once into i before looping.
                    if (DataStorage.RedPacketsDty.Values[j].wType == 3)
                    {
                        GlobalDef.tagRedPacketsInfo tData = DataStorage.RedPacketsDty.Values[j];
                        tData.dwStartUnLockTime += 1;
                        DataStorage.RedPacketsDty.UpdateValue(tData.dwID, tData);
                        break;
                    }
                }
            }
        }
        else
        {

        }
    }

    public void Sub_DropFestivalFragment(CMD_GameScene.CMD_S_Drop_Festival_Fragment DropFragment)
    {
        if (s_dtyPlayers.ContainsKey(DropFragment.chair_id_))
        {
            Vector2 dropV2;
            if (FishCtr.instance.GetFishPos2D((int)DropFragment.bird_id_, out dropV2))
            {

            }
            else
            {
                dropV2 = Util.GetSceenMiddlePos();
            }

            // Activity 1001 drops the FuZi type and 1002 the YuanXiao type. Any other activity ID
            // shows nothing.
            if (DropFragment.wActivitiesID == 1001)
            {
                UIDropsCtr.instance.DropAnLei(DropFragment.chair_id_, UIDropsCtr.EmDropType.FuZi, DropFragment.wFragmentID, (int)DropFragment.nAddCount, dropV2);
            }
            else if (DropFragment.wActivitiesID == 1002)
            {
                UIDropsCtr.instance.DropAnLei(DropFragment.chair_id_, UIDropsCtr.EmDropType.YuanXiao, DropFragment.wFragmentID, (int)DropFragment.nAddCount, dropV2);
            }
        }
        else
        {

        }
    }

    public void Sub_GetShareRewardResult(CMD_GameScene.CMD_S_ShareRewardResult ShareRewardResult)
    {
        // lCode 0 marks success. dwShared is then set to 2, and the first wCount entries of
        // PropItem become the granted items.
        if (ShareRewardResult.lCode == 0)
        {
            Debug.Log("游戏内获取分享奖励成功：" + Util.ToJsonStr(ShareRewardResult));
            GlobalUnits.s_gUserData.dwShared = 2;//硬编码

            List<GlobalDef.tagPropItemInfo> liPropItem = new List<GlobalDef.tagPropItemInfo>();

            for (int i = 0; i < ShareRewardResult.wCount; i++)
            {
                liPropItem.Add(Util.CreateAnPropItemInfo(ShareRewardResult.PropItem[i].dwPropID,ShareRewardResult.PropItem[i].dwCount));
            }
            if (liPropItem.Count > 0)
            {
                // Storage is updated before the seat and panels, then the item panel lists the
                // same entries. An empty grant skips all three.
                DataStorage.UpdateUserPropCount(liPropItem, false);
                UpdateSelfGoldAndDiamondAndPropCount(liPropItem);

                UIPublicPanelGetItem.instance.Set(liPropItem).Show();
            }
        }
        else
        {
            Debug.Log("游戏内获取分享奖励失败：" + ShareRewardResult.lCode);
        }
    }

    public void Sub_Chat(CMD_GameScene.CMD_S_Chat Chat)
    {
        // Messages for unregistered chairs are dropped. When both IDs are 0, nothing is shown.
        if (!s_dtyPlayers.ContainsKey(Chat.chair_id_))
        {
            Debug.Log("没有此玩家");
            return;
        }
        Debug.Log("收到聊天消息：" + Util.ToJsonStr(Chat));
        if (Chat.emoticon_id_ > 0)
        {
            UIGamePanelChatShow.instance.ShowChatEmoticon(Chat.chair_id_, (int)Chat.emoticon_id_);
        }
        else if (Chat.phrases_id_ > 0)
        {
            UIGamePanelChatShow.instance.ShowChatPhrases(Chat.chair_id_, (int)Chat.phrases_id_);
        }
    }


    public void Sub_SmallGameSupport()
    {
        //发送小游戏支持
        ClientSendSmallGameSupport();
    }
    public void Sub_SendSmallGame(CMD_GameScene.CMD_S_Small_Game_Trigger Small_Game, float fDelay)
    {
        if (!s_dtyPlayers.ContainsKey(Small_Game.chair_id_))
        {
            return;
        }
        //显示小游戏按钮
        if (Small_Game.chair_id_ == s_iSelfChairID)
        {
            // The button countdown is over_time_ minus the delay, truncated to int: 30 and 0.7
            // give 29.
            UIGamePanelBtns.instance.ShowBtnSmallGame(Small_Game.type_, (int)((float)Small_Game.over_time_ - fDelay));
        }
    }


    public void Sub_SmallGameOpenResult(CMD_GameScene.CMD_S_Small_Game_Open_Result Open_Result, float fDelay)
    {
        // A non-zero code_ is only logged; the rest of the handler runs either way.
        if (Open_Result.code_ != 0)
        {
            UnityEngine.Debug.Log("sub_小游戏开启失败：" + DataConvert.ByteToString(Open_Result.failed_info_, true));
        }
        if (!s_dtyPlayers.ContainsKey(Open_Result.chair_id_))
        {
            return;
        }
        //显示小游戏按钮
        if (Open_Result.chair_id_ == s_iSelfChairID)
        {
            if (Open_Result.type_ == (int)CMD_GameScene.EmSmallGameType.Mora)
            {
                UIGamePanelBtns.instance.HideBtnMora();
            }
        }
    }


    public void Sub_MoraStart(CMD_GameScene.CMD_S_Mora_Start MoraStart, float fDelay)
    {
        if (!s_dtyPlayers.ContainsKey(MoraStart.chair_id_))
        {
            return;
        }
        //显示小游戏
        if (MoraStart.chair_id_ == s_iSelfChairID)
        {
            // Setting the small-game type makes TimeLostCallBack forward lost time to the Mora
            // panel. Within this class, only ClearData and Start put it back to 0.
            s_nSmallGameType = (int)CMD_GameScene.EmSmallGameType.Mora;

            UIGamePanelBtns.instance.HideBtnMora();
            UIGamePanelMora.instance.Show(MoraStart, fDelay);
        }
    }
    public void Sub_MoraInning(CMD_GameScene.CMD_S_Mora_Inning MoraInning, float fDelay)
    {
        if (!s_dtyPlayers.ContainsKey(MoraInning.chair_id_))
        {
            return;
        }
        //显示小游戏
        if (MoraInning.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelMora.instance.GameInning(MoraInning, fDelay);
        }
    }
    public void Sub_MoraInningResult(CMD_GameScene.CMD_S_Mora_Inning_Result MoraInningResult, float fDelay)
    {
        if (!s_dtyPlayers.ContainsKey(MoraInningResult.chair_id_))
        {
            return;
        }
        //显示小游戏
        if (MoraInningResult.chair_id_ == s_iSelfChairID)
        {
            UIGamePanelMora.instance.GameInningResult(MoraInningResult, fDelay);
        }
    }
    public void Sub_MoraEnd(CMD_GameScene.CMD_S_Mora_End MoraEnd, float fDelay)
    {
        if (!s_dtyPlayers.ContainsKey(MoraEnd.chair_id_))
        {
            return;
        }
        //显示小游戏
        if (MoraEnd.chair_id_ == s_iSelfChairID)
        {
            // Win gold goes to the own seat only when positive, before the end screen is shown.
            if (MoraEnd.win_gold_ > 0)
            {
                UpdateGoldCount(s_iSelfChairID, MoraEnd.win_gold_);
            }
            UIGamePanelMora.instance.GameEnd(MoraEnd);
        }
    }
    #endregion
    #endregion

    #region 游戏单个消息处理
    public void Sub_PlayerSitDown(CMD_GameScene.CMD_S_Sit_Down SitDown)
    {
        if (!s_dtyPlayers.ContainsKey(SitDown.chair_id_))
        {
            Debug.Log("没有此玩家");
            return;
        }
        // Sit-down notices for the own chair are ignored. Other chairs refresh their seat from the
        // message.
        if (SitDown.chair_id_ == s_iSelfChairID)
        {
            return;
        }
        s_dtyPlayers[SitDown.chair_id_].UpdatePlayerInfo(SitDown);
    }

    /// <summary>
    /// 发送子弹
    /// </summary>
    /// <param name="bullet"></param>
    public void Sub_SendBulletOK(CMD_GameScene.CMD_S_Send_Bullet bullet)
    {
        // Unregistered chairs are ignored. Otherwise the message is wrapped in a Bullet and the
        // seat fires it.
        if (!s_dtyPlayers.ContainsKey(bullet.chair_id_))
        {
            return;
        }
        Bullet tBullet = new Bullet(bullet);
        s_dtyPlayers[bullet.chair_id_].OpenFire(tBullet);
    }
    public void Sub_SendBulletFail(CMD_GameScene.CMD_S_Fire_Failed failed)
    {
        if (s_dtyPlayers.ContainsKey(failed.chair_id_))
        {
            // reason_ 2 shows the rest tip. Every failure for a registered chair then calls
            // OperateDtyNoIDBulletsRemove.
            if (failed.reason_ == 2)//表示炮滞
            {
                s_dtyPlayers[failed.chair_id_].ShowRestTip();
            }
            else
            {

            }

            OperateDtyNoIDBulletsRemove();
        }
    }

    /// <summary>
    /// 捕获鱼
    /// </summary>
    /// <param name="fishgroup"></param>
    public void Sub_CatchBirdGroup(CMD_GameScene.CMD_S_Catch_Bird_Group fishgroup)
    {
        // Settles one catch message. Each caught fish is scheduled for removal with a growing
        // delay and adds gold to the seat. Effects are chosen per fish type, and per-fish ring
        // decisions feed the summary effects after the loop. Special group types change the delays
        // and disable the big coin effects.
        int chairId = fishgroup.chair_id_;
        if (!s_dtyPlayers.ContainsKey(chairId))
        {
            return;
        }

        bool bIsPowerBullet = s_dtyPlayers[fishgroup.chair_id_].IsPowerBullet();
        int catchCount = fishgroup.count_;
        Vector3 hitPos3;
        float fFishTimeTotal = 0f;
        float fDelayFrame;
        int iCatchGoldTotal = 0;
        bool bShowClrRing = false;
        bool bShowLuckyRing = false;
        LightingShow.EnLightColor enLightColor = LightingShow.EnLightColor.Normal;
        List<Vector3> liHitPos = new List<Vector3>();
        float fCatchDelay = 0;
        float fOneFishSleepTime = 0.02f;
        float fBigEffectSleepTime = 0;
        int iFishType = -1;
        bool bNoBigEffect = false;
        bool bFirstGetHeiDong = false;
        // Types 81, 86 and 87 share the lightning over every hit point. They suppress the big coin
        // effects and hold every catch back an extra 1.2 s; only the lightning color differs. Type
        // 83 keeps that extra hold at 0 and instead stretches the spacing between fish.
        if (fishgroup.special_bird_type_ == 81 || fishgroup.special_bird_type_ == 86 || fishgroup.special_bird_type_ == 87)//81:大闪电鱼，86：黄金龙，87：蓝金龙
        {
            bShowClrRing = true;
            bNoBigEffect = true;
            fBigEffectSleepTime = 1.2f;
            if (fishgroup.special_bird_type_ == 81)
            {
                enLightColor = LightingShow.EnLightColor.Normal;
            }
            else if (fishgroup.special_bird_type_ == 86)
            {
                enLightColor = LightingShow.EnLightColor.Yellow;
            }
            else if (fishgroup.special_bird_type_ == 87)
            {
                enLightColor = LightingShow.EnLightColor.Blue;
            }
        }
        else if (fishgroup.special_bird_type_ == 83)//全屏黑洞
        {
            bFirstGetHeiDong = true;
            bNoBigEffect = true;
            fBigEffectSleepTime = 0;
            fOneFishSleepTime = 1.8f;
        }
        // Lucky gold is added to the seat up front and counted into the total. A lucky catch then
        // replaces the per-fish and summed color rings with the lucky ring.
        if (fishgroup.special_bird_flag_ == 1)
        {
            Debug.Log("捕获到lucky鱼：" + fishgroup.reward_gold_);
            iCatchGoldTotal += (int)fishgroup.reward_gold_;

            bShowLuckyRing = true;
            s_dtyPlayers[chairId].UpdatePlayerGold(fishgroup.reward_gold_);
        }
        Vector3 v3FishPosColor = Vector3.zero;
        Vector3 v3FishPosColorTmp = Vector3.zero;
        bool bHaveShowColorRing = false;
        int iAfter20FishCount = 0;
        for (int i = 0; i < catchCount; i++)
        {
            int iCatchID = (int)fishgroup.catch_bird[i].bird_id_;

            iFishType = FishCtr.instance.GetFishType(iCatchID);
            if (s_iSelfChairID == chairId)
            {
                UIGamePanelMission.instance.CheckMission(iFishType);
            }
            // Fish 0 is not delayed. Normally each later fish adds fOneFishSleepTime: 0.02, 0.04,
            // 0.06 and so on. For type 83 the delay is 1.8 + 0.1·i instead, so fish 1 is at 1.9
            // and fish 2 at 2.0.
            if (i > 0)  //第一条鱼不走延迟
            {
                if (fishgroup.special_bird_type_ == 83)
                {
                    fCatchDelay = fOneFishSleepTime + i * 0.1f;
                }
                else
                {
                    fCatchDelay += fOneFishSleepTime;
                }
            }
            int iCoinValue = (int)fishgroup.catch_bird[i].catch_gold_;
            iCatchGoldTotal += iCoinValue;
            s_dtyPlayers[chairId].UpdatePlayerGold(iCoinValue);

            int getCannonType = (int)fishgroup.cannon_type_;
            // The VIP multiplier comes from VIPDescribeInfoDty keyed by vip_plus_. The Dictionary
            // indexer throws KeyNotFoundException when that level is missing.
            int getVipPlus = (int)DataStorage.VIPDescribeInfoDty[(uint)fishgroup.vip_plus_].nVipPlus;

            // Integer division, done before the float conversion: 3000 gold, VIP plus 2 and cannon
            // type 100 give 3000 / 2 = 1500, then 1500 / 100 = 15, while 150 gold gives 0. This
            // fish time picks the coin-effect tier and is summed for the color-ring check.
            fDelayFrame = iCoinValue / getVipPlus / getCannonType;
            fFishTimeTotal += fDelayFrame;

            OneFish fishOne = null;
            // CatchBird reports whether the fish was found to animate, along with its hit position
            // and OneFish. Fish it cannot find still add their gold above but get no effects.
            bool bDrawing = m_FishCtr.CatchBird(iCatchID, fCatchDelay + fBigEffectSleepTime, out hitPos3, out fishOne);
            if (bDrawing)
            {
                // The coin text position is the hit position scaled by 10 in x and y, with z 0.
                // The fish effect position keeps x and y and moves to z -2.
                Vector3 v3CoinPos = new Vector3(10f * hitPos3.x, 10f * hitPos3.y, 0f);
                Vector3 v3FishPos = hitPos3;

                v3FishPos.z = -2;
                liHitPos.Add(v3FishPos);

                // Applies only after a type-83 fish has created the hole, which makes
                // iAfter20FishCount positive. Each later fish is placed along the same direction
                // from its layer camera as the hole is from its own, at the fish's own depth.
                // Example: hole at (4,2,10) and fish at z 5, both cameras at the origin → ratio
                // 0.5 → placed at (2,1,5).
                if (i > 0 && fishgroup.special_bird_type_ == 83 && bFirstGetHeiDong)
                {
                    if (iAfter20FishCount > 0 && fishOne != null)
                    {
                        Vector3 fishOnePos = fishOne.GetFishPosition();
                        float fTargetZ = v3FishPosColor.z - stSpecialFishLayer.v3CameraPos.z;
                        FishLayerCtr.StFishLayer stLayerO = fishOne.GetFishLayer();
                        float fOneZ = fishOnePos.z - stLayerO.v3CameraPos.z;
                        fishOnePos = stLayerO.v3CameraPos + (v3FishPosColor - stSpecialFishLayer.v3CameraPos) * (fOneZ / fTargetZ);
                        HeiDongCtr.instance.AddFish(iAfter20FishCount, fishOne.gameObject, fishOnePos);
                    }
                }

                // A type-82 fish turns off the big coin effects for itself and for every fish
                // processed after it in this message.
                if (iFishType == 82)//判断是不是红包鱼
                {
                    bNoBigEffect = true;
                }
                //大闪电鱼
                if (iFishType == 64)
                {
                    // Type 64 passes a fixed fish time of 9999 instead of fDelayFrame to the coin
                    // coroutine.
                    StartCoroutine(DelayShowCoinAndShakeCamera(fCatchDelay + fBigEffectSleepTime, iCoinValue, chairId, bIsPowerBullet, v3CoinPos, hitPos3, 9999, bNoBigEffect, catchCount));
                }
                //炸弹鱼
                else if (iFishType == 80)
                {
                    Vector3 v3PosClone = v3FishPos;
                    v3PosClone.z = 0;
                    //有时会找不到prefab
                    GameObject pfBoom = AssetsLoadCtr.GetPrefab("Game/ZhaDanYuExplode");
                    // The explosion prefab is spawned at the fish's x and y with z 0, destroyed
                    // after 2 seconds, and the camera shakes at once without waiting for the catch
                    // delay.
                    GameObject goBoom = Instantiate(pfBoom, v3PosClone, pfBoom.transform.rotation) as GameObject;
                    Destroy(goBoom, 2.0f);
                    CameraControl.instance.ShakeCamera1();
                }
                else if (iFishType == 83)//黑洞鱼
                {
                    // The hole fish records its position, coin position and layer. Later fish in
                    // this message reuse them. CreateHeiDong places the hole at z 15 and returns
                    // the value that gates the pull-in branch above.
                    v3FishPosColor = fishOne.GetFishPosition();
                    v3FishPosColorTmp = v3CoinPos;
                    stSpecialFishLayer = fishOne.GetFishLayer();

                    Vector3 v3HeiDongPos = v3FishPos;
                    v3HeiDongPos.z = 15f;
                    iAfter20FishCount = HeiDongCtr.instance.CreateHeiDong(v3HeiDongPos);
                }
                else
                {
                    // Once a type-83 group is being settled, ordinary fish show their coin and
                    // burst at the hole's recorded positions rather than their own.
                    if (bFirstGetHeiDong)
                    {
                        v3CoinPos = v3FishPosColorTmp;
                        hitPos3 = v3FishPosColor;
                    }
                    //框选鱼
                    StartCoroutine(DelayShowCoinAndShakeCamera(fCatchDelay + fBigEffectSleepTime, iCoinValue, chairId, bIsPowerBullet, v3CoinPos, hitPos3, fDelayFrame, bNoBigEffect, catchCount));  //延迟更新控制
                }

                // A per-fish color ring is shown when the fish type qualifies and no lucky catch
                // is present. Setting bHaveShowColorRing then suppresses the summed ring after the
                // loop.
                if (iCoinValue > 0 && !bShowLuckyRing)
                {
                    if (UIGamePanelColorRing.instance.CheckShowColorRing(iFishType))
                    {
                        bHaveShowColorRing = true;
                        UIGamePanelColorRing.instance.ShowColorRing(chairId, iFishType, iCoinValue);
                    }
                }
            }
            else
            {

            }
        }
        //闪电鱼特效
        if (bShowClrRing && liHitPos.Count > 0)
        {
            // The lightning joins every hit point that was found, and only for groups 81, 86 and
            // 87.
            LightingShow.instance.Show(liHitPos, enLightColor);
        }
        if (iCatchGoldTotal > 0)
        {
            if (bShowLuckyRing)
            {
                //显示lucky特效
                Debug.Log("iCatchGoldTotal::" + iCatchGoldTotal);
                Debug.Log("fishgroup.reward_gold_::" + fishgroup.reward_gold_);
                // The lucky ring waits the same extra hold as the catches and receives both the
                // total and the lucky share.
                StartCoroutine(DelayShowLuckyRing(fBigEffectSleepTime, chairId, iCatchGoldTotal, (int)fishgroup.reward_gold_));
            }
        }
        if (!bHaveShowColorRing && !bShowLuckyRing)
        {
            // The summed ring runs only when neither a per-fish ring nor a lucky ring was shown;
            // it gets the total fish time for its threshold test.
            StartCoroutine(DelayShowColorRing(fBigEffectSleepTime, chairId, fFishTimeTotal, iCatchGoldTotal));
        }
        if (chairId == s_iSelfChairID && iCatchGoldTotal > 0)
        {
            // The flying-gold panel is for the local player only and shows the message's full
            // total.
            UIPanelGoldFly.instance.SetGlodShow(chairId, iCatchGoldTotal);
        }
    }
    /// <summary>
    /// Waits until this fish's turn. With positive gold it shows the coin number and the seat
    /// burst. Unless big effects are disabled, fFishTime is compared in order against
    /// s_iBoomCoinFx0Time to Fx3Time, and the first threshold it is below decides the outcome.
    /// Below Fx0 there is no effect, the next two ranges give tiers 0 and 1, below Fx3 gives tier 2
    /// with the light shake, and anything beyond gives tier 3 with the strong shake.
    /// </summary>
    IEnumerator DelayShowCoinAndShakeCamera(float fDelayTime, int iCatchGold, int iChairID, bool bBaoJi, Vector3 v3CoinPos, Vector3 v3FishPos, float fFishTime, bool bNoBigEffect, int nFishCount)
    {
        yield return new WaitForSeconds(fDelayTime);

        if (iCatchGold > 0)
        {
            UICtr.instance.ShowCoinNum(bBaoJi, iChairID == s_iSelfChairID, iCatchGold, v3CoinPos);
            if (s_dtyPlayers.ContainsKey(iChairID))
            {
                s_dtyPlayers[iChairID].BoomFishCoin(0, v3FishPos, fFishTime, nFishCount);
            }
        }
        if (bNoBigEffect)
        {
            yield break;
        }

        if (fFishTime < Constant.s_iBoomCoinFx0Time)
        {
        }
        else if (fFishTime < Constant.s_iBoomCoinFx1Time)
        {

            BoomCoinCtr.instance.BoomFishCoinFx(0, v3FishPos);
        }
        else if (fFishTime < Constant.s_iBoomCoinFx2Time)
        {
            BoomCoinCtr.instance.BoomFishCoinFx(1, v3FishPos);
        }
        else if (fFishTime < Constant.s_iBoomCoinFx3Time)
        {
            BoomCoinCtr.instance.BoomFishCoinFx(2, v3FishPos);
            CameraControl.instance.ShakeCamera1();
        }
        else
        {
            BoomCoinCtr.instance.BoomFishCoinFx(3, v3FishPos);
            CameraControl.instance.ShakeCamera2();
        }
    }
    /// <summary>
    /// The seat is looked up after the wait, since the player may have left meanwhile. The ring
    /// appears only when the summed fish time reaches s_iShowColorRingTime.
    /// </summary>
    IEnumerator DelayShowColorRing(float fDelayTime, int iChairID, float fFishTimeTotal, int iCatchGoldTotal)
    {
        yield return new WaitForSeconds(fDelayTime);

        if (fFishTimeTotal >= Constant.s_iShowColorRingTime)
        {
            if (s_dtyPlayers.ContainsKey(iChairID))
            {
                s_dtyPlayers[iChairID].ShowColorRing(iCatchGoldTotal);
            }
        }
    }
    IEnumerator DelayShowLuckyRing(float fDelayTime, int iChairID, int iCatchGoldTotal, int nLuckyGold)
    {
        yield return new WaitForSeconds(fDelayTime);

        if (s_dtyPlayers.ContainsKey(iChairID))
        {
            // The ring shows the non-lucky part of the catch: a total of 5000 with 2000 lucky
            // gives 3000. When no other fish paid anything the difference is 0, so only a log line
            // is written.
            int nColorRingGold = iCatchGoldTotal - nLuckyGold;
            if (nColorRingGold > 0)
            {
                s_dtyPlayers[iChairID].ShowLuckyRing(nColorRingGold, iCatchGoldTotal);
            }
            else
            {
                Debug.Log("LUCKY金额设置错误");
            }
        }
    }
    public void Sub_TimeCheck(CMD_GameScene.CMD_S_TimeCheck timeCheck)
    {
        // Syncs the clock from any registered chair's reply, passing both the echoed client time
        // and the server time to Timers.
        if (s_dtyPlayers.ContainsKey(timeCheck.chair_id_))
        {
            Timers.GetInstance().Time_Check(timeCheck.client_time_, timeCheck.server_time_);
        }
    }
    public void Sub_OrderTimeCheck(CMD_GameScene.CMD_S_OrderTimeCheck timeOrder)
    {
        // Final step of the local chain that starts in CheckOrderTime: a matching chair sends the
        // client time check as command 204.
        if (s_iSelfChairID == timeOrder.chair_id_)
        {
            ClientTimeCheck();
        }
    }
    /// <summary>
    /// Applies the table status on entry. It stores the room config and sets s_bIsXinShouChang from
    /// room_down_cannon_. It starts the music and background for scene_, then walks the four role
    /// slots, skipping those whose chair is 0xFFFF or not registered. For the own chair it sets the
    /// unlocked type minus one, the room cannon bounds, the raffle button, and either the
    /// first-fire guide or the side marker.
    /// </summary>
    public void Sub_GameScene(CMD_GameScene.CMD_S_StatusFree free)
    {
        FishGameCfg.SetRoomCfg(free);
        if (free.room_down_cannon_ == 1)
        {
            s_bIsXinShouChang = true;
        }
        else
        {
            s_bIsXinShouChang = false;
        }

        AudioCtr.instance.PlayGameBGM(free.scene_);
        BGControl.instance.ShowBg(free.scene_);
        //处理玩家信息
        for (int i = 0; i < 4; ++i)
        {
            int chairId = free.role_objects[i].chair_id_;
            if (chairId != 0xFFFF && s_dtyPlayers.ContainsKey(chairId))
            {
                s_dtyPlayers[chairId].ShowHasPlayer(true);

                if (chairId == s_iSelfChairID)
                {
                    s_nSelfCannontype = (int)free.role_objects[i].unlock_cannon_type_ - 1;
                    s_dtyPlayers[chairId].UpdateUnlockCannontype(s_nSelfCannontype);

                    s_dtyPlayers[chairId].SetMaxCannontype((int)free.room_up_cannon_);
                    s_dtyPlayers[chairId].SetMinCannontype((int)free.room_down_cannon_);

                    UIGameShowChouJiangBtn.instance.Show();

                    // The first-fire guide takes priority. The side marker is placed only when the
                    // guide is not shown.
                    if (GlobalUnits.s_gUserData.nFirstLogon == 1 && UIPublicPanelXSYD.instance.CanShowType1(UIPublicPanelXSYD.EnGuideType1.OpenFire))
                    {
                        UIPublicPanelXSYD.instance.ShowGuideType1_OpenFire();
                    }
                    else if (Util.IsPlayerLeft(s_iSelfChairID))
                    {
                        UIGamePanelShowPos.instance.SetPosition(true);
                    }
                    else
                    {
                        UIGamePanelShowPos.instance.SetPosition(false);
                    }
                }
                // Every registered slot, own chair included, then refreshes its role info from the
                // status message.
                s_dtyPlayers[chairId].UpdateRoleInfo(free.role_objects[i]);
            }
        }
        //重置相关小道具，比如重连会导致道具没有正常消失
        UIGamePanelProp.instance.CancelAutoPlayAll();

        //断线重连成功关闭小游戏ui
        if (UIGamePanelMora.instance2.ShowState)
        {
            UIGamePanelMora.instance.Hide();
            UIPublicSmallTip.instance.AddMsg("您已重连，上一局小游戏已自动结算！");
        }
    }

    public void Sub_ChangeEnergyCannon(CMD_GameScene.CMD_S_Change_Energy_Connon ChangeEnergyCannon)
    {
        if (s_dtyPlayers.ContainsKey(ChangeEnergyCannon.chair_id_))
        {
            s_dtyPlayers[ChangeEnergyCannon.chair_id_].UpdateEnergyCannon(ChangeEnergyCannon.energy_cannon_);
            if (ChangeEnergyCannon.energy_cannon_ > 0)
            {
                // The energy burst uses pt_brid_ as given, with z 0 and without the
                // server-to-scene conversion used for torpedo hit points, and only when
                // energy_cannon_ is positive.
                s_dtyPlayers[ChangeEnergyCannon.chair_id_].BoomEnergyObj(new Vector3(ChangeEnergyCannon.pt_brid_.x, ChangeEnergyCannon.pt_brid_.y, 0));
            }
        }
        else
        {
            Debug.LogError("客户端和服务端传的游戏id不符合");
        }
    }

    public void Sub_ChangeScene(CMD_GameScene.CMD_S_Change_Scene changescene)
    {
        //切换场景泡沫
        UIGamePanelWave.instance.StarMove();
        AudioCtr.instance.PlayEffectAudio("fishwave");
        // The own lock target is cleared before FishCtr switches its fish handling for the new
        // scene.
        if (s_dtyPlayers.ContainsKey(s_iSelfChairID))
        {
            s_dtyPlayers[s_iSelfChairID].ClearLockTarget();
        }

        //鱼的玩法对象池处理相关
        m_FishCtr.ChangeScene();
    }

    public void Sub_LuckyPoolStart(CMD_GameScene.CMD_S_Lucky_Pool_Start enableLuckyPool, float fDelayTime)
    {
        Debug.Log("开启lucky暴击：" + Util.ToJsonStr(enableLuckyPool));
        if (s_dtyPlayers.ContainsKey(enableLuckyPool.chair_id_))
        {
            // Ignored if the hold time has already passed during the delay. Otherwise it runs for
            // hold − delay: hold 10 and delay 1.5 give 8.5 s of buff 7 and of the critical state.
            // The own panel instead receives the full hold and the delay separately.
            if ((float)enableLuckyPool.hold_time_ > fDelayTime)
            {
                if (enableLuckyPool.chair_id_ == s_iSelfChairID)
                {
                    UIGamePanelPropIDEffect.instance.CreateBaoJiKuang((float)enableLuckyPool.hold_time_ - fDelayTime);
                    UIGamePanelBaoJi.instance.Show(Util.IsPlayerLeft(s_iSelfChairID), (float)enableLuckyPool.hold_time_, fDelayTime);
                }
                s_dtyPlayers[enableLuckyPool.chair_id_].SetBuff(7, (float)enableLuckyPool.hold_time_ - fDelayTime);
                s_dtyPlayers[enableLuckyPool.chair_id_].OpenBaoJiState((float)enableLuckyPool.hold_time_ - fDelayTime);
            }
        }
    }
    public void Sub_LuckyPoolEnd(CMD_GameScene.CMD_S_Lucky_Pool_End enableLuckyPool, float fDelayTime)
    {
        Debug.Log("开启lucky暴击：" + Util.ToJsonStr(enableLuckyPool));
        if (s_dtyPlayers.ContainsKey(enableLuckyPool.chair_id_))
        {
            // Only the own chair with a positive total sees the end summary; other chairs change
            // nothing.
            if ((enableLuckyPool.chair_id_ == s_iSelfChairID && enableLuckyPool.total_gold_ > 0))
            {
                UIGameShowBaoJiEnd.instance.Set(enableLuckyPool.total_gold_).Show();
            }
        }
    }


    public void Sub_GoldenParam(CMD_GameScene.CMD_S_Golden_Param goldenParam, float fDelayTime)
    {
        // Only the own chair's parameters are kept. Storing them also clears the auto-popup flag
        // and enables the step evaluation in Sub_GoldenRaffleConfigEnd.
        if (goldenParam.chair_id_ != s_iSelfChairID)
        {
            return;
        }
        Debug.Log("Sub_GoldenParam：" + Util.ToJsonStr(goldenParam));
        if (s_dtyPlayers.ContainsKey(goldenParam.chair_id_))
        {
            s_IsTanChuang = false;//摇杆抽奖的改动
            m_bChouJiangCheck = true;
            DataStorage.GoldenParam = goldenParam;
        }
    }
    public void Sub_GoldenRaffleConfigStart(float fDelayTime)
    {
        //更新全局变量为空
        DataStorage.GoldenRaffleStepList.Clear();
    }
    public void Sub_GoldenRaffleConfigList(CMD_GameScene.CMD_S_Golden_Raffle_Step goldenRaffleStep, float fDelayTime)
    {
        //更新全局变量
        DataStorage.GoldenRaffleStepList.Add(goldenRaffleStep);
    }
    public void Sub_GoldenRaffleConfigEnd(float fDelayTime)
    {
        // Scans from the last step down and stops at the first step whose fish_count_ and
        // golden_pool_ thresholds are both met. Example: steps (10,1000) and (20,5000) with params
        // (25,3000) → step 1 fails on pool, step 0 passes → step 0 and raffle allowed. If none
        // passes, the last else leaves 0 and false.
        if (m_bChouJiangCheck && DataStorage.GoldenRaffleStepList.Count > 0)//如果没有拿到参数，暂时不发消息
        {
            for (int i = DataStorage.GoldenRaffleStepList.Count - 1; i >= 0; i--)
            {
                if (DataStorage.GoldenParam.fish_count_ >= DataStorage.GoldenRaffleStepList[i].fish_count_
                    && DataStorage.GoldenParam.golden_pool_ >= DataStorage.GoldenRaffleStepList[i].golden_pool_)
                {
                    s_nChouJiangStep = i;
                    s_bCanChouJiang = true;
                    break;
                }
                else
                {
                    s_nChouJiangStep = 0;
                    s_bCanChouJiang = false;
                }
            }
            // The pool-only step is recomputed before the button is refreshed with the counts and
            // the step list.
            CheckGoldPool();

            UIGameShowChouJiangBtn.instance.Set(DataStorage.GoldenParam.fish_count_, DataStorage.GoldenParam.golden_pool_, DataStorage.GoldenRaffleStepList).Show();
        }
    }
    public void Sub_GoldenPoolAdd(CMD_GameScene.CMD_S_Golden_Pool_Add goldenPoolAdd, float fDelayTime)
    {
        //更新全局变量
        if (goldenPoolAdd.chair_id_ != s_iSelfChairID)
        {
            return;
        }

        if (s_dtyPlayers.ContainsKey(goldenPoolAdd.chair_id_))
        {
            s_IsTanChuang = true;
            DataStorage.GoldenParam.fish_count_ = goldenPoolAdd.fish_num_;
            DataStorage.GoldenParam.golden_pool_ = goldenPoolAdd.total_pool_;
        }

        for (int i = DataStorage.GoldenRaffleStepList.Count - 1; i >= 0; i--)
        {
            if (goldenPoolAdd.fish_num_ >= DataStorage.GoldenRaffleStepList[i].fish_count_
                && goldenPoolAdd.total_pool_ >= DataStorage.GoldenRaffleStepList[i].golden_pool_)
            {
                s_nChouJiangStep = i;
                s_bCanChouJiang = true;
                break;
            }
            else
            {
                s_nChouJiangStep = 0;
                s_bCanChouJiang = false;
            }
        }
        CheckGoldPool();

        UIGameShowChouJiangBtn.instance.Set(DataStorage.GoldenParam.fish_count_, DataStorage.GoldenParam.golden_pool_, DataStorage.GoldenRaffleStepList).Show();
    }
    public void CheckGoldPool()
    {
        // Like the raffle scan but on the pool alone: with steps (10,1000) and (20,5000), a pool
        // of 3000 gives 0 and a pool of 500 gives -1. An empty list leaves the previous value.
        for (int i = DataStorage.GoldenRaffleStepList.Count - 1; i >= 0; i--)
        {
            if (DataStorage.GoldenParam.golden_pool_ >= DataStorage.GoldenRaffleStepList[i].golden_pool_)
            {
                s_nGoldPoolStep = i;
                break;
            }
            else
            {
                s_nGoldPoolStep = -1;
            }
        }
    }
    public void Sub_GoldenRaffleResult(CMD_GameScene.CMD_S_Golden_Raffle_Result goldenRaffleResult, float fDelayTime)
    {
        Debug.Log("Sub_GoldenRaffleResult：" + DataConvert.ByteToString(goldenRaffleResult.faile_info_, true) + ",," + Util.ToJsonStr(goldenRaffleResult));
        // For the own chair, a successful result with a positive prize resets raffle eligibility
        // and refreshes the button from the new counts. The prize is added to storage, seat and
        // panels, then the item panel opens. A tier-1 JIANG_QUAN prize also queues the guide for
        // when that panel closes. A failure shows faile_info_. For other chairs, only a gold or
        // diamond prize is applied to their seat.
        if (goldenRaffleResult.chair_id_ == s_iSelfChairID)
        {
            if (goldenRaffleResult.result_ == 0)
            {
                if (goldenRaffleResult.prop_count_ > 0)
                {
                    s_bCanChouJiang = false;
                    s_nChouJiangStep = 0;
                    s_IsTanChuang = true;
                    DataStorage.GoldenParam.fish_count_ = goldenRaffleResult.fish_num_;
                    DataStorage.GoldenParam.golden_pool_ = goldenRaffleResult.golden_pool_;
                    UIGameShowChouJiangBtn.instance.Set(DataStorage.GoldenParam.fish_count_, DataStorage.GoldenParam.golden_pool_, DataStorage.GoldenRaffleStepList).Show();

                    DataStorage.UpdateUserPropCount((int)goldenRaffleResult.prop_id_, (int)goldenRaffleResult.prop_count_, false);
                    UpdateSelfPropCount(goldenRaffleResult.prop_id_, goldenRaffleResult.prop_count_, false);
                    UIPublicPanelGetItem.instance.Set(Util.CreateAnPropItemInfo(goldenRaffleResult.prop_id_, goldenRaffleResult.prop_count_)).Show();

                    if (goldenRaffleResult.step_type_ == 1 && goldenRaffleResult.prop_id_ == (uint)CMD_GameScene.EmItemType.JIANG_QUAN)
                    {
                        UIPublicPanelGetItem.instance.SetHideCallBack(() =>
                        {
                            UIPublicPanelXSYD.instance.ShowGuideType2_JiangQuanTip();
                        });
                    }
                }
            }
            else
            {
                UIPublicSmallTip.instance.AddMsg(DataConvert.ByteToString(goldenRaffleResult.faile_info_, true));
            }
        }
        else
        {
            if (goldenRaffleResult.result_ == 0)
            {
                UpdateGoldAndDiamondCount(goldenRaffleResult.chair_id_, Util.CreateAnPropItemInfo(goldenRaffleResult.prop_id_, goldenRaffleResult.prop_count_), false);
            }
        }
    }

    /// <summary>
    /// 掉落红包鱼
    /// </summary>
    /// <param name="fDelayTime"></param>
    public void Sub_DropRedpacket(CMD_GameScene.CMD_S_Drop_JiangQuan dropJiangQuan, float fDelayTime)
    {
        Debug.Log("Sub_DropRedpacket：" + Util.ToJsonStr(dropJiangQuan));
        // For the own chair, lRedPackage is raised and prop ID 18 refreshes the raffle button's
        // count. The drop animation below plays for every chair.
        if (dropJiangQuan.chair_id_ == s_iSelfChairID)
        {
            GlobalUnits.s_gUserData.lRedPackage += (int)dropJiangQuan.count_;
            //更新红包个数
            UpdateSelfPropCount(18, dropJiangQuan.count_, false);
        }
        if (dropJiangQuan.count_ > 0)
        {
            Vector2 dropV2 = Vector2.zero;

            // Drops of 20 or more start from the screen middle. Smaller drops start from the fish
            // position, converted from server coordinates and mirrored for the reversed view.
            if (dropJiangQuan.count_ >= 20)
            {
                dropV2 = Util.GetSceenMiddlePos();
            }
            else
            {
                Vector2 vBirdPos = Util.ScreenServerPosChange(new Vector2(dropJiangQuan.bird_pos_x_, dropJiangQuan.bird_pos_y_));
                if (Constant.s_bReverseView)
                {
                    vBirdPos = Util.ScreenReverse(vBirdPos);
                }
                dropV2 = Util.ScreenToScene(vBirdPos);
            }

            //掉落掉落框
            UIDropsCtr.instance.DropMultipyProp(dropJiangQuan.chair_id_, (int)CMD_GameScene.EmItemType.JIANG_QUAN, (int)dropJiangQuan.count_, dropV2);

            //超过10掉落立马橱窗提示
            bool bShouldShowUI = dropJiangQuan.count_ >= 10;
            // From 10 upward a showcase also appears. It targets 5 units above the screen middle
            // for the own chair and the seat's color-ring position for other registered chairs.
            if (bShouldShowUI)
            {
                Vector2 v2DropFishPos = Util.GetSceenMiddlePos();
                Vector2 v2DropDst = v2DropFishPos;
                v2DropDst.y += 5;

                List<GlobalDef.tagPropItemInfo> liGetItems = new List<GlobalDef.tagPropItemInfo>();
                liGetItems.Add(Util.CreateAnPropItemInfo((uint)CMD_GameScene.EmItemType.JIANG_QUAN, dropJiangQuan.count_));

                if (dropJiangQuan.chair_id_ != s_iSelfChairID && s_dtyPlayers.ContainsKey(dropJiangQuan.chair_id_))
                {
                    v2DropDst = s_dtyPlayers[dropJiangQuan.chair_id_].PosColorRing;
                }
                UIDropsCtr.instance.DropYuLeiUI(dropJiangQuan.chair_id_, v2DropDst, liGetItems);
            }
        }
    }

    #endregion

    #region  客户端向服务器发送的消息
    /// <summary>
    /// 发送开火请求
    /// </summary>
    public void ClientOpenFire(float rota, int targetfishid)
    {
        // The unified timestamp goes with the rotation and the locked fish ID.
        CMD_GameScene.CMD_C_Fire fire = new CMD_GameScene.CMD_C_Fire();
        fire.rote_ = rota;
        fire.time_ = Timers.GetInstance().get_unified_time();
        fire.locking_bird_id_ = targetfishid;
        MsgGameDeal.ClientSendDataDo(201, fire);
    }

    /// <summary>
    /// 发送切换炮倍的命令
    /// </summary>
    public void ClientChangeCannonType()
    {
        // The own seat must be registered; otherwise the indexer throws. The request sends the
        // seat's current cannon type with both step fields set to 0.
        PlayerCtr p = s_dtyPlayers[s_iSelfChairID];
        CMD_GameScene.CMD_C_Change_Cannon change_cannon = new CMD_GameScene.CMD_C_Change_Cannon();
        change_cannon.cannon_type_ = p.GetCannonType();
        change_cannon.add_cannon_ = 0;
        change_cannon.decrease_cannon_ = 0;

        MsgGameDeal.ClientSendDataDo(202, change_cannon);
    }
    /// <summary>
    /// 切换等级的命令
    /// </summary>
    /// <param name="newLevel"></param>
    public void ClientChangeCannonLevel(int newLevel)
    {
        CMD_GameScene.CMD_C_Cannon_Level cannon_level = new CMD_GameScene.CMD_C_Cannon_Level();
        // The level is truncated to ushort for the wire, so values above 65535 wrap.
        cannon_level.level_ = (ushort)newLevel;

        MsgGameDeal.ClientSendDataDo(205, cannon_level);
    }
    /// <summary>
    /// 发送切换VIP加成等级的命令
    /// </summary>
    public void ClientChangeVipPlusLevel(uint uVipLv)
    {
        CMD_GameScene.CMD_C_Cannon_Vip_Plus change_cannon = new CMD_GameScene.CMD_C_Cannon_Vip_Plus();
        change_cannon.level_ = uVipLv;

        MsgGameDeal.ClientSendDataDo(222, change_cannon);
    }

    public void ClientTimeCheck()
    {
        // The cached struct gets the own chair and the Timers check value on each send.
        m_TimeCheck.chair_id_ = (ushort)s_iSelfChairID;
        m_TimeCheck.time_ = Timers.GetInstance().GetTimeCheck();
        MsgGameDeal.ClientSendDataDo(204, m_TimeCheck);
    }
    /// <summary>
    /// 发送解锁请求
    /// </summary>
    public void ClientUnlockCannon()
    {
        MsgGameDeal.ClientSendDataDo(213, null);
    }
    public void ClientAutoFire()
    {
        MsgGameDeal.ClientSendDataDo(220, null);
    }

    public void ClientSitDowm()
    {
        MsgGameDeal.ClientSendDataDo(221, null);
    }

    /// <summary>
    /// 鱼雷请求，不扣数量
    /// </summary>
    public void ClientYuleiApply(int nYuLeiType, int nCount)
    {
        CMD_GameScene.CMD_C_Yu_Lei_Apply YuLeiApply = new CMD_GameScene.CMD_C_Yu_Lei_Apply();
        YuLeiApply.yulei_type_ = (uint)nYuLeiType;
        YuLeiApply.yulei_count_ = (uint)nCount;
        MsgGameDeal.ClientSendDataDo(218, YuLeiApply);
    }
    /// <summary>
    /// 使用鱼雷
    /// </summary>
    /// <param name="v2Pos"></param>
    public void ClientYulei(int nYuLeiType, int nCount, Vector2 v2Pos)
    {
        CMD_GameScene.CMD_C_Use_Yu_Lei UseYuLei = new CMD_GameScene.CMD_C_Use_Yu_Lei();
        UseYuLei.hit_pt_ = Util.Vector3ToPoint(v2Pos);
        UseYuLei.yulei_type_ = (uint)nYuLeiType;
        UseYuLei.yulei_count_ = (uint)nCount;
        UseYuLei.time_ = Timers.GetInstance().get_unified_time();
        MsgGameDeal.ClientSendDataDo(216, UseYuLei);
    }

    /// <summary>
    /// 使用道具 使用好礼
    /// </summary>
    public void ClientUseHaoJiao()
    {
        MsgGameDeal.ClientSendDataDo(217, null);
    }

    /// <summary>
    /// 申请补贴金
    /// </summary>
    public void ClientApplyReliefGold()
    {
        MsgGameDeal.ClientSendDataDo(215, null);
    }

    //发送小游戏支持
    public void ClientSendSmallGameSupport()
    {
        // Builds a bit mask in which a type t from 1 to 10 sets bit t − 1. Example: [1, 3, 12] →
        // bits 0 and 2 → 5, with 12 logged. An empty list sends nothing at all, while a list of
        // only invalid types sends 0.
        uint uSupportType = 0;
        List<int> liSupport = AssetsLoadCtr.s_liSmallGameSupport;

        if (liSupport.Count == 0)//不支持直接返回
        {
            return;
        }

        int length = liSupport.Count;
        for (int i = 0; i < length; i++)
        {
            if (liSupport[i] <= 0 || liSupport[i] > 10)
            {
                Debug.Log("无效的小游戏type:" + liSupport[i]);
            }
            else
            {
                uSupportType = uSupportType | (uint)(1 << (liSupport[i] - 1));
            }
        }

        CMD_GameScene.CMD_C_Small_Game_Support Small_Game_Support = new CMD_GameScene.CMD_C_Small_Game_Support();
        Small_Game_Support.support_types_ = uSupportType;
        MsgGameDeal.ClientSendDataDo(223, Small_Game_Support);
    }
    //打开小游戏
    public void ClientOpenSmallGame(uint uGameType)
    {
        CMD_GameScene.CMD_C_Small_Game_Open Small_Game_Open = new CMD_GameScene.CMD_C_Small_Game_Open();
        Small_Game_Open.type_ = uGameType;
        MsgGameDeal.ClientSendDataDo(224, Small_Game_Open);
    }


    //玩家猜拳
    public void ClientMoraPunch(int nInningId, byte nPlayerPunch)
    {
        // The inning ID and punch byte go out as given, without a local check.
        CMD_GameScene.CMD_C_Mora_Inning C_Mora_Inning = new CMD_GameScene.CMD_C_Mora_Inning();
        C_Mora_Inning.inning_id_ = (uint)nInningId;
        C_Mora_Inning.player_punch_ = nPlayerPunch;
        MsgGameDeal.ClientSendDataDo(225, C_Mora_Inning);
    }

    //玩家放弃猜拳
    public void ClientMoraGiveUp()
    {
        MsgGameDeal.ClientSendDataDo(226, null);
    }

    /// <summary>
    /// k帧相关的时间补正
    /// </summary>
    /// <param name="fLostTime"></param>
    public void TimeLostCallBack(float fLostTime)
    {
        // Given a lost time in seconds, it fast-forwards the fish and the button timers, plus the
        // Mora panel while that small game is active and showing. The Other type has no handling.
        m_FishCtr.SpeedUp(fLostTime);
        if (s_nSmallGameType > 0)
        {
            if (s_nSmallGameType == (int)CMD_GameScene.EmSmallGameType.Mora)
            {
                if (UIGamePanelMora.instance2.ShowState)
                {
                    UIGamePanelMora.instance.SpeedUp(fLostTime);
                }
            }
            else if (s_nSmallGameType == (int)CMD_GameScene.EmSmallGameType.Other)
            {

            }
        }

        UIGamePanelBtns.instance.SpeedUp(fLostTime);
    }
    #endregion

    #region 对象池，对象管理逻辑相关
    void OnDestroy()
    {
        // The static collections outlive this component, so they are emptied here to keep a later
        // table from inheriting the waiting queue, bullets or seats. s_dtyFishs is not among them.
        s_quWaitSitUser.Clear();
        s_dtyFishClones.Clear();

        s_dtyBullets.Clear();
        s_dtyMyNoIDBullets.Clear();

        s_dtyPlayers.Clear();
    }

    /// <summary>
    /// 子弹对象存储字典增删改
    /// </summary>
    /// <param name="type"></param>
    /// <param name="bulletId"></param>
    /// <param name="bullet"></param>
    public static void OperateDtyBulletsAdd(int type, int bulletId, GameObject bullet)
    {
        // Type 0 bullets are not recorded. An existing entry with the same ID is replaced by the
        // new object.
        if (type == 0)
        {
            return;
        }

        if (s_dtyBullets.ContainsKey(bulletId))
        {
            s_dtyBullets.Remove(bulletId);
        }
        s_dtyBullets.Add(bulletId, bullet);
    }

    public static void OperateDtyBulletsChange(int bulletId)
    {
    }

    public static void OperateDtyBulletsRemove(int bulletId)
    {
        // Removing an ID that is not present does nothing.
        if (s_dtyBullets.ContainsKey(bulletId))
        {
            s_dtyBullets.Remove(bulletId);
        }
    }

    public static void OperateDtyNoIDBulletsRemove()
    {
    }
    #endregion
}
