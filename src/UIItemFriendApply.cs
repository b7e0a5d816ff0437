/*
 * A row for a pending friend request, with Ignore and Agree buttons. Set records the request's
 * game and user IDs and stores the owner's callback. It then fills the avatar, an optional VIP
 * badge, the nickname, an ID line and the request message. Either button plays the key sound, then
 * reports UserID to the callback with false for Ignore or true for Agree.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFriendApply : MonoBehaviour
{
    //加好友游戏ID
    public uint GameID {
        get;
        set;
    }
    //加好友用户ID
    public uint UserID {
        get;
        set;
    }

    private bool m_bInited = false;
    private Image m_imgIcon;
    private Image m_imgVip;
    private Text m_txName;
    private Text m_txID;
    private Text m_txApply;
    private Button m_btnIgnore;
    private Button m_btnAgree;
    private Action<uint, bool> AcClickCallBack;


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
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txID = transform.FindChild("TextID").GetComponent<Text>();
        m_txApply = transform.FindChild("TextApply").GetComponent<Text>();
        m_btnIgnore = transform.FindChild("ButtonIgnore").GetComponent<Button>();
        m_btnAgree = transform.FindChild("ButtonAgree").GetComponent<Button>();

        m_btnIgnore.onClick.AddListener(() => { OnClick(m_btnIgnore); });
        m_btnAgree.onClick.AddListener(() => { OnClick(m_btnAgree); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnIgnore)
        {
            // UserID is 0 until Set runs, so a row that was never filled cannot answer a request.
            if (AcClickCallBack != null && UserID > 0)
            {
                AcClickCallBack(UserID, false);
            }
        }
        else if (btn == m_btnAgree)
        {
            if (AcClickCallBack != null && UserID > 0)
            {
                AcClickCallBack(UserID, true);
            }
        }
    }

    public void Set(GlobalDef.tagProvingInfo ProvingInfo, Action<uint, bool> AcClickCallBack)
    {
        // The IDs can be assigned before CheckInit because setup touches only components.
        GameID = ProvingInfo.dwGameID;
        UserID = ProvingInfo.dwUserID;

        CheckInit();

        this.AcClickCallBack = AcClickCallBack;

        Util.MatchingSpriteFromDty(m_imgIcon, ProvingInfo.wFaceID.ToString(), AssetsLoadCtr.s_dtyHeadImgSp, false);

        // A VIP level of 0 hides the badge. Otherwise the badge sprite is looked up by the level
        // as text; for example, level 3 uses key "3" in s_dtyFriendVipSp.
        if (ProvingInfo.wVipLevel > 0)
        {
            Util.MatchingSpriteFromDty(m_imgVip, ProvingInfo.wVipLevel.ToString(), AssetsLoadCtr.s_dtyFriendVipSp, false);
            m_imgVip.gameObject.SetActive(true);
        }
        else
        {
            m_imgVip.gameObject.SetActive(false);
        }

        m_txName.text = DataConvert.ByteToString(ProvingInfo.szNickname, true);
        // Fills the placeholder in the template; for example, game ID 123456 shows "ID:123456".
        // The displayed number is the game ID, while the buttons report UserID.
        m_txID.text = "ID:XXX".Replace("XXX", ProvingInfo.dwGameID.ToString());
        m_txApply.text = DataConvert.ByteToString(ProvingInfo.szProvingString, true);
    }
}
