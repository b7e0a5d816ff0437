/*
 * Shows a sliding info card for another player at the table, with avatar, name, VIP badge, ID and
 * buttons to add that player as a friend or close the card. SetPlayerInfo fills the card and
 * stores the slide's start and end points plus a callback, so it has to run before Show. Show
 * slides the card in with DOTween and schedules Hide after five seconds. Hide slides it back to
 * the start point, and OnHideDone then deactivates the object and runs the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGamePanelPlayerPersonInfoBox : MonoBehaviour {
    private Image m_imgHead;
    private Image m_imgVip;
    private Text m_txName;
    private Text m_txID;
    private Button m_btnAddFriend;
    private Button m_btnHide;
    private uint m_uGameID = 0;
    private Action AcOnHideDoneCallBack;
    private float m_fShowTime = 0.5f;
    private Vector3 m_v3ShowStartPos;
    private Vector3 m_v3ShowEndPos;

    private bool m_bInited;

    private Tween m_twShow;
    private Tween m_twHide;

    public bool ShowState
    {
        get;
        set;
    }

    /// <summary>
    /// Every public entry point calls this, so child widgets are looked up and click listeners
    /// added once, whichever method runs first.
    /// </summary>
    private void CheckInit() {
        if (m_bInited)
            return;
        m_bInited = true;
        m_imgHead = transform.FindChild("ImageHead").GetComponent<Image>();
        m_imgVip = transform.FindChild("ImageVip").GetComponent<Image>();

        m_txName = transform.FindChild("TextName").GetComponent<Text>();
        m_txID = transform.FindChild("TextID").GetComponent<Text>();

        m_btnAddFriend = transform.FindChild("ButtonAddFriend").GetComponent<Button>();
        m_btnHide = transform.FindChild("ButtonHide").GetComponent<Button>();

        m_btnAddFriend.onClick.AddListener(() => { OnClick(m_btnAddFriend); });
        m_btnHide.onClick.AddListener(() => { OnClick(m_btnHide); });
    }

    private void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnHide) {
            Hide();
        }
        else if (btn == m_btnAddFriend && m_btnAddFriend.interactable) {
            m_btnAddFriend.interactable = false;
            DataeyeStatistic.Record("游戏-主界面-加好友");
            // A zero game ID sends nothing, yet the button still stays disabled. An empty tip list
            // sends the add-friend panel's default greeting.
            if (m_uGameID > 0) {
                // Random.Range on ints excludes the upper bound, so a list of 3 tips yields index
                // 0, 1 or 2. With an empty list the index is 0 but is never read.
                int nIndex = UnityEngine.Random.Range(0, DataStorage.AddFriendTipOriList.Count);
                MsgHallDeal.instance.SendFriendAdd(m_uGameID, DataStorage.AddFriendTipOriList.Count > 0 ? DataStorage.AddFriendTipOriList[nIndex] : DataConvert.StringToByte(UIPanelAddFriendConform.c_sDefaultApplyText));
            }
        }
        
    }

    /// <summary>
    /// Returns false when the friend dictionary or its key collection is null, which leaves the
    /// add-friend button enabled.
    /// </summary>
    private bool CheckFriend(uint uGameID) {
        if (DataStorage.FriendListDty != null && DataStorage.FriendListDty.Keys != null) {
            return DataStorage.FriendListDty.Keys.Contains(uGameID);
        }
        return false;
    }

    public void SetPlayerInfo(GlobalDef.TagUserData UserData, Vector3 v3ShowStartPos, Vector3 v3ShowEndPos, Action AcOnHideDoneCallBack) {
        CheckInit();
        m_uGameID = UserData.dwGameID;
        string sHeadImgKey = UserData.wFaceID.ToString();
        // When the face ID has no cached sprite, the head image shown for the previous player
        // stays on the card.
        if (AssetsLoadCtr.s_dtyHeadImgSp.ContainsKey(sHeadImgKey)) {
            m_imgHead.sprite = AssetsLoadCtr.s_dtyHeadImgSp[sHeadImgKey];
        }
        m_txName.text = DataConvert.ByteToString(UserData.szNickName, true);
        int nVip = UserData.nVip2;
        if (nVip > 0) {
            m_imgVip.gameObject.SetActive(true);
            Util.MatchingSpriteFromDty(m_imgVip, nVip.ToString(), AssetsLoadCtr.s_dtyFriendVipSp, false);
        }else{
            m_imgVip.gameObject.SetActive(false);
        }
        m_txID.text = "ID:" + UserData.dwGameID;
        m_btnAddFriend.interactable = !CheckFriend(UserData.dwGameID);

        m_v3ShowStartPos = v3ShowStartPos;
        m_v3ShowEndPos = v3ShowEndPos;
        this.AcOnHideDoneCallBack = AcOnHideDoneCallBack;
    }

    public void Show() {
        CheckInit();
        gameObject.SetActive(true);
        ShowState = true;

        // Cancelling first makes a repeated Show restart the five-second auto-hide instead of
        // adding a second one. The string must match the Hide method name for Invoke to find it.
        CancelInvoke("Hide");
        // Killing a running hide tween stops its OnHideDone from deactivating the card right after
        // it is shown again.
        if (m_twHide != null) {
            m_twHide.Kill();
            m_twHide = null;
        }
        Invoke("Hide", 5.0f);
        transform.position = m_v3ShowStartPos;
        m_twShow = transform.DOMove(m_v3ShowEndPos, m_fShowTime).SetEase(Ease.OutBack);

    }

    public void Hide() {
        CheckInit();
        // A Hide from the button also drops the pending automatic Hide.
        CancelInvoke("Hide");
        ShowState = false;
        m_twHide = transform.DOMove(m_v3ShowStartPos, m_fShowTime).SetEase(Ease.InBack).OnComplete(OnHideDone);
    }

    private void OnHideDone() {
        gameObject.SetActive(false);
        if (AcOnHideDoneCallBack != null)
            AcOnHideDoneCallBack();
    }

    /// <summary>
    /// Kills any tween still running so it stops targeting this transform once the object is gone.
    /// </summary>
    private void OnDestroy() {
        if (m_twShow != null) {
            m_twShow.Kill();
            m_twShow = null;
        }
        if (m_twHide != null) {
            m_twHide.Kill();
            m_twHide = null;
        }
    }
}
