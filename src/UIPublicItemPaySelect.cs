/*
 * Backs one payment-option button that shows a selection mark. It reports its option through a
 * callback when it is selected. Set must run before any other call, because it is the only path
 * that performs the child lookup.
 */
using UnityEngine;

using UnityEngine.UI;


using System;

public class UIPublicItemPaySelect : MonoBehaviour
{
    bool m_bInited = false;
    Button m_btnItem;
    GameObject m_goImageSelect;

    void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_btnItem = transform.GetComponent<Button>();
        m_goImageSelect = transform.FindChild("ImageSelect").gameObject;

        m_btnItem.onClick.AddListener(delegate
        {
            OnClick(m_btnItem);
        });

    }

    public UIPublicPanelOrderPay.EmPaySelect PaySelect
    {
        get;
        set;
    }

    void OnClick(Button btn)
    {
        if (btn == m_btnItem)
        {
            SetSelect(true);
        }
    }

    System.Action<UIPublicPanelOrderPay.EmPaySelect> AcSelectCallBack;
    public void Set(UIPublicPanelOrderPay.EmPaySelect emPaySelect, bool bSelect, System.Action<UIPublicPanelOrderPay.EmPaySelect> AcSelectCallBack)
    {
        CheckInit();

        this.PaySelect = emPaySelect;
        this.AcSelectCallBack = AcSelectCallBack;

        SetSelect(bSelect);
    }

    /// <summary>
    /// Only selecting notifies the callback, which receives the stored PaySelect; deselecting just
    /// hides the mark. This method uses m_goImageSelect without calling CheckInit.
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        m_goImageSelect.SetActive(bSelect);
        if(bSelect  && AcSelectCallBack != null)
        {
            AcSelectCallBack(PaySelect);
        }
    }
}
