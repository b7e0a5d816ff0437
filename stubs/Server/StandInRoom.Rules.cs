// Stand-in room server: what the room sends unasked, one simple rule each: the user's totals and a mission at the sit;
// on each catch the mission's count, the level table's experience, the lucky period, drops and the golden pool; the relief.
using System;
using System.Collections.Generic;
using System.Threading;

public partial class StandInServers
{
    static readonly int[] s_nLevelExp = { 20, 60, 150, 300, 600, 1200, 2400 };    //experience from level n to n+1 (index n-1); a catch gives its fish's price
    const int c_nGameLevels = 25;           //the level table the hall sends: levels past the 7th need the 7th's experience
    const byte c_byMissionFish = 1;         //a mission: fish of the smallest kind (the one the game has a picture of) ...
    const ushort c_uMissionCount = 2;       //... 2 at first, a fish more each mission done ...
    const ushort c_uMissionTime = 120;      //... in 120 s ...
    const int c_nMissionRate = 100;         //... for 100 × the fish's price each
    const int c_nLuckyCatches = 5;          //every 5th catch starts the lucky period ...
    const uint c_uLuckyTime = 10;           //... of 10 s, its catches paid twice
    const int c_nDiamondPrice = 20;         //a fish of this price drops a diamond
    const int c_nYuLeiCatches = 6;          //every 6th catch drops a mini torpedo
    const uint c_uMiniYuLei = 15;           //the mini torpedo's prop id (6th of the torpedo list)
    const int c_nPrizePrice = 10;           //fish of this price and up are prize fish: their gold goes into the golden pool
    const float c_fReliefWait = 15f;        //seconds the relief panel counts down before it claims
    const int c_nMaxRelief = 3;             //relief a user may take

    //the experience from game level nLevel to the next, as the level table gives it
    static int LevelExp(int nLevel)
    {
        return s_nLevelExp[Math.Min(nLevel, s_nLevelExp.Length) - 1];
    }

    //what the room keeps of a user between sits, beside the hall's one record of its gold, diamonds, level and experience
    class RoomUser
    {
        public int nReliefTimes;
        public uint uPoolFish, uPool;       //the golden pool: prize fish caught, gold put in
    }
    readonly Dictionary<uint, RoomUser> m_RoomUsers = new Dictionary<uint, RoomUser>();

    RoomUser RoomUserOf(uint dwUserID)
    {
        return RecordOf(m_RoomUsers, dwUserID);
    }

    //gold and diamonds won or spent at the table, into the user's one record, and the room's score of it
    void Pay(StandInSession session, long lGold, long lDiamond = 0)
    {
        ShopUser user = ShopUserOf(session.UserID);
        lock (user)
        {
            user.lGold += lGold;
            user.lDiamond += lDiamond;
        }
        SendUserScore(session, user);
    }

    void AddProp(StandInSession session, uint uPropID, int nCount)
    {
        ShopUser user = ShopUserOf(session.UserID);
        lock (user)
            user.Grant(uPropID, nCount);
    }

    //the sit (221): the seat starts from 0, so the hall's link tells the client the user's gold and diamonds (the hall's
    //update of the user's gold, which the game also reads in the room: the seat's totals); then the first mission, and
    //the relief for a user who sits down with too little gold; the others at the table get its seat's figures (156)
    void Sit(StandInSession session)
    {
        StandInSession hall = Hall.SessionOf(session.UserID);
        if (hall != null)
            OnHallRequest(hall, new GlobalDef.CMD_Command { wMainCmdID = GlobalDef.MDM_GP_IPSERVER, wSubCmdID = CMD_Plaza.SUB_GP_SERVER_UPDATE_USER_GOLD }, new byte[0]);
        RoomTable room = RoomTableOf(session);
        if (room != null)
            foreach (StandInSession other in LinksAt(room))
                if (other != session)
                    SendGame(other, CMD_GameScene.SUB_S_SIT_DOWN, SitDownOf(room, session.ChairID, session.UserID));
        SendMission(session, TableOf(session));
        OfferRelief(session, TableOf(session));
    }

