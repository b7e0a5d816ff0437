/*
 * Drives one button that works in one of two modes, chosen by whichever setup method ran last. In
 * the YuLei mode, set by SetTypeYuLei, it shows the owned count, or the diamond price when the
 * count is zero and buying is allowed. A click in that mode either prompts to open the shop's
 * diamond page when the player cannot afford the item, or passes PropID to the YuLei callback at
 * most once per half second. In the Rate mode, set by SetTypeRate, each click advances through the
 * given rate array and wraps to the start, swapping the icon and reporting the new rate.
 * UpdateCount acts only in the YuLei mode.
 */
using SimpleJson;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGameItemYuLei : MonoBehaviour
{
	private const string TAG = "UIGameItemYuLei-> ";
	#region 变量
	private Button m_btnItem;
	private Image m_imgIcon;
	private Text m_txDiamondCount;
	private Text m_txCount;
	private GameObject m_goDiamondCost;
	private int m_nCount;
	private bool m_bCanBuy;
	private int m_nPriceDiamond;
	private bool m_bInited = false;
	private Action<int> AcYuLeiCallBack = null;
	private Action<int, bool> AcRateCallBack = null;//参数1:炮倍，参数2：是否显示提示
	private EnBtnType m_enBtnType;
	private int m_nCurRateID = 0;
    public Action AcGuideCallBack { get; set; }
    public int PropID{get;set;}
    /// <summary>
    /// 鱼雷数量0表示需要购买
    /// </summary>
    public int PropCount{get{ return m_nCount;}}
    #endregion
    enum EnBtnType
    {
        /// <summary>
        /// 鱼雷
        /// </summary>
        YuLei,
        /// <summary>
        /// 连发炮倍
        /// </summary>
        Rate,
    }
    #region 定义
    private void CkeckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_imgIcon = transform.FindChild("ImageIcon").GetComponent<Image>();
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_goDiamondCost = transform.FindChild("PanelDiamond").gameObject;
        m_txDiamondCount = m_goDiamondCost.transform.FindChild("TextCount").GetComponent<Text>();
        m_txCount = transform.FindChild("TextCount").GetComponent<Text>();
        m_btnItem.onClick.AddListener(delegate { OnClick(m_btnItem); });
    }
    #endregion

    #region 方法
    /// <summary>
    /// This is the click cooldown in seconds. With the last click at 10.2, a click at 10.5 is
    /// ignored because the gap is 0.3, and a click at 10.7 passes because the gap of 0.5 is not
    /// below the limit.
    /// </summary>
    float m_fClickCD = 0.5f;//鱼雷点击时间间隔
    /// <summary>
    /// Starts at -1 so the first click always clears the cooldown, since Time.time is never
    /// negative.
    /// </summary>
    float m_fLastClickTime = -1;//上次鱼雷点击时间
    private void OnClick(Button btn)
    {

        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnItem)
        {
            //鱼雷
            if (m_enBtnType == EnBtnType.YuLei)
            {
                if (AcGuideCallBack != null)
                {
                    AcGuideCallBack();
                    // The guide callback is cleared after its first call, so it runs at most once
                    // per assignment.
                    AcGuideCallBack = null;
                }
                // The shortage prompt shows only when none are owned, the player's own seat is in
                // the player table, and its diamonds are below the price. If the seat is missing,
                // the click falls through to the cooldown and the callback.
                if (m_nCount == 0 && GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID) && GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_lDiamond < m_nPriceDiamond)
                {
                    UIPublicPanelTipMore.instance.ShowWithBts("您的云钻不足，是否立即获得？", UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, delegate (bool bFlag)
                    {
                        if (bFlag)
                        {
                            UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
                        }
                    }, true);
                    return;
                }
                // The shortage check comes before this one, so a click that shows the prompt does
                // not restart the cooldown.
                if (Time.time - m_fLastClickTime < m_fClickCD)//鱼雷连点加入冷却，防止服务器发生消息错误
                {
                    return;
                }
                m_fLastClickTime = Time.time;
                if (AcYuLeiCallBack != null)
                {
                    AcYuLeiCallBack(PropID);
                }
            }
            //连发炮倍
            else if (m_enBtnType == EnBtnType.Rate)
            {
                SetRate(m_nCurRateID + 1, true);
            }
        }
    }
    /// <summary>
    /// Starts empty, so SetRate does nothing until SetTypeRate supplies an array.
    /// </summary>
    private int[] m_nRate = new int[0];
    /// <summary>
    /// 设置连发炮倍
    /// </summary>
    private void SetRate(int nCurRateID, bool bHideTip)
    {
        //重播
        if (nCurRateID >= m_nRate.Length)
        {
            // Any index past the end wraps to 0. With three rates, a click at index 2 calls
            // SetRate(3), which becomes 0.
            nCurRateID = 0;
        }
        m_nCurRateID = nCurRateID;
        // This guard also covers an empty array: index 0 is still out of range, so neither the
        // icon nor the callback is touched.
        if (m_nCurRateID >= 0 && m_nCurRateID < m_nRate.Length)
        {
            Util.MatchingSpriteFromDty(m_imgIcon, m_nRate[m_nCurRateID].ToString(), AssetsLoadCtr.s_dtyMuchThrowRateSp);

            if (AcRateCallBack != null)
            {
                AcRateCallBack(m_nRate[m_nCurRateID], bHideTip);
            }
        }
    }
    public void SetTypeRate(int[] nRate, Action<int,bool> AcRateCallBack)
	{
        m_enBtnType = EnBtnType.Rate;
		CkeckInit();

        m_nRate = nRate;
        this.AcRateCallBack = AcRateCallBack;
        PropID = -1;
        m_nCurRateID = 0;
        // The first call passes false as the tip flag, while clicks pass true.
        SetRate(m_nCurRateID, false);

        m_goDiamondCost.SetActive(false);
        m_txCount.gameObject.SetActive(false);
    }
    public void SetTypeYuLei(int nYuLeiID, int nPropID, Action<int> AcYuLeiCallBack)
	{
        m_enBtnType = EnBtnType.YuLei;
        CkeckInit();

        this.AcYuLeiCallBack = AcYuLeiCallBack;
		PropID = nPropID;

        // With an unknown ID the method returns after storing the callback and PropID but before
        // loading the count, price or icon, so those keep their values from any earlier setup.
        if (!DataStorage.PropItemDty.ContainsKey(nPropID))
        {
            Debug.LogError(TAG + "未知的鱼雷ID：" + nPropID);
            return;
        }

        m_bCanBuy = DataStorage.PropItemDty[nPropID].cbCanBuySys > 0;
		m_nPriceDiamond =0;
		if (m_bCanBuy)
		{
			m_nPriceDiamond = DataStorage.PropItemDty[nPropID].nBuySysDiamond;
		}
		m_nCount = 0;
		if (DataStorage.UserPropItemDty.ContainsKey(nPropID))
		{
			m_nCount = (int)DataStorage.UserPropItemDty[nPropID].dwPropCount;
		}
		Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp);


		UpdateCount(m_nCount, true);
	}


	/// <summary>
	/// With bReset the count is replaced; otherwise nCount is added as a change, and the result is
	/// floored at 0. For example, a count of 2 followed by UpdateCount(-3, false) gives 0. That
	/// then shows the price if buying is allowed, or a count of 0 if not.
	/// </summary>
	public void UpdateCount(int nCount, bool bReset)
	{
        if (m_enBtnType != EnBtnType.YuLei)
        {
            return;
        }
		//刷新
		m_nCount = bReset ? nCount : m_nCount + nCount;
		if (m_nCount < 0)
		{
			m_nCount = 0;
		}

		//数量为0，可以购买
		if (m_nCount == 0)
		{
			//可购买
			if (m_bCanBuy)
			{
				m_goDiamondCost.SetActive(true);
				m_txCount.gameObject.SetActive(false);
				m_txDiamondCount.text = m_nPriceDiamond.ToString();
			}
			//不可购买
			else
			{
				m_goDiamondCost.SetActive(false);
				m_txCount.gameObject.SetActive(true);
				m_txCount.text = m_nCount.ToString();
			}
		}
		//数量大于0
		else
		{
			m_goDiamondCost.SetActive(false);
			m_txCount.gameObject.SetActive(true);
			m_txCount.text = m_nCount.ToString();
		}
	}

	#endregion
}
