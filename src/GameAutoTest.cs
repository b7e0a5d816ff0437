/*
 * Drives a toggleable test panel that automates play in the game scene. Start wires up the input
 * fields and toggle, reads their initial text into the settings and schedules AutoUpdate once per
 * second. On each tick with the master toggle on, it may call the gun-unlock panel after a random
 * cooldown. It may also switch off the local player's auto-fire once the game level reaches a
 * threshold. Editing either cooldown bound restarts the timer with a freshly drawn interval.
 */
using System;
using Torbedex.Util;
using UnityEngine;
using UnityEngine.UI;

public class GameAutoTest : MonoBehaviour {

    public Button m_btnShow;
    public Transform m_trPanelTestConfig;

    public Toggle m_tgEnableAuto;//是否启用

    public Toggle m_tgEnableAutoUnlock1;

    public Toggle m_tgEnableStopFireLevel1;

    public InputField m_inputAutoUnlockLevel;//解锁等级
    public InputField m_inputAutoUnlockTimeMin;
    public InputField m_inputAutoUnlockTimeMax;
    public InputField m_inputAutoStopFireLevel;

    /// <summary>
    /// Time.time of the last unlock attempt or timer restart; the cooldown is measured from here.
    /// </summary>
    private float m_fLastAutoUnlockTime = 0f;

    //测试配置 
    private int m_nAutoUnlockLevel = 45;//解锁时候的目标炮倍
    private int m_nAutoStopFireLevel = 10;//停火大于等级
    private int m_nAutoUnlockCDMin = 1;//随机最小间隔
    private int m_nAutoUnlockCDMax = 100;//随机最大间隔
    /// <summary>
    /// Drawn with the int overload of Random.Range, whose maximum is exclusive: bounds 1 and 100
    /// give whole seconds 1 to 99, and equal bounds give that value.
    /// </summary>
    private float m_fAutoUnlockCD = 10;//随机生成的间隔时间
    void Awake()
    {
        m_btnShow.onClick.AddListener(delegate ()
        {
            OnClick(m_btnShow);
        });
    }
    void Start () {
        m_tgEnableAutoUnlock1.onValueChanged.AddListener(OnToggleEnableAutoUnlock1ValueChanged);

        //InputField输入监听
        m_inputAutoUnlockLevel.onEndEdit.AddListener(OnInputAutoUnlockLevelEnd);
        m_inputAutoUnlockTimeMin.onEndEdit.AddListener(OnInputAutoUnlockTimeMinEnd);
        m_inputAutoUnlockTimeMax.onEndEdit.AddListener(OnInputAutoUnlockTimeMaxEnd);
        m_inputAutoStopFireLevel.onEndEdit.AddListener(OnInputAutoStopFireLevelEnd);

        //初始化赋值
        int.TryParse(m_inputAutoUnlockLevel.text, out m_nAutoUnlockLevel);
        int.TryParse(m_inputAutoUnlockTimeMin.text, out m_nAutoUnlockCDMin);
        int.TryParse(m_inputAutoUnlockTimeMax.text, out m_nAutoUnlockCDMax);
        int.TryParse(m_inputAutoStopFireLevel.text, out m_nAutoStopFireLevel);

        Debug.Log("目标炮倍：" + m_nAutoUnlockLevel);
        Debug.Log("CDMin：" + m_nAutoUnlockCDMin);
        Debug.Log("CDMax：" + m_nAutoUnlockCDMax);
        Debug.Log("停火等级：" + m_nAutoStopFireLevel);

        // First tick one second after Start, then one every second.
        InvokeRepeating("AutoUpdate", 1, 1);
    }

