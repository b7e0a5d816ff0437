/*
 * Shows a description panel for an exchange feature with exit and backdrop buttons. Awake
 * activates the parent container, finds or instantiates the panel, starts it hidden and wires both
 * buttons to close it. ShowDescribe opens it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIPanelDuiHuanDescribe : UIPanelBase {
    public static UIPanelDuiHuanDescribe instance;
    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Button m_btnBlack;
    /// <summary>
    /// Only the first object becomes the instance, but the lookup, creation and button wiring run
    /// for every object. The parent is activated so that the child panel can be displayed. A
    /// missing panel is instantiated from the prefab inactive and centred at 1284x742.
    /// </summary>
    private void Awake() {
        if (instance == null) {
            instance = this;
        }
        Transform trPanelParent = transform.FindChild("PanelHuaFeiDuiHuanParent");
        trPanelParent.gameObject.SetActive(true);
        m_trSelfPanel = trPanelParent.FindChild("PanelDuiHuanDescribe");
        if (m_trSelfPanel == null) {
            GameObject resObj = AssetsLoadCtr.GetUIPrefab("Plaza/PanelDuiHuanDescribe");
            GameObject panelObj = GameObject.Instantiate(resObj);
            panelObj.SetActive(false);
            panelObj.name = "PanelDuiHuanDescribe";
            panelObj.transform.SetParent(trPanelParent);
            panelObj.transform.localScale = Vector3.one;
            RectTransform rectTransform = panelObj.GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = new Vector2(1284, 742);
            rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = panelObj.transform;
        }
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit.onClick.AddListener(() => {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(() => {
            OnClick(m_btnBlack);
        });
    }

    /// <summary>
    /// Both buttons close the panel at once, without animation.
    /// </summary>
    void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack) {
            Hide(false);
        }
    }

    /// <summary>
    /// Opens the panel through the base show, with no extra setup.
    /// </summary>
    public void ShowDescribe() {
        Show();
       
        
    }
}
