/*
 * Lets the player choose which prop to give to one friend. Set records the friend, shows their
 * head icon and shortened nickname, builds the prop list on first use and refreshes each row's
 * owned count. Clicking a row opens UIPanelFriendSelectCountTip when the player owns some of that
 * prop, or UIPanelFriendNoItemTip when they own none. The count panel's callback then opens
 * UIPanelFriendSendGiftSureTip with the friend, prop and count. The selected prop's ID and name
 * stay in fields between these steps, so each step works on the prop clicked last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElveVia;

public class UIPanelFriendSendGift : UIPanelBase
{
    private const string TAG = "UIPanelFriendSendGift-> ";
    /// <summary>
    /// Set only by the first Awake; any later copy returns before finding its children.
    /// </summary>
    public static UIPanelFriendSendGift instance;

    private Transform m_trSelfPanel;
    private Button m_btnExit;
    private Text m_txName;
    private Image m_imgIcon;
    private GameObject m_goItemModel;

    private uint m_uToUserID;                                                           //赠送对象ID
    private int m_nSelectPropID;                                                        //已选道具ID
    /// <summary>
    /// Keyed by prop ID. CheckCreatePropItem fills it once and it is reused for every later friend;
    /// after that, only the counts are refreshed.
    /// </summary>
    private Dictionary<int, UIItemFriendSendGift> m_dtyUIItemFriendSendGift = new Dictionary<int, UIItemFriendSendGift>();
    private string m_sHeadIcon = string.Empty;
    private string m_sNickName = string.Empty;
    /// <summary>
    /// Name of the prop clicked last; set in OnItemClickCallBack and passed on to both the count
    /// and the confirm panels.
    /// </summary>
    private string m_sPropName = string.Empty;

    private void Awake()
    {
        if(instance != null)
        {
            return;
        }

        instance = this;
        m_trSelfPanel = transform.FindChild("PanelFriend").FindChild("PanelSendGift");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
        Hide(false);

        m_imgIcon = trContent.FindChild("ImageIcon").GetComponent<Image>();
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_txName = trContent.FindChild("TextName").GetComponent<Text>();

        // The template row is kept inactive and only cloned, and its parent is the container that
        // every clone joins.
        m_goItemModel = trContent.FindChild("PanelItemList").FindChild("Item").gameObject;
        m_goItemModel.SetActive(false);

        m_btnExit.onClick.AddListener(() => OnClick(m_btnExit));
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
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="uToUserID"></param>
    /// <param name="sHeadIcon"></param>
    /// <param name="sNickName"></param>
    /// <returns></returns>
    public UIPanelFriendSendGift Set(uint uToUserID, string sHeadIcon, string sNickName)
    {
        m_uToUserID = uToUserID;
        m_sHeadIcon = sHeadIcon;
        m_sNickName = sNickName;

        Util.MatchingSpriteFromDty(m_imgIcon, sHeadIcon, AssetsLoadCtr.s_dtyHeadImgSp);
        // The nickname goes through Util.NameStrClamp with 7 before display, the same call the
        // confirm panel uses.
        m_txName.text = Util.NameStrClamp(sNickName, 7);

        //创建物品UI
        CheckCreatePropItem();

        //更新数量
        UpdatePropCount();

        return instance;
    }

    /// <summary>
    /// 创建物品列表
    /// </summary>
    private void CheckCreatePropItem()
    {
        // This guard makes the list build only once per panel lifetime, so a later Set goes
        // straight to refreshing counts.
        if(m_dtyUIItemFriendSendGift.Count > 0)
        {
            return;
        }

        if(m_goItemModel == null)
        {
            throw new System.Exception("UIPanelFriendSendGift-> m_goItemModel is null");
        }

        // Candidates come from Util.YuLeiLevelList in its order. IDs missing from
        // DataStorage.PropItemDty are skipped, and only props whose cbCanLargess is above zero get
        // a row. Add throws if the list repeats an ID.
        List<int> liYuleiLevel = Util.YuLeiLevelList;
        for (int i = 0; i < liYuleiLevel.Count; i++)
        {
            int nPropID = liYuleiLevel[i];  //当前鱼雷
            //检测是否存在这个道具
            if(!DataStorage.PropItemDty.ContainsKey(nPropID))
            {
                continue;
            }

            if(DataStorage.PropItemDty[nPropID].cbCanLargess > 0)
            {
                m_dtyUIItemFriendSendGift.Add(nPropID, CreatePropItem());
            }
        }
    }

    private UIItemFriendSendGift CreatePropItem()
    {
        // SetParent puts the clone last among the template's siblings, so rows follow the list
        // order. The scale is set back to one after reparenting.
        GameObject goItem = GameObject.Instantiate(m_goItemModel);
        goItem.transform.SetParent(m_goItemModel.transform.parent);
        goItem.transform.localScale = Vector3.one;
        goItem.SetActive(true);
        UIItemFriendSendGift scItem = Util.AddAnyComponent<UIItemFriendSendGift>(goItem);
        return scItem;
    }

    /// <summary>
    /// 更新数量
    /// </summary>
    private void UpdatePropCount()
    {
        foreach (var item in m_dtyUIItemFriendSendGift)
        {
            // Each row gets its prop ID, the owned count read fresh from DataStorage and the
            // shared click handler.
            item.Value.Set(item.Key, DataStorage.GetUserPropCount(item.Key), OnItemClickCallBack);
        }
    }

    /// <summary>
    /// 当任意按钮被点击时
    /// </summary>
    /// <param name="nPropID"></param>
    private void OnItemClickCallBack(int nPropID)
    {
        // Stored before the lookup so that OnSelectCountCallBack can tell whether a result belongs
        // to the current selection.
        m_nSelectPropID = nPropID;
        if (DataStorage.PropItemDty.ContainsKey(nPropID))
        {
            m_sPropName = DataConvert.ByteToString(DataStorage.PropItemDty[nPropID].szName, true);
            int nHasCount = DataStorage.GetUserPropCount(nPropID);
            // For example, owning 0 shows the no-item tip, while owning 3 with a send allowance of
            // 2 opens the count picker capped at 2.
            if (nHasCount > 0)
            {
                //弹出选择框
                UIPanelFriendSelectCountTip.instance.Set(nPropID, m_sPropName, nHasCount, DataStorage.GetCanSendYuLeiCount(nPropID), OnSelectCountCallBack).Show();
            }
            else
            {
                UIPanelFriendNoItemTip.instance.Set(m_sPropName).Show();
            }
        }
    }

    /// <summary>
    /// 当数量选择完毕
    /// </summary>
    /// <param name="nPropID"></param>
    /// <param name="nCount"></param>
    private void OnSelectCountCallBack(int nPropID, int nCount)
    {
        // The result is dropped if a different prop was clicked since the picker opened, or if the
        // count is zero or less.
        if(m_nSelectPropID == nPropID && nCount > 0)
        {
            //询问确认框
            UIPanelFriendSendGiftSureTip.instance.Set(m_sNickName, m_uToUserID, m_nSelectPropID, m_sPropName, nCount).Show();
        }
    }
}
