/*
 * Wraps one Java web view window object for Unity on Android. The constructor fetches the current
 * activity and hands it to the Java object's Init. Every public method after that forwards its
 * arguments unchanged through AndroidJavaObject.Call. No state is kept on the C# side beyond the
 * two Java object references, so results such as the show state are read back from Java on each
 * call.
 */
using UnityEngine;

/// <summary>
/// Forwards each call by name to a Java object of class com.renlador.webtool.WebViewWindow. Method names
/// and argument order must match the Java side exactly, because they are resolved only at runtime.
/// </summary>
public class WebViewForAndroid
{
    /// <summary>
    /// Current Android activity, fetched once in the constructor and passed to Init.
    /// </summary>
    private AndroidJavaObject m_mainactivity;
    /// <summary>
    /// Every public method calls through this object; it is created in the constructor and never
    /// replaced.
    /// </summary>
    private AndroidJavaObject m_webViewWindow;

    public WebViewForAndroid()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_mainactivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        m_webViewWindow = new AndroidJavaObject("com.renlador.webtool.WebViewWindow");
        // Init runs before any other call can be made, since nothing else can reach the object
        // until the constructor returns.
        m_webViewWindow.Call("Init", new object[] { m_mainactivity });
    }

    public void SetMargin(int left, int top, int right, int bottom)
    {
        // Values are boxed in the order given, so the Java method must accept (left, top, right,
        // bottom) as ints; SetMarginPercent does the same with floats.
        m_webViewWindow.Call("SetMargin", new object[] { left, top, right, bottom });
    }

    public void SetMarginPercent(float left, float top, float right, float bottom)
    {
        m_webViewWindow.Call("SetMarginPercent", new object[] { left, top, right, bottom });
    }

    public void LoadUrl(string url)
    {
        m_webViewWindow.Call("LoadUrl", new object[] { url });
    }

    public void PostUrl(string url, byte[] data)
    {
        // Unity's bridge passes the byte array on as a Java byte array; WebViewWindow.PostUrl
        // supplies it already encoded as UTF-8.
        m_webViewWindow.Call("PostUrl", new object[] { url, data });
    }

    public void LoadData(string data, string mimeType, string encoding)
    {
        m_webViewWindow.Call("LoadData", new object[] { data, mimeType, encoding });
    }

    public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string failUrl)
    {
        m_webViewWindow.Call("LoadDataWithBaseURL", new object[] { baseUrl, data, mimeType, encoding, failUrl });
    }

    public void Show(bool show)
    {
        m_webViewWindow.Call("Show", new object[] { show });
    }

    public bool GetShowState()
    {
        // The generic Call overload reads the Java return value as a boolean; the other methods
        // use the non-generic form and ignore any result.
        return m_webViewWindow.Call<bool>("GetShowState");
    }

    public void ClearCache()
    {
        // An empty argument array calls the Java method with no parameters.
        m_webViewWindow.Call("ClearCache", new object[] { });
    }

    public void SetHorizontalScrollbarOverlay(bool overlay)
    {
        m_webViewWindow.Call("SetHorizontalScrollbarOverlay", new object[] { overlay });
    }

    public void SetVerticalScrollbarOverlay(bool overlay)
    {
        m_webViewWindow.Call("SetVerticalScrollbarOverlay", new object[] { overlay });
    }

    public void SavePassword(string host, string username, string password)
    {
        m_webViewWindow.Call("SavePassword", new object[] { host, username, password });
    }

    public void SetHttpAuthUsernamePassword(string host, string realm, string username, string password)
    {
        m_webViewWindow.Call("SetHttpAuthUsernamePassword", new object[] { host, realm, username, password });
    }

    public void StopLoading()
    {
        m_webViewWindow.Call("StopLoading", new object[] { });
    }

    public void Reload()
    {
        m_webViewWindow.Call("Reload", new object[] { });
    }

    public void GoBack()
    {
        m_webViewWindow.Call("GoBack", new object[] { });
    }

    public void GoForward()
    {
        m_webViewWindow.Call("GoForward", new object[] { });
    }

    public void GoBackOrForward(int steps)
    {
        m_webViewWindow.Call("GoBackOrForward", new object[] { steps });
    }

    public void PageUp(bool top)
    {
        m_webViewWindow.Call("PageUp", new object[] { top });
    }

    public void PageDown(bool bottom)
    {
        m_webViewWindow.Call("PageDown", new object[] { bottom });
    }

    public void ClearView()
    {
        m_webViewWindow.Call("ClearView", new object[] { });
    }

    public void SetInitialScale(int scaleInPercent)
    {
        m_webViewWindow.Call("SetInitialScale", new object[] { scaleInPercent });
    }

    public void InvokeZoomPicker()
    {
        m_webViewWindow.Call("InvokeZoomPicker", new object[] { });
    }

    public void PauseTimers()
    {
        m_webViewWindow.Call("PauseTimers", new object[] { });
    }

    public void ResumeTimers()
    {
        m_webViewWindow.Call("ResumeTimers", new object[] { });
    }

    public void ClearFormData()
    {
        m_webViewWindow.Call("ClearFormData", new object[] { });
    }

    public void ClearHistory()
    {
        m_webViewWindow.Call("ClearHistory", new object[] { });
    }

    public void ClearSslPreferences()
    {
        m_webViewWindow.Call("ClearSslPreferences", new object[] { });
    }

    public void Destroy()
    {
        m_webViewWindow.Call("Destroy", new object[] { });
    }

    /// <summary>
    /// WebViewWindow passes its unique game object name and "OnCallFromWeb" here; this is how
    /// messages from the page find their way back to it.
    /// </summary>
    public void SetUnityCallBack(string objName, string methodName)
    {
        m_webViewWindow.Call("SetUnityCallBack", new object[] { objName, methodName });
    }
}
