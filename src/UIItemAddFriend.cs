/*
 * Shows one candidate friend with an avatar, a nickname and an add button. Pressing add opens the
 * shared confirmation panel with the stored user id and name. When that panel reports success
 * through OnAddCallBack, the add button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemAddFriend : MonoBehaviour
{
    private bool m_bInited = false;
    private Image m_imgIcon;
    private Text m_txName;
    private Button m_btnAdd;

    private uint m_uUserID = 0;
    private string m_sName = string.Empty;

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
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_btnAdd = transform.FindChild("ButtonAdd").GetComponent<Button>();
        m_btnAdd.onClick.AddListener(delegate () { OnClick(m_btnAdd); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnAdd)
        {
            UIPanelAddFriendConform.instance.Set(m_uUserID,m_sName,OnAddCallBack).Show();
        }
    }

    public void Set(int nItemID,GlobalDef.tagFriendInfo FriendInfo)
    {
        // The game id and the converted nickname are stored, so the confirmation panel receives
        // the same values shown here. CheckInit is repeated so that Set works even if Awake has
        // not run yet.
        m_uUserID = FriendInfo.dwGameID;
        CheckInit();
        // The avatar is chosen by the face id rendered as text and looked up in the head image
        // sprite set.
        Util.MatchingSpriteFromDty(m_imgIcon, FriendInfo.wFaceID.ToString(), AssetsLoadCtr.s_dtyHeadImgSp);
        m_sName = DataConvert.ByteToString(FriendInfo.szNickname, true);
        m_txName.text = m_sName;
        ShowBtnAdd(true);
    }

    void ShowBtnAdd(bool bShow)
    {
        m_btnAdd.gameObject.SetActive(bShow);
    }

    void OnAddCallBack(bool bFlag)
    {
        if (bFlag)
        {
            ShowBtnAdd(false);
        }
    }
}
