/*
 * A function button tagged with an EmFuncBtns1 value. Set binds the value and a callback, and a
 * click plays the key sound and reports the value back. Show turns the whole object on or off.
 * PlayAniJump plays the button's "ButtonJump" animation when it exists.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIItemFuncBtns1 : MonoBehaviour
{
    private Button m_btnItem;
    private bool m_bInited = false;
    private Action<UIPanelFunction.EmFuncBtns1> AcClickCallBack;
    private UIPanelFunction.EmFuncBtns1 m_emFuncBtns1;
    private Animation m_aniButton;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }

        m_bInited = true;

        m_btnItem = transform.FindChild("Button").GetComponent<Button>();
        m_btnItem.onClick.AddListener(()=> { OnClick(m_btnItem); });

        // The Animation component may be missing, which is why PlayAniJump checks it for null.
        m_aniButton = m_btnItem.GetComponent<Animation>();
    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnItem)
        {
            if (AcClickCallBack != null)
            {
                AcClickCallBack(m_emFuncBtns1);
            }
        }
    }

    public void Set(UIPanelFunction.EmFuncBtns1 emFuncBtns1, Action<UIPanelFunction.EmFuncBtns1> AcClickCallBack)
    {
        CheckInit();
        m_emFuncBtns1 = emFuncBtns1;
        this.AcClickCallBack = AcClickCallBack;
    }

    public void Show(bool bShow)
    {
        // Show does not call CheckInit, so it works before Set.
        this.gameObject.SetActive(bShow);
    }

    //播放跳动动画
    public void PlayAniJump()
    {
        if (m_aniButton != null)
        {
            // Skips playing when the component has no clip named ButtonJump. StopAll halts any
            // other clip before this one plays.
            if (m_aniButton["ButtonJump"])
            {
                m_aniButton.Play("ButtonJump", PlayMode.StopAll);
            }
        }
    }
}
