/*
 * Builds a panel that can only be closed: `Init`, reached through the first read of `instance`,
 * finds the `PanelWXTeQuan` child or instantiates it hidden and centred from the prefab. It then
 * registers the panel with the base class using the `Scale1` show type and wires the exit button
 * and the background button to hide it with the flag true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelWXTeQuan : UIPanelBase
{
    private static UIPanelWXTeQuan _instance;
    public static UIPanelWXTeQuan instance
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

    bool m_bInited;

    Transform m_trSelfPanel;

    Button m_btnExit;
    Button m_btnBlack;

    // Use this for initialization
    public void Init()
    {
        // Guards against repeat calls, since the `instance` getter runs `Init` on every access.
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelWXTeQuan");
        if (m_trSelfPanel == null)
        {
            GameObject goPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelWXTeQuan");
            GameObject goPanelIns = Instantiate(goPanel);
            goPanelIns.SetActive(false);
            goPanelIns.name = "PanelWXTeQuan";

            goPanelIns.transform.SetParent(transform);
            goPanelIns.transform.localScale = Vector3.one;
            RectTransform rtr = goPanelIns.GetComponent<RectTransform>();
            rtr.anchorMin = new Vector2(0.5f, 0.5f);
            rtr.anchorMax = new Vector2(0.5f, 0.5f);
            rtr.sizeDelta = new Vector2(1284f, 742f);
            rtr.anchoredPosition3D = new Vector3(0, 0, 0);

            m_trSelfPanel = goPanelIns.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1);

        // The panel is hidden before the listeners are added, so it stays closed until the base
        // class's `Show` is called.
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(true);
        }
    }
}
