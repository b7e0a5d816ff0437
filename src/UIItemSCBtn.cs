/*
 * Drives one shop tab button: it finds its ButtonItem and ImageCover children once, passes its
 * stored shop type to a callback when clicked, and switches between a clickable and a covered
 * state. No Awake is defined, so Set and SetClickState each call CheckInit first and can be the
 * first calls made. Set always returns the tab to clickable. SetClickState(false) disables the
 * Button component and shows the cover, and true does the reverse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城分页按钮：点击回报自己的商城类型，当前页不可点并显示遮盖
/// </summary>
public class UIItemSCBtn : MonoBehaviour
{
    GameObject m_goCover;
    Button m_btnItem;

    /// <summary>
    /// Guards CheckInit so the children are looked up and the click listener is added only once.
    /// </summary>
    bool m_bInited = false;
    Action<UIPanelShangCheng.EmShangChengType> AcClickCallBack;
    /// <summary>
    /// Shop type handed back to the callback on click; it is set by Set.
    /// </summary>
    UIPanelShangCheng.EmShangChengType m_emSCType;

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
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem && AcClickCallBack != null)
        {
            AcClickCallBack(m_emSCType);
        }
    }

    public void Set(UIPanelShangCheng.EmShangChengType emSCType, Action<UIPanelShangCheng.EmShangChengType> AcClickCallBack)
    {
        CheckInit();
        m_emSCType = emSCType;
        this.AcClickCallBack = AcClickCallBack;
        SetClickState(true);
    }

    public void SetClickState(bool bCanClick)
    {
        CheckInit();
        m_btnItem.enabled = bCanClick;
        m_goCover.SetActive(!bCanClick);
    }

    public void SetShowState(bool bShow)
    {
        gameObject.SetActive(bShow);
    }
}
