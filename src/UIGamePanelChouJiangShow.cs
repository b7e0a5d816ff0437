/*
 * Runs the card-pick screen that follows a confirmed draw. Set must be called first: it records
 * the tier's step type, makes sure enough card clones exist and hides every card button. Show then
 * starts a coroutine that flies the card buttons in from the list centre, enables clicks after one
 * second and starts a ten-second countdown. An accepted card click hides the panel, sends message
 * 230 with the step type and stops the countdown; if the countdown runs out, the panel hides with
 * animation instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using GameCmd;
using DG.Tweening;
using GameMsg;


//抽奖展示界面

public class UIGamePanelChouJiangShow : UIPanelBase {
    private static UIGamePanelChouJiangShow _instance;

    private Transform m_trPanelSelf;
    private Transform m_trPanelKaPaiList;
    private GameObject m_goModelKaPai;
    private List<GameObject> m_liKaPai = new List<GameObject>();
    private ChildList m_CLTime;
    private bool m_bInited = false;
    /// <summary>
    /// Step type of the tier passed to Set. It is the only value sent with the draw request; the
    /// index of the clicked card is not sent.
    /// </summary>
    private uint m_uStepType = 0;
    /// <summary>
    /// Stays false until the fly-in has finished, so clicks during the animation are ignored.
    /// </summary>
    private bool m_bEnableBtns = false;
    private float m_fLastClickTime = 0;
    private float m_fClickCd = 0.5f;
    /// <summary>
    /// Starting value of the countdown, in seconds.
    /// </summary>
    private int m_nTimeDone = 10;

    private int m_nCurTime = 0;

    public static UIGamePanelChouJiangShow instance {
        get {
            _instance.Init();
            return _instance;
        }
    }

    void Awake() {
        if ( _instance == null ) {
            _instance = this;
        }
    }

    public void Init() {
        if ( m_bInited ) {
            return;
        }
        m_bInited = true;

        m_trPanelSelf = transform.FindChild( "PanelChoujiangShow" );

        //1.第一次生成出来这个节点
        if ( m_trPanelSelf == null ) {
            //根
            GameObject goTarGet = AssetsLoadCtr.GetUIPrefab( "Game/PanelChoujiangShow" );
            GameObject goRoot = GameObject.Instantiate( goTarGet );
            goRoot.SetActive( false );
            goRoot.name = "PanelChoujiangShow";
            goRoot.transform.SetParent( transform );
            goRoot.transform.localScale = Vector3.one;
            RectTransform rt = goRoot.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2( 0.5f, 0.5f );
            rt.anchorMax = new Vector2( 0.5f, 0.5f );
            rt.sizeDelta = new Vector2( 1284, 742 );
            rt.anchoredPosition3D = new Vector3( 0.0f, 0.0f, -400.0f );
            m_trPanelSelf = goRoot.transform;
        }

        Transform trContent = m_trPanelSelf.FindChild( "PanelContent" );

        //设置基本属性
        SetSelfAndContent( m_trPanelSelf, trContent, UIPanelBase.EmShowType.Shadow );

        // Leaves the panel hidden with no animation until Show is called.
        base.Hide( false );

        m_trPanelKaPaiList = trContent.FindChild( "PanelKaPaiList" );
        m_goModelKaPai = m_trPanelKaPaiList.FindChild( "PanelKaPai" ).gameObject;
        // The template card's button is hidden and the template itself is deactivated. Clones copy
        // that state.
        m_goModelKaPai.transform.FindChild( "Button" ).gameObject.SetActive( false );
        m_goModelKaPai.SetActive( false );

        // Holds the countdown digits. It stays hidden until StartTimeDown runs.
        m_CLTime = Util.AddAnyComponent<ChildList>( trContent.FindChild( "PanelTime" ) );
        m_CLTime.gameObject.SetActive( false );
    }

    //本轮步骤
    public UIGamePanelChouJiangShow Set( CMD_GameScene.CMD_S_Golden_Raffle_Step Step ) {
        m_uStepType = Step.step_type_;

        int nConut = (int)Step.reward_count_;
        // Only missing cards are created and existing ones are reused. Example: with 4 cards and
        // reward_count_ 6, two are added; with reward_count_ 3, none are added and cards 3 and 4
        // are hidden.
        int nNeedNewCount = nConut - m_liKaPai.Count;
        if ( nNeedNewCount > 0 ) {

            for ( int i = 0; i < nNeedNewCount; i++ ) {
                GameObject goNew = GameObject.Instantiate( m_goModelKaPai );
                goNew.transform.SetParent( m_goModelKaPai.transform.parent );
                goNew.transform.localScale = Vector3.one;
                Vector3 pos = goNew.transform.localPosition;
                pos.z = 0.0f;
                goNew.transform.localPosition = pos;
                goNew.gameObject.SetActive( true );

                Button btn = goNew.transform.FindChild( "Button" ).GetComponent<Button>();
                // Read before Add, so each closure keeps its own card index (0, 1, 2, …) rather
                // than a shared loop variable.
                int nCurID = m_liKaPai.Count;
                btn.onClick.AddListener( () => { OnClickKaPai( nCurID ); } );
                m_liKaPai.Add( goNew );
            }
        }
        for ( int i = 0; i < m_liKaPai.Count; i++ ) {
            m_liKaPai[i].SetActive( i < nConut );
        }
        //先隐藏所有卡牌
        for ( int i = 0; i < m_liKaPai.Count; i++ ) {
            // Buttons start hidden so the coroutine in Show can reveal them as they fly in.
            m_liKaPai[i].transform.FindChild( "Button" ).gameObject.SetActive( false );
        }
        // Returns the instance so the caller can chain .Show().
        return _instance;
    }



    public override void Show() {
        base.Show();
        //播放动画
        StartCoroutine( ShowCaPaiAni() );
    }

    /// <summary>
    /// Clicks stay disabled until the end of the frame and another 0.05 s have passed, and then
    /// through the fly-in.
    /// </summary>
    private IEnumerator ShowCaPaiAni() {
        m_bEnableBtns = false;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds( 0.05f );

        for ( int i = 0; i < m_liKaPai.Count; i++ ) {
            Transform trKaPai = m_liKaPai[i].transform.FindChild( "Button" );
            // Each button is moved to the list's world centre, then tweened back to its local
            // origin in 0.5 s with an overshoot ease.
            trKaPai.position = m_trPanelKaPaiList.transform.position;
            trKaPai.gameObject.SetActive( true );
            trKaPai.DOLocalMove( Vector3.zero, 0.5f ).SetEase( Ease.OutBack );
        }

        // The one-second wait outlasts the 0.5 s tween before clicks are enabled.
        yield return new WaitForSeconds( 1.0f );
        m_bEnableBtns = true;

        StartTimeDown();
    }

    /// <summary>
    /// A click is dropped if cards are not enabled yet or if it comes within 0.5 s of the last
    /// accepted click.
    /// </summary>
    private void OnClickKaPai( int nKaPaiID ) {
        if ( m_bEnableBtns == false )
            return;
        //频率控制
        if ( Time.time - m_fLastClickTime < m_fClickCd )
            return;
        m_fLastClickTime = Time.time;
        AudioCtr.instance.PlayKeySound();
        Debug.Log( "点击抽奖，卡牌id:" + nKaPaiID );
        if ( nKaPaiID < m_liKaPai.Count ) {
            Hide( false );
            MsgGameDeal.ClientSendDataDo( 230, m_uStepType );
            Debug.Log( "客户端申请抽奖：" + m_uStepType );
        }
        StopTimeDown();
    }

    //开始倒计时
    private void StartTimeDown() {
        // Any running timer is cancelled first so two repeating calls never overlap. The first
        // tick runs at once and shows 9; after ten ticks 0 is shown, and the eleventh tick hides
        // the panel.
        StopTimeDown();
        m_nCurTime = m_nTimeDone;
        m_CLTime.gameObject.SetActive( true );
        InvokeRepeating( "TimeDone", 0.0f, 1.0f );
    }

    //定时函数
    private void TimeDone () {
        m_nCurTime--;
        if (m_nCurTime >= 0 ) {
            m_CLTime.SetList( "" + m_nCurTime, AssetsLoadCtr.s_dtyColorRingNum );
        } else {
            StopTimeDown();
            Hide( true );
        }
    }

    //停止倒计时
    private void StopTimeDown() {
        // CancelInvoke matches by method name, so this string must stay the same as the method
        // name TimeDone.
        CancelInvoke( "TimeDone" );
        m_CLTime.gameObject.SetActive( false );
    }
}
