/*
 * A prop tile in the gift-sending panel. Set shows the prop's icon, looked up by ID, and its
 * count, and stores the owner's callback. A click plays the key sound and passes the prop ID back
 * through that callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFriendSendGift : MonoBehaviour
{
    private int m_nPropID;
    private Image m_imgIcon;
    private Text m_txCount;
    private Button m_btnItem;
    private bool m_bInited = false;
    private Action<int> AcClickCallBack;

    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();

        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            if (AcClickCallBack != null)
            {
                AcClickCallBack(m_nPropID);
            }
        }
    }

    /// <summary>
    /// nCount is only displayed; the click passes the prop ID alone. m_nPropID stays 0 until Set
    /// runs, but no callback exists before then either.
    /// </summary>
    public void Set(int nPropID, int nCount, Action<int> AcClickCallBack)
    {
        CheckInit();

        m_nPropID = nPropID;
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
        m_txCount.text = nCount.ToString();
        this.AcClickCallBack = AcClickCallBack;
    }
}
