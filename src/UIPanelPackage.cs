/*
 * Shows the player's backpack panel: profile, game level, VIP progress, gold and diamond counts, a
 * grid of props and the YueKa status. Awake looks up every widget by child name, sends all button
 * clicks to one OnClick, and starts the panel hidden. Each Show call re-reads DataStorage and
 * GlobalUnits and redraws every section. The prop grid is rebuilt from clones of a disabled
 * template item, and a dictionary keyed by prop ID lets UpdatePropCount change one item later. The
 * YueKa countdown repeats TimeCheck through InvokeRepeating, m_bCheckState records whether it
 * runs, and Hide stops it.
 */
using static CMD_Plaza;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLADOR;

public class UIPanelPackage : UIPanelBase
{
    /// <summary>
    /// Set by the first Awake only; a later instance does not replace it.
    /// </summary>
    public static UIPanelPackage instance;
    private const string TAG = "UIPanelPackage-> ";

    /**
	 * 项目自定义
	*/
    //自身
    private Transform m_trSelfPanel;
    //------
    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnPayGold;
    private Button m_btnPayDiamond;

    //个人信息
    private Image m_imgHead;
    private Text m_txNickName;
    private Text m_txUserID;
    private Button m_btnModifyName;

    //等级
    private Image m_imgGameLevelProgress;
    private Text m_txGameLevel;
    private Text m_txGameExp;

    //vip
    private Image m_imgVipProgress;
    private Image m_imgVipLevel;
    private Text m_txVipExp;
    private Button m_btnVipPrivilege;

    //货币显示
    private ChildList m_CLGoldCount;
    private ChildList m_CLDiamondCount;

    //月卡
    private Transform m_trNoYueKa;
    private Transform m_trHaveYueKa;
    private Button m_btnShowYueKa;
    private GameObject m_goImageYueka;
    private Button m_btnYueKaTip;
    private Text m_txYueKaLeftTime;
    private Text m_txYueKaRewardList;

    //计时检查
    private bool m_bCheckState = false;
    /// <summary>
    /// 86400 seconds. A remaining YueKa time below this is shown as a clock string, and anything
    /// longer is shown as whole days.
    /// </summary>
    private int m_nTotalSecondTip = 1 * 24 * 60 * 60;// 显示时间提示把联系限制在?天内显示
    /// <summary>
    /// Interval in seconds between TimeCheck calls once the countdown starts.
    /// </summary>
    private float m_fRefreshSecond = 0.25f;
    /// <summary>
    /// Set by CheckYueKaData from the server timestamp and read by every TimeCheck tick.
    /// </summary>
    private DateTime m_DTVipEndTime;

    //商品
    private ScrollRect m_SRProp;
    private GameObject m_goPropItem;//商品点位
    /// <summary>
    /// The grid always gets at least this many slots, so a short list still fills a full page with
    /// empty items.
    /// </summary>
    private int m_iPropMaxPageCount = 12;//每个界面最大item数量
    /// <summary>
    /// Above one page, the slot count is rounded up to a multiple of this, so the last row is
    /// complete.
    /// </summary>
    private int m_iPropMaxLineCount = 4;//单行最大item数量，影响item实际存在数量
    private List<GameObject> m_liPropItemObj = new List<GameObject>();
    /// <summary>
    /// Filled by UpdatePropList and read by UpdatePropCount, so a count change reaches the matching
    /// item without a rebuild.
    /// </summary>
    private ArrangeDictionary<int, UIItemPackageProp> m_dtyUIPropItem = new ArrangeDictionary<int, UIItemPackageProp>();//根据商品dwPropID查找物品

    /**
	 * 生命周期
	*/

    /**
	 * 初始化
	*/
    void Awake() 
    {
        if (instance == null)
        {
            instance = this;
        }

        // The outer "PanelPackage" node is activated, and its inner child of the same name becomes
        // the animated panel.
        Transform trSelfPanel = this.transform.FindChild("PanelPackage");
        trSelfPanel.gameObject.SetActive(true);

        m_trSelfPanel = trSelfPanel.FindChild("PanelPackage");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");
        this.SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, Ease.Linear);
        // The panel and content are registered first, then the panel is hidden at once with no
        // animation so it starts closed.
        base.Hide(false);

