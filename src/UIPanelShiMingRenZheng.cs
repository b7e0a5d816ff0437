/*
 * Shows a form whose two trimmed input texts are sent to WebInterface.ShiMingRenZheng, and reports
 * the outcome to an optional caller callback. Show(callback) stores the callback and clears the
 * fields. Closing the panel calls the callback with false, a result code of 10000 calls it with
 * true, and in both cases it is then cleared so it fires once. Reading instance builds or finds
 * the panel through Init, while instance2 returns the object without building it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelShiMingRenZheng : UIPanelBase {
    private static UIPanelShiMingRenZheng _instance;
    public static UIPanelShiMingRenZheng instance { get { _instance.Init(); return _instance; } }
    /// <summary>
    /// Skips Init, so the caller may get a panel whose fields are not set up yet.
    /// </summary>
    public static UIPanelShiMingRenZheng instance2 { get { return _instance; } }

    private const string TAG = "UIPanelShiMingRenZheng-> ";

    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnSure;

    private InputField m_inputRealName;
    private InputField m_inputIDCard;

    private bool m_bInited = false;

    private System.Action<bool> AcHideCallBack;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// m_bInited is set first, so later calls return at once. The panel comes from an existing
    /// child, or from an inactive, centred clone of the prefab at a fixed size.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_trSelfPanel = transform.FindChild("PanelShiMingRenZheng");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefabSelfPanel = AssetsLoadCtr.GetUIPrefab("Public/PanelShiMingRenZheng");
            GameObject goCurSelfPanel = Instantiate(goPrefabSelfPanel);
            goCurSelfPanel.SetActive(false);
            goCurSelfPanel.name = "PanelShiMingRenZheng";
            goCurSelfPanel.transform.SetParent(transform);
            goCurSelfPanel.transform.localScale = Vector3.one;

            RectTransform rectTransform = goCurSelfPanel.GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = new Vector2(1284, 742);
            rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = goCurSelfPanel.transform;
        }
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trPanelContent, EmShowType.Shadow);
        Hide(false);

        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trPanelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnSure = trPanelContent.FindChild("ButtonSure").GetComponent<Button>();

        m_inputRealName = trPanelContent.FindChild("InputFieldName").GetComponent<InputField>();
        m_inputIDCard = trPanelContent.FindChild("InputFieldIDCard").GetComponent<InputField>();

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnSure.onClick.AddListener(() => { OnClick(m_btnSure); });
    }
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
            if (AcHideCallBack != null)
            {
                // The callback is cleared right after use, so a second close reports nothing.
                AcHideCallBack(false);
                AcHideCallBack = null;
            }
        }
        else if (btn == m_btnSure)
        {
            string strRealName = m_inputRealName.text.Trim();
            string strIDCard = m_inputIDCard.text.Trim();
            // If either field is empty after Trim, a tip is shown and no web request is made.
            if (strRealName.Length == 0 || strIDCard.Length == 0)
            {
                UIPublicSmallTip.instance.AddMsg("请输入真实姓名以及身份证号码！");
                return;
            }
            WebInterface.instance.ShiMingRenZheng(strIDCard, strRealName
            , delegate (string strShiMingRenZhengResult)
            {
                Debug.Log("strShiMingRenZhengResult::" + strShiMingRenZhengResult);
                ShiMingRenZhengResult shiMingRenZhengResult = new ShiMingRenZhengResult();
                if (ReadJson.ReadShiMingRenZhengResult(strShiMingRenZhengResult, ref shiMingRenZhengResult))
                {
                    // On 10000 the stored flag is set, the panel closes, the person info panel
                    // refreshes and the callback gets true. Any other code shows the server's
                    // Message and leaves the panel open.
                    if (shiMingRenZhengResult.Result == 10000)
                    {
                        DataStorage.AlreadyShiMingRenZheng = true;
                        Hide();
                        UIPublicPanelTip.instance.Show("实名验证成功");
                        UIPanelPersonAllInfo.instance.UpdateShiMingRenZheng();
                        if (AcHideCallBack != null)
                        {
                            AcHideCallBack(true);
                            AcHideCallBack = null;
                        }
                    }
                    else
                    {
                        Debug.Log("isCertification.Message::" + shiMingRenZhengResult.Message);
                        UIPublicPanelTip.instance.Show(shiMingRenZhengResult.Message);
                    }
                }
            }
        , delegate (string sFailResult)
        {
            UIPublicPanelTip.instance.Show(sFailResult);
        });
        }
    }

    /// <summary>
    /// The callback replaces any earlier one rather than adding to it, so only the latest caller is
    /// told.
    /// </summary>
    public void Show(System.Action<bool> AcHideCallBack)
    {
        this.AcHideCallBack = AcHideCallBack;
        m_inputRealName.text = string.Empty;
        m_inputIDCard.text = string.Empty;
        base.Show();
    }

    public override void Show()
    {
        // Clears any callback left from an earlier Show(callback), so closing after this overload
        // reports to no one.
        AcHideCallBack = null;
        m_inputRealName.text = string.Empty;
        m_inputIDCard.text = string.Empty;
        base.Show();
    }
}
