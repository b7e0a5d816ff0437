/*
 * Drives one in-game prop slot: Set and UpdateCount fill the icon, the owned count or the diamond
 * price, and decide whether the auto-use toggle appears. A tap on the item asks GameLogic to use
 * the prop, or offers the diamond shop when none are owned and the player's diamonds are below the
 * price; the toggle flips auto mode. UseSuc locks the slot and runs a cooldown timer named after
 * the prop ID, and the end of that timer re-enables the slot and, in auto mode, schedules another
 * use. CheckInit caches every child reference, and SetShowAutoBtn, CancelAuto and GetShowTip use
 * those references without calling it, so they rely on an earlier Set or UpdateCount.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class UIGameItemProp : MonoBehaviour
{
    private Button m_btnItem;
    private Image m_imgIcon;
    private Image m_imgCD;
    private ChildList m_CLCount;
    private ChildList m_CLDiamondCost;
    private GameObject m_goDiamondCost;
    private GameObject m_goPanelEffect;
    private GameObject m_goBtnAutoUse;
    private GameObject m_goImageAuto;
    private GameObject m_goImageCancel;
    
    /// <summary>
    /// Owned quantity, never below zero; zero switches the slot to show the diamond price and
    /// cancels auto mode.
    /// </summary>
    private int m_nCount;
    private int m_nPropID;
    /// <summary>
    /// Full cooldown length from Util.GetPropCD, used as the denominator of the CD fill so the
    /// overlay shows remaining time over total time.
    /// </summary>
    float m_fPropCD;

    bool m_bInited;
    /// <summary>
    /// False from a successful use until the cooldown ends; only the auto toggle checks it, while
    /// an item tap does not.
    /// </summary>
    private bool m_bEnable = true;
    public bool m_bAuto = false;
    /// <summary>
    /// Uses made in the current auto run; when it reaches m_bMaxAutoCount (20), auto mode is
    /// cancelled and a rest tip is shown.
    /// </summary>
    private int m_bAutoCount = 0;
    private int m_bMaxAutoCount = 20;
    private System.Action AcGuideClickCallBack; // 引导点击回调

    private int m_nPriceDiamond;

    private void CheckInit()
    {

        // Guard so the children are looked up and the click handlers attached only once;
        // registering again would make each tap run OnClick once more.
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        Transform tfButtonItem = transform.FindChild("ButtonItem");
        m_imgIcon = tfButtonItem.GetComponent<Image>();
        m_btnItem = tfButtonItem.GetComponent<Button>();
        m_imgCD = transform.FindChild("ImageCD").GetComponent<Image>();
        m_CLCount = Util.AddChildListComponent(transform.FindChild("PanelNum").gameObject);
        m_goDiamondCost = transform.FindChild("PanelDiamond").gameObject;
        m_CLDiamondCost = Util.AddChildListComponent(m_goDiamondCost.transform.FindChild("PanelCount").gameObject);
        m_goPanelEffect = transform.FindChild("PanelEffect").gameObject;
        m_goBtnAutoUse = transform.FindChild("ButtonAuto").gameObject;
        m_goImageAuto = m_goBtnAutoUse.transform.FindChild("ImageAuto").gameObject;
        m_goImageCancel = m_goBtnAutoUse.transform.FindChild("ImageCancel").gameObject;

        // Both buttons share OnClick, which tells them apart by the GameObject it receives.
        CustomEventTrigger.Get(m_btnItem.gameObject, 0.2f).onClick += OnClick;
        CustomEventTrigger.Get(m_goBtnAutoUse, 0.5f).onClick += OnClick;


        // Starting look: no auto toggle, no effect, no CD overlay, and the auto image shown rather
        // than the cancel image.
        m_goBtnAutoUse.SetActive(false);
        m_goPanelEffect.SetActive(false);
        m_imgCD.gameObject.SetActive(false);
        m_goImageAuto.SetActive(true);
        m_goImageCancel.SetActive(false);

    }

    private void OnClick(GameObject goBtn)
    {
        AudioCtr.instance.PlayKeySound();

        if (goBtn == m_btnItem.gameObject)
        {
            // 点击使用回调
            if (m_nCount == 0 && GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID) && GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].m_lDiamond < m_nPriceDiamond)
            {
                UIPublicPanelTipMore.instance.ShowWithBts("您的云钻不足，是否立即获得？", UIPublicPanelTipMore.EnBtnType.HuoDe, UIPublicPanelTipMore.EnBtnType.BuL, delegate (bool bFlag)
                {
                    if (bFlag)
                    {
                        UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyDiamond);
                    }
                });
            }
            else
            {
                // This is only a request; nothing here changes the count or starts the cooldown,
                // which happens when UpdateCount and UseSuc are called.
                GameLogic.instance.UseProp(m_nPropID);
                DataeyeStatistic.Record("游戏-道具-使用-" + DataStorage.GetPropName(m_nPropID));
            }

            // The guide callback runs after the first item tap, whichever branch was taken, and is
            // then cleared so it fires once.
            if (AcGuideClickCallBack != null)
            {
                AcGuideClickCallBack();
                AcGuideClickCallBack = null;
            }
        }
        if (goBtn == m_goBtnAutoUse)
        {
            // Turning auto on uses the prop at once unless it is cooling down, restarts the run
            // counter and resets the player's auto-prop timer; turning it off only swaps the
            // images.
            m_bAuto = !m_bAuto;        
            // 点击自动使用回调
            ShowAutoSprite(m_bAuto);

            if (m_bAuto)
            {
                if (m_bEnable)
                {
                    GameLogic.instance.UseProp(m_nPropID);
                }
                m_bAutoCount = 0;
                if (GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID))
                {
                    GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID].ResetAutoPropTime();
                }

                DataeyeStatistic.Record("游戏-道具-自动-" + DataStorage.GetPropName(m_nPropID));
            }
        }

        // Runs for a click on either button.
        UIGamePanelProp.instance.RecordTipShow();
    }

    private void ShowAutoSprite(bool bAuto)
    {
        m_goImageAuto.SetActive(!bAuto);
        m_goImageCancel.SetActive(bAuto);
        m_goPanelEffect.SetActive(bAuto);
    }

    public void Set(int nPropID, int nCount, int nPriceDiamond)
    {
        CheckInit();

        // EnableButton clears any leftover CD overlay and timer; at this point m_nPropID still
        // holds the previous prop, so the timer name it stops is the previous prop's.
        EnableButton();

        m_fPropCD = Util.GetPropCD(nPropID);
        m_nPropID = nPropID;
        m_nPriceDiamond = nPriceDiamond;
        Util.MatchingSpriteFromDty(m_imgIcon, nPropID.ToString(), AssetsLoadCtr.s_dtyPropIconSp, false);

        m_CLDiamondCost.SetList(nPriceDiamond.ToString(), AssetsLoadCtr.s_dtyVipPayNumSp);

        UpdateCount(nCount, true);
    }

    /// <summary>
    /// With bReset true nCount replaces the count; with false it is added as a delta, e.g. 3 with a
    /// delta of -5 gives -2, which is clamped to 0, shows the price and cancels auto.
    /// </summary>
    public void UpdateCount(int nCount, bool bReset)
    {
        CheckInit();

        m_nCount = bReset ? nCount : m_nCount + nCount;
        if (m_nCount < 0)
        {
            m_nCount = 0;
        }

        if (m_nCount == 0)
        {
            m_CLCount.gameObject.SetActive(false);
            m_goDiamondCost.SetActive(true);
            CancelAuto();
        }
        else
        {
            m_CLCount.gameObject.SetActive(true);
            m_CLCount.SetList(m_nCount.ToString(), AssetsLoadCtr.s_dtyPropCountNumSp);
            m_goDiamondCost.SetActive(false);
        }

        // Rechecked after every count change, because the toggle depends on how many are owned.
        SetShowAutoBtn();
    }

    private void DisableButton()
    {
        m_bEnable = false;
    }

    public void EnableButton()
    {
        CheckInit();
        m_bEnable = true;//道具CD结束

        CloseCD();
    }

    /// <summary>
    /// fLastTime is the cooldown time left; unless both it and the configured CD are positive, the
    /// slot is re-enabled at once and no auto follow-up is scheduled.
    /// </summary>
    public void UseSuc(float fLastTime)
    {
        CheckInit();
        DisableButton();

        if (m_bAuto)
        {
            m_bAutoCount++;

            // E.g. the 20th auto use cancels auto before the cooldown starts, so the end of the
            // timer does not schedule another use.
            if (m_bAutoCount >= m_bMaxAutoCount)
            {
                CancelAuto();
                UIPublicSmallTip.instance.AddMsg("您已连续使用了" + m_bMaxAutoCount + "个" + DataStorage.GetPropName(m_nPropID) + ",休息一会儿吧！");
            }
        }

        if (fLastTime > 0 && m_fPropCD > 0)
        {
            // The timer name matches the one UnRegisterTimer builds, so CloseCD and OnDestroy can
            // stop it.
            PropsBtnTiming(m_imgCD, fLastTime, m_fPropCD,"UIGameItemProp"+m_nPropID, delegate ()
            {
                EnableButton();

                if (m_bAuto)
                {
                    // 检查自动使用
                    StartCoroutine("CheckAutoUse");
                }
            });
        }
        else
        {
            EnableButton();
        }
    }

    /// <summary>
    /// Auto follow-up: while any remain, it waits 0.3 s and requests another use; otherwise it
    /// leaves auto mode and hides the toggle. The count is tested before the wait, not after it.
    /// </summary>
    IEnumerator CheckAutoUse()
    {
        // 检查数量如果还剩
        if (m_nCount > 0)
        {
            yield return new WaitForSeconds(0.3f);
            GameLogic.instance.UseProp(m_nPropID);
        }
        else
        {
            yield return new WaitForSeconds(0.0f);
            m_bAuto = false;
            ShowAutoSprite(m_bAuto);
            m_goBtnAutoUse.SetActive(false);
        }
    }

    public void CloseCD()
    {
        CheckInit();
        UnRegisterTimer();

        m_imgCD.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ticks every 0.05 s with the time left; e.g. 3 s left of a 10 s CD sets fillAmount to 0.3.
    /// </summary>
    private void PropsBtnTiming(Image imgCd,float fLastTime,float fCD, string sClockName, System.Action AcCallBack)
    {
        imgCd.gameObject.SetActive(true);
        TimerUnAffectMgr.Register(sClockName, fLastTime, 0.05f, delegate (float fTime)
        {
            imgCd.fillAmount = fTime / fCD;
        }
        , delegate ()
        {
            imgCd.fillAmount = 0;
            imgCd.gameObject.SetActive(false);
            if (AcCallBack != null)
            {
                AcCallBack();
            }
        });
    }

    /// <summary>
    /// Stops the named timer so its callbacks no longer reach this object after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        UnRegisterTimer();
    }

    private void UnRegisterTimer()
    {
        TimerUnAffectMgr.UnRegister("UIGameItemProp" + m_nPropID);
    }

    public void SetShowAutoBtn()
    {
        if (m_nPropID != 4)//自动命中没有自动
        {
            // The VIP order must reach this prop's entry in m_dtyVip; the toggle then shows with
            // more than one owned, or with one or none while auto is on, so a running auto mode
            // can still be cancelled.
            if (DataStorage.FishParamResult.nVipOrder >= UIGamePanelProp.instance.m_dtyVip[m_nPropID])
            {
                if (m_nCount > 1)
                {
                    m_goBtnAutoUse.SetActive(true);
                }
                else
                {
                    if (m_bAuto)
                    {
                        m_goBtnAutoUse.SetActive(true);
                    }
                    else
                    {
                        m_goBtnAutoUse.SetActive(false);
                    }

                }
                ShowAutoSprite(m_bAuto);
            }
            else
            {
                //当vip等级不够的时候隐藏自动道具按钮                
                m_goBtnAutoUse.SetActive(false);
            }
        }
    }

    public void CancelAuto()
    {
        m_bAuto = false;
        m_bAutoCount = 0;
        ShowAutoSprite(m_bAuto);
    }

    /// <summary>
    /// True only while the auto toggle is active.
    /// </summary>
    public bool GetShowTip()
    {
        if (m_goBtnAutoUse.activeSelf)
        {
            return m_goBtnAutoUse.activeSelf;
        }
        return false;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Stored for a single use: the next item tap runs it and clears it.
    /// </summary>
    public void SetGuideClickCallBack(System.Action AcGuideClickCallBack)
    {
        this.AcGuideClickCallBack = AcGuideClickCallBack;
    }

    public void ClearGuideClickCallBack()
    {
        AcGuideClickCallBack = null;
    }
}
