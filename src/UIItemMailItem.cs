using System.Collections;                       // 包含集合的命名空间
using System.Collections.Generic;               // 系统集合泛型的命名空间
using UnityEngine.UI;                       // UnityEngine下有UI端口的命名空间
using UnityEngine;                       // UnityEngine下有UI端口的命名空间
using UnityEngine.Events;                       // UnityEngine下的事件相关的命名空间


/// <summary>
/// UIItemMailItem :物品类
/// 描    述:邮件面板内容类
/// </summary>
public class UIItemMailItem : MonoBehaviour
{
    /// <summary> 图标 物品 </summary>
    private Image m_imgIcon;

    /// <summary> 数量 物品 </summary>
	private Text m_txCount;

    /// <summary> 是否 领取的图片 物品 </summary>
    private GameObject m_goGetState;

    /// <summary> 是否 初始化 </summary>
    private bool m_bInited = false;

    /// <summary> 领取标志 </summary>
    public bool GetState { get; set; }

    /// <summary> 检测 是否初始化 </summary>
    void CheckInit()
	{
        if (m_bInited) return;
        m_bInited = true;

        // 图标
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();

        // 数量
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();

        // 是否领取的图片
        m_goGetState = transform.FindChild("ImageGot").gameObject;
	}

    /// <summary>
    /// 公开方法:设置
    /// </summary>
    /// <param name="nItemID">物品ID</param>
    /// <param name="nPropID">体道具ID</param>
    /// <param name="nCount">物品道具数量</param>
    /// <param name="bGetState">领取状态</param>
    public void Set(int nItemID, int nPropID,int nCount, bool bGetState)
	{
		// 检测 
	    CheckInit ();

		// 赋值
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);
		// Set does not touch the claimed marker; callers must call SetGetState separately, and
		// nItemID is not used.
		m_txCount.text = "x" + nCount;
	}

    /// <summary>
    /// 公开方法:设置领取状态
    /// </summary>
    /// <param name="bGet">是否领取</param>
    public void SetGetState(bool bGet)
    {
        this.GetState = bGet;
        m_goGetState.SetActive(bGet);
    }
}
