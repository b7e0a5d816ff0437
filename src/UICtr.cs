/*
 * Builds and runs the in-game UI from one object. Awake marks the scene, attaches the game's panel
 * components to this object and records some of them in the static s_liPages list. Start then
 * hides the no-fire tip and initialises the prop panel. At run time the class toggles an exit
 * prompt on Escape, keeps a no-fire countdown label, and spawns pooled floating coin-number
 * labels. On errors it closes both login sockets and returns to the lobby. For the first two rooms
 * in DataStorage.liRoomID, the exit prompt first checks cached or web-fetched voucher prizes and
 * tells the player how far they are from the next one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using Object = UnityEngine.Object;

public class UICtr : MonoBehaviour

{
    private const string TAG = "UICtr-> ";
    //界面管理
    public static List<UIPanelBase> s_liPages = new List<UIPanelBase>();                        //记录某些非UI引导界面
    public static UICtr instance;
    
    //tip值
    private int m_iNofireTipTime = 60;
    public GameObject nofireTipGo;
    public Text nofireTipTimeText;
    [HideInInspector]
    public bool nofireTipbool;

    private int m_iMaxNumLength = 9;
    private int m_iCurNoFireTime;
    private string m_sChildName = "Content";
    public Transform m_trTipNumParent;
    public Transform[] weponbaseTest;
    public Transform[] weponTest;
    public GameObject playerUIBase;

    void Awake()
    { 
        GameScene.s_iCurSceneID = 4;
        instance = GetComponent<UICtr>();
        // The UIGamePanelProp component that Start initialises is attached here, one lifecycle
        // step earlier.
        AddUIComponent();
        UIPublicPanelXSYD.instance2.HideAllTip();
    }
    void Start()
    {
        //初始化变量
        SetsCtr.ForceModuleActive();
        nofireTipGo.SetActive(false);
        UIGamePanelProp.instance.Init();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CheckExitGame();
        }
    }

    /// <summary>
    /// Rooms whose ID matches the first or second entry of DataStorage.liRoomID use the
    /// voucher-aware exit prompt, and all other rooms use the plain confirm panel. In both cases,
    /// pressing Escape while the prompt is up hides it. liRoomID must hold at least two entries.
    /// </summary>
    public void CheckExitGame()
    {
        if(DataStorage.RoomInIslandID == DataStorage.liRoomID[0] || DataStorage.RoomInIslandID == DataStorage.liRoomID[1])
        {
            if(UIPublicPanelTipExit.instance.ShowState)
            {
                UIPublicPanelTipExit.instance.Hide();
            }
            else
            {
                ShowTipExit();
            }
        }
        else
        {
            if (UIGamePanelTuichuTrue.instance.ShowState)
            {
                UIGamePanelTuichuTrue.instance.Hide();
            }
            else
            {
                DataeyeStatistic.Record("游戏-菜单-返回");
                UIGamePanelTuichuTrue.instance.Show();
            }
        }
    }

    /// <summary>
    /// The list is static, so it outlives this component, and the Contains check keeps each panel
    /// in it only once.
    /// </summary>
    public static void AddToPageList(UIPanelBase uiPanel)
    {
        if (!s_liPages.Contains(uiPanel))
        {
            s_liPages.Add(uiPanel);
        }
    }
    /// <summary>
    /// 添加相关组件
    /// </summary>
    private void AddUIComponent()
    { 
        //wave控制
        Util.AddAnyComponent<UIGamePanelWave>(gameObject);              
        //掉落物控制
        Util.AddAnyComponent<UIDropsCtr>(gameObject);

        // Only panels passed to AddToPageList are recorded in s_liPages; the others are attached
        // but not listed.
        AddToPageList(Util.AddAnyComponent<UIGamePanelYuZhong>(gameObject));                                       //添加锁定或者锁定列表界面（一直锁，还是在一定时长内锁或者消灭鱼后锁定）

        //游戏界面Menu模块
        Util.AddAnyComponent<UIGamePanelMenu>(gameObject);

        Util.AddAnyComponent<UIGamePanelProp>(gameObject);

        Util.AddAnyComponent<UIGamePanelLevelUp>(gameObject);

        Util.AddAnyComponent<UIGamePanelTipFishCome>(gameObject);

        //mission任务界面
        Util.AddAnyComponent<UIGamePanelMission>(gameObject);

        Util.AddAnyComponent<UIGamePanelReliefGold>(gameObject);                                    //救济金

        //在线奖励
        AddToPageList(Util.AddAnyComponent<UIGamePanelOnline>(gameObject));
        //按钮们
        Util.AddAnyComponent<UIGamePanelBtns>(gameObject);
        //渔雷
        Util.AddAnyComponent<UIGamePanelYuLei>(gameObject);
        AddToPageList(Util.AddAnyComponent<UIGamePanelYuLeiUse>(gameObject));
        //添加解锁炮台界面
        Util.AddAnyComponent<UIGamePanelUnlockGun>(gameObject);
        AddToPageList(Util.AddAnyComponent<UIGamePanelUnlockInfo>(gameObject));
        AddToPageList(Util.AddAnyComponent<UIPanelShangCheng>(gameObject));                             //商城界面相关
        Util.AddAnyComponent<UIGamePanelShowPos>(gameObject);
        Util.AddAnyComponent<UIGamePanelZhaohuan>(gameObject);                                      //召唤动画展示
        Util.AddAnyComponent<UIGamePanelFrozenBg>(gameObject);                                      //冰冻背景

        AddToPageList(Util.AddAnyComponent<UIGamePanelCannonModel>(gameObject));                        //炮台外形改变

        //简易点的金币获取
        Util.AddAnyComponent<UIPanelGoldFly>(gameObject);
        //获取金币界面
        Util.AddAnyComponent<UIGamePanelShowGetGold>(gameObject);

        Util.AddAnyComponent<UIGamePanelVipPlus>(gameObject);

        Util.AddAnyComponent<UIGamePanelChat>(gameObject);                                          //聊天相关
        Util.AddAnyComponent<UIGamePanelChatShow>(gameObject);
        AddToPageList(Util.AddAnyComponent<UIGamePanelShareGame>(gameObject));                                              //分享
        Util.AddAnyComponent<UIGamePanelPropIDEffect>(gameObject);                                                      //全屏道具相关
        AddToPageList(Util.AddAnyComponent<UIGamePanelMora>(gameObject));                                              //摩拉批克界面
        AddToPageList(Util.AddAnyComponent<UIPanelTeHui>(gameObject));                                                     //特惠价格界面
        AddToPageList(Util.AddAnyComponent<UIGamePanelChouJiangNew>(gameObject));                                  //抽奖界面相关
        AddToPageList(Util.AddAnyComponent<UIGamePanelChouJiangShow>(gameObject));                                  //抽奖界面相关
        Util.AddAnyComponent<UIGameShowChouJiangBtn>(gameObject);
        Util.AddAnyComponent<UIGamePanelTuichuTrue>(gameObject);                                                 //确定退出界面
        AddToPageList(Util.AddAnyComponent<UIPanelTeHuiLiBao>(gameObject));                                 //特惠礼包界面
        //暴击效果
        Util.AddAnyComponent<UIGamePanelBaoJi>(gameObject);
        Util.AddAnyComponent<UIGameShowBaoJiEnd>(gameObject);
        AddToPageList(Util.AddAnyComponent<UIPanelGongZhongHao>(gameObject));
    }
    
    #region 设置Panel界面
    #region 房间PanelUI设置

    #region 基础类
    //获取玩家座位UI
    public Transform GetPlayerUI(ushort chairID)
    {
        // Child names are "Player" plus the chair number, so chair 2 looks up "Player2" under
        // playerUIBase; FindChild returns null when there is no such child.
        string str = "Player" + chairID;
        return playerUIBase.transform.FindChild(str.Trim());
    }
   
    //显示不开炮提示
    public void ShowNoFireTip(int time)
    {
        // The first call shows the tip and applies the 60s fallback when the time is zero or less.
        // While the tip is already up, later calls only update the number and pass the time
        // through unchanged, even 0.
        if (!nofireTipbool)
        {
            nofireTipbool = true;
            nofireTipGo.SetActive(true);
            StartNoFireTipClock(time);
        }
        else
        {
            SetNoFireClockTime(time);
        }
    }
    //隐藏不开炮提示
    public void HideNoFireTip()
    {
        // Hiding does not reset m_iCurNoFireTime, so showing the tip again with the same number
        // skips the text write and keeps the old text.
        if (nofireTipbool)
        {
            nofireTipbool = false;
            nofireTipGo.SetActive(false);
            StopNoFireTipClock();
        }
    }
    //开始读秒
    public void StartNoFireTipClock(int time)
    {
        //如果time<=0    读秒时间设为60s
        if (time > 0)
        {
            SetNoFireClockTime(time);
        }
        else
        {
            SetNoFireClockTime(m_iNofireTipTime);
        }
    }
    //设置读秒时间
    public void SetNoFireClockTime(int time)
    {
        // The text is rewritten only when the value changes, starting from 0: 60 then 60 writes
        // once, while 60 then 59 writes twice.
        if (m_iCurNoFireTime != time)
        {
            m_iCurNoFireTime = time;
            nofireTipTimeText.text = time + string.Empty;
        }
    }
    //结束读秒
    public void StopNoFireTipClock()
    {
    }
    #endregion

    #region 渔场背景动画

    public void ShowCoinNum(bool bBaoJi, bool bGold, int iNum, Vector3 v3Pos)
    {
        // The digit count sets the horizontal margin. 12345 has 5 digits, so x is clamped to
        // 41.5..1238.5. y is raised by 30 and then clamped to 20..718, and z is fixed at -5.
        int iLength = iNum.ToString().Length;
        float fWidth = 8.3f;
        float fheight = 20f;
        v3Pos.y += 30;          //浮动一点
        v3Pos.y = Mathf.Clamp(v3Pos.y, fheight, 738f - fheight);
        v3Pos.x = Mathf.Clamp(v3Pos.x, iLength * fWidth, 1280f - iLength * fWidth);
        v3Pos.z = -5f;
        GameObject curGo;
        Dictionary<string, Sprite> dicSp;
        GameObjPoolCtr.EnObj enObj;
        // A critical hit takes priority over bGold; when neither flag is set, the silver label and
        // sprite set are used.
        if (bBaoJi)
        {
            enObj = GameObjPoolCtr.EnObj.TipBaoJiNum;
            dicSp = AssetsLoadCtr.s_dtyBaojiNumSp;
        }
        else if (bGold)
        {
            enObj = GameObjPoolCtr.EnObj.TipGoldNum;
            dicSp = AssetsLoadCtr.s_dtyGoldNumSp;
        }
        else
        {
            enObj = GameObjPoolCtr.EnObj.TipSliverNum;
            dicSp = AssetsLoadCtr.s_dtySilverNumSp;
        }

        curGo = GameObjPoolCtr.instance.GetObj(enObj);
        curGo.transform.localScale = Vector3.zero;
        curGo.transform.localEulerAngles = Vector3.zero;
        curGo.transform.SetParent(m_trTipNumParent, true);
        // This anchored position replaces the world position that SetParent kept with its true
        // argument.
        curGo.GetComponent<RectTransform>().anchoredPosition3D = v3Pos;
        curGo.SetActive(true);
        ChildList curChildList = Util.AddAnyComponent<ChildList>(curGo);
        // The label reads "+" followed by the number, for example "+250", drawn with the chosen
        // sprite dictionary.
        curChildList.SetList("+" + iNum, dicSp);
        // The same enObj goes to DelayReturnObj, so after 1.5s the label is returned to the pool
        // it came from.
        StartCoroutine(DelayReturnObj(curGo, enObj, 1.5f));
    }

    IEnumerator DelayReturnObj(GameObject obj, GameObjPoolCtr.EnObj enObj, float time)
    {
        yield return new WaitForSeconds(time);
        // This check skips objects destroyed during the wait.
        if (obj)
        {
            obj.SetActive(false);
            GameObjPoolCtr.instance.FreeObj(obj, enObj);
        }
    }

    IEnumerator DelayDestroyGameObject(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        if (obj)
        {
            Destroy(obj);
        }
    }

    IEnumerator DelayHide(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }
    #endregion
    #endregion

    #region 提示类
    #region 常规提示类
    public void ShowTipWarm(string text) {
        UIPublicPanelTip.instance.Show(text, null);
    }

    //由此跳转退出界面
    public void ShowTipExit() {
        ShowHuaFeiExit();
    }

    public void ExitGame()
    {
        // The wait panel goes up first, then an open order-pay panel is closed without animation,
        // and then CBCloseClientDo handles leaving the room.
        UIPublicPanelKeepOut.instance.Show("正在退出房间...");
        if (UIPublicPanelOrderPay.instance2.ShowState)
        {
            UIPublicPanelOrderPay.instance.Hide(false);
        }
        MsgGameDeal.instance.CBCloseClientDo();
    }

    public void ShowTipErrorExit(string msg) {
        Debug.Log("UICtr-> ShowTipErrorExit 关闭大厅socket");
        // Both sockets are closed before the message appears, so confirming it only has to load
        // the lobby.
        GlobalUnits.Instance().CloseRoomLoginSocket();
        GlobalUnits.Instance().CloseUserLoginSocket();
        UIPublicPanelTip.instance.Show(msg, () => { StartCoroutine(ClickTipErrorSure()); }, false);
    }

    private IEnumerator ClickTipErrorSure()
    {
        // If the lobby is already loaded, confirming does nothing; otherwise the load waits for
        // the end of the current frame.
        if (!GameScene.CheckScene((int)GameScene.EnScene.Lobby))
        {
            yield return new WaitForEndOfFrame();
            SceneManager.LoadSceneAsync((int)GameScene.EnScene.Lobby);
        }
    }
    #endregion

    #region 话费兑换退出界面
    //显示话费兑换退出界面
    public void ShowHuaFeiExit()
    {
        // An empty cache triggers a web fetch; a filled cache is used directly.
        if (DataStorage.ListLingQuItemInfo.Count == 0)
        {
            ShowWeb();
        }
        else
        {
            CreatAndShowDetail();
        }
    }


    public void ShowWeb()
    {
        // The result arrives through callbacks, so a prompt opens only after the request returns,
        // on success or on failure.
        WebInterface.instance.GetAllItemLingQuInfo((string strLingQuIteminfo) =>
        {
            GetHuaFeiLingQuAllItemInfoResult huaFeiLingQuAllItemEntity = new GetHuaFeiLingQuAllItemInfoResult();
            // The prize prompt opens only if parsing succeeds and leaves at least one item in the
            // cache; otherwise the plain exit prompt opens.
            if (ReadJson.ReadLingQuAllItemInfoResult(strLingQuIteminfo, ref huaFeiLingQuAllItemEntity) && DataStorage.ListLingQuItemInfo.Count > 0)
            {
                CreatAndShowDetail();
            }
            else
            {
                UIPublicPanelTipExit.instance.Show(ExitGame, null, true, false);
            }
        },
        (string sFailResult)=>
        {
            UIPublicPanelTipExit.instance.Show(ExitGame, null, true, false);
        });
    }

    private void CreatAndShowDetail()
    {
        if (DataStorage.ListLingQuItemInfo.Count > 0)
        {
            // Only entries with PropID -1 take part in the voucher prompts.
            List<GlobalDef.tagHuaFeiLingQuInfo> allHuaFeiNumItem = new List<GlobalDef.tagHuaFeiLingQuInfo>();
            for (int i = 0; i < DataStorage.ListLingQuItemInfo.Count; i++)
            {
                if (DataStorage.ListLingQuItemInfo[i].PropID == -1)
                {
                    allHuaFeiNumItem.Add(DataStorage.ListLingQuItemInfo[i]);
                }
            }
            // With no such entries, the plain exit prompt is shown and the loop below does not
            // run.
            if (allHuaFeiNumItem.Count == 0)
            {
                UIPublicPanelTipExit.instance.Show(ExitGame, null, true, false);
            }

            // Tiers are read in list order: entry 0 is taken as the lowest price and the last
            // entry as the highest. With prices 100, 200 and 500 and a balance of 150, the pass
            // with i = 0 finds 100 <= 150 < 200 and reports the player 50 short of the second
            // entry.
            for (int i = 0; i < allHuaFeiNumItem.Count; i++)
            {
                // A balance at or above the last entry's price gets the keep-playing prompt with
                // Sure and Cancel buttons and ExitGame as the confirm action.
                if (GlobalUnits.s_gUserData.lRedPackage >= allHuaFeiNumItem[allHuaFeiNumItem.Count - 1].RedPrice)
                {
                    UIPublicPanelTipExit.instance.ShowWithBtns("不再多打点话费券领取礼品吗？", UIPublicPanelTipExit.EnBtnType.Sure, UIPublicPanelTipExit.EnBtnType.Cancel,
                        ExitGame, null, true, false);
                }

                if (i + 1 < allHuaFeiNumItem.Count)
                {
                    if (GlobalUnits.s_gUserData.lRedPackage >= allHuaFeiNumItem[i].RedPrice) //在两个区间之间
                    {
                        if (GlobalUnits.s_gUserData.lRedPackage < allHuaFeiNumItem[i + 1].RedPrice)
                        {
                            string chanPinName = allHuaFeiNumItem[i + 1].Name;
                            // The shortfall is the next entry's price minus the balance, for
                            // example 200 - 150 = 50; the shortfall replaces XXX and the entry's
                            // name replaces YYY.
                            int haiCha = allHuaFeiNumItem[i + 1].RedPrice - GlobalUnits.s_gUserData.lRedPackage;
                            UIPublicPanelTipExit.instance.ShowWithBtns("您只差XXX话费券，即可领取YYY，不再玩会吗？".Replace("XXX", haiCha.ToString()).Replace("YYY", chanPinName), UIPublicPanelTipExit.EnBtnType.LiKai, UIPublicPanelTipExit.EnBtnType.LiuXia,
                                ExitGame, null, true, false);
                        }
                    }
                }
                // A balance below entry 0's price reports the gap to that first entry: a balance
                // of 40 against a price of 100 gives 60.
                if (GlobalUnits.s_gUserData.lRedPackage < allHuaFeiNumItem[0].RedPrice)        //现在话费小于最小话费
                {
                    string chanPinName = allHuaFeiNumItem[0].Name;
                    int haiCha = allHuaFeiNumItem[0].RedPrice - GlobalUnits.s_gUserData.lRedPackage;
                    UIPublicPanelTipExit.instance.ShowWithBtns("您只差XXX话费券，即可领取YYY，不再玩会吗？".Replace("XXX", haiCha.ToString()).Replace("YYY", chanPinName), UIPublicPanelTipExit.EnBtnType.LiKai, UIPublicPanelTipExit.EnBtnType.LiuXia,
                    ExitGame, null, true, false);
                }
            }
        }
    }
    #endregion
    #endregion

    #endregion
}
