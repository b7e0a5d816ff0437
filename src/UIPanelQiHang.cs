/*
 * Shows a reward panel whose UI is built on first use and whose item list is rebuilt from a
 * template on each Set. The usual order is Set with the rewards, optionally SetCallBack, then
 * Show; Set and SetCallBack return the instance for chaining. The button runs the one-shot
 * callback and opens UIPublicPanelGetItem with the stored rewards. ClickExit does the same after
 * hiding, and adds a hide callback to that panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GlobalDef;
using System;

public class UIPanelQiHang : UIPanelBase
{
    const string TAG = "UIPanelQiHang-> ";

    private static UIPanelQiHang _instance;
    /// <summary>
    /// Every access runs Init, but only the first call does any work. This lets callers use the
    /// panel before its UI exists, provided Awake has already set _instance.
    /// </summary>
    public static UIPanelQiHang instance{
        get{
            _instance.Init();
            return _instance;
        }
    }
    Transform m_trSelfPanel;
    Button m_btnExit;
    GameObject m_goItemModel;
    List<tagPropItemInfo> m_liReward = new List<tagPropItemInfo>();
    List<GameObject> m_liItems = new List<GameObject>(); 
    bool m_bInited;
    /// <summary>
    /// This callback runs at most once: OnClick and ClickExit clear it after calling it.
    /// </summary>
    System.Action AcClickCallBack;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited == true){
            return;
        }
        // The flag is set before the work, so if a later step throws, Init is not retried.
        m_bInited = true;

        m_trSelfPanel = gameObject.transform.FindChild("PanelQiHang");
        // When the panel is not already a child, it is created from the Plaza/PanelQiHang prefab,
        // kept inactive, and centred at a fixed 1284 by 742 size.
        if (m_trSelfPanel == null){
            GameObject pre = AssetsLoadCtr.GetUIPrefab("Plaza/PanelQiHang");
            GameObject go = Instantiate(pre);
            go.SetActive(false);
            go.name = "PanelQiHang";
            go.transform.SetParent(gameObject.transform);
            go.transform.localScale = Vector3.one;
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2 (0.5f, 0.5f);
            rt.anchorMax = new Vector2 (0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284,742);
            rt.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = go.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, DG.Tweening.Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        SetUpDownPos(new Vector2(0,700),new Vector2(0,0));
        // The panel's close button is the child named ButtonPay.
        m_btnExit = trContent.FindChild("ButtonPay").GetComponent<Button>();
        m_goItemModel = trContent.FindChild("PanelItemList").FindChild("Item").gameObject;
        // The template stays inactive; Set activates only its clones.
        m_goItemModel.SetActive(false);

        m_btnExit.onClick.AddListener(()=>
            {
                OnClick(m_btnExit);
            });
    }
    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            // The callback runs before the get-item panel opens. OnClick does not hide this panel.
            if (AcClickCallBack != null){
                AcClickCallBack();
                AcClickCallBack = null;
            }
            UIPublicPanelGetItem.instance.Set(m_liReward).Show();
        }
    }

    public void ClickExit(System.Action AcHideCallBack)
    {
        Hide(false);
        if (AcClickCallBack != null){
            AcClickCallBack();
            AcClickCallBack = null;
        }
        // AcHideCallBack is null-checked, so passing null is allowed.
        UIPublicPanelGetItem.instance.Set(m_liReward).
            SetHideCallBack(()=>
            {
                if (AcHideCallBack != null){
                    AcHideCallBack();
                }
            }
        ).Show();
    }

    /// <summary>
    /// 设置奖励数据，返回自身。
    /// </summary>
    public UIPanelQiHang Set(List<tagPropItemInfo> list)
    {
        // The list reference itself is stored, not a copy, so later changes by the caller show up
        // in the rewards passed to the get-item panel.
        m_liReward = list;
        // Clones from the previous Set are destroyed; the check skips any that are already
        // destroyed.
        for (int i = 0; i < m_liItems.Count; i++){
            if (m_liItems[i]){
                Destroy(m_liItems[i]);
            }
        }
        m_liItems.Clear();

        // Each reward gets one clone under the template's parent, with a UIItemQiHang set to its
        // prop ID and count. An empty list leaves no items.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = Instantiate(m_goItemModel);
            go.transform.SetParent(m_goItemModel.transform.parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            UIItemQiHang script = Util.AddAnyComponent<UIItemQiHang>(go);
            script.Set(list[i].dwPropID, list[i].dwCount);
            m_liItems.Add(go);
        }
        // This returns the static instance rather than this object.
        return _instance;
    }

    public override void Show()
    {
        // base.Show runs only when the panel is hidden, but the guide call runs on every Show.
        if (ShowState == false){
            base.Show();
        }
        UIPublicPanelXSYD.instance.ShowGuideType1_QiHang();
    }

    public UIPanelQiHang SetCallBack(System.Action AcClickCallBack)
    {
        this.AcClickCallBack = AcClickCallBack;
        return _instance;
    }
}
