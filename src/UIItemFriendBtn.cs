/*
 * A tab-style button with an "open" image and a dot badge. Set binds an index and a callback, then
 * turns both states off. SetOpenState swaps the button for the open image, and SetShowDot toggles
 * the dot; each mirrors its state in a public property. A click reports the index to the callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFriendBtn : MonoBehaviour
{
    //打开状态
    public bool OpenState {
        get;
        set;
    }
    //红点显示状态
    public bool DotShowState {
        get;
        set;
    }

    /// <summary>
    /// -1 means no index has been set yet, and OnClick ignores negative indexes.
    /// </summary>
    private int m_nItemID = -1;
    private Button m_btnItem;
    private GameObject m_goImageOpen;
    private GameObject m_goImageDot;
    private bool m_bInited = false;
    private Action<int> AcClickCallBack;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_btnItem = transform.FindChild("ButtonItem").GetComponent<Button>();
        m_goImageDot = transform.FindChild("ImageDot").gameObject;
        m_goImageOpen = transform.FindChild("ImageOpen").gameObject;

        m_btnItem.onClick.AddListener(()=> { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            if (AcClickCallBack != null && m_nItemID >= 0)
            {
                AcClickCallBack(m_nItemID);
            }
        }
    }

    public void Set(int nItemID, Action<int> AcClickCallBack)
    {
        CheckInit();

        m_nItemID = nItemID;

        this.AcClickCallBack = AcClickCallBack;

        SetShowDot(false);
        SetOpenState(false);
    }

    //设置打开状态(打开时显示打开图片，隐藏按钮)
    public void SetOpenState(bool bOpen)
    {
        // Calls CheckInit itself, so the state can be set before Set has run.
        CheckInit();
        OpenState = bOpen;
        m_goImageOpen.SetActive(bOpen);
        // While the tab is open its button is hidden, so it cannot be clicked again until it is
        // closed.
        m_btnItem.gameObject.SetActive(!bOpen);
    }

    //设置红点显示状态
    public void SetShowDot(bool bShow)
    {
        CheckInit();
        DotShowState = bShow;
        m_goImageDot.SetActive(bShow);
    }
}
