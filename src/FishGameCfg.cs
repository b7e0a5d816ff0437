/*
 * Keeps the current room's settings in static state, filled from the server's free-status packet.
 * SetRoomCfg copies the scalar fields, decodes the byte strings, turns the comma lists into int
 * lists, rebuilds the lock table from a packed buffer, and then derives the room's highest and
 * lowest cannon types by looking gun values up in that table, so the lock table has to be filled
 * first. ResetRoomCfg puts the same state back to defaults between rooms. The GetLockInfo_ readers
 * map a cannon type n to lock level n + 1, and SetMaxCannontype and SetMinCannontype undo that
 * mapping.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FishGameCfg
{
    private const string TAG = "FishGameCfg-> ";

    /// <summary>
    /// 200 applies only before any room data arrives; it is read through FireInterval, which turns
    /// 0 or less into 300.
    /// </summary>
    private static int m_nFireInterval = 200;
    private static List<int> m_liSceneBigbird = new List<int>();
    private static List<int> m_liSceneHugebird = new List<int>();
    private static List<int> m_liSceneChestbird = new List<int>();

    /// <summary>
    /// Keyed by lLockLevel; SetLockInfo fills it and the GetLockInfo_ methods read it.
    /// </summary>
    private static RENLADOR.ArrangeDictionary<int, GlobalDef.tagLockInfo> m_dtyLockInfo = new RENLADOR.ArrangeDictionary<int, GlobalDef.tagLockInfo>();

    public static List<GlobalDef.tagOnlineRewardInfo> OnlineRewardConfigList = new List<GlobalDef.tagOnlineRewardInfo>();

    //房间信息
    public static CMD_Game.CMD_GR_LogonSuccess RoomLogonSuccess = new CMD_Game.CMD_GR_LogonSuccess();

    public static int Scene { get; set; }

    public static int CellScore { get; set; }

    public static int FireInterval
    {
        get
        {
            // A stored 0 or -5 yields 300; 1000 yields 1000.
            return m_nFireInterval > 0 ? m_nFireInterval : 300;
        }
        set
        {
            m_nFireInterval = value;
        }
    }

    public static int FastFireInterval { get; set; }

    public static int BuyBulletUnit { get; set; }

    public static int Match { get; set; }

    public static int MatchStart { get; set; }

    public static int AllowCannonLevel { get; set; }

    public static bool IsShunwang { get; set; }

    public static int ChallengeTimes { get; set; }

    public static int MiddleCannonLevel { get; set; }

    public static int HighCannonLevel { get; set; }
    //鱼出现的随机故事
    public static string SceneName { get; set; }

    //鱼出现的随机故事
    public static string SceneBigbird { get; set; }

    //鱼出现的随机故事
    public static string SceneHugebird { get; set; }

    //鱼出现的随机故事
    public static string SceneChestbird { get; set; }

    //鱼出现的随机故事字符串转化成的Bigbird鱼
    public static List<int> SceneBigbirdList
    {
        get
        {
            // Rebuilt if null, so callers always get a list; SetRoomCfg and ResetRoomCfg swap in
            // new list objects, so a reference kept from before no longer follows the current
            // room.
            if (m_liSceneBigbird == null)
            {
                m_liSceneBigbird = new List<int>();
            }
            return m_liSceneBigbird;
        }
    }

    //鱼出现的随机故事字符串转化成的Hugebird鱼
    public static List<int> SceneHugebirdList
    {
        get
        {
            if (m_liSceneHugebird == null)
            {
                m_liSceneHugebird = new List<int>();
            }
            return m_liSceneHugebird;
        }
    }

    //鱼出现的随机故事字符串转化成的Chestbird鱼
    public static List<int> SceneChestbirdList
    {
        get
        {
            if (m_liSceneChestbird == null)
            {
                m_liSceneChestbird = new List<int>();
            }
            return m_liSceneChestbird;
        }
    }

    public static bool BulletBall { get; set; }

    public static uint ServerTime { get; set; }

    public static ushort RoomUpCannonCost_ { get; set; }

    public static ushort RoomDownCannonCost_ { get; set; }

    public static int RoomMaxCannontype_ { get; set; }

    public static int RoomMinCannontype_ { get; set; }

    public static RENLADOR.ArrangeDictionary<int, GlobalDef.tagLockInfo> LockInfoDty
    {
        get
        {
            if (m_dtyLockInfo == null)
            {
                m_dtyLockInfo = new RENLADOR.ArrangeDictionary<int, GlobalDef.tagLockInfo>();
            }
            return m_dtyLockInfo;
        }
    }

    //重置房间配置信息
    public static void ResetRoomCfg()
    {
        // FireInterval becomes 1000, so after a reset the getter returns 1000, not the 200 field
        // default or the 300 fallback; RoomLogonSuccess and OnlineRewardConfigList are left as
        // they are.
        Scene = 0;
        CellScore = 0;
        FireInterval = 1000;
        FastFireInterval = 1000;
        BuyBulletUnit = 2000;
        Match = 0;
        MatchStart = 0;
        AllowCannonLevel = 0;
        IsShunwang = false;
        ChallengeTimes = 0;
        MiddleCannonLevel = 0;
        HighCannonLevel = 0;

        //大厅故事
        SceneName = string.Empty;
        SceneBigbird = string.Empty;
        SceneHugebird = string.Empty;
        SceneChestbird = string.Empty;
        // New lists instead of Clear, so lists already handed out keep their old contents.
        m_liSceneBigbird = new List<int>();
        m_liSceneHugebird = new List<int>();
        m_liSceneChestbird = new List<int>();
        BulletBall = false;
        ServerTime = 0;
        RoomUpCannonCost_ = 0;
        RoomDownCannonCost_ = 0;
        RoomMaxCannontype_ = 0;
        RoomMinCannontype_ = 0;
        LockInfoDty.Clear();
    }

    //设置房间配置信息
    public static void SetRoomCfg(CMD_GameScene.CMD_S_StatusFree StatusFree)
    {
        Scene = StatusFree.scene_;
        CellScore = StatusFree.cell_score_;
        FireInterval = StatusFree.fire_interval_;
        FastFireInterval = StatusFree.fast_fire_interval_;
        BuyBulletUnit = StatusFree.buy_bullet_unit_;
        Match = StatusFree.match_;
        MatchStart = StatusFree.match_start_;
        AllowCannonLevel = StatusFree.allow_cannon_level_;
        IsShunwang = DataConvert.ByteToBool(StatusFree.is_shunwang);
        ChallengeTimes = StatusFree.challenge_times;
        MiddleCannonLevel = StatusFree.middle_cannon_level;
        HighCannonLevel = StatusFree.high_cannon_level;

        //大厅故事
        SceneName = DataConvert.ByteToString(StatusFree.scene_name, true);
        SceneBigbird = DataConvert.ByteToString(StatusFree.scene_bigbird, true);
        SceneHugebird = DataConvert.ByteToString(StatusFree.scene_hugebird, true);
        SceneChestbird = DataConvert.ByteToString(StatusFree.scene_chestbird, true);
        m_liSceneBigbird = StringToList(SceneBigbird);
        m_liSceneHugebird = StringToList(SceneHugebird);
        m_liSceneChestbird = StringToList(SceneChestbird);
        BulletBall = DataConvert.ByteToBool(StatusFree.bullet_ball_);
        ServerTime = StatusFree.server_time_;
        RoomUpCannonCost_ = StatusFree.room_up_cannon_;
        RoomDownCannonCost_ = StatusFree.room_down_cannon_;

        // Has to run before the two calls below, which search the table this fills.
        SetLockInfo(StatusFree.info_size_, StatusFree.pBuffer);

        // The up and down cannon values serve as gun values; when no lock entry matches,
        // RoomMaxCannontype_ or RoomMinCannontype_ keeps its earlier value, so calling
        // ResetRoomCfg first stops a previous room's value from carrying over.
        SetMaxCannontype(RoomUpCannonCost_);
        SetMinCannontype(RoomDownCannonCost_);
    }

    //转换字符串成List
    private static List<int> StringToList(string sList)
    {
        List<int> tempList = new List<int>();
        // "3,5,8" gives [3, 5, 8]; "3,,8" makes int.Parse throw on the empty piece and the whole
        // list comes back empty, as it does for an out-of-range number. sList cannot be null,
        // since Length is read outside the try.
        if (sList.Length > 0)
        {
            try
            {
                string[] sTemp = sList.Split(',');
                for (int i = 0; i < sTemp.Length; ++i)
                {
                    tempList.Add(int.Parse(sTemp[i]));
                }
            }
            catch (Exception)
            {
                tempList.Clear();
            }
        }
        return tempList;
    }

    //锁定信息
    private static void SetLockInfo(int iInfoSize,byte[] pBuffer)
    {
        // Clearing first stops a new room's entries from merging with the last room's.
        LockInfoDty.Clear();
        // Records lie back to back, each iStructBillSize bytes; with size 12 and a 100-byte
        // buffer, records 0 to 7 fit (8 × 12 = 96), while record 8 would need 108 bytes and is
        // skipped along with any later one, whatever iInfoSize says.
        int iStructBillSize = DataConvert.GetStructSize(typeof(GlobalDef.tagLockInfo));

        for(int i=0;i < iInfoSize; ++i)
        {
            if(pBuffer.Length >= (i+1)*iStructBillSize)
            {
                byte[] temp = new byte[iStructBillSize];
                Array.Copy(pBuffer,i*iStructBillSize,temp,0,iStructBillSize);

                GlobalDef.tagLockInfo BillInfo = (GlobalDef.tagLockInfo)DataConvert.BytesToStruct(temp, typeof(GlobalDef.tagLockInfo), true);
                LockInfoDty.Add(BillInfo.lLockLevel,BillInfo);
            }
        }
    }

    //获得锁定Info 以子弹的价格为Key
    public static int GetLockInfo_GunValue(int iLevel)
    {
        // Cannon type iLevel is stored under lock level iLevel + 1, so type 0 reads key 1; a
        // missing key logs an error and returns 1.
        if(LockInfoDty.ContainsKey(iLevel+1))
        {
            return LockInfoDty[iLevel + 1].lGunValue;
        }
        else
        {
            Debug.LogError("LockInfoDty不包含此cannontype::"+iLevel);
        }
        return 1;
    }

    //获得锁定Info lLockLevel根据GunValue匹配
    public static int GetLockInfo_LockLevel(int GunValue)
    {
        int level = 0;
        // Linear scan returning the first key, in the table's enumeration order, whose gun value
        // matches; 0 means no match, which both Set…Cannontype methods check for.
        foreach(int key in LockInfoDty.Keys)
        {
            if(LockInfoDty[key].lGunValue == GunValue)
            {
                level = key;
                break;
            }
        }
        return level;
    }

    //获得锁定Info iLevel=当前炮台等级iCannonType
    public static int GetLockInfo_DiamondCost(int iLevel)
    {
        // Same iLevel + 1 mapping and fallback of 1 as GetLockInfo_GunValue, returning the lock
        // cost.
        if(LockInfoDty.ContainsKey(iLevel+1))
        {
            return LockInfoDty[iLevel + 1].lLockCost;
        }
        else
        {
            Debug.LogError("LockInfoDty不包含此cannontype::"+iLevel);
        }
        return 1;
    }

    //获得锁定Info iLevel=当前炮台等级iCannonType
    public static int GetLockInfo_Award(int iLevel)
    {
        // Same mapping and fallback, returning the lock award.
        if (LockInfoDty.ContainsKey(iLevel + 1))
        {
            return LockInfoDty[iLevel + 1].lLockAward;
        }
        else
        {
            Debug.LogError("LockInfoDty不包含此cannontype::" + iLevel);
        }
        return 1;
    }

    //设置房间最大Cannontype  根据服务器传过来的lMaxPrice设置
    private static void SetMaxCannontype(int RoomMaxPrice)
    {
        int key = GetLockInfo_LockLevel(RoomMaxPrice);
        if(key > 0)
        {
            // Reverses the iLevel + 1 mapping: a gun value found at lock level 5 sets cannon type
            // 4.
            RoomMaxCannontype_ = key - 1;
        }
        else
        {
            Debug.LogError("房间最大cannontype设置有误");
        }
    }

    //根据服务器传过来的lMinPrice设置
    private static void SetMinCannontype(int RoomMinPrice)
    {
        int key = GetLockInfo_LockLevel(RoomMinPrice);
        if (key > 0)
        {
            RoomMinCannontype_ = key - 1;
        }
        else
        {
            Debug.LogError("房间最小cannontype设置有误");
        }
    }
}
