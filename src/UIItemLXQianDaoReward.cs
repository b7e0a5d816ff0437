/*
 * Drives a consecutive sign-in reward tile. Sets writes the day label and moves the reward panel
 * depending on the reward count. It then clones the hidden template row once per reward, scaling
 * the clones down when there is more than one. ChangeGetState picks the background sprite from the
 * state's numeric value and switches the box image, covered image and day-outline colour.
 * CheckInit runs from Awake and from both public methods, so the order of calls does not matter
 * for setup.
 */
using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间

public class UIItemLXQianDaoReward: MonoBehaviour 
{
    /// <summary> 连续签到奖励状态枚举 </summary>
    public enum EmGetState
    {
        /// <summary>
        /// The order matters: ChangeGetState uses the int value as a sprite key, so GOT gives "0",
        /// WAITTOGET "1" and NOTGET "2". Reordering these members changes which background is
        /// shown.
        /// </summary>
        GOT,          // 领取
        WAITTOGET,    // 等待领取
        NOTGET,       // 未领取
    }

    /// <summary> 是否 初始化 </summary>
    private  bool m_bInited = false;

    /// <summary> 是否 为多个奖励 </summary>
	private bool m_bIsMulti;

    /// <summary> 连续奖励状态牌  </summary>
    private GameObject m_goImageBox;

    /// <summary> 已经领取奖励状态牌  </summary>
    private GameObject m_goImageGot;
    
    /// <summary> 签到第几天 </summary>
    private Text m_txDay;

    /// <summary> 描边 </summary>
    private Outline m_OLColor;

    /// <summary> 背景  </summary>
    private Image m_imgGotBg;

    /// <summary> 奖励物品图标 面板 </summary>
    private RectTransform m_rtrRewardPanel;

    /// <summary> 物品 </summary>
    private GameObject m_goItem;

    /// <summary> 领取状态 </summary>
    private EmGetState m_emGetState = EmGetState.NOTGET;

    /// <summary> Awake </summary>
    void Awake()
    {
        // 检测 
        CheckInit();
    }
    
    /// <summary> 检测 是否初始化 </summary>
    void CheckInit()
    {
        if (m_bInited) return;
        // The guard keeps the child lookups from repeating when the public methods call CheckInit.
        m_bInited = true;

        // 奖励状态图 盒子
        m_goImageBox = transform.FindChild("ImageBox").gameObject;
        
        // 奖励状态图 已领取
        m_goImageGot = transform.FindChild("PanelCover").gameObject;

        // 第几天
        m_txDay = transform.FindChild("TextDay").GetComponent<Text>();

        // 描边
        m_OLColor = transform.FindChild("TextDay").GetComponent<Outline>();

        // 第几天 背景
        m_imgGotBg = transform.FindChild("ImageGotBg").GetComponent<Image>();
        
        // 奖励物品 图标面板
        m_rtrRewardPanel = transform.FindChild("PanelMultiRewards").GetComponent<RectTransform>();

       // 物品
        m_goItem = m_rtrRewardPanel.FindChild("Item").gameObject;
        // The template stays inactive; Sets activates only its clones.
        m_goItem.SetActive(false);
    }

    /// <summary>
    /// 公开方法:设置
    /// </summary>
    /// <param name="uDay">天数</param>
    /// <param name="lists">道具物品属性</param>
    public void Sets(uint uDay, List<GlobalDef.tagPropItemInfo> lists,EmGetState emGetState)
    {
        // 检测 
        CheckInit();

        // 赋值
        m_bIsMulti = lists.Count > 1;   // 如果物品大于1  物品设为多个
        // For example, uDay 7 gives "第7天".
        m_txDay.text = "第" + uDay + "天";

        Vector2 _v2Pos = m_rtrRewardPanel.anchoredPosition;
        // The panel sits at y 20 for exactly two rewards and at 30 for any other count, including
        // zero, one or three.
        _v2Pos.y = (lists.Count == 2) ? 20 : 30;
        m_rtrRewardPanel.anchoredPosition = _v2Pos;

        // 设置奖励物品
        for (int i = 0; i < lists.Count; i++)
        {
            GameObject goItem = GameObject.Instantiate(m_goItem);
            goItem.transform.SetParent(m_rtrRewardPanel);

            // 如果 为多个物品
            if (true == m_bIsMulti)
            {
                // With several rewards, clones shrink to 0.75; a single reward uses scale one.
                // Setting the scale here also undoes any change SetParent makes to it.
                goItem.transform.GetComponent<RectTransform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);

            }
            else
            {
                goItem.transform.GetComponent<RectTransform>().localScale = Vector3.one;
            }

            // The count shows as a bare number, without the "x" prefix the cumulative chest uses.
            goItem.transform.FindChild("TextCount").GetComponent<Text>().text = lists[i].dwCount.ToString();
            Util.MatchingSpriteFromDty(goItem.transform.FindChild("ImageProd").GetComponent<Image>(), lists[i].dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
            goItem.SetActive(true);
        }

        // 修改领取状态
        ChangeGetState(emGetState);
    }

    /// <summary>
    /// 公开方法:修改领取状态
    /// </summary>
    /// <param name="emGetState"></param>
    public void ChangeGetState(EmGetState emGetState)
    {
        CheckInit();
        // The background key comes from the enum value, as described at the enum.
        m_emGetState = emGetState;

        // 改变背景
        Util.MatchingSpriteFromDty(m_imgGotBg, ((int)emGetState).ToString(), AssetsLoadCtr.s_dtyLianXuLoginRewardBgSp);

        switch (emGetState)
        {
            // 已领取
            case EmGetState.GOT:
                // GOT shows the covered image and hides the box. WAITTOGET shows the box, and
                // NOTGET hides both; each state also sets its own outline colour.
                m_goImageBox.SetActive(false);
                m_goImageGot.SetActive(true);
                m_OLColor.effectColor = new Color(0.216f, 0.545f, 0.882f);
                break;
            // 等待领取
            case EmGetState.WAITTOGET:
                m_goImageBox.SetActive(true);
                m_goImageGot.SetActive(false);
                m_OLColor.effectColor = new Color(0.114f, 0.643f, 0.086f);
                break;
            // 未领取
            case EmGetState.NOTGET:
                m_goImageBox.SetActive(false);
                m_goImageGot.SetActive(false);
                m_OLColor.effectColor = new Color(0.882f, 0.341f, 0.216f);
                break;
        }
    }
}