    void AutoUpdate()
    {
        if (m_tgEnableAuto.isOn == false)
        {
            return;
        }

        // The timer resets before the scene check, so a tick outside the game scene still uses up
        // the cooldown.
        if (m_tgEnableAutoUnlock1.isOn == true && Time.time - m_fLastAutoUnlockTime > m_fAutoUnlockCD)
        {
            m_fLastAutoUnlockTime = Time.time;
            m_fAutoUnlockCD = UnityEngine.Random.Range(m_nAutoUnlockCDMin, m_nAutoUnlockCDMax);
            Debug.Log("CD：" + m_fAutoUnlockCD);
            if (GameScene.CheckScene(Constant.EmSceneType.Game))
            {
                Debug.Log("nBulletValue:" + DataStorage.FishParamResult.nBulletValue);
                // Unlocking stops once the bullet value reaches the target; with a target of 45, a
                // value of 45 or more does nothing.
                if (DataStorage.FishParamResult.nBulletValue < m_nAutoUnlockLevel)
                {
                    if (UIGamePanelUnlockGun.instance.IfCanUnlock())
                    {
                        UIGamePanelUnlockGun.instance.Unlock();
                    }
                }
            }
        }

        // Runs on every tick while the condition holds, not just once.
        if (m_tgEnableStopFireLevel1.isOn == true
            && DataStorage.FishParamResult.nGameLevel >= m_nAutoStopFireLevel
            && GameScene.CheckScene(Constant.EmSceneType.Game)
            && GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
        {
            GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].CloseAutoFire();
        }
    }

    void OnClick(Button btn)
    {
        if (btn == m_btnShow)
        {
            m_trPanelTestConfig.gameObject.SetActive(!m_trPanelTestConfig.gameObject.activeSelf);
        }
    }

    void OnToggleEnableAutoUnlock1ValueChanged(bool b)
    {
        // Turning unlocking on restarts the timer, so the first unlock waits a full, freshly drawn
        // cooldown.
        if (b == true)
        {
            m_fLastAutoUnlockTime = Time.time;
            m_fAutoUnlockCD = UnityEngine.Random.Range(m_nAutoUnlockCDMin, m_nAutoUnlockCDMax);
            Debug.Log("CD：" + m_fAutoUnlockCD);
        }
    }

    void OnInputAutoUnlockTimeMinEnd(string sValue)
    {
        m_fLastAutoUnlockTime = Time.time;
        int.TryParse(sValue, out m_nAutoUnlockCDMin);
        // The minimum is clamped to at least 1. The maximum is not adjusted here, so the minimum
        // can sit above it until the maximum field is edited.
        if ( m_nAutoUnlockCDMin < 1)
        {
            m_nAutoUnlockCDMin = 1;
        }
        m_inputAutoUnlockTimeMin.text = m_nAutoUnlockCDMin.ToString();
        m_fAutoUnlockCD = UnityEngine.Random.Range(m_nAutoUnlockCDMin, m_nAutoUnlockCDMax);
        Debug.Log("CDMin：" + m_nAutoUnlockCDMin);
        Debug.Log("CD：" + m_fAutoUnlockCD);
    }

    void OnInputAutoUnlockTimeMaxEnd(string sValue)
    {
        m_fLastAutoUnlockTime = Time.time;
        int.TryParse(sValue, out m_nAutoUnlockCDMax);
        // A maximum below the minimum is raised to the minimum, so both bounds are ordered after
        // this edit.
        if ( m_nAutoUnlockCDMax < m_nAutoUnlockCDMin )
        {
            m_nAutoUnlockCDMax = m_nAutoUnlockCDMin;
        }
        m_inputAutoUnlockTimeMax.text = m_nAutoUnlockCDMax.ToString();
        m_fAutoUnlockCD = UnityEngine.Random.Range(m_nAutoUnlockCDMin, m_nAutoUnlockCDMax);
        Debug.Log("CDMax：" + m_nAutoUnlockCDMax);
        Debug.Log("CD：" + m_fAutoUnlockCD);
    }

    void OnInputAutoUnlockLevelEnd(string sValue)
    {
        // No clamping: unparsable text becomes 0, and the field is rewritten to show it.
        int.TryParse(sValue, out m_nAutoUnlockLevel);
        m_inputAutoUnlockLevel.text = m_nAutoUnlockLevel.ToString();
        Debug.Log("目标炮倍：" + m_nAutoUnlockLevel);
    }

    void OnInputAutoStopFireLevelEnd(string sValue)
    {
        // Same as the unlock level: no range check, and unparsable text becomes 0.
        int.TryParse(sValue, out m_nAutoStopFireLevel);
        m_inputAutoStopFireLevel.text = m_nAutoStopFireLevel.ToString();
        
        Debug.Log("停火等级：" + m_nAutoStopFireLevel);
    }
}
