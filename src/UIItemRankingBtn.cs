/*
 * Drives one ranking category tab that hands its CMD_Plaza.enTopType to the callback when clicked.
 * SetClickState can disable the tab and show a cover over it, and Set always starts the tab
 * clickable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIItemRankingBtn : MonoBehaviour
{
    GameObject m_goCover;
    Button m_btnItem;

	bool m_bInited = false;
	Action<CMD_Plaza.enTopType> AcClickCallBack;
    CMD_Plaza.enTopType m_enTopType;

    /// <summary>
    /// 初始化
    /// </summary>
    void CheckInit()
    {
        if (m_bInited == true)
            return;
        m_bInited = true;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_goCover = transform.FindChild("ImageCover").gameObject;
        m_btnItem.onClick.AddListener(() => { OnClick(m_btnItem); });
        m_goCover.SetActive(false);
    }
    void OnClick(Button btn)
    {
        //点击按钮音效  
        AudioCtr.instance.PlayKeySound();  
        if (btn == m_btnItem)
        {
            if (AcClickCallBack != null)
                AcClickCallBack(m_enTopType);
        }
    }

    public void Set(CMD_Plaza.enTopType enTopType, Action<CMD_Plaza.enTopType> AcClickCallBack)
    {
        CheckInit();
        m_enTopType = enTopType;
        this.AcClickCallBack = AcClickCallBack;

        SetClickState(true);
    }

    public void SetClickState( bool bCanClick )
    {
        CheckInit();
        // Turning off the Button component stops it from handling clicks; the cover is what marks
        // the tab as unavailable.
        m_btnItem.enabled = bCanClick;
        m_goCover.SetActive(!bCanClick);
    }

}
