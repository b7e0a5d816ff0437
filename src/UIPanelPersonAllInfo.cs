/*
 * Shows the player's profile panel: head image, nickname, ID, game level and experience, gold and
 * diamond counts, bullet value with VIP bonus, cannon models, VIP state and a YueKa countdown.
 * Awake finds each child by hierarchy path and routes each button's click into OnClick, which
 * mostly records a statistic, opens another panel and hides this one. Show runs the Update
 * methods, which read GlobalUnits.s_gUserData and DataStorage. UpdateGoldAndDiamondNum and
 * UpdateShiMingRenZheng refresh only while ShowState is true. When nVipMonth is positive, a
 * repeating TimeCheck rewrites the remaining-time text until the end time passes or Hide stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using RENLADOR;
using UnityEngine.Events;
using static GlobalDef;

public class UIPanelPersonAllInfo: UIPanelBase
{
    const string TAG = "UIPanelPersonAllInfo-> ";

    /// <summary>
    /// Static handle set by the first instance that runs Awake; later instances leave it unchanged.
    /// </summary>
    public static UIPanelPersonAllInfo instance;

    #region Btn Csh
    //BG
    Transform m_trSelfPanel;

    //Panel top
    Button m_btnExit;
    Button m_btnBlack;
    Button m_btnPayGold;
    Button m_btnPayDiamond;

    //Panel Person
    Image m_imgHead;
    Text m_txNickName;
    Text m_txUserID;
    Button m_btnModifyName;
    Image m_imgHeadVipLevel;

    //Panel GameLevel 
    Image m_imgGameLevelProgress;
    Text m_txGameLevel;
    Text m_txGameExp;

    //Panel Vip
    Image m_imgVipProgress;
    Image m_imgVipLevel;
    Text m_txVipExp;
    Button m_btnVipPrivilege;

    //Panel Gold
    ChildList m_CLGoldCount;
    ChildList m_CLDiamondCount;
    ChildList m_CLBulletValve;
    ChildList m_CLVipPlus;
    Text m_txGold;
    Text m_txDiamond;
    Text m_txMaxBulletValve;
    Text m_txMaxVipPlus;
    Image m_imgMaxCannonModel;
    Button m_btnPaoTaiZhiSheng;

    //Panel Cannon 
    Image m_imgNowCannonName;
    Image m_imgNowCannonModel;
    Button m_btnMoreCannonModel;

    //Panel VIP
    Transform m_trNoYueKa;
    Transform m_trHaveYueKa;
    Transform m_trNoVIP;
    Transform m_trHaveVIP;
    Button m_btnGetVIP;
    Image m_imgVipLv;

    //Panel YueKaGuiZu
    Button m_btnGetYueKa;
    GameObject m_goImageYueka;
    Text m_txYueKaLeftTime;//HaveYueKa
    Text m_txYueKaRewardList;//NoYueKa


    //Panel ShiMingRenZheng
    Button m_btnShiMingRenZheng;
    GameObject m_goShiMingRenZheng;
    #endregion

    //Timer
    bool m_bCheckState;
    /// <summary>
    /// Threshold of 86400 seconds: a shorter remaining time is formatted by
    /// TimeUtil.SecondToStrTime, a longer one shows only TimeSpan.Days, so 90000 seconds displays
    /// "1".
    /// </summary>
    int m_nTotalSecondTip = 24 * 3600;//大于此值，显示天数
    /// <summary>
    /// Repeat interval for TimeCheck in seconds, which is four checks per second.
    /// </summary>
    float m_fRefreshSecond = 0.25f;
    /// <summary>
    /// YueKa end time, converted from FishParamResult.Viptime in SetYueKaPanel and compared with
    /// DateTime.Now in TimeCheck.
    /// </summary>
    DateTime m_DTVipEndTime;

    void Awake()
    {
        if (instance == null)
            instance = this;

        // The outer PanelPersonalInfo is activated, and its child of the same name becomes the
        // animated self panel. FindChild returns null for a missing path, and the chained call on
        // the next line would then throw.
        Transform BG = transform.FindChild("PanelPersonalInfo");
        BG.gameObject.SetActive(true);

        m_trSelfPanel = BG.FindChild("PanelPersonalInfo");
        Transform Content = m_trSelfPanel.FindChild("PanelContent");
        // The base class gets the self and content transforms with Shadow show type and linear
        // ease. base.Hide(false) is then called with bHasAni false, so the panel starts hidden
        // even though BG was just activated.
        SetSelfAndContent(m_trSelfPanel, Content, EmShowType.Shadow, Ease.Linear);
        base.Hide(false);

        m_btnExit = Content.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = Content.FindChild("ButtonBlack").GetComponent<Button>();

        Transform PanelPerson = Content.FindChild("PanelPerson");
        m_btnModifyName = PanelPerson.FindChild("ButtonModifyName").GetComponent<Button>();
        m_imgHead = PanelPerson.FindChild("ImageHead").GetComponent<Image>();
        m_txNickName = PanelPerson.FindChild("TextNickName").GetComponent<Text>();
        m_txUserID = PanelPerson.FindChild("TextUserID").GetComponent<Text>();
        m_imgHeadVipLevel = PanelPerson.FindChild("ImageHeadVip").GetComponent<Image>();
        m_btnShiMingRenZheng = PanelPerson.FindChild("ButtonShiMing").GetComponent<Button>();
        m_goShiMingRenZheng = PanelPerson.FindChild("ImageShiMing").gameObject;

        Transform PanelGameLevel = Content.FindChild("PanelGameLevel");
        m_imgGameLevelProgress = PanelGameLevel.FindChild("ImageProgress").GetComponent<Image>();
        m_txGameLevel = PanelGameLevel.FindChild("TextLevel").GetComponent<Text>();
        m_txGameExp = PanelGameLevel.FindChild("TextExp").GetComponent<Text>();

        Transform PanelGold = Content.FindChild("PanelGold");
        m_btnPayGold = PanelGold.FindChild("ButtonPayGold").GetComponent<Button>();
        // Each ChildList later receives a number string and a sprite dictionary through SetList,
        // alongside a plain Text holding the same value.
        m_CLGoldCount = Util.AddChildListComponent(PanelGold.FindChild("PanelGoldCount").gameObject);
        m_txGold = PanelGold.FindChild("TextGoldCount").GetComponent<Text>();

        Transform PanelDiamond = Content.FindChild("PanelDiamond");
        m_btnPayDiamond = PanelDiamond.FindChild("ButtonPayDiamond").GetComponent<Button>();
        m_CLDiamondCount = Util.AddChildListComponent(PanelDiamond.FindChild("PanelDiamondCount").gameObject);
        m_txDiamond = PanelDiamond.FindChild("TextDiamondCount").GetComponent<Text>();

        Transform PanelCannonMax = Content.FindChild("PanelCannonMax");
        m_txMaxBulletValve = PanelCannonMax.FindChild("TextJieSuoPaoBeiNum").GetComponent<Text>();
        m_txMaxVipPlus = PanelCannonMax.FindChild("TextPaoVIPPlusNum").GetComponent<Text>();
        m_imgMaxCannonModel = PanelCannonMax.FindChild("ImageCannonModel").GetComponent<Image>();
        m_btnPaoTaiZhiSheng = PanelCannonMax.FindChild("BtnZhisheng").GetComponent<Button>();
        m_CLBulletValve= Util.AddAnyComponent<ChildList>( PanelCannonMax.FindChild("PanelBulletValve").gameObject);
        m_CLVipPlus = Util.AddAnyComponent<ChildList>(PanelCannonMax.FindChild("PanelVipPlus").gameObject);


        Transform PanelCannonNow = Content.FindChild("PanelCannonNow");
        m_imgNowCannonName = PanelCannonNow.FindChild("ImageNowCannonName").GetComponent<Image>();
        m_imgNowCannonModel = PanelCannonNow.FindChild("ImageNowCannonModel").GetComponent<Image>();
        m_btnMoreCannonModel = PanelCannonNow.FindChild("BtnMoreCannonModel").GetComponent<Button>();

        Transform PanelVipLevel = Content.FindChild("PanelVipLevel");
        m_imgVipProgress = PanelVipLevel.FindChild("ImageProgress").GetComponent<Image>();
        m_txVipExp = PanelVipLevel.FindChild("TextExp").GetComponent<Text>();
        m_imgVipLevel = PanelVipLevel.FindChild("ImageVIPLevel").GetComponent<Image>();

        Transform PanelVIP = Content.FindChild("PanelVIP");
        m_trNoVIP = PanelVIP.FindChild("PanelNoVIP");
        m_trHaveVIP = PanelVIP.FindChild("PanelHaveVIP");
        m_btnGetVIP = m_trNoVIP.FindChild("ButtonGetvip").GetComponent<Button>();
        m_imgVipLv = m_trHaveVIP.FindChild("ImageVIPLV").GetComponent<Image>();
        m_btnVipPrivilege = PanelVIP.FindChild("ButtonVipPrivilege").GetComponent<Button>();
        // The privilege button starts hidden, and this class never reactivates it.
        m_btnVipPrivilege.gameObject.SetActive(false);

        Transform PanelYueKaGuiZu = Content.FindChild("PanelYueKaGuiZu");
        m_trNoYueKa = PanelYueKaGuiZu.FindChild("PanelNoYueKa");
        m_btnGetYueKa = m_trNoYueKa.FindChild("ButtonGetYueKa").GetComponent<Button>();
        m_goImageYueka = m_trNoYueKa.FindChild("ImageShowYueKa").gameObject;
        m_goImageYueka.SetActive(false);
        m_trHaveYueKa = PanelYueKaGuiZu.FindChild("PanelHaveYueKa");
        m_txYueKaLeftTime = m_trHaveYueKa.FindChild("TextLeftDayNum").GetComponent<Text>();
        m_txYueKaRewardList = m_trHaveYueKa.FindChild("TextRewardList").GetComponent<Text>();

        // The head VIP badge stays hidden until UpdatePersonInfo finds a positive nVipOrder.
        m_imgHeadVipLevel.gameObject.SetActive(false);

        // Each listener captures its own button field, and OnClick tells the buttons apart by
        // comparing references.
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(() => { OnClick(m_btnBlack); });
        m_btnPayGold.onClick.AddListener(() => { OnClick(m_btnPayGold); });
        m_btnPayDiamond.onClick.AddListener(() => { OnClick(m_btnPayDiamond); });
        m_btnModifyName.onClick.AddListener(() => { OnClick(m_btnModifyName); });
        m_btnVipPrivilege.onClick.AddListener(() => { OnClick(m_btnVipPrivilege); });
        m_btnGetYueKa.onClick.AddListener(() => { OnClick(m_btnGetYueKa); });
        m_btnGetVIP.onClick.AddListener(() => { OnClick(m_btnGetVIP); });
        m_btnShiMingRenZheng.onClick.AddListener(() => { OnClick(m_btnShiMingRenZheng); });
        m_btnMoreCannonModel.onClick.AddListener(() => { OnClick(m_btnMoreCannonModel); });
        m_btnPaoTaiZhiSheng.onClick.AddListener(() => { OnClick(m_btnPaoTaiZhiSheng); });

        // These start hidden. UpdateMaxCannonInfo, UpdateNowCannonModel and UpdatePersonInfo set
        // their visibility on each Show.
        m_btnPaoTaiZhiSheng.gameObject.SetActive(false);
        m_btnMoreCannonModel.gameObject.SetActive(false);
        m_btnShiMingRenZheng.gameObject.SetActive(false);
        m_goShiMingRenZheng.gameObject.SetActive(false);
    }

    void OnClick(Button btn)
    {
        // The key sound plays for every click, including ModifyName, whose branch does nothing
        // else.
        AudioCtr.instance.PlayKeySound();
        // Exit and Black both close the panel with animation.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            base.Hide(true);
        }
        //背包_青铜
        else if (btn == m_btnPayGold)
        {
            DataeyeStatistic.Record("大厅-背包-加鱼币");
            // Opens the shop on its gold type, then closes this panel with animation; the diamond
            // branch below does the same with BuyDiamond.
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, true);
            base.Hide(true);
        }
        //背包_云钻
        else if (btn == m_btnPayDiamond)
        {
            DataeyeStatistic.Record("大厅-背包-加云钻"); 
            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond, true);
            base.Hide(true);
        }
        else if (btn == m_btnModifyName)
        {
            //未开放
        }
        else if (btn == m_btnVipPrivilege)
        {
            DataeyeStatistic.Record("大厅-背包-vip"); 
            UIPanelVip2.instance.Show();
            base.Hide(true);
        }
        //月卡
        else if(btn==m_btnGetYueKa)
        {
            DataeyeStatistic.Record("大厅-背包-月卡"); 
            UIPanelYueKaGuiZu.instance.Show();
            base.Hide(true);
        }
        else if (btn == m_btnGetVIP)
        {
            UIPanelVip2.instance.Show();
            base.Hide(true);
        }
        else if (btn == m_btnMoreCannonModel)
        {
            UIPanelVip2.instance.Show();
            base.Hide(true);
        }
        else if(btn==m_btnPaoTaiZhiSheng)
        {
            // UIPlaza fetches the ZhiSheng gift info and shows it before this panel closes.
            UIPlaza.instance.GetZhiShengLiBaoInfoAndShow();
            base.Hide(true);
        }
        else if(btn== m_btnShiMingRenZheng)
        {
            DataeyeStatistic.Record("大厅-个人信息-实名");
            // Unlike the other branches, this one leaves this panel open. UpdateShiMingRenZheng
            // can then swap the button for the badge while the panel is still shown.
            UIPanelShiMingRenZheng.instance.Show(null);
        }
    }

    //玩家打开界面：分为实时显示与需要更新后再显示
    public override void Show()
    {
        // base.Show runs only when the panel is not already showing, but the data refresh below
        // runs on every call, so calling Show on an open panel just refreshes it.
        if (!ShowState)
            base.Show();

        UpdatePersonInfo();
        UpdateGameLevel();
        UpdateGoldCount();
        UpdateDiamondCount();
        UpdateMaxCannonInfo();
        UpdateNowCannonModel();
        // When YueKa data is not loaded yet, the YueKa section is filled from the callback passed
        // to DataStorage.RefreshVipData rather than during this call.
        CheckYueKaData();
        UpdatePersonVipLevel();

        DataeyeStatistic.Record("大厅-背包-显示");
    }

    //关闭界面
    public override void Hide(bool bHasAni = true)
    {
        // Stops the YueKa countdown after hiding so TimeCheck no longer rewrites the text.
        base.Hide(bHasAni);
        StopTimeCheck();
    }

    //更新人物显示信息
    public void UpdatePersonInfo()
    {
        string strHeadName = GlobalUnits.s_gUserData.wFaceID.ToString();
        // The face ID, turned into a string, is the key into the head sprite dictionary.
        Util.MatchingSpriteFromDty(m_imgHead, strHeadName, AssetsLoadCtr.s_dtyHeadImgSp);

        m_txNickName.text = GlobalUnits.s_gUserData.szNickName;
        // If the full nickname's preferred width exceeds the text rect's width, the name is
        // replaced by Util.NameStrClamp with 5; otherwise the full name stays.
        if (m_txNickName.preferredWidth > m_txNickName.GetComponent<RectTransform>().rect.width)
        {
            m_txNickName.text = Util.NameStrClamp(GlobalUnits.s_gUserData.szNickName, 5);
        }
        m_txUserID.text = "ID:" + GlobalUnits.s_gUserData.dwGameID;
        // A VIP order of 0 or less hides the head badge; a positive order picks the friend VIP
        // sprite keyed by that number.
        int iVipLevel = DataStorage.FishParamResult.nVipOrder;
        if (iVipLevel > 0)
        {
            Util.MatchingSpriteFromDty(m_imgHeadVipLevel, iVipLevel.ToString(), AssetsLoadCtr.s_dtyFriendVipSp);
            m_imgHeadVipLevel.gameObject.SetActive(true);
        }
        else
        {
            m_imgHeadVipLevel.gameObject.SetActive(false);
        }

        //实名认证
        m_btnShiMingRenZheng.gameObject.SetActive(!DataStorage.AlreadyShiMingRenZheng);
        m_goShiMingRenZheng.gameObject.SetActive(DataStorage.AlreadyShiMingRenZheng);
    }

    //更新玩家等级
    public void UpdateGameLevel()
    {
        m_txGameLevel.text = DataStorage.FishParamResult.nGameLevel.ToString() + "级";
        long lCurExp = DataStorage.FishParamResult.nExperience;
        long lMaxExp = DataStorage.FishParamResult.nUpValue;
        m_txGameExp.text = lCurExp + "/" + lMaxExp;


        // Fill is current over required experience, for example 300/1200 gives 0.25. An nUpValue
        // of zero or less shows a full bar instead of dividing by zero.
        float fProgress = (lMaxExp > 0) ? ((float)lCurExp / (float)lMaxExp) : (1f);
        m_imgGameLevelProgress.fillAmount = fProgress;
    }

    //更新玩家Vip相关信息
    public void UpdateVipLevel()
    {
        CMD_Plaza.CMD_GP_Vip2_Experience_List VipExperience = DataStorage.VipExperience;
        CMD_Plaza.CMD_GP_Fish_Param_Result data = DataStorage.FishParamResult;
        int iCurVip = data.nVipOrder;
        Debug.Log("iCurVip::" + iCurVip);
        Util.MatchingSpriteFromDty(m_imgVipLevel, iCurVip.ToString(), AssetsLoadCtr.s_dtyVipSp);
        // nExperience is indexed by the current VIP order to get the experience needed at that
        // level. An order at or above nCount skips this branch, and a negative order can pass this
        // check.
        if (iCurVip < VipExperience.nCount)
        {
            if (VipExperience.nCount > iCurVip)
            {
                int iMaxExp = VipExperience.nExperience[iCurVip];
                // For example, nVip2Experience 50 against iMaxExp 200 gives fill 0.25 and text
                // "50/200"; an iMaxExp of zero or less shows a full bar.
                float fProgress = (iMaxExp > 0) ? ((float)data.nVip2Experience / (float)iMaxExp) : (1f);
                m_imgVipProgress.fillAmount = fProgress;
                m_txVipExp.text = (data.nVip2Experience).ToString() + "/" + iMaxExp.ToString();
            }
        }
        else if (iCurVip > 0 && iCurVip == VipExperience.nCount)
        {
            // At the top level, iCurVip equals nCount, for example 10 with 10 entries. The last
            // entry, nExperience[9], is shown as both numerator and denominator with a full bar.
            // Orders above nCount leave progress and text unchanged.
            int iMaxExp = VipExperience.nExperience[iCurVip - 1];
            m_imgVipProgress.fillAmount = 1;
            m_txVipExp.text = iMaxExp.ToString() + "/" + iMaxExp.ToString();
        }
    }

    public void UpdatePersonVipLevel()
    {
        CMD_Plaza.CMD_GP_Fish_Param_Result data = DataStorage.FishParamResult;
        int iCurVip = data.nVipOrder;
        // Only an order of exactly 0 shows the no-VIP panel; any other value, negative included,
        // goes to ShowHaveVIP.
        if (iCurVip == 0)
        {
            ShowNoVIP();
        }
        else
        {
            ShowHaveVIP(iCurVip);
        }
    }




    //更新用户信息中鱼币数
    public void UpdateGoldCount()
    {
        // The digit ChildList and the plain text both show the same lGameGold value.
        m_CLGoldCount.SetList(GlobalUnits.s_gUserData.lGameGold.ToString(),AssetsLoadCtr.s_dtyRoomGoldNumSp);
        m_txGold.text = GlobalUnits.s_gUserData.lGameGold.ToString();
    }

    //更新用户信息中云钻数
    public void UpdateDiamondCount()
    {
        m_CLDiamondCount.SetList(GlobalUnits.s_gUserData.lDiamond.ToString(), AssetsLoadCtr.s_dtyRoomGoldNumSp);
        m_txDiamond.text = GlobalUnits.s_gUserData.lDiamond.ToString();
    }

    //更新可以解锁的最高炮倍
    public void UpdateMaxCannonInfo()
    {
        int bulletValue = DataStorage.FishParamResult.nBulletValue;
        m_txMaxBulletValve.text = string.Empty;
        // The last bullet price is looked up by the string key Count-1, for example "4" for five
        // entries. The Count > 0 test comes first and short-circuits, so an empty dictionary is
        // never indexed. The ZhiSheng button shows only while the player's bullet value is below
        // that last price.
        int iDtyCount = AssetsLoadCtr.s_dtyBulletPrice.Count - 1;
        if (AssetsLoadCtr.s_dtyBulletPrice.Count > 0 && bulletValue < AssetsLoadCtr.s_dtyBulletPrice[iDtyCount.ToString()])
        {
            m_btnPaoTaiZhiSheng.gameObject.SetActive(true);
        }
        else
        {
            m_btnPaoTaiZhiSheng.gameObject.SetActive(false);
        }

        int iCurVipOrder = DataStorage.FishParamResult.nVipOrder;

        // The VIP description dictionary is indexed by the VIP order cast to uint; its nVipPlus
        // feeds the ChildList after the "x " prefix text.
        uint nVipPlus = DataStorage.VIPDescribeInfoDty[(uint)iCurVipOrder].nVipPlus;
        m_txMaxVipPlus.text = "x ";

        m_CLBulletValve.SetList(bulletValue.ToString(), AssetsLoadCtr.s_dtyPersonInfoNumSp);
        m_CLVipPlus.SetList(nVipPlus.ToString(), AssetsLoadCtr.s_dtyPersonInfoNumSp);

        // The max cannon image is keyed by VIP order, while UpdateNowCannonModel keys the same
        // dictionary by cannon level.
        Util.MatchingSpriteFromDty(m_imgMaxCannonModel, iCurVipOrder.ToString(), AssetsLoadCtr.s_dtyVipPaoSp, true);
    }

    //更新砲台皮肤
    public void UpdateNowCannonModel()
    {
        // nCannonLevel from FishParamResultAdd picks both the model sprite and the name sprite.
        int iCurCannnonLv = DataStorage.FishParamResultAdd.nCannonLevel;
        Util.MatchingSpriteFromDty(m_imgNowCannonModel, iCurCannnonLv.ToString(), AssetsLoadCtr.s_dtyVipPaoSp,true);
        Util.MatchingSpriteFromDty(m_imgNowCannonName, iCurCannnonLv.ToString(), AssetsLoadCtr.s_dtyVipPaoNameSp,true);

        int iCurVipOrder = DataStorage.FishParamResult.nVipOrder;
        // The More button shows while the VIP order is below the sprite count minus one. With 10
        // cannon sprites, orders 0 through 8 show it and 9 or higher hide it.
        if (iCurVipOrder < AssetsLoadCtr.s_dtyVipPaoSp.Count - 1)
        {
            m_btnMoreCannonModel.gameObject.SetActive(true);
        }
        else
        {
            m_btnMoreCannonModel.gameObject.SetActive(false);
        }
    }


    //钱变化时可能需要更新：商城购买鱼币/商城购买云钻
    //  20161225加功能后需要更新：背包打开
    //  20170220加功能后需要更新：收到钱
    public void UpdateGoldAndDiamondNum()
    {
        // A hidden panel is not touched, since Show refreshes these counts anyway when it opens.
        if (ShowState)
        {
            UpdateGoldCount();
            UpdateDiamondCount();
        }
    }

    //20160224实名认证状态变化
    public void UpdateShiMingRenZheng()
    {
        // Same visibility rule as in UpdatePersonInfo, applied only while the panel is shown.
        if (ShowState)
        {
            m_btnShiMingRenZheng.gameObject.SetActive(!DataStorage.AlreadyShiMingRenZheng);
            m_goShiMingRenZheng.gameObject.SetActive(DataStorage.AlreadyShiMingRenZheng);
        }
    }

    #region YueKaPart
    void CheckYueKaData()
    {
        if (!DataStorage.HasGotYueKaData)
        {
            // SetYueKaPanel runs from the refresh callback, so the YueKa section depends on
            // RefreshVipData invoking it.
            DataStorage.RefreshVipData(() => { SetYueKaPanel(); });
        }
        else
        {
            SetYueKaPanel();
        }
    }

    void SetYueKaPanel()
    {
        int nVIPMonth = DataStorage.FishParamResult.nVipMonth;
        // Viptime is a double timestamp, truncated to long before TimeUtil converts it.
        double lEndTime = DataStorage.FishParamResult.Viptime;
        if (nVIPMonth > 0)
        {
            SetYueKaRewaidItem();
            m_DTVipEndTime = TimeUtil.TimeStampToDateTime((long)lEndTime);
            // Only the first Show with an active YueKa starts the timer. The have or no YueKa
            // panel is then switched by TimeCheck, not here.
            if (!m_bCheckState)
                StartTimeCheck(m_fRefreshSecond);
        }
        else
        {
            ShowNoYueKa();
        }
    }

    void SetYueKaRewaidItem()
    {
        int nVIPMonth = DataStorage.FishParamResult.nVipMonth;
        ArrangeDictionary<int, CMD_Plaza.CMD_GP_VipMonthRewardConfig> dicAllYueKaReward = DataStorage.VipMonthRewardConfigDty;
        // An nVipMonth with no reward config returns early and leaves the previous reward text in
        // place.
        if (!dicAllYueKaReward.ContainsKey(nVIPMonth))
        {
            return;
        }
        CMD_Plaza.CMD_GP_VipMonthRewardConfig monthData = dicAllYueKaReward[nVIPMonth];
        string strRewardInfo = string.Empty;
        // Loops wCount times but reads only indices inside PropItem. IDs 0 and 1 get fixed labels,
        // other IDs use name and unit from PropItemDty, and unknown IDs are skipped.
        for (int i = 0; i < monthData.wCount; i++)
        {
            if (i < monthData.PropItem.Length)
            {
                tagPropItemInfo itemInfo = monthData.PropItem[i];
                if (itemInfo.dwPropID == 0)
                    strRewardInfo += "鱼币 " + itemInfo.dwCount + "个/天\n";
                else if (itemInfo.dwPropID == 1)
                    strRewardInfo += "云钻 " + itemInfo.dwCount + "个/天\n";
                else if (DataStorage.PropItemDty.ContainsKey((int)itemInfo.dwPropID))
                {
                    tagPropItem propItemData = DataStorage.PropItemDty[(int)itemInfo.dwPropID];
                    strRewardInfo += DataConvert.ByteToString(propItemData.szName) + " " + itemInfo.dwCount + DataConvert.ByteToString(propItemData.szUnitName) + "/天\n";
                }
            }
        }
        // Removes only the final newline, so "A\nB\n" becomes "A\nB". An empty result fails
        // EndsWith and stays empty.
        if (strRewardInfo.EndsWith("\n"))
        {
            strRewardInfo = strRewardInfo.Substring(0, strRewardInfo.LastIndexOf("\n"));
        }
        m_txYueKaRewardList.text = strRewardInfo;
    }

    void ShowNoVIP()
    {
        m_trNoVIP.gameObject.SetActive(true);
        m_trHaveVIP.gameObject.SetActive(false);
    }

    void ShowHaveVIP(int nVipLevel)
    {
        m_trNoVIP.gameObject.SetActive(false);
        m_trHaveVIP.gameObject.SetActive(true);
        // The level sprite comes from s_dtyVipSp, the same dictionary UpdateVipLevel uses.
        Util.MatchingSpriteFromDty(m_imgVipLv, nVipLevel.ToString(), AssetsLoadCtr.s_dtyVipSp);
    }

    void ShowNoYueKa()
    {
        m_trNoYueKa.gameObject.SetActive(true);
        m_trHaveYueKa.gameObject.SetActive(false);
    }

    void ShowHaveYueKa(System.TimeSpan TSLeft)
    {
        m_trNoYueKa.gameObject.SetActive(false);
        m_trHaveYueKa.gameObject.SetActive(true);
        // For example, 7200 seconds left is below the threshold and goes through SecondToStrTime,
        // while 200000 seconds shows Days, which is "2".
        m_txYueKaLeftTime.text = (TSLeft.TotalSeconds < m_nTotalSecondTip) ? (TimeUtil.SecondToStrTime((int)TSLeft.TotalSeconds)) : (TSLeft.Days.ToString());
    }

    void TimeCheck()
    {
        TimeSpan TSLeft = m_DTVipEndTime - DateTime.Now;
        double sec = TSLeft.TotalSeconds;
        // A negative remaining time means the YueKa has ended: the panel switches to the no-YueKa
        // view and the repeating check stops.
        if (sec < 0)
        {
            ShowNoYueKa();
            StopTimeCheck();
        }
        else
        {
            ShowHaveYueKa(TSLeft);
        }
    }

    void StartTimeCheck(float fTimeDelta)
    {
        // Cancelling first keeps a single repetition scheduled; the new one starts with zero
        // delay.
        CancelInvoke("TimeCheck");
        m_bCheckState = true;
        InvokeRepeating("TimeCheck", 0, fTimeDelta);
    }

    void StopTimeCheck()
    {
        // Clearing the flag lets the next SetYueKaPanel start the countdown again.
        CancelInvoke("TimeCheck");
        m_bCheckState = false;
    }
    #endregion
}
