/*
 * Shows one row of a saved-account list: an account name, a focus highlight and two buttons, with
 * clicks reported back to the owner through callbacks. SetItem stores an id string and two
 * callbacks, and both callbacks are later called with that id. Clicking the row marks it chosen
 * before calling the choose callback. Clicking the delete button only calls the delete callback.
 * Child lookup and listener wiring happen once in Init, which Awake, SetItem and SetChooseState
 * all call first.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLADOR;

public class UILoginItemAccount : MonoBehaviour 
{
    private string m_sItemID = string.Empty;

    private Text m_txAccount;
    private Image m_imgFocus;
    private Button m_btnItem;
    private Button m_btnDel;

    private bool m_bChoosed = false; // 表示是文本框选中状态

    System.Action<string> AcDelCallBack;
    System.Action<string> AcChooseCallBack;
    private bool m_bInited = false;
    void Awake()
    {
        Init();
    }

	/// <summary>
	/// Runs once, guarded by m_bInited. SetItem and SetChooseState call it too, so the row works
	/// even if they run before Awake, such as on an object that has not been activated yet. It
	/// leaves the focus image off.
	/// </summary>
	void Init () 
    {
        if (!m_bInited)
        {
            m_bInited = true;
            m_txAccount = transform.FindChild("TextAccount").GetComponent<Text>();
            m_imgFocus = transform.FindChild("ImageFocus").GetComponent<Image>();
            m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
            m_btnDel = transform.FindChild("ButtonDel").GetComponent<Button>();

            m_btnItem.onClick.AddListener(() =>
            {
                OnClick(m_btnItem);
            });

            m_btnDel.onClick.AddListener(() =>
            {
                OnClick(m_btnDel);
            });

            SetChooseState(false);
        }
	}

	/// <summary>
	/// Skipped when Init never ran, because the button fields are still null then.
	/// </summary>
	void OnDestroy () 
    {
        if (m_bInited)
        {
            m_btnItem.onClick.RemoveAllListeners();
            m_btnDel.onClick.RemoveAllListeners();
        }
	}

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnItem)
        {
            SetChooseState(true);
            if (AcChooseCallBack != null)
                AcChooseCallBack(m_sItemID);
        }
        else if(btn == m_btnDel)
        {
            if (AcDelCallBack != null)
                AcDelCallBack(m_sItemID);
        }
    }


    /// <summary>
    /// sItemID is the value passed to both callbacks. AcChooseCallBack may be omitted and is then
    /// null, so clicking the row only sets the focus.
    /// </summary>
    public void SetItem(string sItemID, SavedAccount savedAccount, System.Action<string> AcDelCallBack, System.Action<string> AcChooseCallBack = null)
    {
        Init();
        m_sItemID = sItemID;
        M_SavedAccount = savedAccount;
        m_txAccount.text = M_SavedAccount.sAccount;
        this.AcChooseCallBack = AcChooseCallBack;
        this.AcDelCallBack = AcDelCallBack;
    }

    public void SetChooseState(bool bChoosed)
    {
        Init();
        m_bChoosed = bChoosed;
        m_imgFocus.enabled = m_bChoosed;
    }

    public bool GetChooseState()
    {
        return m_bChoosed;
    }

    public SavedAccount M_SavedAccount { get; set; }
}
