/*
 * Drives a cumulative sign-in reward chest. Sets picks the chest sprite by key and draws the day
 * number through ChildList. It sizes the popup to the number of rewards and clones the hidden
 * template row once per reward, then applies the given state through ChangeGetState. The state
 * controls both looks and clicks: NOTGET disables the chest, WAITTOGET sends a claim request for
 * m_nUday, and GOT toggles the reward popup, which hides itself after 3 seconds. CheckInit runs
 * from Awake and again from each public method, so Sets and ChangeGetState also work if called
 * before Awake.
 */
using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间


/// <summary>
/// UIItemLJQianDaoReward:物品类
/// 描    述:累计签到奖励物品类
/// </summary>
public class UIItemLJQianDaoReward : MonoBehaviour
{
    /// <summary> 累计签到奖励状态枚举 </summary>
    public enum EmGetState
    {
        GOT,           // 已领取
        WAITTOGET,     // 等待领取
        NOTGET,        // 未领取
    }

    /// <summary> 是否 初始化 </summary>
    private  bool m_bInited = false;

    /// <summary> 生成宝箱 </summary>
	private Image m_imgBaoXiang;

    /// <summary> 宝箱 </summary>
    private GameObject m_goBaoXiang;

    /// <summary> 第几天 </summary>
    [HideInInspector] public uint m_nUday;

     /// <summary> 光效 </summary>
    private GameObject m_goImageShanGuang;
    
    /// <summary> 签到天数 </summary>
    private ChildList m_clDayNum;
    
    /// <summary> 领取状态图 </summary>
    private GameObject m_goGotBg;

    /// <summary> 弹出面板 </summary>
    private Transform m_trRewardPanel;

    /// <summary> item </summary>
    private GameObject m_goItem;

    /// <summary> 弹出面板背景 </summary>
    private GameObject m_goWindowBG;    
    
    /// <summary> 领取状态 </summary>
    private EmGetState m_emGotState = EmGetState.NOTGET;

    /// <summary> Awake </summary>
    void Awake()
    {
        // 检测 
        CheckInit();
    }
    
    /// <summary> 检测 是否初始化 </summary>
    void CheckInit()
    {
        // The one-time guard also keeps OnClick from being added to the chest's trigger more than
        // once.
        if (m_bInited) return;
        m_bInited = true;


        //光效
        m_goImageShanGuang = transform.FindChild("ImageShanGuang").gameObject;
        // The glow stays hidden unless the state is WAITTOGET.
        m_goImageShanGuang.SetActive(false);

        // 宝箱
        m_goBaoXiang = transform.FindChild("ButtonBaoXiang").gameObject;
        // The handler receives the clicked GameObject, which OnClick compares against the chest.
        CustomEventTrigger.Get(m_goBaoXiang, 0.2f).onClick += OnClick;
        m_imgBaoXiang = m_goBaoXiang.GetComponent<Image>();
        
        // 天数
        m_clDayNum = transform.FindChild("PanelDayNum").GetComponent<ChildList>();

        // 领取背景图
        m_goGotBg = transform.FindChild("ImageGot").gameObject;
        m_goGotBg.SetActive(false);

        // 弹出面板
        m_goWindowBG = transform.FindChild("PanelPop").gameObject;
        m_goWindowBG.SetActive(false);

        // 弹出面板位置
        m_trRewardPanel = m_goWindowBG.transform.FindChild("PanelMultiRewards");
        // The template row stays inactive; Sets activates only the clones, so the template itself
        // is never shown.
        m_goItem = m_trRewardPanel.FindChild("Item").gameObject;
        m_goItem.SetActive(false);
    }

    /// <summary>
    /// 点击面板时调用
    /// </summary>
    /// <param name="btn"></param>
    void OnClick(GameObject goBtn)
    {
        // 宝箱
        if (m_goBaoXiang == goBtn)
        {
            // The click arrives through CustomEventTrigger, not Button.onClick, so the Button's
            // interactable flag is read here. This is what makes NOTGET clicks do nothing.
            if (!m_goBaoXiang.GetComponent<Button>().interactable)
            {
                return;
            }

            // 已领取
            if (m_emGotState == EmGetState.GOT)
            {
                // If the popup is open, it closes at once. If it is closed, any pending hide is
                // cancelled first, then the popup is shown and a new 3-second hide is scheduled.
                // Without the cancel, an older timer could close the freshly opened popup early.
                bool bIsActive = m_goWindowBG.activeSelf;
                if (bIsActive == true)
                {
                    HideWindowBG();
                }
                else
                {
                    CancelInvoke("HideWindowBG");
                    m_goWindowBG.SetActive(!bIsActive);
                    Invoke("HideWindowBG", 3f);
                }
            }
            else if (EmGetState.WAITTOGET == m_emGotState)
            {
                // The state is not changed here; it stays WAITTOGET until ChangeGetState is called
                // with a new value.
                MsgHallDeal.instance.SendGetQianDaoLJ(m_nUday);
            }
        }
    }

