/*
 * Gives a Unity game object control over one Android web view and a route for messages coming back
 * from the page. CreateAnWebView must run before any other method, because until then the wrapped
 * WebViewForAndroid is null and every forwarding call would throw. It gives the object a unique
 * name and registers that name with the Java side. Messages then arrive at OnCallFromWeb and are
 * passed to the delegate set by SetWebCallBack. Destroy and OnDestroy share the job of tearing
 * down the Java window.
 */
using System;
using UnityEngine;

/// <summary>
/// web view window.
/// </summary>
public class WebViewWindow : MonoBehaviour
{
    /// <summary>
    /// Shared by all windows and only incremented, so the first name ends in 1 and no two windows
    /// created in one run share a name.
    /// </summary>
    private static int s_nWebViewID = 0;

    private Action<string> AcCallFromWeb;

    private WebViewForAndroid m_WebViewForAndroid;

    public void CreateAnWebView()
    {
        s_nWebViewID++;
        gameObject.name = "WebViewWindow__" + s_nWebViewID;
        m_WebViewForAndroid = new WebViewForAndroid();
        // Must follow the rename, since the name registered here is what incoming messages are
        // addressed to.
        m_WebViewForAndroid.SetUnityCallBack(gameObject.name, "OnCallFromWeb");
    }

    public void SetMargin(int left, int top, int right, int bottom)
    {
        m_WebViewForAndroid.SetMargin(left, top, right, bottom);
    }

    public void SetMarginPercent(float left, float top, float right, float bottom)
    {
        m_WebViewForAndroid.SetMarginPercent(left, top, right, bottom);
    }

    public void LoadUrl(string url)
    {
        m_WebViewForAndroid.LoadUrl(url);
    }

    public void PostUrl(string url, string data)
    {
        // The string is first turned into bytes with the platform default encoding; the next line
        // re-encodes those bytes from that encoding to UTF-8 before they are posted.
        byte[] postData = System.Text.Encoding.Default.GetBytes(data);
        // 此句很重要，如果是中文编码的，服务器端需要UTF-8的编码
        postData = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, postData);
        m_WebViewForAndroid.PostUrl(url, postData);
    }

    public void LoadData(string data, string mimeType, string encoding)
    {
        m_WebViewForAndroid.LoadData(data, mimeType, encoding);
    }

    public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string failUrl)
    {
        m_WebViewForAndroid.LoadDataWithBaseURL(baseUrl, data, mimeType, encoding, failUrl);
    }

    public void Show(bool show)
    {
        m_WebViewForAndroid.Show(show);
    }

    public bool GetShowState()
    {
        return m_WebViewForAndroid.GetShowState();
    }

    public void ClearCache()
    {
        m_WebViewForAndroid.ClearCache();
    }

    public void SetHorizontalScrollbarOverlay(bool overlay)
    {
        m_WebViewForAndroid.SetHorizontalScrollbarOverlay(overlay);
    }

    public void SetVerticalScrollbarOverlay(bool overlay)
    {
        m_WebViewForAndroid.SetVerticalScrollbarOverlay(overlay);
    }

    public void SavePassword(string host, string username, string password)
    {
        m_WebViewForAndroid.SavePassword(host, username, password);
    }

    public void SetHttpAuthUsernamePassword(string host, string realm, string username, string password)
    {
        m_WebViewForAndroid.SetHttpAuthUsernamePassword(host, realm, username, password);
    }

    public void StopLoading()
    {
        m_WebViewForAndroid.StopLoading();
    }

    public void Reload()
    {
        m_WebViewForAndroid.Reload();
    }

    public void GoBack()
    {
        m_WebViewForAndroid.GoBack();
    }

    public void GoForward()
    {
        m_WebViewForAndroid.GoForward();
    }

    public void GoBackOrForward(int steps)
    {
        m_WebViewForAndroid.GoBackOrForward(steps);
    }

    public void PageUp(bool top)
    {
        m_WebViewForAndroid.PageUp(top);
    }

    public void PageDown(bool bottom)
    {
        m_WebViewForAndroid.PageDown(bottom);
    }

    public void ClearView()
    {
        m_WebViewForAndroid.ClearView();
    }

    public void SetInitialScale(int scaleInPercent)
    {
        m_WebViewForAndroid.SetInitialScale(scaleInPercent);
    }

    public void InvokeZoomPicker()
    {
        m_WebViewForAndroid.InvokeZoomPicker();
    }

    public void PauseTimers()
    {
        m_WebViewForAndroid.PauseTimers();
    }

    public void ResumeTimers()
    {
        m_WebViewForAndroid.ResumeTimers();
    }

    public void ClearFormData()
    {
        m_WebViewForAndroid.ClearFormData();
    }

    public void ClearHistory()
    {
        m_WebViewForAndroid.ClearHistory();
    }

    public void ClearSslPreferences()
    {
        m_WebViewForAndroid.ClearSslPreferences();
    }

    public void Destroy()
    {
        // The Java window is destroyed and the field cleared before the game object goes.
        // OnDestroy, which Unity runs during that destruction, then finds null and skips a second
        // Java Destroy.
        m_WebViewForAndroid.Destroy();
        m_WebViewForAndroid = null;
        GameObject.Destroy(gameObject);
    }

    public void WebView_SetJavascriptInterfaceScheme(string scheme)
    {
    }

    /// <summary>
    /// Replaces any earlier delegate; passing null stops forwarding, since OnCallFromWeb checks for
    /// null.
    /// </summary>
    public void SetWebCallBack(Action<string> AcCallFromWeb)
    {
        this.AcCallFromWeb = AcCallFromWeb;
    }

    //触发web的消息通过该函数
    public void OnCallFromWeb(string str)
    {
        // Messages that arrive before SetWebCallBack, or after it is given null, are dropped.
        if (AcCallFromWeb != null)
        {
            AcCallFromWeb(str);
        }
    }

    /// <summary>
    /// Covers the case where the game object is destroyed without calling Destroy, so the Java
    /// window is still released.
    /// </summary>
    void OnDestroy()
    {
        if (m_WebViewForAndroid != null)
        {
            m_WebViewForAndroid.Destroy();
            m_WebViewForAndroid = null;
        }
    }
}
