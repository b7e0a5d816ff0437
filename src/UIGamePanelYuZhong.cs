using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 鱼种图鉴界面，可带一个关闭后的回调（从抽奖界面打开时关闭后回到抽奖界面）
/// </summary>
public class UIGamePanelYuZhong : UIPanelBase
{
    public static UIGamePanelYuZhong instance;

    private Button m_btnExit;
    private Button m_btnBlack;
    private Action m_AcOnHide;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Transform trSelf = transform.FindChild("PanelYuZhong");
        Transform trContent = trSelf.FindChild("PanelContent");
        SetSelfAndContent(trSelf, trContent, EmShowType.Scale1, Ease.Linear);
        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnBlack = trSelf.FindChild("ButtonBlack").GetComponent<Button>();
        m_btnExit.onClick.AddListener(OnClickClose);
        m_btnBlack.onClick.AddListener(OnClickClose);
        base.Hide(false);
    }

    public override void Show()
    {
        m_AcOnHide = null;
        base.Show();
    }

    public void ShowAndCallback(Action AcOnHide)
    {
        Show();
        m_AcOnHide = AcOnHide;
    }

    private void OnClickClose()
    {
        AudioCtr.instance.PlayKeySound();
        base.Hide(true);
        if (m_AcOnHide != null)
        {
            Action ac = m_AcOnHide;
            m_AcOnHide = null;
            ac();
        }
    }
}
