/*
 * Builds and drives the in-game chat picker, a panel of emoticons and phrases that the player taps
 * to send a chat message. Init finds or instantiates the panel once, wires the back button, and
 * sets up two scroll views whose scroll-to-end callback feeds OnScrollToEnd to add items in
 * batches. Show moves the content to the left or right anchor and calls SortChatData, which
 * rebuilds the ID lists only when the VIP level has changed. It then creates the first batch of
 * each list. Choosing an item either sends it through GameLogic and hides the panel, or, when the
 * player's VIP level is too low, shows a prompt that can open the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

//游戏内聊天面板
public class UIGamePanelChat : UIPanelBase {
    private const string TAG = "UIGamePanelChat-> ";
    private static UIGamePanelChat _instance;

    //面板UIPanelChat
    private Transform m_trSelfPanel;
    //表情、短语容器
    private Transform m_trPnaelChatContent;
    //左侧按钮
    private Button m_btnBlack;
    //模板表情、短语
    private GameObject m_goEmoticonItems;
    private GameObject m_goPhrasesItems;
    //左右显示位置
    private Transform m_trLeftShowPos;
    private Transform m_trRightShowPos;

    //显示的表情数目
    private int m_nShowEmoticonCount;
    //显示的短语数目
    private int m_nShowPhrasesCount;
    //是否已排序
    private bool m_bSorted;
    //是否已初始化界面
    private bool m_bInited;

    //初始显示个数
    private int m_nInitEmoticonCount = 12;
    private int m_nInitPhrasesCount = 8;
    //每次增量
    private int m_nAddEmoticonCountPer = 8;
    private int m_nAddPhrasesCountPer = 6;

    /// <summary>
    /// Ordered IDs to display; items are cloned from these by index, starting at the matching
    /// m_nShow count.
    /// </summary>
    private List<int> m_liChatEmoticons = new List<int>();
    private List<int> m_liChatPhrases = new List<int>();
    /// <summary>
    /// Live clones; CreateItemList compares their count with the requested range to detect a range
    /// already shown.
    /// </summary>
    private List<GameObject> m_liGoEmoticonItems = new List<GameObject>();
    private List<GameObject> m_liGoPhrasesItems = new List<GameObject>();

    //上次排序时的vip等级
    private int m_nLastSortVipLevel = -1;

    public enum EnChatType
    {
        emoticon,
        phrases
    }

    /// <summary>
    /// Calls Init on every access; Init returns early after the first run, so the panel is built
    /// lazily on first use. The getter depends on Awake having set _instance.
    /// </summary>
    public static UIGamePanelChat instance {
        get {
            _instance.Init();
            return _instance;
        }
    }

    void Awake() {
        // The first component to wake keeps the slot; later copies do not replace it.
        if(null == _instance) {
            _instance = this;
        }
    }

    public void Init() {
        if(m_bInited) {
            return;
        }
        m_bInited = true;

        // Reuses an existing child named PanelChat. Otherwise it clones the prefab and gives the
        // clone that name so the next lookup finds it.
        m_trSelfPanel = transform.FindChild("PanelChat");
        if(null == m_trSelfPanel) {
            GameObject goTemp = AssetsLoadCtr.GetUIPrefab("Game/PanelChat");
            GameObject goThis = Instantiate(goTemp) as GameObject;
            goThis.SetActive(false);

            goThis.name = "PanelChat";
            goThis.transform.SetParent(transform);
            goThis.transform.localScale = Vector3.one;
            RectTransform rtTranShow = goThis.GetComponent<RectTransform>();
            rtTranShow.anchorMin = new Vector2(0.5f, 0.5f);
            rtTranShow.anchorMax = new Vector2(0.5f, 0.5f);
            rtTranShow.sizeDelta = new Vector2(1284,742);
            rtTranShow.anchoredPosition3D = new Vector3(0, 0, -400);

            m_trSelfPanel = goThis.transform;
        }

        Transform trPnaelContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trPnaelContent, EmShowType.Shadow, Ease.Linear);

        m_btnBlack = trPnaelContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnBlack.onClick.AddListener(()=> {
            OnClick(m_btnBlack);
        });

        m_trPnaelChatContent = trPnaelContent.FindChild("PanelChatContent");   

        Transform trScrollViewEmoticons = m_trPnaelChatContent.FindChild("ScrollViewEmoticons");
        // The tag identifies which list reached its end when the callback fires; only the end
        // callback is set, and the first argument stays null.
        Util.AddAnyComponent<UIChatScrollValueChange>(trScrollViewEmoticons.gameObject).
            SetTag(EnChatType.emoticon).
            SetScrollUpDownEndCallBack(null, OnScrollToEnd);
        // The Item child of the scroll content is a template. It is hidden so only its clones
        // appear, and CreateItem parents each clone next to it.
        m_goEmoticonItems = trScrollViewEmoticons.GetComponent<ScrollRect>().content.FindChild("Item").gameObject;
        m_goEmoticonItems.SetActive(false);

        Transform trScrollViewPhrases = m_trPnaelChatContent.FindChild("ScrollViewPhrases");
        Util.AddAnyComponent<UIChatScrollValueChange>(trScrollViewPhrases.gameObject).
            SetTag(EnChatType.phrases).
            SetScrollUpDownEndCallBack(null, OnScrollToEnd);
        m_goPhrasesItems = trScrollViewPhrases.GetComponent<ScrollRect>().content.FindChild("Item").gameObject;
        m_goPhrasesItems.SetActive(false);

        m_trLeftShowPos = trPnaelContent.FindChild("PosLeft");
        m_trRightShowPos = trPnaelContent.FindChild("PosRight");

        m_nShowEmoticonCount = 0;
        m_nShowPhrasesCount = 0;

        m_nLastSortVipLevel = -1;
    }

    void OnClick(Button btn) {
        AudioCtr.instance.PlayKeySound();
        if(btn == m_btnBlack) {
            Hide(true);
        } 
    }

    /// <summary>
    /// Example with VIP 3: emoticons needing levels 1 to 3 come first, then level 0, then levels 4
    /// to 99. With VIP 0, the order is level 0 followed by levels 1 to 99. Required levels outside
    /// 0 to 99 never appear. ClearAll runs first, so items are recreated in the new order.
    /// </summary>
    private void SortChatData() {
        //排序
        int nMyVipLevel = DataStorage.FishParamResult.nVipOrder;

        if(m_nLastSortVipLevel != nMyVipLevel) {
            m_bSorted = false;
        }

        if(m_bSorted) {
            return;
        }
        ClearAll();
        m_bSorted = true;
        m_nLastSortVipLevel = nMyVipLevel;
        m_liChatEmoticons = new List<int>();
        m_liChatPhrases = new List<int>();

        if (nMyVipLevel > 0){
            GetEmoticonWithVip(1, nMyVipLevel, ref m_liChatEmoticons);
            GetEmoticonWithVip(0, 0, ref m_liChatEmoticons);
            GetEmoticonWithVip(nMyVipLevel + 1, 99, ref m_liChatEmoticons);
        }
        else {
            GetEmoticonWithVip(0, 0, ref m_liChatEmoticons);
            GetEmoticonWithVip(1, 99, ref m_liChatEmoticons);
        }
        // Phrases are not grouped by VIP level; they keep the key order of s_dtyChatPhrases.
        for (int i = 0; i < AssetsLoadCtr.s_dtyChatPhrases.Count; i++)
        {
            m_liChatPhrases.Add(AssetsLoadCtr.s_dtyChatPhrases.Keys[i]);
        }
    }

    /// <summary>
    /// Appends to liFinal without clearing it, so successive calls concatenate groups in call
    /// order. IDs with no entry in the string-keyed s_dtyChatEmoticons table are skipped.
    /// </summary>
    private void GetEmoticonWithVip(int nVipMin,int nVipMax,ref List<int> liFinal) {
        for(int i = 0; i < AssetsLoadCtr.s_dtyChatEmoticonsVip.Count;i++) {
            int nEmoticonID = AssetsLoadCtr.s_dtyChatEmoticonsVip.Keys[i];
            if(!AssetsLoadCtr.s_dtyChatEmoticons.ContainsKey(nEmoticonID.ToString())) {
                continue;
            }
            int nNeedVip = AssetsLoadCtr.s_dtyChatEmoticonsVip[nEmoticonID];
            if(nNeedVip >= nVipMin && nNeedVip <= nVipMax) {
                liFinal.Add(nEmoticonID);
            }
        }
    }

    /// <summary>
    /// Example: 12 emoticons shown and the end is reached, so start 12 and count 8 are passed. If
    /// the list holds 15 IDs, GetChatData returns indices 12 to 14 and three items are created. If
    /// the start is already past the list, nothing is created.
    /// </summary>
    private void CreateItemList(int nStartIndex,int nCount,EnChatType enChatType) {
        if(enChatType == EnChatType.emoticon) {
            if(m_liGoEmoticonItems.Count >= nStartIndex + nCount) {
                Debug.Log("表情已显示:" + nStartIndex + "," + nCount);
                return;
            }
            if(nStartIndex >= m_liChatEmoticons.Count) {
                Debug.Log("表情已全部显示");
                return;
            }
        }
        else if(enChatType == EnChatType.phrases) {
            if(m_liGoPhrasesItems.Count >= nStartIndex + nCount) {
                Debug.Log("短语已显示:" + nStartIndex + "," + nCount);
                return;
            }
            if(nStartIndex >= m_liChatPhrases.Count) {
                Debug.Log("短语已全部显示");
                return;
            }
        }

        List<int> liTempData = GetChatData(nStartIndex, nCount, enChatType);
        foreach(int nKey in liTempData) {
            CreateItem(nKey, enChatType);
        }
    }

    /// <summary>
    /// Each clone goes under the template's parent. The counter and the item list grow together, so
    /// m_nShowEmoticonCount matches the list's count.
    /// </summary>
    private void CreateItem(int nKey,EnChatType enChatType) {
        GameObject goParent = enChatType == EnChatType.emoticon ? m_goEmoticonItems : m_goPhrasesItems;
        if(null == goParent) {
            return;
        }
        GameObject goItem = Instantiate(goParent) as GameObject;
        goItem.transform.SetParent(goParent.transform.parent);
        goItem.transform.localScale = Vector3.one;
        goItem.transform.localPosition = Vector3.zero;

        goItem.SetActive(true);

        if(enChatType == EnChatType.emoticon) {
            m_nShowEmoticonCount++;
            m_liGoEmoticonItems.Add(goItem);

            goItem.AddComponent<UIGameItemChatEmoticon>().Set(nKey, OnEmoticonChooseCallBack);
        } else if(enChatType == EnChatType.phrases) {
            m_nShowPhrasesCount++;
            m_liGoPhrasesItems.Add(goItem);

            goItem.AddComponent<UIGameItemChatPhrases>().Set(nKey, OnPhrasesChooseCallBack);
        }

    }

    /// <summary>
    /// A missing VIP entry counts as level 0. Example: VIP 0 and need 2 gives the first prompt; VIP
    /// 2 and need 3 gives the second; VIP 3 and need 2 sends. The emoticon ID goes first in the
    /// send call, with 0 as the phrase.
    /// </summary>
    private void OnEmoticonChooseCallBack(int nEmoticonID) {
        int nMyVipLevel = DataStorage.FishParamResult.nVipOrder;
        int nEmoticonNeedVip = AssetsLoadCtr.s_dtyChatEmoticonsVip.ContainsKey(nEmoticonID) ? AssetsLoadCtr.s_dtyChatEmoticonsVip[nEmoticonID] : 0;

        string strShow = string.Empty ;

        if(nMyVipLevel == 0 && nEmoticonNeedVip > 0) {
            strShow = "是否成为VIP，开启贵族表情？";
        } else if(nMyVipLevel > 0 && nMyVipLevel < nEmoticonNeedVip) {
            strShow = "是否成为更高级VIP，开启更高级贵族表情？";
        } else {
            Hide(true);
            DataeyeStatistic.Record("游戏-聊天-表情-" + nEmoticonID); 

            GameLogic.instance.ClientSendChat((uint)nEmoticonID, 0);
            return;
        }


        // Confirming hides this panel and opens the shop on the BuyGold page. Declining leaves the
        // chat panel open.
        UIPublicPanelTipMore.instance.ShowWithBts(strShow, UIPublicPanelTipMore.EnBtnType.KaiQi, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) => {
            if(bFlag) {
                Hide(true);
                UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, false);
            }
        }, true);
    }

    /// <summary>
    /// Same level checks as for emoticons, read from the phrase VIP table. The send call passes 0
    /// as the emoticon and the phrase ID second.
    /// </summary>
    private void OnPhrasesChooseCallBack(int nPhrasesID) {
        int nMyVipLevel = DataStorage.FishParamResult.nVipOrder;
        int nEmoticonNeedVip = AssetsLoadCtr.s_dtyChatPhrasesVip.ContainsKey(nPhrasesID) ? AssetsLoadCtr.s_dtyChatPhrasesVip[nPhrasesID] : 0;

        string strShow = string.Empty;

        if (nMyVipLevel == 0 && nEmoticonNeedVip > 0)
        {
            strShow = "是否成为VIP，开启贵族短语？";
        }
        else if (nMyVipLevel > 0 && nMyVipLevel < nEmoticonNeedVip)
        {
            strShow = "是否成为更高级VIP，开启更高级贵族短语？";
        }
        else
        {
            Hide(true);
            DataeyeStatistic.Record("游戏-聊天-短语-" + nPhrasesID); 
            GameLogic.instance.ClientSendChat(0,(uint)nPhrasesID);
            return;
        }

        UIPublicPanelTipMore.instance.ShowWithBts(strShow, UIPublicPanelTipMore.EnBtnType.KaiQi, UIPublicPanelTipMore.EnBtnType.BuL, (bool bFlag) => {
        if (bFlag)
        {
            Hide(true);
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, false);
        }
    }, true);
    }

    /// <summary>
    /// Copies the slice from nStartIndex of length nCount, clipped at the list end. The result is
    /// empty when the start lies beyond the list.
    /// </summary>
    private List<int> GetChatData(int nStartIndex, int nCount, EnChatType enChatType) {
        List<int> liResult = new List<int>();
        List<int> liTempData = enChatType == EnChatType.emoticon ? m_liChatEmoticons : m_liChatPhrases;

        for(int i = nStartIndex; i < liTempData.Count && i < nStartIndex + nCount;i++) {
            liResult.Add(liTempData[i]);
        }

        return liResult;
    }
    

    /// <summary>
    /// The next batch starts at the number of items already shown and adds 8 emoticons or 6
    /// phrases.
    /// </summary>
    void OnScrollToEnd(EnChatType enChatType) {
        if(enChatType == EnChatType.emoticon) {
            CreateItemList(m_nShowEmoticonCount, m_nAddEmoticonCountPer, enChatType);
        } else if (enChatType == EnChatType.phrases) {
            CreateItemList(m_nShowPhrasesCount, m_nAddPhrasesCountPer, enChatType);
        }
    }

    /// <summary>
    /// The parameterless override places the content at the left anchor.
    /// </summary>
    public override void Show() {
        Show(true);
    }

    public void Show(bool bLeft) {
        if(bLeft) {
            m_trPnaelChatContent.position = m_trLeftShowPos.position;
        } else {
            m_trPnaelChatContent.position = m_trRightShowPos.position;
        }

        // Sorting can clear every item, so it must run before the batches are created. After a
        // rebuild both counts are zero, and the first 12 emoticons and 8 phrases are created.
        SortChatData();

        CreateItemList(m_nShowEmoticonCount, m_nInitEmoticonCount, EnChatType.emoticon);
        CreateItemList(m_nShowPhrasesCount, m_nInitPhrasesCount, EnChatType.phrases);

        base.Show();
    }

    /// <summary>
    /// Skips clones that are already destroyed. It resets the counters so creation restarts at
    /// index 0 of the rebuilt lists.
    /// </summary>
    private void ClearAll() {
        foreach(GameObject goItem in m_liGoEmoticonItems) {
            if(goItem) {
                Destroy(goItem);
            }
        }
        m_liGoEmoticonItems.Clear();
        foreach(GameObject goItem in m_liGoPhrasesItems) {
            if(goItem) {
                Destroy(goItem);
            }
        }
        m_liGoPhrasesItems.Clear();
        m_nShowEmoticonCount = 0;
        m_nShowPhrasesCount = 0;
    }
}
