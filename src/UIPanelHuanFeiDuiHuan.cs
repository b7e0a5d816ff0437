/*
 * Lists items that can be claimed with the lRedPackage balance and runs the claim flow. Show
 * requests the claimable list, rebuilds one row per DataStorage.ListLingQuItemInfo entry from a
 * hidden template, and refreshes the balance text. ShowOriginal builds rows from
 * ListDuiHuanItemInfo with no callback. A row click goes to OnChooseCallBack, which throttles it,
 * finds the entry and checks VIP, balance and an optional real-name step. ExchageItems then
 * confirms and posts the claim. On success it adjusts local counts, asks the server to resend gold
 * and props, and refreshes every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIPanelHuanFeiDuiHuan : UIPanelBase {
    private const string TAG = "UIPanelHuanFeiDuiHuan-> ";
    public static UIPanelHuanFeiDuiHuan instance;
    private Transform m_trSelfPanel;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Button m_btnDuiHuanJiLu;
    private Button m_btnDuiHuanXiangQing;
    private Text m_txNowHuaFei;
    private GameObject m_goDuiHuanModel;
    /// <summary>
    /// Row components of the current list; rebuilt together with m_liGoLingquItem and walked by
    /// UpdateExchangeItems.
    /// </summary>
    private List<UIItemHuaFeiDuiHuanItem> m_liItemHuaFeiDuiHuan = new List<UIItemHuaFeiDuiHuanItem>();
    /// <summary>
    /// Row GameObjects cloned from the template; ClearItemList destroys them before each rebuild.
    /// </summary>
    private List<GameObject> m_liGoLingquItem = new List<GameObject>();
    /// <summary>
    /// Minimum seconds between accepted row clicks in OnChooseCallBack; m_fLastClickTime holds the
    /// time of the last accepted one.
    /// </summary>
    private float m_fClickCD = 0.5f;
    private float m_fLastClickTime;

    void Awake()
    {
        // Assigned unconditionally, so the last panel to wake becomes the static instance.
        instance = this;
        // This parent is shared with UIPanelLingJiangJiLu, which looks up the same
        // PanelHuaFeiDuiHuanParent and activates it too.
        Transform trParent = transform.FindChild("PanelHuaFeiDuiHuanParent");
        trParent.gameObject.SetActive(true);
        m_trSelfPanel = trParent.FindChild("PanelHuaFeiDuiHuan");
        if (m_trSelfPanel == null)
        {
            GameObject goPrefab = AssetsLoadCtr.GetUIPrefab("Plaza/PanelHuaFeiDuiHuan");
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(goPrefab);
            go.SetActive(false);
            go.name = "PanelHuaFeiDuiHuan";
            go.transform.SetParent(trParent);
            go.transform.localScale = Vector3.one;
            
            RectTransform l_rect = go.GetComponent<RectTransform>();
            l_rect.anchorMin = new Vector2(0.5f, 0.5f);
            l_rect.anchorMax = new Vector2(0.5f, 0.5f);
            l_rect.sizeDelta = new Vector2(1284, 742);
            l_rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            m_trSelfPanel = go.transform;
        }

        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow);
        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnDuiHuanXiangQing = trContent.FindChild("ButtonXiangQing").GetComponent<Button>();
        m_btnDuiHuanJiLu = trContent.FindChild("ButtonDuiHuanJiLu").GetComponent<Button>();
        m_txNowHuaFei = trContent.FindChild("PanelCurHuafeiInfo/TextHuaFeiQuan").GetComponent<Text>();

        ScrollRect scroll = trContent.FindChild("ScrollView").GetComponent<ScrollRect>();
        // The first Item child of the scroll content is the template; it stays inactive, and every
        // row is a clone placed beside it.
        m_goDuiHuanModel = scroll.content.FindChild("Item").gameObject;
        m_goDuiHuanModel.SetActive(false);


        m_btnExit.onClick.AddListener(delegate () { OnClick(m_btnExit); });
        m_btnBlack.onClick.AddListener(delegate () { OnClick(m_btnBlack); });
        m_btnDuiHuanXiangQing.onClick.AddListener(delegate () { OnClick(m_btnDuiHuanXiangQing); });
        m_btnDuiHuanJiLu.onClick.AddListener(delegate () { OnClick(m_btnDuiHuanJiLu); });
    }

    public void ShowOriginal()
    {
        // The request is asynchronous. CreatAndSetOriginal below runs immediately on whatever
        // DataStorage already holds, and again once this response is parsed.
        WebInterface.instance.GetAllItemDuiHuaninfo(
            (string strDuiHuanIteminfo) =>
            {
                UnityEngine.Debug.Log("strDuiHuanIteminfo::" + strDuiHuanIteminfo);
                GetHuaFeiDuiHuanAllItemInfoResult JsonDuiHuanAllItemInfo = new GetHuaFeiDuiHuanAllItemInfoResult();
                // The parsed result object is discarded; the rebuild reads
                // DataStorage.ListDuiHuanItemInfo instead.
                if (ReadJson.ReadDuiHuanAllItemInfoResult(strDuiHuanIteminfo, ref JsonDuiHuanAllItemInfo))
                {
                    UnityEngine.Debug.Log("DataStorage.ListDuiHuanItemInfo.Count::" + DataStorage.ListDuiHuanItemInfo.Count);
                    CreatAndSetOriginal();
                }
            },
            (string sFailResult) =>
            {
                // A failed request only shows a tip; rows already built from cached data stay.
                UIPublicSmallTip.instance.AddMsg(sFailResult, EnSmallTipMsgType.Gold);
            });
        CreatAndSetOriginal();
        base.Show();
        DataeyeStatistic.Record("大厅-话费兑换-显示");
    }
    /// <summary>
    /// Unlike ShowOriginal, no rows are built here; they appear only after the claim-list reply
    /// parses. The balance text is set right away.
    /// </summary>
    public override void Show()
    {
        WebInterface.instance.GetAllItemLingQuInfo(
            (string strLingQuIteminfo) =>
            {
                GetHuaFeiLingQuAllItemInfoResult JsonLingQuAllItemInfo = new GetHuaFeiLingQuAllItemInfoResult();
                if (ReadJson.ReadLingQuAllItemInfoResult(strLingQuIteminfo, ref JsonLingQuAllItemInfo))
                {
                    CreatAndSet();
                }

            },
            (string sFailResult) =>
            {
                UIPublicSmallTip.instance.AddMsg(sFailResult, EnSmallTipMsgType.Gold);
            });
        base.Show();
        // Called after base.Show(); UpdataHuaFei skips the write while ShowState is false.
        UpdataHuaFei();
        DataeyeStatistic.Record("大厅-话费兑换-显示");
    }

    public void CreatAndSetOriginal()
    {
        // An empty list returns before clearing, so any rows already on screen are left in place.
        if (DataStorage.ListDuiHuanItemInfo.Count == 0)
        {
            UnityEngine.Debug.Log("WEB获取兑换奖项失败");
            return;
        }
        m_liItemHuaFeiDuiHuan.Clear();
        ClearItemList();
        for (int i = 0; i < DataStorage.ListDuiHuanItemInfo.Count; i++)
        {
            GameObject goNew = (GameObject)GameObject.Instantiate(m_goDuiHuanModel);
            goNew.transform.SetParent(m_goDuiHuanModel.transform.parent);
            goNew.transform.localScale = Vector3.one;
            goNew.SetActive(true);
            m_liGoLingquItem.Add(goNew);

            UIItemHuaFeiDuiHuanItem l_ui = Util.AddAnyComponent<UIItemHuaFeiDuiHuanItem>(goNew);
            m_liItemHuaFeiDuiHuan.Add(l_ui);
            // Rows get index i, a fixed 0 as id and a null callback. strVip must hold an integer
            // string for int.Parse to succeed.
            l_ui.Set(i, DataStorage.ListDuiHuanItemInfo[i].nPropID, DataStorage.ListDuiHuanItemInfo[i].nCount, DataStorage.ListDuiHuanItemInfo[i].nCost,
           DataStorage.ListDuiHuanItemInfo[i].strName, int.Parse(DataStorage.ListDuiHuanItemInfo[i].strVip), 0, DataStorage.ListDuiHuanItemInfo[i].nKucun, null);
                

        }
    }

    /// <summary>
    /// Same rebuild as CreatAndSetOriginal, but over ListLingQuItemInfo. Each row carries the entry
    /// ID and OnChooseCallBack, and 99999 takes the place where CreatAndSetOriginal passes nKucun.
    /// </summary>
    public void CreatAndSet()
    {

        if (DataStorage.ListLingQuItemInfo.Count == 0)
        {
            UnityEngine.Debug.Log("WEB获取领取奖项失败");
            return;
        }
        // Both lists are reset together, so UpdateExchangeItems only touches the new rows.
        m_liItemHuaFeiDuiHuan.Clear();

        ClearItemList();
        for (int i = 0; i < DataStorage.ListLingQuItemInfo.Count; i++)
        {
            GameObject goNew = (GameObject)GameObject.Instantiate(m_goDuiHuanModel);
            goNew.transform.SetParent(m_goDuiHuanModel.transform.parent);
            goNew.transform.localScale = Vector3.one;
            goNew.SetActive(true);
            m_liGoLingquItem.Add(goNew);

            UIItemHuaFeiDuiHuanItem l_ui = Util.AddAnyComponent<UIItemHuaFeiDuiHuanItem>(goNew);
            m_liItemHuaFeiDuiHuan.Add(l_ui);
            l_ui.Set(i, DataStorage.ListLingQuItemInfo[i].PropID, DataStorage.ListLingQuItemInfo[i].PropCount, DataStorage.ListLingQuItemInfo[i].RedPrice,
            DataStorage.ListLingQuItemInfo[i].Name, DataStorage.ListLingQuItemInfo[i].VIP, DataStorage.ListLingQuItemInfo[i].ID,99999, OnChooseCallBack);
        }
    }

    /// <summary>
    /// Rejects clicks that come less than m_fClickCD after the last accepted one. With the 0.5
    /// default, clicks at 10.0 and 10.3 seconds keep only the first, and a click at 10.6 is
    /// accepted. The timestamp is updated before the lookup, so a click with an unknown ID still
    /// uses up the slot.
    /// </summary>
    private void OnChooseCallBack(int nID)
    {
        if (Time.time - m_fLastClickTime < m_fClickCD)
            return;
        m_fLastClickTime = Time.time;

        bool bFind = false;
        GlobalDef.tagHuaFeiLingQuInfo HuaFeiInfo = new GlobalDef.tagHuaFeiLingQuInfo();
        // Linear search for the first entry whose ID equals nID; if none matches, the click is
        // ignored.
        for (int i = 0; i < DataStorage.ListLingQuItemInfo.Count; i++)
        {
            if (DataStorage.ListLingQuItemInfo[i].ID == nID)
            {
                HuaFeiInfo = DataStorage.ListLingQuItemInfo[i];
                bFind = true;
                break;
            }
        }
        if (!bFind) return; //找不到退出


        // Checks run in order: VIP, then balance, then the real-name step. The first one that
        // fails stops the claim.
        if (DataStorage.FishParamResult.nVipOrder < HuaFeiInfo.VIP)
        {
            UIPublicSmallTip.instance.AddMsg("您当前的vip等级不足以领取此奖品",EnSmallTipMsgType.Gold);
            return;
        }

        // A short balance opens a prompt. Agreeing calls RoomList3D.QuickLogonHuaFei only when the
        // current scene is the hall; otherwise nothing follows.
        if (GlobalUnits.s_gUserData.lRedPackage < HuaFeiInfo.RedPrice)
        {
            UIPublicPanelTipMore.instance.ShowWithBts("您的话费券不足，前往游戏获得更多话费券吧！",UIPublicPanelTipMore.EnBtnType.QianWang, UIPublicPanelTipMore.EnBtnType.BuL,
            (bool bFlag) =>
            {
                if (bFlag)
                {
                    if(GameScene.CheckScene(EnSceneBuildType.Hall))
                    {
                        RoomList3D.instance.QuickLogonHuaFei();
                    }
                }
            }, true);
            return;
        }

        // Only entries with a negative PropID can go through the real-name panel, and only when
        // SceneOnOffPayShiMing is on and AlreadyShiMingRenZheng is false.
        if (HuaFeiInfo.PropID < 0) {
            if (DataStorage.SceneOnOffPayShiMing && !DataStorage.AlreadyShiMingRenZheng) {
                UIPanelShiMingRenZheng.instance.Show(delegate (bool flag)
                {
                    if (flag) {
                        ExchageItems(HuaFeiInfo);
                    } else {
                        // Declining the real-name panel still leads to the claim unless
                        // IsForceRealName equals 1.
                        if (DataStorage.IsForceRealName == 1)
                            return;
                        ExchageItems(HuaFeiInfo);
                    }
                });
            } else {
                ExchageItems(HuaFeiInfo);
            }
        } else {
            ExchageItems(HuaFeiInfo);
        }
        
    }
    /// <summary>
    /// Fills the rich-text template by replacing XXX with RedPrice and YYY with Name; for example,
    /// RedPrice 50 puts 50 where XXX stood. The claim request is sent only when the confirm
    /// callback gets true.
    /// </summary>
    private void ExchageItems(GlobalDef.tagHuaFeiLingQuInfo HuaFeiInfo) {

        string CostStr = "<color=#002E6D><size=25>您确定消耗</size></color><color=#FF0802><size=25>XXX</size></color><color=#002E6D><size=25>话费券领取</size></color>【<color=#FF0802><size=25>YYY</size></color>】？";
        CostStr = CostStr.Replace("XXX", HuaFeiInfo.RedPrice + "");
        CostStr = CostStr.Replace("YYY", HuaFeiInfo.Name);


        UIPublicPanelTipMore.instance.ShowWithBts(CostStr,UIPublicPanelTipMore.EnBtnType.Sure, UIPublicPanelTipMore.EnBtnType.BuL,
            (bool bFlag) =>
            {
                if (bFlag)
                {
                    WebInterface.instance.HuaFeiLingQuResult(HuaFeiInfo.ID,
                        (string stritemLingQuResult) =>
                        {

                            ItemHuaFeiLingQuResult JsonLingQuResult = new ItemHuaFeiLingQuResult();
                            if (ReadJson.ReadItemLingQuResult(stritemLingQuResult, ref JsonLingQuResult))
                            {
                                // Result 100 opens UIPanelShouJiBangDing instead of granting
                                // anything, 10000 takes the success path, and any other code shows
                                // the reply's Message.
                                if (JsonLingQuResult.Result == 100)
                                {
                                    UIPanelShouJiBangDing.instance.ShowInfo();
                                }
                                else if (JsonLingQuResult.Result == 10000)
                                {
                                    DataeyeStatistic.Record("大厅-领奖-" + HuaFeiInfo.Name);
                                    UIPublicSmallTip.instance.AddMsg("领奖成功！详情可查看背包或领奖记录", EnSmallTipMsgType.Gold);
                                    // A negative PropID adds no prop locally, while the balance
                                    // prop is reduced by RedPrice on every success.
                                    if (HuaFeiInfo.PropID >= 0)
                                    {
                                        DataStorage.UpdateUserPropCount(HuaFeiInfo.PropID, HuaFeiInfo.PropCount);
                                    }
                                    DataStorage.UpdateUserPropCount(18, -HuaFeiInfo.RedPrice);// 话费券数量减少
                                    UIPlaza.instance.UpdateGoldAndDiamond();
                                    // After the local update, the gold and prop list are requested
                                    // from the server again.
                                    MsgHallDeal.instance.SendUpdateGold();
                                    MsgHallDeal.instance.SendGetUserPropList();
                                    
                                    // For a non-negative PropID the reward panel shows that prop
                                    // and count; otherwise it shows an item built from PropID and
                                    // RedPrice.
                                    if (HuaFeiInfo.PropID >= 0)
                                    {
                                        UIPublicPanelGetItem.instance.Set(Util.CreateAnPropItemInfo((uint)HuaFeiInfo.PropID, (uint)HuaFeiInfo.PropCount)).Show();
                                    }
                                    else
                                    {
                                        UIPublicPanelGetItem.instance.Set(Util.CreateAnPropCLItemInfo(HuaFeiInfo.PropID,HuaFeiInfo.RedPrice)).Show();
                                    }
                                    // Refreshes every current row in place rather than rebuilding
                                    // the list.
                                    UpdateExchangeItems();
                                }
                                else
                                {
                                    UIPublicPanelTip.instance.Show(JsonLingQuResult.Message, null, false);
                                }

                            }
                        },
                        (string sFailResult) =>
                        {
                            UIPublicPanelTip.instance.Show(sFailResult, null, false);
                        });
                }

            },true);
    }
    public void UpdateExchangeItems() {
        for (int i = 0; i < m_liItemHuaFeiDuiHuan.Count; i++) {
            m_liItemHuaFeiDuiHuan[i].UpdatePage();
        }
    }
    /// <summary>
    /// The Unity bool test skips rows already destroyed. Destroy is deferred to the end of the
    /// frame, and the list is emptied so the next build starts from zero.
    /// </summary>
    private void ClearItemList()
    {
        if (m_liGoLingquItem != null)
        {
            foreach (GameObject go in m_liGoLingquItem)
            {
                if (go)
                {
                    Destroy(go);
                }
            }
            m_liGoLingquItem.Clear();
        }
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        // Exit and background hide the panel. The record and detail buttons log a statistic and
        // open their own panels while this one stays open.
        if (btn == m_btnExit || btn == m_btnBlack)
        {
            Hide();
        }
        else if (btn == m_btnDuiHuanJiLu)
        {
            DataeyeStatistic.Record("大厅-话费兑换-兑换记录");
            UIPanelLingJiangJiLu.instance.ShowDetail();
        }
        else if (btn == m_btnDuiHuanXiangQing)
        {
            DataeyeStatistic.Record("大厅-直升礼包-兑换详情");
            UIPanelDuiHuanDescribe.instance.ShowDescribe();
        }
    }

    /// <summary>
    /// Public so other code can refresh the balance; while the panel is hidden, the text keeps its
    /// old value until the next Show.
    /// </summary>
    public void UpdataHuaFei()
    {
        if (ShowState)
        {
            m_txNowHuaFei.text = GlobalUnits.s_gUserData.lRedPackage.ToString();
        }
    }
}
