/*
 * Drives one day tab of a day-numbered gift panel: the chosen and unchosen panels carry the same
 * day label, and a click passes ValueDay to the callback. Choosing a tab shows its chosen panel
 * and makes its button non-interactable, which OnClick also checks, so the current tab does not
 * fire again. The claimed badge and red dot are set in one of three ways: from EnGotState, from a
 * plain bool, or from SetDotState, which reads the user's claim flags and registration date.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemQiRiLiBaoBtn : MonoBehaviour
{
    public enum EnGotState
    {
        None,
        CanGet,
        Got
    }
    //组件 内容
    Transform m_trPanelUnChoose;
    Transform m_trPanelChoose;
    Text m_trTextChoose;
    Text m_trTextUnChoose;
    GameObject m_goImageAlGet;
    GameObject m_goImageDot;

    Button m_btnItem;

	bool m_bInited = false;
	Action<int> AcClickCallBack;

    public int ValueDay { set; get; }
    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
        m_trPanelUnChoose = transform.FindChild("PanelUnChoose");
        m_trPanelChoose = transform.FindChild("PanelChoose");
        m_trTextChoose = m_trPanelChoose.FindChild("Text").GetComponent<Text>();
        m_trTextUnChoose = m_trPanelUnChoose.FindChild("Text").GetComponent<Text>();
        m_goImageAlGet = transform.FindChild("ImageAlGet").gameObject;
        m_goImageDot = transform.FindChild("ImageDot").gameObject;
        m_trPanelUnChoose.gameObject.SetActive(false);
        m_goImageAlGet.SetActive(false);
        m_goImageDot.SetActive(false);
    }
    void OnClick(Button btn)
    {
        //点击按钮音效  
        AudioCtr.instance.PlayKeySound();  
        if (btn == m_btnItem)
        {
            if (!m_btnItem.interactable)
                return;
            if (AcClickCallBack != null)
                AcClickCallBack(ValueDay);
        }
    }

	public void Set(int nValueDay,Action<int> AcClickCallBack){
		CheckInit ();
        ValueDay = nValueDay;
        m_trTextChoose.text = "第" + nValueDay + "天";
        m_trTextUnChoose.text = "第" + nValueDay + "天";
		this.AcClickCallBack = AcClickCallBack;

        // Set resets the tab to unchosen and unclaimed; callers apply the real state afterwards.
        SetChooseState(false);
        SetGetState(EnGotState.None);
    }
    //设置 选择状态
    public void SetChooseState(bool bChoose)
    {
        CheckInit();
        m_trPanelUnChoose.gameObject.SetActive(!bChoose);
        m_trPanelChoose.gameObject.SetActive(bChoose);
        m_btnItem.interactable = !bChoose;
    }
    public void SetGetState(EnGotState enGotState)
    {
        CheckInit();
        switch(enGotState)
        {
            case EnGotState.None:
                {
                    m_goImageAlGet.gameObject.SetActive(false);
                    m_goImageDot.gameObject.SetActive(false);
                }
                break;
            case EnGotState.CanGet:
                {
                    m_goImageAlGet.gameObject.SetActive(false);
                    m_goImageDot.gameObject.SetActive(true);
                }
                break;
            case EnGotState.Got:
                {
                    m_goImageAlGet.gameObject.SetActive(true);
                    m_goImageDot.gameObject.SetActive(false);
                }
                break;
        }
    }
    public void SetDotState(int dDay)
    {
        // Bit dDay-1 of nFresherQiRiFlag marks that day as claimed, so day 3 tests mask 4. The dot
        // lights only for an unclaimed day that matches today's offset from registration, where
        // day 1 is offset 0. This method only ever turns the dot on.
        if (((1 << (dDay - 1)) & GlobalUnits.s_gUserData.nFresherQiRiFlag) <= 0)
        {
            if (dDay - 1 == TimeUtil.DayOffWithTimeStep(GlobalUnits.s_gUserData.nRegisterDate))
            {
                //最新可领取
                m_goImageDot.gameObject.SetActive(true);
            }
        }
    }

    public void SetGetState( bool bGot )
    {
        CheckInit();
        // The bool form always clears the dot: a claimed day shows only the badge, and an
        // unclaimed day shows nothing.
        m_goImageDot.gameObject.SetActive(false);
        m_goImageAlGet.gameObject.SetActive(bGot);
    }
}
