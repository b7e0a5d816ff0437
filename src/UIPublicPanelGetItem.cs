/*
 * Shows a panel of received items. The single and array Set overloads wrap their input in a list
 * for the list overloads, for both GlobalDef.tagPropItemInfo and ClPropItemInfo. The list
 * overloads grow a pool of rows cloned from a template, hide surplus rows and fill each row whose
 * item count is positive. Set and SetHideCallBack return instance, so calls can chain, as in
 * instance.Set(items).SetHideCallBack(cb).Show(). Show starts a ten-second auto-hide; Hide, from a
 * button or that timer, hides the panel and fires the stored callback once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIPublicPanelGetItem : UIPanelBase
{
    #region 属性
    static UIPublicPanelGetItem _instance;
    /// <summary>
    /// Every read runs Init, which builds the panel on first use and returns at once afterwards.
    /// Reading it before Awake has set _instance throws.
    /// </summary>
    public static UIPublicPanelGetItem instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    #endregion


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    #region 变量
    Transform m_trSelfPanel;
    Button m_btnBlack;
    Button m_btnGet;

    GameObject m_goItem;

    /// <summary>
    /// Row pool reused across Set calls. It grows to the largest item count passed and nothing here
    /// removes rows from it.
    /// </summary>
    private List<UIPublicItemGetItem> m_liUIItemGetItem = new List<UIPublicItemGetItem>();
    int m_nMaxSaveCount = 4;
    bool m_bInited = false;
    /// <summary>
    /// Holds one callback; calling SetHideCallBack again before Hide replaces the earlier one.
    /// </summary>
    private Action AcHideCallBack;

    float m_fAutoHideTime = 10.0f;   //10秒自动隐藏
    #endregion

    #region 相关方法

    public void Init()
    {
        if (m_bInited == true)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelGetItem");
        if (m_trSelfPanel == null)
        {
            GameObject tmpReward = AssetsLoadCtr.GetUIPrefab("Public/PanelGetItem");
            GameObject go = GameObject.Instantiate(tmpReward);
            go.SetActive(false);
            go.name = "PanelGetItem";
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284f, 742f);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = go.transform;                     
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);

        Hide(false);

        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnGet = trContent.FindChild("ButtonGet").GetComponent<Button>();
        // The first child of PanelRewardList is the template row. It stays inactive, and its
        // clones are added beside it under the same parent.
        m_goItem = trContent.FindChild("PanelRewardList").GetChild(0).gameObject;
        m_goItem.SetActive(false);

        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        m_btnGet.onClick.AddListener(() => { OnClick(m_btnGet); });

        // The Get button starts hidden; if it is ever shown, its click also goes to Hide.
        m_btnGet.gameObject.SetActive(false);
    }

    //点击任意按钮播放按键音效
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();  //点击任意按钮播放按键音效

        // Both buttons call the parameterless Hide, so a manual close also cancels the timer and
        // fires the callback.
        if (btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnGet)
        {
            Hide();
        }
    }


    public UIPublicPanelGetItem Set(GlobalDef.tagPropItemInfo propItemInfo)
    {
        List<GlobalDef.tagPropItemInfo> liPropItemInfo = new List<GlobalDef.tagPropItemInfo>();
        liPropItemInfo.Add(propItemInfo);
        return Set(liPropItemInfo);
    }

    public UIPublicPanelGetItem Set(GlobalDef.tagPropItemInfo[] propItemInfo)
    {
        List<GlobalDef.tagPropItemInfo> liPropItemInfo = new List<GlobalDef.tagPropItemInfo>();
        for (int i = 0; i < propItemInfo.Length; i++)
        {
            liPropItemInfo.Add(propItemInfo[i]);
        }
        return Set(liPropItemInfo);
    }

    public UIPublicPanelGetItem Set(List<GlobalDef.tagPropItemInfo> liPropItemInfo)
    {
        // Example: with 2 pooled rows and 5 items, 3 clones are made for indices 2 to 4. With 5
        // pooled rows and 3 items, rows 3 and 4 are deactivated instead.
        if (m_liUIItemGetItem.Count < liPropItemInfo.Count)
        {
            for (int i = m_liUIItemGetItem.Count; i < liPropItemInfo.Count; i++)
            {
                GameObject tmpReward = InstantiateAnObj();
                UIPublicItemGetItem uiItemRewardItem = tmpReward.AddComponent<UIPublicItemGetItem>();
                m_liUIItemGetItem.Add(uiItemRewardItem);
            }

        }
        else
        {
            for (int i = liPropItemInfo.Count; i < m_liUIItemGetItem.Count; i++)
            {
                // Unity's null check skips any row whose GameObject has been destroyed.
                if (m_liUIItemGetItem[i].gameObject)
                {
                    m_liUIItemGetItem[i].gameObject.SetActive(false);
                }
            }
        }

        // Row i receives 0.15·i, so row 0 gets 0 and row 2 gets 0.3; this value goes to the row's
        // Set.
        float fDistance = 0.15f;

        for (int i = 0; i < liPropItemInfo.Count && i < m_liUIItemGetItem.Count; i++)
        {
            if (m_liUIItemGetItem[i].gameObject)
            {
                // An item whose count is zero leaves an inactive row at its index, so later items
                // keep their own index and offset.
                if (liPropItemInfo[i].dwCount > 0)
                {
                    // Both values are cast to int. Unlike the ClPropItemInfo overload, this one
                    // also passes the row index as the first argument.
                    m_liUIItemGetItem[i].Set(i, (int)liPropItemInfo[i].dwPropID, (int)liPropItemInfo[i].dwCount, fDistance * i);
                    m_liUIItemGetItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_liUIItemGetItem[i].gameObject.SetActive(false);
                }

            }
        }

        return instance;
    }

    /// <summary>
    /// 设置 隐藏回调
    /// </summary>
    /// <param name="AcHideCallBack"></param>
    /// <returns></returns>
    public UIPublicPanelGetItem SetHideCallBack(Action AcHideCallBack)
    {
        this.AcHideCallBack = AcHideCallBack;
        return instance;
    }



    public override void Show()
    {
        base.Show();

        // Cancelling first makes a repeated Show restart the ten-second timer instead of queueing
        // a second Hide.
        CancelInvoke("Hide");
        Invoke("Hide", m_fAutoHideTime);  //自动隐藏

        AudioCtr.instance.PlayEffectAudio("getwhat"); //获得道具播放音效
    }


    void Hide()
    {
        Hide(true);

        // This cancels a pending auto-hide when a button closes the panel first. The callback is
        // cleared after it runs, so each SetHideCallBack fires at most once.
        CancelInvoke("Hide");
        if (AcHideCallBack != null)
        {
            AcHideCallBack();
            AcHideCallBack = null;
        }
    }

    GameObject InstantiateAnObj()
    {
        GameObject instanceObj = GameObject.Instantiate(m_goItem);
        // The clone goes under the same parent as the template, and its scale is reset to one
        // after reparenting.
        instanceObj.transform.SetParent(m_goItem.transform.parent);
        instanceObj.GetComponent<RectTransform>().localScale = Vector3.one;
        instanceObj.SetActive(true);
        return instanceObj;
    }

    public UIPublicPanelGetItem Set(ClPropItemInfo propItemInfo)
    {
        List<ClPropItemInfo> liCLPropItemInfo = new List<ClPropItemInfo>();
        liCLPropItemInfo.Add(propItemInfo);
        return Set(liCLPropItemInfo);
    }

    public UIPublicPanelGetItem Set(ClPropItemInfo[] propItemInfo)
    {
        List<ClPropItemInfo> liCLPropItemInfo = new List<ClPropItemInfo>();
        for (int i = 0; i < propItemInfo.Length; i++)
        {
            liCLPropItemInfo.Add(propItemInfo[i]);
        }
        return Set(liCLPropItemInfo);
    }

    public UIPublicPanelGetItem Set(List<ClPropItemInfo> liCLPropItemInfo)
    {
        if (m_liUIItemGetItem.Count < liCLPropItemInfo.Count)
        {
            for (int i = m_liUIItemGetItem.Count; i < liCLPropItemInfo.Count; i++)
            {
                GameObject tmpReward = InstantiateAnObj();
                UIPublicItemGetItem uiItemRewardItem = tmpReward.AddComponent<UIPublicItemGetItem>();
                m_liUIItemGetItem.Add(uiItemRewardItem);
            }
        }
        else
        {
            for (int i = liCLPropItemInfo.Count; i < m_liUIItemGetItem.Count; i++)
            {
                if (m_liUIItemGetItem[i].gameObject)
                {
                    m_liUIItemGetItem[i].gameObject.SetActive(false);
                }
            }
        }

        float fDistance = 0.15f;

        for (int i = 0; i < liCLPropItemInfo.Count && i < m_liUIItemGetItem.Count; i++)
        {
            if (m_liUIItemGetItem[i].gameObject)
            {
                if (liCLPropItemInfo[i].nCount > 0)
                {
                    // This overload passes no row index, unlike the GlobalDef overload.
                    m_liUIItemGetItem[i].Set(liCLPropItemInfo[i].nPropID, liCLPropItemInfo[i].nCount, fDistance * i);
                    m_liUIItemGetItem[i].gameObject.SetActive(true);
                }
                else
                {
                    m_liUIItemGetItem[i].gameObject.SetActive(false);
                }
            }
        }

        return instance;
    }
    #endregion
}
