/*
 * Drives one notice list button that reports its item ID through a callback when pressed. It also
 * has a red-dot marker and an opened state that swaps the button for an opened image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemNoticeBtn : MonoBehaviour
{
    Button m_btnItem;
    GameObject m_goImageOpen;
    GameObject m_goImageDot;
    bool m_bInited = false;

    int m_nItemID = -1;
    Action<int> AcClickCallBack;

    public bool OpenState { set; get; }
    public bool DotShowState { set; get; }
    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_goImageDot = transform.FindChild("ImageDot").gameObject;
        m_goImageOpen = transform.FindChild("ImageOpen").gameObject;
        m_btnItem.onClick.AddListener(()=> { OnClick(m_btnItem); });
    }
    void OnClick(Button btn)
    {
        //点击按钮音效  
        AudioCtr.instance.PlayKeySound();  
        if (btn == m_btnItem)
        {
            // A negative ID means Set has not yet given this button an item, so the click is
            // dropped.
            if (AcClickCallBack != null && m_nItemID >= 0)
                AcClickCallBack(m_nItemID);
        }
    }
	public void Set(int nItemID,Action<int> AcClickCallBack){
		CheckInit ();
        m_nItemID = nItemID;
		this.AcClickCallBack = AcClickCallBack;

        // Every Set starts the button closed and without a dot; callers turn these on afterwards.
        SetShowDot(false);
        SetOpenState(false);
    }
    //设置 开启状态
    public void SetOpenState(bool bOpen)
    {
        CheckInit();
        OpenState = bOpen;
        m_goImageOpen.SetActive(bOpen);
        // Opened hides the clickable button itself, so an opened item can no longer be clicked.
        m_btnItem.gameObject.SetActive(!bOpen);
    }

    public void SetShowDot(bool bShow)
    {
        CheckInit();
        DotShowState = bShow;
        m_goImageDot.SetActive(bShow);
    }
}
