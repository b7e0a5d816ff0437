/*
 * Runs a singleton popup that lists the month-card login rewards for the player's current VIP
 * month count and lets the player claim or dismiss them. The panel is built lazily by Init, on the
 * first read of instance, from a prefab. Show fills the reward list from DataStorage before the
 * base class animates the panel in. Claiming sends a request through MsgHallDeal. Claiming or
 * exiting hides the panel and, if SetHideCallBack registered an action, runs it 0.4 seconds later
 * and then clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using static GlobalDef;
using RENLADOR;

/// <summary>
/// 月卡登录奖励
/// </summary>
public class UIPanelYueKaLogonReward : UIPanelBase {

	/// <summary>
	/// Set by the first Awake only; later instances leave it unchanged.
	/// </summary>
	private static UIPanelYueKaLogonReward _instance;

	private Transform m_trSelfPanel;	// 面板对象
	private Button m_btnExit;
	private Button m_btnGet;
	private List<GameObject> m_liRewardItemObj = new List<GameObject>();
	private GameObject m_goItemModel;
    /// <summary>
    /// True once a complete reward list has been built, so later Show calls keep the existing items
    /// instead of rebuilding them.
    /// </summary>
    private bool m_bItemCreated =false;

    public static UIPanelYueKaLogonReward instance
    {
        get
        {
			// Init runs on every read but does its work only once; Awake must already have set
			// _instance, or this dereference fails.
			_instance.Init();
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private bool m_bInited = false;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (m_bInited) return;
        m_bInited = true;

		m_trSelfPanel = transform.FindChild("PanelYueKaLogonReward");
		// If the panel child is not found, it is instantiated from the prefab, parented here,
		// centred by its anchors and sized 1284x742.
		if ( null == m_trSelfPanel )	// 面板对象还没实例化
		{
			GameObject goPanel = AssetsLoadCtr.GetUIPrefab("Plaza/PanelYueKaLogonReward");
			GameObject goCreate = GameObject.Instantiate(goPanel);
			goCreate.SetActive(false);
			goCreate.name = "PanelMeiRiLogonReward";
			goCreate.transform.SetParent(transform);
			goCreate.transform.localScale = Vector3.one;
			RectTransform trt = goCreate.GetComponent<RectTransform>();
			trt.anchorMin = new Vector2(0.5f,0.5f);
			trt.anchorMax = new Vector2(0.5f,0.5f);
			trt.sizeDelta = new Vector2(1284,742);
			trt.anchoredPosition3D=new Vector3(0,0,0);
			m_trSelfPanel = goCreate.transform;

		}

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.UpDown, Ease.Linear);
        SetFirstShowType(EmShowType.Shadow);
        // The content slides between (0, 700) and the origin for the up-down show type.
        SetUpDownPos(new Vector2(0, 700), Vector2.zero);

        Hide(false);

        m_btnExit         = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnGet          = trContent.FindChild("ButtonGet").GetComponent<Button>();

        m_btnExit.onClick.AddListener(
            delegate ()
            {
                OnClick(m_btnExit);
            }
        );
        Transform trPanelContent = trContent.FindChild("PanelRewardList");
        m_goItemModel = trPanelContent.FindChild("Item").gameObject;
        // The template item stays inactive; CreateItem clones it into the same parent.
        m_goItemModel.SetActive(false);

        // The claim button is wired through CustomEventTrigger to the GameObject overload of
        // OnClick, while exit uses Button.onClick and the Button overload.
        CustomEventTrigger.Get(m_btnGet.gameObject).onClick += OnClick;
    }


    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();

        if (goBtn == m_btnGet.gameObject)
        {
            Hide(true);
            DataeyeStatistic.Record("大厅-月卡登录-领取");
            MsgHallDeal.instance.SendGetYueKaLogonReward();
            if (AcHideCallBack != null)
            {
                StartCoroutine(DelayHideCallBack(0.4f));
            }
        }
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnExit)
        {
            Hide(true);
            if (AcHideCallBack != null)
            {
                StartCoroutine(DelayHideCallBack(0.4f));
            }
        }
    }
    /// <summary>
    /// Builds one item per config entry, up to the smaller of wCount and PropItem.Length; for
    /// example, wCount 3 with two PropItem entries gives two items, m_bItemCreated stays false, and
    /// the next Show rebuilds. A VIP month count of zero or less, or one with no config entry,
    /// leaves the list empty.
    /// </summary>
    void CreateItem()
    {
    if (m_bItemCreated)
    {
                return;
    }
            foreach (var item in m_liRewardItemObj)
    {
                if (item)
                {
                    Destroy(item);
                }
            }
    m_liRewardItemObj.Clear();

    int nVipMonth = DataStorage.FishParamResult.nVipMonth;
    if ( nVipMonth > 0 )
    {
        var dic = DataStorage.VipMonthRewardConfigDty;
        if ( true == dic.ContainsKey(nVipMonth) )
        {
            var data = dic[nVipMonth];
            for (int i = 0; i < data.wCount; ++i)
            {
                if (i < data.PropItem.Length)
                {
                    tagPropItemInfo info = data.PropItem[i];

                    GameObject go =GameObject.Instantiate(m_goItemModel);
                    go.transform.SetParent(m_goItemModel.transform.parent);
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);
                    var yuekaItem =Util.AddAnyComponent<UIItemYueKaLogonReward>(go);

                    yuekaItem.Set(i, (int)info.dwPropID, (int)info.dwCount);
                    m_liRewardItemObj.Add(go);
                }
            }
            if(m_liRewardItemObj.Count == data.wCount && data.wCount > 0) m_bItemCreated = true;
         }
    }
        }
            /// <summary>
            /// Shows the panel and, through Invoke by method name, hides it again after one second.
            /// </summary>
            public void GetMeiRiReward()
    {
        Show();
        Invoke("DelayHide", 1.0f);

    }

    /// <summary>
    /// Called only by name from GetMeiRiReward, so renaming it breaks that Invoke.
    /// </summary>
    void DelayHide()
    {
        Hide(true);
        MsgHallDeal.instance.SendUpdateGold();
    }
        public override void Show()
    {
        // Items are created before base.Show so they are in place when the panel appears.
        CreateItem();
        base.Show();
        DataeyeStatistic.Record("大厅-月卡登录-显示");
    }

    int m_nHideID = -1;
    System.Action AcHideCallBack = null;
    public void SetHideCallBack(int nHideID, System.Action AcHideCallBack)
    {
        this.m_nHideID = nHideID;
        this.AcHideCallBack = AcHideCallBack;
    }

    /// <summary>
    /// Waits, then runs the registered action and clears it along with m_nHideID, so each
    /// registration fires at most once.
    /// </summary>
    IEnumerator DelayHideCallBack(float fdelayTime)
    {
        yield return new WaitForSeconds(fdelayTime);

        if (AcHideCallBack != null)
        {
            AcHideCallBack();
        }
        m_nHideID = -1;
        AcHideCallBack = null;
    }
}
