/*
 * A function button tagged with an EmFuncBtns2 value that can carry an optional dot badge. Set
 * binds the value and a callback, then hides the dot. A click plays the key sound and reports the
 * value back. ShowDot toggles the dot when the object has one.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFuncBtns2 : MonoBehaviour
{
    private Button m_btnItem;
    private bool m_bInited = false;
    private Action<UIPanelFunction.EmFuncBtns2> AcClickCallBack;
    private GameObject m_goImgDot;
    private UIPanelFunction.EmFuncBtns2 m_emFuncBtns2;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;

        // ImageDot is optional, so m_goImgDot stays null on buttons without it.
        Transform trDot = transform.FindChild("ImageDot");
        if (trDot != null)
        {
            m_goImgDot = trDot.gameObject;
        }
        m_btnItem = transform.FindChild("Button").GetComponent<Button>();
        m_btnItem.onClick.AddListener(()=> { OnClick(m_btnItem); });
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            if (AcClickCallBack != null)
            {
                AcClickCallBack(m_emFuncBtns2);
            }
        }
    }

    public void Set(UIPanelFunction.EmFuncBtns2 emFuncBtns2, Action<UIPanelFunction.EmFuncBtns2> AcClickCallBack)
    {
        CheckInit();
        m_emFuncBtns2 = emFuncBtns2;
        this.AcClickCallBack = AcClickCallBack;
        // Every Set starts with the dot hidden; the owner turns it on afterwards with ShowDot.
        ShowDot(false);
    }

    public void ShowDot(bool bShow)
    {
        CheckInit();
        // For buttons without a dot this does nothing, so callers need not know which buttons have
        // one.
        if (m_goImgDot)
        {
            m_goImgDot.SetActive(bShow);
        }
    }
}
