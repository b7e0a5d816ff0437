/*
 * Help popup whose setup is deferred. Awake only records the first instance. The static instance
 * getter runs Init on every access, which builds the panel from a child or the Plaza/PanelHelp
 * prefab and wires the exit and background buttons to Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelHelp : UIPanelBase
{
    private static UIPanelHelp _instance;
    public static UIPanelHelp instance
    {
        get
        {
            // Init runs on every read of instance, so a caller reading instance gets a panel that
            // has been built.
            _instance.Init();
            return _instance;
        }
    }
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private bool m_bInited = false;
    private void Awake()
    {

        if (_instance == null)
        {
            _instance = this;
        }
    }
    public void Init()
    {
        // The flag makes repeat calls do nothing; without it each access would add another pair of
        // click listeners, and one click would then run OnClick several times.
        if (m_bInited) return;
        m_bInited = true;

        m_trSelfPanel = this.transform.FindChild("PanelHelp");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelHelp");
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(goPrefab);
            go.SetActive(false);
            go.name = "PanelHelp";
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;

            RectTransform l_rect = go.GetComponent<RectTransform>();
            l_rect.anchorMin = new Vector2(0.5f, 0.5f);
            l_rect.anchorMax = new Vector2(0.5f, 0.5f);
            l_rect.sizeDelta = new Vector2(1284, 742);
            l_rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trSelfPanel = go.transform;
        }

        // The content child holds the buttons and is handed to the base class together with the
        // panel before any button lookup.
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });

    }


    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // Both buttons close the panel after the key sound.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
    }

}
