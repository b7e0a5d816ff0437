// Stand-in room server: the requests of bet, gun skin, props, torpedo, relief, mini games, raffle and chat, answered as the game's handlers read them.
using System;
using System.Collections.Generic;
using System.Threading;

public partial class StandInServers
{
    const float c_fPropTime = 10f;              //seconds a prop lasts
    const uint c_uShareRewardGold = 5000;       //gold of the share reward
    const uint c_uMoraInnings = 3, c_uMoraInningTime = 10, c_uMoraInningGold = 1000;
    const int c_nMoraPause = 4000;              //ms from an inning's result to the next inning (the result shows meanwhile)
    const uint c_uRaffleProp = 3, c_uRafflePropCount = 2;   //the raffle's prize: 2 locks a step

    //what the room keeps of a seat between requests: the mora round
    class PlaySeat
    {
        public uint uMoraWins, uMoraInning, uMoraGold;
        public byte[] FishPunches = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS], PlayerPunches = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS], Results = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        public Timer MoraTimer;
    }

    //the prop each prop request uses
    static readonly Dictionary<ushort, uint> s_PropOfRequest = new Dictionary<ushort, uint>
    {
        { CMD_GameScene.SUB_C_LOCKING_FISH, (uint)CMD_GameScene.EmItemType.FOCUS },
        { CMD_GameScene.SUB_C_FREEZE_FISH, (uint)CMD_GameScene.EmItemType.FREEZE },
        { CMD_GameScene.SUB_C_POWER_BULLET, (uint)CMD_GameScene.EmItemType.LUCKY },
        { CMD_GameScene.SUB_C_USE_FAST, (uint)CMD_GameScene.EmItemType.ENERGY },
    };

    //a prop used: one of the user's own, or its diamond price (the prop table's) when none is left; -1: neither
    int TakeProp(StandInSession session, uint uPropID, uint uCount = 1)
    {
        ShopUser user = ShopUserOf(session.UserID);
        int nPrice = 0;
        lock (user)
        {
            uint uHas;
            user.Props.TryGetValue(uPropID, out uHas);
            if (uHas >= uCount)
            {
                user.Props[uPropID] = uHas - uCount;
                return 0;
            }
            nPrice = PropFigure(uPropID, 1) * (int)uCount;
            if (nPrice == 0 || user.lDiamond < nPrice)
                return -1;
        }
        Pay(session, 0, -nPrice);
        return nPrice;
    }

    //a figure of the prop table's row of the prop (1: diamond price, 4: sale price), 0 for a prop not in it
    static int PropFigure(uint uPropID, int nColumn)
    {
        foreach (object[] p in s_Props)
            if ((uint)p[0] == uPropID)
                return (int)p[nColumn];
        return 0;
    }

    //a prop the user can't pay (133)
    static void SendPropFailed(StandInSession session, uint uPropID)
    {
        SendGame(session, CMD_GameScene.SUB_S_ITEM_FAILED, new CMD_GameScene.CMD_S_Item_FAILED { item_type_ = (byte)uPropID, failed_info_ = Gbk("云钻不足", 128) });
    }
    readonly Dictionary<StandInSession, PlaySeat> m_PlaySeats = new Dictionary<StandInSession, PlaySeat>();

    PlaySeat PlaySeatOf(StandInSession session)
    {
        return RecordOf(m_PlaySeats, session);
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
        ushort wChair = session.ChairID;    //the chair of the logon (RoomLogon): each reply carries it
        PlaySeat seat = PlaySeatOf(session);
        switch (Command.wSubCmdID)
        {
            case CMD_GameScene.SUB_C_CHANGE_CANNON:
                {
                    CMD_GameScene.CMD_S_Change_Cannon rsp = new CMD_GameScene.CMD_S_Change_Cannon();
                    rsp.chair_id_ = wChair;
                    rsp.cannon_type_ = ReadStruct<CMD_GameScene.CMD_C_Change_Cannon>(pData).cannon_type_;
                    TableOf(session).CannonType = rsp.cannon_type_;
                    SendSeat(session, CMD_GameScene.SUB_S_CHANGE_CANNON, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CANNON_LEVEL:
                {
                    CMD_GameScene.CMD_S_Cannon_Level rsp = new CMD_GameScene.CMD_S_Cannon_Level();
                    rsp.chair_id_ = wChair;
                    rsp.level_ = ReadStruct<CMD_GameScene.CMD_C_Cannon_Level>(pData).level_;
                    SendSeat(session, CMD_GameScene.SUB_S_CANNON_LEVEL, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CHANGE_VIP_PLUS:
                {
                    //a level above the user's VIP level is not applied: the reply gives the seat's level kept
                    GameTable table = TableOf(session);
                    uint uLevel = ReadStruct<CMD_GameScene.CMD_C_Cannon_Vip_Plus>(pData).level_;
                    if (uLevel <= HallUserOf(session).nVipOrder)
                        table.VipPlus = uLevel;
                    SendSeat(session, CMD_GameScene.SUB_S_CHANGE_VIP_PLUS, new CMD_GameScene.CMD_S_Vip_Plus { chair_id_ = wChair, level_ = (ushort)table.VipPlus });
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
                    rsp.diamond_cost_ = (uint)LockInfoOf(hall.nLockLevel - 1).lLockCost;
                    rsp.reward_gold_ = (uint)LockInfoOf(hall.nLockLevel - 1).lLockAward;
                    rsp.cannon_type_ = (ushort)hall.nLockLevel++;
                    TableOf(session).CannonType = rsp.cannon_type_;    //the client bets the level unlocked
                    lock (user)
                    {
                        user.lDiamond -= rsp.diamond_cost_;
                        user.lGold += rsp.reward_gold_;
                    }
                    SendSeat(session, CMD_GameScene.SUB_S_UNLOCK_CANNON, rsp);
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
            case CMD_GameScene.SUB_C_FREEZE_FISH:
            case CMD_GameScene.SUB_C_POWER_BULLET:
            case CMD_GameScene.SUB_C_USE_FAST:
                {
                    uint uPropID = s_PropOfRequest[Command.wSubCmdID];
                    int nCost = TakeProp(session, uPropID);
                    if (nCost < 0)
                        SendPropFailed(session, uPropID);
                    else
                        SendPropUsed(session, Command.wSubCmdID, (ushort)nCost, pData, wChair);
                    return true;
                }
            case CMD_GameScene.SUB_C_YULEI_APPLY:
                {
                    //the torpedoes asked for: the user's own, or their diamonds, to hand (151), else refused (144)
                    CMD_GameScene.CMD_C_Yu_Lei_Apply req = ReadStruct<CMD_GameScene.CMD_C_Yu_Lei_Apply>(pData);
                    ShopUser user = ShopUserOf(session.UserID);
                    uint uHas;
                    lock (user)
                        user.Props.TryGetValue(req.yulei_type_, out uHas);
                    if (uHas < req.yulei_count_ && user.lDiamond < PropFigure(req.yulei_type_, 1) * req.yulei_count_)
                    {
                        SendGame(session, CMD_GameScene.SUB_S_YULEI_FAILED, new CMD_GameScene.CMD_S_YuLei_Failed { failed_info_ = Gbk("云钻不足", 128) });
                        return true;
                    }
                    CMD_GameScene.CMD_S_YuLei_Succes rsp = new CMD_GameScene.CMD_S_YuLei_Succes();
                    rsp.chair_id_ = wChair;
                    rsp.yulei_type_ = (ushort)req.yulei_type_;
                    rsp.yulei_count_ = req.yulei_count_;
                    SendSeat(session, CMD_GameScene.SUB_S_YULEI_SUCCES, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_YULEI:
                {
                    //the torpedoes taken (or their diamonds) and flown to the point asked; the blast takes the swimming fish
                    //nearest that point and pays each torpedo's gold by its type (the prop table's sale price)
                    CMD_GameScene.CMD_C_Use_Yu_Lei req = ReadStruct<CMD_GameScene.CMD_C_Use_Yu_Lei>(pData);
                    int nCost = TakeProp(session, req.yulei_type_, req.yulei_count_);
                    if (nCost < 0)
                    {
                        SendGame(session, CMD_GameScene.SUB_S_YULEI_FAILED, new CMD_GameScene.CMD_S_YuLei_Failed { failed_info_ = Gbk("云钻不足", 128) });
                        return true;
                    }
                    CMD_GameScene.CMD_S_Use_Yu_Lei use = new CMD_GameScene.CMD_S_Use_Yu_Lei();
                    use.chair_id_ = wChair;
                    use.cost_daimond_ = (ushort)nCost;
                    use.yulei_type_ = req.yulei_type_;
                    use.yulei_count_ = req.yulei_count_;
                    use.hit_pt_ = req.hit_pt_;
                    use.time_ = req.time_;
                    SendSeat(session, CMD_GameScene.SUB_S_USE_YULEI, use);
                    CMD_GameScene.CMD_S_Yu_Lei_Result result = new CMD_GameScene.CMD_S_Yu_Lei_Result();
                    result.chair_id_ = wChair;
                    result.catch_gold_ = (uint)PropFigure(req.yulei_type_, 4) * req.yulei_count_;
                    result.yulei_type_ = req.yulei_type_;
                    result.yulei_count_ = req.yulei_count_;
                    result.bird_id_ = new uint[CMD_GameScene.MAX_BIRD_CATCH];
                    SwimFish hit = FishNear(RoomTableOf(session), req.hit_pt_.x / 10f, req.hit_pt_.y / 10f);    //screen pixels (1280×738) to the fish paths' units
                    if (hit != null)
                    {
                        result.remove_bird_count_ = 1;
                        result.bird_id_[0] = hit.Id;
                    }
                    SendSeat(session, CMD_GameScene.SUB_S_USE_YULEI_RESULT, result);
                    Pay(session, result.catch_gold_);
                    return true;
                }
            case CMD_GameScene.SUB_C_APPLY_RELIEFGOLD:
                ApplyRelief(session, TableOf(session));
                return true;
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
                    SendSeat(session, CMD_GameScene.SUB_S_SMALL_GAME, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_SMALL_GAME_OPEN:
                {
                    CMD_GameScene.CMD_S_Small_Game_Open_Result open = new CMD_GameScene.CMD_S_Small_Game_Open_Result();
                    open.chair_id_ = wChair;
                    open.type_ = ReadStruct<CMD_GameScene.CMD_C_Small_Game_Open>(pData).type_;
                    open.failed_info_ = new byte[128];
                    SendSeat(session, CMD_GameScene.SUB_S_SMALL_GAME_OPEN_RESULT, open);
                    if (open.type_ != CMD_GameScene.SMALL_GAME_TYPE_MORA)
                        return true;
                    CMD_GameScene.CMD_S_Mora_Start start = new CMD_GameScene.CMD_S_Mora_Start();
                    start.chair_id_ = wChair;
                    start.innings_count_ = c_uMoraInnings;
                    start.innings_time_ = c_uMoraInningTime;
                    start.reward_gold_ = MoraRewards();
                    SendSeat(session, CMD_GameScene.SUB_S_MORA_START, start);
                    lock (seat)
                    {
                        seat.uMoraWins = seat.uMoraGold = 0;
                        seat.FishPunches = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
                        seat.PlayerPunches = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
                        seat.Results = new byte[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
                        SendMoraInning(session, seat, 1);
                    }
                    return true;
                }
            case CMD_GameScene.SUB_C_MORA_INNING:
                {
                    //the fish's punch is the server's own pick; by the rules (MORA_JIANDAO 0, MORA_SHITOU 1, MORA_BU 2: each
                    //beats the one before it, scissors beats paper) the player wins the inning's reward, ties or loses; the
                    //next inning (or the end) comes after a pause, while the result shows
                    CMD_GameScene.CMD_C_Mora_Inning req = ReadStruct<CMD_GameScene.CMD_C_Mora_Inning>(pData);
                    CMD_GameScene.CMD_S_Mora_Inning_Result rsp = new CMD_GameScene.CMD_S_Mora_Inning_Result();
                    lock (seat)
                    {
                        if (req.inning_id_ == 0 || req.inning_id_ != seat.uMoraInning)
                            return true;
                        seat.uMoraInning = 0;    //answered: a second punch of the inning is not
                        rsp.chair_id_ = wChair;
                        rsp.inning_id_ = req.inning_id_;
                        rsp.player_punch_ = req.player_punch_;
                        rsp.fish_punch_ = (byte)Random.Shared.Next(3);
                        int nBeats = (req.player_punch_ - rsp.fish_punch_ + 3) % 3;    //1: the player's punch beats the fish's, 2: the other way
                        rsp.win_ = nBeats == 0 ? CMD_GameScene.MORA_RESULT_TIE : nBeats == 1 ? CMD_GameScene.MORA_RESULT_WIN : CMD_GameScene.MORA_RESULT_LOSE;
                        if (nBeats == 1)
                        {
                            seat.uMoraWins++;
                            rsp.win_gold_ = c_uMoraInningGold * req.inning_id_;
                            seat.uMoraGold += rsp.win_gold_;
                        }
                        rsp.win_gold_total_ = seat.uMoraGold;
                        seat.FishPunches[req.inning_id_ - 1] = rsp.fish_punch_;
                        seat.PlayerPunches[req.inning_id_ - 1] = rsp.player_punch_;
                        seat.Results[req.inning_id_ - 1] = rsp.win_;
                        SendSeat(session, CMD_GameScene.SUB_S_MORA_INNING_RESULT, rsp);
                        uint uNext = req.inning_id_ + 1;
                        seat.MoraTimer = new Timer(_ =>
                        {
                            lock (seat)
                            {
                                if (session.Closed) return;
                                if (uNext <= c_uMoraInnings) SendMoraInning(session, seat, uNext);
                                else SendMoraEnd(session, seat, uNext - 1, false);
                            }
                        }, null, c_nMoraPause, Timeout.Infinite);
                    }
                    return true;
                }
            case CMD_GameScene.SUB_C_MORA_GIVE_UP:
                lock (seat)
                {
                    if (seat.MoraTimer != null) seat.MoraTimer.Dispose();
                    SendMoraEnd(session, seat, seat.uMoraInning, true);
                }
                return true;
            case CMD_GameScene.SUB_C_GOLDEN_P00L_RAFFLE:
                {
                    //the step drawn: its prize fish and pool spent, its prize into the user's props; a step not reached fails
                    CMD_GameScene.CMD_S_Golden_Raffle_Result rsp = new CMD_GameScene.CMD_S_Golden_Raffle_Result();
                    rsp.chair_id_ = wChair;
                    rsp.step_type_ = ReadStruct<CMD_GameScene.CMD_C_Golden_Raffle>(pData).step_type_;
                    rsp.faile_info_ = new byte[128];
                    CMD_GameScene.CMD_S_Golden_Raffle_Step step = RaffleStep(Math.Clamp(rsp.step_type_, 1, c_uRaffleSteps));
                    RoomUser ru = RoomUserOf(session.UserID);
                    lock (ru)
                    {
                        if (ru.uPoolFish >= step.fish_count_ && ru.uPool >= step.golden_pool_)
                        {
                            ru.uPoolFish -= step.fish_count_;
                            ru.uPool -= step.golden_pool_;
                            rsp.prop_id_ = step.prop_item_[0].dwPropID;
                            rsp.prop_count_ = step.prop_item_[0].dwCount;
                        }
                        else
                        {
                            rsp.result_ = 1;
                            rsp.faile_info_ = Gbk("奖池未满，继续捕鱼吧", 128);
                        }
                        rsp.fish_num_ = ru.uPoolFish;
                        rsp.golden_pool_ = ru.uPool;
                    }
                    if (rsp.result_ == 0)
                        AddProp(session, rsp.prop_id_, (int)rsp.prop_count_);
                    SendSeat(session, CMD_GameScene.SUB_S_GOLDEN_POOL_RAFFLE_RESULT, rsp);
                    return true;
                }
            case CMD_GameScene.SUB_C_CHAT:
                {
                    CMD_GameScene.CMD_C_Chat req = ReadStruct<CMD_GameScene.CMD_C_Chat>(pData);
                    CMD_GameScene.CMD_S_Chat rsp = new CMD_GameScene.CMD_S_Chat();
                    rsp.chair_id_ = wChair;
                    rsp.emoticon_id_ = req.emoticon_id_;
                    rsp.phrases_id_ = req.phrases_id_;
                    SendTable(RoomTableOf(session), CMD_GameScene.SUB_S_CHAT, rsp);    //said to the table
                    return true;
                }
        }
        return false;
    }

    //the prop's answer, to the table: its time, the diamonds it cost (0: one of the user's own) and the request's figures
    void SendPropUsed(StandInSession session, ushort wSubCmdID, ushort wCost, byte[] pData, ushort wChair)
    {
        switch (wSubCmdID)
        {
            case CMD_GameScene.SUB_C_LOCKING_FISH:
                SendSeat(session, CMD_GameScene.SUB_S_LCOKING_BIRD, new CMD_GameScene.CMD_S_Locking_Fish { chair_id_ = wChair, cost_daimond_ = wCost, last_time_ = c_fPropTime, locking_sucess_ = 1 });
                break;
            case CMD_GameScene.SUB_C_FREEZE_FISH:
                SendSeat(session, CMD_GameScene.SUB_S_FREEZE_FISH, new CMD_GameScene.CMD_S_Freeze_Fish { chair_id_ = wChair, cost_daimond_ = wCost, last_time_ = c_fPropTime, time_ = ReadStruct<CMD_GameScene.CMD_C_Freeze_Fish>(pData).time_ });
                break;
            case CMD_GameScene.SUB_C_POWER_BULLET:
                SendSeat(session, CMD_GameScene.SUB_S_POWER_BULLET, new CMD_GameScene.CMD_S_Power_Bullet { chair_id_ = wChair, cost_daimond_ = wCost, power_level_ = 1, power_times_ = 2f, last_time_ = c_fPropTime });
                break;
            default:
                SendSeat(session, CMD_GameScene.SUB_S_FAST, new CMD_GameScene.CMD_S_Fast { chair_id_ = wChair, cost_daimond_ = wCost, last_time_ = c_fPropTime });
                break;
        }
    }

    //raffle step i (1, 2): 3·i² prize fish and 100·i² gold in the pool draw 2·i locks
    const uint c_uRaffleSteps = 2;
    static CMD_GameScene.CMD_S_Golden_Raffle_Step RaffleStep(uint i)
    {
        CMD_GameScene.CMD_S_Golden_Raffle_Step step = new CMD_GameScene.CMD_S_Golden_Raffle_Step { name_ = Gbk(i == 1 ? "青铜" : "白银", 32), step_type_ = i, fish_count_ = 3 * i * i, golden_pool_ = 100 * i * i, reward_count_ = 1 };
        step.prop_item_ = new GlobalDef.tagPropItemInfo[9];
        step.prop_item_[0].dwPropID = c_uRaffleProp;
        step.prop_item_[0].dwCount = c_uRafflePropCount * i;
        return step;
    }

    //on entering: the user's golden pool and the raffle steps (the raffle button and the exit prompt read them)
    void SendRaffleConfig(StandInSession session)
    {
        RoomUser ru = RoomUserOf(session.UserID);
        lock (ru)
            SendGame(session, CMD_GameScene.SUB_S_GOLDEN_POOL_PARAM, new CMD_GameScene.CMD_S_Golden_Param { chair_id_ = session.ChairID, fish_count_ = ru.uPoolFish, golden_pool_ = ru.uPool });
        SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_START);
        for (uint i = 1; i <= c_uRaffleSteps; i++)
            SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_LIST, RaffleStep(i));
        SendGame(session, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_END);
    }

    //each inning's reward: inning i wins i × the first's
    static uint[] MoraRewards()
    {
        uint[] rewards = new uint[CMD_GameScene.SMALL_GAME_MORA_INNINGS];
        for (int i = 0; i < c_uMoraInnings; i++)
            rewards[i] = c_uMoraInningGold * (uint)(i + 1);
        return rewards;
    }

    void SendMoraInning(StandInSession session, PlaySeat seat, uint uInning)
    {
        seat.uMoraInning = uInning;
        CMD_GameScene.CMD_S_Mora_Inning rsp = new CMD_GameScene.CMD_S_Mora_Inning();
        rsp.chair_id_ = session.ChairID;
        rsp.inning_id_ = uInning;
        rsp.inning_id_count_ = 1;
        SendSeat(session, CMD_GameScene.SUB_S_MORA_INNING, rsp);
    }

    //the round's end: its innings, and the gold won into the user's record
    void SendMoraEnd(StandInSession session, PlaySeat seat, uint uPlayed, bool bGiveUp)
    {
        CMD_GameScene.CMD_S_Mora_End rsp = new CMD_GameScene.CMD_S_Mora_End();
        rsp.chair_id_ = session.ChairID;
        rsp.force_end_ = (byte)(bGiveUp ? 1 : 0);
        rsp.play_inning_count_ = uPlayed;
        rsp.win_inning_count_ = seat.uMoraWins;
        rsp.win_gold_ = seat.uMoraGold;
        rsp.win_reward_ = MoraRewards();
        rsp.fish_punches_ = seat.FishPunches;
        rsp.player_punches_ = seat.PlayerPunches;
        rsp.result_ = seat.Results;
        seat.uMoraInning = 0;
        Pay(session, seat.uMoraGold);
        SendSeat(session, CMD_GameScene.SUB_S_MORA_END, rsp);
    }
}
