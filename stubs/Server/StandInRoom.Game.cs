// Stand-in room server: the requests of the table: sit, fish, fire, catch, leave, answered as the game's handlers read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public partial class StandInServers
{
    const ushort MDM_GF_GAME = (ushort)GlobalFrame.enMainCmdGF.MDM_GF_GAME;
    const ushort MDM_GF_FRAME = (ushort)GlobalFrame.enMainCmdGF.MDM_GF_FRAME;
    const float c_fPointTime = 0.065f;      //one path point of a fish's swim, as FishMove counts it
    const float c_fHitRange = 8f;           //a fish this near the shot's line (world units, 128×72) is caught

    //a fish in the water of a table: its path points (world units, server's view) and when it set off
    internal class SwimFish
    {
        public uint Id;
        public byte Type;
        public List<PathPointItem> Points;
        public DateTime Start;
    }

    //what the server keeps of a seated user: the table's fish and the fish timer, the mission, the catches, the lucky period
    public class GameTable
    {
        public ushort CannonType;   //index into the lock levels, as the cannon +/- sends it
        public uint VipPlus = 1;
        internal readonly List<SwimFish> Fish = new List<SwimFish>();
        internal Timer FishTimer, LuckyTimer;
        internal uint NextFishID, NextBulletID;
        internal ushort MissionLeft, MissionsDone;
        internal long MissionReward, LuckyGold;
        internal DateTime MissionEnd;
        internal int Catches;
        internal bool Lucky, ReliefOffered;
    }
    readonly Dictionary<StandInSession, GameTable> m_Tables = new Dictionary<StandInSession, GameTable>();

    //the longest fish path the game ships: name "<type>_<id>" and points
    static List<KeyValuePair<string, List<PathPointItem>>> s_Paths;
    static Dictionary<string, string> s_GameCfg;

    public GameTable TableOf(StandInSession session)
    {
        lock (m_Tables)
        {
            GameTable table;
            if (!m_Tables.TryGetValue(session, out table))
                m_Tables[session] = table = new GameTable();
            return table;
        }
    }

    //true when the request was answered here
    bool OnGameRequest(StandInSession session, GlobalDef.CMD_Command Command, byte[] pData)
    {
        if (Command.wMainCmdID == MDM_GF_FRAME && Command.wSubCmdID == GlobalFrame.SUB_GF_INFO)
        {
            SendGameScene(session);
            return true;
        }
        if (Command.wMainCmdID != MDM_GF_GAME)
            return false;
        switch (Command.wSubCmdID)
        {
            case CMD_GameScene.SUB_C_SIT_DOWN:
                Sit(session);   //the seat itself came with the user status of the logon
                return true;
            case CMD_GameScene.SUB_C_TIME_CHECK:
                {
                    CMD_GameScene.CMD_S_TimeCheck check = new CMD_GameScene.CMD_S_TimeCheck();
                    check.client_time_ = (uint)ReadStruct<CMD_GameScene.CMD_C_TimeCheck>(pData).time_;
                    check.server_time_ = (uint)Environment.TickCount;
                    SendGame(session, CMD_GameScene.SUB_S_TIME_CHECK, check);
                    return true;
                }
            case CMD_GameScene.SUB_C_USER_INFO:
            case (ushort)GameLogic.ClientMsgID.CMSG_GET_RELIEFGOLD_CONDITION:
                return true;    //the player's picture and the relief condition: the game reads no reply
            case CMD_GameScene.SUB_C_FIRE:
                Fire(session, ReadStruct<CMD_GameScene.CMD_C_Fire>(pData));
                return true;
        }
        return false;
    }

    //the game status, then the scene: the room's cannon range, the lock levels and the seat, then the others' seats
    void SendGameScene(StandInSession session)
    {
        GameTable table = TableOf(session);
        GlobalFrame.CMD_GF_Option option = new GlobalFrame.CMD_GF_Option();
        option.bGameStatus = CMD_GameScene.GS_FREE;
        session.SendStruct(MDM_GF_FRAME, (ushort)GlobalFrame.enSubCmdGF.SUB_GF_GAME_STATUS, option);

        CMD_GameScene.CMD_S_StatusFree free = new CMD_GameScene.CMD_S_StatusFree();
        free.fire_interval_ = 300;
        free.fast_fire_interval_ = 150;
        free.role_objects = new CMD_GameScene.Role_Net_Object[4];
        for (int i = 0; i < 4; i++)
            free.role_objects[i].chair_id_ = 0xFFFF;
        free.role_objects[0].chair_id_ = 0;    //the logon seats the user at chair 0
        //catch_gold_ and diamond_: the game adds them to the seat, which its sit (221, just before) set to the user's
        //totals: the session's figures since, none
        free.role_objects[0].cannon_type_ = table.CannonType;
        free.role_objects[0].unlock_cannon_type_ = (ushort)HallUserOf(session).nLockLevel;    //the user's lock level, as the hall keeps it
        free.role_objects[0].vip_plus_ = table.VipPlus;
        free.scene_name = new byte[32];
        free.scene_bigbird = new byte[128];
        free.scene_hugebird = new byte[128];
        free.scene_chestbird = new byte[128];
        free.server_time_ = (uint)Environment.TickCount;
        free.room_down_cannon_ = (ushort)s_nGunValues[0];
        free.room_up_cannon_ = (ushort)s_nGunValues[s_nGunValues.Length - 1];
        free.pBuffer = new byte[2048];
        List<byte> locks = new List<byte>();
        for (int i = 0; i < s_nGunValues.Length; i++)
            locks.AddRange(DataConvert.StructToBytes(new GlobalDef.tagLockInfo { lLockLevel = i + 1, lLockCost = 10 * i, lLockAward = 1000 * i, lGunValue = s_nGunValues[i] }));
        free.info_size_ = s_nGunValues.Length;
        locks.CopyTo(free.pBuffer);
        session.SendStruct(MDM_GF_FRAME, (ushort)GlobalFrame.enSubCmdGF.SUB_GF_SCENE, free);
        SendRaffleConfig(session);
        session.Send(MDM_GF_GAME, CMD_GameScene.SUB_S_SMALL_GAME_SUPPORT);    //which small games the client plays (223 back)
        foreach (uint dwOther in OtherUsers())
            SendOtherSitDown(session, dwOther);

        //fish now and then while the link lasts
        lock (table)
        {
            if (table.FishTimer == null)
                table.FishTimer = new Timer(_ => SendFish(session), null, 200, 1500);
        }
    }

    void SendFish(StandInSession session)
    {
        GameTable table = TableOf(session);
        if (session.Closed)
        {
            lock (table)
            {
                if (table.FishTimer != null) table.FishTimer.Dispose();
                table.FishTimer = null;
            }
            lock (m_Tables)
                m_Tables.Remove(session);
            return;
        }
        List<KeyValuePair<string, List<PathPointItem>>> paths = Paths();
        if (paths.Count == 0)
        {
            Log("room: no fish path under " + UnityEngine.Engine.ResourcesRoot);
            return;
        }
        SwimFish fish = new SwimFish();
        CMD_GameScene.CMD_S_Send_Path_Bird bird = new CMD_GameScene.CMD_S_Send_Path_Bird();
        lock (table)
        {
            fish.Id = ++table.NextFishID;
            fish.Type = (byte)(1 + fish.Id % 4);
            KeyValuePair<string, List<PathPointItem>> path = paths[(int)(fish.Id % paths.Count)];
            fish.Points = path.Value;
            fish.Start = DateTime.UtcNow;
            table.Fish.RemoveAll(f => (DateTime.UtcNow - f.Start).TotalSeconds > f.Points.Count * c_fPointTime);
            table.Fish.Add(fish);
            string[] name = path.Key.Split('_');
            bird.path_type_ = byte.Parse(name[0]);
            bird.path_id_ = ushort.Parse(name[1]);
        }
        bird.id_ = fish.Id;
        bird.type_ = fish.Type;
        bird.time_ = (uint)Environment.TickCount;
        bird.bird_price_ = (uint)BirdPrice(fish.Type);
        try
        {
            session.SendStruct(MDM_GF_GAME, CMD_GameScene.SUB_S_SEND_PATH_BIRD, bird);
            OfferRelief(session, table);    //the user's gold looked at now and then, as the fish come
        }
        catch (Exception) { }
    }

    //a user's gold as the servers keep it (the hall's record and the room's), for a user whose gold has run low
    public void SetUserGold(uint dwUserID, long lGold)
    {
        HallUserOf(dwUserID).lGold = lGold;
        ShopUser user = ShopUserOf(dwUserID);
        lock (user)
            user.lGold = lGold;
    }

    //another user of the room sits down at chair 1 of every table the room keeps (user come, its status, 156), or leaves it
    //(free, then gone); a user who logs on later (or again) finds it there
    public void SeatOtherUser(uint dwUserID, bool bSit)
    {
        const ushort MDM_GR_USER = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER;
        const ushort SUB_GR_USER_STATUS = (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS;
        lock (m_OtherUsers)
            if (bSit) m_OtherUsers.Add(dwUserID); else m_OtherUsers.Remove(dwUserID);
        List<StandInSession> sessions;
        lock (m_Tables)
            sessions = new List<StandInSession>(m_Tables.Keys);
        foreach (StandInSession session in sessions)
        {
            if (session.Closed)
                continue;
            if (bSit)
            {
                SendOtherUser(session, dwUserID);
                SendOtherSitDown(session, dwUserID);
                continue;
            }
            CMD_Game.CMD_GR_UserStatus status = new CMD_Game.CMD_GR_UserStatus();
            status.dwUserID = dwUserID;
            status.wTableID = CMD_Game.INVALID_TABLE;
            status.wChairID = CMD_Game.INVALID_CHAIR;
            status.cbUserStatus = (byte)GlobalDef.enUserStatus.US_FREE;
            session.SendStruct(MDM_GR_USER, SUB_GR_USER_STATUS, status);
            status.cbUserStatus = (byte)GlobalDef.enUserStatus.US_NULL;
            session.SendStruct(MDM_GR_USER, SUB_GR_USER_STATUS, status);
        }
    }

    readonly HashSet<uint> m_OtherUsers = new HashSet<uint>();

    List<uint> OtherUsers()
    {
        lock (m_OtherUsers)
            return new List<uint>(m_OtherUsers);
    }

    //another user at chair 1 of the session's table: its user come and status
    void SendOtherUser(StandInSession session, uint dwUserID)
    {
        SendUserCome(session, dwUserID, "玩家" + GameIDOf(dwUserID), HallUserOf(dwUserID).nLockLevel, 3);
        CMD_Game.CMD_GR_UserStatus status = new CMD_Game.CMD_GR_UserStatus { dwUserID = dwUserID, wTableID = session.TableID, wChairID = 1, cbUserStatus = PACKET_NDESC_4.US_PLAYING };
        session.SendStruct((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_STATUS, status);
    }

    //its seat's figures (156), once the client has seated it
    void SendOtherSitDown(StandInSession session, uint dwUserID)
    {
        ShopUser user = ShopUserOf(dwUserID);
        CMD_GameScene.CMD_S_Sit_Down sit = new CMD_GameScene.CMD_S_Sit_Down { chair_id_ = 1, user_gold_ = (uint)user.lGold, diamond_ = (uint)user.lDiamond, vip_plus_ = 1 };
        session.SendStruct(MDM_GF_GAME, CMD_GameScene.SUB_S_SIT_DOWN, sit);
    }

    //the bullet as fired (109) and its cost taken, or the fire refused (104) when the record can't pay it; the fish on its
    //line (or the one locked) caught (113), paid twice in the lucky period
    void Fire(StandInSession session, CMD_GameScene.CMD_C_Fire fire)
    {
        GameTable table = TableOf(session);
        ShopUser user = ShopUserOf(session.UserID);
        int nBet = s_nGunValues[Math.Min((int)table.CannonType, s_nGunValues.Length - 1)];
        long lCost = nBet * VipRate(table.VipPlus);
        if (user.lGold < lCost)
        {
            SendGame(session, CMD_GameScene.SUB_S_FIRE_FAILED, new CMD_GameScene.CMD_S_Fire_Failed { reason_ = 1 });
            return;
        }
        CMD_GameScene.CMD_S_Send_Bullet bullet = new CMD_GameScene.CMD_S_Send_Bullet();
        lock (table)
            bullet.id_ = ++table.NextBulletID;
        bullet.chair_id_ = 0;
        bullet.rotation_ = fire.rote_;
        bullet.position_ = new CMD_GameScene.Point { x = 960f, y = 58f };  //chair 0's cannon, server pixels
        bullet.cannon_type_ = (ushort)nBet;
        bullet.time_ = fire.time_;
        bullet.locking_bird_id_ = fire.locking_bird_id_;
        bullet.power_times_ = 1;
        bullet.vip_plus_ = table.VipPlus;
        session.SendStruct(MDM_GF_GAME, CMD_GameScene.SUB_S_SEND_BULLET, bullet);
        Pay(session, -lCost);

        SwimFish hit = FishOnLine(table, 96f, 68f, fire.rote_, fire.locking_bird_id_);
        if (hit != null)
        {
            bool bLucky;
            lock (table)
                bLucky = table.Lucky;
            CMD_GameScene.CMD_S_Catch_Bird_Group caught = new CMD_GameScene.CMD_S_Catch_Bird_Group();
            caught.count_ = 1;
            caught.cannon_type_ = (ushort)nBet;
            caught.vip_plus_ = table.VipPlus;
            caught.catch_bird = new CMD_GameScene.Catch_Bird[CMD_GameScene.MAX_BIRD_CATCH];
            caught.catch_bird[0].bird_id_ = hit.Id;
            caught.catch_bird[0].catch_gold_ = (uint)(BirdPrice(hit.Type) * nBet * VipRate(table.VipPlus) * (bLucky ? 2 : 1));
            session.SendStruct(MDM_GF_GAME, CMD_GameScene.SUB_S_CATCH_BIRD_GROUP, caught);
            Pay(session, caught.catch_bird[0].catch_gold_);
            Caught(session, table, hit, caught.catch_bird[0].catch_gold_);
        }
    }

    void SendUserScore(StandInSession session, ShopUser user)
    {
        CMD_Game.CMD_GR_UserScore score = new CMD_Game.CMD_GR_UserScore();
        score.dwUserID = session.UserID;
        score.UserScore.lGameGold = score.UserScore.lScore = user.lGold;
        score.UserScore.nDiamond = user.lDiamond;
        session.SendStruct((ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER, (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_SCORE, score);
    }

    //the fish locked, or the nearest swimming fish along the shot from (x, y) at angle rote (radians, 0 = up, clockwise)
    SwimFish FishOnLine(GameTable table, float x, float y, float rote, int nLockID)
    {
        float dx = (float)Math.Sin(rote), dy = (float)Math.Cos(rote);
        SwimFish best = null;
        float fBest = float.MaxValue;
        lock (table)
        {
            foreach (SwimFish fish in table.Fish)
            {
                int nIndex = (int)((DateTime.UtcNow - fish.Start).TotalSeconds / c_fPointTime);
                if (nIndex >= fish.Points.Count - 2)
                    continue;
                if (nLockID >= 0)
                {
                    if (fish.Id == (uint)nLockID) { best = fish; break; }
                    continue;
                }
                UnityEngine.Vector3 p = fish.Points[nIndex].v3Point;
                float fAlong = (p.x - x) * dx + (p.y - y) * dy;
                float fAside = Math.Abs((p.x - x) * dy - (p.y - y) * dx);
                if (fAlong > 0 && fAside < c_fHitRange && fAlong < fBest)
                {
                    best = fish;
                    fBest = fAlong;
                }
            }
            if (best != null)
                table.Fish.Remove(best);
        }
        return best;
    }

    //the swimming fish nearest (x, y), taken out of the water
    SwimFish FishNear(GameTable table, float x, float y)
    {
        SwimFish best = null;
        float fBest = float.MaxValue;
        lock (table)
        {
            foreach (SwimFish fish in table.Fish)
            {
                int nIndex = (int)((DateTime.UtcNow - fish.Start).TotalSeconds / c_fPointTime);
                if (nIndex >= fish.Points.Count - 2)
                    continue;
                UnityEngine.Vector3 p = fish.Points[nIndex].v3Point;
                float fDist = (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y);
                if (fDist < fBest)
                {
                    best = fish;
                    fBest = fDist;
                }
            }
            if (best != null)
                table.Fish.Remove(best);
        }
        return best;
    }

    static int VipRate(uint uVipPlus)
    {
        return uVipPlus == 0 ? 1 : 5 * (int)uVipPlus;  //the hall's VIP table: nVipPlus = 5 × level
    }

    //GameCfg's BirdPrice<type>, as the client's configuration has it
    static int BirdPrice(int nType)
    {
        if (s_GameCfg == null)
        {
            Dictionary<string, string> cfg = new Dictionary<string, string>();
            string sFile = Path.Combine(UnityEngine.Engine.ResourcesRoot, "TextAsset", "GameCfg.txt");
            if (File.Exists(sFile))
                foreach (string sPair in File.ReadAllText(sFile).Split(';'))
                {
                    int n = sPair.IndexOf('=');
                    if (n > 0) cfg[sPair.Substring(0, n).Trim()] = sPair.Substring(n + 1).Trim();
                }
            s_GameCfg = cfg;
        }
        string sPrice;
        int nPrice;
        return s_GameCfg.TryGetValue("BirdPrice" + nType, out sPrice) && int.TryParse(sPrice, out nPrice) ? nPrice : 1;
    }

    //the path files the game ships (Resources/Package/assets/path_*), read as the game reads them
    static List<KeyValuePair<string, List<PathPointItem>>> Paths()
    {
        if (s_Paths != null)
            return s_Paths;
        List<KeyValuePair<string, List<PathPointItem>>> paths = new List<KeyValuePair<string, List<PathPointItem>>>();
        string sAssets = Path.Combine(UnityEngine.Engine.ResourcesRoot, "Package", "assets");
        if (Directory.Exists(sAssets))
            foreach (string sDir in Directory.GetDirectories(sAssets, "path_*"))
                foreach (string sFile in Directory.GetFiles(sDir, "*_*.txt"))
                {
                    string sName = Path.GetFileNameWithoutExtension(sFile);
                    string sText = File.ReadAllText(sFile);
                    List<PathPointItem> points = sName.StartsWith("9_") ? ReadTextAsset.ReadShiRenYuPath(sText) : ReadTextAsset.ReadPath(sText);
                    paths.Add(new KeyValuePair<string, List<PathPointItem>>(sName, points));
                }
        paths.Sort((a, b) => b.Value.Count - a.Value.Count);
        return s_Paths = paths.GetRange(0, Math.Min(1, paths.Count));
    }
}
