/// <summary>
/// Values the native SDKs hand to the game (device, WeChat). On a device without them these
/// defaults stay: no WeChat, no SIM card, a fixed device id.
/// </summary>
public class SDKConstant
{
    //微信
    public static string c_sWXAppID = string.Empty;
    public static string c_sWXAppSecret = string.Empty;
    public static bool s_bWXInstalled = false;
    public static string s_sWX_AccessToken = string.Empty;
    public static string s_sWX_OpenId = string.Empty;
    public static string s_sWX_RefreshToken = string.Empty;

    //web数据加密
    public const string DESKEY = DESHelp.c_sDefultKey;

    //设备
    public static string s_sOSVersion = "Linux " + System.Environment.OSVersion.Version;
    public static string s_sUniqueIdentifier = "LINUX-DEVICE-0001";
    public static string s_strDeviceString = string.Empty;
    public static int s_iSimProvider = 3;//3:没有SIM卡
}
