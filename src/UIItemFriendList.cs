/*
 * A friend row with two modes. In normal mode the send panel shows either ButtonSend, which
 * reports GameID to the owner's send callback, or a "sent" image once the send count is nonzero.
 * Choose mode, entered with OpenChoose(true), hides that panel and shows a check button that
 * toggles ChooseState. A separate gift button opens the gift panel for VIP users or a VIP tip
 * otherwise. Set fills the avatar, VIP badge, shortened nickname and ID from a friend record.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFriendList : MonoBehaviour
{
    //是否有赠送测试
    public bool SendState {
        get;
        set;
    }

    //选中状态
    public bool ChooseState {
        get;
        set;
    }

    //用户游戏ID
    public uint GameID {
        get;
        set;
    }

    /// <summary>
    /// The icon key and the shortened nickname are kept so the gift panel can be opened with them
    /// later.
    /// </summary>
    private string m_sHeadIcon = string.Empty;
    private string m_sNickName = string.Empty;
    private bool m_bInited = false;
    private Image m_imgIcon;
    private Image m_imgVip;
    private Text m_txName;
    private Text m_txID;
    private Button m_btnSendGift;
    private Transform m_trPanelSend;
    private Button m_btnSend;
    private GameObject m_goSended;
    private Button m_btnChoose;
    private GameObject m_goChooseRight;
    private Action<uint> AcSendCallBack;

    void Awake()
    {
        CheckInit();
    }

    void CheckInit()
    {
        if(m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txID = transform.FindChild("TextID").GetComponent<Text>();
        m_btnSendGift = transform.FindChild("ButtonSendGift").GetComponent<Button>();
        m_trPanelSend = transform.FindChild("PanelSend");
        m_btnSend = m_trPanelSend.FindChild("ButtonSend").GetComponent<Button>();
        m_goSended = m_trPanelSend.FindChild("ImageSended").gameObject;
        m_btnChoose = transform.FindChild("ButtonChoose").GetComponent<Button>();
        m_goChooseRight = m_btnChoose.transform.FindChild("ImageRight").gameObject;

        SendState = false;
        ChooseState = false;

        m_btnChoose.onClick.AddListener(() => { OnClick(m_btnChoose); });
        m_btnSendGift.onClick.AddListener(() => { OnClick(m_btnSendGift); });

        // The send button goes through CustomEventTrigger rather than Button.onClick, which routes
        // it to the GameObject overload of OnClick.
        CustomEventTrigger.Get(m_btnSend.gameObject, 1f).onClick += new CustomEventTrigger.VoidDelegate(OnClick);
        // Whether the gift button is visible is fixed once, at setup, from the global flag.
        m_btnSendGift.gameObject.SetActive(Constant.s_bEnableSend);
    }

    void OnClick(GameObject obj)
    {
        AudioCtr.instance.PlayKeySound();
        if (obj == m_btnSend.gameObject)
        {
            // GameID is 0 until Set runs, which blocks sending from a row that was never filled.
            if (AcSendCallBack != null && GameID > 0)
            {
                AcSendCallBack(GameID);
            }
        }
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnChoose)
        {
            SetChooseState(!ChooseState);
        }
        else if (btn == m_btnSendGift)
        {
            // Only players with a nonzero nVipOrder may send gifts; everyone else gets the
            // become-VIP tip.
            if (DataStorage.FishParamResult.nVipOrder > 0)
            {
                // Needs GameID to be a key in DataStorage.FriendListDty, because the gift panel
                // takes the friend's dwUserID from that entry.
                UIPanelFriendSendGift.instance.Set(DataStorage.FriendListDty[GameID].dwUserID, m_sHeadIcon, m_sNickName).Show();
            }
            else
            {
                UIPanelFriendBecomeVipTip.instance.Show();
            }
        }
    }

    public void Set(GlobalDef.tagFriendInfo FriendInfo, Action<uint> AcSendCallBack)
    {
        GameID = FriendInfo.dwGameID;

        CheckInit();

        this.AcSendCallBack = AcSendCallBack;

        m_sHeadIcon = FriendInfo.wFaceID.ToString();
        Util.MatchingSpriteFromDty(m_imgIcon, m_sHeadIcon, AssetsLoadCtr.s_dtyHeadImgSp, false);

        if(FriendInfo.wVipLevel > 0)
        {
            Util.MatchingSpriteFromDty(m_imgVip, FriendInfo.wVipLevel.ToString(), AssetsLoadCtr.s_dtyFriendVipSp, false);
            m_imgVip.gameObject.SetActive(true);
        }
        else
        {
            m_imgVip.gameObject.SetActive(false);
        }

        // The nickname is shortened with Util.NameStrClamp and limit 7. The gift panel receives
        // this same shortened name.
        m_sNickName = Util.NameStrClamp(DataConvert.ByteToString(FriendInfo.szNickname, true), 7);
        m_txName.text = m_sNickName;
        m_txID.text = "ID:XXX".Replace("XXX", FriendInfo.dwGameID.ToString());

        // Each Set puts the row back in normal mode and clears its check mark before showing the
        // send state.
        OpenChoose(false);
        SetSendState(FriendInfo.dwSendCount);
    }

    //可赠送状态
    public void SetSendState(uint uSendCount)
    {
        // Any count above 0 means a gift was already sent, so the sent image shows and the button
        // is hidden. A count of 0 shows the button.
        bool bState = uSendCount > 0 ? true : false;
        SendState = bState;
        m_btnSend.gameObject.SetActive(!bState);
        m_goSended.gameObject.SetActive(bState);
    }

    /// <summary>
    /// Switches between normal mode and choose mode. Both directions clear the check mark.
    /// </summary>
    public void OpenChoose(bool bOpen)
    {
        m_trPanelSend.gameObject.SetActive(!bOpen);
        m_btnChoose.gameObject.SetActive(bOpen);
        SetChooseState(false);
    }

    public void SetChooseState(bool bChoose)
    {
        ChooseState = bChoose;
        m_goChooseRight.SetActive(ChooseState);
    }
}
