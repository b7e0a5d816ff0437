// Stand-in room server: the requests of bet, gun skin, props, torpedo, missions, mini games and chat, answered as the game's handlers read them.
using System.Collections.Generic;

public partial class StandInServers
{
    const float c_fPropTime = 10f;              //seconds a prop lasts
    const uint c_uReliefGold = 2000;            //bankruptcy relief
    const uint c_uShareRewardGold = 5000;       //gold of the share reward
    const uint c_uYuLeiGold = 10000;            //gold of one torpedo
    const uint c_uMoraInnings = 3, c_uMoraInningTime = 10, c_uMoraInningGold = 1000;
    const uint c_uRaffleProp = 3, c_uRafflePropCount = 2;   //the raffle's prize: 2 locks

    //what the room keeps of a seat between requests: the mora round
    class PlaySeat
    {
        public uint uMoraWins, uMoraInning, uMoraGold;
    }
    readonly Dictionary<StandInSession, PlaySeat> m_PlaySeats = new Dictionary<StandInSession, PlaySeat>();

    PlaySeat PlaySeatOf(StandInSession session)
    {
        lock (m_PlaySeats)
        {
            PlaySeat seat;
            if (!m_PlaySeats.TryGetValue(session, out seat))
                m_PlaySeats[session] = seat = new PlaySeat();
            return seat;
        }
    }

    static void SendGame(StandInSession session, ushort wSubCmdID, object data = null)
    {
        session.Send(GlobalFrame.MDM_GF_GAME, wSubCmdID, data == null ? null : DataConvert.StructToBytes(data));
    }

