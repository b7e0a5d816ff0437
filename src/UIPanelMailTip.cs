/*
 * Shows one mail. Set stores the mail and its ID, fills the title and body, shows the send date as
 * month and day, and shows up to wItemCount attachment rows. It returns the static instance so
 * callers can chain Show. Hide resets MailID to 0, which UIPanelMail checks to know whether a
 * deleted or updated mail is on screen. Get and Delete send their requests through MsgHallDeal,
 * and Delete also hides the panel at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 邮件内容：标题、内容、时间和附件，可领取附件、删除邮件
/// </summary>
public class UIPanelMailTip : UIPanelBase
{
    private const string TAG = "UIPanelMailTip-> ";
    public static UIPanelMailTip instance;

    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Button m_btnGet;
    private Button m_btnDelete;
    private Text m_txTitle;
    private Text m_txContent;
    private Text m_txTime;
    private GameObject m_goItemModel;
    /// <summary>
    /// Pool of attachment rows. It only grows; rows not needed for the current mail are hidden.
    /// </summary>
    private List<UIItemMailItem> m_liUIItemMailItem = new List<UIItemMailItem>();
    /// <summary>
    /// Last mail passed to Set. Its ID and type feed the Get and Delete requests.
    /// </summary>
    private GlobalDef.tagMailInfo m_MailInfo;

    /// <summary> 当前显示的邮件ID，没有显示时为0 </summary>
    public uint MailID { get; private set; }

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelMail").FindChild("PanelMailTip");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Scale1, Ease.Linear);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnGet = trContent.FindChild("ButtonGet").GetComponent<Button>();
        m_btnDelete = trContent.FindChild("ButtonDelete").GetComponent<Button>();
        m_txTitle = trContent.FindChild("TextTitle").GetComponent<Text>();
        m_txContent = trContent.FindChild("TextContent").GetComponent<Text>();
        m_txTime = trContent.FindChild("TextTime").GetComponent<Text>();
        m_goItemModel = trContent.FindChild("PanelItemList").FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);

        m_btnExit.onClick.AddListener(() => OnClick(m_btnExit));
        // Get and Delete are wired through CustomEventTrigger, so they reach the GameObject
        // overload of OnClick.
        CustomEventTrigger.Get(m_btnGet.gameObject, 1f).onClick += OnClick;
        CustomEventTrigger.Get(m_btnDelete.gameObject, 1f).onClick += OnClick;
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide();
        }
    }

    private void OnClick(GameObject go)
    {
        AudioCtr.instance.PlayKeySound();
        if (go == m_btnGet.gameObject)
        {
            DataeyeStatistic.Record("大厅-邮件-领取");
            MsgHallDeal.instance.SendMailGetProp(m_MailInfo.dwID, m_MailInfo.wType);
        }
        else if (go == m_btnDelete.gameObject)
        {
            DataeyeStatistic.Record("大厅-邮件-删除");
            MsgHallDeal.instance.SendMailDelete(m_MailInfo.dwID, m_MailInfo.wType);
            // Hides at once, without waiting for the server; UIPanelMail.DelAMail would hide it
            // again only if MailID still matched.
            Hide();
        }
    }

    public UIPanelMailTip Set(GlobalDef.tagMailInfo MailInfo)
    {
        m_MailInfo = MailInfo;
        MailID = MailInfo.dwID;
        // Title and body share one byte buffer. The title is the first MAIL_TITLE_LEN bytes, and
        // the body is the next MAIL_CONTANT_LEN bytes.
        m_txTitle.text = DataConvert.ByteToString(DataConvert.CutOutByteArray(MailInfo.szMailTitleContant, 0, GlobalDef.MAIL_TITLE_LEN), true);
        m_txContent.text = DataConvert.ByteToString(DataConvert.CutOutByteArray(MailInfo.szMailTitleContant, GlobalDef.MAIL_TITLE_LEN, GlobalDef.MAIL_CONTANT_LEN), true);
        // Only the month and day of the send time are shown.
        System.DateTime dtSend = TimeUtil.TimeStampToDateTime(MailInfo.iSendTime);
        m_txTime.text = dtSend.Month + "月" + dtSend.Day + "日";

        // 附件行按需补足，多余的隐藏
        int nCount = MailInfo.PropItem == null ? 0 : Mathf.Min(MailInfo.wItemCount, MailInfo.PropItem.Length);
        // The count is clamped to the array length: wItemCount 5 with 3 entries gives 3. If the
        // previous mail had 3 rows and this one has 1, nothing is added and rows 1 and 2 are
        // hidden.
        while (m_liUIItemMailItem.Count < nCount)
        {
            GameObject goItem = GameObject.Instantiate(m_goItemModel);
            goItem.transform.SetParent(m_goItemModel.transform.parent);
            goItem.transform.localScale = Vector3.one;
            m_liUIItemMailItem.Add(Util.AddAnyComponent<UIItemMailItem>(goItem));
        }
        for (int i = 0; i < m_liUIItemMailItem.Count; i++)
        {
            m_liUIItemMailItem[i].gameObject.SetActive(i < nCount);
            if (i < nCount)
            {
                m_liUIItemMailItem[i].Set(i, (int)MailInfo.PropItem[i].dwPropID, (int)MailInfo.PropItem[i].dwCount, false);
            }
        }
        // Applied after the rows are filled, so every visible row gets the got state.
        SetReadGetState(MailInfo.wReadGetFlag);
        return instance;
    }

    /// <summary>
    /// 附件已领取(0x02)时标记已领并隐藏领取按钮
    /// </summary>
    public void SetReadGetState(ushort uReadGetState)
    {
        m_MailInfo.wReadGetFlag = uReadGetState;
        // Bit 0x0002 set means the attachments have been taken.
        bool bGot = (uReadGetState & 0x0002) != 0;
        foreach (UIItemMailItem item in m_liUIItemMailItem)
        {
            item.SetGetState(bGot);
        }
        // Uses the unclamped wItemCount, so Get shows for any mail with items whose got bit is
        // clear.
        m_btnGet.gameObject.SetActive(m_MailInfo.wItemCount > 0 && !bGot);
    }

    public override void Hide(bool bHasAni = true)
    {
        base.Hide(bHasAni);
        // Cleared after the base hide, so UIPanelMail stops matching this panel to a mail ID.
        MailID = 0;
    }
}
