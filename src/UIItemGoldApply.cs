/*
 * A request row with Agree and Close buttons. Set stores the request's game ID and the owner's
 * callback, then fills the avatar, an optional VIP badge, the nickname and the request message.
 * Either button plays the key sound and reports the stored ID to the callback, with true for Agree
 * and false for Close.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemGoldApply : MonoBehaviour
{
    private bool m_bInited = false;
    private Image m_imgIcon;
    private Image m_imgVip;
    private Text m_txName;
    private Text m_txApply;
    private Button m_btnAgree;
    private Button m_btnClose;
    private Action<uint, bool> AcClickCallBack;
    /// <summary>
    /// Holds the request's dwGameID, not its dwUserID, and this is the value the callback receives.
    /// </summary>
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
        m_bInited = true;

        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txApply = transform.FindChild("TextApply").GetComponent<Text>();
        m_btnClose = transform.FindChild("ButtonClose").GetComponent<Button>();
        m_btnAgree = transform.FindChild("ButtonAgree").GetComponent<Button>();

        m_btnClose.onClick.AddListener(() => { OnClick(m_btnClose); });
        m_btnAgree.onClick.AddListener(() => { OnClick(m_btnAgree); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnClose)
        {
            // The ID is 0 until Set runs, so an unfilled row reports nothing.
            if (AcClickCallBack != null && m_uUserID > 0)
            {
                AcClickCallBack(m_uUserID, false);
            }
        }
        else if (btn == m_btnAgree)
        {
            if (AcClickCallBack != null && m_uUserID > 0)
            {
                AcClickCallBack(m_uUserID, true);
            }
        }
    }

    public void Set(int nItemID, GlobalDef.tagProvingInfo ProvingInfo, Action<uint, bool> AcClickCallBack)
    {
        // Assigned before CheckInit; setup touches only components, so the order does not matter
        // here.
        m_uUserID = ProvingInfo.dwGameID;
        CheckInit();

        this.AcClickCallBack = AcClickCallBack;

        Util.MatchingSpriteFromDty(m_imgIcon, ProvingInfo.wFaceID.ToString(), AssetsLoadCtr.s_dtyHeadImgSp, false);

        // A VIP level of 0 hides the badge. Otherwise the badge sprite is looked up by the level
        // as text in s_dtyFriendVipSp.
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
        m_txApply.text = DataConvert.ByteToString(ProvingInfo.szProvingString, true);
    }
}
