/*
 * Builds and runs an account registration panel. Init either reuses a "Panel91YNormalRegister"
 * child or creates one from the Login prefab, caches its three input fields and four buttons, and
 * sends every click to OnClickDo. The confirm button checks the service-terms tick and the account
 * length, shows a blocking overlay and calls MakeRegist. MakeRegist posts the trimmed fields
 * through WebInterface and, on a parsed success result, goes on to UserLogin. Init must run before
 * ShowPanel91yRegister or any click; the instance property calls it on every access, and m_bInited
 * makes only the first call do the work.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// @Function : 91Y注册页面
/// @Desc : 负责注册页面界面的显示和交互
/// </summary>
public class UI91YNormalRegisterPanel : UIPanelBase
{
    private const string TAG = "UILoginPanel91YNormalRegister-> ";
    /// <summary>
    /// Set by Awake only while still null, so the first component keeps the slot and any later one
    /// does not replace it.
    /// </summary>
    private static UI91YNormalRegisterPanel _instance;
    private Transform m_trSelfPanel; //自身面板      
    // 注册信息  
    private InputField inputRegAccounts;
    private InputField inputRegName;
    private InputField inputRegPassword;

    private Transform m_trBg;
    private GameObject m_go91yRegSure;
    private GameObject m_go91yRegCancel;
    private GameObject m_go91yRegService;
    private GameObject m_goServiceCkeck;
    private GameObject m_goImgServiceCover;
    
    /// <summary>
    /// Set at the very start of Init. Every later Init call, including the one made on each access
    /// to the instance property, then returns at once.
    /// </summary>
    private bool m_bInited; //界面是否加载完毕
    /// <summary>
    /// 单例
    /// </summary>  

    public static UI91YNormalRegisterPanel instance
    {
        get
        {
            _instance.Init();   
            return _instance;
        }
    }

    /// <summary>
    /// 单例化
    /// </summary> 

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (m_bInited) return;
        m_bInited = true;

        // A panel that is already a child of this object is reused. The prefab is instantiated
        // only when no child with this name exists.
        m_trSelfPanel = transform.FindChild("Panel91YNormalRegister");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Login/Panel91YNormalRegister");
            GameObject goPanelRegst = GameObject.Instantiate(goPrefab);
            // The new panel stays inactive until ShowPanel91yRegister(true) activates it.
            goPanelRegst.SetActive(false);
            goPanelRegst.name = "Panel91YNormalRegister";
            goPanelRegst.transform.SetParent(transform);
            goPanelRegst.transform.localScale = Vector3.one;

            // Both anchors sit at the centre, so sizeDelta is the panel's absolute size, 1284×742,
            // and a zero anchoredPosition3D puts it in the parent's centre.
            RectTransform recl = goPanelRegst.GetComponent<RectTransform>();
            recl.anchorMin = new Vector2(0.5f, 0.5f);
            recl.anchorMax = new Vector2(0.5f, 0.5f);
            recl.sizeDelta = new Vector2(1284f, 742f);
            recl.anchoredPosition3D = Vector3.zero;

            m_trSelfPanel = goPanelRegst.transform;
        }

        // All controls are looked up under Content/Bg. If a child is missing, FindChild returns
        // null and the chained call on it throws here.
        m_trBg = m_trSelfPanel.FindChild("Content").FindChild("Bg");

        // 注册信息  
        inputRegAccounts = m_trBg.FindChild("RegAccounts").GetComponent<InputField>();
        inputRegName = m_trBg.FindChild("RegNickName").GetComponent<InputField>();
        inputRegPassword = m_trBg.FindChild("RegPassword").GetComponent<InputField>();
        m_go91yRegSure = m_trBg.FindChild("BtnRegSure").gameObject;
        m_go91yRegCancel = m_trBg.FindChild("BtnRegCancel").gameObject;
        m_go91yRegService = m_trBg.FindChild("BtnRegService").gameObject;
        m_goServiceCkeck = m_trBg.FindChild("BtnServiceBg").gameObject;
        // The Checkmark's active state is the only record of whether the terms are accepted.
        // OnClickDo both reads it and flips it.
        m_goImgServiceCover = m_goServiceCkeck.transform.FindChild("Checkmark").gameObject;

        // All four buttons share OnClickDo, which tells them apart by comparing references.
        // Because Init's body runs once, each handler is added only once.
        CustomEventTrigger.Get(m_go91yRegSure).onClick += OnClickDo;
        CustomEventTrigger.Get(m_go91yRegCancel).onClick += OnClickDo;
        CustomEventTrigger.Get(m_go91yRegService).onClick += OnClickDo;
        CustomEventTrigger.Get(m_goServiceCkeck).onClick += OnClickDo; 
    } 

    /// <summary>
    /// 显示隐藏91Y注册界面
    /// </summary>  

    public void ShowPanel91yRegister(bool show)
    {
        // Hiding only deactivates the panel, so the typed text and the terms tick are still there
        // when it is shown again.
        m_trSelfPanel.gameObject.SetActive(show);
        if (show)
        {
            ShowChild(m_trSelfPanel.gameObject);
        }
    }

    // 子物体显示

    private void ShowChild(GameObject parent)
    {
        Transform trContent = parent.transform.FindChild("Content");
        if (trContent)
        {
            // Content is set to half scale and tweened back to full size over 0.2 s with DOTween,
            // so the panel pops in each time it is shown.
            trContent.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            trContent.DOScale(new Vector3(1f,1f,1f), 0.2f);

            // Every Button under Content is also set back to scale 1 while the panel opens.
            Button[] buttons = trContent.GetComponentsInChildren<Button>();
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].transform.localScale = Vector3.one;
            }
        }
    }


    /// <summary>
    /// 事件处理
    /// </summary>  

    public void OnClickDo(GameObject btn)
    {
        if (btn == m_go91yRegSure)
        {
            // The terms check comes first, then the length check. The overlay is shown only after
            // both pass, so a rejected click leaves no overlay to hide.
            if (!m_goImgServiceCover.activeSelf)
            {
                UIPublicSmallTip.instance.AddMsg("请确认服务条款！");
                return;
            }

            if (!CheckAccountsLength())
            {
                UIPublicSmallTip.instance.AddMsg("账号长度应该为6到18个字符！");
                return;
            }

            UIPublicPanelKeepOut.instance.Show("努力连接中...", true);

            MakeRegist();
        }
        else if (btn == m_go91yRegCancel)
        {
            ShowPanel91yRegister(false); 
        }
        else if (btn == m_go91yRegService)
        {
            Application.OpenURL("http://register.example/service.html"); 
        }
        else if (btn == m_goServiceCkeck)
        {
            m_goImgServiceCover.SetActive(!m_goImgServiceCover.activeSelf); 
        } 
    }

    /// <summary>
    /// 检测账号长度
    /// </summary>  

    public bool CheckAccountsLength()
    {
        // The length is taken from the raw text, before MakeRegist trims it. Five characters fail,
        // six to eighteen pass and nineteen fail. "abcde " counts as 6 and passes, but is then
        // sent as "abcde".
        int nAccountsLength = inputRegAccounts.text.Length; 
        if (nAccountsLength >= 6 && nAccountsLength <= 18)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 点击注册按钮
    /// </summary>  

    public void MakeRegist()
    {
        string sAccount = inputRegAccounts.text.Trim();
        string sName = inputRegName.text.Trim();
        string sPwd = inputRegPassword.text.Trim();
        string sUniqueIdentifier = SDKConstant.s_sUniqueIdentifier;

        // If any field is empty after trimming, the overlay shown by OnClickDo is hidden and the
        // method returns with no message and no request.
        if (sAccount == string.Empty || sName == string.Empty || sPwd == string.Empty)
        {
            UIPublicPanelKeepOut.instance.Hide(true);
            return;
        }

        WebInterface.instance.MakeNormalRegist(sUniqueIdentifier, sAccount, sName, sPwd,
            sNormalRegisterResult =>
                {
                    RequestNormalRegister requestNormalRegister = new RequestNormalRegister();
                    // ReadObj fills requestNormalRegister from the response. A false return leads
                    // to the parse-failure tip, not to the Result check.
                    if (ReadJson.ReadObj(sNormalRegisterResult, ref requestNormalRegister))
                    {
                        if (requestNormalRegister.Result == 10000)
                        {
                            // Only a Result of 10000 continues to login. Any other value shows the
                            // server's Message in a tip instead.
                            UIPublicPanelKeepOut.instance.Show("正在连接服务器...", true);

                            // The automatic login after registering runs on every platform.
                            // The fields are read again inside the callback, so an edit made
                            // while the request was in flight changes which credentials are
                            // saved and logged in. Login type 4 is passed, but UserLogin logs
                            // in as Y91 whatever it receives.
                            UserLogin(inputRegAccounts.text.Trim(), inputRegPassword.text.Trim(), 4);
                        }
                        else
                        {
                            UIPublicPanelTip.instance.Show(requestNormalRegister.Message);
                            return;
                        }
                    }
                    else
                    {
                        UIPublicPanelTip.instance.Show("数据解析失败，请检查网络连接或稍后再试！");
                        return;
                    }
                }, sFailResult =>
                    {
                        UIPublicPanelTip.instance.Show(sFailResult);
                        return;
                    });
    }

    // 开始登录

    public void UserLogin(string name, string pwd, int loginType)
    {
        // The account and password are added to the saved list of the 91Y login panel before the
        // connection starts, so they are stored whatever the login result.
        UIPublicPanelKeepOut.instance.Show("努力连接中...", true);

        // 添加保存的帐号
        UILoginPanel91YLogin.instance.AddToSavedAccount(new SavedAccount(name, pwd));

        LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, name, pwd, true);
    }
}
