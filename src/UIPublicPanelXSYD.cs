/*
 * Holds the state shared by every guide step: a singleton, a panel built once, three overlay
 * models created on first use, the current type-1 and type-2 guide, and GuideState, which marks a
 * guide as showing. The steps follow one order: Init, HideAllTip, ClearCurGuideType, set the type,
 * report its flag to the server and DataStorage, set GuideState, CheckModelN, then configure the
 * model. Whether a step may show depends on bit tests against the masks in
 * DataStorage.FresherGuideResult. Type-1 values travel in the first argument of the update calls
 * and type-2 values in the second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public partial class UIPublicPanelXSYD : UIPanelBase
{
    //单例.关联.界面.预支体.数值
    private static UIPublicPanelXSYD _instance;
    
    private Transform m_trSelfPanel;
    private GameObject m_goModel1;
    private GameObject m_goModel2;
    private GameObject m_goModel3;

    /// <summary>
    /// 当前是否已经初始化
    /// </summary>
    private bool m_bInited = false;

    private EnGuideType1 m_enCurGuideType1 = EnGuideType1.None;
    private EnGuideType2 m_enCurGuideType2 = EnGuideType2.None;

    /// <summary>
    /// Delay passed to SetTimeCallBack by the prop guides' pop-ups and highlights.
    /// </summary>
    private float m_fPublicTipTime = 10f;

    /// <summary>
    /// Every read calls Init, which does nothing after its first run. Reading this before an Awake
    /// has set _instance throws a NullReferenceException. instance2 returns the same object without
    /// initializing it.
    /// </summary>
    public static UIPublicPanelXSYD instance
    {
        get
        {
            _instance.Init();
            return _instance;
        }
    }

    public static UIPublicPanelXSYD instance2
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// The first component to wake becomes the singleton, and later ones never replace it.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// 初始化(只有在需要才调用Init)
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        // The flag is set before loading, so Init never runs its body twice, even if the steps
        // below fail.
        m_bInited = true;

        // Reuses an existing child named PanelXSYD. Otherwise it clones the prefab hidden, centres
        // its anchors and sizes it to 1284×742.
        m_trSelfPanel = transform.FindChild("PanelXSYD");
        if(m_trSelfPanel == null)
        {
            var uiObj = AssetsLoadCtr.GetUIPrefab("Public/PanelXSYD");
            var clone = GameObject.Instantiate(uiObj);
            clone.SetActive(false);
            clone.name = "PanelXSYD";
            clone.transform.SetParent(this.transform);
            clone.transform.localScale = Vector3.one;
            var cloneRectTransform = clone.GetComponent<RectTransform>();
            cloneRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            cloneRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            cloneRectTransform.sizeDelta = new Vector2(1284f, 742f);
            cloneRectTransform.anchoredPosition3D = Vector3.zero;
            m_trSelfPanel = clone.transform;
        }

        SetSelfAndContent(m_trSelfPanel, null, EmShowType.None, Ease.Linear);
        this.Show();
        // Init always leaves GuideState false.
        GuideState = false;
    }

    public bool GuideState
    {
        get;
        set;
    }

    public void CheckModel1()
    {
        // The model is built only once. If the prefab cannot be loaded, the field stays unset and
        // the next call tries again.
        if (!m_goModel1)
        {
            var obj = AssetsLoadCtr.GetUIPrefab("Public/PanelXSYDItemModel1");
            if (obj)
            {
                m_goModel1 = CreateAnUIModelObj(obj);
            }
        }
    }

    public void CheckModel2()
    {
        if (!m_goModel2)
        {
            var preObj = AssetsLoadCtr.GetUIPrefab("Public/PanelXSYDItemModel2");
            if (preObj)
            {
                m_goModel2 = CreateAnUIModelObj(preObj);
            }
        }
    }

    public void CheckModel3()
    {
        if (!m_goModel3)
        {
            var preObj = AssetsLoadCtr.GetUIPrefab("Public/PanelXSYDItemModel3");
            if (preObj)
            {
                m_goModel3 = CreateAnUIModelObj(preObj);
            }
        }
    }

    /// <summary>
    /// Each model clone starts hidden, parented under the panel, centred and 1284×742 in size. The
    /// guide steps activate it.
    /// </summary>
    private GameObject CreateAnUIModelObj(GameObject obj)
    {
        GameObject clone = GameObject.Instantiate(obj);
        clone.transform.SetParent(m_trSelfPanel);
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        var cloneRectTransform = clone.GetComponent<RectTransform>();
        cloneRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        cloneRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        cloneRectTransform.sizeDelta = new Vector2(1284f, 742f);
        clone.SetActive(false);
        return clone;
    }

    /// <summary>
    /// 清空当前类型
    /// </summary>
    private void ClearCurGuideType()
    {
        m_enCurGuideType1 = UIPublicPanelXSYD.EnGuideType1.None;
        m_enCurGuideType2 = UIPublicPanelXSYD.EnGuideType2.None;
    }

    public void HideAllTip()
    {
        // Clearing GuideState here is why every Show step sets it again after calling this.
        GuideState = false;
        if (m_goModel1)
        {
            m_goModel1.SetActive(false);
        }
        if (m_goModel2)
        {
            m_goModel2.SetActive(false);
        }
        if (m_goModel3)
        {
            m_goModel3.SetActive(false);
        }
    }

    /// <summary>
    /// 当前服务器是否已经看过
    /// </summary>
    public bool CanShowType1(EnGuideType1 enGuideType)
    {
        // A guide may show while its bit is clear. For example, with nFishGuideNew = 5 and
        // OpenFire = 4, 5 & 4 = 4, so the guide returns false. CanShowType2 does the same with
        // nFishGuide1.
        return ((DataStorage.FresherGuideResult.nFishGuideNew & (int)enGuideType) == 0);
    }

    /// <summary>
    /// 当前服务器是否已经看过
    /// </summary>
    public bool CanShowType2(EnGuideType2 enGuideType)
    {
        return ((DataStorage.FresherGuideResult.nFishGuide1 & (int)enGuideType) == 0);
    }

    public EnGuideType2 GetGuideType2_DropProp(int nPropID)
    {
        // Prop IDs 3 to 6 map to their own flags, and any other ID falls back to DropPropFocus,
        // never to None.
        if (nPropID == 3)
        {
            return EnGuideType2.DropPropFocus;
        }
        else if (nPropID == 4)
        {
            return EnGuideType2.DropPropFreeze;
        }
        else if (nPropID == 5)
        {
            return EnGuideType2.DropPropEnergy;
        }
        else if (nPropID == 6)
        {
            return EnGuideType2.DropPropFast;
        }
        return EnGuideType2.DropPropFocus;
    }

    /// <summary>
    /// Each value is a power of two, so progress on several guides fits in one integer mask.
    /// </summary>
    public enum EnGuideType1 : int
    {
        None = 0,
        QiHang = 1,
        InRoom = 2,
        OpenFire = 4,
    }

    public enum EnGuideType2 : int
    {
        None = 0,
        UnlockGun = 1,
        JiangQuanBtn = 2,
        ChouJiang = 4,
        JiangQuanTip = 8,
        DropPropFocus = 16,
        DropPropFreeze = 32,
        DropPropEnergy = 64,
        DropPropFast = 128,
        DropYuLei = 256,
        UseYuLei1 = 512,
        UseYuLei2 = 1024,
        UseYuLei3 = 8,
    }

}