    //true when the request was answered here
    bool OnGamePlayRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID != GlobalFrame.MDM_GF_GAME)
            return false;
        const ushort wChair = 0;    //every user sits at chair 0 of its table (RoomLogon)
        PlaySeat seat = PlaySeatOf(session);
        switch (Command.wSubCmdID)
        {
            case CMD_GameScene.SUB_C_CHANGE_CANNON:
                {
                    CMD_GameScene.CMD_S_Change_Cannon rsp = new CMD_GameScene.CMD_S_Change_Cannon();
                    rsp.chair_id_ = wChair;
                    rsp.cannon_type_ = ReadStruct<CMD_GameScene.CMD_C_Change_Cannon>(pData).cannon_type_;
                    TableOf(session).CannonType = rsp.cannon_type_;
                    SendGame(session, CMD_GameScene.SUB_S_CHANGE_CANNON, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CANNON_LEVEL:
                {
                    CMD_GameScene.CMD_S_Cannon_Level rsp = new CMD_GameScene.CMD_S_Cannon_Level();
                    rsp.chair_id_ = wChair;
                    rsp.level_ = ReadStruct<CMD_GameScene.CMD_C_Cannon_Level>(pData).level_;
                    SendGame(session, CMD_GameScene.SUB_S_CANNON_LEVEL, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CHANGE_VIP_PLUS:
                {
                    CMD_GameScene.CMD_S_Vip_Plus rsp = new CMD_GameScene.CMD_S_Vip_Plus();
                    rsp.chair_id_ = wChair;
                    rsp.level_ = (ushort)ReadStruct<CMD_GameScene.CMD_C_Cannon_Vip_Plus>(pData).level_;
                    TableOf(session).VipPlus = rsp.level_;
                    SendGame(session, CMD_GameScene.SUB_S_CHANGE_VIP_PLUS, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_UNLOCK_CANNON:
                {
                    //the next lock level (s_nGunValues): its record's diamond cost paid, its award gold given
                    HallUser hall = HallUserOf(session);
                    ShopUser user = ShopUserOf(session.UserID);
                    if (hall.nLockLevel >= s_nGunValues.Length)
                        return true;
                    CMD_GameScene.CMD_S_Unlock_Cannon rsp = new CMD_GameScene.CMD_S_Unlock_Cannon();
                    rsp.chair_id_ = wChair;
                    rsp.diamond_cost_ = (uint)(10 * (hall.nLockLevel - 1));
                    rsp.reward_gold_ = (uint)(1000 * (hall.nLockLevel - 1));
                    rsp.cannon_type_ = (ushort)hall.nLockLevel++;
                    TableOf(session).CannonType = rsp.cannon_type_;    //the client bets the level unlocked
                    lock (user)
                    {
                        user.lDiamond -= rsp.diamond_cost_;
                        user.lGold += rsp.reward_gold_;
                    }
                    SendGame(session, CMD_GameScene.SUB_S_UNLOCK_CANNON, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_AUTO_FIRE:
                {
                    CMD_GameScene.CMD_S_AutoFire rsp = new CMD_GameScene.CMD_S_AutoFire();
                    rsp.success_ = 1;
                    rsp.back_info_ = new byte[128];
                    SendGame(session, CMD_GameScene.SUB_S_AUTO_FIRE, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_LOCKING_FISH:
                {
                    CMD_GameScene.CMD_S_Locking_Fish rsp = new CMD_GameScene.CMD_S_Locking_Fish();
                    rsp.chair_id_ = wChair;
                    rsp.last_time_ = c_fPropTime;
                    rsp.locking_sucess_ = 1;
                    SendGame(session, CMD_GameScene.SUB_S_LCOKING_BIRD, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_FREEZE_FISH:
                {
                    CMD_GameScene.CMD_S_Freeze_Fish rsp = new CMD_GameScene.CMD_S_Freeze_Fish();
                    rsp.chair_id_ = wChair;
                    rsp.last_time_ = c_fPropTime;
                    rsp.time_ = ReadStruct<CMD_GameScene.CMD_C_Freeze_Fish>(pData).time_;
                    SendGame(session, CMD_GameScene.SUB_S_FREEZE_FISH, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_POWER_BULLET:
                {
                    CMD_GameScene.CMD_S_Power_Bullet rsp = new CMD_GameScene.CMD_S_Power_Bullet();
                    rsp.chair_id_ = wChair;
                    rsp.power_level_ = 1;
                    rsp.power_times_ = 2f;
                    rsp.last_time_ = c_fPropTime;
                    SendGame(session, CMD_GameScene.SUB_S_POWER_BULLET, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_USE_FAST:
                {
                    CMD_GameScene.CMD_S_Fast rsp = new CMD_GameScene.CMD_S_Fast();
                    rsp.chair_id_ = wChair;
                    rsp.last_time_ = c_fPropTime;
                    SendGame(session, CMD_GameScene.SUB_S_FAST, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_YULEI_APPLY:
                {
                    CMD_GameScene.CMD_C_Yu_Lei_Apply req = ReadStruct<CMD_GameScene.CMD_C_Yu_Lei_Apply>(pData);
                    CMD_GameScene.CMD_S_YuLei_Succes rsp = new CMD_GameScene.CMD_S_YuLei_Succes();
                    rsp.chair_id_ = wChair;
                    rsp.yulei_type_ = (ushort)req.yulei_type_;
                    rsp.yulei_count_ = req.yulei_count_;
                    SendGame(session, CMD_GameScene.SUB_S_YULEI_SUCCES, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_YULEI:
                {
                    //the torpedo flies to the point asked; its blast takes the swimming fish nearest that point and pays its count's gold
                    CMD_GameScene.CMD_C_Use_Yu_Lei req = ReadStruct<CMD_GameScene.CMD_C_Use_Yu_Lei>(pData);
                    CMD_GameScene.CMD_S_Use_Yu_Lei use = new CMD_GameScene.CMD_S_Use_Yu_Lei();
                    use.chair_id_ = wChair;
                    use.yulei_type_ = req.yulei_type_;
                    use.yulei_count_ = req.yulei_count_;
                    use.hit_pt_ = req.hit_pt_;
                    use.time_ = req.time_;
                    SendGame(session, CMD_GameScene.SUB_S_USE_YULEI, use);
                    CMD_GameScene.CMD_S_Yu_Lei_Result result = new CMD_GameScene.CMD_S_Yu_Lei_Result();
                    result.chair_id_ = wChair;
                    result.catch_gold_ = c_uYuLeiGold * req.yulei_count_;
                    result.yulei_type_ = req.yulei_type_;
                    result.yulei_count_ = req.yulei_count_;
                    result.bird_id_ = new uint[CMD_GameScene.MAX_BIRD_CATCH];
                    SwimFish hit = FishNear(TableOf(session), req.hit_pt_.x / 10f, req.hit_pt_.y / 10f);    //screen pixels (1280×738) to the fish paths' units
                    if (hit != null)
                    {
                        result.remove_bird_count_ = 1;
                        result.bird_id_[0] = hit.Id;
                    }
                    ShopUser user = ShopUserOf(session.UserID);
                    lock (user)
                        user.lGold += result.catch_gold_;
                    SendGame(session, CMD_GameScene.SUB_S_USE_YULEI_RESULT, result);
                    SendUserScore(session, user);
                    return true;
                }
            case CMD_GameScene.SUB_C_APPLY_RELIEFGOLD:
                {
                    CMD_GameScene.CMD_S_Add_Relief_Gold rsp = new CMD_GameScene.CMD_S_Add_Relief_Gold();
                    rsp.chair_id_ = wChair;
                    rsp.relief_gold_ = c_uReliefGold;
                    SendGame(session, CMD_GameScene.SUB_S_ADD_RELIEF_GOLD, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_GETSHAREREWARD:
                {
                    CMD_GameScene.CMD_S_ShareRewardResult rsp = new CMD_GameScene.CMD_S_ShareRewardResult();
                    rsp.wCount = 1;
                    rsp.PropItem = new GlobalDef.tagPropItemInfo[10];
                    rsp.PropItem[0].dwPropID = (uint)GlobalDef.enPropId.yu_bi;
                    rsp.PropItem[0].dwCount = c_uShareRewardGold;
                    SendGame(session, CMD_GameScene.SUB_S_GETSHAREREWARD_RESULT, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_SMALL_GAME_SUPPORT:
                {
                    //the client plays mora: offer it
                    if ((ReadStruct<CMD_GameScene.CMD_C_Small_Game_Support>(pData).support_types_ & (1u << (CMD_GameScene.SMALL_GAME_TYPE_MORA - 1))) == 0)
                        return true;
                    CMD_GameScene.CMD_S_Small_Game_Trigger rsp = new CMD_GameScene.CMD_S_Small_Game_Trigger();
                    rsp.chair_id_ = wChair;
                    rsp.type_ = CMD_GameScene.SMALL_GAME_TYPE_MORA;
                    rsp.over_time_ = 60;
                    SendGame(session, CMD_GameScene.SUB_S_SMALL_GAME, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_SMALL_GAME_OPEN:
                {
                    CMD_GameScene.CMD_S_Small_Game_Open_Result open = new CMD_GameScene.CMD_S_Small_Game_Open_Result();
                    open.chair_id_ = wChair;
                    open.type_ = ReadStruct<CMD_GameScene.CMD_C_Small_Game_Open>(pData).type_;
                    open.failed_info_ = new byte[128];
                    SendGame(session, CMD_GameScene.SUB_S_SMALL_GAME_OPEN_RESULT, open);
                    if (open.type_ != CMD_GameScene.SMALL_GAME_TYPE_MORA)
                        return true;
                    CMD_GameScene.CMD_S_Mora_Start start = new CMD_GameScene.CMD_S_Mora_Start();
                    start.chair_id_ = wChair;
                    start.innings_count_ = c_uMoraInnings;
                    start.innings_time_ = c_uMoraInningTime;
                    start.reward_gold_ = new uint[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
                    for (int i = 0; i < c_uMoraInnings; i++)
                        start.reward_gold_[i] = c_uMoraInningGold * (uint)(i + 1);
                    SendGame(session, CMD_GameScene.SUB_S_MORA_START, start);
                    seat.uMoraWins = seat.uMoraGold = 0;
                    SendMoraInning(session, seat, 1);
                    return true;
                }
            case CMD_GameScene.SUB_C_MORA_INNING:
                {
                    //the fish plays the punch after the player's in the order scissors, rock, paper: the player wins odd innings, ties even ones
                    CMD_GameScene.CMD_C_Mora_Inning req = ReadStruct<CMD_GameScene.CMD_C_Mora_Inning>(pData);
                    if (req.inning_id_ != seat.uMoraInning)
                        return true;
                    CMD_GameScene.CMD_S_Mora_Inning_Result rsp = new CMD_GameScene.CMD_S_Mora_Inning_Result();
                    rsp.chair_id_ = wChair;
                    rsp.inning_id_ = req.inning_id_;
                    rsp.player_punch_ = req.player_punch_;
                    bool bWin = req.inning_id_ % 2 == 1;
                    // MORA_JIANDAO 0 < MORA_SHITOU 1 < MORA_BU 2 < MORA_JIANDAO: each beats the one before it
                    rsp.fish_punch_ = bWin ? (byte)((req.player_punch_ + 2) % 3) : req.player_punch_;
                    rsp.win_ = bWin ? CMD_GameScene.MORA_RESULT_WIN : CMD_GameScene.MORA_RESULT_TIE;
                    if (bWin)
                    {
                        seat.uMoraWins++;
                        rsp.win_gold_ = c_uMoraInningGold * req.inning_id_;
                        seat.uMoraGold += rsp.win_gold_;
                    }
                    rsp.win_gold_total_ = seat.uMoraGold;
                    SendGame(session, CMD_GameScene.SUB_S_MORA_INNING_RESULT, rsp);
                    if (req.inning_id_ < c_uMoraInnings)
                        SendMoraInning(session, seat, req.inning_id_ + 1);
                    else
                        SendMoraEnd(session, seat, false);
                    return true;
                }
            case CMD_GameScene.SUB_C_MORA_GIVE_UP:
                SendMoraEnd(session, seat, true);
                return true;
            case CMD_GameScene.SUB_C_GOLDEN_P00L_RAFFLE:
                {
                    CMD_GameScene.CMD_S_Golden_Raffle_Result rsp = new CMD_GameScene.CMD_S_Golden_Raffle_Result();
                    rsp.chair_id_ = wChair;
                    rsp.step_type_ = ReadStruct<CMD_GameScene.CMD_C_Golden_Raffle>(pData).step_type_;
                    rsp.prop_id_ = c_uRaffleProp;
                    rsp.prop_count_ = c_uRafflePropCount;
                    rsp.faile_info_ = new byte[128];
                    SendGame(session, CMD_GameScene.SUB_S_GOLDEN_POOL_RAFFLE_RESULT, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CHAT:
                {
                    CMD_GameScene.CMD_C_Chat req = ReadStruct<CMD_GameScene.CMD_C_Chat>(pData);
                    CMD_GameScene.CMD_S_Chat rsp = new CMD_GameScene.CMD_S_Chat();
                    rsp.chair_id_ = wChair;
                    rsp.emoticon_id_ = req.emoticon_id_;
                    rsp.phrases_id_ = req.phrases_id_;
                    SendGame(session, CMD_GameScene.SUB_S_CHAT, rsp);
                    return true;
                }
        }
        return false;
    }

    //on entering: the seat's golden-pool count and the raffle steps (the raffle button and the exit prompt read them)
    static void SendRaffleConfig(StandInSession session)
    {
        SendGame(session, CMD_GameScene.SUB_S_GOLDEN_POOL_PARAM, new CMD_GameScene.CMD_S_Golden_Param());
        SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_START);
        string[] names = { "青铜", "白银" };
        for (uint i = 1; i <= names.Length; i++)
        {
            CMD_GameScene.CMD_S_Golden_Raffle_Step step = new CMD_GameScene.CMD_S_Golden_Raffle_Step { name_ = Gbk(names[i - 1], 32), step_type_ = i, fish_count_ = 50 * i, golden_pool_ = 10000 * i, reward_count_ = 1 };
            step.prop_item_ = new GlobalDef.tagPropItemInfo[9];
            step.prop_item_[0].dwPropID = c_uRaffleProp;
            step.prop_item_[0].dwCount = c_uRafflePropCount * i;
            SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_LIST, step);
        }
        SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_END);
    }

    static void SendMoraInning(StandInSession session, PlaySeat seat, uint uInning)
    {
        seat.uMoraInning = uInning;
        CMD_GameScene.CMD_S_Mora_Inning rsp = new CMD_GameScene.CMD_S_Mora_Inning();
        rsp.inning_id_ = uInning;
        rsp.inning_id_count_ = 1;
        SendGame(session, CMD_GameScene.SUB_S_MORA_INNING, rsp);
    }

    static void SendMoraEnd(StandInSession session, PlaySeat seat, bool bGiveUp)
    {
        CMD_GameScene.CMD_S_Mora_End rsp = new CMD_GameScene.CMD_S_Mora_End();
        rsp.force_end_ = (byte)(bGiveUp ? 1 : 0);
        rsp.play_inning_count_ = seat.uMoraInning;
        rsp.win_inning_count_ = seat.uMoraWins;
        rsp.win_gold_ = seat.uMoraGold;
        rsp.win_reward_ = new uint[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        rsp.fish_punches_ = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        rsp.player_punches_ = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        rsp.result_ = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        seat.uMoraInning = 0;
        SendGame(session, CMD_GameScene.SUB_S_MORA_END, rsp);
    }
}