    void SendMission(StandInSession session, GameTable table)
    {
        CMD_GameScene.CMD_S_Send_Mission mission = new CMD_GameScene.CMD_S_Send_Mission { mission_bird_type_ = c_byMissionFish, mission_time_ = c_uMissionTime };
        lock (table)
        {
            mission.mission_bird_count_ = table.MissionLeft = (ushort)(c_uMissionCount + table.MissionsDone);
            mission.mission_reward_ = table.MissionReward = c_nMissionRate * BirdPrice(c_byMissionFish) * table.MissionLeft;
            table.MissionEnd = DateTime.UtcNow.AddSeconds(c_uMissionTime);
        }
        SendGame(session, CMD_GameScene.SUB_S_SEND_MISSION, mission);
    }

    //a fish caught for lGold (113 sent, the gold paid): the rules that follow a catch
    void Caught(StandInSession session, GameTable table, SwimFish fish, long lGold)
    {
        RoomUser ru = RoomUserOf(session.UserID);
        int nPrice = BirdPrice(fish.Type), nCatches;
        bool bDone = false, bExpired, bLucky = false;
        lock (table)
        {
            nCatches = ++table.Catches;
            if (table.Lucky)
                table.LuckyGold += lGold;
            else if (nCatches % c_nLuckyCatches == 0)
                bLucky = table.Lucky = true;
            bExpired = DateTime.UtcNow > table.MissionEnd;
            if (!bExpired && fish.Type == c_byMissionFish && --table.MissionLeft == 0)
            {
                bDone = true;
                table.MissionsDone++;
            }
        }

        //the mission: its fish counted down; done, its reward paid; done or run out, the next mission
        if (bDone)
        {
            Pay(session, table.MissionReward);
            SendSeat(session, CMD_GameScene.SUB_S_COMPULETE_MISSION, new CMD_GameScene.CMD_S_Compulete_Mission { chair_id_ = session.ChairID, mission_reward_ = table.MissionReward });
        }
        if (bDone || bExpired)
            SendMission(session, table);

        //the level: the fish's price in experience within the level; the level table's figure reached, the next level (its
        //experience from 0, as the game sets it), its diamonds and a lock
        int nLevel = 0;
        HallUser hall = HallUserOf(session);
        lock (hall)
        {
            hall.nExperience += nPrice;
            if (hall.nExperience >= LevelExp(hall.nGameLevel))
            {
                hall.nExperience = 0;
                nLevel = ++hall.nGameLevel;
            }
        }
        StandInSession hallLink = Hall.SessionOf(session.UserID);
        if (hallLink != null)
            SendFishParam(hallLink, hall);     //the hall's fish parameters (level, experience, the level's need) follow the record
        if (nLevel > 0)
        {
            AddProp(session, (uint)CMD_GameScene.EmItemType.FOCUS, 1);
            Pay(session, 0, nLevel);
            SendSeat(session, CMD_GameScene.SUB_S_LEVEL_UP_SCORE, new CMD_GameScene.CMD_S_Level_Up_Score { chair_id_ = session.ChairID, level_ = (ushort)nLevel, user_level_ = (uint)nLevel, daimond_count_ = (uint)nLevel, focus_count_ = 1 });
        }

        //the lucky period: started by the catch count, ended by its timer with the gold caught in it
        if (bLucky)
        {
            SendSeat(session, CMD_GameScene.SUB_S_LUCKY_POOL_START, new CMD_GameScene.CMD_S_Lucky_Pool_Start { chair_id_ = session.ChairID, hold_time_ = c_uLuckyTime });
            lock (table)
                table.LuckyTimer = new Timer(_ => EndLucky(session, table), null, c_uLuckyTime * 1000, Timeout.Infinite);
        }

        //drops, into the record: a diamond from the dearest fish, a mini torpedo every few catches
        if (nPrice >= c_nDiamondPrice)
        {
            Pay(session, 0, 1);
            SendSeat(session, CMD_GameScene.SUB_S_DROP_DIAMOND_ITEM, new CMD_GameScene.CMD_S_Drop_Diamond_Item { chair_id_ = session.ChairID, bird_id_ = fish.Id, drop_diamond_count_ = 1, drop_item_ = new ushort[CMD_GameScene.MAX_DROP_ITEM_TYPE * 2] });
        }
        if (nCatches % c_nYuLeiCatches == 0)
        {
            AddProp(session, c_uMiniYuLei, 1);
            CMD_GameScene.CMD_S_Drop_YuLei drop = new CMD_GameScene.CMD_S_Drop_YuLei { drop_yulei_count_ = new ushort[CMD_GameScene.MAX_YU_LEI_TYPE * 4 + 4], drop_gold_ = new uint[4], bird_id_ = fish.Id };
            drop.drop_yulei_count_[session.ChairID * 6 + Util.YuLeiList.IndexOf((int)c_uMiniYuLei)] = 1;    //six counts a chair
            SendSeat(session, CMD_GameScene.SUB_S_DROP_YULEI, drop);
        }

        //the golden pool: a prize fish counted and its gold put in
        if (nPrice >= c_nPrizePrice)
        {
            CMD_GameScene.CMD_S_Golden_Pool_Add add = new CMD_GameScene.CMD_S_Golden_Pool_Add { chair_id_ = session.ChairID, add_pool_ = (uint)lGold };
            lock (ru)
            {
                add.fish_num_ = ++ru.uPoolFish;
                add.total_pool_ = ru.uPool += add.add_pool_;
            }
            SendSeat(session, CMD_GameScene.SUB_S_GOLDEN_POOL_ADD, add);
        }
    }

