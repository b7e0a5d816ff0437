/*
 * A friend row with a check mark the user can toggle. Set fills the avatar and nickname from a
 * friend record and marks the row chosen. Each click on the item button plays the key sound and
 * flips ChooseState, which shows or hides ImageRight to match. Setup runs from Awake or from Set,
 * whichever comes first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemChooseFriend : MonoBehaviour
{
    //选中状态
    public bool ChooseState {
        get;
        set;
    }

    private bool m_bInited = false;
    private Image m_imgIcon;
    private Text m_txName;
    private Button m_btnItem;
    private GameObject m_goImgRight;
    private uint m_uUserID = 0;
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
        ChooseState = false;
        m_bInited = true;

        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_goImgRight = transform.FindChild("ImageRight").gameObject;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();

        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            SetChooseState(!ChooseState);
        }
    }

    public void Set(int nItemID, GlobalDef.tagFriendInfo FriendInfo)
    {
        m_uUserID = FriendInfo.dwGameID;
        CheckInit();


        Util.MatchingSpriteFromDty(m_imgIcon,FriendInfo.wFaceID.ToString(), AssetsLoadCtr.s_dtyHeadImgSp, false);
        m_txName.text = DataConvert.ByteToString(FriendInfo.szNickname, true);

        // Every Set starts the row as chosen, so a freshly filled list has all friends selected.
        SetChooseState(true);
    }

    /// <summary>
    /// Keeps ChooseState and the visible check mark in step, since callers read ChooseState.
    /// </summary>
    void SetChooseState(bool bChoose)
    {
        ChooseState = bChoose;
        m_goImgRight.SetActive(bChoose);
    }
}
