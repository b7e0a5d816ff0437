/*
 * Lets the player gift an owned prop to another user by ID. Show(prop, userProp) fills the icon,
 * name and owned count, reads the daily remaining allowance from
 * DataStorage.FishCanSendYuLeiCountDty, and sets m_nSendMax to the smaller of owned count and
 * allowance. The quantity can be typed or changed with the reduce, add and all buttons, and each
 * path goes through UpdateSendCount, which clamps to 1..m_nSendMax. The give button checks the
 * inputs, stores the gift on UIPanelPackageGiveGiftSureTip, and then sends a friend search for the
 * receiver ID.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPackagePropGive : UIPanelBase
{
    public static UIPanelPackagePropGive instance;

    //自身
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnGive;

    //道具属性
    private Image m_imgIcon;
    private Text m_txPropName;
    private Text m_txPropCount;
    private Text m_txLeftSendCount;

    //受赠者ID
    private InputField m_inputUserID;
    private InputField m_inputSendCount;

    //当前道具
    private GlobalDef.tagPropItem m_PropItem;
    private GlobalDef.tagUserPropItem m_UserPropItem;

    //当前道具和指定道具
    private int m_nSendMin = 1;
    /// <summary>
    /// The smaller of owned count and daily allowance. At 0 every quantity change is refused or
    /// forced to "0".
    /// </summary>
    private int m_nSendMax;
    private string m_sPropName = string.Empty;
    //赠送数量
    private int m_nSendCount;

    private Button m_btnDel;
    private Button m_btnAdd;
    private Button m_btnAll;

    //数据间交互和临时变量
    int m_nToUserID;
    int m_nInputCount;
    /// <summary>
    /// Daily remaining allowance for the current prop, or 0 when the prop has no entry.
    /// </summary>
    private uint m_uLastCanSendCout;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        m_trSelfPanel = this.transform.FindChild("PanelPersonalPackage").FindChild("PanelPropGive");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        this.SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);
        base.Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnGive = trContent.FindChild("ButtonGive").GetComponent<Button>();
        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txPropName = trContent.FindChild("TextName2").GetComponent<Text>();
        m_txPropCount = trContent.FindChild("TextNowPropCount").GetComponent<Text>();
        m_txLeftSendCount = trContent.FindChild("TextLeftSendCount2").GetComponent<Text>();

        m_inputUserID = trContent.FindChild("InputFieldID").GetComponent<InputField>();
        m_inputSendCount = trContent.FindChild("InputFieldCount").GetComponent<InputField>();

        m_btnDel = trContent.FindChild("ButtonReduce").GetComponent<Button>();
        m_btnAdd = trContent.FindChild("ButtonAdd").GetComponent<Button>();
        m_btnAll = trContent.FindChild("ButtonAll").GetComponent<Button>();

        m_btnDel.onClick.AddListener(delegate () { OnClick(m_btnDel); });
        m_btnAdd.onClick.AddListener(delegate () { OnClick(m_btnAdd); });
        m_btnAll.onClick.AddListener(delegate () { OnClick(m_btnAll); });

        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });
        // The give button uses CustomEventTrigger instead of onClick and is handled by the
        // GameObject overload of OnClick.
        CustomEventTrigger.Get(m_btnGive.gameObject, 2f).onClick += OnClick;

        // A typed quantity is checked only when editing ends.
        m_inputSendCount.onEndEdit.AddListener(OnEndEdit);
    }

    /// <summary>
    /// Text that does not parse, including empty text, resets to m_nSendMin. Otherwise the value is
    /// clamped, so "50" with a maximum of 8 becomes 8.
    /// </summary>
    private void OnEndEdit(string sValue)
    {
        int nInputCount = 0;
        try
        {
            nInputCount = int.Parse(sValue);

        }
        catch (Exception)
        {
            this.UpdateSendCount(m_nSendMin);
            return;
        }
        this.UpdateSendCount(nInputCount);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // Exit and backdrop hide without animation. The checks below are a separate chain and
        // match neither button.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            base.Hide(false);
        }
        if (btn == m_btnDel)
        {
            if (m_nSendMax > 0)
            {
                m_nSendCount = int.Parse(m_inputSendCount.text);
                m_nInputCount = m_nSendCount - 1;
                // Reducing wraps around: with a maximum of 5, a count of 1 goes to 5.
                if (m_nInputCount < 1)
                {
                    m_nInputCount = m_nSendMax;
                }
                UpdateSendCount(m_nInputCount);
            }
            else 
            {
                UIPublicSmallTip.instance.AddMsg("当日剩余可赠送数量不足！");
                return;
            }
        }
        else if (btn == m_btnAdd)
        {
            if (m_nSendMax > 0)
            {
                m_nSendCount = int.Parse(m_inputSendCount.text);
                m_nInputCount = m_nSendCount + 1;
                // Adding wraps around: with a maximum of 5, a count of 5 goes to 1.
                if (m_nInputCount > m_nSendMax)
                {
                    m_nInputCount = 1;
                }
                UpdateSendCount(m_nInputCount);
            }
            else
            {
                UIPublicSmallTip.instance.AddMsg("当日剩余可赠送数量不足！");
                return;
            }
        }
        else if (btn == m_btnAll)
        {
            if (m_nSendMax > 0)
            {
                UpdateSendCount(m_nSendMax);
            }
            else
            {
                UIPublicSmallTip.instance.AddMsg("当日剩余可赠送数量不足！");
                return;
            }
        }
    }

    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();
        if (goBtn.gameObject == m_btnGive.gameObject)
        {
            uint uSendCount = 0;
            uint uReceiveID = 0;
            try
            {
                // Both fields must parse as uint, so empty, negative or non-numeric input shows
                // the error tip.
                uSendCount = uint.Parse(m_inputSendCount.text);
                uReceiveID = uint.Parse(m_inputUserID.text);
            }
            catch (Exception)
            {
                UIPublicSmallTip.instance.AddMsg("请输入正确的受赠者ID号及赠送数量！");
                return;
            }
            // Checked first against the daily allowance, then against zero and the owned count.
            if (uSendCount > m_uLastCanSendCout)
            {
                UIPublicSmallTip.instance.AddMsg("当日剩余可赠送数量不足！");
                return;
            }
            if (uSendCount <= 0 || uSendCount > m_UserPropItem.dwPropCount)
            {
                UIPublicSmallTip.instance.AddMsg("请输入正确的受赠者ID号及赠送数量！");
                return;
            }
            DataeyeStatistic.Record("大厅-背包-赠送-" + m_sPropName);
            // The gift details are stored on the confirmation tip before the search request is
            // sent.
            UIPanelPackageGiveGiftSureTip.instance.SetParam(uReceiveID,(int)m_PropItem.dwPropID,m_sPropName,(int)uSendCount);

            //查询ID
            MsgHallDeal.instance.SendSearchFriend(uReceiveID);
        }
    }

    public void Show(GlobalDef.tagPropItem PropItem,GlobalDef.tagUserPropItem UserPropItem)
    {
        base.Show();
        m_PropItem = PropItem;
        m_UserPropItem = UserPropItem;
        Util.MatchingSpriteFromDty(m_imgIcon, PropItem.dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp,false);
        m_sPropName = DataConvert.ByteToString(PropItem.szName, true);
        m_txPropName.text = m_sPropName;
        m_txPropCount.text = UserPropItem.dwPropCount.ToString();
        // For example, 10 owned and an allowance of 3 give m_nSendMax 3; an allowance of 0 makes
        // it 0.
        m_nSendCount = 0;
        if (DataStorage.FishCanSendYuLeiCountDty.ContainsKey((int)PropItem.dwPropID))
        {
            m_uLastCanSendCout = DataStorage.FishCanSendYuLeiCountDty[(int)PropItem.dwPropID];
        }
        else
        {
            m_uLastCanSendCout = 0;
        }
        m_txLeftSendCount.text = m_uLastCanSendCout.ToString();

        m_nSendMax = Mathf.Min((int)UserPropItem.dwPropCount, (int)m_uLastCanSendCout);

        m_inputUserID.text = string.Empty;
        // Starts at 1 when a gift is possible, otherwise "0".
        if (m_nSendMax > 0)
        {
            m_inputSendCount.text = "1";
        }
        else
        {
            m_inputSendCount.text = "0";
        }
    }
    public override void Show()
    {
        base.Show();
    }

    public override void Hide(bool bHasAni = true)
    {
        // Calls base.Hide only while the panel is shown.
        if (ShowState)
        {
            base.Hide(bHasAni);
        }
    }

    private void UpdateSendCount(int nNewCount)
    {
        if (m_nSendMax > 0)
        {
            // Keeps the field text matching the clamped value, so 0 becomes 1 and any value over
            // the maximum becomes the maximum.
            m_nSendCount = Mathf.Clamp(nNewCount, m_nSendMin, m_nSendMax);
            m_inputSendCount.text = m_nSendCount.ToString();
        }
        else 
        {
            m_inputSendCount.text = "0";
        }
    }
}