    void EndLucky(StandInSession session, GameTable table)
    {
        CMD_GameScene.CMD_S_Lucky_Pool_End end = new CMD_GameScene.CMD_S_Lucky_Pool_End { chair_id_ = session.ChairID };
        lock (table)
        {
            table.Lucky = false;
            end.total_gold_ = (uint)table.LuckyGold;
            table.LuckyGold = 0;
        }
        if (!session.Closed)
            SendSeat(session, CMD_GameScene.SUB_S_LUCKY_POOL_END, end);
    }

    //the relief of the user's VIP level, from the hall's VIP table
    uint ReliefGold(StandInSession session)
    {
        return ReliefGoldOf(HallUserOf(session).nVipOrder);
    }

    //the record's gold below the lowest bet: the relief offered (142), while the user has relief left (at the sit, then as the fish come)
    void OfferRelief(StandInSession session, GameTable table)
    {
        if (ShopUserOf(session.UserID).lGold >= s_nGunValues[0] || RoomUserOf(session.UserID).nReliefTimes >= c_nMaxRelief)
            return;
        lock (table)
        {
            if (table.ReliefOffered)
                return;
            table.ReliefOffered = true;
        }
        SendSeat(session, CMD_GameScene.SUB_S_RELIEF_GOLD, new CMD_GameScene.CMD_S_Relief_Gold { chair_id_ = session.ChairID, relief_gold_ = ReliefGold(session), last_time_ = c_fReliefWait });
    }

    //the claim (215) of the relief offered: paid into the record (143)
    void ApplyRelief(StandInSession session, GameTable table)
    {
        lock (table)
        {
            if (!table.ReliefOffered)
                return;
            table.ReliefOffered = false;
        }
        RoomUserOf(session.UserID).nReliefTimes++;
        uint uGold = ReliefGold(session);
        Pay(session, uGold);
        SendSeat(session, CMD_GameScene.SUB_S_ADD_RELIEF_GOLD, new CMD_GameScene.CMD_S_Add_Relief_Gold { chair_id_ = session.ChairID, relief_gold_ = uGold });
    }
}
