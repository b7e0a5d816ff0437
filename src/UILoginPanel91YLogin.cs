/*
 * Runs a login panel with account and password fields, a drop-down of remembered accounts, and
 * buttons for login, register, close and the list. Init finds or builds the panel, wires the
 * buttons and loads remembered accounts from local prefs into m_dtySavedAccounts. The drop-down
 * rows are rebuilt from that dictionary only when m_bHasChange is set. Logging in first records
 * the typed account as the newest remembered one, then either goes through a web user-center check
 * or connects directly. Each change to the remembered accounts is written back to prefs as JSON.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLADOR;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public class UILoginPanel91YLogin : UIPanelBase
{
    private const string TAG = "UILoginPanel91YLogin-> ";

    private static UILoginPanel91YLogin _instance;

    private Transform m_trSelfPanel;

    private InputField m_inputAccount;
    private InputField m_inputPwd;
    private ScrollRect m_srAccountList;
    private Button m_btnShowList;
    private Button m_btnLogin;
    private Button m_btnRegister;
    private Button m_btnExit;

    private Button m_btnHideList;

    private GameObject m_goItem;


    /// <summary>
    /// Runs Init on every access so callers get a panel that is set up. _instance is assigned only
    /// in Awake, so the getter needs an instance that has already woken.
    /// </summary>
    public static UILoginPanel91YLogin instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #region ==================================   Init   ==================================
    
    private bool m_bInited = false;
    /// <summary>
    /// Idempotent. It uses a child named Panel91YLogin if one exists; otherwise it instantiates the
    /// prefab hidden and centred under this transform. It ends by hiding the panel and loading
    /// remembered accounts. ReadSavedAccount sets m_bHasChange, so the first opening of the list
    /// builds its rows.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("Panel91YLogin");
        if (m_trSelfPanel == null)
        {
            GameObject prefab = AssetsLoadCtr.GetUIPrefab("Login/Panel91YLogin");
            GameObject go = Instantiate(prefab);
            go.SetActive(false);
            go.name = "Panel91YLogin";
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;

            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284, 742);
            rt.anchoredPosition3D = Vector3.zero;

            m_trSelfPanel = go.transform;
        }

        Transform m_trSelfContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, m_trSelfContent, EmShowType.Scale1, DG.Tweening.Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);

        m_inputAccount = m_trSelfContent.FindChild("PanelAccount/Account").GetComponent<InputField>();
        m_inputPwd = m_trSelfContent.FindChild("PanelPassword/Password").GetComponent<InputField>();

        m_srAccountList = m_trSelfContent.FindChild("ScrollView").GetComponent<ScrollRect>();
        // The Item child is a template: it is kept inactive and cloned once for each remembered
        // account.
        m_goItem = m_srAccountList.content.FindChild("Item").gameObject;

        m_btnShowList = m_trSelfContent.FindChild("ButtonList").GetComponent<Button>();
        m_btnLogin = m_trSelfContent.FindChild("PanelBtnList/ButtonSure").GetComponent<Button>();
        m_btnRegister = m_trSelfContent.FindChild("PanelBtnList/ButtonRegister").GetComponent<Button>();
        m_btnExit = m_trSelfContent.FindChild("ButtonExit").GetComponent<Button>();

        m_btnHideList = m_trSelfContent.FindChild("ButtonHideList").GetComponent<Button>();

        m_btnShowList.onClick.AddListener(() =>
        {
            OnClick(m_btnShowList);
        });

        m_btnRegister.onClick.AddListener(() =>
        {
            OnClick(m_btnRegister);
        });

        m_btnLogin.onClick.AddListener(() =>
        {
            OnClick(m_btnLogin);
        });

        m_btnExit.onClick.AddListener(() =>
        {
            OnClick(m_btnExit);
        });

        m_btnHideList.onClick.AddListener(() =>
        {
            OnClick(m_btnHideList);
        });

        m_goItem.SetActive(false);

        HideAccountList();
        m_btnRegister.gameObject.SetActive(false);

        Hide(false);

        ReadSavedAccount();
    }

    #endregion

    #region ================================== OnClick ==================================
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // The list button toggles the drop-down, and m_bShowListState tells which way.
        if (btn == m_btnShowList)
        {
            if (m_bShowListState)
            {
                HideAccountList();
            }
            else
            {
                DataeyeStatistic.Record("登录-91y登录-下拉");
                ShowAccountList();
            }
        }
        else if (btn == m_btnLogin)
        {
            DataeyeStatistic.Record("登录-91y登录-登录");
            UserLogin(Constant.s_bUseUserCenter);
        }
        else if (btn == m_btnRegister)
        {
            DataeyeStatistic.Record("登录-91y登录-注册");
            UI91YNormalRegisterPanel.instance.ShowPanel91yRegister(true);
        }
        else if (btn == m_btnExit)
        {
            DataeyeStatistic.Record("登录-91y登录-关闭");
            Hide(true);
        }
        else if (btn == m_btnHideList)
        {
            HideAccountList();
        }
    }
    #endregion

    #region ==================================   Show   ==================================

    /// <summary>
    /// Fills the fields with the entry whose key is last in m_dtySavedAccounts, which
    /// AddToSavedAccount treats as the newest. The panel always opens with the list closed.
    /// </summary>
    public override void Show()
    {
        DataeyeStatistic.Record("登录-91y登录-显示");
        if (m_dtySavedAccounts.Count > 0)
        {
            SavedAccount saveAccount = m_dtySavedAccounts[m_dtySavedAccounts.Keys.Last()];
            SetCurAccount(saveAccount);
        }
        HideAccountList();
        base.Show();
    }

    #endregion

    #region ==================================  账号列表相关  ==================================

    private void ShowAccountList()
    {
        m_bShowListState = true;
        m_srAccountList.gameObject.SetActive(true);

        // Rows are rebuilt first if the accounts changed. Then every row's highlight is cleared,
        // so no row shows as chosen when the list opens.
        UpdateAccountItem();

        foreach (UILoginItemAccount savedAccountItem in m_dtyItemAccountsObj.Values)
        {
            if (savedAccountItem)
            {
                savedAccountItem.SetChooseState(false);
            }
        }

        m_btnHideList.gameObject.SetActive(true);
    }

    /// <summary>
    /// Does nothing unless m_bHasChange is set. Otherwise it destroys all existing rows and clones
    /// m_goItem under the template's own parent for each remembered account, in dictionary order.
    /// Each clone is keyed by account name, so its callbacks receive that name.
    /// </summary>
    private void UpdateAccountItem()
    {
        if (m_bHasChange)
        {
            m_bHasChange = false;
            Debug.Log("有变化，更新");
            foreach (UILoginItemAccount savedAccountItem in m_dtyItemAccountsObj.Values)
            {
                // Unity's object check also filters out rows already destroyed by DestroySavedObj,
                // whose entries stay in the dictionary until the clear below.
                if (savedAccountItem && savedAccountItem.gameObject)
                {
                    Debug.Log("删除所有");
                    Destroy(savedAccountItem.gameObject);
                }
            }
            m_dtyItemAccountsObj.Clear();

            foreach (SavedAccount saveAccount in m_dtySavedAccounts.Values)
            {
                GameObject go = Instantiate(m_goItem) as GameObject;
                go.transform.parent = m_goItem.transform.parent;
                go.SetActive(true);
                go.GetComponent<RectTransform>().localScale = Vector3.one;

                UILoginItemAccount savedAccountItem = go.GetComponent<UILoginItemAccount>();
                if (savedAccountItem && !m_dtyItemAccountsObj.ContainsKey(saveAccount.sAccount))
                {
                    savedAccountItem.SetItem(saveAccount.sAccount, saveAccount, ItemDelCallBack, ItemChooseCallBack);
                    m_dtyItemAccountsObj.Add(saveAccount.sAccount, savedAccountItem);
                }
            }
        }
    }

    private void ItemDelCallBack(string sItemID)
    {
        DataeyeStatistic.Record("登录-91y登录-删除");
        RemoveSavedAccount(sItemID);
    }

    private void ItemChooseCallBack(string sItemID)
    {
        if (m_dtySavedAccounts.ContainsKey(sItemID))
        {
            SetCurAccount(m_dtySavedAccounts[sItemID]);
        }

        // Invoke finds the method by name, so this string must match HideAccountList. The list
        // stays open for 0.2 seconds after the row's highlight has been set.
        Invoke("HideAccountList", 0.2f);
    }

    private void SetCurAccount(SavedAccount savedAccount)
    {
        m_inputAccount.text = savedAccount.sAccount;
        m_inputPwd.text = savedAccount.sPwd;
    }


    #region ==================================   账号相关   ==================================

    /// <summary>
    /// The cap is applied only when AddToSavedAccount adds an entry; ReadSavedAccount loads
    /// whatever the prefs hold.
    /// </summary>
    private int m_iMaxSaveAccount = 3;
    /// <summary>
    /// Key order matters: Show takes the last key as the current account, and AddToSavedAccount
    /// drops keys from the front when the list is full.
    /// </summary>
    private ArrangeDictionary<string, SavedAccount> m_dtySavedAccounts = new ArrangeDictionary<string, SavedAccount>();
    private ArrangeDictionary<string, UILoginItemAccount> m_dtyItemAccountsObj = new ArrangeDictionary<string, UILoginItemAccount>();

    private int m_iCountID = 0;
    private int GetNextID()
    {
        return m_iCountID;
    }

    /// <summary>
    /// Parses the JSON list stored under the Accounts pref key. Entries with an empty account or
    /// password are skipped, and when an account name repeats, only the first entry is kept.
    /// </summary>
    private void ReadSavedAccount()
    {
        m_dtySavedAccounts.Clear();

        string sAccounts = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts, string.Empty);
        if (sAccounts.Length > 0)
        {
            List<SavedAccount> lis = ReadJson.ReadSavedAccount(sAccounts);
            for (int i = 0; i < lis.Count; i++)
            {
                SavedAccount saveAccount = lis[i];
                saveAccount.iValueID = GetNextID();
                if (saveAccount.sAccount != string.Empty && saveAccount.sPwd != string.Empty && !m_dtySavedAccounts.ContainsKey(saveAccount.sAccount))
                {
                    m_dtySavedAccounts.Add(saveAccount.sAccount, saveAccount);
                }
            }
        }

        m_bHasChange = true;
    }

    private bool m_bHasChange = false;
    /// <summary>
    /// Adds an account to the end of the remembered list. If SavedAccount.IsTheSame matches an
    /// existing entry, the entry under the new account's name is removed first, so a known account
    /// is re-added as the newest instead of twice. Then, if the list is full, entries are dropped
    /// from the front. With the cap of 3 and 3 entries, the loop bound is 3 - 3 + 1 = 1, so the
    /// oldest entry goes and the new one brings the count back to 3.
    /// </summary>
    public void AddToSavedAccount(SavedAccount savedAccount)
    {
        string sSamie = string.Empty;
        foreach (SavedAccount userAccount in m_dtySavedAccounts.Values)
        {
            if (SavedAccount.IsTheSame(savedAccount, userAccount))
            {
                sSamie = savedAccount.sAccount;
                break;
            }
        }
        if (!sSamie.Equals(string.Empty) && m_dtySavedAccounts.ContainsKey(sSamie))
        {
            m_dtySavedAccounts.Remove(sSamie);
        }
        if (m_dtySavedAccounts.Count >= m_iMaxSaveAccount)
        {
            for (int i = 0; i < m_dtySavedAccounts.Count - m_iMaxSaveAccount + 1; i++)
            {
                m_dtySavedAccounts.Remove(m_dtySavedAccounts.Keys.First());
            }
        }
        savedAccount.iValueID = GetNextID();
        m_dtySavedAccounts.Add(savedAccount.sAccount, savedAccount);

        SaveToPlayerPrefs();
        m_bHasChange = true;
    }

    /// <summary>
    /// Saves the removal to prefs at once and destroys the row's object. Setting m_bHasChange makes
    /// the next opening of the list rebuild every row.
    /// </summary>
    private void RemoveSavedAccount(string sItemID)
    {
        if (m_dtySavedAccounts.ContainsKey(sItemID))
        {
            m_dtySavedAccounts.Remove(sItemID);
            SaveToPlayerPrefs();
            DestroySavedObj(sItemID);
        }
        m_bHasChange = true;
    }

    private void SaveToPlayerPrefs()
    {
        // Serialises the values in dictionary order, which is the order ReadSavedAccount loads
        // them back in.
        List<SavedAccount> lis = new List<SavedAccount>(m_dtySavedAccounts.Values);
        string sData = JsonMapper.ToJson(lis);
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.Accounts, sData);
    }

    private void DestroySavedObj(string sItemID)
    {
        if (m_dtyItemAccountsObj.ContainsKey(sItemID) && m_dtyItemAccountsObj[sItemID])
        {
            Destroy(m_dtyItemAccountsObj[sItemID].gameObject);
        }
    }

    private bool m_bShowListState = false;
    private void HideAccountList()
    {
        m_bShowListState = false;
        m_srAccountList.gameObject.SetActive(false);
        m_btnHideList.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="bUseUserCenter">使用UserCenter登录</param>
    private void UserLogin(bool bUseUserCenter = false)
    {
        // Both fields are trimmed. If either is empty after that, a tip is shown and nothing is
        // saved or sent.
        string sAccount = m_inputAccount.text.Trim();
        string sPwd = m_inputPwd.text.Trim();

        if (sAccount.Length == 0 || sPwd.Length == 0)
        {
            UIPublicPanelTip.instance.Show("用户名或密码不能为空！", null, false);
            return;
        }

        // The account is remembered before any server reply, so credentials that fail later are
        // still kept in the list.
        AddToSavedAccount(new SavedAccount(sAccount, sPwd));

        if (bUseUserCenter)
        {
            UIPublicPanelKeepOut.instance.Show("正在连接服务器...", true);
            // The success callback parses the reply into UserCenterLoginResult, and only a Result
            // of 10000 goes on. That path stores the typed credentials and connects with the
            // Accounts and Password values from the reply, not the typed ones. Any other result
            // shows the reply's Message, and a parse failure shows a network tip.
            WebInterface.instance.UserCenterLogin(sAccount, sPwd, (string sSucResult) =>
            {
                UserCenterLoginResult userCenterLoginResult = new UserCenterLoginResult();
                if (ReadJson.ReadObj(sSucResult, ref userCenterLoginResult))
                {
                    if (userCenterLoginResult.Result == 10000)
                    {
                        DataStorage.LogonType = DataStorage.EmLogonType.GARSAZO;

                        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.UserAccount, sAccount);
                        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.UserPwd, sPwd);

                        LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.GARSAZO, userCenterLoginResult.Accounts, userCenterLoginResult.Password, false);
                    }
                    else
                    {
                        UIPublicPanelTip.instance.Show(userCenterLoginResult.Message, null, false);
                        return;
                    }
                }
                else
                {
                    UIPublicPanelTip.instance.Show("数据解析失败，请检查网络连接或稍后再试！", null, false);
                    return;
                }
            }, (string sFailResult) =>
            {
                UIPublicPanelTip.instance.Show(sFailResult, null, false);
            });
        }
        else
        {
            // Without the user center, the typed credentials are stored and used directly for the
            // connection.
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.UserAccount, sAccount);
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.UserPwd, sPwd);

            UIPublicPanelKeepOut.instance.Show("努力连接中...", true);
            LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.GARSAZO, sAccount, sPwd, true);
        }
    }


    #endregion
}
