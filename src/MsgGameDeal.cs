/*
 * Routes fish-game messages between the room connection and GameLogic. OnGameMessage switches on
 * the sub-command ID. For most IDs it compares the payload length with the marshalled size of the
 * expected struct, converts the bytes with DataConvert.BytesToStruct and passes the result to one
 * GameLogic.instance handler, often together with msgDelayTime. OnGameSceneMessage does the same
 * for the table-status snapshot. Outgoing messages go through ClientSendDataDo, which is gated by
 * CanSend and starts a delayed reconnect when the room socket is down. Awake must have set the
 * static instance before any static entry point runs.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using Object = UnityEngine.Object;

/// <summary>
/// A Unity component whose first copy becomes the shared instance; the static methods below reach
/// it through MsgGameDeal.instance.
/// </summary>
public class MsgGameDeal : MonoBehaviour
{
    /// <summary>
    /// Prefix for the length-mismatch log lines in OnGameMessage, so they can be filtered together
    /// in the console.
    /// </summary>
    const string TAG = "MsgGameDeal-> ";


    /// <summary>
    /// Set by the first Awake to run. StartReconnect, Changeconnect and ClientSendDataDo
    /// dereference it without a null check, so they must not be called before that Awake.
    /// </summary>
    public static MsgGameDeal instance;

    /// <summary>
    /// Start stamps this with Time.realtimeSinceStartup, which counts real seconds and ignores
    /// Time.timeScale.
    /// </summary>
    private float m_fLastCheckTime = 0;
    private float m_fCurTimeSinceStartUp = 0;
    private float m_fCheckInterval = 5;

    void Awake()
    {
        // Keeps the first registered component as instance. A second copy returns here and keeps
        // running, but nothing in this class reaches it.
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    void Start()
    {
        m_fLastCheckTime = Time.realtimeSinceStartup;
    }
    void FixedUpdate()
    {
    }
    /// <summary>
    /// Resolves the chair's user record through RoomView, then looks up the record for that user's
    /// ID. Returns false, after logging the exception message, only when one of the lookups throws;
    /// otherwise it returns true.
    /// </summary>
    public bool OnUserScore(ushort wChairID)
    {
        try
        {
            GlobalDef.TagUserData UserData = RoomView.GetUserData(wChairID);
            GlobalDef.TagUserData userdatacong = RoomView.GetTagUserData(UserData.dwUserID);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("OnUserScore>>>:"+ex.Message);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Forwards the departure to GameLogic with true as the second argument. Any exception is
    /// logged with the chair ID and swallowed, so the caller always gets true.
    /// </summary>
    public bool OnUserLeaveTable(ushort wChairID)
    {
        try
        {
            GameLogic.instance.Sub_OnUserLeaveTable(wChairID, true);
        }
        catch(System.Exception ex)
        {
            Debug.LogError("Error OnUserLeaveTable>>>chairid:"+ wChairID+"__"+ex);
        }
        return true;
    }

    //点击退出按钮，状态切换
    public void CBCloseClientDo()
    {
        // Cleared first so ClientSendDataDo refuses to send while the game data and socket are
        // torn down below.
        CanSend = false;


        
        // Game data is cleared before the room socket is closed, and both happen before the scene
        // change starts.
        GameLogic.instance.ClearData();
        GlobalUnits.Instance().CloseRoomLoginSocket();
        // The scene switch runs as a coroutine on this component so it can wait for the end of the
        // frame first.
        StartCoroutine(LoadScene());
    }
    /// <summary>
    /// Does something only when the current scene is GameScene.GAME; otherwise the coroutine ends
    /// without loading. It waits for the end of the current frame, then starts an asynchronous load
    /// of build index 3. No load mode is given, so the default single mode replaces the open
    /// scenes.
    /// </summary>
    IEnumerator LoadScene()
    {
        if (GameScene.CheckScene(GameScene.GAME))
        {
            yield return new WaitForEndOfFrame();
            
            SceneManager.LoadSceneAsync(3);
        }
    }
    /// <summary>
    /// Maps the server chair ID to the local view chair through RoomView. An exception is logged
    /// with Debug.Log rather than LogError, and every path returns true.
    /// </summary>
    public bool OnUserStatus(ushort wChairID, byte cbStatus)
    {
        try
        {
            int dqChairID = RoomView.SwitchViewChairID(wChairID);
        }
        catch(System.Exception ex)
        {
            Debug.Log("OnUserStatus>>>:"+ex.Message);
        }
        return true;
    }
    //状态为坐下的玩家进来创建
    public bool OnUserSitTable(ushort wChairID)
    {
        // A player object is created only while the game scene is loaded. In any other scene the
        // notification is dropped, but true is still returned.
        if(GameScene.CheckScene(GameScene.GAME))
            GameLogic.instance.PlayerEnter(wChairID);
        return true;
    }
    /// <summary>
    /// True when the payload cannot fill the struct: no buffer, or a declared size or buffer length
    /// below the struct's marshalled size. Example: for a 24-byte struct, wDataSize 20 gives true,
    /// while wDataSize 28 with a 28-byte buffer gives false.
    /// </summary>
    private static bool IsShortMessage(byte[] pBuffer, ushort wDataSize, Type type)
    {
        return pBuffer == null || wDataSize < DataConvert.GetStructSize(type) || pBuffer.Length < DataConvert.GetStructSize(type);
    }
    /// <summary>
    /// Dispatches one game sub-command. Most cases follow one pattern: when wDataSize differs from
    /// the expected struct size, log it with TAG; when IsShortMessage then reports the data too
    /// short, drop the message; otherwise convert it and pass it on. This means an oversized
    /// payload is still applied. Every case, including default, returns true, so the result does
    /// not tell the caller whether the ID was recognised.
    /// </summary>
    public bool OnGameMessage(ushort wSubCmdID, byte[] pBuffer, ushort wDataSize, float msgDelayTime)
    {
        switch (wSubCmdID)
        {
            case CMD_GameScene.SUB_S_CHANGE_SCENE:
                // No size check for this command. The buffer goes straight to BytesToStruct with
                // false as the third argument, so a short or null buffer reaches DataConvert as it
                // arrived.
                GameLogic.instance.Sub_ChangeScene((CMD_GameScene.CMD_S_Change_Scene)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Change_Scene), false));
                return true;
            case CMD_GameScene.SUB_S_BUY_BULLET_SUCCESS:
                {
                    // Worked case of the shared check: if the struct marshals to 16 bytes and
                    // wDataSize is 12, the mismatch is logged and IsShortMessage returns true, so
                    // nothing is applied. With wDataSize 20 and a 20-byte buffer, the mismatch is
                    // logged but the struct is still built and applied.
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Buy_Bullet_Success)))
                    {
                        Debug.Log(TAG + "游戏消息:买入子弹成功:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Buy_Bullet_Success))) return true;
                    }
                    // The buffer converted here may be longer than the struct when the check above
                    // only logged.
                    GameLogic.instance.Sub_BuyBulletOK((CMD_GameScene.CMD_S_Buy_Bullet_Success)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Buy_Bullet_Success), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_BUY_BULLET_FAILED:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Buy_Bullet_Failed)))
                    {
                        Debug.Log(TAG + "游戏消息:购买子弹失败:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Buy_Bullet_Failed))) return true;
                    }
                    // Failure replies are parsed the same way as success replies and go to a
                    // separate GameLogic handler.
                    GameLogic.instance.Sub_BuyBulletFail((CMD_GameScene.CMD_S_Buy_Bullet_Failed)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Buy_Bullet_Failed), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SYSTEM_ADD_SUCCESS:
                {
                    // Handled only while the game scene is loaded. In any other scene the message
                    // is neither size-checked nor parsed, yet true is returned.
                    if(GameScene.CheckScene(GameScene.GAME))
                    {
                        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_System_Add_Success)))
                        {
                            Debug.Log(TAG + "游戏消息:增加成功（充值系统赠送鱼币、云钻等）:数据长度异常:" + wDataSize);
                            if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_System_Add_Success))) return true;
                        }
                        GameLogic.instance.Sub_SystemAddSuccess((CMD_GameScene.CMD_S_System_Add_Success)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_System_Add_Success), true));
                    }
                    return true;
                }
            case CMD_GameScene.SUB_S_FIRE_FAILED:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Fire_Failed)))
                    {
                        Debug.Log(TAG + "游戏消息:发射子弹失败:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Fire_Failed))) return true;
                    }
                    // A fire failure is passed without msgDelayTime, unlike the spawn and item
                    // messages below.
                    GameLogic.instance.Sub_SendBulletFail((CMD_GameScene.CMD_S_Fire_Failed)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Fire_Failed), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_CHANGE_CANNON:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Change_Cannon)))
                    {
                        Debug.Log(TAG + "游戏消息:切换炮等级:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Change_Cannon))) return true;
                    }
                    // The cannon switch goes to GameLogic immediately, with no delay value.
                    GameLogic.instance.Sub_ChangeCannon((CMD_GameScene.CMD_S_Change_Cannon)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Change_Cannon), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_PATH_BIRD:
                {
                    {
                        if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Send_Path_Bird)))
                        {
                            Debug.Log(TAG + "游戏消息:新出现鱼:数据长度异常:" + wDataSize);
                            if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Send_Path_Bird))) return true;
                        }
                        // The fish-creation handler also receives msgDelayTime, as do several
                        // spawn, item and mini-game handlers further down.
                        GameLogic.instance.Sub_CreateOneFish((CMD_GameScene.CMD_S_Send_Path_Bird)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Path_Bird), true), msgDelayTime);
                    }
                    return true;
                }
            case CMD_GameScene.SUB_S_AUTO_FIRE:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_AutoFire)))
                    {
                        Debug.Log(TAG + "游戏消息:自动发炮:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_AutoFire))) return true;
                    }
                    GameLogic.instance.Sub_AutoFire((CMD_GameScene.CMD_S_AutoFire)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_AutoFire), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_BULLET:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Send_Bullet)))
                    {
                        Debug.Log(TAG + "游戏消息:发射子弹:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Send_Bullet))) return true;
                    }
                    GameLogic.instance.Sub_SendBulletOK((CMD_GameScene.CMD_S_Send_Bullet)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Bullet), true));
                    return true;
                }
            // Acknowledged without reading the payload or calling GameLogic.
            case CMD_GameScene.SUB_S_EXCHANGE_FISHSCORE:
                {
                    return true;
                }
            case CMD_GameScene.SUB_S_TIME_CHECK:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_TimeCheck)))
                    {
                        Debug.Log(TAG + "游戏消息:对时间:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_TimeCheck))) return true;
                    }
                    // Time-check replies pass only the parsed struct; msgDelayTime is not
                    // forwarded.
                    GameLogic.instance.Sub_TimeCheck((CMD_GameScene.CMD_S_TimeCheck)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_TimeCheck), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_ORDER_TIME_CHECK:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_OrderTimeCheck)))
                    {
                        Debug.Log(TAG + "游戏消息:强制对时:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_OrderTimeCheck))) return true;
                    }
                    // The forced time check is validated exactly like the ordinary time check
                    // above but goes to its own handler.
                    GameLogic.instance.Sub_OrderTimeCheck((CMD_GameScene.CMD_S_OrderTimeCheck)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_OrderTimeCheck), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_CATCH_BIRD_GROUP:
                {
                    // Parsed with no size check and with false as the third BytesToStruct
                    // argument, the same as SUB_S_CHANGE_SCENE.
                    GameLogic.instance.Sub_CatchBirdGroup((CMD_GameScene.CMD_S_Catch_Bird_Group)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Catch_Bird_Group), false));
                    return true;
                }
            case CMD_GameScene.SUB_S_ENERGY_CONNON:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Change_Energy_Connon)))
                    {
                        Debug.Log(TAG + "游戏消息:使用能量炮:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Change_Energy_Connon))) return true;
                    }
                    // The energy-cannon change is forwarded without msgDelayTime.
                    GameLogic.instance.Sub_ChangeEnergyCannon((CMD_GameScene.CMD_S_Change_Energy_Connon)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Change_Energy_Connon), true));
                    return true;
                }
            // The following cases are acknowledged with no handling. The speed-up result is
            // applied under SUB_S_FAST.
            case CMD_GameScene.CMD_S_Magnate_Bridge_Coming:
                {
                  
                    return true;
                }
            case CMD_GameScene.CMD_S_Magnate_Supply_All:
                {
                 
                    return true;
                }
            case CMD_GameScene.CMD_S_Magnate_Add_Score:
                {
                   
                    return true;
                }
            case CMD_GameScene.SUB_S_CANNON_LEVEL:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Cannon_Level)))
                    {
                        Debug.Log(TAG + "游戏消息:炮塔等级改变:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Cannon_Level))) return true;
                    }
                    // The cannon-level struct is checked against its own marshalled size,
                    // separately from the cannon switch in SUB_S_CHANGE_CANNON.
                    GameLogic.instance.Sub_ChangeCannonLevel((CMD_GameScene.CMD_S_Cannon_Level)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Cannon_Level), true));
                    return true;
                }
            //出现巨龙
            case CMD_GameScene.SUB_S_SEND_HUGE_DRAGON_BIRD:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Send_Huge_Dragon_Bird)))
                    {
                        Debug.Log(TAG + "游戏消息:出巨龙:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Send_Huge_Dragon_Bird))) return true;
                    }
                    // The large-fish spawn forwards msgDelayTime along with the parsed struct.
                    GameLogic.instance.Sub_SendHugeDragonBird((CMD_GameScene.CMD_S_Send_Huge_Dragon_Bird)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Huge_Dragon_Bird), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_FREEZE_FISH:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Freeze_Fish)))
                    {
                        Debug.Log(TAG + "游戏消息:冰冻道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Freeze_Fish))) return true;
                    }
                    // The freeze item's handler receives msgDelayTime together with the struct.
                    GameLogic.instance.Sub_FreezeFish((CMD_GameScene.CMD_S_Freeze_Fish)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Freeze_Fish), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_LCOKING_BIRD:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Locking_Fish)))
                    {
                        Debug.Log(TAG + "游戏消息:锁定大鱼:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Locking_Fish))) return true;
                    }
                    // The handler called here is Subs_LockingFish, spelled as it stands.
                    GameLogic.instance.Subs_LockingFish((CMD_GameScene.CMD_S_Locking_Fish)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Locking_Fish), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_MULTI_FIRE:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Multi_Fire)))
                    {
                        Debug.Log(TAG + "游戏消息:分身道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Multi_Fire))) return true;
                    }
                    // The multi-fire item is forwarded with msgDelayTime.
                    GameLogic.instance.Sub_MultiFire((CMD_GameScene.CMD_S_Multi_Fire)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Multi_Fire), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_POWER_BULLET:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Power_Bullet)))
                    {
                        Debug.Log(TAG + "游戏消息:无双能量道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Power_Bullet))) return true;
                    }
                    GameLogic.instance.Subs_PowerBullet((CMD_GameScene.CMD_S_Power_Bullet)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Power_Bullet), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_CALL_BOSS:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Call_Boss)))
                    {
                        Debug.Log(TAG + "游戏消息:召唤boss道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Call_Boss))) return true;
                    }
                    // The boss-call item is forwarded with msgDelayTime after the shared length
                    // check.
                    GameLogic.instance.Sub_CallBoss((CMD_GameScene.CMD_S_Call_Boss)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Call_Boss), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_ITEM_FAILED:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Item_FAILED)))
                    {
                        Debug.Log(TAG + "游戏消息:使用道具失败:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Item_FAILED))) return true;
                    }
                    // A failed item use is reported to Sub_PropFail without a delay value.
                    GameLogic.instance.Sub_PropFail((CMD_GameScene.CMD_S_Item_FAILED)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Item_FAILED), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_MISSION:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Send_Mission)))
                    {
                        Debug.Log(TAG + "游戏消息:任务:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Send_Mission))) return true;
                    }
                    // New missions are forwarded with msgDelayTime; completed missions in the next
                    // case are not.
                    GameLogic.instance.Sub_SendMission((CMD_GameScene.CMD_S_Send_Mission)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Mission), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_COMPULETE_MISSION:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Compulete_Mission)))
                    {
                        Debug.Log(TAG + "游戏消息:任务完成:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Compulete_Mission))) return true;
                    }
                    GameLogic.instance.Sub_CompuleteMission((CMD_GameScene.CMD_S_Compulete_Mission)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Compulete_Mission), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_UNLOCK_CANNON:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Unlock_Cannon)))
                    {
                        Debug.Log(TAG + "游戏消息:解锁炮台:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Unlock_Cannon))) return true;
                    }
                    GameLogic.instance.Sub_UnlockCannon((CMD_GameScene.CMD_S_Unlock_Cannon)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Unlock_Cannon), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_LEVEL_UP_SCORE:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Level_Up_Score)))
                    {
                        Debug.Log(TAG + "游戏消息:升级加鱼币:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Level_Up_Score))) return true;
                    }
                    GameLogic.instance.Sub_LevelUpScore((CMD_GameScene.CMD_S_Level_Up_Score)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Level_Up_Score), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_GROUP_BULLET:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Send_Group_Bullet)))
                    {
                        Debug.Log(TAG + "游戏消息:散弹:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Send_Group_Bullet))) return true;
                    }
                    // Group bullets carry msgDelayTime, unlike the single bullet in
                    // SUB_S_SEND_BULLET.
                    GameLogic.instance.Sub_SendGroupBullet((CMD_GameScene.CMD_S_Send_Group_Bullet)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Group_Bullet), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_DROP_DIAMOND_ITEM:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Drop_Diamond_Item)))
                    {
                        Debug.Log(TAG + "游戏消息:掉落道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Drop_Diamond_Item))) return true;
                    }
                    GameLogic.instance.Sub_DropItem((CMD_GameScene.CMD_S_Drop_Diamond_Item)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Drop_Diamond_Item), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_PATH_MIX_GROUP_BIRD:
                {
                    // No length check here, but unlike the other unchecked cases this one passes
                    // true as the third BytesToStruct argument.
                    GameLogic.instance.Sub_CreateMixGroupFish((CMD_GameScene.CMD_S_Send_Path_Mix_Group_Bird)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Path_Mix_Group_Bird),true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_RELIEF_GOLD:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Relief_Gold)))
                    {
                        Debug.Log(TAG + "游戏消息:救济金激活:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Relief_Gold))) return true;
                    }
                    // Activation of this relief gold passes msgDelayTime; the increase in
                    // SUB_S_ADD_RELIEF_GOLD does not.
                    GameLogic.instance.Sub_ReliefGold((CMD_GameScene.CMD_S_Relief_Gold)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Relief_Gold), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_ADD_RELIEF_GOLD:
{
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Add_Relief_Gold)))
                    {
                        Debug.Log(TAG + "游戏消息:增加救济金:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Add_Relief_Gold))) return true;
                    }
                    GameLogic.instance.Sub_AddReliefGold((CMD_GameScene.CMD_S_Add_Relief_Gold)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Add_Relief_Gold), true));
                    return true;
                }

            case CMD_GameScene.SUB_S_YULEI_FAILED:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_YuLei_Failed)))
                    {
                        Debug.Log(TAG + "游戏消息:使用鱼雷失败:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_YuLei_Failed))) return true;
                    }
                    // Failure and success of the item in the next cases are parsed into different
                    // structs and sent to different handlers.
                    GameLogic.instance.Sub_YuLeiFailed((CMD_GameScene.CMD_S_YuLei_Failed)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_YuLei_Failed), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_USE_YULEI:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Use_Yu_Lei)))
                    {
                        Debug.Log(TAG + "游戏消息:使用鱼雷成功:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Use_Yu_Lei))) return true;
                    }
                    GameLogic.instance.Sub_UseYuLei((CMD_GameScene.CMD_S_Use_Yu_Lei)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Use_Yu_Lei), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_DROP_YULEI:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Drop_YuLei)))
                    {
                        Debug.Log(TAG + "游戏消息:掉落鱼雷:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Drop_YuLei))) return true;
                    }
                    GameLogic.instance.Sub_DropYuLei((CMD_GameScene.CMD_S_Drop_YuLei)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Drop_YuLei), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_USE_YULEI_RESULT:
                {
                    // Parsed with no size check and with false as the third BytesToStruct
                    // argument.
                    GameLogic.instance.Sub_UseYuLeiResult((CMD_GameScene.CMD_S_Yu_Lei_Result)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Yu_Lei_Result), false));
                    return true;
                }
            case CMD_GameScene.SUB_S_SCENE_COMING:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Scene_Coming)))
                    {
                        Debug.Log(TAG + "游戏消息:即将切换场景:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Scene_Coming))) return true;
                    }
                    // The upcoming-scene notice is forwarded with msgDelayTime; the scene change
                    // itself, in SUB_S_CHANGE_SCENE, is not.
                    GameLogic.instance.Sub_SceneComming((CMD_GameScene.CMD_S_Scene_Coming)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Scene_Coming), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_USE_HAOJIAO:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Use_Hao_Jiao)))
                    {
                        Debug.Log(TAG + "游戏消息:使用号角:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Use_Hao_Jiao))) return true;
                    }
                    GameLogic.instance.Sub_UseHaoJiao((CMD_GameScene.CMD_S_Use_Hao_Jiao)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Use_Hao_Jiao), true));
                    return true;
                }
            // Acknowledged with no payload read and no handler call.
            case CMD_GameScene.CMD_S_HAO_JIAO_END:
                {
                    return true;
                }
            case CMD_GameScene.SUB_S_YULEI_SUCCES:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_YuLei_Succes)))
                    {
                        Debug.Log(TAG + "游戏消息:鱼雷请求成功:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_YuLei_Succes))) return true;
                    }
                    GameLogic.instance.Sub_YuLeiApplySucces((CMD_GameScene.CMD_S_YuLei_Succes)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_YuLei_Succes), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_STATUSFREE_FREEZE_BIRD:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_StatusFree_Freeze_Bird)))
                    {
                        Debug.Log(TAG + "游戏消息:场景消息中冰冻的鱼:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_StatusFree_Freeze_Bird))) return true;
                    }
                    // The frozen-fish data is forwarded with msgDelayTime.
                    GameLogic.instance.Sub_StatusfreeFreezeBird((CMD_GameScene.CMD_S_StatusFree_Freeze_Bird)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_StatusFree_Freeze_Bird), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_CANNCLE_POCHAN:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Canncle_Pochan)))
                    {
                        Debug.Log(TAG + "游戏消息:取消破产:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Canncle_Pochan))) return true;
                    }
                    GameLogic.instance.Sub_CannclePochan((CMD_GameScene.CMD_S_Canncle_Pochan)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Canncle_Pochan), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_HAOJIAO_FAILED:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Hao_Jiao_FAILED)))
                    {
                        Debug.Log(TAG + "游戏消息:号角失败:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Hao_Jiao_FAILED))) return true;
                    }
                    GameLogic.instance.Sub_HaoJiaoFailed((CMD_GameScene.CMD_S_Hao_Jiao_FAILED)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Hao_Jiao_FAILED), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_FAST:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Fast)))
                    {
                        Debug.Log(TAG + "游戏消息:极速道具:数据长度异常:" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Fast))) return true;
                    }
                    // The parsed struct and msgDelayTime go to Sub_Fast after the usual length
                    // check.
                    GameLogic.instance.Sub_Fast((CMD_GameScene.CMD_S_Fast)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Fast), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_SEND_COMBINE_BIRD_GROUP:
                {
                    Debug.Log(TAG + "游戏消息：组合线路鱼阵:wSubCmdID:" + wSubCmdID);
                    // Each group is logged with its sub-command ID, then parsed with no size check
                    // and with false as the third BytesToStruct argument.
                    GameLogic.instance.Sub_CreateGroupFish((CMD_GameScene.CMD_S_Send_Combine_Bird_Group)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Send_Combine_Bird_Group), false), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_CHANGE_VIP_PLUS:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Vip_Plus)))
                    {
                        Debug.Log(TAG + "游戏消息：Vip_Plus切换数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Vip_Plus))) return true;
                    }
                    GameLogic.instance.Sub_ChangeVipPlus((CMD_GameScene.CMD_S_Vip_Plus)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Vip_Plus), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_CHANGE_ROOM:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Need_Change_Room)))
                    {
                        Debug.Log(TAG + "游戏消息：新手房跳转数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Need_Change_Room))) return true;
                    }
                    // The room-change request goes to Sub_ChangeRoom with no delay value.
                    GameLogic.instance.Sub_ChangeRoom((CMD_GameScene.CMD_S_Need_Change_Room)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Need_Change_Room), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_DROP_RED_STAR:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Drop_Red_Star)))
                    {
                        Debug.Log(TAG + "游戏消息：炮塔消耗等级切换数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Drop_Red_Star))) return true;
                    }
                    GameLogic.instance.Sub_DropRedStar((CMD_GameScene.CMD_S_Drop_Red_Star)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Drop_Red_Star), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SIT_DOWN:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Sit_Down)))
                    {
                        Debug.Log(TAG + "游戏消息：其他玩家入座数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Sit_Down))) return true;
                    }
                    // Another player's seating goes through this message, separate from
                    // OnUserSitTable.
                    GameLogic.instance.Sub_PlayerSitDown((CMD_GameScene.CMD_S_Sit_Down)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Sit_Down), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_SMALL_GAME_SUPPORT:
                {
                    // Carries no struct; only the notification is forwarded.
                    GameLogic.instance.Sub_SmallGameSupport();
                    return true;
                }
            case CMD_GameScene.SUB_S_SMALL_GAME:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Small_Game_Trigger)))
                    {
                        Debug.Log(TAG + "游戏消息：触发小游戏数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Small_Game_Trigger))) return true;
                    }

                    // The trigger struct, the open result, and each stage of the mora game in the
                    // cases below all carry msgDelayTime to their handlers.
                    GameLogic.instance.Sub_SendSmallGame((CMD_GameScene.CMD_S_Small_Game_Trigger)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Small_Game_Trigger), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_SMALL_GAME_OPEN_RESULT:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Small_Game_Open_Result)))
                    {
                        Debug.Log(TAG + "游戏消息：小游戏开启结果数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Small_Game_Open_Result))) return true;
                    }
                    GameLogic.instance.Sub_SmallGameOpenResult((CMD_GameScene.CMD_S_Small_Game_Open_Result)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Small_Game_Open_Result), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_MORA_START:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Mora_Start)))
                    {
                        Debug.Log(TAG + "游戏消息：猜拳游戏开始数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Mora_Start))) return true;
                    }
                    GameLogic.instance.Sub_MoraStart((CMD_GameScene.CMD_S_Mora_Start)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Mora_Start), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_MORA_INNING:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Mora_Inning)))
                    {
                        Debug.Log(TAG + "游戏消息：当局开始猜拳数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Mora_Inning))) return true;
                    }
                    GameLogic.instance.Sub_MoraInning((CMD_GameScene.CMD_S_Mora_Inning)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Mora_Inning), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_MORA_INNING_RESULT:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Mora_Inning_Result)))
                    {
                        Debug.Log(TAG + "游戏消息：当局猜拳结果数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Mora_Inning_Result))) return true;
                    }
                    GameLogic.instance.Sub_MoraInningResult((CMD_GameScene.CMD_S_Mora_Inning_Result)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Mora_Inning_Result), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_MORA_END:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Mora_End)))
                    {
                        Debug.Log(TAG + "游戏消息：猜拳结束数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Mora_End))) return true;
                    }
                    GameLogic.instance.Sub_MoraEnd((CMD_GameScene.CMD_S_Mora_End)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Mora_End), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GETSHAREREWARD_RESULT:
                {
                    // No length check; the buffer is converted with true as the third
                    // BytesToStruct argument.
                    GameLogic.instance.Sub_GetShareRewardResult((CMD_GameScene.CMD_S_ShareRewardResult)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_ShareRewardResult),true));
                    return true;
                }
            case CMD_GameScene.SUB_S_CHAT:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Chat)))
                    {
                        Debug.Log(TAG + "游戏消息：聊天消息数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Chat))) return true;
                    }
                    // Chat messages are length-checked like the rest and passed without a delay
                    // value.
                    GameLogic.instance.Sub_Chat((CMD_GameScene.CMD_S_Chat)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Chat), true));
                    return true;
                }

            case CMD_GameScene.SUB_S_DROP_FESTIVAL_FRAGMENT:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Drop_Festival_Fragment)))
                    {
                        Debug.Log(TAG + "游戏消息：掉节日活动碎片数据长度异常：" + wDataSize);
                        // Unlike the other sized cases, any mismatch drops this message, so a
                        // longer-than-expected payload is not applied either.
                        return true;
                    }
                    GameLogic.instance.Sub_DropFestivalFragment((CMD_GameScene.CMD_S_Drop_Festival_Fragment)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Drop_Festival_Fragment), true));
                    return true;
                }
            case CMD_GameScene.SUB_S_LUCKY_POOL_START:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Lucky_Pool_Start)))
                    {
                        Debug.Log(TAG + "游戏消息：开启lucky暴击数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Lucky_Pool_Start))) return true;
                    }
                    // The start and end of this pool, in the next case, each use their own struct
                    // and both forward msgDelayTime.
                    GameLogic.instance.Sub_LuckyPoolStart((CMD_GameScene.CMD_S_Lucky_Pool_Start)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Lucky_Pool_Start), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_LUCKY_POOL_END:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Lucky_Pool_End)))
                    {
                        Debug.Log(TAG + "游戏消息：关闭lucky暴击数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Lucky_Pool_End))) return true;
                    }
                    GameLogic.instance.Sub_LuckyPoolEnd((CMD_GameScene.CMD_S_Lucky_Pool_End)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Lucky_Pool_End), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_POOL_PARAM:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Golden_Param)))
                    {
                        Debug.Log(TAG + "游戏消息：黄金鱼奖池数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Golden_Param))) return true;
                    }
                    GameLogic.instance.Sub_GoldenParam((CMD_GameScene.CMD_S_Golden_Param)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Golden_Param), true),msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_START:
                {
                    // The start and end raffle-config commands read no payload and forward only
                    // msgDelayTime. The list command between them in this switch parses its buffer
                    // without a size check.
                    GameLogic.instance.Sub_GoldenRaffleConfigStart(msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_LIST:
                {
                    GameLogic.instance.Sub_GoldenRaffleConfigList((CMD_GameScene.CMD_S_Golden_Raffle_Step)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Golden_Raffle_Step), false), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_END:
                {
                    GameLogic.instance.Sub_GoldenRaffleConfigEnd( msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_POOL_ADD:
                {
                    if(wDataSize!=DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Golden_Pool_Add)))
                    {
                        Debug.Log(TAG + "游戏消息：黄金鱼奖池增加数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Golden_Pool_Add))) return true;
                    }
                    // Pool increases are length-checked and forwarded with msgDelayTime.
                    GameLogic.instance.Sub_GoldenPoolAdd((CMD_GameScene.CMD_S_Golden_Pool_Add)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Golden_Pool_Add), true), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_GOLDEN_POOL_RAFFLE_RESULT:
                {
                    // The raffle result is parsed without a size check and with false as the third
                    // BytesToStruct argument.
                    GameLogic.instance.Sub_GoldenRaffleResult((CMD_GameScene.CMD_S_Golden_Raffle_Result)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Golden_Raffle_Result), false), msgDelayTime);
                    return true;
                }
            case CMD_GameScene.SUB_S_DROP_JIANGQUAN:
                {
                    if (wDataSize != DataConvert.GetStructSize(typeof(CMD_GameScene.CMD_S_Drop_JiangQuan)))
                    {
                        Debug.Log(TAG + "游戏消息：掉落奖券数据长度异常：" + wDataSize);
                        if (IsShortMessage(pBuffer, wDataSize, typeof(CMD_GameScene.CMD_S_Drop_JiangQuan))) return true;
                    }
                    // The handler called for this drop is Sub_DropRedpacket, as it stands, with
                    // msgDelayTime.
                    GameLogic.instance.Sub_DropRedpacket((CMD_GameScene.CMD_S_Drop_JiangQuan)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_Drop_JiangQuan), true), msgDelayTime);
                    return true;
                }
            // Unknown sub-command IDs are ignored and still reported as handled.
            default:
                return true;
        }
    }
    /// <summary>
    /// Handles the table snapshot for the current game status. GS_FREE and GS_PLAYING share one
    /// path, which reads the buffer as CMD_S_StatusFree without a size check and passes it to
    /// Sub_GameScene. Any other status is ignored. Every path returns true.
    /// </summary>
    public bool OnGameSceneMessage(byte cbGameStatus, bool bLookonOther, byte[] pBuffer, ushort wDatasize)
    {
        switch (cbGameStatus)
        {
            case CMD_GameScene.GS_FREE:
            case CMD_GameScene.GS_PLAYING:
                {
                    CMD_GameScene.CMD_S_StatusFree StatusFree = (CMD_GameScene.CMD_S_StatusFree)DataConvert.BytesToStruct(pBuffer, typeof(CMD_GameScene.CMD_S_StatusFree), false);
                    GameLogic.instance.Sub_GameScene(StatusFree);
                    return true;
                }
            default:
                return true;
        }
    }

    /// <summary>
    /// Gate for every outgoing message in ClientSendDataDo. It starts false, and this class sets it
    /// to false on exit and on a detected disconnect, so sending stays off until it is set to true
    /// again.
    /// </summary>
    public bool CanSend {
        get;
        set;
    } = false;

    /// <summary>
    /// Set to true by StartReconnect and to false by Changeconnect before the delayed reconnect
    /// runs, recording which of the two paths started it.
    /// </summary>
    public bool ReConnectState { get; set; } = false;
    /// <summary>
    /// Delay in seconds before DelayReconnect calls RoomConnectCtr.instance.Reconnect. It is
    /// measured with WaitForSeconds, so it scales with Time.timeScale.
    /// </summary>
    static float s_fReconnectWaitTime = 1;

    //客户端请求重连
    public static void StartReconnect()
    {
        // Tears down in this order: show the blocking notice, stop auto-fire, clear game data,
        // close the room socket, remove all fish, then flag the reconnect and schedule it. The
        // method returns at once; the reconnect happens after s_fReconnectWaitTime in
        // DelayReconnect.
        Debug.Log("房间连接已断开，尝试重连...");
        UIPublicPanelKeepOut.instance.Show("与服务器连接已断开，正在重连...",true);
        GameLogic.instance.CloseAutoFire();
        GameLogic.instance.ClearData();
        GlobalUnits.Instance().CloseRoomLoginSocket();
        FishCtr.instance.KillAllFish();
        MsgGameDeal.instance.ReConnectState = true;
        // StartCoroutine with a string finds the method by name, so renaming DelayReconnect breaks
        // this call without a compile error. The coroutine runs on the shared instance because
        // this method is static.
        MsgGameDeal.instance.StartCoroutine("DelayReconnect");
    }
    /// <summary>
    /// Waits s_fReconnectWaitTime seconds of scaled time, then asks RoomConnectCtr to reconnect.
    /// Deactivating the instance's GameObject before then stops the coroutine, and no reconnect is
    /// made.
    /// </summary>
    IEnumerator DelayReconnect()
    {
        yield return new WaitForSeconds(s_fReconnectWaitTime);
        RoomConnectCtr.instance.Reconnect();
    }
    //客户端其他权限重连
    public static void Changeconnect()
    {
        // The same teardown as StartReconnect, except that the room socket is not closed here and
        // ReConnectState is set to false.
        Debug.Log("房间连接已断开，尝试重连...");
        UIPublicPanelKeepOut.instance.Show("与服务器连接已断开，正在重连...",true);
        GameLogic.instance.CloseAutoFire();
        GameLogic.instance.ClearData();
        FishCtr.instance.KillAllFish();
        MsgGameDeal.instance.ReConnectState = false;
        MsgGameDeal.instance.StartCoroutine("DelayReconnect");
    }
    public static bool ClientSendDataDo(ushort wSubCmdID, System.Object obj = null)
    {
        // Returns false without sending while CanSend is off. This check runs before the socket
        // check, so a dropped socket does not start a reconnect while sending is disabled.
        if (!instance.CanSend)
        {
            return false;
        }
        if (!RoomView.m_RoomInstance.IsSocketConnected())
        {
            // CanSend is cleared before StartReconnect, so any sends made before the reconnect
            // completes return at the first check instead of starting more reconnects.
            MsgGameDeal.instance.CanSend = false;
            MsgGameDeal.StartReconnect();
            return false;
        }
        if (obj != null)
        {
            // The length sent is the marshalled size of obj cast to ushort, so it must stay below
            // 65536 bytes. obj must have a layout Marshal.SizeOf can measure, otherwise the call
            // throws.
            int objSize = System.Runtime.InteropServices.Marshal.SizeOf(obj);
            byte[] bytesArray = DataConvert.StructToBytes(obj);
            RoomView.m_RoomInstance.SendGameMessage(wSubCmdID, bytesArray, (ushort)objSize);
        }
        else
        {
            // With no payload object, only the sub-command ID is sent.
            RoomView.m_RoomInstance.SendGameMessage(wSubCmdID);
        }
        // True means the message was handed to SendGameMessage, not that the server received it.
        return true;
    }
}
