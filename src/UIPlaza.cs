/*
 * Runs the main hall screen that a player reaches after login and returns to from the game. Awake
 * attaches the hall's panel controllers to this object, finds the festival, QiRi and "more"
 * buttons by child path, and routes every click into OnClick or OnClickDo. Start then chooses one
 * of two pop-up chains. A fresh login walks ShowListPanel, where each panel's hide callback
 * re-enters the chain. A return from elsewhere runs ShowListPanel2, which stops at the first panel
 * it opens. Timers started with Invoke and InvokeRepeating refresh the festival buttons, the QiRi
 * countdown, the auto-hiding pop-up panel and the random button animations, while ExitHall and
 * LoadTable leave the hall through async scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using LitJson;

public class UIPlaza : MonoBehaviour {
    private const string TAG = "UIPlaza-> ";

    /// <summary>
    /// Set in Awake to the newest hall and never cleared here. Other code reaches the hall through
    /// it; for example, the prompt in ShowShiMingRenZheng calls instance.ExitHall.
    /// </summary>
    public static UIPlaza instance = null;
    public static bool m_bErrorLogin = false;
    /// <summary>
    /// 房间列表
    /// </summary>
    private List<GlobalDef.TagGameServer> roomList = new List<GlobalDef.TagGameServer>();
    /// <summary>
    /// 退出按钮
    /// </summary>
    public GameObject btnTipExit = null;
    /// <summary>
    /// 设置按钮
    /// </summary>
    public GameObject btnSet = null;
    /// <summary>
    /// 签到按钮
    /// </summary>
    public GameObject m_goBtnQianDao = null;
    /// <summary>
    /// Assigned in the Inspector. The other dot images are found by the child name "ImageDot" in
    /// Awake.
    /// </summary>
    public GameObject m_goBtnQianDaoDot = null;
    /// <summary>
    /// 客服按钮
    /// </summary>
    public GameObject m_goBtnKefu = null;
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public GameObject m_goBtnHelp = null;
    /// <summary>
    /// 公告按钮
    /// </summary>
    public GameObject m_goBtnNotice = null;
    /// <summary>
    /// 邮件按钮
    /// </summary>
    public GameObject m_goBtnMail = null;
    /// <summary>
    /// The private references from here down are resolved in Awake by child path, under the mail
    /// button, PanelMain/PanelSettingBtns or the "more" panel. A missing child leaves a null that
    /// makes Awake throw on the next member access.
    /// </summary>
    private GameObject m_goBtnMailDot = null;
    private RectTransform m_rtrPanelSetting = null;
    private Transform m_trPanelRuiGou = null;
    private Button m_btnRuiGou = null;
    private GameObject m_goBtnRuiGouDot = null;
    private Transform m_trPanelYuanXiao = null;
    private Button m_btnYuanXiao = null;
    private GameObject m_goBtnYuanXiaoDot = null;
    private Transform m_rtrPanelQiRi = null;
    private Button m_btnQiRi = null;
    private GameObject m_goBtnQiRiDot = null;
    private Text m_txBtnQiRiTimeDone = null;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public GameObject m_btnQuickStart = null;
    /// <summary>
    /// 分享
    /// </summary>
    private Button m_btnShare = null;
    /// <summary>
    /// 更多
    /// </summary>
    public Transform m_trPanelBtnMore = null;
    /// <summary>
    /// 更多面板
    /// </summary>
    public Transform m_trPanelPopBtns = null;
    /// <summary>
    /// 显示的更多按钮
    /// </summary>
    private Button m_btnMoreShow = null;
    /// <summary>
    /// 隐藏更多按钮
    /// </summary>
    private Button m_btnMoreHide = null;
    private GameObject m_goBtnMoreDot = null;
    /// <summary>
    /// 自动隐藏弹出按钮的时间
    /// </summary>
    private float m_fPopBtnsAutoHide = 8;
    /// <summary>
    /// 当前弹出背景展示面板列表ID
    /// </summary>
    private int m_nNowPanelID = 0;
    /// <summary>
    /// 最大显示面板数量
    /// </summary>
    private int m_nMaxShowPanelCount = 4;
    /// <summary>
    /// 实际已显示面板数量
    /// </summary>
    private int m_nRealShowedCount = 0;
    /// <summary>
    /// 当前弹出背景展示面板列表ID
    /// </summary>
    private int m_nNowPanelID2 = 0;
    /// <summary>
    /// 最大显示面板数量
    /// </summary>
    private int m_nMaxShowPanelCount2 = 4;
    /// <summary>
    /// 实际已显示面板数量
    /// </summary>
    private int m_nRealShowedCount2 = 0;
    /// <summary>
    /// Counters read by CreateAMail. Each call takes the current value and then increments it, so
    /// mail IDs run 100, 101, … and prop counts run 1, 2, ….
    /// </summary>
    private uint m_uMailID = 100;
    private uint m_uPropCount = 1;
    /// <summary>
    /// 入口按钮动画
    /// </summary>
    private List<Animation> m_liBtnAni = new List<Animation>();
    /// <summary>
    /// Repeat interval in seconds for PlayBtnAni, passed to InvokeRepeating in CheckBtnAni.
    /// </summary>
    private float m_fBtnAniCD = 5f;
    /// <summary>
    /// Becomes true once the PlayBtnAni repeat is running, so CheckBtnAni starts it only once.
    /// Nothing in this class sets it back to false.
    /// </summary>
    private bool m_bBtnAniState = false;

    /// <summary>
    /// Reasons the "more" button should show its dot. CheckBtnDotMore shows the dot while
    /// m_liEnBtnMoreDot holds at least one entry.
    /// </summary>
    private enum EnBtnMoreDotType
    {
        QianDao,
    }

    private List<EnBtnMoreDotType> m_liEnBtnMoreDot = new List<EnBtnMoreDotType>();

    void Awake()
    {
        // Scene ID and singleton are set before AddUIComponent, so they are already in place for
        // everything that runs later in Awake.
        GameScene.s_iCurSceneID = (int)GameSceneStateType.Plaza;

        instance = this;

        AddUIComponent();

        // Hides the mail dot until UIPanelMail reports state through BtnMailStateCallBack, which
        // Start registers.
        m_goBtnMailDot = m_goBtnMail.transform.FindChild("ImageDot").gameObject;
        m_goBtnMailDot.SetActive(false);
        m_rtrPanelSetting = this.transform.FindChild("PanelMain/PanelSettingBtns").GetComponent<RectTransform>();
        m_trPanelRuiGou = m_rtrPanelSetting.FindChild("PanelBtnRuiGou");
        m_trPanelYuanXiao = m_rtrPanelSetting.FindChild("PanelBtnYuanXiao");
        // Both festival panels start hidden. CheckFestivalConfig later shows them through
        // ShowBtnRuiGou and ShowBtnYuanXiao when their config allows.
        m_trPanelRuiGou.gameObject.SetActive(false);
        m_trPanelYuanXiao.gameObject.SetActive(false);
        m_btnRuiGou = m_trPanelRuiGou.FindChild("Button").GetComponent<Button>();
        m_btnYuanXiao = m_trPanelYuanXiao.FindChild("Button").GetComponent<Button>();
        m_goBtnRuiGouDot = m_trPanelRuiGou.FindChild("ImageDot").gameObject;
        m_goBtnRuiGouDot.SetActive(false);
        m_goBtnYuanXiaoDot = m_trPanelYuanXiao.FindChild("ImageDot").gameObject;
        m_goBtnYuanXiaoDot.SetActive(false);
        // Button components report to OnClick with the button itself. OnClick tells them apart by
        // reference comparison against the fields.
        m_btnRuiGou.onClick.AddListener(() => {
            OnClick(m_btnRuiGou);
        });
        m_btnYuanXiao.onClick.AddListener(() => {
            OnClick(m_btnYuanXiao);
        });
        m_rtrPanelQiRi = m_rtrPanelSetting.FindChild("PanelBtnQiRiLiBao");
        m_btnQiRi = m_rtrPanelQiRi.FindChild("Button").GetComponent<Button>();
        m_goBtnQiRiDot = m_rtrPanelQiRi.FindChild("ImageDot").gameObject;
        m_txBtnQiRiTimeDone = m_rtrPanelQiRi.FindChild("TextTimeDone").GetComponent<Text>();
        // The QiRi countdown text starts active while its whole panel is hidden. ShowBtnQiRi, run
        // every second from TimeLoop, decides what is actually visible.
        m_txBtnQiRiTimeDone.gameObject.SetActive(true);
        m_rtrPanelQiRi.gameObject.SetActive(false);
        m_goBtnQiRiDot.gameObject.SetActive(false);
        m_btnQiRi.onClick.AddListener(() => { OnClick(m_btnQiRi); });
        // Plain GameObjects get clicks through CustomEventTrigger, and all of them share
        // OnClickDo, which compares the sender against each field.
        CustomEventTrigger.Get(btnTipExit).onClick += OnClickDo;
        CustomEventTrigger.Get(btnSet).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnHelp).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnKefu).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnNotice).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnQianDao).onClick += OnClickDo;
        CustomEventTrigger.Get(m_btnQuickStart).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnMail).onClick += OnClickDo;
        // Clears the pause flag that LoadTable sets before leaving for the game, so returning to
        // the hall unpauses.
        DataGameDeal.s_bPause = false;
        m_btnMoreShow = m_trPanelBtnMore.FindChild("ButtonShow").GetComponent<Button>();
        m_btnMoreHide = m_trPanelBtnMore.FindChild("ButtonHide").GetComponent<Button>();
        m_btnMoreShow.onClick.AddListener(() => { OnClick(m_btnMoreShow); });
        m_btnMoreHide.onClick.AddListener(() => { OnClick(m_btnMoreHide); });
        m_goBtnMoreDot = m_trPanelBtnMore.FindChild("ImageDot").gameObject;
        m_goBtnMoreDot.SetActive(false);
        // ShowPopBtns uses m_btnMoreShow and m_btnMoreHide, so it must run after both are looked
        // up above. It opens the hall with the pop-up panel closed and no auto-hide pending.
        ShowPopBtns(false);
        UIPublicPanelXSYD.instance2.HideAllTip();
        // Closes the real-name panel only if it is currently showing.
        if (UIPanelShiMingRenZheng.instance2.ShowState == true)
        {
            UIPanelShiMingRenZheng.instance.Hide(false);
        }
    }



    void Start()
    {
        // Start splits on Constant.s_bFromLogin. A fresh login loads friends, refreshes VIP data,
        // runs the CheckPanelShow chain and the real-name check, then clears the flag. Later
        // returns to the hall take the else branch and its CheckPanelShow2 chain.
        UIPublicPanelKeepOut.instance.Hide(true);
        SetsCtr.ForceModuleActive();
        UIPublicRollMessage.instance.ClearMsg();
        AudioCtr.instance.PlayPlazaBgm();
        MsgHallDeal.instance.SendGetRedPacketList();
        if (Constant.s_bFromLogin)
        {
            // For a first logon the gold refresh is deferred to the QiHang panel's callback in
            // CheckPanelShow.
            if(GlobalUnits.s_gUserData.nFirstLogon != 1)
                MsgHallDeal.instance.SendUpdateGold();//非新手登入刷新金币
            Constant.s_bFromLogin = false;
            
            MsgHallDeal.instance.SendGetFriendList();
            //刷新VIP
            DataStorage.RefreshVipData();
            StartCoroutine(CheckPanelShow());
            CheckIsRealname();
        }
        else
        {
            MsgHallDeal.instance.SendUpdateGold();
            StartCoroutine(CheckPanelShow2());
        }
        UIPanelMail.instance.SetMailStateCallBack(BtnMailStateCallBack);
        // Runs once now. CheckFestivalConfig reschedules itself every 10 s while any festival is
        // enabled.
        CheckFestivalConfig();
        // Called by name one second later. Invoke discards the bool that CheckBtnDotQianDao
        // returns.
        Invoke("CheckBtnDotQianDao", 1f);
        RoomList3D.instance.EnableInput = true;//转盘交互
        // Cancelling first keeps only one TimeLoop repeat alive. It runs at once and then every
        // second.
        CancelInvoke("TimeLoop");
        InvokeRepeating("TimeLoop", 0, 1f);
    }
    private void TimeLoop()
    {
        ShowBtnQiRi();
    }
    private void SendGetFestivalConfig()
    {
        MsgHallDeal.instance.SendGetFestivalConfig(GlobalDef.enFestivalType.enFtv_SpringDay);
        MsgHallDeal.instance.SendGetFestivalConfig(GlobalDef.enFestivalType.enFtv_YuanXiao);
    }
    void Update()
    {
        // Escape has three outcomes. When s_nQudaoVersion is 1 it calls the channel SDK exit.
        // Otherwise it closes the exit prompt if that prompt is open, or opens it with ExitHall as
        // the confirm action.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(Constant.s_nQudaoVersion == 1)
            {
                QuDaoHelper.instance.QuDaoSDKExit();
            }
            else if (UIPublicPanelTipExit.instance.ShowState == true)
            {
                UIPublicPanelTipExit.instance.Hide();
            }
            else
            {
                UIPublicPanelTipExit.instance.ShowWithBtns("确定要退出游戏吗？", UIPublicPanelTipExit.EnBtnType.Sure, UIPublicPanelTipExit.EnBtnType.Cancel, ExitHall);
            }
        }
    }



    /// <summary>
    /// Attaches each panel controller to this hall object, once per type, in the order listed.
    /// CheckUIInit then finishes the setup that needs those components.
    /// </summary>
    private void AddUIComponent()
    {
        //玩家个人信息
        Util.AddAnyComponent<UIPanelPersonInfo>(gameObject);
        //签到奖励
        Util.AddAnyComponent<UIPanelQiandaoReward>(gameObject);
        //功能大厅
        Util.AddAnyComponent<UIPanelFunction>(gameObject);
        //排行榜
        Util.AddAnyComponent<UIPanelRankingList>(gameObject);
        //月卡贵族
        Util.AddAnyComponent<UIPanelYueKaGuiZu>(gameObject);
        //Vip
        Util.AddAnyComponent<UIPanelVip2>(gameObject);
        //道具购买
        Util.AddAnyComponent<UIPanelPropBuy>(gameObject);
        //道具出售
        Util.AddAnyComponent<UIPanelPropSell>(gameObject);
        //分享公共面板
        Util.AddAnyComponent<UIPanelShareReward>(gameObject);
        //活动大厅
        Util.AddAnyComponent<UIPanelActivity>(gameObject);
        //月卡登录奖励
        Util.AddAnyComponent<UIPanelYueKaLogonReward>(gameObject);
        //邮件系统
        Util.AddAnyComponent<UIPanelMail>(gameObject);
        Util.AddAnyComponent<UIPanelMailTip>(gameObject);
        //好友系统
        Util.AddAnyComponent<UIPanelFriend>(gameObject);
        Util.AddAnyComponent<UIPanelAddFriend>(gameObject);
        Util.AddAnyComponent<UIPanelAddFriendConform>(gameObject);
        Util.AddAnyComponent<UIPanelFriendSendGift>(gameObject);
        Util.AddAnyComponent<UIPanelFriendBecomeVipTip>(gameObject);
        Util.AddAnyComponent<UIPanelFriendNoItemTip>(gameObject);
        Util.AddAnyComponent<UIPanelFriendSelectCountTip>(gameObject);
        Util.AddAnyComponent<UIPanelFriendSendGiftSureTip>(gameObject);
        //商城
        Util.AddAnyComponent<UIPanelShangCheng>(gameObject);
        Util.AddAnyComponent<UIPanelSCPropBuy>(gameObject);
        //快速解锁
        Util.AddAnyComponent<UIPanelQuickUnlock>(gameObject);
        //特惠礼包
        Util.AddAnyComponent<UIPanelTeHui>(gameObject);
        Util.AddAnyComponent<UIPanelShouChong>(gameObject);
        //每日礼包
        Util.AddAnyComponent<UIPanelMeiRiLiBao>(gameObject);
        //微信特权
        Util.AddAnyComponent<UIPanelWXTeQuan>(gameObject);
        //帮助
        Util.AddAnyComponent<UIPanelHelp>(gameObject);
        //广播
        Util.AddAnyComponent<UIPanelRoomMsg>(gameObject);
        //公告
        Util.AddAnyComponent<UIPanelNotice>(gameObject);
        //活动
        Util.AddAnyComponent<UIPanelActivity2>(gameObject);
        Util.AddAnyComponent<UIPanelTipActivity>(gameObject);
        //玩家信息
        Util.AddAnyComponent<UIPanelPersonAllInfo>(gameObject);
        //玩家背包
        Util.AddAnyComponent<UIPanelPersonPackage>(gameObject);
        Util.AddAnyComponent<UIPanelPackagePropInfo>(gameObject);
        Util.AddAnyComponent<UIPanelPackagePropGive>(gameObject);
        Util.AddAnyComponent<UIPanelPackageGiveGiftSureTip>(gameObject);
        Util.AddAnyComponent<UIPanelPackageSellSureTip>(gameObject);
        //特惠礼包
        Util.AddAnyComponent<UIPanelTeHuiLiBao>(gameObject);
        //直升礼包
        Util.AddAnyComponent<UIPanelZhiShengLiBao>(gameObject);
        //微信公众号面板
        Util.AddAnyComponent<UIPanelGongZhongHao>(gameObject);
        //手机绑定
        Util.AddAnyComponent<UIPanelShouJiBangDing>(gameObject);
        //话费兑换
        Util.AddAnyComponent<UIPanelHuanFeiDuiHuan>(gameObject);
        Util.AddAnyComponent<UIPanelDuiHuanDescribe>(gameObject);
        Util.AddAnyComponent<UIPanelLingJiangJiLu>(gameObject);
        Util.AddAnyComponent<UIPanelQiHang>(gameObject);
        Util.AddAnyComponent<UIPanelQiRiLiBao2>(gameObject);

        // The 0.2 s delay in CheckUIInit runs UIPanelRoomMsg.Init after the just-added components
        // have been through at least one frame.
        StartCoroutine(CheckUIInit());
    }

    public void LoadGame()
    {
        // Leaves the hall for the game through the Loading scene; see LoadTable.
        StartCoroutine(LoadTable());
    }

    IEnumerator CheckPanelShow()
    {
        // Waits 0.5 s after Start before showing any login pop-ups.
        yield return new WaitForSeconds(0.5f);
        if (GlobalUnits.s_gUserData.lFirstFillGold > 0)
        {
            UIPublicSmallTip.instance.AddMsg("尊敬的VIP玩家，系统已为您补上XXX鱼币！".Replace("XXX",GlobalUnits.s_gUserData.lFirstFillGold.ToString()));
            // Zeroed after the message is queued, so the top-up notice appears only once.
            GlobalUnits.s_gUserData.lFirstFillGold = 0;
        }
        if (GlobalUnits.s_gUserData.nFirstLogon == 1)
        {//新人弹窗规则
            CMD_Plaza.CMD_GP_GetQiHang_Result data = DataStorage.GetQiHangResult;//获取新手签到奖励配置
            string strReward = DataConvert.ByteToString(data.szReward);
            // An empty reward string skips the QiHang panel. This branch never enters
            // ShowListPanel, so a first-logon player gets none of the chained login pop-ups here.
            if (!strReward.Equals(String.Empty))
            {
                UIPanelQiHang.instance.Set(Util.StrToRewardConfig(strReward)).SetCallBack(()=> {
                    Debug.Log("此处开始新手引导");
                    MsgHallDeal.instance.SendUpdateGold();
                }).Show();
            }
        }
        else
        {
            // -1 makes the first ShowListPanel step land on slot 0, which has no branch and falls
            // straight through to slot 1.
            m_nNowPanelID = -1;
            ShowListPanel();
        }
    }
    IEnumerator CheckUIInit()
    {
        yield return new WaitForSeconds(0.2f);
        UIPanelRoomMsg.instance.Init();//初始化报名UI
    }

    private void ShowListPanel()
    {
        // Stops the chain once the cursor passes 15. Starting from -1, at most 17 calls are made,
        // one per slot from 0 to 16, so the recursion stays bounded.
        if (m_nNowPanelID > 15) return;
        ++m_nNowPanelID;
        
        // Each slot that opens a panel registers a hide callback keyed by the slot ID and returns.
        // Closing that panel calls ShowListPanel again, which resumes at the next slot.
        if (m_nNowPanelID == 1)
        {//签到送书页
            if (UIPanelQiandaoReward.instance2.HasReward())
            {
                ++m_nRealShowedCount;
                UIPanelQiandaoReward.instance.Show();
                UIPanelQiandaoReward.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                return;
            }
        }
        else if (m_nNowPanelID == 2)
        {//月卡弹窗
            int nVipMonth = DataStorage.FishParamResult.nVipMonth;
            bool bGetVipMonthRewardFlag = GlobalUnits.s_gUserData.bGetVipMonthRewardFlag;
            // The month-card reward panel opens only when nVipMonth is above 0 and the user-data
            // flag is true.
            if (nVipMonth > 0 && bGetVipMonthRewardFlag == true)
            {
                ++m_nRealShowedCount;
                UIPanelYueKaLogonReward.instance.Show();
                UIPanelYueKaLogonReward.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                return;
            }
        }
        else if (m_nNowPanelID == 3)
        {//新手七日签到控制
            // Slot 3 only applies within 7 days of nRegisterDate as counted by DayOffWithTimeStep:
            // a day offset of 6 qualifies and 7 does not.
            if (TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) < 7)
            {
                if (UIPanelQiRiLiBao2.instance2.CanGet() == true)
                {
                    ++m_nRealShowedCount;
                    UIPanelQiRiLiBao2.instance.Show();
                    UIPanelQiRiLiBao2.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                    return;
                }
            }
        }
        else if (m_nNowPanelID == 4)
        {//惠
            // Slot 4 opens at most one panel. TeHui opens when its function button reports shown.
            // Otherwise MeiRi opens when its button is shown and CanBuyNow is true. Slots 1–3 add
            // at most 3 to m_nRealShowedCount, checked here against the limit of 4.
            if (UIPanelFunction.instance.CheckIfTeHuiShowed() == true && m_nRealShowedCount <= m_nMaxShowPanelCount)
            {
                bool bShowed = false;
                if (bShowed == false)//当前特惠礼包需要显示
                {
                    ++m_nRealShowedCount;
                    UIPanelTeHui.instance.Show();
                    UIPanelTeHui.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                    return;
                }
            }
            else if (UIPanelFunction.instance.CheckIfBtnShowed(UIPanelFunction.EmFuncBtns1.MeiRi) == true)
            {
                if (m_nRealShowedCount <= m_nMaxShowPanelCount)
                {
                    bool bShowed = false;

                    if (UIPanelMeiRiLiBao.instance.CanBuyNow == false)
                        bShowed = true;
                    if(bShowed == false)
                    {
                        ++m_nRealShowedCount;
                        UIPanelMeiRiLiBao.instance.Show();
                        UIPanelMeiRiLiBao.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                        return;
                    }
                }
            }
        }
        else if(m_nNowPanelID == 6)
        {
            //如果元宵和瑞狗都弹出每日弹窗，则优先弹出一个
            List<UIPanelTipActivity.EnActivitySpID> liTipAct = new List<UIPanelTipActivity.EnActivitySpID>();
            // Slot 6 gathers every festival currently enabled by CheckFestivalConfig and hands the
            // whole list to one UIPanelTipActivity. Two active festivals therefore share a single
            // pop-up instead of two.
            if(Constant.s_bYuanXiaoEnable == true)
            {
                liTipAct.Add(UIPanelTipActivity.EnActivitySpID.YuanXiao);
            }
            if(Constant.s_bRuiGouEnable == true)
            {
                liTipAct.Add(UIPanelTipActivity.EnActivitySpID.RuiGou);
            }
            if(liTipAct.Count > 0)
            {
                bool bShowed = false;
                if (bShowed == false)//在活动时弹出活动提示
                {
                    ++m_nRealShowedCount;
                    UIPanelTipActivity.instance.Set(liTipAct).Show();
                    UIPanelTipActivity.instance.SetHideCallBack(m_nNowPanelID, () => { ShowListPanel(); });
                    return;
                }
            }
        }
        // Reached when a slot shows nothing, including slots 0, 5 and 7–16, which have no branch.
        // The chain moves on at once.
        ShowListPanel();
    }
    private IEnumerator CheckPanelShow2()
    {
        // Same 0.5 s delay as CheckPanelShow, then the return-to-hall chain starts.
        yield return new WaitForSeconds(0.5f);
        ShowListPanel2();
    }
    private void ShowListPanel2()
    {
        // This chain registers no hide callback, so it ends at the first panel it opens. Slots 4
        // and 5 have no branch; the call that finds the cursor at 6 returns.
        if (m_nNowPanelID2 > 5) return;//最大id为5
        ++m_nNowPanelID2;
        if (m_nNowPanelID2 == 1)
        {
            if (UIPanelQiRiLiBao2.instance2.CanGet() == true)
            {
                UIPanelQiRiLiBao2.instance.Show();
                return;
            }
        }else if(m_nNowPanelID2 == 2)
        {
            // Slot 2 opens the TeHui panel at most once per calendar day, when there is any TeHui
            // info. The last-shown time is kept in local prefs.
            if (DataStorage.s_arrdicTeHuiLiBaoInfo.Count > 0)
            {
                //按次限制
                //检查目前是和需要弹出特惠礼包
                DateTime dtLibao;
                bool bShowed = false;
                // If reading or parsing the stored time throws, for example with the empty default
                // before any first save, the catch leaves bShowed false and the panel is shown.
                try
                {
                    dtLibao = TimeUtil.StringToDateTime(LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.TeHuiLiBaoLastShowedTime, string.Empty));
                    bShowed = TimeUtil.IsTheSameDay(dtLibao, DateTime.Now);
                }
                catch (Exception)
                {

                }
                if (bShowed == false)
                {
                    UIPanelTeHuiLiBao.instance.Show();
                    // Saves with DateTime.ToString, in the current culture's format, and
                    // TimeUtil.StringToDateTime reads that value back on the next pass.
                    LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.TeHuiLiBaoLastShowedTime, DateTime.Now.ToString());
                    return;
                }
            }
        }
        else if (m_nNowPanelID2 == 3)
        {
            int nVipMonth = DataStorage.FishParamResult.nVipMonth;
            // Slot 3 applies only to players without a month card (nVipMonth of 0). It uses the
            // same once-per-day prefs check under its own key.
            if (nVipMonth == 0)
            {
                DateTime dtLibao;
                bool bShowed = false;
                try
                {
                    dtLibao = TimeUtil.StringToDateTime(LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.YueKaGuiZuLiBaoLastShowedTime, string.Empty));
                    bShowed = TimeUtil.IsTheSameDay(dtLibao, DateTime.Now);
                }
                catch (Exception)
                {

                }
                if (bShowed == false)
                {
                    UIPanelYueKaGuiZu.instance.Show();
                    LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.YueKaGuiZuLiBaoLastShowedTime, DateTime.Now.ToString());
                    return;
                }
            }
        }
        ShowListPanel2();
    }

    /// <summary>
    /// 提示信息
    /// </summary>
    /// <param name="msg"></param>
    public void ShowTip(string msg)
    {
        // Clears the keep-out overlay first so the tip is not left behind it.
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicPanelTip.instance.Show(msg);
    }

    /// <summary>
    /// 加载桌子界面
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadTable()
    {
        // Pauses game data handling, which Awake clears again on return. It records RobFish as the
        // Loading scene's target, waits for the end of the frame, then loads the Loading scene
        // asynchronously.
        DataGameDeal.s_bPause = true;
        yield return new WaitForEndOfFrame();
        GameScene.s_iLoadingTargetSceneID = (int)GameSceneStateType.RobFish;
        AsyncOperation asyncLevel = SceneManager.LoadSceneAsync((int)GameSceneStateType.Loading);
        yield return asyncLevel;
    }

    #region 测试代码
    private GlobalDef.tagMailInfo CreateAMail()//测试代码
    {
        GlobalDef.tagMailInfo info = new GlobalDef.tagMailInfo();
        // Each call yields a one-item mail with a new ID and an ever-growing prop count, taken
        // from the two counters.
        info.dwID = m_uMailID++;
        info.wType = 1;
        info.wItemCount = 1;
        info.wReadGetFlag = 0;
        info.iSendTime = 1496992225;
        info.PropItem = new GlobalDef.tagPropItemInfo[1] { new GlobalDef.tagPropItemInfo() {
            dwPropID = 0,
            dwCount = m_uPropCount++
        }
        };
        return info;
    }
    #endregion

    private void BtnMailStateCallBack(bool bNeedShow)
    {
        // Called by UIPanelMail with whether the mail dot should be visible.
        m_goBtnMailDot.SetActive(bNeedShow);
    }

    /// <summary>
    /// 显示更多面板
    /// </summary>
    /// <param name="bShow"></param>
    private void ShowPopBtns(bool bShow)
    {
        // Cancelling first means reopening restarts the full 8 s countdown and closing drops any
        // pending auto-hide. Exactly one of the show and hide buttons is active at a time.
        CancelInvoke("AutoHidePopBtns");
        m_btnMoreShow.gameObject.SetActive(!bShow);
        m_btnMoreHide.gameObject.SetActive(bShow);
        m_trPanelPopBtns.gameObject.SetActive(bShow);
        if (bShow == true)
        {
            Invoke("AutoHidePopBtns", m_fPopBtnsAutoHide);
        }
    }
    private void ResetPopBtnsAutoHide()
    {
        // Restarts the auto-hide countdown from a full m_fPopBtnsAutoHide seconds.
        CancelInvoke("AutoHidePopBtns");
        Invoke("AutoHidePopBtns", m_fPopBtnsAutoHide);
    }
    private void AutoHidePopBtns()
    {
        ShowPopBtns(false);
    }

    private void OnClick(Button btn)
    {
        // Every Button click plays the key sound before it is dispatched by reference to its
        // handler.
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnMoreShow)
        {
            ShowPopBtns(true);
            DataeyeStatistic.Record("大厅-主界面-船锚");
        }
        else if (btn == m_btnMoreHide)
        {
            ShowPopBtns(false);
        }
        else if (btn == m_btnRuiGou)
        {
            DataeyeStatistic.Record("大厅-主界面-瑞狗");
            UIPanelActivity2.instance.Show(UIPanelActivity2.EnPageType.RuiGou);
            // Clearing the DataStorage flag as well keeps the dot off when ShowBtnRuiGou next
            // activates this panel, since it reads that flag. The same applies to YuanXiao below.
            m_goBtnRuiGouDot.SetActive(false);
            DataStorage.BtnRuiGouDotShow = false;
        }
        else if (btn == m_btnYuanXiao)
        {
            DataeyeStatistic.Record("大厅-主界面-元宵");
            UIPanelActivity2.instance.Show(UIPanelActivity2.EnPageType.YuanXiao);
            m_goBtnYuanXiaoDot.SetActive(false);
            DataStorage.BtnYuanXiaoDotShow = false;
        }
        else if(btn == m_btnQiRi)
        {
            // The QiRi panel opens only when its config has at least one entry (wCount above 0).
            if (DataStorage.FresherQiRiLiBaoConfig.wCount > 0)
            {
                UIPanelQiRiLiBao2.instance.Show();
            }
        }
    }
    private void OnClickDo(GameObject btn)
    {
        AudioCtr.instance.PlayKeySound();
        // The exit button opens the same confirm prompt as the Escape key in Update.
        if (btn == btnTipExit)
        {
            UIPublicPanelTipExit.instance.ShowWithBtns("确定要退出游戏吗？", UIPublicPanelTipExit.EnBtnType.Sure, UIPublicPanelTipExit.EnBtnType.Cancel, ExitHall);
            DataeyeStatistic.Record("大厅-主界面-返回");
        }
        else if (btn == btnSet)
        {
            // Settings, notice, help and the customer-service button restart the pop-up auto-hide
            // timer before acting.
            ResetPopBtnsAutoHide();
            UIPublicPanelGameSet.instance.Show();
            DataeyeStatistic.Record("大厅-主界面-设置");
        }
        else if (btn == m_goBtnMail)
        {
            UIPanelMail.instance.Show();
            DataeyeStatistic.Record("大厅-主界面-邮件");
        }
        else if (btn == m_goBtnNotice)
        {
            ResetPopBtnsAutoHide();
            UIPanelNotice.instance.Show();
            DataeyeStatistic.Record("大厅-主界面-公告");
        }
        else if (btn == m_goBtnHelp)
        {
            ResetPopBtnsAutoHide();
            UIPanelHelp.instance.Show();
            DataeyeStatistic.Record("大厅-主界面-帮助");
        }
        else if (btn == m_btnQuickStart)
        {
            // Only in the Windows editor does an active festival send quick start to
            // ActivityRoomIn. On every other platform quick start always calls QuickLogon.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Constant.s_bRuiGouEnable == true || Constant.s_bYuanXiaoEnable == true)
                    RoomList3D.instance.ActivityRoomIn();
                else
                    RoomList3D.instance.QuickLogon();
            }
            else
            {
                RoomList3D.instance.QuickLogon();
            }
            DataeyeStatistic.Record("大厅-主界面-马上玩");
        }
        else if (btn == m_goBtnKefu)
        {
            ResetPopBtnsAutoHide();
            // The confirm callback gets true on acceptance. Acceptance builds three user-data
            // items (GameID, VIP order and the month-card value), serializes them to JSON,
            // registers them with the SDK under dwUserID and opens the service window.
            UIPublicPanelTip.instance.ShowWithBts("您正在联系客服，是否有问题需要反馈？", (bool bFlag) => { 
                if(bFlag)
                {
                    DataeyeStatistic.Record("登录-客服-打开");
                    SDKFunction.QiYuUserDataItem[] sTagVal = new SDKFunction.QiYuUserDataItem[3];
                    sTagVal[0] = new SDKFunction.QiYuUserDataItem("account", "GameID", GlobalUnits.s_gUserData.dwGameID.ToString());
                    sTagVal[1] = new SDKFunction.QiYuUserDataItem("account", "vip", DataStorage.FishParamResult.nVipOrder.ToString());
                    sTagVal[2] = new SDKFunction.QiYuUserDataItem("account", "monthcard", DataStorage.FishParamResult.nVipMonth.ToString());
                    string sData = Util.ToJsonStr(sTagVal);
                    Debug.Log("sData");
                    SDKFunction.instance.QiYuKeFu_SetUserInfo((int)GlobalUnits.s_gUserData.dwUserID, sData);
                    SDKFunction.instance.QiYuKeFu_Open("快乐渔夫", "大厅界面", "快乐渔夫");
                }
                else
                {
                    DataeyeStatistic.Record("登录-客服-关闭");
                }
            });
            DataeyeStatistic.Record("大厅-主界面-客服");
        }
        else if (btn == m_goBtnQianDao)
        {
            // Opens the sign-in reward panel directly; its dot is managed by CheckBtnDotQianDao.
            UIPanelQiandaoReward.instance.Show();
        }
    }

    void OnApplicationQuit()
    {
        // Closes the room socket and logs out of the SDK service when the application quits while
        // the hall is loaded.
        GlobalUnits.Instance().CloseRoomLoginSocket();//游戏直接退出者关闭房间socket
        SDKFunction.instance.QiYuKeFu_LogOut();//注销客服
    }

    public void ShowTipErrorExit(string msg)
    {
        // Shows the message and, when it is closed, leaves for the login scene.
        UIPublicPanelTip.instance.Show(msg,()=> { ExitHall(); });
    }
    public void ExitHall()//退出到登录页
    {
        Debug.Log("UIPlaza-> ExitHall 关闭大厅socket");
        // Hides a showing order-payment panel, closes the user login socket and covers the screen
        // with the keep-out overlay before the Login scene loads.
        if (UIPublicPanelOrderPay.instance2.ShowState == true)
        {
            UIPublicPanelOrderPay.instance.Hide(false);
        }
        GlobalUnits.Instance().CloseUserLoginSocket();
        UIPublicPanelKeepOut.instance.Show("正在退出，请稍后");
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // Waits for the end of the frame, loads the Login scene asynchronously and hides the
        // overlay once the load completes.
        yield return new WaitForEndOfFrame();
        AsyncOperation op = SceneManager.LoadSceneAsync((int)GameSceneStateType.Login);
        yield return op;
        UIPublicPanelKeepOut.instance.Hide();
    }

    public void UpdateGoldAndDiamond()
    {
        // Pushes new gold and diamond values to every panel that displays them, plus the HuaFei
        // exchange panel.
        UIPanelPersonInfo.instance.UpdateGoldAndDiamondNum();
        UIPanelPersonAllInfo.instance.UpdateGoldAndDiamondNum();
        UIPanelShangCheng.instance.UpdateGoldAndDiamondNum();

        UIPanelHuanFeiDuiHuan.instance.UpdataHuaFei();
    }

    public void CheckFestivalConfig()
    {
        // Both flags are reset on every pass. A festival whose config is missing, disabled or
        // outside its window therefore ends up false.
        Constant.s_bRuiGouEnable = false;
        Constant.s_bYuanXiaoEnable = false;
        bool bNeedCheck = false;
        if (DataStorage.FestivalConfigDty.Count > 0)
        {
            // The SpringDay entry drives the RuiGou flag, and the YuanXiao entry below drives the
            // YuanXiao flag.
            if(DataStorage.FestivalConfigDty.ContainsKey((ushort)GlobalDef.enFestivalType.enFtv_SpringDay) == true)
            {
                CMD_Plaza.CMD_GP_FestivalConfigResult cfg = DataStorage.FestivalConfigDty[(ushort)GlobalDef.enFestivalType.enFtv_SpringDay];
                if (cfg.cbStatus == (int)GlobalDef.enFestivalStatus.enFtvStatus_Enable)
                {
                    // Any enabled festival, even one outside its time window, keeps the 10 s
                    // recheck running, so the button appears once the window opens.
                    bNeedCheck = true;
                }
                if (cfg.wType == (int)GlobalDef.enFestivalCfgType.enFtvCfgType_RedBao//符合红包类型
                    &&
                    cfg.cbStatus == (int)GlobalDef.enFestivalStatus.enFtvStatus_Enable)//可用
                {
                    DateTime dtStart0 = TimeUtil.TimeStampToDateTime(cfg.dwStartDate);
                    DateTime dtReward0 = TimeUtil.TimeStampToDateTime(cfg.dwRewardEndDate);
                    DateTime dtDraw0 = TimeUtil.TimeStampToDateTime(cfg.dwDrawEndDate);
                    // The button is live when the config is the red-packet type, is enabled, and
                    // now falls between the start and either the draw end or the reward end. For
                    // example, with the reward end before now and the draw end after it, the
                    // button is still live.
                    if (TimeUtil.IsBetweenDateTime(dtStart0, dtDraw0) || TimeUtil.IsBetweenDateTime(dtStart0, dtReward0))
                    {
                        Constant.s_bRuiGouEnable = true;
                    }
                }
            }
            
            if (DataStorage.FestivalConfigDty.ContainsKey((ushort)GlobalDef.enFestivalType.enFtv_YuanXiao) == true)
            {
                CMD_Plaza.CMD_GP_FestivalConfigResult cfg = DataStorage.FestivalConfigDty[(ushort)GlobalDef.enFestivalType.enFtv_YuanXiao];
                if (cfg.cbStatus == (int)GlobalDef.enFestivalStatus.enFtvStatus_Enable)
                {
                    bNeedCheck = true;
                }
                if (cfg.wType == (int)GlobalDef.enFestivalCfgType.enFtvCfgType_RedBao//符合红包类型
                    &&
                    cfg.cbStatus == (int)GlobalDef.enFestivalStatus.enFtvStatus_Enable)//可用
                {
                    DateTime dtStart0 = TimeUtil.TimeStampToDateTime(cfg.dwStartDate);
                    DateTime dtReward0 = TimeUtil.TimeStampToDateTime(cfg.dwRewardEndDate);
                    DateTime dtDraw0 = TimeUtil.TimeStampToDateTime(cfg.dwDrawEndDate);
                    if (TimeUtil.IsBetweenDateTime(dtStart0, dtDraw0) || TimeUtil.IsBetweenDateTime(dtStart0, dtReward0))
                    {
                        Constant.s_bYuanXiaoEnable = true;
                    }
                }
            }
            // Only reached when the dictionary has entries. With it empty, the flags are cleared
            // but both buttons keep their current state.
            ShowBtnRuiGou();
            ShowBtnYuanXiao();
        }
        // Cancel and reschedule, so at most one pending recheck exists however often this is
        // called.
        CancelInvoke("CheckFestivalConfig");
        if (bNeedCheck == true)
        {
            Invoke("CheckFestivalConfig", 10f);
        }
    }
    public void ShowBtnRuiGou()
    {
        // The dot and animation are set up only on the inactive-to-active transition, so later
        // passes while the panel stays visible change nothing.
        if(Constant.s_bRuiGouEnable == true)
        {
            if (m_trPanelRuiGou.gameObject.activeSelf == false)
            {
                m_trPanelRuiGou.gameObject.SetActive(true);
                //新增角标控制
                m_goBtnRuiGouDot.SetActive(DataStorage.BtnRuiGouDotShow);
                Animation ani = m_btnRuiGou.GetComponent<Animation>();
                // Contains guards against adding the same Animation twice when the panel is hidden
                // and shown again.
                if (!m_liBtnAni.Contains(ani))
                {
                    m_liBtnAni.Add(ani);
                }
                CheckBtnAni();
            }
        }
        else
        {
            m_trPanelRuiGou.gameObject.SetActive(false);
        }
    }
    public void ShowBtnYuanXiao()
    {
        if (Constant.s_bYuanXiaoEnable == true)
        {
            if (m_trPanelYuanXiao.gameObject.activeSelf == false)
            {
                m_trPanelYuanXiao.gameObject.SetActive(true);
                //新增角标控制
                m_goBtnYuanXiaoDot.SetActive(DataStorage.BtnYuanXiaoDotShow);
                Animation ani = m_btnYuanXiao.GetComponent<Animation>();
                if (!m_liBtnAni.Contains(ani))
                {
                    m_liBtnAni.Add(ani);
                }
                CheckBtnAni();
            }
        }
        else
        {
            m_trPanelYuanXiao.gameObject.SetActive(false);
        }
    }
    private void CheckBtnAni()
    {
        // Starts PlayBtnAni one second from now and then every m_fBtnAniCD (5) seconds, only the
        // first time any button registers.
        if (m_bBtnAniState == false)//需要启动
        {
            CancelInvoke("PlayBtnAni");
            InvokeRepeating("PlayBtnAni", 1f, m_fBtnAniCD);
            m_bBtnAniState = true;
        }
    }
    private void PlayBtnAni()
    {
        // Random.Range with int arguments excludes the upper bound, so num runs from 0 to Count-1.
        // The null checks use Unity's equality, which also treats destroyed objects as null.
        if(m_liBtnAni.Count > 0)
        {
            int num = UnityEngine.Random.Range(0, m_liBtnAni.Count);
            if(m_liBtnAni[num] != null && m_liBtnAni[num].gameObject != null)
                m_liBtnAni[num].Play();
        }
    }


    public void ShowBtnQiRi()
    {
        // Called every second from TimeLoop. The QiRi panel is visible while cbHasQiRiLiBao is 1
        // and fewer than 7 days have passed since nRegisterDate.
        int nDayOff = TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate);//注册日期
        if (GlobalUnits.s_gUserData.cbHasQiRiLiBao == 1 && nDayOff < 7)
        {
            // The dot is rechecked on every tick, and the panel is activated and registered for
            // animation only when it was hidden.
            if (m_rtrPanelQiRi.gameObject.activeSelf == false)
            {
                m_rtrPanelQiRi.gameObject.SetActive(true);
                Animation ani = m_btnRuiGou.GetComponent<Animation>();
                if (!m_liBtnAni.Contains(ani))
                {
                    m_liBtnAni.Add(ani);
                }
                CheckBtnAni();
                CheckBtnQiRiDot();
            }
            else
            {
                CheckBtnQiRiDot();
            }
            // Tests the bit for today's offset in nFresherQiRiFlag; for example, day offset 2
            // tests mask 1 << 2 = 4. When the bit is set and the offset is below 6, the text
            // counts down to the next day, otherwise it is hidden.
            if (nDayOff < 6 && ((1 << nDayOff)&GlobalUnits.s_gUserData.nFresherQiRiFlag) != 0)
            {
                if (m_txBtnQiRiTimeDone.gameObject.activeSelf == false)
                    m_txBtnQiRiTimeDone.gameObject.SetActive(true);
                m_txBtnQiRiTimeDone.text = TimeUtil.GetLeftTimeToNextDay();
            }
            else
            {
                if (m_txBtnQiRiTimeDone.gameObject.activeSelf == true)
                    m_txBtnQiRiTimeDone.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_rtrPanelQiRi.gameObject.activeSelf == true)
                m_rtrPanelQiRi.gameObject.SetActive(false);
        }
    }
    public bool CheckBtnQiRiDot()
    {
        // Mirrors UIPanelQiRiLiBao2.CanGet onto the QiRi dot and returns the same value.
        if(UIPanelQiRiLiBao2.instance2.CanGet() == true)
        {
            m_goBtnQiRiDot.SetActive(true);
            return true;
        }
        m_goBtnQiRiDot.SetActive(false);
        return false;
    }
    public bool CheckBtnDotQianDao()
    {
        // Drives both the sign-in dot and the QianDao entry behind the "more" button's dot.
        bool bHasReward = UIPanelQiandaoReward.instance2.HasReward();
        m_goBtnQianDaoDot.SetActive(bHasReward);
        BtnDotMoreListAdd(EnBtnMoreDotType.QianDao, bHasReward);
        return bHasReward;
    }
    /// <summary>
    /// 更多按钮管理
    /// </summary>
    /// <param name="enBtnType"></param>
    /// <param name="bAdd"></param>
    private void BtnDotMoreListAdd(EnBtnMoreDotType enBtnType, bool bAdd)
    {
        // Keeps the list duplicate-free: adding a present reason or removing an absent one changes
        // nothing. The "more" dot is then recomputed.
        if(bAdd == true)
        {
            if(m_liEnBtnMoreDot.Contains(enBtnType) == false)
            {
                m_liEnBtnMoreDot.Add(enBtnType);
            }
        }
        else
        {
            if(m_liEnBtnMoreDot.Contains(enBtnType) == true)
            {
                m_liEnBtnMoreDot.Remove(enBtnType);
            }
        }
        CheckBtnDotMore();
    }
    public void CheckBtnDotMore()
    {
        // The dot is visible exactly when at least one reason is listed.
        if(m_liEnBtnMoreDot.Count == 0)
        {
            m_goBtnMoreDot.SetActive(false);
        }
        else
        {
            m_goBtnMoreDot.SetActive(true);
        }
    }

    public void GetZhiShengLiBaoInfoAndShow()
    {
        // Fetches the ZhiSheng gift info from the web interface. On a Result of 10000, the panel
        // opens only if DataStorage still lists unclaimed prices. Any other result shows
        // info.Message, a parse failure does nothing, and a request failure becomes a small tip.
        WebInterface.instance.GetZhiShengLiBaoInfo((string strGetZhiShengLiBaoInfo) => {
            Debug.Log("strGetZhiShengLiBaoInfo::" + strGetZhiShengLiBaoInfo);
            ZhiShengLiBaoInfo info;
            info = new ZhiShengLiBaoInfo();
            if(ReadJson.ReadZhiShengLiBaoInfo(strGetZhiShengLiBaoInfo, ref info) == true)
            {
                if(info.Result == 10000)
                {
                    
                    if (DataStorage.ListZhiShengLiBaoNotGotPrice.Count > 0)
                    {
                        UIPanelZhiShengLiBao.instance.Show();
                    }
                }
                else
                {
                    UIPublicPanelTip.instance.Show(info.Message);
                }
            }
        }, (string sFailResult) => {
            UIPublicSmallTip.instance.AddMsg(sFailResult);
        });
    }
    private void CheckDotShow()
    {
    }

    public void CheckIsRealname()//检查是否已经实名
    {
        
        // Asks the web interface for real-name status. IsForce is stored whenever the reply
        // parses. A Result of 0 marks the player as verified. A Result of 10000 marks them
        // unverified and opens the verification panel when SceneOnOffLogonShiMing is true.
        WebInterface.instance.IsRealName((string strIsRealNameResult) => {
            IsRealName info;
            info = new IsRealName();
            if (ReadJson.ReadIsRealNameResult(strIsRealNameResult, ref info) == true)
            {
                DataStorage.IsForceRealName = info.IsForce;
                if (info.Result == 0)
                {
                    DataStorage.AlreadyShiMingRenZheng = true;
                }
                else if (info.Result == 10000)
                {
                    DataStorage.AlreadyShiMingRenZheng = false;
                    if (DataStorage.SceneOnOffLogonShiMing == true)
                    {
                        ShowShiMingRenZheng();
                    }
                }
            }
        }, (string sFailResult) =>
        {
            UIPublicSmallTip.instance.AddMsg(sFailResult);
        });
    }
    private void ShowShiMingRenZheng()
    {
        // The panel reports success or failure. On failure with IsForceRealName of 1, the prompt
        // either reopens this method, repeating as often as the player declines to finish, or
        // exits to login. Success, and failure without forcing, do nothing further.
        UIPanelShiMingRenZheng.instance.Show((bool bSuc) => { 
            if(bSuc == false)
            {
                if (DataStorage.IsForceRealName == 1)
                {
                    UIPublicPanelTipMore.instance.ShowWithBts("按照文化部要求，未实名认证将无法正常游戏。是否继续实名认证？", UIPublicPanelTipMore.EnBtnType.Sure, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) => {
                        if (bFlag == true)
                        {
                            ShowShiMingRenZheng();
                        }
                        else
                        {
                            instance.ExitHall();
                        }
                    }, false);
                }
            }
        });
    }
}
