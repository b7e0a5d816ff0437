/*
 * Runs one use of a YuLei item as a short-lived UI object that removes itself. UseYuLei binds the
 * children through CheckInit, records the type, count and seat, and places the icon at that seat's
 * position. For the local seat it also shows the aiming panel and starts a one-second countdown.
 * Either the local fire button or the end of the countdown calls StopTimeDown, which converts the
 * aim point to server coordinates and sends it through GameLogic.ClientYulei. SetYuLeiFire, when
 * its seat and ID match this instance, flies the moving sprite in an arc to the target and spawns
 * an explosion. HidePanelOther ends the object's life by removing it from the panel's list and
 * destroying it.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIGameItemYuLeiUse : MonoBehaviour
{
    private const string TAG = "UIGamePanelYuLeiUse-> ";
    #region 变量
    Transform m_trSelfPanel;
    Transform m_trOtherPanel;
    Transform m_trPanelReady;

    GameObject m_goCircle2;
    GameObject m_goCircle3;
    Image m_imgTimeDown;
    GameObject m_goFire;
    GameObject m_goYuLeiIcon;
    Image m_imgYuLei;
    Image m_imgYuLeiMove;
    Button m_btnFire;

    int m_nYuLeiID;
    int m_nYuLeiType;
    int m_nYuLeiCount;
    /// <summary>
    /// This is the countdown length in seconds; StartTimer ticks once a second from this value down
    /// to -1.
    /// </summary>
    int m_nYuLeiTimeDownTime = 6;
    int m_nYuLeiTimeDownLeft = 6;
    /// <summary>
    /// True only between StartTimeDown and StopTimeDown, so the fire button sends at most one
    /// request per countdown.
    /// </summary>
    bool bEnableFire = false;
    
    bool m_bInited = false;
    Vector3 m_v3TargetPos = Vector3.zero;
    Vector3 m_v3MiddlePos = Vector3.zero;
    Vector3 m_v3StartPos = Vector3.zero;
    /// <summary>
    /// The seat recorded by UseYuLei. SetYuLeiFire acts only when both its seat and its type ID
    /// match this field and m_nYuLeiID.
    /// </summary>
    int m_nChairID = -1;

    Sequence m_seqCircle2Rotate;
    Sequence m_seqCircle3Scale;

    public Action AcGuideCallBack { get; set; }
    #endregion
    #region 定义
    private void CheckInit()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        m_trSelfPanel       = transform.FindChild("PanelSelf");
        m_trOtherPanel      = transform.FindChild("PanelOther");
        m_trPanelReady      = m_trSelfPanel.FindChild("PanelReady");

        m_goCircle2    = m_trPanelReady.FindChild("PanelFocus").FindChild("ImageCircle2").gameObject;
        m_goCircle3    = m_trPanelReady.FindChild("PanelFocus").FindChild("ImageCircle3").gameObject;
        m_imgTimeDown       = m_trPanelReady.FindChild("ImageTimeDown").GetComponent<Image>();
        m_goFire            = m_trPanelReady.FindChild("ImageFire").gameObject;
        
        m_goYuLeiIcon       = m_trOtherPanel.FindChild("PanelYuLeiIcon").gameObject;
        m_imgYuLei          = m_goYuLeiIcon.transform.FindChild("ImageYuLei").GetComponent<Image>();
        m_imgYuLeiMove      = m_trOtherPanel.FindChild("ImageYuLeiMove").GetComponent<Image>();

        m_btnFire           = m_trSelfPanel.FindChild("ButtonFire").GetComponent<Button>();
        m_btnFire.onClick.AddListener(delegate { OnClick(m_btnFire); });

        // All four display parts start hidden, so nothing shows until UseYuLei turns parts on.
        ShowYuLeiMove(false);
        ShowYuLeiFire(false);
        ShowPanelSelf(false);
        ShowPanelOther(false);

        SelfRotate sRot = Util.AddAnyComponent<SelfRotate>(m_goYuLeiIcon);
        sRot.m_RotateDir = SelfRotate.EmRotateDir.Forward;
        sRot.m_fRotateSpeed = 50f;
    }
    #endregion

    #region 方法
    /// <summary>
    /// Kills the looping tweens so they stop driving the transforms of a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (m_seqCircle2Rotate != null)
        {
            m_seqCircle2Rotate.Kill(false);
        }
        if (m_seqCircle3Scale != null)
        {
            m_seqCircle3Scale.Kill(false);
        }
    }

    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();

        if (btn == m_btnFire)
        {
            //鱼雷开火
            if (!bEnableFire)
            {
                return;
            }
            bEnableFire = false;
            // The click position in screen pixels replaces the default aim point, which is the
            // ring center, before the request is sent.
            m_v3TargetPos = Input.mousePosition;
            StopTimeDown();
        }
    }
    public void ShowPanelSelf(bool bShow)
    {
        m_trSelfPanel.gameObject.SetActive(bShow);

        // Hiding cancels any pending HidePanelSelf. The guide call below runs on both show and
        // hide.
        if (!bShow)
        {
            CancelInvoke("HidePanelSelf");
        }
        UIPublicPanelXSYD.instance.ShowGuideType2_DropPropYuLei_3();
    }
    public void ShowPanelOther(bool bShow)
    {
        m_trOtherPanel.gameObject.SetActive(bShow);
        if (!bShow)
        {
            CancelInvoke("HidePanelOther");
        }
        else
        {
            // Showing schedules HidePanelOther after 8 seconds. Because HidePanelOther destroys
            // this object, that call ends the whole use unless a hide cancels it first.
            Invoke("HidePanelOther", 8);
        }
    }

    public void ShowPanelReady(bool bShow)
    {
        m_trPanelReady.gameObject.SetActive(bShow);
        if (bShow)
        {
            // The tweens are built once and then reused; later calls only toggle the panel. Each
            // sequence lasts one second per cycle and loops 99 times, about 99 seconds in all.
            if (m_seqCircle2Rotate == null)
            {
                m_seqCircle2Rotate = DOTween.Sequence();
                m_seqCircle2Rotate.Append(m_goCircle2.transform.DORotate(new Vector3(0, 0, 50), 0.5f).SetEase(Ease.InExpo));
                m_seqCircle2Rotate.Append(m_goCircle2.transform.DORotate(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutExpo));
                m_seqCircle2Rotate.SetLoops(99);
                m_seqCircle2Rotate.SetAutoKill(true);
                m_seqCircle2Rotate.Play();
            }
            if (m_seqCircle3Scale == null)
            {
                m_seqCircle3Scale = DOTween.Sequence();
                m_seqCircle3Scale.Append(m_goCircle3.transform.DOScale(new Vector3(0.6f, 0.6f, 1), 0.5f).SetEase(Ease.InExpo));
                m_seqCircle3Scale.Append(m_goCircle3.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutExpo));
                m_seqCircle3Scale.SetLoops(99);
                m_seqCircle3Scale.SetAutoKill(true);
                m_seqCircle3Scale.Play();
            }
        }
    }

    public void ShowTimeDown(bool bShow)
    {
        m_imgTimeDown.gameObject.SetActive(bShow);
    }
    public void ShowYuLeiFire(bool bShow)
    {
        m_goFire.SetActive(bShow);
    }
    public void ShowYuLeiMove(bool bShow)
    {
        m_imgYuLeiMove.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 鱼雷使用
    /// </summary>
    /// <param name="nYuLeiPropID">鱼雷类型</param>
    public void UseYuLei(int nYuLeiPropID, int nCount, int nChairId)
    {
        Debug.Log(TAG + "客户端使用鱼雷：" + nYuLeiPropID);
        CheckInit();
        m_nYuLeiType = nYuLeiPropID;
        m_nYuLeiCount = nCount;
        m_nChairID = nChairId;

        m_nYuLeiID = Util.GetYuLeiSelfTypeID(nYuLeiPropID);
        //使用者
        if (nChairId == GameLogic.s_iSelfChairID)
        {
            ShowPanelSelf(true);
            ShowPanelReady(true);
            ShowYuLeiFire(false);
            ShowTimeDown(true);
        }
        ShowPanelOther(true);
        ShowYuLeiMove(false);

        // 起点
        Vector3 v3StartPos = GameLogic.s_dtyPlayers[nChairId].PosPropsTar;
        // The default aim point is the ring center converted to screen space, so a countdown
        // timeout fires at the ring.
        m_v3TargetPos = m_goCircle3.transform.position;
        m_v3TargetPos = Util.SceneToScreen(m_v3TargetPos);
        m_v3StartPos = v3StartPos;
        Util.MatchingSpriteFromDty(m_imgYuLei, m_nYuLeiID.ToString(), AssetsLoadCtr.s_dtyGameYuLeiUse1Sp);
        Util.MatchingSpriteFromDty(m_imgYuLeiMove, m_nYuLeiID.ToString(), AssetsLoadCtr.s_dtyGameYuLeiUse2Sp);
        m_goYuLeiIcon.transform.position = m_v3StartPos;
        m_imgYuLeiMove.transform.position = m_v3StartPos;
        Debug.Log("UIGamePanelYuLeiUse-> 客户端使用鱼雷2：nChairId:" + nChairId + ",s_iSelfChairID:" + GameLogic.s_iSelfChairID);
        //另一个玩家客户端发射了鱼雷，要过滤，本方倒计时开始
        if (nChairId == GameLogic.s_iSelfChairID)
        {
            // Only the local seat counts down. Other seats just show the icon and wait for
            // SetYuLeiFire.
            StartTimeDown();
        }
    }
    private void UpDateTimeDown(int nTime)
    {
        Util.MatchingSpriteFromDty(m_imgTimeDown, nTime.ToString(), AssetsLoadCtr.s_dtyGameYuLeiTimeDownSp);
    }


    #region 倒计时
    private void StartTimeDown()
    {
        Debug.Log("开启鱼雷使用倒计时");
        ClearTimer();
        bEnableFire = true;
        m_nYuLeiTimeDownLeft = m_nYuLeiTimeDownTime;
        // Repeats every second and starts at once, so the first tick already decrements. From 6 it
        // shows 5 right away and 0 after five seconds; at the next tick, -1 calls StopTimeDown,
        // about six seconds after the start.
        InvokeRepeating("StartTimer", 0, 1);
    }
    private void StartTimer()
    {
        m_nYuLeiTimeDownLeft--;
        UpDateTimeDown(m_nYuLeiTimeDownLeft);

        // At zero the countdown image hides and the fire image shows; the request itself is sent
        // one tick later.
        if (m_nYuLeiTimeDownLeft == 0)
        {
            ShowYuLeiFire(true);
            ShowTimeDown(false);
        }
        else if(m_nYuLeiTimeDownLeft<0)
        {
            StopTimeDown();
        }
    }
    private void ClearTimer()
    {
        CancelInvoke("StartTimer");
    }
    /// <summary>
    /// Shared by a fire click and a timeout. It clears bEnableFire and the repeat timer before
    /// sending, so the request goes out only once.
    /// </summary>
    private void StopTimeDown()
    {
        bEnableFire = false;
        ClearTimer();
        Invoke("HidePanelSelf", 10);
        Invoke("HidePanelOther", 10);
        // The screen point is converted into server coordinates, and mirrored when the view is
        // reversed, before it is sent.
        Vector2 v2Target = Util.ScreenServerPosChange(m_v3TargetPos);
        if (Constant.s_bReverseView)
        {
            v2Target = Util.ScreenReverse(v2Target);
        }
        GameLogic.instance.ClientYulei(m_nYuLeiType, m_nYuLeiCount, v2Target);
        
        if (AcGuideCallBack != null)
        {
            AcGuideCallBack();
            AcGuideCallBack = null;
        }
        UIPublicPanelXSYD.instance2.HideGuideType2_DropPropYuLei_3();
    }
    #endregion
    public void SetYuLeiFire(int nChairID, int nYuleiID, Vector3 v3TargetPos)
    {
        if (m_nChairID == nChairID && m_nYuLeiID == nYuleiID)
        {
            ShowPanelReady(false);
            m_goYuLeiIcon.SetActive(false);
            ShowYuLeiMove(true);
            float fHight = 85;

            float fTimer1 = 0.5f;
            float fTimeDelay = 0;
            float fTimer2 = 0.5f;
            // The arc midpoint takes the average x of start and target, a fixed y of 85, and keeps
            // the z already in m_v3MiddlePos. With a start x of 100 and a target x of 500, it
            // passes through (300, 85).
            m_v3MiddlePos.x = (m_v3StartPos.x + v3TargetPos.x) * 0.5f;
            m_v3MiddlePos.y = fHight;
            Sequence seq = DOTween.Sequence();
            Tween t1 = m_imgYuLeiMove.transform.DOMove(m_v3MiddlePos, fTimer1).SetEase(Ease.OutExpo);
            seq.Append(t1);
            seq.AppendInterval(fTimeDelay);
            Tween t2 = m_imgYuLeiMove.transform.DOMove(v3TargetPos, fTimer2).SetEase(Ease.InExpo);
            seq.Append(t2);
            seq.SetAutoKill(true);
            seq.Play();
            // The explosion waits for both half-second legs, about one second in all; only the
            // local seat's explosion shakes the camera.
            seq.OnComplete(delegate () {
                YuLeiExplode(v3TargetPos, nChairID == GameLogic.s_iSelfChairID);
            });
        }
    }
    private void YuLeiExplode(Vector3 v3TargetPos,bool bSelf)
    {       
        ShowYuLeiMove(false);
        CreateAnExplode(v3TargetPos, bSelf);
        // Both hides are scheduled at 2 seconds, the same moment the explosion object is
        // destroyed.
        Invoke("HidePanelSelf", 2);
        Invoke("HidePanelOther", 2);
    }
    /// <summary>
    /// 创建鱼爆炸
    /// </summary>
    /// <param name="v3Pos"></param>
    private void CreateAnExplode(Vector3 v3Pos, bool bSelf)
    {
        // If the prefab is missing, no explosion or shake happens, but the panels still hide.
        GameObject goRound = AssetsLoadCtr.GetPrefab("Game/YuLeiExplode");
        if (goRound != null)
        {
            GameObject goExplode = Instantiate(goRound);
            v3Pos.z = 0;
            goExplode.transform.position = v3Pos;
            goExplode.SetActive(true);
            Destroy(goExplode, 2);
            if (bSelf)
            {
                CameraControl.instance.ShakeCamera2();
            }
        }
    }

    private void HidePanelSelf()
    {
        ShowPanelSelf(false);
    }
    private void HidePanelOther()
    {       
        ShowPanelOther(false) ;
        // Removes itself from the panel's list before Destroy so the list stops referencing this
        // object.
        UIGamePanelYuLeiUse.instance.m_liScriptItemYuleiUse.Remove(this);
        Destroy(this.gameObject);
    }

    #endregion
}
