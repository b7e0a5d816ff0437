/*
 * Drives one selectable list entry. Set finds the child widgets on first use, stores an id, a name
 * and a click callback, and resets the entry to its unchosen look. A click plays the key sound and
 * hands the stored id to the callback. SetChoosed switches between two child panels, and each
 * panel shows its own copy of the name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemActivity : MonoBehaviour
{
    private int m_iItemId = -1;

    private GameObject m_goUnChoose;
    private GameObject m_goChoose;
    private Text m_txName1;
    private Text m_txName2;
    private Button m_btnItem;
    private bool m_bInited = false;

    private Action<int> AcClickCallBack;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_goUnChoose = transform.FindChild("PanelUnChoose").gameObject;
        m_goChoose = transform.FindChild("PanelChoose").gameObject;
        m_txName1 = m_goUnChoose.transform.FindChild("TextName").GetComponent<Text>();
        m_txName2 = m_goChoose.transform.FindChild("TextName").GetComponent<Text>();
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_btnItem.onClick.AddListener(delegate () { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // Ids below zero, including the initial -1, keep the callback from firing.
        if (btn == m_btnItem && AcClickCallBack != null && m_iItemId >= 0)
        {
            AcClickCallBack(m_iItemId);
        }
    }

    public void Set(int iItemID, string sName, Action<int> AcClickCallBack)
    {
        CheckInit();
        m_iItemId = iItemID;
        m_txName1.text = sName;
        m_txName2.text = sName;
        this.AcClickCallBack = AcClickCallBack;
        SetChoosed(false);
    }

    /// <summary>
    /// This needs Set to have run CheckInit first; before that, both panel fields are still null.
    /// </summary>
    public void SetChoosed(bool bChoosed)
    {
        m_goUnChoose.SetActive(!bChoosed);
        m_goChoose.SetActive(bChoosed);
    }
}
