/*
 * Drives one selectable entry in a list of VIP multiplier choices. Set must run first: it binds
 * the child objects once through CheckInit, stores the level and the VipPlus value, loads the
 * sprite keyed by VipPlus, keeps both callbacks and applies the lock overlay. A click on an
 * unlocked entry reports its level through the click callback and turns on its highlight. A click
 * on a locked entry calls the hide callback and opens a two-button prompt whose confirm opens the
 * shop on its gold page. SetSelect and SetSeletVipPlus turn the highlight on or off by comparing
 * against the stored level or the VipPlus value.
 */
using SimpleJson;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIGameItemVipPlus : MonoBehaviour
{
    #region 变量
    private Image m_imgVipPlus;
    private Button m_btnItem;
    private GameObject m_goPaneLock;
    private GameObject m_goSelectImage;
    private bool m_bInited = false;
    private bool m_bUnocked = false;
    private uint m_uVipLevel = 0;
    private Action<uint> AcClickCallBack = null;
    private Action AcHideCallBack = null;
    public uint VipPlus
    {
        get;
        set;
    }
    #endregion

    #region 定义
    /// <summary>
    /// Runs only once per object. The m_bInited guard keeps repeated Set calls from adding a second
    /// click listener, which would run OnClick twice per tap.
    /// </summary>
    private void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_imgVipPlus = transform.FindChild("ImageVipPlus").GetComponent<Image>();
        m_goSelectImage = transform.FindChild("ImageXuanZhong").gameObject;
        m_goSelectImage.SetActive(false);
        m_goPaneLock = transform.FindChild("PanelLock").gameObject;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_btnItem.onClick.AddListener(delegate { OnClick(m_btnItem); });
    }
    /// <summary>
    /// Compares against the stored level, not VipPlus: with level 3, SetSelect(3) shows the
    /// highlight and any other value hides it. Set must have run first, because the highlight
    /// object is bound there.
    /// </summary>
    public void SetSelect(int nowvipplus)
    {
        if (m_uVipLevel == nowvipplus)
        {
            m_goSelectImage.SetActive(true);
   
        }
        else
        {
            m_goSelectImage.SetActive(false);

        }


    }

    public void SetSeletVipPlus(uint uVipPlus)
    {
        if (VipPlus == uVipPlus)
        {
            m_goSelectImage.SetActive(true);
           
        }
        else {
            m_goSelectImage.SetActive(false);
       
        }
    }
    #endregion


    #region 方法

    private void OnClick(Button btn)
    {
       
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnItem)
        {
            if (m_bUnocked)
            {
                if (AcClickCallBack != null)
                {
                    AcClickCallBack(m_uVipLevel);
                    // The highlight is turned on only when a click callback exists, so an unlocked
                    // entry with no callback shows no change.
                    m_goSelectImage.SetActive(true);
                }
            }
            else
            {
                
                if (AcHideCallBack != null)
                {
                    AcHideCallBack();
                }
                String strMsg = string.Empty;
                // The prompt wording depends only on whether nVipOrder is above zero; both
                // wordings lead to the same shop page on confirm.
                if (DataStorage.FishParamResult.nVipOrder > 0) {
                    strMsg = "是否成为更高级VIP，开启高级VIP专属倍率？";
                }
                else
                {
                    strMsg = "是否成为VIP，开启VIP专属倍率？";
                }
                
                UIPublicPanelTipMore.instance.ShowWithBts(strMsg, UIPublicPanelTipMore.EnBtnType.KaiQi, UIPublicPanelTipMore.EnBtnType.BuL, delegate (bool bFlag)
                {
                    if (bFlag)
                    {
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold);
                    }
                }, true);
            }
        }
    }
    public void Set(uint uVipLevel, uint uVipPlus, bool bUnLocked, Action<uint> AcClickCallBack, Action AcHideCallBack)
    {
        CheckInit();

        VipPlus = uVipPlus;
        m_uVipLevel = uVipLevel;
        Util.MatchingSpriteFromDty(m_imgVipPlus, uVipPlus.ToString(), AssetsLoadCtr.s_dtyVipPlusSp);
        this.AcClickCallBack = AcClickCallBack;
        this.AcHideCallBack = AcHideCallBack;

        UpdateUnlockState(bUnLocked);
    }

    public void UpdateUnlockState(bool bUnLocked)
    {
        m_bUnocked = bUnLocked;
        m_goPaneLock.SetActive(!bUnLocked);
    }
    #endregion
}
