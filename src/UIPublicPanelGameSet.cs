/*
 * Provides a settings panel for muting background music and sound effects. Reading the static
 * instance property runs Init, which does its setup once: it finds or builds the PanelGameSet
 * prefab under this object, hands it to the base panel, hides it and wires five buttons to
 * OnClick. Show syncs the on and off buttons with AudioCtr's mute states. Each click plays the key
 * sound, then either hides the panel or flips one mute setting and swaps which button of that pair
 * is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPublicPanelGameSet : UIPanelBase
{
    #region 属性
    static UIPublicPanelGameSet _instance;
    /// <summary>
    /// Init is called on _instance directly, so reading this before Awake has assigned it throws.
    /// After the first call, Init returns at once.
    /// </summary>
    public static UIPublicPanelGameSet instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }
    #endregion
    

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #region 变量

    Transform m_trSelfPanel;
    Button m_btnBlack;
    Button m_btnBgmOn;
    Button m_btnBgmOff;
    Button m_btnEffectOn;
    Button m_btnEffectOff;
    bool m_bInited = false;
    #endregion

    #region 相关方法

    public void Init()
    {
        if (m_bInited == true)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelGameSet");
        // With no prebuilt panel in the hierarchy, the prefab is cloned inactive, parented here
        // and centred at a fixed size. Its scale is reset to one because SetParent keeps world
        // scale by default.
        if (m_trSelfPanel == null)
        {
            GameObject tmpReward = AssetsLoadCtr.GetUIPrefab("Public/PanelGameSet");
            GameObject go = GameObject.Instantiate(tmpReward);
            go.SetActive(false);
            go.name = "PanelGameSet";
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284f, 742f);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = go.transform;                     
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1, DG.Tweening.Ease.Linear);

        Hide(false);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnBgmOn = trContent.FindChild("ButtonBgmOn").GetComponent<Button>();
        m_btnBgmOff = trContent.FindChild("ButtonBgmOff").GetComponent<Button>();
        m_btnEffectOn = trContent.FindChild("ButtonEffectOn").GetComponent<Button>();
        m_btnEffectOff = trContent.FindChild("ButtonEffectOff").GetComponent<Button>();


        // Each listener passes its own button, so OnClick can branch by comparing references.
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        m_btnBgmOn.onClick.AddListener(() => { OnClick(m_btnBgmOn); });
        m_btnBgmOff.onClick.AddListener(() => { OnClick(m_btnBgmOff); });
        m_btnEffectOn.onClick.AddListener(() => { OnClick(m_btnEffectOn); });
        m_btnEffectOff.onClick.AddListener(() => { OnClick(m_btnEffectOff); });
    }

    public override void Show()
    {
        base.Show();

        CheckAudioState();
    }


    /// <summary>
    /// 检查开关音乐开关 、特效开关
    /// </summary>
    void CheckAudioState()
    {
        // A muted state shows the Off button and hides the On button, so one button of each pair
        // is visible. For example, with BGM muted, BgmOff is active and BgmOn is hidden.
        bool bBgmMuteState = AudioCtr.instance.GetBGMMuteState();  
        m_btnBgmOn.gameObject.SetActive(!bBgmMuteState);
        m_btnBgmOff.gameObject.SetActive(bBgmMuteState);

        bool bEffectMuteState = AudioCtr.instance.GetEffectMuteState();  
        m_btnEffectOn.gameObject.SetActive(!bEffectMuteState);
        m_btnEffectOff.gameObject.SetActive(bEffectMuteState);
    }


    //点击任意按钮播放按键音效
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();  //点击任意按钮播放按键音效

        // Clicking an On button mutes that channel and swaps to its Off button. Clicking an Off
        // button unmutes it, which matches what CheckAudioState shows on the next Show.
        if (btn == m_btnBlack)
        {
            Hide(true);
        }
        else if (btn == m_btnBgmOn)
        {
            AudioCtr.instance.SetMuteBgm(true);
            m_btnBgmOn.gameObject.SetActive(false);
            m_btnBgmOff.gameObject.SetActive(true);
        }

        else if (btn == m_btnBgmOff)
        {
            AudioCtr.instance.SetMuteBgm(false);
            m_btnBgmOn.gameObject.SetActive(true);
            m_btnBgmOff.gameObject.SetActive(false);
        }

        else if (btn == m_btnEffectOn)
        {
            AudioCtr.instance.SetMuteEffect(true);
            m_btnEffectOn.gameObject.SetActive(false);
            m_btnEffectOff.gameObject.SetActive(true);
        }

        else if (btn == m_btnEffectOff)
        {
            AudioCtr.instance.SetMuteEffect(false);
            m_btnEffectOn.gameObject.SetActive(true);
            m_btnEffectOff.gameObject.SetActive(false);
        }
    }
    #endregion
}
