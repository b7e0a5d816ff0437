using UnityEngine;

/// <summary>
/// Bridge to the channel (QuDao) SDK: login, logout, pay, exit and the build's meta-data. This
/// build carries no channel SDK, so it answers as one without it: no meta-data, login refused,
/// payments unpaid through SDKFunction.AcQuDaoPayResult.
/// </summary>
public class QuDaoHelper
{
    private const string TAG = "QuDaoHelper-> ";
    public static QuDaoHelper instance = new QuDaoHelper();

    public string getMetaDataSdk(string sKey)
    {
        return string.Empty;
    }

    public void QuDaoLogin()
    {
        Debug.Log(TAG + "QuDaoLogin:没有渠道SDK");
        UIPublicPanelKeepOut.instance.Hide(true);
        UIPublicSmallTip.instance.AddMsg("当前平台不支持渠道登录！");
    }

    public void LogoutSdk()
    {
        Debug.Log(TAG + "LogoutSdk:没有渠道SDK");
    }

    public void QuDaoSDKExit()
    {
        Debug.Log(TAG + "QuDaoSDKExit:没有渠道SDK");
    }

    public void PayWithQudao(int nSubPayType, int nPayType, string sOrder, int nPrice, int nCount, string sUserID, string sPayName)
    {
        Debug.Log(TAG + "PayWithQudao:没有渠道SDK，订单:" + sOrder);
        if (SDKFunction.instance == null || SDKFunction.instance.AcQuDaoPayResult == null)
            return;
        SDKCBResult sdkCBResult = new SDKCBResult();
        sdkCBResult.result = "fail";
        sdkCBResult.msg = "当前平台不支持渠道支付！";
        SDKFunction.instance.AcQuDaoPayResult(sdkCBResult);
    }
}
