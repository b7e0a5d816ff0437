/*
 * Shows a popup panel with exit, background and copy buttons. Awake builds it once, reusing a
 * child named PanelGongZhongHao or instantiating the Plaza prefab, and wires each button to
 * OnClick. Copy sends a fixed text to the clipboard through SDKFunction and confirms it with a
 * small tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelGongZhongHao : UIPanelBase
{
    public static UIPanelGongZhongHao instance;
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnCopy;

    private void Awake()
    {

        // Only the first instance to wake becomes the static instance; later copies still run
        // Awake but cannot be reached through it.
        if (instance == null)
        {
            instance = this;
        }
        m_trSelfPanel = this.transform.FindChild("PanelGongZhongHao");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelGongZhongHao");
            GameObject go = (GameObject)Object.Instantiate(goPrefab);
            go.SetActive(false);
            go.name = "PanelGongZhongHao";
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;

            RectTransform l_rect = go.GetComponent<RectTransform>();
            // Centered anchors with an anchoredPosition3D of zero put the 1284 by 742 panel at the
            // middle of this transform.
            l_rect.anchorMin = new Vector2(0.5f, 0.5f);
            l_rect.anchorMax = new Vector2(0.5f, 0.5f);
            l_rect.sizeDelta = new Vector2(1284, 742);
            l_rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trSelfPanel = go.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnCopy = trContent.FindChild("ButtonCopy").GetComponent<Button>();

        // Each listener reads the field when the click happens, so OnClick can compare by
        // reference to pick the action.
        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });
        m_btnCopy.onClick.AddListener(delegate () { OnClick(m_btnCopy); });

    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // A button matches at most one branch; exit and background both just hide, after the key
        // sound.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }

        if (btn == m_btnCopy)
        {
            CopyToClipboard("示例游戏服务号");
            UIPublicSmallTip.instance.AddMsg("复制成功：示例游戏服务号", EnSmallTipMsgType.Gold);
        }
    }
    public void CopyToClipboard(string input)
    {
        SDKFunction.instance.CopyTextToClipboard(input);
    }

}
