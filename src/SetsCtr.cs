/*
 * Application-wide setup. Awake, on the first instance only, fixes screen orientation, frame rate
 * and resolution. It then fills the server addresses and channel IDs in Constant from
 * s_enAppVersionType and the platform. Start, which Unity runs after every Awake, hands the
 * combined union-site ID to DCAgent and stores the running app version in local prefs. The static
 * helpers and SetResolutionChoose can be called later by other code.
 */
using System;
using System.IO;

using UnityEngine;
public class SetsCtr : MonoBehaviour
{
    private const string TAG = "SetsCtr-> ";
    public static SetsCtr instance = null;

    void Awake()
    {
        // A later instance returns here without setup and without becoming instance; it is not
        // destroyed.
        if (instance != null)
            return;
        else
            instance = this;

        Debug.Log(TAG + "Awake");

        // SetAppVersionType has to run here in Awake so that s_sUnionSiteid is built before Start
        // passes it to DCAgent.
        SetBaseGameSet();
        SetAppVersionType();
    }

    void Start()
    {
        Debug.Log(TAG + "当前运行平台：" + Application.platform);

        DCAgent.setReportMode(DCReportMode.DC_AFTER_LOGIN);
        DCAgent.setVersion(Constant.s_sApplicationVersion);
        DCAgent.setDebugMode(false);
        DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", Constant.s_sUnionSiteid);

        //使用本地缓存判断是否要提示更新
        string sCacheAppVersion = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.AppVersion, string.Empty);
        // Only a changed version is written, so the stored value ends up as the running version.
        if (!sCacheAppVersion.Equals(Constant.s_sApplicationVersion))
        {
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.AppVersion, Constant.s_sApplicationVersion);
        }
    }

    /// <summary>
    /// 基础设置
    /// </summary>
    private void SetBaseGameSet()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 30;
        Input.multiTouchEnabled = true;

        // The original screen size is captured before SetResolution below changes it.
        Constant.OriScreenWidth = Screen.width;
        Constant.OriScreenHeight = Screen.height;

        // The false argument keeps the 1280 by 738 window out of fullscreen.
        Screen.SetResolution(1280, 738, false);
    }
    /// <summary>
    /// 选择分辨率
    /// </summary>
    /// <param name="Value"></param>
    public void SetResolutionChoose(int Value)
    {
        Debug.Log(TAG + " SetResolutionChoose," + Value);
        // 0, 1 and 2 pick the low, default and high presets; any other value changes nothing.
        if (Value == 0)
        {
            PlayerSet.LowSet();
        }
        else if (Value == 1)
        {
            PlayerSet.DefaultSet();
        }
        else if (Value == 2)
        {
            PlayerSet.HighSet();
        }
    }
    public static bool MultiTouchEnabled
    {
        set
        {
            Input.multiTouchEnabled = value;
        }
        get
        {
            return Input.multiTouchEnabled;
        }
    }

    /// <summary>
    /// 强制强制操作UGUI组件的各种事件，这样在强制弹出面板时，底层面板上的UGUI组件就失去了操作的权限
    /// </summary>
    public static void ForceModuleActive()
    {
        // Only an object named exactly EventSystem is touched, and each of the two modules is
        // changed only if it is attached.
        GameObject obj = GameObject.Find("EventSystem");
        if (obj)
        {
            UnityEngine.EventSystems.StandaloneInputModule sim = obj.GetComponent<UnityEngine.EventSystems.StandaloneInputModule>();
            if (sim) sim.forceModuleActive = true;

            UnityEngine.EventSystems.TouchInputModule tim = obj.GetComponent<UnityEngine.EventSystems.TouchInputModule>();
            if (tim) tim.forceModuleActive = true;
        }
    }
    /// <summary>
    /// 读取 android 电池电量
    /// 
    /// 读取失败时返回-1
    /// 得到的值在0-100
    /// </summary>
    /// <returns></returns>
    public int GetBatteryLevel()
    {
        try
        {
            string capacity = System.IO.File.ReadAllText("/sys/class/power_supply/battery/capacity");
            // int.Parse accepts the trailing newline of the sysfs file. A missing file, a read
            // failure or non-numeric text all land in the catch and give -1.
            return int.Parse(capacity);
        }
        catch (Exception)
        {

        }
        return -1;
    }


    void OnApplicationQuit()
    {
        DCAgent.onKillProcessOrExit();
    }

    public void SetSetAppdevelopmentmodel() {
        string devemodel = QuDaoHelper.instance.getMetaDataSdk("developmentmodel");
        // Any metadata value other than debug selects Official; SetAppVersionType has to run
        // afterwards for the server settings to follow.
        if (devemodel.Equals("debug")) {
           
            Constant.s_enAppVersionType = Constant.EnAppVersionType.IntranetTest;
        }
        else
        {
            Constant.s_enAppVersionType = Constant.EnAppVersionType.Official;
        }
    }

    /// <summary>
    /// 设置版本和登陆服务器网络
    /// </summary>
    public void SetAppVersionType()
    {
        Debug.Log(TAG + "SetAppVersionType");
        string s = "http";
        // Gold purchase stays off except in the two test types that turn it back on.
        Constant.s_bCanBuyLeiByGold = false;
        switch (Constant.s_enAppVersionType)
        {
            case Constant.EnAppVersionType.Official://线上正式
                Constant.s_sIP = "login.game.example";
                Constant.WebUrl = s + "://web.game.example/do_prop.aspx?";
                Constant.ActivitysUrl = "https://web.game.example/center.aspx?";
                break;
            // BanHao clears WebUrl and leaves ActivitysUrl as it was.
            case Constant.EnAppVersionType.BanHao://版号
                Constant.s_sIP = "203.0.113.10";
                Constant.WebUrl = "";
                break;
            case Constant.EnAppVersionType.IntranetTest://内网测试 UseGM
                Constant.s_sIP = "203.0.113.20";
                Constant.WebUrl = s + "://webtest.game.example/do_prop.aspx?";
                Constant.ActivitysUrl = "https://webtest.game.example/center.aspx?";
                Constant.s_bCanBuyLeiByGold = true;
                break;
            case Constant.EnAppVersionType.LocalTest://本地测试 UseGM
                Constant.s_sIP = "127.0.0.1";
                Constant.WebUrl = s + "://webtest.game.example/do_prop.aspx?";
                Constant.ActivitysUrl = "https://webtest.game.example/center.aspx?";
                Constant.s_bCanBuyLeiByGold = true;
                break;
            case Constant.EnAppVersionType.OutTest://外网测试
                Constant.s_sIP = "203.0.113.30";
                Constant.WebUrl = s + "://web.game.example/do_prop.aspx?";
                Constant.ActivitysUrl = "https://web.game.example/center.aspx?";
                break;
        }
        Constant.c_nSiteid = 688;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Constant.c_nUnionid = 164;
                SDKConstant.c_sWXAppID = "YOUR_WX_APP_ID";
                SDKConstant.c_sWXAppSecret = "YOUR_WX_APP_SECRET";
                break;
            case RuntimePlatform.IPhonePlayer:
                // Only target versions 0 and 1 set IDs; any other value keeps the previous
                // c_nUnionid and SDK keys.
                if (Constant.s_nTargetVersion==0)
			    {
                    Constant.c_nUnionid = 172;
                    SDKConstant.c_sWXAppID = "YOUR_WX_APP_ID";
                    SDKConstant.c_sWXAppSecret = "YOUR_WX_APP_SECRET";
                    Constant.s_uHelfServerType = 2;
			    }
			    else if (Constant.s_nTargetVersion == 1)
			    {
                    Constant.c_nUnionid = 173;
                    SDKConstant.c_sWXAppID = "YOUR_WX_APP_ID_2";
                    SDKConstant.c_sWXAppSecret = "YOUR_WX_APP_SECRET_2";
                    Constant.s_uHelfServerType = 1;
			    }
                break;
            default:
                break;
        }
        // Formats as union-site, for example 164-688 on Android.
        Constant.s_sUnionSiteid = Constant.c_nUnionid.ToString() + "-" + Constant.c_nSiteid.ToString();
    }
}
