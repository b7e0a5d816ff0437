/*
 * Drives the slide-out game menu. A show button slides the button strip in and a hide button
 * slides it back. Each of the four list buttons plays a short press animation, records a
 * statistics event and opens its own panel or the exit check. Opening the strip or pressing a list
 * button restarts a five-second timer, after which the strip slides away by itself. A
 * once-a-second poll mirrors the online-reward red-dot flag onto two dot images, one on the pay
 * button and one on the show button.
 */
#region Imports

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

#endregion

/// <summary>
/// 游戏菜单界面封装类
/// </summary>
public class UIGamePanelMenu : MonoBehaviour {
    private Transform m_trSelfPanel;
    private Transform m_trBtnImage;
    private Transform trRedPot;
    private Transform trRedPotOut;
    private Button m_btnMenuShow;
    private Button m_btnMenuHide;
    private Button m_btnFishs; //鱼种图鉴
    private Button m_btnPay;  //在线奖励
    private Button m_btnSet; //设置
    private Button m_btnReturn; //离开游戏
    /// <summary>
    /// Anchored positions the strip tweens between; only x differs.
    /// </summary>
    private Vector3 m_v3MoveShowPos = new Vector3(-278f, 202f, 0);
    private Vector3 m_v3MoveHidePos = new Vector3(136f, 202f, 0);
    /// <summary>
    /// Holds the opposite of the requested state while a slide runs, and the requested state once
    /// it ends.
    /// </summary>
    private bool m_bCurrentShowState;
    private float m_fAutoHideTime = 5f;

    private void Awake() {
        m_trSelfPanel = transform.FindChild("PanelMenu");
        m_trBtnImage = m_trSelfPanel.FindChild("ImageButtom");
        m_btnMenuShow = m_trSelfPanel.FindChild("ButtonShow").GetComponent<Button>();
        m_btnMenuHide = m_trSelfPanel.FindChild("ButtonHide").GetComponent<Button>();
        var trPanelList = m_trBtnImage.FindChild("PanelList");
        m_btnFishs = trPanelList.FindChild("ButtonFishs").GetComponent<Button>();
        m_btnPay = trPanelList.FindChild("ButtonPay").GetComponent<Button>();
        m_btnSet = trPanelList.FindChild("ButtonSet").GetComponent<Button>();
        m_btnReturn = trPanelList.FindChild("ButtonReturn").GetComponent<Button>();
        // These are the same pay button and show button found above, reached by full paths; their
        // dot images start hidden until the first poll.
        trRedPot = m_trSelfPanel.FindChild("ImageButtom").FindChild("PanelList").FindChild("ButtonPay").FindChild("Image");
        trRedPot.gameObject.SetActive(false);
        trRedPotOut = m_trSelfPanel.FindChild("ButtonShow").FindChild("Image");
        trRedPotOut.gameObject.SetActive(false);

        m_btnMenuShow.onClick.AddListener(() => { OnClick(m_btnMenuShow); });
        m_btnMenuHide.onClick.AddListener(() => { OnClick(m_btnMenuHide); });
        m_btnFishs.onClick.AddListener(() => { OnClick(m_btnFishs); });
        m_btnPay.onClick.AddListener(() => { OnClick(m_btnPay); });
        m_btnSet.onClick.AddListener(() => { OnClick(m_btnSet); });
        m_btnReturn.onClick.AddListener(() => { OnClick(m_btnReturn); });

        m_btnMenuShow.gameObject.SetActive(true);
        m_btnMenuHide.gameObject.SetActive(false);

        // First poll after one second, then once per second.
        InvokeRepeating("CheckDot", 1, 1);
    }
    private void CheckDot()
    {
        trRedPot.gameObject.SetActive(UIGamePanelBtns.instance.bShowRed);
        if(UIGamePanelBtns.instance.bShowRed)
        {
            trRedPotOut.gameObject.SetActive(true);
        }
        else
        {
            trRedPotOut.gameObject.SetActive(false);
        }
    }

    private void OnClick(Button btn) {

        AudioCtr.instance.PlayKeySound();
        if (btn != m_btnMenuShow && btn != m_btnMenuHide) {
            // Scales to 0.6 over 0.08 s and back (two yoyo loops, 0.16 s in all), then sets the
            // scale to exactly 1.
            btn.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.08f).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
                btn.transform.localScale = new Vector3(1, 1, 1);
            });
        }
        if (btn == m_btnMenuShow) {
            DataeyeStatistic.Record("游戏-菜单-显示");
            ShowPanel(true);
        } else if (btn == m_btnMenuHide) {
            ShowPanel(false);
        } else {
            // Any list button press restarts the auto-hide countdown, so the open strip stays
            // visible for five seconds after the last press.
            ResetTimeInvoke();
            if (btn == m_btnFishs) {
                DataeyeStatistic.Record("游戏-菜单-鱼种");
                UIGamePanelYuZhong.instance.Show();
            } else if (btn == m_btnPay) {
                DataeyeStatistic.Record("游戏-主界面-在线");
                UIGamePanelOnline.instance.Show();
            } else if (btn == m_btnSet) {
                DataeyeStatistic.Record("游戏-菜单-设置");
                UIPublicPanelGameSet.instance.Show();
            } else if (btn == m_btnReturn) {
                DataeyeStatistic.Record("游戏-菜单-返回");
                UICtr.instance.CheckExitGame();
            }
        }
    }

    /// <summary>
    /// 显示or隐藏面板
    /// </summary>
    private void ShowPanel(bool bShow) {
        // Clears any pending AutoHide so an earlier timer cannot close a strip that was just
        // reopened; only the open branch queues a new one.
        CancelInvoke("AutoHide");
        m_bCurrentShowState = !bShow;
        if (bShow) {
            m_btnMenuShow.gameObject.SetActive(false);
            m_btnMenuHide.gameObject.SetActive(true);
            Invoke("AutoHide", m_fAutoHideTime);
        } else {
            m_btnMenuShow.gameObject.SetActive(true);
            m_btnMenuHide.gameObject.SetActive(false);
        }
        // The target is picked from the in-flight flag set above; OnMoveDone runs with the
        // original bShow once the 0.5 s ease-out slide ends.
        m_trSelfPanel.FindChild("ImageButtom").GetComponent<RectTransform>().DOAnchorPos(m_bCurrentShowState ? m_v3MoveShowPos : m_v3MoveHidePos, 0.5f).OnComplete(() => {
            OnMoveDone(bShow);
        }).SetEase(Ease.OutCubic);
    }

    private void OnMoveDone(bool bShow) {
        m_bCurrentShowState = bShow;
    }

    private void AutoHide() {
        ShowPanel(false);
    }
    private void ResetTimeInvoke() {
        CancelInvoke("AutoHide");
        Invoke("AutoHide", m_fAutoHideTime);
    }
}
