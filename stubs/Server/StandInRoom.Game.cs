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

    //what the server keeps of a seated user: its bet, the mission, the catches, the lucky period (the fish are its table's)
    public class GameTable
    {
        public ushort CannonType;   //index into the lock levels, as the cannon +/- sends it
        public uint VipPlus;        //the VIP plus level (0: rate 1), at most the user's VIP level (RoomLogon)
        internal Timer LuckyTimer;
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
        return RecordOf(m_Tables, session);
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
                    check.chair_id_ = session.ChairID;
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

    //the game status, then the scene: the room's cannon range, the lock levels and the seats of the table, then the others' seats
    void SendGameScene(StandInSession session)
    {
        RoomTable room = RoomTableOf(session);
        if (room == null)
            return;
        SortedDictionary<ushort, uint> users = UsersAt(room);
        GlobalFrame.CMD_GF_Option option = new GlobalFrame.CMD_GF_Option();
        option.bGameStatus = CMD_GameScene.GS_FREE;
        session.SendStruct(MDM_GF_FRAME, (ushort)GlobalFrame.enSubCmdGF.SUB_GF_GAME_STATUS, option);

        CMD_GameScene.CMD_S_StatusFree free = new CMD_GameScene.CMD_S_StatusFree();
        free.fire_interval_ = 300;
        free.fast_fire_interval_ = 150;
        free.role_objects = new CMD_GameScene.Role_Net_Object[4];
        for (ushort i = 0; i < 4; i++)
        {
            free.role_objects[i].chair_id_ = users.ContainsKey(i) ? i : (ushort)0xFFFF;
            if (!users.ContainsKey(i))
                continue;
            //catch_gold_ and diamond_: the game adds them to the seat, which its sit (221, just before) set to the user's
            //totals (another's seat: its 156 after the scene): the session's figures since, none
            GameTable seat = SeatOf(room, i);
            free.role_objects[i].cannon_type_ = seat.CannonType;
            free.role_objects[i].unlock_cannon_type_ = (ushort)HallUserOf(users[i]).nLockLevel;    //the user's lock level, as the hall keeps it
            free.role_objects[i].vip_plus_ = seat.VipPlus;
        }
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
            locks.AddRange(DataConvert.StructToBytes(LockInfoOf(i)));
        free.info_size_ = s_nGunValues.Length;
        locks.CopyTo(free.pBuffer);
        session.SendStruct(MDM_GF_FRAME, (ushort)GlobalFrame.enSubCmdGF.SUB_GF_SCENE, free);
        SendRaffleConfig(session);
        session.Send(MDM_GF_GAME, CMD_GameScene.SUB_S_SMALL_GAME_SUPPORT);    //which small games the client plays (223 back)
        foreach (KeyValuePair<ushort, uint> other in users)
            if (other.Key != session.ChairID)
                SendGame(session, CMD_GameScene.SUB_S_SIT_DOWN, SitDownOf(room, other.Key, other.Value));

        //fish now and then while a link of the table lasts
        lock (room)
        {
            if (room.FishTimer == null)
                room.FishTimer = new Timer(_ => SendFish(room), null, 200, 1500);
        }
    }

    //the state of the user on a chair of the table (a stand-in user, who has no link: a new one)
    GameTable SeatOf(RoomTable room, ushort wChair)
    {
        StandInSession link = room.Links[wChair];
        return link != null ? TableOf(link) : new GameTable();
    }

    //a fish into the water of the table, for all at it
    void SendFish(RoomTable table)
    {
        List<StandInSession> links = LinksAt(table);
        if (links.Count == 0)
        {
            lock (table)
            {
                if (table.FishTimer != null) table.FishTimer.Dispose();
                table.FishTimer = null;
            }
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
        foreach (StandInSession session in links)
        {
            try
            {
                session.SendStruct(MDM_GF_GAME, CMD_GameScene.SUB_S_SEND_PATH_BIRD, bird);
                OfferRelief(session, TableOf(session));    //the user's gold looked at now and then, as the fish come
            }
            catch (Exception) { }
        }
    }

    //a user's gold as the servers keep it (the hall's record and the room's), for a user whose gold has run low
    public void SetUserGold(uint dwUserID, long lGold)
    {
        HallUserOf(dwUserID).lGold = lGold;
        ShopUser user = ShopUserOf(dwUserID);
        lock (user)
            user.lGold = lGold;
    }

    //a stand-in user (one without a link) sits down on a free chair as a user who logs on (its user come, its status and
    //its seat's figures, 156, to those at the table), or leaves it (free, then gone); a user who logs on later finds it there
    public void SeatOtherUser(uint dwUserID, bool bSit)
    {
        if (bSit)
        {
            ushort wChair;
            RoomTable table = TakeChair(dwUserID, null, out wChair);
            foreach (StandInSession session in LinksAt(table))
            {
                SendSeated(session, table.ID, wChair, dwUserID);
                SendGame(session, CMD_GameScene.SUB_S_SIT_DOWN, SitDownOf(table, wChair, dwUserID));
            }
            return;
        }
        List<StandInSession> links = new List<StandInSession>();
        lock (m_RoomTables)
            foreach (RoomTable table in m_RoomTables)
                for (int i = 0; i < c_nChairs; i++)
                    if (table.Users[i] == dwUserID && table.Links[i] == null)
                    {
                        table.Users[i] = 0;
                        links.AddRange(LinksAt(table));
                    }
        foreach (StandInSession session in links)
            SendLeft(session, dwUserID);
    }

    //the seat's figures of a user on a chair (156): its record's gold and diamonds, its bet
    CMD_GameScene.CMD_S_Sit_Down SitDownOf(RoomTable table, ushort wChair, uint dwUserID)
    {
        ShopUser user = ShopUserOf(dwUserID);
        GameTable seat = SeatOf(table, wChair);
        return new CMD_GameScene.CMD_S_Sit_Down { chair_id_ = wChair, user_gold_ = (uint)user.lGold, diamond_ = (uint)user.lDiamond, cannon_type_ = seat.CannonType, vip_plus_ = seat.VipPlus };
    }

    //the bullet as fired (109, to all at the table) and its cost taken, or the fire refused (104) when the record can't pay
    //it; the fish on its line from the seat's cannon (or the one locked) caught (113, to all at the table), paid twice in
    //the lucky period
    void Fire(StandInSession session, CMD_GameScene.CMD_C_Fire fire)
    {
        GameTable table = TableOf(session);
        RoomTable room = RoomTableOf(session);
        ushort wChair = session.ChairID;
        if (room == null)
            return;
        ShopUser user = ShopUserOf(session.UserID);
        int nBet = s_nGunValues[Math.Min((int)table.CannonType, s_nGunValues.Length - 1)];
        long lCost = nBet * VipRate(table.VipPlus);
        if (user.lGold < lCost)
        {
            SendGame(session, CMD_GameScene.SUB_S_FIRE_FAILED, new CMD_GameScene.CMD_S_Fire_Failed { chair_id_ = wChair, reason_ = 1 });
            return;
        }
        CMD_GameScene.CMD_S_Send_Bullet bullet = new CMD_GameScene.CMD_S_Send_Bullet();
        lock (room)
            bullet.id_ = ++room.NextBulletID;   //one count of the table: the game keeps all its bullets by id
        bullet.chair_id_ = wChair;
        bullet.rotation_ = fire.rote_;
        bullet.position_ = new CMD_GameScene.Point { x = s_fCannonPoints[wChair, 0], y = s_fCannonPoints[wChair, 1] };  //the chair's cannon, server pixels
        bullet.cannon_type_ = (ushort)nBet;
        bullet.time_ = fire.time_;
        bullet.locking_bird_id_ = fire.locking_bird_id_;
        bullet.power_times_ = 1;
        bullet.vip_plus_ = table.VipPlus;
        SendTable(room, CMD_GameScene.SUB_S_SEND_BULLET, bullet);
        Pay(session, -lCost);

        //the cannon point in the fish paths' units (PathPointItem: x / 10, 72 - y / 10)
        SwimFish hit = FishOnLine(room, bullet.position_.x / 10f, 72f - bullet.position_.y / 10f, fire.rote_, fire.locking_bird_id_);
        if (hit != null)
        {
            bool bLucky;
            lock (table)
                bLucky = table.Lucky;
            CMD_GameScene.CMD_S_Catch_Bird_Group caught = new CMD_GameScene.CMD_S_Catch_Bird_Group();
            caught.chair_id_ = (byte)wChair;
            caught.count_ = 1;
            caught.cannon_type_ = (ushort)nBet;
            caught.vip_plus_ = table.VipPlus;
            caught.catch_bird = new CMD_GameScene.Catch_Bird[CMD_GameScene.MAX_BIRD_CATCH];
            caught.catch_bird[0].bird_id_ = hit.Id;
            caught.catch_bird[0].catch_gold_ = (uint)(BirdPrice(hit.Type) * nBet * VipRate(table.VipPlus) * (bLucky ? 2 : 1));
            SendTable(room, CMD_GameScene.SUB_S_CATCH_BIRD_GROUP, caught);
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
        SendTable(RoomTableOf(session), (ushort)GlobalFrame.enRecvUserState.SUB_GR_USER_SCORE, score, (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER);
    }

    //where a fish swims now (its path point by the time since it started); false once it is at its path's end
    static bool WhereNow(SwimFish fish, out UnityEngine.Vector3 p)
    {
        int nIndex = (int)((DateTime.UtcNow - fish.Start).TotalSeconds / c_fPointTime);
        bool bSwimming = nIndex < fish.Points.Count - 2;
        p = bSwimming ? fish.Points[nIndex].v3Point : UnityEngine.Vector3.zero;
        return bSwimming;
    }

    //the fish locked, or the nearest swimming fish along the shot from (x, y) at angle rote (radians, 0 = up, clockwise)
    SwimFish FishOnLine(RoomTable table, float x, float y, float rote, int nLockID)
    {
        float dx = (float)Math.Sin(rote), dy = (float)Math.Cos(rote);
        return TakeFish(table, (fish, p) =>
        {
            if (nLockID >= 0)
                return fish.Id == (uint)nLockID ? 0f : float.MaxValue;
            float fAlong = (p.x - x) * dx + (p.y - y) * dy;
            float fAside = Math.Abs((p.x - x) * dy - (p.y - y) * dx);
            return fAlong > 0 && fAside < c_fHitRange ? fAlong : float.MaxValue;
        });
    }

    //the swimming fish nearest (x, y), taken out of the water
    SwimFish FishNear(RoomTable table, float x, float y)
    {
        return TakeFish(table, (fish, p) => (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
    }

    //the swimming fish of the lowest score (float.MaxValue: not this one), taken out of the water
    static SwimFish TakeFish(RoomTable table, Func<SwimFish, UnityEngine.Vector3, float> score)
    {
        SwimFish best = null;
        float fBest = float.MaxValue;
        lock (table)
        {
            foreach (SwimFish fish in table.Fish)
            {
                UnityEngine.Vector3 p;
                if (!WhereNow(fish, out p))
                    continue;
                float fScore = score(fish, p);
                if (fScore < fBest)
                {
                    best = fish;
                    fBest = fScore;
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
