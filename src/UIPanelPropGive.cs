/*
 * Shows a panel for giving a prop to another user and sends the gift request. Show fills the icon,
 * name, held count and the day's remaining giftable count, and clears both input fields. The Give
 * handler parses the count and the recipient ID, checks the count against the daily allowance and
 * the held count, then asks MsgHallDeal to send the gift. The Exit and backdrop buttons hide the
 * panel without animation. Awake must run before Show, because Awake finds the child widgets that
 * Show writes to.
 */
using UnityEngine;
using UnityEngine.UI;
using static GlobalDef;
using System;

public class UIPanelPropGive : UIPanelBase
{
    /// <summary>
    /// The first panel to wake keeps the slot; later ones never overwrite it.
    /// </summary>
    public static UIPanelPropGive instance;
    Transform m_trSelfPanel;
    string m_sPropName = string.Empty;

    Button m_btnExit;
    Button m_btnBlack;
    Button m_btnGive;
    Image m_imgIcon;
    Text m_txPropName;
    Text m_txPropCount;
    Text m_txLeftSendCount;
    InputField m_inputUserID;
    InputField m_inputSendCount;

    tagPropItem m_PropItem;     //道具信息
    tagUserPropItem m_UserPropItem;     //道具信息
    int m_nToUserID;
    /// <summary>
    /// The amount of this prop still giftable today, set in Show. It is 0 when the prop has no
    /// entry, and then every gift is refused, since any count of 1 or more exceeds it.
    /// </summary>
    uint m_uLastCanSendCout;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // The panel assumes the hierarchy PanelPackage/PanelPropGive/PanelContent under this
        // object; a missing child would fail here or on the lookups below.
        m_trSelfPanel = gameObject.transform.FindChild("PanelPackage").FindChild("PanelPropGive");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);
        // The panel starts hidden at once, with no animation.
        base.Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnGive = trContent.FindChild("ButtonGive").GetComponent<Button>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txPropName = trContent.FindChild("TextName2").GetComponent<Text>();
        m_txPropCount = trContent.FindChild("TextCount2").GetComponent<Text>();
        m_txLeftSendCount = trContent.FindChild("TextLeftSendCount2").GetComponent<Text>();
        m_inputUserID = trContent.FindChild("InputFieldID").GetComponent<InputField>();
        m_inputSendCount = trContent.FindChild("InputFieldCount").GetComponent<InputField>();

        m_btnExit.onClick.AddListener(()=>
        {
            OnClick(m_btnExit);
        });
        m_btnBlack.onClick.AddListener(()=>
        {
            OnClick(m_btnBlack);
        });
        // The Give button goes through CustomEventTrigger with argument 2 rather than onClick, so
        // it reaches the GameObject overload of OnClick.
        CustomEventTrigger.Get(m_btnGive.gameObject,2).onClick += OnClick;
    }

    void OnEndEdit(string sValue)
    {
        m_nToUserID = int.Parse(sValue);
        if (m_nToUserID < 0) return;
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide(false);
        }
    }

    void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn.gameObject == m_btnGive.gameObject)
        {
            uint dwPropCount = 0;
            uint dwGiveUserID = 0;
            try
            {
                // uint.Parse throws on empty, non-numeric, negative or out-of-range text, and each
                // of these ends in the same tip; for example "-3" or an empty ID field returns
                // here.
                dwPropCount = uint.Parse(m_inputSendCount.text);
                dwGiveUserID = uint.Parse(m_inputUserID.text);
            }
            catch (Exception e)
            {
                UIPublicSmallTip.instance.AddMsg("请输入正确的受赠者ID号及赠送数量！");
                return;
            }

            // The daily limit is checked first, so with a remaining allowance of 0 even a count
            // the user holds gets the daily-limit tip.
            if (dwPropCount > m_uLastCanSendCout)
            {
                UIPublicSmallTip.instance.AddMsg("当日剩余可赠送数量不足！");
                return;
            }
            // For a uint, "<= 0" only catches 0. With 5 held and 10 allowed, entering 6 is refused
            // here.
            if (dwPropCount <= 0 || dwPropCount > m_UserPropItem.dwPropCount)
            {
                UIPublicSmallTip.instance.AddMsg("请输入正确的受赠者ID号及赠送数量！");
                return;
            }

            DataeyeStatistic.Record("大厅-背包-赠送-" + m_sPropName);       //DataEye
            // The request uses the prop ID from m_PropItem. The panel stays open after sending.
            MsgHallDeal.instance.SendUserPropLargess(m_PropItem.dwPropID, dwPropCount, dwGiveUserID);
        }
    }
  
    public void Show(tagPropItem PropItem,tagUserPropItem UserPropItem)
    {
        base.Show();
        m_PropItem = PropItem;
        m_UserPropItem = UserPropItem;
        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
        m_sPropName = DataConvert.ByteToString(PropItem.szName);
        m_txPropName.text = m_sPropName;
        m_txPropCount.text = UserPropItem.dwPropCount.ToString();
        // The dictionary is keyed by the prop ID cast to int.
        if (DataStorage.FishCanSendYuLeiCountDty.ContainsKey((int)PropItem.dwPropID))
        {
            m_uLastCanSendCout = (uint) DataStorage.FishCanSendYuLeiCountDty[(int)PropItem.dwPropID];
        }
        else
        {   //找不到则默认为0个
            m_uLastCanSendCout = 0;
        }        
        m_txLeftSendCount.text = m_uLastCanSendCout.ToString();

        // The inputs are cleared so values from the previous prop do not carry over.
        m_inputUserID.text = string.Empty;
        m_inputSendCount.text = string.Empty;

    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide(bool bHasAni = true)
    {
        // When the panel is already hidden, the call returns early and base.Hide does not run
        // again.
        if (ShowState == false) return;
        base.Hide(bHasAni);
    }
}
