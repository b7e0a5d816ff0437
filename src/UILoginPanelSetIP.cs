/*
 * Lets the user pick a server address from toggles whose label texts are addresses, or type one
 * into an input field, and saves the choice in local prefs. Start restores the saved choice. The
 * toggle and input handlers save each change and pass the active address to SetFinalIP, which
 * writes it to static Constant fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoginPanelSetIP : MonoBehaviour 
{
    public ToggleGroup m_toggleGroup;
    public InputField m_inputField;

    private Toggle[] toggles;

    void Awake()
    {
        // Toggle order follows the hierarchy. Index 0 is the default, and index 5 is treated as
        // the toggle that takes its address from the input field.
        toggles = m_toggleGroup.transform.GetComponentsInChildren<Toggle>();
    }

    void Start()
    {
        string sIPConfig = string.Empty;
        sIPConfig = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.IP, string.Empty);

        string sIPInput = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.IPInput, string.Empty);
        if (sIPInput.Length > 0)
        {
            m_inputField.text = sIPInput;
        }

        // If the saved address matches a toggle label, that toggle is turned on. Otherwise a
        // non-empty saved address goes into the input field under toggle 5, replacing the restored
        // typed text. With nothing saved, toggle 0 is chosen.
        bool bSameAsconfig = false;
        foreach (Toggle tg in toggles)
        {
            string sIP = tg.transform.FindChild("Label").GetComponent<Text>().text;
            if (!sIPConfig.Equals(string.Empty) && sIPConfig.Equals(sIP))
            {
                bSameAsconfig = true;
                tg.isOn = true;

                LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IP, sIPConfig);
                SetFinalIP(sIPConfig);
                break;
            }
        }

        if (!bSameAsconfig)
        {
            if (!sIPConfig.Equals(string.Empty))
            {
                toggles[5].isOn = true;
                m_inputField.text = sIPConfig;
            }
            else
            {
                toggles[0].isOn = true;
            }
        }
    }

    /// <summary>
    /// ToggleGroup发生改变后
    /// </summary>
    /// <param name="toggle"></param>
    public void OnChooseChanged(Toggle toggle)
    {
        if (toggle.isOn)
        {
            string sIP = toggle.transform.FindChild("Label").GetComponent<Text>().text;
            // This label selects the typed address instead of its own text.
            if (sIP.Equals("其他"))
            {
                sIP = m_inputField.text;
            }
            LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IP, sIP);
            SetFinalIP(sIP);
        }
    }

    public void OnInputValueChanged()
    {
        string sIP = m_inputField.text;

        // Typed text is always saved under IPInput, but it becomes the active address only while
        // toggle 5 is on.
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.IPInput, sIP);

        if (toggles[5].isOn)
        {
            SetFinalIP(sIP);
        }
    }

    private void SetFinalIP(string ip)
    {
        Constant.s_sIP = ip;

        // The self-test flag is on only in a LocalTest build with an address containing 192.168.;
        // otherwise it is reset to false.
        if (ip.Contains("192.168.") && Constant.s_enAppVersionType == Constant.EnAppVersionType.LocalTest)
        {
            Constant.c_bSelfTest = true;
        }
        else
        {
            Constant.c_bSelfTest = false;
        }
    }
}
