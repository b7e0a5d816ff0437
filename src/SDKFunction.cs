/*
 * Answers every payment and share request at once with a "fail" SDKCBResult through the matching
 * Ac*Result action, from inside the requesting call. Login, update query and customer-service
 * calls only write to the log. The first instance to wake becomes the static instance and survives
 * scene loads. Device queries read SDKConstant and Application values, and copied text is kept in
 * a static field rather than a system clipboard.
 */
using System;
using UnityEngine;

/// <summary>
/// Bridge to the native SDKs (WeChat login, share and pay, Alipay, device data, update query,
/// customer service). This build carries none of them: every call answers as a device without
/// them, through the same Ac*Result callbacks (WeChat not installed, payments unpaid).
/// </summary>
public class SDKFunction : MonoBehaviour
{
    private const string TAG = "SDKFunction-> ";
    public static SDKFunction instance;

    public Action<SDKCBResult> AcAliPayResult;
    public Action<SDKCBResult> AcWXPayResult;
    public Action<SDKCBResult> AcQuDaoPayResult;
    public Action<SDKCBResult> AcWXShareResult;

    /// <summary>
    /// 七鱼客服的用户信息项
    /// </summary>
    public class QiYuUserDataItem
    {
        public string key;
        public string label;
        public string value;

        public QiYuUserDataItem(string key, string label, string value)
        {
            this.key = key;
            this.label = label;
            this.value = value;
        }
    }

    void Awake()
    {
        // Only the first Awake sets instance; later copies leave it unchanged and stay in the
        // scene.
        if (instance != null)
            return;
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Logs every answer. If a callback is set, it is called at once on the caller's thread, before
    /// the request method returns, so a callback assigned after the request gets nothing.
    /// </summary>
    private void Answer(Action<SDKCBResult> acResult, string sResult, string sMsg)
    {
        Debug.Log(TAG + sResult + ":" + sMsg);
        if (acResult == null)
            return;
        SDKCBResult sdkCBResult = new SDKCBResult();
        sdkCBResult.result = sResult;
        sdkCBResult.msg = sMsg;
        acResult(sdkCBResult);
    }

    #region 支付
    public void AN_Start_AliPay(string sOrderInfo) { Answer(AcAliPayResult, "fail", "当前设备不支持支付宝支付！"); }
    public void IOS_Start_AliPay(string sOrderInfo) { Answer(AcAliPayResult, "fail", "当前设备不支持支付宝支付！"); }

    public void AN_WX_Pay(string appid, string partnerid, string prepayid, string timestamp, string noncestr, string package, string sign)
    {
        Answer(AcWXPayResult, "fail", "系统检测到您未安装微信，无法使用微信支付！");
    }

    public void IOS_WX_Pay(string appid, string partnerid, string prepayid, string timestamp, string noncestr, string package, string sign)
    {
        Answer(AcWXPayResult, "fail", "系统检测到您未安装微信，无法使用微信支付！");
    }
    #endregion

    #region 微信登录与分享
    /// <summary>
    /// Login only writes to the log: no Ac* callback is raised, so the caller gets no login result.
    /// </summary>
    public void AN_WX_Login() { Debug.Log(TAG + "未安装微信"); }
    public void IOS_WX_Login() { Debug.Log(TAG + "未安装微信"); }

    public void AN_WX_Share_Image(byte[] byImage, int nSharePlat) { Answer(AcWXShareResult, "fail", "未安装微信"); }

    public void AN_WX_Share_WebPage(string sUrl, int nSharePlat, string sImage, string sTitle, string sDescribe)
    {
        Answer(AcWXShareResult, "fail", "未安装微信");
    }

    public void AN_WX_Share_WebPage_ByAn(string sUrl, int nSharePlat, string sIcon, string sTitle, string sDescribe)
    {
        Answer(AcWXShareResult, "fail", "未安装微信");
    }

    public void IOS_WX_Share_WebPage(string sUrl, int nSharePlat, string sImage, string sTitle, string sDescribe)
    {
        Answer(AcWXShareResult, "fail", "未安装微信");
    }
    #endregion

    #region 设备
    /// <summary>
    /// Returns the SDKConstant default, "Linux " followed by the runtime's OS version.
    /// </summary>
    public string IOS_Get_OSVersion() { return SDKConstant.s_sOSVersion; }
    public string IOS_Get_Version() { return Application.version; }
    public void AN_QueryUpdate() { Debug.Log(TAG + "AN_QueryUpdate:没有更新服务"); }

    /// <summary>
    /// Holds only the last copied text; each copy overwrites it.
    /// </summary>
    public static string s_sClipboard = string.Empty;//没有系统剪贴板，复制的文本留在这里
    public void CopyTextToClipboard(string sText) { s_sClipboard = sText; }
    #endregion

    #region 七鱼客服
    /// <summary>
    /// Customer-service calls only write to the log, and logout does nothing.
    /// </summary>
    public void QiYuKeFu_SetUserInfo(int nUserID, string sData) { Debug.Log(TAG + "QiYuKeFu_SetUserInfo:" + nUserID + "," + sData); }
    public void QiYuKeFu_Open(string sTitle, string sSourceTitle, string sSourceDesc, string sCustom = "") { Debug.Log(TAG + "QiYuKeFu_Open:没有七鱼客服"); }
    public void QiYuKeFu_LogOut() { }
    #endregion
}
