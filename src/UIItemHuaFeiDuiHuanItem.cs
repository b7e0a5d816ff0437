/*
 * Drives one entry in an exchange list. Set stores the entry's ids, cost, VIP requirement, stock
 * and a selection callback. It resolves child widgets once through CheckInit, maps the prop id to
 * an exchange category and picks an icon from one of three sprite dictionaries. It then calls
 * UpdatePage, which shows the exchangeable marker when both the player's VIP level and red-packet
 * balance meet the stored requirements. UpdatePage is public, so it can be called again to refresh
 * after those global values change. Clicking the exchange button plays the key sound and hands the
 * entry's gid to the callback.
 */
using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine;                          // Unity引擎的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间

/// <summary>
/// 话费兑换-物品 脚本类
/// </summary>
public class UIItemHuaFeiDuiHuanItem: MonoBehaviour
{

    /// <summary>
    /// Members take 0 to 5 in declaration order; Set picks one from the prop id.
    /// </summary>
    enum EmExchangeType
    {
        HuaFei,             // 话费兑换
        JingDong,           // 京东兑换
        Glod,               // 金币兑换
        Diamond,            // 钻石兑换
        Yulei,              // 鱼雷兑换
        Other,              // 其他兑换
        /// <summary>
        /// Fixed at 99, so the values jump from Other (5) to HongBao (99).
        /// </summary>
        HongBao = 99,
    }

    /// <summary> 道具ID </summary>
    private int m_nPropID = -3;

    /// <summary> 物品名称 </summary>
    private string m_strName=string.Empty;

    /// <summary> 库存 </summary>
    private int m_nKuCun = 99;

    /// <summary> 兑换物品类型 </summary>
    private EmExchangeType m_nExchangeType;

    /// <summary> 图标 物品 </summary>
    private Image m_imgIcon;

    /// <summary> 名称 物品 </summary>
    private Text m_txName;

    /// <summary> 花费的话费 </summary>
    private Text m_txCost;

    /// <summary> VIP文本 </summary>
    private Text m_txVip;

    /// <summary> 是否 初始化 </summary>
    private  bool m_bInited = false;

    /// <summary> 可兑换标志  </summary>
    private  GameObject m_goKeDuiHuan;

    /// <summary> 库存不足文本 </summary>
    private GameObject m_goKuCunBuZu;

    /// <summary> 兑换按钮 </summary>
    private Button m_btnDuiHuan;

    /// <summary> 花费 </summary>
    private int m_nCost;   

    /// <summary> 物品ID</summary>
    private int m_nGid; 
   
    /// <summary> 物品数量 </summary>
    private int  m_nPropCount;

    /// <summary> 花费的VIP </summary>
    private int  m_nNeedVip;

    /// <summary> 选中回调  </summary>
    System.Action<int> AcChooseCallBack;