    /// <summary> 将背景面板隐藏 </summary>
    void HideWindowBG()
    {
        // Invoke and CancelInvoke refer to this method by its name string, so renaming it breaks
        // both.
        m_goWindowBG.SetActive(false);
    }

    /// <summary>
    /// 公开方法:设置
    /// </summary>
    /// <param name="nKey">宝箱键值</param>
    /// <param name="uDay">天数</param>
    /// <param name="lists">道具物品属性</param>
    public void Sets(int nKey, uint uDay, List<GlobalDef.tagPropItemInfo> lists, EmGetState emGetState)
    {
        // 检测 
        CheckInit();
        // The chest sprite is chosen by nKey in the cumulative reward background dictionary.
        Util.MatchingSpriteFromDty(m_imgBaoXiang, nKey.ToString(), AssetsLoadCtr.s_dtyLeiJiQianDaoRewardBgSp);

        // 赋值
        m_nUday = uDay;
        m_clDayNum.SetList(uDay.ToString(), AssetsLoadCtr.s_dtyQianDaoDayNumSp);
        // Reconfiguring always closes the popup.
        HideWindowBG();

        // 调整弹出面板
        GridLayoutGroup _gridLayoutGroup = m_trRewardPanel.GetComponent<GridLayoutGroup>();
        RectTransform  _rectbg =  m_goWindowBG.GetComponent<RectTransform>();
        Vector2 _v2Pos = _rectbg.anchoredPosition;
        Vector2 _v2Sizede = _rectbg.sizeDelta;
        // The popup grows by one cell per extra reward and moves up by half of that growth. With
        // cellSize.y 60 and 3 rewards: pos.y = 90 + 2 × 60 × 0.5 = 150 and size.y = 108 + 2 × 60 =
        // 228. With an empty list, Count − 1 is −1, so both values shrink by that amount.
        _v2Pos.y = 90 + (lists.Count - 1) * _gridLayoutGroup.cellSize.y * 0.5f;
        _v2Sizede.y = 108 + (lists.Count - 1) * _gridLayoutGroup.cellSize.y;
        _rectbg.anchoredPosition = _v2Pos;
        _rectbg.sizeDelta = _v2Sizede;


        // 设置弹出面板
        for (int i = 0; i < lists.Count; i++)
        {
           GameObject goItem = GameObject.Instantiate(m_goItem);
           goItem.transform.SetParent(m_trRewardPanel);
           // SetParent keeps the world transform by default and can change the local scale, so the
           // scale is reset to one afterwards.
           goItem.transform.GetComponent<RectTransform>().localScale = Vector3.one;
           // The count shows with an "x" prefix, so a count of 2 reads "x2".
           goItem.transform.FindChild("TextCount").GetComponent<Text>().text = "x" + lists[i].dwCount;
           Util.MatchingSpriteFromDty(goItem.transform.FindChild("ImageProp").GetComponent<Image>(), lists[i].dwPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
           goItem.SetActive(true);
        }

        // 修改领取状态
        ChangeGetState(emGetState);
    }

    /// <summary>
    /// 公开方法:修改领取状态
    /// </summary>
    /// <param name="emGetState">奖励领取状态</param>
    public void ChangeGetState(EmGetState emGetState)
    {
        CheckInit();

        // Stored first so OnClick sees the new state.
        m_emGotState = emGetState;

        switch (emGetState)
        {
            // 已领取
            case EmGetState.GOT:
                m_goImageShanGuang.SetActive(false);
                m_goGotBg.SetActive(true);
                // GOT greys the chest and shrinks the tile to 0.9. The button stays interactable
                // so the popup can still be toggled.
                m_imgBaoXiang.color = new Color(0.514f, 0.514f, 0.514f);
                this.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                // 设置按钮属性
                m_goBaoXiang.GetComponent<Button>().interactable = true;
                break;
            // 等待领取
            case EmGetState.WAITTOGET:
                // WAITTOGET shows the glow, restores full colour and enlarges the tile to 1.1.
                m_goImageShanGuang.SetActive(true);

                m_goGotBg.SetActive(false);
                m_imgBaoXiang.color = new Color(1f, 1f, 1f);
                this.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                // 设置按钮属性
                m_goBaoXiang.GetComponent<Button>().interactable = true;
                break;
            // 未领取
            case EmGetState.NOTGET:
                m_goImageShanGuang.SetActive(false);
                m_goGotBg.SetActive(false);
                m_imgBaoXiang.color = new Color(1f, 1f, 1f);
                this.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                // 设置按钮属性
                m_goBaoXiang.GetComponent<Button>().interactable = false;
                break;
        }
    }

}
