/*
 * Drives the client's login flows as a Unity component reached through a static instance. Each
 * login path first closes the help-server socket. It then either logs in directly or calls a web
 * interface whose JSON reply supplies the account and password. Successful paths write the
 * credentials into GlobalUnits.s_gUserData and open a new TCPSocket to Constant.s_sIP on port
 * 9008, with a fresh GameFrame as its sink. Start records network reachability, and SetIpv6
 * decides whether the login host resolves to IPv6.
 */
using UnityEngine;
using System.Net;

public class LoginConnectCtr : MonoBehaviour
{
    public const string TAG = "LoginConnectCtr-> ";

    public static LoginConnectCtr instance = null;

    /// <summary>
    /// 测试地址
    /// </summary>
    string m_sTestUrl = "phonetest.example";
    /// <summary>
    /// 正式地址
    /// </summary>
    string m_sOfficialUrl = "phone.example";
    /// <summary>
    /// 最终地址
    /// </summary>
    string m_sFinalUrl = string.Empty;

    private static bool s_bFirstOpen = true;

    public static bool s_bIsIPV6 = false;

    public enum RegisterAccount
    {
        RegNull = 0,
        RegSendNum = 1, //现金账号
        RegAccount = 2,  //正式账号
    }

    RegisterAccount m_rRegist;
    void Awake()
    {
        instance = this;

        m_sFinalUrl = m_sTestUrl;
    }

