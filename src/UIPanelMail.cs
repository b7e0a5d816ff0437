/*
 * Lists mails from DataStorage.MailListDty as rows cloned from a hidden template and keyed by mail
 * ID. A choose mode allows deleting selected rows, and there is also a delete-all action; both ask
 * for confirmation through UIPublicPanelTip before sending requests to MsgHallDeal. Clicking a row
 * marks it read on the server if bit 0x0001 of wReadGetFlag is clear, then opens UIPanelMailTip on
 * that mail. Server-driven changes come back through AddAMail, DelAMail and SetReadGetState. These
 * patch the rows, keep an open UIPanelMailTip in step, and rerun CheckMail to push the new-mail
 * state to the registered callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 邮件列表：点开邮件阅读(UIPanelMailTip)，可选择删除或全部删除；有未读或未领附件时通知大厅按钮红点
/// </summary>
public class UIPanelMail : UIPanelBase
{
    private const string TAG = "UIPanelMail-> ";
    public static UIPanelMail instance;

    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnChoose;             //选择(进入删除模式)
    private Button m_btnCancel;             //取消选择
    private Button m_btnDeleteSelect;       //删除选中
    private Button m_btnDeleteAll;          //全部删除
    private GameObject m_goNoMail;          //没有邮件提示
    private GameObject m_goItemModel;
    /// <summary>
    /// Keyed by mail ID, matching DataStorage.MailListDty.
    /// </summary>
    private Dictionary<uint, UIItemMail> m_dtyUIItemMail = new Dictionary<uint, UIItemMail>();
    private Action<bool> AcMailStateCallBack;
    /// <summary>
    /// Kept so rows created later, by a refresh, open in the same choose mode.
    /// </summary>
    private bool m_bChooseState = false;

    private void Awake()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelMail").FindChild("PanelMail");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnChoose = trContent.FindChild("ButtonChoose").GetComponent<Button>();
        m_btnCancel = trContent.FindChild("ButtonCancel").GetComponent<Button>();
        m_btnDeleteSelect = trContent.FindChild("ButtonDeleteSelect").GetComponent<Button>();
        m_btnDeleteAll = trContent.FindChild("ButtonDeleteAll").GetComponent<Button>();
        m_goNoMail = trContent.FindChild("TextNoMail").gameObject;
        m_goItemModel = trContent.FindChild("ScrollView").GetComponent<ScrollRect>().content.FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);

        m_btnExit.onClick.AddListener(() => OnClick(m_btnExit));
        m_btnBlack.onClick.AddListener(() => OnClick(m_btnBlack));
        m_btnChoose.onClick.AddListener(() => OnClick(m_btnChoose));
        m_btnCancel.onClick.AddListener(() => OnClick(m_btnCancel));
        m_btnDeleteSelect.onClick.AddListener(() => OnClick(m_btnDeleteSelect));
        m_btnDeleteAll.onClick.AddListener(() => OnClick(m_btnDeleteAll));
        SetChooseState(false);
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnChoose || btn == m_btnCancel)
        {
            SetChooseState(btn == m_btnChoose);
        }
        else if (btn == m_btnDeleteSelect)
        {
            // Ticked rows are collected before the dialog opens, so the confirm callback acts on
            // this snapshot. If nothing is ticked, no dialog is shown.
            List<UIItemMail> liChoose = new List<UIItemMail>();
            foreach (UIItemMail item in m_dtyUIItemMail.Values)
            {
                if (item.ChooseState) liChoose.Add(item);
            }
            if (liChoose.Count == 0) return;
            UIPublicPanelTip.instance.ShowWithBts(Constant.c_sMailDeleteSelectSure, (bool bFlag) =>
            {
                if (!bFlag) return;
                foreach (UIItemMail item in liChoose)
                {
                    MsgHallDeal.instance.SendMailDelete(item.MailID, item.MailType);
                }
                // The rows stay until DelAMail removes them.
                SetChooseState(false);
            });
        }
        else if (btn == m_btnDeleteAll)
        {
            // The check is on storage, not on rows; an empty mailbox shows no dialog.
            if (DataStorage.MailListDty.Count == 0) return;
            UIPublicPanelTip.instance.ShowWithBts(Constant.c_sMailDeleteAllSure, (bool bFlag) =>
            {
                if (!bFlag) return;
                DataeyeStatistic.Record("大厅-邮件-全部删除");
                MsgHallDeal.instance.SendMailDeleteAll();
                SetChooseState(false);
            });
        }
    }

    //点开一封邮件：未读则通知服务器已读，并显示内容
    private void OnItemClickCallBack(uint uMailID)
    {
        // Ignores IDs no longer in storage.
        if (!DataStorage.MailListDty.ContainsKey(uMailID)) return;
        GlobalDef.tagMailInfo mailInfo = DataStorage.MailListDty[uMailID];
        // Bit 0x0001 clear means unread, so a read request is sent. The mail opens either way.
        if ((mailInfo.wReadGetFlag & 0x0001) == 0)
        {
            MsgHallDeal.instance.SendMailRead(mailInfo.dwID, mailInfo.wType);
        }
        UIPanelMailTip.instance.Set(mailInfo).Show();
    }

    /// <summary>
    /// m_btnDeleteAll is not touched here, so it keeps the same visibility in both modes.
    /// </summary>
    private void SetChooseState(bool bChoose)
    {
        m_bChooseState = bChoose;
        m_btnChoose.gameObject.SetActive(!bChoose);
        m_btnCancel.gameObject.SetActive(bChoose);
        m_btnDeleteSelect.gameObject.SetActive(bChoose);
        foreach (UIItemMail item in m_dtyUIItemMail.Values)
        {
            item.OpenChooseState(bChoose);
        }
    }

    private void CreateItem(GlobalDef.tagMailInfo mailInfo)
    {
        GameObject goItem = GameObject.Instantiate(m_goItemModel);
        goItem.transform.SetParent(m_goItemModel.transform.parent);
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        UIItemMail item = Util.AddAnyComponent<UIItemMail>(goItem);
        item.Set(mailInfo, OnItemClickCallBack);
        // Applies the current mode, so rows rebuilt during choose mode get their choose boxes.
        item.OpenChooseState(m_bChooseState);
        // Dictionary.Add throws on a duplicate key. RefreshMailList clears the dictionary first,
        // and storage keys are unique, so no duplicate arrives.
        m_dtyUIItemMail.Add(mailInfo.dwID, item);
    }

    public override void Show()
    {
        // Rebuilds only when storage has flagged the list for refresh.
        if (DataStorage.MailNeedRefreshFlag)
        {
            RefreshMailList();
        }
        base.Show();
    }

    /// <summary>
    /// 按存储的邮件列表(已按时间排序)重建所有行
    /// </summary>
    public void RefreshMailList()
    {
        foreach (UIItemMail item in m_dtyUIItemMail.Values)
        {
            // The Unity null check skips rows already destroyed elsewhere.
            if (item) Destroy(item.gameObject);
        }
        m_dtyUIItemMail.Clear();
        foreach (GlobalDef.tagMailInfo mailInfo in DataStorage.MailListDty.Values)
        {
            CreateItem(mailInfo);
        }
        DataStorage.MailNeedRefreshFlag = false;
        m_goNoMail.SetActive(m_dtyUIItemMail.Count == 0);
    }

    public void AddAMail(uint uMailID)
    {
        // Rebuilds the whole list instead of inserting one row, so the new mail lands in storage
        // order. The red-dot state is then refreshed.
        RefreshMailList();
        CheckMail();
    }

    public void DelAMail(uint uMailID)
    {
        if (m_dtyUIItemMail.ContainsKey(uMailID))
        {
            UIItemMail item = m_dtyUIItemMail[uMailID];
            // The entry is removed from the dictionary before the row is destroyed.
            m_dtyUIItemMail.Remove(uMailID);
            if (item) Destroy(item.gameObject);
        }
        // Closes the content panel if it shows the deleted mail. MailID is 0 while that panel is
        // hidden.
        if (UIPanelMailTip.instance.MailID == uMailID)
        {
            UIPanelMailTip.instance.Hide();
        }
        m_goNoMail.SetActive(m_dtyUIItemMail.Count == 0);
        CheckMail();
    }

    public void SetReadGetState(uint uMailID, ushort uReadGetState)
    {
        if (m_dtyUIItemMail.ContainsKey(uMailID))
        {
            m_dtyUIItemMail[uMailID].SetReadGetState(uReadGetState);
        }
        if (UIPanelMailTip.instance.MailID == uMailID)
        {
            UIPanelMailTip.instance.SetReadGetState(uReadGetState);
        }
        CheckMail();
    }

    /// <summary>
    /// 有未读邮件或未领取的附件时显示红点
    /// </summary>
    public void CheckMail()
    {
        bool bHasNew = false;
        foreach (GlobalDef.tagMailInfo mailInfo in DataStorage.MailListDty.Values)
        {
            // A mail counts as new if it is unread (bit 0x0001 clear), or if it has items whose
            // got bit (0x0002) is clear. A flag of 0x0001 with wItemCount 2 is new; 0x0003 is not.
            // The loop stops at the first match.
            if ((mailInfo.wReadGetFlag & 0x0001) == 0 || (mailInfo.wItemCount > 0 && (mailInfo.wReadGetFlag & 0x0002) == 0))
            {
                bHasNew = true;
                break;
            }
        }
        // With no callback registered, the result is dropped.
        if (AcMailStateCallBack != null)
        {
            AcMailStateCallBack(bHasNew);
        }
    }

    public void SetMailStateCallBack(Action<bool> AcMailStateCallBack)
    {
        this.AcMailStateCallBack = AcMailStateCallBack;
        // Pushes the current state at once, so a new listener starts in step.
        CheckMail();
    }
}
