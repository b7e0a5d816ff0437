/*
 * Holds a frozen-background particle effect over the game panel and lets callers switch it on and
 * off. The static accessor runs Init on the registered instance before returning it. Init finds or
 * builds the panel child and hides the particle object before SetFrozenBgState touches it.
 */
#region Imports

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

#endregion

/// <summary>
/// 冻住背景封装类
/// </summary>
public class UIGamePanelFrozenBg : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake only; later copies of this component leave it unchanged.
    /// </summary>
    private static UIGamePanelFrozenBg _instance;
    private Transform m_trSelfPanel;
    private GameObject m_goParticalFrozenBg;
    private bool m_bInited;

    public static UIGamePanelFrozenBg instance {
        get {
            _instance.Init();
            return _instance;
        }
    }

    private void Awake() {
        if (_instance == null) _instance = this;
    }

    public void Init() {
        if (m_bInited) return;
        m_bInited = true;
        // Reuses a child already named PanelFrozenBg; otherwise the prefab is loaded, renamed to
        // match and sized to 1284 by 742 around the parent centre.
        m_trSelfPanel = transform.FindChild("PanelFrozenBg");
        if (m_trSelfPanel == null) {
            var goTarget = AssetsLoadCtr.GetUIPrefab("Game/PanelFrozenBg");
            var goSelfInstantiate = (GameObject) Instantiate(goTarget);
            goSelfInstantiate.SetActive(true);
            goSelfInstantiate.name = "PanelFrozenBg";
            goSelfInstantiate.transform.SetParent(transform);
            goSelfInstantiate.transform.localScale = Vector3.one;
            var rectS = goSelfInstantiate.GetComponent<RectTransform>();
            rectS.anchorMin = new Vector2(0.5f, 0.5f);
            rectS.anchorMax = new Vector2(0.5f, 0.5f);
            rectS.sizeDelta = new Vector2(1284, 742);
            rectS.anchoredPosition3D = new Vector3(0, 0, 0);
            m_trSelfPanel = goSelfInstantiate.transform;
        }
        m_goParticalFrozenBg = m_trSelfPanel.FindChild("ParticalFrozenBg").gameObject;
        m_goParticalFrozenBg.SetActive(false);
    }

    public void SetFrozenBgState(bool bShow) {
        m_goParticalFrozenBg.SetActive(bShow);
    }
}