    void Start()
    {
        // Maps reachability to 0 for none, 1 for carrier data and 2 for a local network. These are
        // the three NetworkReachability values, so exactly one branch runs.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Constant.s_nAppInternetReachability = 0;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Constant.s_nAppInternetReachability = 1;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Constant.s_nAppInternetReachability = 2;
        }
        // s_bFirstOpen is static, so it survives this component being destroyed and recreated.
        // FirstLogin clears it, so this branch runs once per app session.
        if (s_bFirstOpen)
        {
            FirstLogin();
        }
    }
    
    /// <summary>
    /// 设置是否为IPV6
    /// </summary>
    public void SetIpv6()
    {
        try
        {
            string str = string.Empty;
            // While Constant.s_bIsCheck is set, a fixed host name is resolved instead of
            // Constant.s_sIP.
            if (Constant.s_bIsCheck)//审核状态
            {
                str = "ioslogin.example";//主机名或者IP地址
            }
            else
            {
                str = Constant.s_sIP;//主机名或者IP地址
            }
            // Dns.GetHostAddresses blocks until resolution finishes. Only the first returned
            // address decides the flag, and a lookup exception or an empty result leaves it false.
            IPAddress[] ipAdd = Dns.GetHostAddresses(str);

            if (ipAdd.Length > 0 && ipAdd[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                s_bIsIPV6 = true;

            }
            else
            {
                s_bIsIPV6 = false;
            }
        }
        catch (System.Exception)
        {
            s_bIsIPV6 = false;
        }

    }


    /// <summary>
    /// 用户第一次进行登陆操作
    /// </summary>
    private void FirstLogin()
    {
        s_bFirstOpen = false;
    }

    /// <summary>
    /// 连接帮助服务器
    /// </summary>
    public void ConnectHelpServer()
    {
        MsgHelpServerDeal.instance.ConnectHelpServer();
    }

    System.Action<int, string> AcCallBack;
    public void SetCallBack(System.Action<int, string> AcCallBack)
    {
        this.AcCallBack = AcCallBack;
    }
    //快速登录
    public void UserQuickLogin(string sPhoneIMEI)
    {
        MsgHelpServerDeal.instance.CloseSocket();

        // Quick login uses the device identifier as both account and password, unhashed, and marks
        // the socket Login_Quick instead of a platform type.
        GlobalUnits.s_gUserData.szAccounts = sPhoneIMEI;
        GlobalUnits.s_gUserData.szPassWord = sPhoneIMEI;

        TCPSocket tSocket = new TCPSocket();
        tSocket.m_bLoginType = TCPSocket.LoginType.Login_Quick;

        // The sink receives the socket by ref and is registered before Connect, so it is in place
        // when the connection starts.
        ITCPSocketSink pObject = new GameFrame(ref tSocket);

        tSocket.SetTCPSocketSink(ref pObject);

        tSocket.Connect(Constant.s_sIP, (ushort)9008);
    }

    /// <summary>
    ///  用户进行登陆
    /// </summary>
    public void UserLogin(DataStorage.EmLogonType LogonType, string sName, string sPwd, bool bEncrypt = true)
    {
        MsgHelpServerDeal.instance.CloseSocket();

        // With bEncrypt true, the password is replaced by the result of MD5Help.GetMD5Code1 before
        // it is stored. The web login paths pass false and send their reply's password as is.
        if (bEncrypt)
        {
            sPwd = MD5Help.GetMD5Code1(sPwd);
        }

        //保存连接账户和密码
        GlobalUnits.s_gUserData.szAccounts = sName;
        GlobalUnits.s_gUserData.szPassWord = sPwd;
        // Account, password and logon type are set before CreateTCPSocketSink, because that method
        // takes no arguments and builds the connection afterwards.
        DataStorage.LogonType = LogonType;
        this.CreateTCPSocketSink();
    }

    /// <summary>
    /// 重新连接
    /// </summary>
    public void Reconnect()
    {
        // Takes no credentials, so it relies on the account, password and logon type that the last
        // login left in shared state.
        this.CreateTCPSocketSink();

    }

    private void CreateTCPSocketSink()
    {
        TCPSocket tSocket = new TCPSocket();
        // iPhone also gets Login_Andriod. On any other platform, m_bLoginType keeps whatever
        // default TCPSocket gives it.
        if (Application.platform == RuntimePlatform.Android)
        {
            tSocket.m_bLoginType = TCPSocket.LoginType.Login_Andriod;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tSocket.m_bLoginType = TCPSocket.LoginType.Login_Andriod;
        }

        ITCPSocketSink pObject = new GameFrame(ref tSocket);

        tSocket.SetTCPSocketSink(ref pObject);
        tSocket.Connect(Constant.s_sIP, (ushort)9008);
    }

    #region WX
    /// <summary>
    /// 微信登录
    /// </summary>
    /// <param name="sAccessToken"></param>
    /// <param name="sOpenID"></param>
    public void WX_Login(string sAccessToken, string sOpenID)
    {
        MsgHelpServerDeal.instance.CloseSocket();

        UIPublicPanelKeepOut.instance.Show("正在启动微信登录...", true);

        WebInterface.instance.WX_Login(sAccessToken, sOpenID,
            delegate(string sSucResult)
            {
                WebWXLoginResult tempInfo = new WebWXLoginResult();
                // Result 10000 is the only accepted code. Any other code hides the waiting panel
                // and shows the reply's message.
                if (SDKReadJson.ReadObj<WebWXLoginResult>( sSucResult, ref tempInfo))
                {
                    if (tempInfo.Result != 10000)
                    {
                        UIPublicPanelKeepOut.instance.Hide(true);
                        UIPublicSmallTip.instance.AddMsg(tempInfo.Message, 0);
                        return;
                    }

                    GlobalUnits.s_gUserData.szAccounts = tempInfo.Accounts;
                    GlobalUnits.s_gUserData.szPassWord = tempInfo.Password;
                    UserLogin(DataStorage.EmLogonType.WX, tempInfo.Accounts, tempInfo.Password, false);
                }
            }, delegate(string sFailResult)
            {
                UIPublicSmallTip.instance.AddMsg(sFailResult, 0);
            });
    }
    #endregion

    #region 用户中心登录
    /// <summary>
    /// 用户登录
    /// </summary>
    /// <param name="LogonType">登录类型</param>
    /// <param name="sAccount">账号</param>
    /// <param name="sPwd">密码</param>
    public void LoginWithUserCenter(DataStorage.EmLogonType LogonType, string sAccount, string sPwd,bool bEncrypt)
    {
        MsgHelpServerDeal.instance.CloseSocket();

        WebInterface.instance.UserCenterLogin(sAccount, sPwd,
         delegate(string sSucResult)
         {
             UserCenterLoginResult tempInfo = new UserCenterLoginResult();
             if (ReadJson.ReadObj<UserCenterLoginResult>(sSucResult, ref tempInfo))
             {
                 // On code 10000, the panel is shown and the returned credentials go through
                 // UserLogin without hashing. Any other code shows the reply message, and a reply
                 // that fails to parse gets a generic network tip.
                 if (tempInfo.Result == 10000)
                 {
                     UIPublicPanelKeepOut.instance.Show("正在连接服务器...", true);
                     UserLogin(LogonType, tempInfo.Accounts, tempInfo.Password, false);
                 }
                 else
                 {
                     UIPublicPanelTip.instance.Show(tempInfo.Message, null, false);
                 }
             }
             else
             {
                 UIPublicPanelTip.instance.Show("数据解析失败，请检查网络连接或稍后再试！", null, false);
             }
         },
         delegate(string sFailResult)
         {
             UIPublicPanelTip.instance.Show(sFailResult, null, false);
         }
        );
    }
    #endregion
}
