/*
 * Shows one day's card in a day-numbered gift list: a day label, a row of reward cells cloned from
 * a hidden template, and a claim button that sends the day through MsgHallDeal. UpdateGetState
 * works out the card's state from the days since registration and the claimed-day bit flags.
 * SetGetState maps that state onto the cover, badge and buttons, and tells every reward cell
 * whether to use its highlighted outline. Set must run before UpdateGetState because it fills
 * ValueDay and the reward cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIItemQiRiLiBaoItem : MonoBehaviour
{
    public enum EnGetState
    {
        None,
        CanGet,
        Got,
        Over
    }
    GameObject m_goImgCanGet;
    GameObject m_goCorver;
    GameObject m_goModelRewardItem;
    Text m_txDay;
    Button m_btnAlGet;
    Button m_btnGet;

    bool m_bInited = false;
    /// <summary>
    /// Chinese numerals for days 1 to 10; any other day falls back to the plain number.
    /// </summary>
    List<string> m_liDayStr = new List<string>()
    { "一", "二", "三", "四", "五", "六", "七","八","九","十" };
    public int ValueDay { set; get; }
    float m_fClickCD = 0.5f;//领取按钮点击cd
    float m_fLastClickTime;
    List<UIItemQiRiLiBaoReward> liRewardItem = new List<UIItemQiRiLiBaoReward>();
    bool m_bCreated = false;
    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_goImgCanGet = transform.FindChild("ImageCanGet").gameObject;
        m_goCorver = transform.FindChild("ImageCover").gameObject;
        m_goModelRewardItem = transform.FindChild("PanelRewardList/Item").gameObject;
        m_goModelRewardItem.SetActive(false);
        m_txDay = transform.FindChild("PanelDay/Text").GetComponent<Text>();
        m_btnAlGet = transform.FindChild("ButtonAlGet").GetComponent<Button>();
        // The already-claimed button is display only, so it is kept from catching raycasts.
        m_btnAlGet.GetComponent<Image>().raycastTarget = false;
        m_btnGet = transform.FindChild("ButtonGet").GetComponent<Button>();
        m_btnGet.onClick.AddListener(() => { OnClick(m_btnGet); });
    }
    void OnClick(Button btn)
    {
        //点击按钮音效  
        AudioCtr.instance.PlayKeySound();
        
        if (btn == m_btnGet)
        {
            if (!m_btnGet.interactable)
                return;
            // Together with m_fLastClickTime, this drops a second claim click that comes within
            // 0.5 seconds of the last accepted one.
            if (Time.time - m_fLastClickTime < m_fClickCD)
                return;
            m_fLastClickTime = Time.time;
            DataeyeStatistic.Record("大厅-新手七日礼包-领取");
            MsgHallDeal.instance.SendGetQiRiLiBao(ValueDay);
        }
    }

    public void Set(int nValueDay)
    {
        // The rewards are built once. After a non-empty reward list has been cloned, further Set
        // calls do nothing, while an empty list leaves the card open to a later Set.
        if (m_bCreated)
            return;
        CheckInit();
        ValueDay = nValueDay;
        string sDayStr = string.Empty;
        // Day 3 becomes 三; day 12 falls outside the list and shows as 12.
        if (nValueDay - 1 >= 0 && nValueDay - 1 < m_liDayStr.Count)
            sDayStr = m_liDayStr[nValueDay - 1];
        else
            sDayStr = "" + nValueDay;
        m_txDay.text = "第" + sDayStr + "天";
        List<GlobalDef.tagPropItemInfo> liCoins = DataStorage.GetFresherQiRiLiBaoReward(nValueDay);
        if (liCoins.Count > 0)
        {
            m_bCreated = true;
            for (int i = 0; i < liCoins.Count; i++)
            {
                GameObject goNew = Instantiate(m_goModelRewardItem) as GameObject;
                // Each clone goes under the template's parent so it joins the list layout, and is
                // reset to zero position and unit scale after reparenting.
                goNew.transform.SetParent(m_goModelRewardItem.transform.parent);
                goNew.transform.localPosition = Vector3.zero;
                goNew.transform.localScale = Vector3.one;
                goNew.SetActive(true);
                UIItemQiRiLiBaoReward itemScript = Util.AddAnyComponent<UIItemQiRiLiBaoReward>(goNew);
                itemScript.Set((int)liCoins[i].dwPropID, (int)liCoins[i].dwCount);
                liRewardItem.Add(itemScript);
            }
        }
    }
    public void UpdateGetState()
    {
        EnGetState enGetState = EnGetState.None;
        // Offset 0 is the registration day, so it counts as day 1. For example, two days after
        // registering nCurDay is 3: the cards for days 1 and 2 show Got or Over, day 3 shows Got
        // or CanGet, and days 4 and later show None.
        int nCurDay = TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate) + 1;
        if (nCurDay < ValueDay)
        {
            enGetState = EnGetState.None;
        }
        else if (nCurDay == ValueDay)
        {
            if (AlreadyGet(ValueDay))
            {
                enGetState = EnGetState.Got;
            }
            else if (CanGet(ValueDay))
            {
                enGetState = UIItemQiRiLiBaoItem.EnGetState.CanGet;
            }
        }
        else
        {
            if (AlreadyGet(ValueDay))
            {
                enGetState = EnGetState.Got;
            }
            else
            {
                enGetState = EnGetState.Over;
            }
        }
        SetGetState(enGetState);
    }
    public bool CanGet(int nDay)
    {
        // Day n is claimable only when its bit (1 << (n-1)) is clear and n-1 equals the days
        // elapsed since registration, so a missed day cannot be claimed later.
        if (((1 << (nDay - 1)) & GlobalUnits.s_gUserData.nFresherQiRiFlag) <= 0)
        {
            if (nDay - 1 == TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate))
            {
                //最新可领取
                return true;
            }
        }
        return false;
    }
    bool AlreadyGet(int nDay)
    {
        if ((GlobalUnits.s_gUserData.nFresherQiRiFlag & (1 << (nDay - 1))) > 0)
        {
            return true;
        }
        return false;
    }
    void SetGetState(EnGetState enGotState)
    {
        CheckInit();
        bool bShine = false;
        switch (enGotState)
        {
            case EnGetState.None:
                {
                    m_goCorver.SetActive(false);
                    m_goImgCanGet.SetActive(false);
                    m_btnAlGet.gameObject.SetActive(false);
                    m_btnGet.gameObject.SetActive(false);
                    m_btnGet.interactable = false;
                }
                break;
            case EnGetState.CanGet:
                {
                    m_goCorver.SetActive(false);
                    m_goImgCanGet.SetActive(true);
                    m_btnAlGet.gameObject.SetActive(false);
                    m_btnGet.gameObject.SetActive(true);
                    m_btnGet.interactable = true;
                    bShine = true;
                }
                break;
            case EnGetState.Got:
                {
                    m_goCorver.SetActive(true);
                    m_goImgCanGet.SetActive(false);
                    m_btnAlGet.gameObject.SetActive(true);
                    // Got and Over both show the already-claimed button with the cover; they
                    // differ only in that button's interactable flag.
                    m_btnAlGet.interactable = false;
                    m_btnGet.gameObject.SetActive(false);
                }
                break;
            case EnGetState.Over:
                {
                    m_goCorver.SetActive(true);
                    m_goImgCanGet.SetActive(false);
                    m_btnAlGet.gameObject.SetActive(true);
                    m_btnAlGet.interactable = true;
                    m_btnGet.gameObject.SetActive(false);
                }
                break;

        }
        // Reward outlines switch to the highlighted colour only while the card can be claimed.
        for (int i = 0; i < liRewardItem.Count; i++)
            liRewardItem[i].SetColor(bShine);
    }
}
