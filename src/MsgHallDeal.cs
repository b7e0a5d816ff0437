/*
 * Sends the hall client's requests to the login server and reacts to hall socket and login events.
 * Each Send method packs its arguments into a protocol struct and serializes it with
 * DataConvert.StructToBytes. It then hands the bytes, with a main and sub command, to a SendData
 * overload. The three short overloads drop the call while CanSend is false, and the four-argument
 * one sends through GlobalUnits.userLogin or, when that link is down, restarts the reconnect
 * coroutine. The login callbacks branch on the current UI scene to pick the panel that shows tips,
 * and they share the ReconnectState and CanSend flags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class MsgHallDeal : MonoBehaviour
{
    private const string TAG = "MsgHallDeal-> ";
    #region Singleton
    /// <summary>
    /// Set by the first Awake; a later copy returns early and leaves it unchanged, and nothing in
    /// this class clears it on destroy.
    /// </summary>
    public static MsgHallDeal instance = null;
    /// <summary>
    /// Delay in seconds that ReconnectHallSocket waits before asking LoginConnectCtr to reconnect;
    /// being static, it is shared by every instance.
    /// </summary>
    static float s_fReconnectWaitTime;
    #endregion
    #region 属性
    private WaitForSeconds m_wait2s = new WaitForSeconds(2);
    [HideInInspector]
    public bool m_bWaitCloseGame;
    [HideInInspector]
    public bool m_bWaitCloseHall;
    #endregion
    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }
    //用于socket连接失败
    public void SocketFailedDeal()
    {
        // Only the hall and start scenes get a tip; in any other scene a failed connect produces
        // no message here.
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
        {
            UIPlaza.instance.ShowTip("连接房间失败！");
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
        {
            UIPublicPanelTip.instance.Show("连接服务器失败，请检查网络或者稍后再试！", null, false);
        }
    }
    //用于socket连接被中断
    public void SocketInterruptDeal()
    {
        // In the room, auto-fire is turned off before the exit tip appears; scenes other than room
        // and hall show nothing.
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIRoom))
        {
            GameLogic.instance.CloseAutoFire();
            UICtr.instance.ShowTipErrorExit("网络连接中断！");
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
        {
            UIPlaza.instance.ShowTipErrorExit("网络连接中断！");
        }
    }
    void OutOfSizeCallBack()
    {
        // Scene tests here use CheckScene2 rather than CheckScene, and only the socket of the
        // matching scene is closed.
        if (GameScene.CheckScene2(GlobalDef.enCurUIScene.UIRoom))
        {
            if (!m_bWaitCloseGame)
            {
                Debug.Log("消息数量超限，关闭socket");
                GlobalUnits.Instance().CloseRoomLoginSocket();
                m_bWaitCloseGame = true;
            }
        }
        else if (GameScene.CheckScene2(GlobalDef.enCurUIScene.UIHall))
        {
            Debug.Log("OutOfSizeCallBack 关闭大厅socket");
            GlobalUnits.Instance().CloseUserLoginSocket();
            m_bWaitCloseHall = true;
        }
    }

    //用于延迟处理
    public void DelayDeal()
    {
        // In the room, closing is handed to MsgGameDeal.CBCloseClientDo; in the hall the player
        // leaves through UIPlaza.ExitHall; other scenes do nothing.
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIRoom))
        {
            Debug.Log("DataGameDeal DelayDeal");
            MsgGameDeal.instance.CBCloseClientDo();
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
        {
            UIPlaza.instance.ExitHall();
        }
    }
    #region 重连
    /// <summary>
    /// Waits s_fReconnectWaitTime seconds, then calls LoginConnectCtr.instance.Reconnect once; it
    /// does not loop or retry by itself.
    /// </summary>
    IEnumerator ReconnectHallSocket()
    {
        yield return new WaitForSeconds(s_fReconnectWaitTime);
        LoginConnectCtr.instance.Reconnect();
    }
    /// <summary>
    /// True while a reconnect started here is pending; OnHallLogonSuccess clears it, and
    /// OnHallLogonFail reads it to choose a fixed reconnect-failed message over the server's text.
    /// </summary>
    public static bool ReconnectState { set; get; }

    public void StartReconnect()
    {
        ReconnectState = true;
        // Started by name because Unity's StopCoroutine(string) only stops coroutines started with
        // the string overload, which StopReconnect depends on.
        StartCoroutine("ReconnectHallSocket");
    }

    public void StopReconnect()
    {
        ReconnectState = false;
        // Stops every pending ReconnectHallSocket on this behaviour, so a following StartReconnect
        // leaves a single wait running.
        StopCoroutine("ReconnectHallSocket");
    }
    #endregion
    /// <summary>
    /// Gate read by the three shorter SendData overloads only; the four-argument overload ignores
    /// it. OnHallLogonFail sets it false after a failure that was not a reconnect, in hall or room.
    /// </summary>
    public bool CanSend { get; set; }
    void SendData(ushort mainCmdID, ushort subCmdID)
    {
        if (!CanSend)
        {
            return;
        }
        // The payload is only the serialized current user ID, used by requests whose sole argument
        // is the user.
        byte[] data = DataConvert.StructToBytes(GlobalUnits.s_gUserData.dwUserID);
        SendData(mainCmdID, subCmdID, data, data.Length);
    }
    /// <summary>
    /// Sends the command with a null buffer and a size of 0, for requests that carry no body.
    /// </summary>
    void SendEmptyData(ushort mainCmdID, ushort subCmdID)
    {
        if (!CanSend)
        {
            return;
        }
        SendData(mainCmdID, subCmdID, null, 0);
    }
    void SendData(ushort mainCmdID, ushort subCmdID, byte[] bData)
    {
        if (!CanSend)
        {
            return;
        }
        // bData must not be null here, since its Length is read.
        SendData(mainCmdID, subCmdID, bData, bData.Length);
    }

    void SendData(ushort mainCmdID, ushort subCmdID, byte[] data, int dataSize)
    {
        // Sends only while the hall socket reports connected; dataSize is cast to ushort, so a
        // payload above 65535 bytes would wrap, e.g. 65536 becomes 0.
        if (GlobalUnits.userLogin.IsConnected())
        {
            GlobalUnits.userLogin.SendData(mainCmdID, subCmdID, data, (ushort)dataSize);
        }
        else
        {
            //走重连链路
            StopReconnect();
            // Because StopReconnect ran just before, repeated sends on a dead link keep restarting
            // one delayed reconnect instead of piling up several; the unsent message is not kept
            // for later.
            StartReconnect();
        }
    }

    #region 大厅登录

    public void OnHallLogonSuccess(GlobalFrame.TagGlobalUserData PhoneLogonData)
    {
        // Any pending reconnect counts as finished once the hall login succeeds.
        ReconnectState = false;
        // Today's midnight plus one day and one second, which is 00:00:01 of the following day
        // whatever the current time is.
        DataStorage.DateTimeShareNextDay = DateTime.Today.AddDays(1).AddSeconds(1);
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
        {
            // Only the start scene shows this loading panel; OnHallLogonFinish later replaces its
            // text or hides it.
            UIPublicPanelKeepOut.instance.Show("正在获取个人信息...", true);
        }
    }

    public void OnHallLogonFail(int errcode, string msg)
    {
        Debug.Log("MsgHallDeal-> OnHallLogonFail:大厅登录失败:" + errcode + "__" + msg);
        // Both sockets are closed before any UI choice is made, so a failed hall login ends room
        // and hall links alike.
        GlobalUnits.Instance().CloseRoomLoginSocket();
        GlobalUnits.Instance().CloseUserLoginSocket();

        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
        {
            UIPublicPanelKeepOut.instance.Hide();
            // msg must not be null, because Equals is called on it; when the server sent no text a
            // fixed failure tip is used instead.
            if (msg.Equals(string.Empty))
            {
                UIPublicPanelTip.instance.Show("登录失败！", null, false);
            }
            else
            {
                UIPublicPanelTip.instance.Show(msg, null, false);
            }
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
        {
            // A failure during a reconnect clears the flag and shows a fixed message, while
            // CanSend keeps its current value.
            if (ReconnectState)
            {
                ReconnectState = false;
                UIPlaza.instance.ShowTipErrorExit("连接服务器失败，请重新登录！");
            }
            else
            {
                // From here on the gated SendData overloads drop every request they receive.
                CanSend = false;
                UIPlaza.instance.ShowTipErrorExit(msg);
            }
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIRoom))
        {
            // Room auto-fire is stopped first, as in SocketInterruptDeal.
            GameLogic.instance.CloseAutoFire();
            if (ReconnectState)
            {
                ReconnectState = false;
                UICtr.instance.ShowTipErrorExit("连接服务器失败，请重新登录！");
            }
            else
            {
                CanSend = false;
                UICtr.instance.ShowTipErrorExit(msg);
            }
        }
    }

    //登录成功，跳转到游戏界面
    public void OnHallLogonFinish()
    {
        // The full request batch runs only when login finishes in the start scene; from any other
        // scene the finish hides the panel and asks for a gold update.
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
        {
            UIPublicPanelKeepOut.instance.Show("正在进入游戏...", true);
            Util.RecordLoginTime();
            // 登录成功以后 需要直接请求获得道具数量，其他请求道具信息在获取道具数量之后进行
            var PropInfo = new CMD_Plaza.CMD_GP_PropInfo();
            PropInfo.PropInfo = DataStorage.PropInfo;
            SendGetPropInfo(PropInfo);
            // 请求会员特权
            SendGetVipExperienceList();
            SendGetVipPlusConfig();
            SendGetPhoneGunlockConfig();
            SendGetUserFishParam();
            SendGetQianDaoConfig();

            SendGetMailList();

            //获取认证配置表
            SendGetProvingConfigContentList();
            // The two festival config requests go out only while Constant.s_bEnableFestival is on.
            if (Constant.s_bEnableFestival)
            {
                //春节活动配置
                SendGetFestivalConfig(GlobalDef.enFestivalType.enFtv_SpringDay);

                //元宵活动配置
                SendGetFestivalConfig(GlobalDef.enFestivalType.enFtv_YuanXiao);
            }

            //请求新手引导
            SendGetFresherGuide();
            // The QiRiLiBao config is requested only if cbHasQiRiLiBao is 1 and
            // TimeUtil.DayOffWithTimeStep of the register date is below 7: an offset of 6 sends
            // it, 7 does not.
            if (GlobalUnits.s_gUserData.cbHasQiRiLiBao == 1 && TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) < 7)
            {
                SendGetQiRiLiBaoConfig();
            }
        }
        else
        {
            UIPublicPanelKeepOut.instance.Hide(false);
            SendUpdateGold();
        }
        // Scene loading starts after all requests above are issued; LoadScene gets 3 when
        // AssetsLoadCtr.AssetLoaded is true and 2 otherwise.
        if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIStartScene))
        {
            if (AssetsLoadCtr.AssetLoaded)
            {
                StartCoroutine(UILogin.instance.LoadScene(3));
            }
            else
            {
                StartCoroutine(UILogin.instance.LoadScene(2));
            }
        }
    }

    #endregion
    #region 消息返回
    //保险柜信息改变通知
    public void BankStorgeChange(CMD_Plaza.CMD_GP_BankStorageGetResul pBankStorageGetResul)
    {
        // On lCode 0 the three balances are copied into the shared user data and the active scene
        // refreshes its gold and diamond display.
        if (pBankStorageGetResul.lCode == 0)
        {
            GlobalUnits.s_gUserData.lGameGold = pBankStorageGetResul.iScore;
            GlobalUnits.s_gUserData.lDiamond = pBankStorageGetResul.lDiamond;
            // The int cast narrows lMoney, so a value outside int range does not come through
            // intact.
            GlobalUnits.s_gUserData.lRedPackage = (int)pBankStorageGetResul.lMoney;

            if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
            {
                UIPlaza.instance.UpdateGoldAndDiamond();
            }
            else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIRoom))
            {
                GameLogic.instance.UpdateSelfGoldAndDiamondCount();
            }
        }
        else if (GameScene.CheckScene(GlobalDef.enCurUIScene.UIHall))
        {
            // A non-zero code is shown only in the hall and only when szDescribe decodes to
            // non-empty text; in the room it passes with no message.
            string strRes = DataConvert.ByteToString(pBankStorageGetResul.szDescribe, true);
            if (strRes.Length > 0)
            {
                UIPlaza.instance.ShowTip(strRes);
            }
        }
    }
    #endregion
    //===========================================发送消息============================================//
    #region 营销活动
    //请求活动配置
    public void SendGetFestivalConfig(GlobalDef.enFestivalType festivalType)
    {
        var pFestivalConfig = new CMD_Plaza.CMD_GP_FestivalConfig();
        // The enum value itself is used as the activity ID, cast to ushort.
        pFestivalConfig.wFestivalActivitiesID = (ushort)festivalType;

        byte[] data = DataConvert.StructToBytes(pFestivalConfig);
        SendData(GlobalDef.MDM_GP_SYSTEM, CMD_Plaza.SUB_GP_FESTIVAL_ACTIVITIES_CONFIG, data);
    }
    #endregion
    #region 请求排行榜数据
    //请求排行榜数据
    public void SendGetRankingList(CMD_Plaza.enTopType enTopType, ushort uStartIndex)
    {
        var pTopInfoList = new CMD_Plaza.CMD_GP_GetTopInfoList();
        pTopInfoList.wType = (ushort)enTopType;
        // Start index of the requested slice of the ranking list, sent with the list type.
        pTopInfoList.wStartIndex = uStartIndex;

        byte[] data = DataConvert.StructToBytes(pTopInfoList);
        SendData(GlobalDef.MDM_GF_TOP_INFO, CMD_Plaza.SUB_GP_TOP_INFO, data);
    }
    #endregion
    #region 签到
    //请求签到的配置
    public void SendGetQianDaoConfig()
    {
        // Uses the user-ID payload overload, as do the next two sign-in requests.
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_REQ_QIANDAO_CONFIG);
    }

    //请求领取签到奖励
    public void SendGetQianDao()
    {
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_REQ_QIANDAO);
    }

    //请求领取连续签到奖励
    public void SendGetQianDaoLX()
    {
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_REQ_QIANDAOLX);
    }

    //请求领取累计签到奖励
    public void SendGetQianDaoLJ(uint uDay)
    {
        // Unlike the other sign-in requests, this one sends an explicit struct carrying both the
        // user ID and the chosen day.
        CMD_Plaza.CMD_GP_PhoneReqQianDaoLJ pPhoneReqQianDaoLJ = new CMD_Plaza.CMD_GP_PhoneReqQianDaoLJ();
        pPhoneReqQianDaoLJ.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        pPhoneReqQianDaoLJ.dwDay = uDay;
        byte[] data = DataConvert.StructToBytes(pPhoneReqQianDaoLJ);
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_REQ_QIANDAOLJ, data);
    }
    #endregion
    #region 通知获取登录月卡奖励
    //通知获取登录月卡奖励
    public void SendGetYueKaLogonReward()
    {
        // Sent with no body, unlike the user-ID payload that most requests here carry.
        SendEmptyData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_YUEKA_LOGON_REWARD);
    }
    #endregion
    #region Vip配置
    //手机端请求Vip配置
    public void SendGetVipPlusConfig()
    {
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_REQ_VIP_CONFIG);
    }
    #endregion
    #region 头像解锁
    //请求解锁头像配置
    public void SendGetPhoneGunlockConfig()
    {
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_REQ_GUNLOCK_CONFIG);
    }

    //请求快速解锁
    public void SendPhoneReqQuickUnlock(ushort uServerID)
    {
        var pPhoneReqUnlock = new CMD_Plaza.CMD_GP_PhoneReqUnlock();
        pPhoneReqUnlock.wServerID = uServerID;
        byte[] data = DataConvert.StructToBytes(pPhoneReqUnlock);
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_REQ_QUICK_UNLOCK, data);
    }
    #endregion
    #region 会员体验
    //请求会员体验列表
    public void SendGetVipExperienceList()
    {
        // Passes its command pair as literals through the user-ID overload; it is also sent in the
        // login batch.
        SendData(1, 309);
    }
    #endregion
    #region 获得福利
    //钻石兑换金币
    public void SendGetDiamondGoldExchangeList()
    {
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_PHONE_REQ_DIAMOND_GOLD_LIST);
    }

    //分享微信
    public void SendGetShareReward(string sOpenID, string sPhoneCode)
    {
        var pShareReward = new CMD_Plaza.CMD_GP_GetShareReward();
        // Both strings are converted to bytes and fitted to the lengths given by
        // Define.MAX_WX_OPENID and Define.PHONE_MOBILE_MAXLENGTH before serializing.
        pShareReward.szOpenID = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(sOpenID), Define.MAX_WX_OPENID);
        pShareReward.szMobileCode = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(sPhoneCode), Define.PHONE_MOBILE_MAXLENGTH);
        byte[] data = DataConvert.StructToBytes(pShareReward);
        SendData(GlobalDef.MDM_GP_USER, CMD_Plaza.SUB_GP_GET_SHARE_REWARD, data);
    }
    #endregion

    //鱼玩法相关
    #region 鱼玩法相关
    //登录完成请求用户鱼玩法参数 
    public void SendGetUserFishParam()
    {
        // The user ID is serialized as an int here, where SendData(main, sub) serializes dwUserID
        // as it stands.
        byte[] data = DataConvert.StructToBytes((int)GlobalUnits.s_gUserData.dwUserID);
        SendData(4, GlobalDef.SUB_GP_GET_USER_FISH_PARAM, data);
    }


    public void SendGetVipReward(uint uVipLevel)
    {
        // Only the VIP level goes in this struct; no user ID is added.
        CMD_Plaza.CMD_GP_GetVipReward sd = new CMD_Plaza.CMD_GP_GetVipReward();
        sd.dwVipLevel = uVipLevel;
        byte[] data = DataConvert.StructToBytes(sd);
        SendData(4, CMD_Plaza.SUB_GP_VIP_REWARD, data);
    }

    // start--------------保险柜相关---------------
    public void SendRefreshBank()
    {
        SendData(4, CMD_Plaza.SUB_GP_PHONE_BANK_REFRESH);
    }
    // end--------------保险柜相关---------------



    //获取起航礼包的配置
    public void SendGetQiRiLiBaoConfig()
    {
        SendData(4, CMD_Plaza.SUB_GP_GET_FRESHER_QIRI_CONFIG);
    }

    //领取起航礼包
    public void SendGetQiRiLiBao(int nDay)
    {
        Debug.Log("领取起航礼包");
        CMD_Plaza.CMD_GP_GetFresherQiRi sd = new CMD_Plaza.CMD_GP_GetFresherQiRi();
        // User ID and day number travel together in one struct.
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd.nDay = nDay;
        SendData(4, CMD_Plaza.SUB_GP_GET_FRESHER_QIRI, DataConvert.StructToBytes(sd));
    }

    //获取起航礼包的引导
    public void SendGetFresherGuide()
    {
        CMD_Plaza.CMD_GP_GetFresherGuide sd = new CMD_Plaza.CMD_GP_GetFresherGuide();
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        SendData(4, CMD_Plaza.SUB_GP_GET_FRESHER_GUIDE, DataConvert.StructToBytes(sd));
    }
    //修改引导数值
    public void SendUpdateFresherGuide(int nFishGuideNew, int nFishGuide1, int nFishGuide2, int nFishGuide3)
    {
        // All four guide values are written on every call; there is no way to send just one of
        // them.
        CMD_Plaza.CMD_GP_ModifyFresherGuide sd = new CMD_Plaza.CMD_GP_ModifyFresherGuide();
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd.nFishGuideNew = nFishGuideNew;
        sd.nFishGuide1 = nFishGuide1;
        sd.nFishGuide2 = nFishGuide2;
        sd.nFishGuide3 = nFishGuide3;
        SendData(4, CMD_Plaza.SUB_GP_SET_FRESHER_GUIDE, DataConvert.StructToBytes(sd));
    }

    #endregion
    #region 大厅通知中心服务器更新玩家数据
    //通知中心服务器更新玩家数据
    public void SendUpdateGold()
    {
        // Sent with the user-ID payload; OnHallLogonFinish calls it when login finishes outside
        // the start scene.
        SendData(GlobalDef.MDM_GP_IPSERVER, CMD_Plaza.SUB_GP_SERVER_UPDATE_USER_GOLD);
    }
    #endregion
    #region 保险柜
    //存到保险柜
    public void SafeBoxSave(long lGold)
    {
        CMD_Plaza.CMD_GP_BankStorage sd = new CMD_Plaza.CMD_GP_BankStorage();
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        // lGold is the amount moved into the safe box.
        sd.iStorageValue = lGold;
        byte[] data = DataConvert.StructToBytes(sd);
        SendData(CMD_Plaza.MDM_GP_BANK, CMD_Plaza.SUB_GP_BANK_STORAGE, data);
    }

    //从保险柜拿出
    public void SafeBoxGet(long lGold, string sPwd)
    {
        CMD_Plaza.CMD_GP_BankGet sd = new CMD_Plaza.CMD_GP_BankGet();
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd.iGetValue = lGold;
        // The password is passed through MD5Help.GetMD5Code1, converted to bytes and fitted to 33
        // bytes; the plain password itself is not placed in the struct.
        byte[] pwd = DataConvert.StringToByte(MD5Help.GetMD5Code1(sPwd));
        sd.szInsurePass = DataConvert.GetFixLengByteGroup(pwd, 33);
        byte[] data = DataConvert.StructToBytes(sd);
        SendData(CMD_Plaza.MDM_GP_BANK, CMD_Plaza.SUB_GP_BANK_GET, data);
    }
    #endregion
    #region 好友
    //请求好友列表
    public void SendGetFriendList()
    {
        // The friend requests in this region pass numeric command pairs; this one carries no body.
        SendEmptyData(11, 300);
    }

    //添加好友
    public void SendFriendAdd(uint nFriendId, byte[] cbData)
    {
        var pFriendAdd = new CMD_Plaza.CMD_GP_FriendAdd();
        pFriendAdd.dwFriendID = nFriendId;
        // cbData is fitted to 33 bytes for szProvingString.
        pFriendAdd.szProvingString = DataConvert.GetFixLengByteGroup(cbData, 33);
        byte[] data = DataConvert.StructToBytes(pFriendAdd);
        SendData(11, 301, data);
    }

    //删除好友
    public void SendFriendDelete(uint nFriendId)
    {
        var pFriendDelete = new CMD_Plaza.CMD_GP_FriendDelete();
        pFriendDelete.dwFriendID = nFriendId;
        byte[] data = DataConvert.StructToBytes(pFriendDelete);
        SendData(11, 302, data);
    }

    //给好友点赞
    public void SendFriendLikes(uint nFriendId)
    {
        var pFriendLikes = new CMD_Plaza.CMD_GP_FriendLikes();
        pFriendLikes.dwFriendID = nFriendId;
        byte[] data = DataConvert.StructToBytes(pFriendLikes);
        SendData(11, 303, data);
    }

    //给好友发消息
    public void SendSendFriendMsg(int nFriendId, string sMsg)
    {
        byte[] msg = DataConvert.StringToByte(sMsg);
        var pFriendMsg = new CMD_Plaza.CMD_GP_FriendMSG();
        pFriendMsg.dwFriendID = (uint)nFriendId;
        // wChatLength holds the byte count of the encoded text, taken before it is fitted to the
        // 1024-byte field; the ushort cast wraps above 65535.
        pFriendMsg.wChatLength = (ushort)msg.Length;
        pFriendMsg.szChatMessage = DataConvert.GetFixLengByteGroup(msg, 1024);
        byte[] data = DataConvert.StructToBytes(pFriendMsg);
        SendData(11, 304, data);
    }

    //搜索好友
    public void SendSearchFriend(uint uFriendId)
    {
        var pFriendSearch = new CMD_Plaza.CMD_GP_FriendSearch();
        // The search key is placed in dwGameID of the struct.
        pFriendSearch.dwGameID = uFriendId;
        byte[] data = DataConvert.StructToBytes(pFriendSearch);
        SendData(11, 305, data);
    }

    //随机好友
    public void SendRandFriend()
    {
        SendEmptyData(11, 306);
    }

    //请求好友验证列表
    public void SendGetFriendProvingList()
    {
        SendEmptyData(11, 307);
    }

    //请求验证配置内容列表
    public void SendGetProvingConfigContentList()
    {
        // Also sent from OnHallLogonFinish on every start-scene login.
        SendEmptyData(11, 309);
    }

    //处理好友验证
    public void SendFriendProving(uint uFriendID, ushort wType, ushort wAllFlag)
    {
        var pFriendProving = new CMD_Plaza.CMD_GP_FriendProving();
        pFriendProving.dwFriendID = uFriendID;
        pFriendProving.wType = wType;
        pFriendProving.wAllFlag = wAllFlag;
        byte[] data = DataConvert.StructToBytes(pFriendProving);
        SendData(11, 308, data);
    }
    #endregion
    #region 邮件
    //请求邮件列表
    public void SendGetMailList()
    {
        // Also sent in the login batch by OnHallLogonFinish.
        SendData(12, 300);
    }

    //赠送金币邮件
    public void SendFreeGoldMail(uint uRecvUserID)
    {
        // Sends prop ID 0 with a count of 1000 as mail type 2 through SendMail.
        uint uPropID = 0;
        uint uPropCount = 1000;
        SendMail(uRecvUserID, 2, uPropID, uPropCount, string.Empty, string.Empty);
    }

    //赠送鱼雷邮件
    public void SendYuLeiMail(uint uRecvUserID, uint uPropID, uint uPropCount)
    {
        SendMail(uRecvUserID, 3, uPropID, uPropCount, string.Empty, string.Empty);
    }

    //发送邮件
    public void SendMail(uint uRecvUserID, ushort uMailType, uint uPropID, uint uPropCount, string sTitle, string sContent)
    {
        // Four item slots are allocated but only slot 0 is filled, and wItemCount reports one
        // item.
        GlobalDef.tagPropItemInfo[] propItems = new GlobalDef.tagPropItemInfo[4];
        propItems[0].dwPropID = uPropID;
        propItems[0].dwCount = uPropCount;
        var pMailSend = new CMD_Plaza.CMD_GP_UserMailSend();
        pMailSend.dwRecvUserID = uRecvUserID;
        pMailSend.wType = uMailType;
        pMailSend.wItemCount = 1;
        pMailSend.PropItem = propItems;
        pMailSend.szMailTitle = new byte[21];
        pMailSend.szMailContant = new byte[256];
        byte[] data = DataConvert.StructToBytes(pMailSend);
        SendData(12, 301, data);
    }

    //阅读邮件
    public void SendMailRead(uint uMailID, ushort uMailType)
    {
        // Read, take-item and delete requests share this struct and differ only in the
        // sub-command.
        var pMailRead = new CMD_Plaza.CMD_GP_UserMailRead();
        pMailRead.dwID = uMailID;
        pMailRead.wType = uMailType;
        byte[] data = DataConvert.StructToBytes(pMailRead);
        SendData(12, 302, data);
    }

    //领取邮件道具
    public void SendMailGetProp(uint uMailID, ushort uMailType)
    {
        var pMailRead = new CMD_Plaza.CMD_GP_UserMailRead();
        pMailRead.dwID = uMailID;
        pMailRead.wType = uMailType;
        byte[] data = DataConvert.StructToBytes(pMailRead);
        SendData(12, 303, data);
    }

    //删除邮件
    public void SendMailDelete(uint uMailID, ushort uMailType)
    {
        var pMailRead = new CMD_Plaza.CMD_GP_UserMailRead();
        pMailRead.dwID = uMailID;
        pMailRead.wType = uMailType;
        byte[] data = DataConvert.StructToBytes(pMailRead);
        SendData(12, 304, data);
    }

    //删除所有邮件
    public void SendMailDeleteAll()
    {
        Debug.Log("删除所有邮件");
        SendData(12, 305);
    }
    #endregion
    #region 红包
    //请求红包列表
    public void SendGetRedPacketList()
    {
        // While Constant.s_bCancelRedPacket is set the request is skipped with no notice to the
        // caller.
        if (Constant.s_bCancelRedPacket)
        {
            return;
        }
        SendData(13, 300);
    }

    //解锁红包
    public void SendUnlockRedPacket(uint uRedPacketID)
    {
        if (Constant.s_bCancelRedPacket)
        {
            return;
        }
        var pRedPacketsUnLock = new CMD_Plaza.CMD_GP_RedPacketsUnLock();
        pRedPacketsUnLock.dwID = uRedPacketID;
        byte[] data = DataConvert.StructToBytes(pRedPacketsUnLock);
        SendData(13, 301, data);
    }

    //用钻石解锁红包
    public void SendUnlockRedPacketByDiamond(uint uRedPacketID)
    {
        var pRedPacketsUnLock = new CMD_Plaza.CMD_GP_RedPacketsUnLock();
        pRedPacketsUnLock.dwID = uRedPacketID;
        byte[] data = DataConvert.StructToBytes(pRedPacketsUnLock);
        SendData(13, 304, data);
    }

    //打开红包
    public void SendOpenRedPacket(uint uRedPacketID)
    {
        if (Constant.s_bCancelRedPacket)
        {
            return;
        }
        var pRedPacketsOpen = new CMD_Plaza.CMD_GP_RedPacketsOpen();
        pRedPacketsOpen.dwID = uRedPacketID;
        byte[] data = DataConvert.StructToBytes(pRedPacketsOpen);
        SendData(13, 302, data);
    }
    #endregion
    #region 背包|商城|道具相关处理
    //请求道具列表
    public void SendGetUserPropList()
    {
        // User ID serialized as int, as in SendGetUserFishParam.
        byte[] data = DataConvert.StructToBytes((int)GlobalUnits.s_gUserData.dwUserID);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_PROP_QUERY, data);
    }

    public void SendGetPropInfo(CMD_Plaza.CMD_GP_PropInfo PropInfo)
    {
        byte[] data = DataConvert.StructToBytes(PropInfo as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_PROP_INFO, data);
    }

    //使用道具
    public void SendUserPropLargess(uint uPropID, uint uLargessCount, uint uToUserID)
    {
        CMD_Plaza.CMD_GP_UserPropLargess sd = new CMD_Plaza.CMD_GP_UserPropLargess();
        sd.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd.dwPropID = uPropID;
        // Both sender and receiver statuses are marked as in use.
        sd.dwPropStatus = (uint)CMD_Plaza.enPROP_STATUS.PROP_IN_USE;
        sd.dwLargessPropCount = uLargessCount;
        sd.dwToUserID = uToUserID;
        sd.dwToPropStatus = (uint)CMD_Plaza.enPROP_STATUS.PROP_IN_USE;
        sd.wKindID = Define.KIND_ID;
        sd.wRoomID = 0;  // 大厅中使用道具
        byte[] data = DataConvert.StructToBytes(sd as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_LARGESS, data);
    }

    /// <summary>
    /// Overload for callers that fill the struct themselves, including wRoomID.
    /// </summary>
    public void SendUserPropLargess(CMD_Plaza.CMD_GP_UserPropLargess UserPropLargess)
    {
        byte[] data = DataConvert.StructToBytes(UserPropLargess as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_LARGESS, data);
    }

    //卖掉道具
    public void SendUserPropSaleSys(CMD_Plaza.CMD_GP_UserPropSaleSys UserPropSaleSys)
    {
        byte[] data = DataConvert.StructToBytes(UserPropSaleSys as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_SALE_SYS, data);
    }

    //礼物兑换 通知服务器开始兑换
    public void SendUserPropUse(CMD_Plaza.CMD_GP_UserPropUse UserPropUse)
    {
        byte[] data = DataConvert.StructToBytes(UserPropUse as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_USE, data);
    }

    //礼物兑换 将兑换的道具进行消耗处理
    public void SendUserPropCost(CMD_Plaza.CMD_GP_UserPropCost UserPropCost)
    {
        byte[] data = DataConvert.StructToBytes(UserPropCost as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_USE_COST, data);
    }

    //购买道具
    public void SendUserPropBuySys(uint uPropID, uint uPropCount, long lTotalCostDiamond)
    {
        CMD_Plaza.CMD_GP_UserPropBuySys sd1 = new CMD_Plaza.CMD_GP_UserPropBuySys();
        sd1.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd1.dwBuyTypeCount = 1;//一次只能买一种道具
        GlobalDef.tagPropBuySys sd2 = new GlobalDef.tagPropBuySys();
        sd2.dwPropID = uPropID;
        sd2.dwBuyCount = uPropCount;
        sd2.dwPropStatus = (uint)CMD_Plaza.enPROP_STATUS.PROP_NORMAL;
        sd2.nCostDiamond = lTotalCostDiamond;
        byte[] bsd1 = DataConvert.StructToBytes(sd1);
        byte[] bsd2 = DataConvert.StructToBytes(sd2);
        byte[] bsd = new byte[bsd1.Length + bsd2.Length];
        Array.Copy(bsd1, bsd, bsd1.Length);
        Array.Copy(bsd2, 0, bsd, bsd1.Length, bsd2.Length);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_BUY_SYS, bsd);
    }

    //用金币购买道具
    public void SendUserPropBuySysByGold(uint uPropID, uint uPropCount, long lTotalCostGold)
    {
        CMD_Plaza.CMD_GP_UserPropBuySysByGold sd1 = new CMD_Plaza.CMD_GP_UserPropBuySysByGold();
        sd1.dwUserID = GlobalUnits.s_gUserData.dwUserID;
        sd1.dwBuyTypeCount = 1;//一次只能买一种道具
        GlobalDef.tagPropBuySys sd2 = new GlobalDef.tagPropBuySys();
        sd2.dwPropID = uPropID;
        sd2.dwBuyCount = uPropCount;
        sd2.dwPropStatus = (uint)CMD_Plaza.enPROP_STATUS.PROP_NORMAL;
        // The gold cost is written into the nCostDiamond field, because this path reuses
        // tagPropBuySys.
        sd2.nCostDiamond = lTotalCostGold;
        byte[] bsd1 = DataConvert.StructToBytes(sd1);
        byte[] bsd2 = DataConvert.StructToBytes(sd2);
        byte[] bsd = new byte[bsd1.Length + bsd2.Length];
        Array.Copy(bsd1, bsd, bsd1.Length);
        Array.Copy(bsd2, 0, bsd, bsd1.Length, bsd2.Length);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_BUY_SYS_BY_GOLD, bsd);
    }

    //添加道具
    public void SendUserPropAdd(CMD_Plaza.CMD_GP_UserPropAdd UserPropAdd)
    {
        byte[] data = DataConvert.StructToBytes(UserPropAdd as object);
        SendData(GlobalDef.MDM_GP_PROP_SERVICE, GlobalDef.SUB_GP_USER_PROP_ADD, data);
    }
    #endregion

}
