/*
 * Runs the login scene. Awake makes sure the AssetLoad object exists, attaches the registration
 * and update panels, wires the login, service and menu buttons to OnClickDo, sets the version
 * label and Bugly defaults, and chooses the default login buttons. Start schedules ActiveGame
 * (and, on the first entry, audio loading), configures Bugly, switches to the channel layout when
 * s_nQudaoVersion is 1, connects to the help server, adds test-only panels and hides overlays
 * still showing. ActiveGame opens back-key handling in Update, resets player data, prepares the
 * 91Y login panel and fetches the scene on/off config. The static s_bFirstOpen, cleared in
 * OnDestroy, tells the first entry apart from later returns.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using cn.sharesdk.unity3d;
using LitJson;
using UnityEngine.SceneManagement;

public class UILogin : MonoBehaviour
{
    private const string TAG = "UILogin-> ";

    public static UILogin instance;
    public GameObject btnQuickLogin1;
    public GameObject btnQuickLogin2;
    public GameObject btnQuickLogin3;
    public GameObject btnQuickLogin4;
    private GameObject btnQuickLogin;
    private GameObject btn91YLogin;
    private GameObject btnWXLogin;
    private GameObject m_goBtnQuDaoLogin;
    public GameObject btnKeFu;
    public GameObject btnExit;
    public GameObject btnSet;
    public GameObject btnUpdateNotice;
    public GameObject btnIsCheckSet;

    /// <summary>
    /// Static, so it outlives scene reloads. It is true only until the first UILogin is destroyed,
    /// so every later return to this scene takes the shorter path in Start and ActiveGame.
    /// </summary>
    private static bool s_bFirstOpen = true;
    private bool m_bSendActive;
    public static bool startLoadingScene;
    private bool m_bTipExitShowed;
    private float m_fKeepOutTime;//请勿操作时间要3s后才允许发送消息
    private bool m_bSendWait;

    //服务信息
    private GameObject m_btnServiceCkeck;
    private GameObject m_goImgServiceCover;
    private GameObject m_btnService;

    //版本号
    public Text m_teVersion;

    /// <summary>
    /// Delay in seconds before ActiveGame, used only on the first entry. It must already hold its
    /// value when Start runs.
    /// </summary>
    public static float s_fStartWaitTime;
    /// <summary>
    /// False until ActiveGame runs, and Update ignores the back key until then. Nothing in this
    /// class sets it back to false, so it stays true on later visits.
    /// </summary>
    public static bool s_bCanStart;

    private int m_nKshfhf;

    void Awake()
    {
        // This runs first in Awake. It makes the AssetLoad object from Resources unless an active
        // object with that name already exists.
        CreatePrefab("AssetLoad");
        GameScene.s_iCurSceneID = 1;

        // The field is overwritten on every Awake, so it always points at the newest login scene's
        // component.
        instance = gameObject.GetComponent<UILogin>();
        AddComponent();

        // 初始化登录按钮事件
        btnQuickLogin = transform.FindChild("LoginBtns/BtnQuickLogin").gameObject;
        // These paths are fixed. A missing child gives a null Transform, and reading .gameObject
        // on it throws before any handler is wired.
        btn91YLogin = transform.FindChild("LoginBtns/Btn91YLogin").gameObject;
        btnWXLogin = transform.FindChild("LoginBtns/BtnWXLogin").gameObject;
        m_goBtnQuDaoLogin = transform.FindChild("LoginBtns/BtnQuDaoLogin").gameObject;

        CustomEventTrigger.Get(btnQuickLogin1).onClick += OnClickQuickLoginDo;
        CustomEventTrigger.Get(btnQuickLogin2).onClick += OnClickQuickLoginDo;
        CustomEventTrigger.Get(btnQuickLogin3).onClick += OnClickQuickLoginDo;
        CustomEventTrigger.Get(btnQuickLogin4).onClick += OnClickQuickLoginDo;

        // Every button from here down to the service buttons goes to the shared OnClickDo, which
        // compares the clicked object by reference.
        CustomEventTrigger.Get(btnQuickLogin).onClick += OnClickDo;
        CustomEventTrigger.Get(btn91YLogin).onClick += OnClickDo;
        CustomEventTrigger.Get(btnWXLogin).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goBtnQuDaoLogin).onClick += OnClickDo;
        
        CustomEventTrigger.Get(btnKeFu).onClick += OnClickDo;
        CustomEventTrigger.Get(btnExit).onClick += OnClickDo;
        CustomEventTrigger.Get(btnSet).onClick += OnClickDo;
        CustomEventTrigger.Get(btnUpdateNotice).onClick += OnClickDo;
        CustomEventTrigger.Get(btnIsCheckSet).onClick += OnClickDo;

        //平台信息
        Transform trService = transform.FindChild("PanelService");
        m_btnServiceCkeck = trService.FindChild("ButtonCheck").gameObject;
        m_goImgServiceCover = m_btnServiceCkeck.transform.FindChild("ImageCover").gameObject; ;
        m_btnService = trService.FindChild("BtnService").gameObject;

        CustomEventTrigger.Get(m_btnServiceCkeck).onClick += OnClickDo;
        CustomEventTrigger.Get(m_btnService).onClick += OnClickDo;

        // Cleared first so that each platform branch below writes a fresh value.
        Constant.s_sApplicationVersion = string.Empty;

        //获取版本号
        if (Application.platform == RuntimePlatform.Android)
        {
            Constant.s_sApplicationVersion = Application.version;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Constant.s_strApplicationVersionNoSite = SDKFunction.instance.IOS_Get_Version();

            // On iOS the native version gets the union and site ids appended. A native "1.2.0"
            // with a union id of 5 and a site id of 7 gives "1.2.0.5.7", and the label then reads
            // "v1.2.0.5.7".
            Constant.s_sApplicationVersion = Constant.s_strApplicationVersionNoSite + "." + Constant.c_nUnionid + "." + Constant.c_nSiteid;

            Debug.Log("s_strApplicationVersionNoSite:" + Constant.s_strApplicationVersionNoSite);
            Debug.Log("s_sApplicationVersion:" + Constant.s_sApplicationVersion);
        }
        else
        {
            Constant.s_sApplicationVersion = Application.version;
        }

        // The same version string is passed to Bugly together with the union/site id, an empty
        // user id and 0. The button layout set next is only the default, which Start can replace.
        m_teVersion.text = "v" + Constant.s_sApplicationVersion;
        //指定渠道，版本，uuid, 用户id 作为Bugly统计标识
        BuglyAgent.ConfigDefault(Constant.s_sUnionSiteid.ToString(), Constant.s_sApplicationVersion, string.Empty, 0);

        //登录界面设置//

        //香港大厅快速登录按钮
        btnIsCheckSet.SetActive(false);

        //游客登录
        btnQuickLogin.SetActive(false);      
        //快速登录
        btn91YLogin.SetActive(true); 
        //微信登录
        btnWXLogin.SetActive(true);
        //渠道登录
        m_goBtnQuDaoLogin.SetActive(false);

        //更新提示
        btnUpdateNotice.SetActive(false);

        GlobalUnits.Instance().Clear();
    }


    /// <summary>
    /// 在登录的构造函数获取本地储存的账户信息，并填充
    /// </summary> 
    void Start()
    {
        // Set on every entry to this scene, not just the first one.
        Constant.s_bFromLogin = true;

        // First entry: ActiveGame waits s_fStartWaitTime, and one second later LoadAudio loads the
        // audio and starts the BGM.
        if (s_bFirstOpen)
        {
            Invoke("ActiveGame", s_fStartWaitTime); 
            Invoke("LoadAudio", 1f);   
        }
        else
        {
            // Later entries: the audio is already loaded, so only the BGM is restarted, and a
            // channel build also logs out of the channel SDK.
            Invoke("ActiveGame", 0f);   
            AudioCtr.instance.PlayLoginBgm();
            if (Constant.s_nQudaoVersion == 1)
            {
                QuDaoHelper.instance.LogoutSdk();
            }
        }


        // Bugly debug mode is off only for Official builds and on for every test type.
        if (Constant.s_enAppVersionType == Constant.EnAppVersionType.Official)
        {
            BuglyAgent.ConfigDebugMode(false);
        }
        else
        {
            BuglyAgent.ConfigDebugMode(true);
        }

        BuglyAgent.InitWithAppId(Constant.s_strBuglyAPPIDAndroid);
        // Two seconds later, BuglyAgentcatch turns on Bugly's exception handler, but only for
        // Official builds.
        Invoke("BuglyAgentcatch", 2f);

        // This replaces the button layout chosen in Awake with the single channel login button.
        if (Constant.s_nQudaoVersion == 1)
        {
            SetQudaoLoginUI();
        }

        // 显示更新提示
        btnUpdateNotice.SetActive(true);
        // Awake hid the update notice button, and it is shown here on every entry. The help-server
        // connection is then opened, and each login click closes it again.
        LoginConnectCtr.instance.ConnectHelpServer();


        // The IP selection panel is for LocalTest only. It gets a fixed name so the Find check
        // prevents a second copy while one is active.
        if (Constant.s_enAppVersionType == Constant.EnAppVersionType.LocalTest)
        {
            // 设置获取服务器IP类型（非生产环境【正式服】）
            GameObject goToggleIP = GameObject.Find("PanelIPsetToggleGroup");
            if (goToggleIP == null)
            {
                goToggleIP = GameObject.Instantiate(AssetsLoadCtr.GetUIPrefab("Login/PanelIPsetToggleGroup"));
                goToggleIP.transform.parent = transform;
                goToggleIP.transform.localScale = Vector3.one;
                goToggleIP.transform.localPosition = Vector3.zero;
                goToggleIP.SetActive(true);
                goToggleIP.name = "PanelIPsetToggleGroup";
            }
        }

        //  无论是否起作用，为支持LOG客户端日志显示功能，只要不是【正式服】，均需要创建LOG客户端日志【只作为Debug使用】
        if (Constant.s_enAppVersionType == Constant.EnAppVersionType.LocalTest ||
           Constant.s_enAppVersionType == Constant.EnAppVersionType.IntranetTest ||
           Constant.s_enAppVersionType == Constant.EnAppVersionType.OutTest)
        {
            // LOG客户端日志（非生产环境【正式服】）
            GameObject goCanvasLog = GameObject.Find("CanvasLog");
            // Created for every non-Official type. It is not parented, so it sits at the scene
            // root, and the name lets Find detect an existing copy.
            if (goCanvasLog == null)
            {
                goCanvasLog = GameObject.Instantiate(AssetsLoadCtr.GetUIPrefab("Public/CanvasLog"));
                goCanvasLog.SetActive(true);
                goCanvasLog.name = "CanvasLog";
            }
        }

        // 隐藏提示
        UIPublicPanelXSYD.instance2.HideAllTip();

        //隐藏请勿操作
        if (UIPublicPanelKeepOut.instance2.ShowState)
        {
            // Each shared overlay is hidden only when its instance2 reports ShowState, so panels
            // that are not showing are left alone.
            UIPublicPanelKeepOut.instance.Hide(false);
        }

        // 隐藏实名认证
        if (UIPanelShiMingRenZheng.instance2.ShowState)
        {
            UIPanelShiMingRenZheng.instance.Hide(false);
        }


    }

    /// <summary>
    /// Instantiate names the copy with a "(Clone)" suffix, so it is renamed to sName for the Find
    /// check on the next entry to match. A missing resource does nothing.
    /// </summary>
    private void CreatePrefab(string sName)
    {
        GameObject goPanelAssets = GameObject.Find(sName);
        if (null == goPanelAssets)
        {
            GameObject goAsset = Resources.Load<GameObject>("Prefab/" + sName);
            if (goAsset != null)
            {
                goPanelAssets = GameObject.Instantiate(goAsset) as GameObject;
                goPanelAssets.SetActive(true);
                goPanelAssets.name = sName;
            }
        }
    }

    /// <summary>
    /// 查询发行是否需要屏蔽
    /// </summary>
    void DelayCheckConfirm()
    {
        //获取是否屏蔽请求
        WebInterface.instance.GetGameIsCheck(
            isCheckResult =>
            {
                int nTemp = int.Parse(isCheckResult.isCheck);

                if (nTemp == 1)
                {
                    Constant.s_bIsCheck = true;
                    Debug.Log(" Constant.s_bIsCheck ::" + Constant.s_bIsCheck);
                    Constant.s_bEnableFestival = false;
                    SetHongkongIP();
                }
                else
                {
                    Debug.Log(" Constant.s_bIsCheck ::" + Constant.s_bIsCheck);
                    Constant.s_bIsCheck = false;

                    //强制更新
                    btnUpdateNotice.SetActive(true);
                    LoginConnectCtr.instance.ConnectHelpServer();
                }
                LoginConnectCtr.instance.SetIpv6();
                CheckShowLoginUI();

            }, sFailResult =>
            {
                UIPublicSmallTip.instance.AddMsg(sFailResult);
                return;
            });
    }
    /// <summary>
    /// 查询强制更新
    /// </summary>
    void CheckUpdate()
    {
        Debug.Log("开始检查更新");

        WebInterface.instance.GetGameIsUpdateNew(
            isUpdateNewResult =>
            {
                UILoginPanelCheckUpdate.instance.SetUpdate(isUpdateNewResult);
            }, sFailResult =>
            {
                UIPublicSmallTip.instance.AddMsg(sFailResult);
                return;
            });
    }

    // 未安装微信时隐藏微信登录

    private void CheckShowWXBtn()
    {
        if (!SDKConstant.s_bWXInstalled)
        {
            btnWXLogin.SetActive(false);
        }
    }

    /// <summary>
    /// Overwrites the login host and the web base address. RefreshFinalUrl must come after both,
    /// because it rebuilds the final request address from them.
    /// </summary>
    private void SetHongkongIP()
    {
        Constant.s_sIP = "login.example";
        Constant.WebUrl = "http://mb.example/do_prop.aspx?";
        //重新构建web url
        WebInterface.instance.RefreshFinalUrl();
    }
    private void CheckShowLoginUI()
    {
    }

    /// <summary>
    /// Invoked two seconds after Start. Other build types get no exception handler from here.
    /// </summary>
    private void BuglyAgentcatch()
    {
        if (Constant.s_enAppVersionType == Constant.EnAppVersionType.Official)
        {
            BuglyAgent.EnableExceptionHandler();
        }
    }

    /// <summary>
    /// This sets s_bCanStart, which gates the back-key handling in Update. It also clears the
    /// player's identity data before the DORVINIX login panel and the scene switches are
    /// initialised.
    /// </summary>
    private void ActiveGame()
    {
        //3秒后才允许开始游戏
        s_bCanStart = true;
        //读取登录消息模拟器是否可用
        SetsCtr.ForceModuleActive();

        // The OS string is a prefix plus the version the SDK reports, for example "Android " + the
        // system version. Other platforms keep whatever value was there before.
        if (Application.platform == RuntimePlatform.Android)
        {
            SDKConstant.s_sOSVersion = "Android " + UtilAndoird.GetSystemVersion();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            SDKConstant.s_sOSVersion = "IOS " + SDKFunction.instance.IOS_Get_OSVersion();
        }

        UIPublicRollMessage.instance.ClearMsg();
        // On the first entry the open time is recorded. Later entries log the analytics account
        // out and, on Android, ask the SDK for an update.
        if (s_bFirstOpen)
        {
            Util.RecordOpenTime();
        }
        else
        {
            // 注销
            DCAccount.logout();
            if (Application.platform == RuntimePlatform.Android)
            {
                SDKFunction.instance.AN_QueryUpdate();
            }
        }

        // 玩家身份信息重置
        DataStorage.Clear_AllNeeded();

        UILoginPanel91YLogin.instance.Init();

        // This runs after the identity reset and the login panel setup. The config request itself
        // is skipped once a response has been received.
        CkeckSceneOnOffConfig();
    }

    /// <summary>
    /// Invoked only on the first entry, one second after Start. Later entries just call
    /// PlayLoginBgm directly.
    /// </summary>
    private void LoadAudio()
    {
        AssetsLoadCtr.instance.LoadAudioFromResources();
        AudioCtr.instance.PlayLoginBgm();
    }

    /// <summary>
    /// Clearing the static here makes the next login scene take the return path in Start and
    /// ActiveGame.
    /// </summary>
    private void OnDestroy()
    {
        s_bFirstOpen = false;
    }

    /// <summary>
    /// Back-key flow: nothing happens before ActiveGame. While the update notice is open, the key
    /// is ignored. Channel builds hand the key to the channel SDK's exit. Otherwise the key toggles
    /// the exit confirmation, so a second press closes it.
    /// </summary>
    private void Update()
    {
        if (s_bCanStart == false)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))//返回键的处理
        {
            if (UILoginPanelUpdateNotice.instance.ShowState)
            {
                return;
            }

            if (Constant.s_nQudaoVersion == 1)
            {
                QuDaoHelper.instance.QuDaoSDKExit();
            }
            else
            {
                if (UIPublicPanelTipExit.instance.ShowState)
                {
                    UIPublicPanelTipExit.instance.Hide(true);
                }
                else
                {
                    DataeyeStatistic.Record("登录-主界面-返回(实体键)");
                    ShowExit();
                }
            }
        }
    }

    private void ShowExit()
    {
        DataeyeStatistic.Record("登录-返回-显示");

        // Confirming disables the active EventSystem so nothing more can be clicked, then quits
        // 0.4 s later through Invoke on this component. Cancelling only records the event.
        UIPublicPanelTipExit.instance.ShowWithBtns(
            "确定要退出游戏吗？",
            UIPublicPanelTipExit.EnBtnType.Sure,
            UIPublicPanelTipExit.EnBtnType.Cancel, () => {
                DataeyeStatistic.Record("登录-返回-退出");
                GameObject.Find("EventSystem").SetActive(false); 

                Invoke("DelayQuit", 0.4f);
            },()=> {
                DataeyeStatistic.Record("登录-返回-取消");
            },
            true, true);
    }

    private void DelayQuit()
    {
        Application.Quit();
    }

    private void AddComponent()
    {
        // Each panel goes onto this same GameObject. When the register panel is added, its Awake
        // stores it as the singleton its instance property returns.
        Util.AddAnyComponent<UI91YNormalRegisterPanel>(this.gameObject);
        Util.AddAnyComponent<UILoginPanelUpdateNotice>(this.gameObject);
        Util.AddAnyComponent<UILoginPanelCheckUpdate>(this.gameObject);
    }

    private void ShowNotice()
    {
        Constant.s_bIsFirstOpenTheDay = Util.IsFirstOpenTheDay();
        if (Constant.s_bIsFirstOpenTheDay && !Constant.s_bHasShowNotice)
        {
            Constant.s_bHasShowNotice = true; 
              
            // 不再提示 
            string value = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.LoginNoticeNoTip, string.Empty);
            if (!value.Equals("1"))
            {
            }
        }
    }

    public struct StInt
    {
        public int a;
    }
    public struct StDouble
    {
        public double a;
    }
    public struct StLong
    {
        public long a;
    }


    public System.Collections.IEnumerator LoadScene(int nTargetScene)
    {
        DataGameDeal.s_bPause = true;

        // Login leads to the hall, directly (3) or through the loading scene (2), so the hall is
        // the loading target either way. Game logic is paused and the frame finishes before the
        // async load begins, and the overlay is hidden only after the load completes.
        GameScene.s_iLoadingTargetSceneID = 3;

        yield return new WaitForEndOfFrame();

        AsyncOperation op = SceneManager.LoadSceneAsync(nTargetScene);

        yield return op;

        UIPublicPanelKeepOut.instance.Hide(true);
    }

    private bool CheckTipServiceSure()
    {
        // The ImageCover state is the terms-accepted flag. It starts as the prefab sets it and is
        // flipped by the m_btnServiceCkeck branch of OnClickDo.
        if (m_goImgServiceCover.activeSelf == false)
        {
            UIPublicSmallTip.instance.AddMsg("请确认服务条款！");
            return false;
        }

        return true;
    }

    public void OnClickDo(GameObject btn)
    {
        // The key sound plays on every click, including clicks that are then rejected.
        AudioCtr.instance.PlayKeySound();

        if (btn == btnQuickLogin)
        {
            MsgHelpServerDeal.instance.CloseSocket();

            if (!CheckTipServiceSure())
            {
                return;
            }
        }
        else if (btn == btn91YLogin)
        {

            // The help-server socket is closed before the terms check, so even a rejected click
            // closes it.
            MsgHelpServerDeal.instance.CloseSocket();

            if (!CheckTipServiceSure())
            {
                return;
            }

            DataeyeStatistic.Record("登录-主界面-91Y登录");
            UILoginPanel91YLogin.instance.Show();
        }
        else if (btn == btnWXLogin)
        {

            MsgHelpServerDeal.instance.CloseSocket();
            if (!CheckTipServiceSure())
            {
                return;
            }

            DataeyeStatistic.Record("登录-主界面-微信登录");

            // The logon type becomes WX before any platform check, including when WeChat turns out
            // to be missing.
            DataStorage.LogonType = DataStorage.EmLogonType.WX;

            // In the Windows editor, fixed token values are stored and WX_Login is called
            // directly, without the overlay or the SDK.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                SDKConstant.s_sWX_AccessToken = "WX_ACCESS_TOKEN_PLACEHOLDER";
                SDKConstant.s_sWX_OpenId = "WX_OPENID_PLACEHOLDER";
                SDKConstant.s_sWX_RefreshToken = "WX_REFRESH_TOKEN_PLACEHOLDER";
                LoginConnectCtr.instance.WX_Login(SDKConstant.s_sWX_AccessToken, SDKConstant.s_sWX_OpenId);
                return;
            }

            // The overlay is shown only when WeChat is reported installed; otherwise a tip
            // explains why login is not possible.
            if (SDKConstant.s_bWXInstalled)
            {
                UIPublicPanelKeepOut.instance.Show("正在请求微信登录...", true);
                if (Application.platform == RuntimePlatform.Android)
                {
                    SDKFunction.instance.AN_WX_Login();
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    SDKFunction.instance.IOS_WX_Login();
                }
                else
                {
                    // On platforms other than Android and iOS, the overlay shown just above is
                    // hidden again before the tip appears.
                    UIPublicPanelKeepOut.instance.Hide(true);
                    UIPublicSmallTip.instance.AddMsg("当前平台不支持微信登录！");
                }
            }
            else 
            {
                UIPublicPanelTip.instance.Show("系统检测到您未安装微信，暂时无法使用微信登录功能！");
            }
        }
        else if (btn == m_goBtnQuDaoLogin)
        {

            MsgHelpServerDeal.instance.CloseSocket();

            // Channel login skips the terms check that the other login buttons require.
            DataeyeStatistic.Record("登录-主界面-渠道包登录");

            UIPublicPanelKeepOut.instance.Show("正在请求登录...", true);
            QuDaoHelper.instance.QuDaoLogin();
        }
        else if (btn == btnKeFu)
        {
            DataeyeStatistic.Record("登录-主界面-客服");

            // The callback receives the user's choice. Only true opens the customer-service
            // window; false just records the close.
            UIPublicPanelTip.instance.ShowWithBts("您正在联系客服，是否有问题需要反馈？",
                bFlag =>
                {
                    if (bFlag)
                    {
                        DataeyeStatistic.Record("登录-客服-打开");

                        SDKFunction.instance.QiYuKeFu_Open("快乐渔夫", "登录界面", "快乐渔夫", string.Empty);
                    }
                    else
                    {
                        DataeyeStatistic.Record("登录-客服-关闭");
                    }
                }, true);

        }
        else if (btn == btnIsCheckSet)
        {
            // SetHongkongIP runs whichever way the flag flips, so the login host and web address
            // are overwritten on every click.
            Constant.s_bIsCheck = !Constant.s_bIsCheck;
            CheckShowLoginUI();
            SetHongkongIP();
        }
        else if (btn == btnSet)
        {
            DataeyeStatistic.Record("登录-主界面-设置");
            UIPublicPanelGameSet.instance.Show();
        }
        else if (btn == btnExit)
        {
            DataeyeStatistic.Record("登录-主界面-返回");
            ShowExit();
        }
        else if (btn == m_btnServiceCkeck)
        {
            // Each click flips the tick that CheckTipServiceSure reads.
            DataeyeStatistic.Record("登录-主界面-条款勾");
            //勾选条款
            m_goImgServiceCover.SetActive(!m_goImgServiceCover.activeSelf);
        }
        else if (btn == m_btnService)
        {
            DataeyeStatistic.Record("登录-主界面-条款");
            Application.OpenURL("http://register.example/service.html");
        }
        else if (btn == btnUpdateNotice)
        {
            DataeyeStatistic.Record("登录-主界面-更新公告");
            UILoginPanelUpdateNotice.instance.Show();
        }
    }

    /// <summary>
    /// 检查号码是否合法
    /// </summary> 
    private bool CheckPhoneNumber(char[] sznumber)  //检查号码是否合法
    {
        //手机号码必须为11位
        int num = sznumber.Length;
        if (num != 11)
        {
            return false;
        }

        //首位必须为1
        if (sznumber[0] != '1')
        {
            return false;
        }
        //必须为数字
        for (int i = 0; i < num; i++)
        {
            if (sznumber[i] < '0' || sznumber[i] > '9')
            {
                return false;
            }
        }
        return true;
    }

    // 用户快速登录

    private void UserQuickLogin()
    {
    }

    /// <summary>
    /// 混淆指纹登录函数
    /// </summary>
    private void OnClickQuickLoginDo(GameObject obj)
    {
    }

    /// <summary>
    /// 判断是否为5s设备
    /// </summary>
    private void CheckIsPhone5s()
    {
        //判断当前iPhone设备参数是否为iPhone5s
        if (SDKConstant.s_strDeviceString == "iPhone5S" || SDKConstant.s_strDeviceString == "iPhone5")
        {
            Constant.s_bIsIphone5s = true;
        }
    }

    /// <summary>
    /// 是否为x机型
    /// </summary>
    private void CheckIsPhoneX()
    {
        //判断当前iPhone设备参数是否为iPhonex
        if (SDKConstant.s_strDeviceString == "iPhonex")
        {
            Constant.s_bIsIphoneX = true;
        }
    }

    /// <summary>
    /// Leaves the channel login button as the only visible login option.
    /// </summary>
    private void SetQudaoLoginUI()
    {
        btnQuickLogin.SetActive(false);
        btn91YLogin.SetActive(false);
        btnWXLogin.SetActive(false);
        m_goBtnQuDaoLogin.SetActive(true);
    }



    //检查场景内购，观看视频开关
    public void CkeckSceneOnOffConfig()
    {
        // The config is fetched at most once per run, because the DataStorage flag stays set
        // across scene reloads.
        if (DataStorage.SceneOnOffConfigGet)
        {
            return;
        }

        WebInterface.instance.GetSceneOnOffConfig(sSuc =>
        {
            // The flag is set as soon as a success callback arrives, before parsing. A response
            // that cannot be parsed, or whose Result is not 10000, therefore leaves an empty list
            // and is not requested again.
            DataStorage.SceneOnOffConfigGet = true;

            DataStorage.SceneOnOffConfigList.Clear();
            SceneOnOffConfigResult ret = new SceneOnOffConfigResult();

            if (ReadJson.ReadSceneOnOffConfigResult(sSuc, ref ret))
            {
                if (ret.Result == 10000)
                {
                    // The list is replaced with the parsed Data, not merged into the list cleared
                    // above.
                    DataStorage.SceneOnOffConfigList = ret.Data;
                }
                else
                {
                    Debug.Log("GetSceneOnOffConfig:" + ret.Message);
                }
            }
        }, sFail =>
        {
            // The failure callback leaves the flag false, so the next ActiveGame asks again.
            Debug.Log("GetSceneOnOffConfig sFail:" + sFail);
        });
    }
}
