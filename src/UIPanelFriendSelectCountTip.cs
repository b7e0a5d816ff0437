/*
 * Shows a modal panel where the player picks how many of one prop to give away. The count is
 * bounded below by 1 and above by the smaller of the owned count and the send limit. A caller
 * fills the panel through Set, which stores the prop, computes the upper bound and resets the
 * count to the minimum. Set returns the shared instance so the caller can chain Show. Typed input
 * and the minus, plus and all buttons all go through UpdateSendCount, and confirming hands the
 * prop ID and the count to the callback given in Set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElveVia;

public class UIPanelFriendSelectCountTip : UIPanelBase
{
    private const string TAG = "UIPanelFriendSelectCountTip-> ";
    /// <summary>
    /// Set only by the first Awake; any later copy returns early without wiring anything, and Set
    /// always returns this shared instance.
    /// </summary>
    public static UIPanelFriendSelectCountTip instance;

    private Transform m_trSelfPanel;
    private Image m_imgIcon;
    private Text m_txName;
    private Text m_txCount;
    private Text m_txLimit;
    private InputField m_inputCount;
    private Button m_btnDel;                //减按钮
    private Button m_btnAdd;                //加按钮
    private Button m_btnAll;                //全部按钮
    private Button m_btnSure;
    private Button m_btnExit;

    /// <summary>
    /// Receives (prop ID, chosen count) when the confirm button is pressed; each Set call replaces
    /// it.
    /// </summary>
    private Action<int, int> AcClickCallBack;

    private int m_nSendCount;               //当前赠送数量
    private int m_nPropID;                  //道具ID
    private int m_nHasCount;                //拥有的道具数量
    /// <summary>
    /// Computed in Set as the smaller of the owned count and the limit; used as the upper clamp
    /// bound and as the value for the all button.
    /// </summary>
    private int m_nSendMax;                 //可赠送的最大数量
    private int m_nSendMin = 1;             //可赠送的最小数量
    private string m_sLastValue = string.Empty; //上次输入的数量


    private void Awake()
    {
        if(instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelSelectCountTip");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        // Hands the panel root and its content to the base class with the shadow show type and
        // linear easing, then calls Hide(false) before the panel is used.
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_txName = trContent.FindChild("TextName").GetComponent<Text>();
        m_txCount = trContent.FindChild("TextCount").GetComponent<Text>();
        m_txLimit = trContent.FindChild("TextLimit").GetComponent<Text>();
        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();

        Transform trInputCount = trContent.FindChild("PanelInputCount");
        m_inputCount = trInputCount.FindChild("InputFieldCount").GetComponent<InputField>();
        // onEndEdit fires when editing finishes, not on each keystroke, so the text is parsed once
        // per edit.
        m_inputCount.onEndEdit.AddListener(OnInputCountEnd);
        m_btnDel = trInputCount.FindChild("ButtonDel").GetComponent<Button>();
        m_btnAdd = trInputCount.FindChild("ButtonAdd").GetComponent<Button>();
        m_btnAll = trInputCount.FindChild("ButtonAll").GetComponent<Button>();

        //按钮监听
        m_btnExit.onClick.AddListener(() => OnClick(m_btnExit));
        m_btnSure.onClick.AddListener(() => OnClick(m_btnSure));
        m_btnDel.onClick.AddListener(() => OnClick(m_btnDel));
        m_btnAdd.onClick.AddListener(() => OnClick(m_btnAdd));
        m_btnAll.onClick.AddListener(() => OnClick(m_btnAll));
    }
    private void OnInputCountEnd(string sValue)
    {
        int nNewCount = 0;
        try
        {
            // Non-numeric text, empty text or a number beyond int range throws, and the count
            // falls back to the minimum. For example, "abc" gives 1, while "999" with a max of 5
            // is clamped to 5 by UpdateSendCount.
            nNewCount = int.Parse(sValue);
        }
        catch (System.Exception)
        {
            UpdateSendCount(m_nSendMin);
            return;
        }
        
        UpdateSendCount(nNewCount);
    }

    /// <summary>
    /// 各按钮处理
    /// </summary>
    /// <param name="btn"></param>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnExit)
        {
            Hide();
        }
        else if (btn == m_btnSure)
        {
            // The panel closes before the callback runs, and it closes even when no callback was
            // set.
            Hide();

            if (AcClickCallBack != null)
            {
                // The count is clamped again with the same bounds just before it leaves the panel.
                AcClickCallBack(m_nPropID, Mathf.Clamp(m_nSendCount, m_nSendMin, m_nSendMax));
            }
        }
        else if (btn == m_btnDel)
        {
            // Minus and plus step by one and rely on the clamp at the edges. For example, plus at
            // a max of 5 stays 5, and minus at 1 stays 1.
            UpdateSendCount(m_nSendCount - 1);
        }
        else if (btn == m_btnAdd)
        {
            UpdateSendCount(m_nSendCount + 1);
        }
        else if (btn == m_btnAll)
        {
            UpdateSendCount(m_nSendMax);
        }
    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    /// <param name="nPropID"></param>
    /// <param name="nPropIconIndex"></param>
    /// <param name="nPropCount"></param>
    /// <param name="nLimit"></param>
    /// <param name="AcClickCallBack"></param>
    /// <returns></returns>
    public UIPanelFriendSelectCountTip Set(int nPropID, string m_sPropName, int nPropCount, int nLimit, Action<int, int> AcClickCallBack)
    {
        m_nPropID = nPropID;
        m_nHasCount = nPropCount;
        // For example, owning 8 with a limit of 5 gives a max of 5, and owning 3 with a limit of 5
        // gives a max of 3.
        m_nSendMax = Mathf.Min(nPropCount, nLimit);
        this.AcClickCallBack = AcClickCallBack;

        // The icon is looked up with the prop ID as a string in AssetsLoadCtr.s_dtyPropIconSp.
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);

        m_nHasCount = 0;
        m_txName.text = m_sPropName;
        m_txCount.text = "拥有数量：" + nPropCount;
        m_txLimit.text = "赠送上限：" + nLimit;

        // Every Set restarts at the minimum, so the previous prop's choice is not carried over.
        UpdateSendCount(m_nSendMin);

        return instance;
    }

    /// <summary>
    /// 更新发送数量
    /// </summary>
    /// <param name="nNewCount"></param>
    private void UpdateSendCount(int nNewCount)
    {
        // This is the only place m_nSendCount changes. Writing the clamped number back to the
        // field also replaces whatever out-of-range text the player typed.
        m_nSendCount = Mathf.Clamp(nNewCount, m_nSendMin, m_nSendMax);
        m_inputCount.text = m_nSendCount.ToString();
        m_sLastValue = m_inputCount.text;
    }
}
