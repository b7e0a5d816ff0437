/*
 * Fills one row of a claim-history list from a record. It shows the record's name and add time,
 * and turns its state code into a label through a fixed table. It also looks up the record's gid
 * in the shared DataStorage item table to get a prop id, cost and count. Those values pick the
 * icon and count text with the same key order the exchange entry uses: "prop_cost" in two
 * dictionaries, then the bare prop id. CheckInit runs only once, so Set can fill the same row
 * again.
 */
using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间


/// <summary>
/// UIItemHuaFeiLingQuJiLuItem :物品类
/// 描    述:话费兑换记录内容类
/// </summary>
public class UIItemHuaFeiLingQuJiLuItem : MonoBehaviour
{
    /// <summary> 体道具ID </summary>
    private int m_nPropID = -3;

    /// <summary> 体道具花费数量 </summary>
    private int m_nPropCost;

    /// <summary> 图标 物品 </summary>
    private Image m_imgIcon;

    /// <summary> 数量 物品 </summary>
    private Text m_txCount;
    
    /// <summary> 名称 物品 </summary>
    private Text m_txName;

    /// <summary> 状态 </summary>
    private Text m_txState;

    /// <summary> 添加时间 </summary>
    private Text m_txAddtime;

    /// <summary> 是否 初始化 </summary>
    private bool m_bInited = false;    

    /// <summary> 状态容器 </summary>
    Dictionary<int, string> m_dicState = new Dictionary<int, string>();

    /// <summary> 检测 是否初始化 </summary>
    void CheckInit()
    {
        if (m_bInited) return;
        // The flag is set before the table is filled; a second fill would make Dictionary.Add
        // throw on the duplicate keys.
        m_bInited = true;

        // 图标
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        
        // 体道具数量
        m_txCount = transform.FindChild("TextPropCount").GetComponent<Text>();

        // 礼物名称
        m_txName = transform.FindChild("TextName").GetComponent<Text>();

        // 添加时间
        m_txAddtime = transform.FindChild("TextAddTime").GetComponent<Text>();

        // 状态
        m_txState = transform.FindChild("TextState").GetComponent<Text>();

        // Codes 0 and 1 map to the same label.
        m_dicState.Add(0, "已领取");
        m_dicState.Add(1, "已领取");
        m_dicState.Add(2, "已发货");
        m_dicState.Add(3, "未发货");
        m_dicState.Add(4, "已过期");
        m_dicState.Add(5, "领取失败");
    }


    /// <summary>
    ///  公开方法:设置礼物信息
    /// </summary>
    /// <param name="tagHuaFeiLingQuJiLuInfo">话费领取记录信息</param>
    public void Set(GlobalDef.tagHuaFeiLingQuJiLuInfo tagHuaFeiLingQuJiLuInfo)
    {
        // 检测 
        CheckInit();

        // 赋值
        m_txName.text = tagHuaFeiLingQuJiLuInfo.Name;
        
        m_txAddtime.text = tagHuaFeiLingQuJiLuInfo.AddTime;

        int _nState = tagHuaFeiLingQuJiLuInfo.State;
        // Any code outside 0 to 5, negatives included, shows the fallback text.
        if (m_dicState.ContainsKey(_nState))
        {
            m_txState.text = m_dicState[_nState];
        }
        else
        {
            m_txState.text = "状态未知，详情请联系客服";
        }

        // A record whose gid is missing from the item table, or an empty table, takes the else
        // branch and gets no icon.
        if (DataStorage.s_arrdicLingQuItemInfo.Count > 0 && 
            DataStorage.s_arrdicLingQuItemInfo.ContainsKey(tagHuaFeiLingQuJiLuInfo.gid))
        {
            m_nPropID = DataStorage.s_arrdicLingQuItemInfo[tagHuaFeiLingQuJiLuInfo.gid].nPropID;
            m_nPropCost= DataStorage.s_arrdicLingQuItemInfo[tagHuaFeiLingQuJiLuInfo.gid].nCost;

            // The two "prop_cost" dictionaries always show a count of "x1". Only the general prop
            // branch uses the stored count, so nCount 5 shows "x5".
            if (AssetsLoadCtr.s_dtyLingQuHuaFeiSp.ContainsKey(m_nPropID.ToString() + "_" + m_nPropCost.ToString()))
            {
                m_txCount.text = "x1";
                Util.MatchingSpriteFromDty(m_imgIcon, (m_nPropID.ToString() + "_" + m_nPropCost.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuHuaFeiSp, true);
            }
            else if (AssetsLoadCtr.s_dtyLingQuJingDongSp.ContainsKey(m_nPropID.ToString() + "_" + m_nPropCost.ToString()))
            {
                m_txCount.text = "x1";
                Util.MatchingSpriteFromDty(m_imgIcon, (m_nPropID.ToString() + "_" + m_nPropCost.ToString()).ToString(), AssetsLoadCtr.s_dtyLingQuJingDongSp, true);
            }
            else if (AssetsLoadCtr.s_dtyPropIconSp.ContainsKey(m_nPropID.ToString()))
            {
                m_txCount.text = "x" + DataStorage.s_arrdicLingQuItemInfo[tagHuaFeiLingQuJiLuInfo.gid].nCount;
                Util.MatchingSpriteFromDty(m_imgIcon, m_nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);
            }
            else
            {
                // No dictionary matched, so both the count text and the icon are left as they
                // were.
                Debug.Log("显示默认的");
            }  
        }
        else
        {
            // The icon is hidden, and the count text is not touched in this branch.
            m_imgIcon.gameObject.SetActive(false);
        }
    }
	
}