        m_SRProp = trContent.FindChild("ScrollViewProp").GetComponent<ScrollRect>();
        // The template item stays disabled; UpdatePropList clones it into the same parent and
        // activates each clone.
        m_goPropItem = m_SRProp.content.FindChild("Item").gameObject;
        m_goPropItem.SetActive(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();

        Transform trPanelPerson = trContent.FindChild("PanelPerson");
        m_btnModifyName = trPanelPerson.FindChild("ButtonModifyName").GetComponent<Button>();
        m_imgHead = trPanelPerson.FindChild("ImageHead").GetComponent<Image>();
        m_txNickName = trPanelPerson.FindChild("TextNickName").GetComponent<Text>();
        m_txUserID = trPanelPerson.FindChild("TextUserID").GetComponent<Text>();

        Transform trPanelGameLevel = trContent.FindChild("PanelGameLevel");
        m_imgGameLevelProgress = trPanelGameLevel.FindChild("ImageProgress").GetComponent<Image>();
        m_txGameLevel = trPanelGameLevel.FindChild("TextLevel").GetComponent<Text>();
        m_txGameExp = trPanelGameLevel.FindChild("TextExp").GetComponent<Text>();

        Transform trPanelVipLevel = trContent.FindChild("PanelVipLevel");
        m_imgVipProgress = trPanelVipLevel.FindChild("ImageProgress").GetComponent<Image>();
        m_txVipExp = trPanelVipLevel.FindChild("TextExp").GetComponent<Text>();
        m_imgVipLevel = trPanelVipLevel.FindChild("ImageVIPLevel").GetComponent<Image>();
        m_btnVipPrivilege = trContent.FindChild("ButtonVipPrivilege").GetComponent<Button>();

        Transform trPanelGold = trContent.FindChild("PanelGold");
        m_btnPayGold = trPanelGold.FindChild("ButtonPayGold").GetComponent<Button>();
        m_CLGoldCount = Util.AddChildListComponent(trPanelGold.FindChild("PanelGoldCount").gameObject);

        Transform trPanelDiamond = trContent.FindChild("PanelDiamond");
        m_btnPayDiamond = trPanelDiamond.FindChild("ButtonPayDiamond").GetComponent<Button>();
        m_CLDiamondCount = Util.AddChildListComponent(trPanelDiamond.FindChild("PanelDiamondCount").gameObject);

        Transform trPanelYueKaGuiZu = trContent.FindChild("PanelYueKaGuiZu");
        m_trNoYueKa = trPanelYueKaGuiZu.FindChild("PanelNoYueKa");
        m_btnShowYueKa = m_trNoYueKa.FindChild("ButtonShowYueKa").GetComponent<Button>();
        m_goImageYueka = m_trNoYueKa.FindChild("ImageShowYueKa").gameObject;


        m_trHaveYueKa = trPanelYueKaGuiZu.FindChild("PanelHaveYueKa");
        m_btnYueKaTip = m_trHaveYueKa.FindChild("ButtonTip").GetComponent<Button>();
        m_txYueKaLeftTime = m_trHaveYueKa.FindChild("TextLeftTime").GetComponent<Text>();
        m_txYueKaRewardList = m_trHaveYueKa.FindChild("TextRewardList").GetComponent<Text>();

        // Each listener captures its own button so the shared OnClick can branch on which one was
        // pressed.
        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });
        m_btnPayGold.onClick.AddListener(delegate () { OnClick(m_btnPayGold); });
        m_btnPayDiamond.onClick.AddListener(delegate () { OnClick(m_btnPayDiamond); });
        m_btnModifyName.onClick.AddListener(delegate () { OnClick(m_btnModifyName); });
        m_btnVipPrivilege.onClick.AddListener(delegate () { OnClick(m_btnVipPrivilege); });
      
        m_btnShowYueKa.onClick.AddListener(delegate () { OnClick(m_btnShowYueKa); });
        m_btnYueKaTip.onClick.AddListener(delegate () { OnClick(m_btnYueKaTip); });

        m_btnShowYueKa.gameObject.SetActive(true);
        m_goImageYueka.SetActive(false);
    }

    /// <summary>
    /// Plays the key sound first, then dispatches by button identity. Exit and the backdrop both
    /// hide with the default animation.
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            base.Hide();
        }
        //付费
        else if (btn == m_btnPayGold)
        {
            DataeyeStatistic.Record("大厅-背包-加鱼币");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, true);
        }
        else if (btn == m_btnPayDiamond)
        {
            DataeyeStatistic.Record("大厅-背包-加云钻");
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, true);
        }
        //修改昵称
        else if (btn == m_btnModifyName)
        {
        }
        else if (btn == m_btnVipPrivilege)
        {
            DataeyeStatistic.Record("大厅-背包-vip");
            UIPanelVip2.instance.Show();
        }
        else if (btn == m_btnShowYueKa)
        {
            DataeyeStatistic.Record("大厅-背包-月卡");
            UIPanelYueKaGuiZu.instance.Show();
        }
        else if (btn == m_btnYueKaTip)
        {
            DataeyeStatistic.Record("大厅-背包-月卡提示");
            UIPanelYueKaGuiZu.instance.Show();
        }
    }

    /**
     * 外部调用接口
     */
    public override void Show()
    {
        // base.Show runs only when the panel is closed, but the refreshes below run on every call,
        // so calling Show on an open panel re-reads all data.
        if (ShowState == false)
        {
            base.Show();
        }
        this.UpdatePersonInfo();
        this.UpdateVipLevel();
        this.UpdateGoldCount();
        this.UpdateDiamondCount();
        this.UpdateGameLevel();
        this.UpdatePropList();
        this.CheckYueKaData();
        DataeyeStatistic.Record("大厅-背包-显示");
    }

    public override void Hide(bool bHasAni = true)
    {
        // The countdown is stopped as well, so TimeCheck does not keep firing while the panel is
        // closed.
        base.Hide(bHasAni);
        this.StopTimeCheck();
    }

    /// <summary>
    /// 获取玩家商品信息
    /// </summary>
    public void UpdatePropList() 
    {
        // Destroys the previous clones and builds a new set on every call, then binds one
        // UIItemPackageProp per prop in dictionary order.
        ArrangeDictionary<int, GlobalDef.tagPropItem> dtyPropItem = DataStorage.PropItemDty;
        ArrangeDictionary<int, GlobalDef.tagUserPropItem> dtyUserPropItem = DataStorage.UserPropItemDty;
        int nTotalCountPropItem = dtyPropItem.Count;
        // With 12 per page and 4 per row, 7 props give 12 slots, 13 props give 4*((12/4)+1)=16,
        // and 17 props give 20.
        int nTotalCountPropObj = (nTotalCountPropItem > m_iPropMaxPageCount) ? m_iPropMaxLineCount * ((nTotalCountPropItem - 1) / m_iPropMaxLineCount + 1) : m_iPropMaxPageCount;

        foreach (GameObject itemObj in m_liPropItemObj) 
        {
            if (itemObj) 
            {
                GameObject.Destroy(itemObj);
            }
        }
        m_liPropItemObj.Clear();

        for (int i = 0; i < nTotalCountPropObj; i++) 
        {
            GameObject go = GameObject.Instantiate<GameObject>(m_goPropItem);
            go.transform.SetParent(m_goPropItem.transform.parent);
            go.GetComponent<RectTransform>().localScale = Vector3.one;
            go.SetActive(true);
            m_liPropItemObj.Add(go);
        }

        // Cleared before rebinding so no entry points at a destroyed clone.
        m_dtyUIPropItem.Clear();
        int nCountItemIndex = 0;
        foreach (GlobalDef.tagPropItem PropItem in dtyPropItem.Values) 
        {
            // When s_bCancelRedPacket is set, prop 17 is skipped. The index does not advance, so
            // the following props move up and one slot stays empty.
            if (Constant.s_bCancelRedPacket && PropItem.dwPropID == 17) 
            {//屏蔽红包显示
                continue;
            }
            // A prop the user does not own is still listed, with a count of 0.
            int nCount = dtyUserPropItem.ContainsKey((int)PropItem.dwPropID) ? (int)dtyUserPropItem[(int)PropItem.dwPropID].dwPropCount : 0;
            UIItemPackageProp comp = Util.AddAnyComponent<UIItemPackageProp>(m_liPropItemObj[nCountItemIndex]);
            comp.Set(nCountItemIndex, PropItem, nCount, PropItemOnClickCallBack);
            m_dtyUIPropItem.Add((int)PropItem.dwPropID, comp);
            ++nCountItemIndex;
        }
    }

    /// <summary>
    /// 用来更新道具数量
    /// </summary>
    /// <param name="nPropID"></param>
    /// <param name="nPropCount"></param>
    /// <param name="bReset">默认为true为绝对值否则为增量数</param>
    public void UpdatePropCount(int nPropID, int nPropCount, bool bReset)
    {
        // Ignored while the panel is hidden; the next Show rebuilds every count from DataStorage
        // anyway.
        if (ShowState == false)
        {
            return;
        }
        if (m_dtyUIPropItem.ContainsKey(nPropID) == false) 
        {
            return;
        }
        m_dtyUIPropItem[nPropID].UpdateCount(nPropCount, bReset);
    }

    /// <summary>
    /// iItemID is not used. A prop the user owns opens with the user's record and true; an unowned
    /// prop opens with a default record and false; an unknown ID does nothing.
    /// </summary>
    private void PropItemOnClickCallBack(int iItemID, int iPropID) 
    {
        if (DataStorage.PropItemDty.ContainsKey(iPropID)) 
        {
            if (DataStorage.UserPropItemDty.ContainsKey(iPropID))
            {
                UIPanelPropInfo.instance.Show(DataStorage.PropItemDty[iPropID], DataStorage.UserPropItemDty[iPropID],true);
            }
            else 
            {
                UIPanelPropInfo.instance.Show(DataStorage.PropItemDty[iPropID],new GlobalDef.tagUserPropItem(),false);
            }
        }
    }

    /// <summary>
    /// 获取玩家基本信息
    /// </summary>
    public void UpdatePersonInfo() 
    {
        // The face ID as a string is the key into the head sprite dictionary.
        string sface = GlobalUnits.s_gUserData.wFaceID.ToString();
        Util.MatchingSpriteFromDty(m_imgHead, sface, AssetsLoadCtr.s_dtyHeadImgSp, false);
        m_txNickName.text = GlobalUnits.s_gUserData.szNickName;
        m_txUserID.text = "ID:" + GlobalUnits.s_gUserData.dwGameID;
    }

    /// <summary>
    /// 更新游戏等级信息
    /// </summary>
    public void UpdateGameLevel() 
    {
        m_txGameLevel.text = "Lv." + DataStorage.FishParamResult.nGameLevel.ToString();
        long nExperience = DataStorage.FishParamResult.nExperience;
        long nUpValue = DataStorage.FishParamResult.nUpValue;
        m_txGameExp.text = nExperience + "/" + nUpValue;
        // For example, 50 experience with nUpValue 200 gives a 0.25 fill. A zero or negative
        // nUpValue shows a full bar and avoids dividing by zero.
        float fPercent = (nUpValue > 0) ? (float)nExperience / (float)nUpValue : 1.0f;
        m_imgGameLevelProgress.fillAmount = fPercent;
    }

    /// <summary>
    /// 获取VIP信息
    /// </summary>
    public void UpdateVipLevel() 
    {
        CMD_GP_Vip2_Experience_List vip = DataStorage.VipExperience;
        CMD_GP_Fish_Param_Result fp = DataStorage.FishParamResult;

        // The VIP order selects the level sprite and indexes nExperience as the threshold for the
        // next level.
        int nvip = fp.nVipOrder;
        Util.MatchingSpriteFromDty(m_imgVipLevel, nvip.ToString(), AssetsLoadCtr.s_dtyVipSp, false);
        // Below the top level, for example nCount 10 and nvip 3, the bar is nVip2Experience over
        // nExperience[3]. At nvip equal to nCount, the last threshold is shown full. Above nCount,
        // the bar and text are left unchanged.
        if (nvip < vip.nCount)
        {
            if (vip.nCount > nvip)
            {
                int nMax = vip.nExperience[nvip];
                float fPercent = nMax > 0 ? (float)fp.nVip2Experience / (float)nMax : 1f;
                m_imgVipProgress.fillAmount = fPercent;
                m_txVipExp.text = fp.nVip2Experience + "/" + nMax;
            }
        }
        else if (nvip > 0 && nvip == vip.nCount) 
        {
            int nMax = vip.nExperience[nvip - 1];
            m_imgVipProgress.fillAmount = 1f;
            m_txVipExp.text = nMax + "/" + nMax;
        }
    }

    /// <summary>
    /// 更新鱼币信息
    /// </summary>
    public void UpdateGoldCount()
    {
        // The number is drawn as a row of digit sprites. Diamonds use the same sprite set.
        m_CLGoldCount.SetList(GlobalUnits.s_gUserData.lGameGold.ToString(), AssetsLoadCtr.s_dtyRoomGoldNumSp);
    }
    /// <summary>
    /// 更新云钻信息
    /// </summary>
    public void UpdateDiamondCount()
    {
        m_CLDiamondCount.SetList(GlobalUnits.s_gUserData.lDiamond.ToString(), AssetsLoadCtr.s_dtyRoomGoldNumSp);
    }
    /// <summary>
    /// 更新鱼币和云钻
    ///这个接口是外部充值成功后调用，所以多出一个类型过滤--面板显示时才有条件进行更新
    /// </summary>
    public void UpdateGoldAndDiamondNum()
    {
        // Called after a top-up succeeds; while the panel is hidden nothing is redrawn, because
        // Show refreshes both values.
        if (ShowState)
        {
            UpdateGoldCount();
            UpdateDiamondCount();
        }
    }

    //月卡逻辑处理
    private void CheckYueKaData() 
    {
        // A positive nVipMonth means the YueKa is active, and Viptime is the timestamp when it
        // ends.
        int nVipMonth = DataStorage.FishParamResult.nVipMonth;
        double times = DataStorage.FishParamResult.Viptime;
        if (nVipMonth > 0)
        {//VIP月卡
            //设置月卡各项奖励内容
            SetYueKaRewaidItem();

            m_DTVipEndTime = TimeUtil.TimeStampToDateTime((long)times);
            // The timer is started only if it is not already running, so repeated Show calls do
            // not restart it. The first tick at delay 0 switches the view to PanelHaveYueKa.
            if (m_bCheckState == false) 
            {
                this.StartTimeCheck(m_fRefreshSecond);
            }
        }
        else
        {//没有月卡--或者月卡过期
            this.ShowNoYueKa();
        }
    }
    /// <summary>
    /// Builds one line per reward for the current nVipMonth, bounded by both wCount and the array
    /// length. ID 0 is gold, ID 1 is diamonds, other IDs take their name and unit from PropItemDty,
    /// and unknown IDs are skipped. If no config exists for nVipMonth, the text is left unchanged.
    /// </summary>
    private void SetYueKaRewaidItem()
    {
        int nVipMonth = DataStorage.FishParamResult.nVipMonth;
        ArrangeDictionary<int, CMD_GP_VipMonthRewardConfig> dtyVipMonthRewardConfig = DataStorage.VipMonthRewardConfigDty;
        if (!dtyVipMonthRewardConfig.ContainsKey(nVipMonth)) 
        {
            return;
        }
        CMD_GP_VipMonthRewardConfig VRC = dtyVipMonthRewardConfig[nVipMonth];

        string sResult = string.Empty;
        for (int i = 0; i < VRC.wCount; ++i)
        {
            if (i >= VRC.PropItem.Length) 
            {
                continue;
            }
            GlobalDef.tagPropItemInfo ppi = VRC.PropItem[i];
            if (ppi.dwPropID == 0)
            {
                sResult += "鱼币 " + ppi.dwCount + "个/天\n";
            }
            else if (ppi.dwPropID == 1)
            {
                sResult += "云钻 " + ppi.dwCount + "个/天\n";
            }
            else if (DataStorage.PropItemDty.ContainsKey((int)ppi.dwPropID))
            {
                GlobalDef.tagPropItem PropItem = DataStorage.PropItemDty[(int)ppi.dwPropID];
                sResult += DataConvert.ByteToString(PropItem.szName, true) + " " + ppi.dwCount + DataConvert.ByteToString(PropItem.szUnitName, true) + "/天\n";
            }
        }
        // Drops the final newline, so two rewards read "A\nB" with no empty last line.
        if (sResult.EndsWith("\n")) 
        {
            sResult = sResult.Substring(0, sResult.LastIndexOf("\n"));
        }
        m_txYueKaRewardList.text = sResult;
    }
    private void ShowNoYueKa()
    {
        m_trNoYueKa.gameObject.SetActive(true);
        m_trHaveYueKa.gameObject.SetActive(false);
    }
    private void ShowHaveYueKa(TimeSpan TSLeft)
    {
        m_trNoYueKa.gameObject.SetActive(false);
        m_trHaveYueKa.gameObject.SetActive(true);
        // 3600 seconds left shows as a clock string. 90000 seconds shows "1 天", because Days
        // truncates the partial day.
        if (TSLeft.TotalSeconds < m_nTotalSecondTip)
        {//一天之内用时钟显示
            m_txYueKaLeftTime.text = TimeUtil.SecondToStrTime((int)TSLeft.TotalSeconds);
        }
        else 
        {//一天之外用天数进行统计
            m_txYueKaLeftTime.text = TSLeft.Days + " 天";
        }
    }
    private void TimeCheck()
    {
        // Compares against local DateTime.Now on each tick.
        TimeSpan TSLeft = m_DTVipEndTime - DateTime.Now;
        double totalSeconed = TSLeft.TotalSeconds;
        if (totalSeconed < 0)
        {
            // On expiry the timer stops and the current view is left as it is until the next Show
            // calls CheckYueKaData.
            this.StopTimeCheck();
            return;
        }
        this.ShowHaveYueKa(TSLeft);
    }
    private void StartTimeCheck(float fTimeDelta)
    {
        //先停止计时今
        this.CancelInvoke("TimeCheck");
        m_bCheckState = true;
        this.InvokeRepeating("TimeCheck", 0, fTimeDelta);
    }
    private void StopTimeCheck()
    {
        this.CancelInvoke("TimeCheck");
        m_bCheckState = false;
    }
}
