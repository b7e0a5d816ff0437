/*
 * Drives a friend window with two pages, a friend list and an apply list, plus a pop-up chooser
 * for batch coin gifts. Rows are cloned from a hidden template under each page's ScrollView.
 * Friend rows are keyed by game ID and apply rows by user ID, while the data itself lives in
 * DataStorage. Show and ShowPage rebuild a list only when DataStorage marks it stale, and then
 * clear that mark. Outside code patches rows in place through AddFriend, RemoveFriend,
 * AddFriendApply, RemoveFriendApply and UpdataFriendSendCount. Deletions, gifts and apply answers
 * are sent through MsgHallDeal rather than changing rows directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 好友：好友列表(免费送鱼币、选择删除、一键赠送)与好友申请(同意/忽略)两页；有新申请时通知功能按钮红点
/// </summary>
public class UIPanelFriend : UIPanelBase
{
    private const string TAG = "UIPanelFriend-> ";
    /// <summary>
    /// Set by the first instance to run Awake; other panels reach this window through it.
    /// </summary>
    public static UIPanelFriend instance;

    /// <summary>
    /// The values double as indices into m_liPage and m_liUIItemFriendBtn and as the N in the
    /// "Button_N" child names. Awake must add the pages in this same order.
    /// </summary>
    private enum EmPage
    {
        FriendList = 0,     //好友列表
        FriendApply = 1,    //好友申请
    }

    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Button m_btnBlack;
    private List<UIItemFriendBtn> m_liUIItemFriendBtn = new List<UIItemFriendBtn>();
    private List<GameObject> m_liPage = new List<GameObject>();
    //好友列表页
    private Text m_txFriendCount;
    private Button m_btnAddFriend;
    private Button m_btnDelete;             //进入选择删除
    private Button m_btnSureDelete;
    private Button m_btnCancelDelete;
    private Button m_btnSendAll;            //一键赠送
    private GameObject m_goFriendModel;
    private Dictionary<uint, UIItemFriendList> m_dtyFriendItem = new Dictionary<uint, UIItemFriendList>();    //key=GameID
    //好友申请页
    private Button m_btnAgreeAll;
    private Button m_btnIgnoreAll;
    private GameObject m_goApplyModel;
    private Dictionary<uint, UIItemFriendApply> m_dtyApplyItem = new Dictionary<uint, UIItemFriendApply>();   //key=UserID
    //一键赠送选择好友
    private GameObject m_goPanelChoose;
    private Button m_btnChooseSure;
    private Button m_btnChooseCancel;
    private GameObject m_goChooseModel;
    /// <summary>
    /// Parallel to m_liChooseGameID: entry i in each list refers to the same friend.
    /// ShowChooseFriend fills both together, and the sure click reads them by the same index.
    /// </summary>
    private List<UIItemChooseFriend> m_liChooseItem = new List<UIItemChooseFriend>();
    private List<uint> m_liChooseGameID = new List<uint>();

    /// <summary>
    /// External listener for the new-apply state; ShowFriendApplyHaveNew calls it alongside the
    /// tab's red dot.
    /// </summary>
    private Action<bool> AcHaveNewCallBack;

    private void Awake()
    {
        // Only the first instance registers itself and wires its children; any later one returns
        // at once.
        if (instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelFriend");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        Transform trBtnList = trContent.FindChild("PanelBtnList");
        // Adds one tab per enum value. Each tab reports its integer back through
        // OnBtnPageCallBack, which casts it to EmPage.
        foreach (EmPage emPage in Enum.GetValues(typeof(EmPage)))
        {
            UIItemFriendBtn uiBtn = Util.AddAnyComponent<UIItemFriendBtn>(trBtnList.FindChild("Button_" + (int)emPage).gameObject);
            uiBtn.Set((int)emPage, OnBtnPageCallBack);
            m_liUIItemFriendBtn.Add(uiBtn);
        }

        Transform trFriend = trContent.FindChild("PanelFriendList");
        // Added first so it sits at index 0, matching EmPage.FriendList.
        m_liPage.Add(trFriend.gameObject);
        m_txFriendCount = trFriend.FindChild("TextCount").GetComponent<Text>();
        m_btnAddFriend = trFriend.FindChild("ButtonAddFriend").GetComponent<Button>();
        m_btnDelete = trFriend.FindChild("ButtonDelete").GetComponent<Button>();
        m_btnSureDelete = trFriend.FindChild("ButtonSureDelete").GetComponent<Button>();
        m_btnCancelDelete = trFriend.FindChild("ButtonCancelDelete").GetComponent<Button>();
        m_btnSendAll = trFriend.FindChild("ButtonSendAll").GetComponent<Button>();
        m_goFriendModel = GetItemModel(trFriend);

        Transform trApply = trContent.FindChild("PanelApplyList");
        // Added second so it sits at index 1, matching EmPage.FriendApply.
        m_liPage.Add(trApply.gameObject);
        m_btnAgreeAll = trApply.FindChild("ButtonAgreeAll").GetComponent<Button>();
        m_btnIgnoreAll = trApply.FindChild("ButtonIgnoreAll").GetComponent<Button>();
        m_goApplyModel = GetItemModel(trApply);

        Transform trChoose = trContent.FindChild("PanelChooseFriend");
        m_goPanelChoose = trChoose.gameObject;
        m_btnChooseSure = trChoose.FindChild("ButtonSure").GetComponent<Button>();
        m_btnChooseCancel = trChoose.FindChild("ButtonCancel").GetComponent<Button>();
        m_goChooseModel = GetItemModel(trChoose);
        m_goPanelChoose.SetActive(false);

        foreach (Button btn in new Button[] { m_btnExit, m_btnBlack, m_btnAddFriend, m_btnDelete, m_btnSureDelete, m_btnCancelDelete,
            m_btnAgreeAll, m_btnIgnoreAll, m_btnChooseCancel })
        {
            // Copies the button into a local so each listener captures its own button.
            Button b = btn;
            b.onClick.AddListener(() => OnClick(b));
        }
        // Send-all and chooser-sure are wired through CustomEventTrigger, so they go to the
        // GameObject overload of OnClick rather than the Button one.
        CustomEventTrigger.Get(m_btnSendAll.gameObject, 1f).onClick += OnClick;
        CustomEventTrigger.Get(m_btnChooseSure.gameObject, 1f).onClick += OnClick;
        // Starts outside delete mode with the friend list page open.
        SetDeleteState(false);
        ShowPage(EmPage.FriendList);
    }

    //各列表的行模板：ScrollView 内容下的 Item
    private GameObject GetItemModel(Transform trPage)
    {
        // The template is found at ScrollView → content → Item and is hidden, so it never shows as
        // a row. Clones are then parented next to it.
        GameObject goModel = trPage.FindChild("ScrollView").GetComponent<ScrollRect>().content.FindChild("Item").gameObject;
        goModel.SetActive(false);
        return goModel;
    }

    private GameObject CreateItem(GameObject goModel)
    {
        GameObject goItem = GameObject.Instantiate(goModel);
        goItem.transform.SetParent(goModel.transform.parent);
        // SetParent keeps world scale by default, so the clone's local scale is reset to one after
        // moving it under the content.
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        return goItem;
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnAddFriend)
        {
            DataeyeStatistic.Record("大厅-好友-添加好友");
            UIPanelAddFriend.instance.Show();
        }
        else if (btn == m_btnDelete || btn == m_btnCancelDelete)
        {
            // One branch covers both buttons: Delete enters choose mode and Cancel leaves it.
            SetDeleteState(btn == m_btnDelete);
        }
        else if (btn == m_btnSureDelete)
        {
            // Sends one delete request per ticked friend. Rows are not removed here; they go only
            // through RemoveFriend.
            foreach (UIItemFriendList item in m_dtyFriendItem.Values)
            {
                if (item.ChooseState)
                {
                    MsgHallDeal.instance.SendFriendDelete(item.GameID);
                }
            }
            SetDeleteState(false);
        }
        else if (btn == m_btnAgreeAll || btn == m_btnIgnoreAll)
        {
            // The batch answer is sent only when apply rows exist. It uses user ID 0 and 1 as the
            // last argument, while a single answer in OnApplyCallBack passes the user ID and 0. In
            // both paths, agree sends 2 and ignore sends 1.
            if (m_dtyApplyItem.Count > 0)
            {
                MsgHallDeal.instance.SendFriendProving(0, (ushort)(btn == m_btnAgreeAll ? 2 : 1), 1);
            }
        }
        else if (btn == m_btnChooseCancel)
        {
            m_goPanelChoose.SetActive(false);
        }
    }

    private void OnClick(GameObject go)
    {
        AudioCtr.instance.PlayKeySound();
        if (go == m_btnSendAll.gameObject)
        {
            ShowChooseFriend();
        }
        else if (go == m_btnChooseSure.gameObject)
        {
            // Hides the chooser first, then gifts each ticked row by the same index in
            // m_liChooseGameID. OnSendGoldCallBack still skips any friend whose send count is no
            // longer zero.
            m_goPanelChoose.SetActive(false);
            for (int i = 0; i < m_liChooseItem.Count; i++)
            {
                if (m_liChooseItem[i].ChooseState)
                {
                    OnSendGoldCallBack(m_liChooseGameID[i]);
                }
            }
        }
    }

    private void OnBtnPageCallBack(int nItemID)
    {
        ShowPage((EmPage)nItemID);
    }

    private void ShowPage(EmPage emPage)
    {
        // Each page and its tab are toggled by index. The loop runs over m_liPage.Count, so the
        // tab list must have at least that many entries.
        for (int i = 0; i < m_liPage.Count; i++)
        {
            m_liPage[i].SetActive(i == (int)emPage);
            m_liUIItemFriendBtn[i].SetOpenState(i == (int)emPage);
        }
        // The apply page rebuilds its rows only when DataStorage marks them stale.
        if (emPage == EmPage.FriendApply && DataStorage.FriendApplyListNeedUpdate)
        {
            UpdateFriendApply();
        }
    }

    /// <summary>
    /// Swaps the Delete button for the Sure/Cancel pair and opens or closes the choose boxes on
    /// every current friend row.
    /// </summary>
    private void SetDeleteState(bool bDelete)
    {
        m_btnDelete.gameObject.SetActive(!bDelete);
        m_btnSureDelete.gameObject.SetActive(bDelete);
        m_btnCancelDelete.gameObject.SetActive(bDelete);
        foreach (UIItemFriendList item in m_dtyFriendItem.Values)
        {
            item.OpenChoose(bDelete);
        }
    }

    //免费赠送鱼币：行回报游戏ID，邮件发给该好友的用户ID(发送结果按用户ID找好友)
    private void OnSendGoldCallBack(uint uGameID)
    {
        // A gift goes out only if the friend is still in storage and has a send count of zero. The
        // mail is addressed by the friend's user ID, not the game ID used as the key.
        if (DataStorage.FriendListDty.ContainsKey(uGameID) && DataStorage.FriendListDty[uGameID].dwSendCount == 0)
        {
            MsgHallDeal.instance.SendFreeGoldMail(DataStorage.FriendListDty[uGameID].dwUserID);
        }
    }

    //同意或忽略一条申请(按用户ID)
    private void OnApplyCallBack(uint uUserID, bool bAgree)
    {
        MsgHallDeal.instance.SendFriendProving(uUserID, (ushort)(bAgree ? 2 : 1), 0);
    }

    //一键赠送：列出今日未赠送的好友，默认全选
    private void ShowChooseFriend()
    {
        // Rebuilds the chooser from scratch each time it opens. Old rows are destroyed and both
        // parallel lists are cleared before refilling.
        foreach (UIItemChooseFriend item in m_liChooseItem)
        {
            if (item) Destroy(item.gameObject);
        }
        m_liChooseItem.Clear();
        m_liChooseGameID.Clear();
        foreach (GlobalDef.tagFriendInfo info in DataStorage.FriendListDty.Values)
        {
            // Friends already gifted today are skipped. With three friends and one already gifted,
            // two rows are made, with indexes 0 and 1.
            if (info.dwSendCount > 0) continue;
            UIItemChooseFriend item = Util.AddAnyComponent<UIItemChooseFriend>(CreateItem(m_goChooseModel));
            item.Set(m_liChooseItem.Count, info);
            m_liChooseItem.Add(item);
            m_liChooseGameID.Add(info.dwGameID);
        }
        // If every friend was gifted, only a tip is shown and the chooser stays hidden.
        if (m_liChooseItem.Count == 0)
        {
            UIPublicSmallTip.instance.AddMsg("今日已给所有好友赠送过鱼币！");
            return;
        }
        m_goPanelChoose.SetActive(true);
    }

    public override void Show()
    {
        // Rebuilds the friend list only when it is stale. Delete mode, the chooser and the page
        // choice are reset on every open.
        if (DataStorage.FriendListNeedUpdate)
        {
            UpdateFriendList();
        }
        SetDeleteState(false);
        m_goPanelChoose.SetActive(false);
        ShowPage(EmPage.FriendList);
        base.Show();
        // Asks the server for the apply list after the panel is shown. The result reaches the rows
        // later through the stale mark or AddFriendApply.
        MsgHallDeal.instance.SendGetFriendProvingList();
        DataeyeStatistic.Record("大厅-好友-显示");
    }

    public void SetHaveNewCallBack(Action<bool> AcHaveNewCallBack)
    {
        this.AcHaveNewCallBack = AcHaveNewCallBack;
        // Pushes the stored apply-tip state at once, so a new listener matches the current state.
        ShowFriendApplyHaveNew(DataStorage.FriendApplyTip);
    }

    public void ShowFriendApplyHaveNew(bool bHaveNew)
    {
        // The tab is looked up by the FriendApply value, which must match its index in the tab
        // list.
        m_liUIItemFriendBtn[(int)EmPage.FriendApply].SetShowDot(bHaveNew);
        if (AcHaveNewCallBack != null)
        {
            AcHaveNewCallBack(bHaveNew);
        }
    }

    public void UpdateFriendList()
    {
        foreach (UIItemFriendList item in m_dtyFriendItem.Values)
        {
            // The Unity null check skips rows whose GameObject was already destroyed.
            if (item) Destroy(item.gameObject);
        }
        m_dtyFriendItem.Clear();
        foreach (GlobalDef.tagFriendInfo info in DataStorage.FriendListDty.Values)
        {
            AddFriend(info);
        }
        // Clears the stale mark so Show does not rebuild again until storage sets it.
        DataStorage.FriendListNeedUpdate = false;
        UpdateFriendCount();
    }

    public void AddFriend(GlobalDef.tagFriendInfo FriendInfo)
    {
        // Works as an upsert: a row is created only for a new game ID, and the row data is always
        // refreshed, so a repeated ID updates the row instead of adding a second one.
        if (!m_dtyFriendItem.ContainsKey(FriendInfo.dwGameID))
        {
            m_dtyFriendItem.Add(FriendInfo.dwGameID, Util.AddAnyComponent<UIItemFriendList>(CreateItem(m_goFriendModel)));
        }
        m_dtyFriendItem[FriendInfo.dwGameID].Set(FriendInfo, OnSendGoldCallBack);
        UpdateFriendCount();
    }

    public void RemoveFriend(uint uGameID)
    {
        // An unknown ID only refreshes the count label.
        if (m_dtyFriendItem.ContainsKey(uGameID))
        {
            Destroy(m_dtyFriendItem[uGameID].gameObject);
            m_dtyFriendItem.Remove(uGameID);
        }
        UpdateFriendCount();
    }

    private void UpdateFriendCount()
    {
        // Counts rows on screen, not entries in storage.
        m_txFriendCount.text = "好友：" + m_dtyFriendItem.Count;
    }

    /// <summary>
    /// 更新赠送次数：uUserID 为收件好友的用户ID
    /// </summary>
    public void UpdataFriendSendCount(uint uUserID, uint uSendCount)
    {
        // Storage is keyed by game ID, so finding a user ID takes a scan of every friend. Each
        // friend with that user ID and a row gets the new count.
        foreach (GlobalDef.tagFriendInfo info in DataStorage.FriendListDty.Values)
        {
            if (info.dwUserID == uUserID && m_dtyFriendItem.ContainsKey(info.dwGameID))
            {
                m_dtyFriendItem[info.dwGameID].SetSendState(uSendCount);
            }
        }
    }

    public void UpdateFriendApply()
    {
        foreach (UIItemFriendApply item in m_dtyApplyItem.Values)
        {
            // Destroys the old apply rows, skipping any already destroyed, before rebuilding from
            // storage.
            if (item) Destroy(item.gameObject);
        }
        m_dtyApplyItem.Clear();
        foreach (GlobalDef.tagProvingInfo info in DataStorage.FriendApplyDty.Values)
        {
            AddFriendApply(info);
        }
        // Only the stale mark is cleared; the red dot is left as it was.
        DataStorage.FriendApplyListNeedUpdate = false;
    }

    public void AddFriendApply(GlobalDef.tagProvingInfo ProvingInfo)
    {
        // Works as an upsert keyed by user ID, the same way AddFriend uses game ID.
        if (!m_dtyApplyItem.ContainsKey(ProvingInfo.dwUserID))
        {
            m_dtyApplyItem.Add(ProvingInfo.dwUserID, Util.AddAnyComponent<UIItemFriendApply>(CreateItem(m_goApplyModel)));
        }
        m_dtyApplyItem[ProvingInfo.dwUserID].Set(ProvingInfo, OnApplyCallBack);
    }

    public void RemoveFriendApply(uint uUserID)
    {
        if (m_dtyApplyItem.ContainsKey(uUserID))
        {
            Destroy(m_dtyApplyItem[uUserID].gameObject);
            m_dtyApplyItem.Remove(uUserID);
        }
        // The red dot is cleared only when both the rows and the stored applies are empty.
        // Removing a row while storage still holds applies keeps the dot on.
        if (m_dtyApplyItem.Count == 0 && DataStorage.FriendApplyDty.Count == 0)
        {
            DataStorage.FriendApplyTip = false;
            ShowFriendApplyHaveNew(false);
        }
    }
}