    /// <summary> 检测 是否初始化 </summary>
    void CheckInit()
    {
        // One-time guard that keeps child lookups and listener registration from repeating.
        // Without it, every Set call would add another onClick listener, and one click would
        // invoke the callback several times.
        if (m_bInited) return;
        m_bInited = true;

        // 图标
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();

        // 物品名称
        m_txName = transform.FindChild("TextName").GetComponent<Text>();
       
        // 花费 
        m_txCost = transform.FindChild("TextCost").GetComponent<Text>();

        // VIP
        m_txVip = transform.FindChild("TextVip").GetComponent<Text>();
        // The VIP text starts hidden; Set switches it on only for a positive VIP requirement.
        m_txVip.gameObject.SetActive(false);
      
        // 可兑换 标志
        m_goKeDuiHuan = transform.FindChild("ImageKeDuiHuan").gameObject;

        // 库存不足 文本
        m_goKuCunBuZu = transform.FindChild("TextKuCunBuZu").gameObject;

        // 兑换按钮
        m_btnDuiHuan = transform.FindChild("ButtonLingQu").GetComponent<Button>();
        // The lambda passes the button itself so Onclick can tell which button fired by comparing
        // references.
        m_btnDuiHuan.onClick.AddListener(() => { Onclick(m_btnDuiHuan); });

        // The marker, shortage text and cost text start hidden until UpdatePage decides what to
        // show.
        m_goKeDuiHuan.SetActive(false);
        m_goKuCunBuZu.SetActive(false);
        m_txCost.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="nItemID">物品ID</param>
    /// <param name="nPropID">体道具ID</param>
    /// <param name="nCount">物品道具数量</param>
    /// <param name="nCost">花费的话费数</param>
    /// <param name="nVip">需要VIP</param>
    /// <param name="strName">兑换物品的名称</param>
    /// <param name="ngid">Gid</param>
    /// <param name="nKucun">库存</param>
    /// <param name="AcChooseCallBack">兑换回调函数</param>
    public void Set(int nItemID,int nPropID,int nCount,int nCost,string strName,int nVip, int ngid, int nKucun, System.Action<int> AcChooseCallBack)
    {
        // 检测 
        CheckInit();
        // Each Set call replaces the previously stored callback.
        this.AcChooseCallBack = AcChooseCallBack;

        // 赋值
        m_nPropID = nPropID;
        m_nPropCount = nCount;

        // Mapping examples: 0 gives Glod and 1 gives Diamond. 9 to 13 and 15 give Yulei, while 14
        // falls through to Other. -1 gives HuaFei, -2 JingDong and -3 HongBao; any other id gives
        // Other.
        switch (nPropID)
        {
            case 0:
                m_nExchangeType = EmExchangeType.Glod;
                break;
            case 1:
                m_nExchangeType = EmExchangeType.Diamond;
                break;
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 15:
                m_nExchangeType = EmExchangeType.Yulei;
                break;
            case -1:
                m_nExchangeType = EmExchangeType.HuaFei;
                break;
            case -2:
                m_nExchangeType = EmExchangeType.JingDong;
                break;
            case -3:
                m_nExchangeType = EmExchangeType.HongBao;
                break;
            default:
                m_nExchangeType = EmExchangeType.Other;
                break;
        }

        m_nGid = ngid;
        m_nCost = nCost;
        m_strName = strName;
        m_nKuCun = nKucun;
        m_txName.text = strName;
        m_nNeedVip = nVip;
        // Only a requirement above zero shows the text. For example, nVip 3 replaces the XXX
        // placeholder to give "VIP3以上可领取".
        if (0 < nVip)
        {
            m_txVip.text = "VIPXXX以上可领取".Replace("XXX", nVip.ToString());
            m_txVip.gameObject.SetActive(true);
        }
        m_txCost.text = nCost.ToString();

        
        // The icon key is "propId_cost", so nPropID -1 with nCost 50 gives "-1_50". That key is
        // tried first in the HuaFei dictionary and then in the JingDong one. Only after both miss
        // is the bare prop id looked up in the general prop icon dictionary, with the last
        // argument false.
        if (AssetsLoadCtr.s_dtyLingQuHuaFeiSp.ContainsKey(nPropID.ToString() + "_" + nCost.ToString()))
        {
            Util.MatchingSpriteFromDty(m_imgIcon, (nPropID.ToString() + "_" + nCost.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuHuaFeiSp, true); 
        }
        else if (AssetsLoadCtr.s_dtyLingQuJingDongSp.ContainsKey(nPropID.ToString() + "_" + nCost.ToString()))
        {
            Util.MatchingSpriteFromDty(m_imgIcon, (nPropID.ToString() + "_" + nCost.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuJingDongSp, true); 
        }
        else if (AssetsLoadCtr.s_dtyPropIconSp.ContainsKey(nPropID.ToString()))
        {
            Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
        }
        else
        {
            // No dictionary matched, so the Image keeps whatever sprite it already had.
            Debug.Log("显示默认的");
        }    
        
        // Runs last because it reads m_nNeedVip and m_nCost, which are assigned above.
        UpdatePage();
    }

    /// <summary> 更新界面 </summary>
    public void UpdatePage()
    {
        // Both limits are inclusive and both must hold. With a VIP requirement of 2 and a cost of
        // 100, a VIP 3 player holding 80 fails and the marker stays hidden; holding exactly 100
        // passes.
        if (DataStorage.FishParamResult.nVipOrder >= m_nNeedVip && GlobalUnits.s_gUserData.lRedPackage >= m_nCost)
        {
            m_goKeDuiHuan.SetActive(true);
        }
        else
        {
            m_goKeDuiHuan.SetActive(false);
        }
        // On every refresh the shortage text is switched off and the cost text, hidden in
        // CheckInit, is made visible.
        m_goKuCunBuZu.SetActive(false);
        m_txCost.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击面板时调用
    /// </summary>
    /// <param name="btn"></param>
    void Onclick(Button btn)
    {
        // 播放按键音效
        AudioCtr.instance.PlayKeySound();
        // Identity check against the one button wired in CheckInit.
        if (btn == m_btnDuiHuan)
        {
            if (null != AcChooseCallBack)
            {
                // Passes the gid rather than the prop id; with no callback set, a click only plays
                // the sound.
                AcChooseCallBack(m_nGid);
            }
            return;
        }
    }

}
