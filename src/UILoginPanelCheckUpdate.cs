/*
 * Shows an update prompt on the login screen, with update-now and update-later buttons. Init finds
 * or instantiates the panel lazily and starts it hidden; the instance getter reaches Init.
 * SetUpdate uses IsforceUpdate to decide whether to show the panel and whether the later button
 * stays, and it stores the URL that update-now opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoginPanelCheckUpdate : MonoBehaviour 
{
    private static UILoginPanelCheckUpdate _instance;

    public static UILoginPanelCheckUpdate instance
    {
        get
        {
            // Init runs on every access. _instance is set only in Awake, so the getter needs an
            // instance that has already woken.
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

    private Transform m_trSelfPanel;

    private Button m_btnUpdateNow;
    private Button m_btnUpdateLater;

    private Text m_txDescribe;

    private string m_trURL=string.Empty;

    private bool m_bInited = false;
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelCheckUpdate");
        if (m_trSelfPanel == null)
        {
            GameObject prefab = AssetsLoadCtr.GetUIPrefab("Login/PanelCheckUpdate");
            GameObject go = Instantiate(prefab);
            go.SetActive(false);
            go.name = "PanelCheckUpdate";
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;

            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284, 742);
            rt.anchoredPosition3D = Vector3.zero;

            m_trSelfPanel = go.transform;
        }

        m_btnUpdateNow = m_trSelfPanel.FindChild("BtnList/ButtonUpdateNow").GetComponent<Button>();
        m_btnUpdateLater = m_trSelfPanel.FindChild("BtnList/ButtonUpdatLater").GetComponent<Button>();

        m_btnUpdateNow.onClick.AddListener(() =>
        {
            Onclick(m_btnUpdateNow);
        });
        m_btnUpdateLater.onClick.AddListener(() =>
        {
            Onclick(m_btnUpdateLater);
        });

        m_txDescribe = m_trSelfPanel.FindChild("Text").GetComponent<Text>();

        // Both buttons start out visible; SetUpdate may hide the later one.
        m_btnUpdateNow.gameObject.SetActive(true);
        m_btnUpdateLater.gameObject.SetActive(true);

        m_trSelfPanel.gameObject.SetActive(false);
    }

    private void PanelShow(bool show)
    {
        if (show)
        {
            DataeyeStatistic.Record("登录-更新-显示");
        }
        m_trSelfPanel.gameObject.SetActive(show);
    }

    public void SetUpdate(IsCheckGameUpdate updateresult)
    {
        // A value of 2 leaves the panel untouched. Any other value shows the panel and stores the
        // URL, and a value of 1 also hides update-later so only update-now remains. int.Parse
        // throws on text that is not a number.
        if (int.Parse(updateresult.IsforceUpdate) == 2)
        {
            return;
        }

        PanelShow(true);
        m_trURL = updateresult.URL;

        if (int.Parse(updateresult.IsforceUpdate) == 1)
        {
            m_btnUpdateLater.gameObject.SetActive(false);
        }
    }

    private void Onclick(Button btn)
    {
        if (btn == m_btnUpdateNow)
        {
            DataeyeStatistic.Record("登录-更新-确定");
            // The panel stays open after the URL is opened.
            Application.OpenURL(m_trURL);
        }
        else if (btn == m_btnUpdateLater)
        {
            DataeyeStatistic.Record("登录-更新-关闭");
            PanelShow(false);
        }
    }
}
