/*
 * Drives the hall's two rows of function buttons. Awake scans two child containers and reads each
 * button's enum type from the number after the first underscore in its object name. It attaches an
 * item script to each button and indexes it by type, and keeps the first row's active buttons in a
 * list that a periodic jump animation picks from. Clicks record a statistic string and open the
 * matching panel. Start registers the friend red-dot callback, runs the visibility checks (some of
 * which wait on web requests) and starts the animation timer, and later callers toggle buttons
 * through ShowFuncBtn1 and ShowFuncBtn2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ElveVia;


public class UIPanelFunction : MonoBehaviour
{
    private const string TAG = "UIPanelFunction-> ";
    /// <summary>
    /// Only the first Awake sets it, but every copy still builds its own button tables.
    /// </summary>
    public static UIPanelFunction instance;

    private Transform m_trPanelFuncBtns1;                                   //截图分享功能按钮
    private Transform m_trPanelFuncBtns2;                                   //功能按钮

    private Dictionary<EmFuncBtns1, UIItemFuncBtns1> m_dtyUIItemFuncBtns1 = new Dictionary<EmFuncBtns1, UIItemFuncBtns1>();
    /// <summary>
    /// Tracks which first-row buttons are visible. Awake seeds it from activeSelf, ShowFuncBtn1
    /// keeps it updated, and CheckPlayFuncBtns1Ani picks from it.
    /// </summary>
    private List<UIItemFuncBtns1> m_liShowedBtns1 = new List<UIItemFuncBtns1>();                                    //已经显示的的所有按钮
    private Dictionary<EmFuncBtns2, UIItemFuncBtns2> m_dtyUIItemFuncBtns2 = new Dictionary<EmFuncBtns2, UIItemFuncBtns2>();
    
    //截图分享功能按钮类型
    public enum EmFuncBtns1
    {
        /// <summary>
        /// Values start at 0 in declaration order and must match the numbers in the button object
        /// names. For example, a child named X_4 maps to MeiRi.
        /// </summary>
        Vip, YueKa, ShouChong, TeHui, MeiRi, TeHuiLiBao, Share
    }
    //功能按钮
    public enum EmFuncBtns2
    {
        /// <summary>
        /// Uses the same naming scheme as the first row, so a child named X_3 maps to Friend.
        /// </summary>
        Activity, ShangCheng, Ranking, Friend, Package, HuaFeiQuan, GongZhongHao, XinShouKa, SmallGame
    }


    //**************************************************

    private void Awake()
    {
        if (UIPanelFunction.instance == null)
        {
            UIPanelFunction.instance = this;
        }

        m_trPanelFuncBtns1 = transform.FindChild("PanelMain/PanelFuncBtns1");
        int nBtns1Count = m_trPanelFuncBtns1.childCount;
        for (int i = 0; i < nBtns1Count; i++)
        {
            GameObject goBtn = m_trPanelFuncBtns1.GetChild(i).gameObject;
            EmFuncBtns1 emBtnType;
            try
            {
                // The name is split on '_' and element 1 is parsed. A name with no underscore, or
                // with non-numeric text there, throws; the error is logged and the child is
                // skipped. Add below throws if two children map to the same type.
                emBtnType = (EmFuncBtns1)(int.Parse(goBtn.name.Split('_')[1]));
            }
            catch (Exception exec)
            {
                Debug.Log(TAG + exec);
                continue;
            }

            UIItemFuncBtns1 scBtn = Util.AddAnyComponent<UIItemFuncBtns1>(goBtn);
            scBtn.Set(emBtnType, OnClickFuncBtns1);
            m_dtyUIItemFuncBtns1.Add(emBtnType, scBtn);

            // Only buttons active at start-up are listed here; buttons hidden at start join the
            // list later through ShowFuncBtn1.
            if(goBtn.activeSelf)
            {
                m_liShowedBtns1.Add(scBtn);
            }
        }

        m_trPanelFuncBtns2 = transform.FindChild("PanelMain/PanelFuncBtns2");
        int nBtns2Count = m_trPanelFuncBtns2.childCount;
        for (int i = 0; i < nBtns2Count; i++)
        {
            GameObject goBtn = m_trPanelFuncBtns2.GetChild(i).gameObject;
            EmFuncBtns2 emBtnType;
            try
            {
                emBtnType = (EmFuncBtns2)(int.Parse(goBtn.name.Split('_')[1]));
            }
            catch (Exception exec)
            {
                Debug.Log(TAG + exec);
                continue;
            }

            UIItemFuncBtns2 scBtn = Util.AddAnyComponent<UIItemFuncBtns2>(goBtn);
            scBtn.Set(emBtnType, OnClickFuncBtns2);
            m_dtyUIItemFuncBtns2.Add(emBtnType, scBtn);
        }
    }

    private void Start()
    {
        // The friend panel reports whether there is anything new through this callback, which
        // toggles the dot on the Friend button.
        UIPanelFriend.instance.SetHaveNewCallBack(OnHaveNewCallBack);

        CheckTeHuiShow();
        CheckMeiRiLiBaoShow();
        CheckTeHuiLiBaoShow();
        CheckShowBtnGongZhongHao();
        
        // After a 5 s delay, and every 5 s after that, one shown first-row button is picked to
        // jump. The method is called by its name string, so renaming CheckPlayFuncBtns1Ani stops
        // the timer from finding it.
        InvokeRepeating("CheckPlayFuncBtns1Ani", 5, 5);
    }

    private void OnClickFuncBtns1(EmFuncBtns1 emFuncBtns1)
    {
        switch (emFuncBtns1)
        {
            case EmFuncBtns1.Vip:
                {
                    DataeyeStatistic.Record("大厅-主界面-贵族");
                    UIPanelVip2.instance.Show();
                }
                break;
            //月卡
            case EmFuncBtns1.YueKa:
                {
                    DataeyeStatistic.Record("大厅-主界面-月卡");
                    UIPanelYueKaGuiZu.instance.Show();
                }
                break;
            case EmFuncBtns1.ShouChong:
                {
                    DataeyeStatistic.Record("大厅-主界面-首冲礼包");
                    UIPanelShouChong.instance.Show();
                }
                break;
            case EmFuncBtns1.TeHui:
                {
                    DataeyeStatistic.Record("大厅-主界面-特惠");
                    UIPanelTeHui.instance.Show();
                }
                break;
            //每日礼包
            case EmFuncBtns1.MeiRi:
                {
                    DataeyeStatistic.Record("大厅-主界面-每日礼包");
                    UIPanelMeiRiLiBao.instance.Show();
                }
                break;
            //特惠礼包
            case EmFuncBtns1.TeHuiLiBao:
                {
                    DataeyeStatistic.Record("大厅-主界面-免费鱼币");
                    UIPanelTeHuiLiBao.instance.Show();
                }
                break;
            // Share records the same statistic string as TeHuiLiBao but opens the share-reward
            // panel.
            case EmFuncBtns1.Share:
                {
                    DataeyeStatistic.Record("大厅-主界面-免费鱼币");
                    UIPanelShareReward.instance.Show();
                }
                break;
            default:
                break;
        }
        return;
    }

    /// <summary>
    /// 点击功能按钮2
    /// 活动，商城，排行，好友，背包
    /// </summary>
    /// <param name="emFuncBtns"></param>
    private void OnClickFuncBtns2(EmFuncBtns2 emFuncBtns2)
    {
        switch (emFuncBtns2)
        {
            //活动
            case EmFuncBtns2.Activity:
                {
                    DataeyeStatistic.Record("大厅-主界面-活动");
                    UIPanelActivity.instance.Show();
                }
                break;
            //商城
            case EmFuncBtns2.ShangCheng:
                {
                    DataeyeStatistic.Record("大厅-主界面-商城");
                    
                    // If every paid TeHui gift pack is already bought, the shop opens on diamonds.
                    // Otherwise the gift-pack panel opens, and SetHideCallBack registers opening
                    // the shop on gold.
                    if (DataStorage.IsGetAllPayedTeHuiLiBao())
                    {
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
                    }
                    else
                    {
                        UIPanelTeHuiLiBao.instance.Show();
                        UIPanelTeHuiLiBao.instance.SetHideCallBack(0, () => 
                        {
                            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
                        });
                    }

                }
                break;
            //排行
            case EmFuncBtns2.Ranking:
                {
                    DataeyeStatistic.Record("大厅-主界面-排行");
                    UIPanelRankingList.instance.Show();
                }
                break;
            //好友
            case EmFuncBtns2.Friend:
                {
                    DataeyeStatistic.Record("大厅-主界面-好友");
                    UIPanelFriend.instance.Show();
                }
                break;
            case EmFuncBtns2.Package:
                {
                    DataeyeStatistic.Record("大厅-主界面-背包");
                    //背包
                    UIPanelPersonPackage.instance.Show();
                }
                break;
            //新手卡
            case EmFuncBtns2.XinShouKa:
                {
                    // XinShouKa and SmallGame only record the statistic and open no panel.
                    DataeyeStatistic.Record("大厅-主界面-新手卡");
                }
                break;
            //话费券
            case EmFuncBtns2.HuaFeiQuan:
                {
                    DataeyeStatistic.Record("大厅-主界面-领奖");
                    UIPanelHuanFeiDuiHuan.instance.Show();
                }
                break;
            case EmFuncBtns2.GongZhongHao:
                {
                    DataeyeStatistic.Record("大厅-主界面-公众号");
                    UIPanelGongZhongHao.instance.Show();
                }
                break;
            case EmFuncBtns2.SmallGame:
                {
                    DataeyeStatistic.Record("大厅-主界面-小游戏");
                }
                break;
        }
    }



    /// <summary>
    /// 检查并显示关注公众号按钮
    /// </summary>
    public void CheckShowBtnGongZhongHao()
    {
        bool bShow = false;
        // Channel version 1 hides the button, and any other value shows it.
        if (Constant.s_nQudaoVersion == 1)
        {
            bShow = false;
        }
        else
        {
            bShow = true;
        }
        ShowFuncBtn2(EmFuncBtns2.GongZhongHao, bShow);
    }


    private void OnHaveNewCallBack(bool bHaveNew)
    {
        ShowFriendDot(bHaveNew);
    }

    /// <summary>
    /// 显示好友按钮红点
    /// </summary>
    /// <param name="bShow"></param>
    private void ShowFriendDot(bool bShow)
    {
        if(m_dtyUIItemFuncBtns2.ContainsKey(EmFuncBtns2.Friend))
        {
            m_dtyUIItemFuncBtns2[EmFuncBtns2.Friend].ShowDot(bShow);
        }
    }

    //截屏
    public void ShowButtonShare(bool bShow)
    {
        if (Constant.s_nQudaoVersion == 1)//单机开光本
        {
            return;
        }
    }

    /// <summary>
    /// 显示或隐藏特惠按钮
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowBtnTeHui(bool bShow)
    {
        ShowFuncBtn1(EmFuncBtns1.TeHui, bShow);
    }
    /// <summary>
    /// 显示或隐藏特惠礼包按钮
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowBtnTeHuiLiBao(bool bShow)
    {
        ShowFuncBtn1(EmFuncBtns1.TeHuiLiBao, bShow);
    }

    public void ShowBtnMeiRi(bool bShow)
    {
        ShowFuncBtn1(EmFuncBtns1.MeiRi, bShow);
    }

    /// <summary>
    /// 显示或隐藏功能按钮1
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowFuncBtn1(EmFuncBtns1 emFuncBtns1, bool bShow)
    {
        if(m_dtyUIItemFuncBtns1 != null && m_dtyUIItemFuncBtns1.ContainsKey(emFuncBtns1))
        {
            UIItemFuncBtns1 scItem = m_dtyUIItemFuncBtns1[emFuncBtns1];
            // Comparing a Unity object with false uses its bool conversion, which is false for
            // null or destroyed objects, so those cases return without touching the list.
            if(scItem == false || scItem.gameObject == false)
            {
                return;
            }

            // The shown list stays free of duplicates: an entry is added only if missing and
            // removed only if present.
            scItem.Show(bShow);
            if (bShow)
            {
                if (!m_liShowedBtns1.Contains(scItem))
                {
                    m_liShowedBtns1.Add(scItem);
                }
            }
            else
            {
                if (m_liShowedBtns1.Contains(scItem))
                {
                    m_liShowedBtns1.Remove(scItem);
                }
            }
        }
    }

    /// <summary>
    /// 显示或隐藏功能按钮
    /// </summary>
    /// <param name="emFuncBtns"></param>
    /// <param name="bShow"></param>
    public void ShowFuncBtn2(EmFuncBtns2 emFuncBtns, bool bShow)
    {
        if(m_dtyUIItemFuncBtns2 != null && m_dtyUIItemFuncBtns2.ContainsKey(emFuncBtns))
        {
            UIItemFuncBtns2 scItem = m_dtyUIItemFuncBtns2[emFuncBtns];
            if (scItem == false || scItem.gameObject == false)
            {
                return;
            }

            // Unlike ShowFuncBtn1, this toggles the GameObject directly and keeps no shown list,
            // so second-row buttons never jump.
            if(scItem.gameObject.activeSelf != bShow)
            {
                scItem.gameObject.SetActive(bShow);
            }
        }
    }

    /// <summary>
    /// 检查并播放功能按钮动画
    /// </summary>
    private void CheckPlayFuncBtns1Ani()
    {
        if(m_liShowedBtns1 != null && m_liShowedBtns1.Count > 0)
        {
            // Random.Range with ints excludes the max, so for 3 shown buttons nIndex is 0, 1 or 2.
            // The bool test skips an entry whose object has been destroyed.
            int nIndex = UnityEngine.Random.Range(0, m_liShowedBtns1.Count);
            if(m_liShowedBtns1[nIndex])
            {
                m_liShowedBtns1[nIndex].PlayAniJump();//播放动画
            }
        }
    }

    /// <summary>
    /// 检查显示或隐藏特惠按钮
    /// </summary>
    private void CheckTeHuiShow()
    {
        // Hidden first so the button stays off while the pay list loads, and it stays off if the
        // load fails.
        ShowBtnTeHui(false);

        //请求支付数据
        if (DataStorage.HasGotPayList)
        {
            //已支付特惠礼包无法显示
            ShowBtnTeHui(!DataStorage.GetPayedTeHui(DataStorage.TeHuiPrice));
        }
        else
        {
            // After the first success the pay list is cached in DataStorage, so later calls answer
            // at once. The success path also refreshes the shop's paid state and reruns the
            // daily-pack check, which reads the same paid data.
            WebInterface.instance.GetPayList((string sSucResult) =>
            {
                WebPayList payList = new WebPayList();

                // If the response does not parse, nothing is stored and the button stays hidden.
                if(ReadJson.ReadObj<WebPayList>(sSucResult, ref payList))
                {
                    DataStorage.PayList = payList.Data;
                    DataStorage.HasGotPayList = true;

                    //已支付特惠礼包无法显示
                    ShowBtnTeHui(!DataStorage.GetPayedTeHui(DataStorage.TeHuiPrice));

                    UIPanelShangCheng.instance.UpdataPayedState(); //返回支付状态
                    CheckMeiRiLiBaoShow();
                }
            },
            (string sFailResult) =>
            {
                ShowBtnTeHui(false);
            });
        }
    }

    /// <summary>
    /// 检查并显示特惠礼包按钮
    /// </summary>
    public void CheckTeHuiLiBaoShow()
    {
        // Hidden first, so the button shows only after a successful reply.
        ShowBtnTeHuiLiBao(false);
        WebInterface.instance.GetTeHuiLiBaoInfo(strGetTeHuiLiBaoInfo =>
        {
            TeHuiLiBaoInfo teHuiLiBaoInfo = new TeHuiLiBaoInfo();
            if (ReadJson.ReadTeHuiLiBaoInfo(strGetTeHuiLiBaoInfo, ref teHuiLiBaoInfo))
            {
                // Only a Result of 10000 leads to the visibility check. Any other result shows the
                // returned Message in a public tip, and parse failures do nothing.
                if (teHuiLiBaoInfo.Result == 10000)
                {
                    ShowBtnTeHuiLiBao(!DataStorage.IsGetAllPayedTeHuiLiBao());
                }
                else
                {
                    UIPublicPanelTip.instance.Show(teHuiLiBaoInfo.Message);
                }
            }

        },
        sFailResult =>
        {
            // A failed request shows the failure text as a small tip and leaves the button hidden.
            UIPublicSmallTip.instance.AddMsg(sFailResult, 0);
        });
    }

    /// <summary>
    /// 检查特惠是否显示
    /// </summary>
    /// <returns></returns>
    public bool CheckIfTeHuiShowed()
    {
        if(m_dtyUIItemFuncBtns1.ContainsKey(EmFuncBtns1.TeHui))
        {
            UIItemFuncBtns1 scItem = m_dtyUIItemFuncBtns1[EmFuncBtns1.TeHui];
            if (scItem.gameObject)
            {
                // Reads activeSelf, so a button under an inactive parent still counts as shown.
                return scItem.gameObject.activeSelf;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查按钮是否显示
    /// </summary>
    /// <returns></returns>
    public bool CheckIfBtnShowed(EmFuncBtns1 enBtn)
    {
        if (m_dtyUIItemFuncBtns1.ContainsKey(enBtn))
        {
            UIItemFuncBtns1 scItem = m_dtyUIItemFuncBtns1[enBtn];
            if (scItem.gameObject)
            {
                // Same rule as CheckIfTeHuiShowed but for any first-row type; a type with no
                // button returns false.
                return scItem.gameObject.activeSelf;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查并显示每日礼包按钮
    /// </summary>
    public void CheckMeiRiLiBaoShow()
    {
        //是否已经购买了特惠礼包
        if(!DataStorage.GetPayedTeHui(DataStorage.TeHuiPrice))
        {
            // Players who have not bought the TeHui pack return here without any change to the
            // button.
            return;
        }

        DataStorage.GetMeiRiLiBaoPayed((WebMeiRiLiBaoPayList webPayList) =>
        {
            if (webPayList.Data != null)
            {
                // This check only ever shows the button, never hides it, and a non-null Data is
                // enough to show it.
                ShowFuncBtn1(EmFuncBtns1.MeiRi, true);
            }
        });
    }
}
