/*
 * Runs the raffle screen: it shows a player how far they are towards each reward tier and lets
 * them start a draw at the tier they have reached. On first access through instance, Init loads or
 * finds the panel, caches its widgets and clones one reward slot per reward and one selector
 * button per tier. OnSelect then fills the panel from shared static state for the chosen tier:
 * GameLogic.s_nChouJiangStep (the tier reached, -1 for none), GameLogic.s_bCanChouJiang,
 * DataStorage.GoldenParam (current pool coins and fish) and DataStorage.GoldenRaffleStepList
 * (per-tier thresholds and rewards). After the player confirms a draw, the chosen tier's data goes
 * to UIGamePanelChouJiangShow and this panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

/*
     抽奖界面
*/
public class UIGamePanelChouJiangNew : UIPanelBase {
    private const string TAG = "UIGamePanelChouJiangNew-> ";

    /// <summary>
    /// Set by the first instance to run Awake, and never replaced after that.
    /// </summary>
    private static UIGamePanelChouJiangNew _instance;

    private Transform trPanelAllChouJiang;//用来隐藏

    private Transform m_trFish;     //捕鱼进度
    private Transform m_trPanelGoldPool;    //金币池进度

    private Button m_btnChouJiang;  //抽奖按钮
    private Button m_btnChaKanTuJian;//查看图鉴按钮
    private Button m_btnExit;       //关闭
    private Button m_btnBlack;      //阴影

    private Image m_imgGoldPoolProgress;
    private Image m_imgFishNumberProgress;

    private Text m_txGoldPool;
    private Text m_txFishNumber;
    private Text m_txChouJiangDes;  //抽奖描述

    private List<UnityEngine.GameObject> m_LiReward = new List<UnityEngine.GameObject>();
    private List<UnityEngine.GameObject> m_dtyUIPanelCJBtn = new List<UnityEngine.GameObject>();
    /// <summary>
    /// Holds the list that DataStorage.GoldenRaffleStepList returns when this component is built.
    /// Several methods below read DataStorage.GoldenRaffleStepList directly, so both refer to the
    /// same tiers only while that static keeps returning this list.
    /// </summary>
    private List<CMD_GameScene.CMD_S_Golden_Raffle_Step> ChouJiangList = DataStorage.GoldenRaffleStepList;
    private int m_nStep;
    /// <summary>
    /// One-shot guide hook. It is invoked and then set to null when the panel is closed or the draw
    /// button is pressed, so it fires at most once per assignment.
    /// </summary>
    public Action AcGuideCallBack;
    private GameObject m_goRewardItem;
    private GameObject m_goPanelChouJiangItem;

    //是否已经初始化
    private bool m_bInited = false;

    //当前界面步骤
    private int m_nNowStep;

    ///Instance
    public static UIGamePanelChouJiangNew instance {
        // Calls Init on every access, but Init does its work only the first time. This needs Awake
        // to have set _instance first, or the getter throws.
        get {
            _instance.Init();
            return _instance;
        }
    }
    /// <summary>
    /// Returns the instance without initialising it, for callers that must not trigger the panel
    /// build.
    /// </summary>
    public static UIGamePanelChouJiangNew instance2 {
        get {
            return _instance;
        }
    }

    void Awake() {
        if ( _instance == null ) {
            _instance = this;
        }
    }

    /*
        初始化 
    */
    public void Init() {
        // Returns at once after the first call. The flag is set before any lookup runs, so if a
        // lookup throws partway through, later calls will not retry.
        if ( m_bInited )
            return;
        m_bInited = true;

        // The panel may already sit under this object in the scene. The prefab is instantiated
        // only when it is missing.
        Transform trPanelChouJiang = transform.FindChild( "PanelChoujiang" );

        //1.第一次生成出来这个节点
        if ( trPanelChouJiang == null ) {
            //根
            GameObject goTarGet = AssetsLoadCtr.GetUIPrefab( "Game/PanelChoujiang" );
            GameObject goRoot = GameObject.Instantiate( goTarGet );
            // The new object is kept inactive while it is parented and sized. It is placed at the
            // centre at a fixed 1284x742 size, with z set to -400.
            goRoot.SetActive( false );
            goRoot.name = "PanelChoujiang";
            goRoot.transform.SetParent( transform );
            goRoot.transform.localScale = Vector3.one;
            RectTransform rt = goRoot.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2( 0.5f, 0.5f );
            rt.anchorMax = new Vector2( 0.5f, 0.5f );
            rt.sizeDelta = new Vector2( 1284, 742 );
            rt.anchoredPosition3D = new Vector3( 0.0f, 0.0f, -400.0f );
            trPanelChouJiang = goRoot.transform;
        }

        // The root is activated so its children can be set up. base.Hide(false) then returns it to
        // the hidden state with no animation, until Show is called.
        trPanelChouJiang.gameObject.SetActive( true );
        Transform trContent = trPanelChouJiang.FindChild( "PanelContent" );

        //设置基本属性
        SetSelfAndContent( trPanelChouJiang, trContent, UIPanelBase.EmShowType.Shadow );

        base.Hide( false );

        trPanelAllChouJiang = trContent.FindChild( "PanelAllChouJiang" );

        //捕鱼进度条
        m_trFish = trPanelAllChouJiang.FindChild( "PanelFishNumber" );
        //金币池进度条
        m_trPanelGoldPool = trPanelAllChouJiang.FindChild( "PanelGoldPool" );

        //金币池进度条
        m_imgGoldPoolProgress = m_trPanelGoldPool.FindChild( "ImageProgress" ).GetComponent<Image>();
        m_txGoldPool = m_trPanelGoldPool.FindChild( "TextExp" ).GetComponent<Text>();
        //捕鱼进度条
        m_imgFishNumberProgress = m_trFish.FindChild( "ImageProgress" ).GetComponent<Image>();
        m_txFishNumber = m_trFish.FindChild( "TextExp" ).GetComponent<Text>();
        m_txChouJiangDes = trPanelAllChouJiang.FindChild( "TextChouJiangDes" ).GetComponent<Text>();

        //Scrollview
        Transform trPanelScrollList = trContent.FindChild( "PanelScrollViewList" );
        Transform trScorllView = trPanelScrollList.FindChild( "ScrollView" );
        GameObject goScrollView = trScorllView.gameObject;
        // The first child of the scroll content is used as a template only. It stays inactive, and
        // its clones are added as its siblings.
        m_goRewardItem = goScrollView.GetComponent<ScrollRect>().content.GetChild( 0 ).gameObject;
        m_goRewardItem.SetActive( false );


        // Template for the tier selector buttons. It stays inactive in the same way as the reward
        // template.
        m_goPanelChouJiangItem = trContent.FindChild( "StepPanelList" ).FindChild( "PanelChouJiangItem" ).gameObject;
        m_goPanelChouJiangItem.SetActive( false );
        //关闭按钮
        m_btnExit = trContent.FindChild( "ButtonExit" ).GetComponent<Button>();
        //阴影按钮
        m_btnBlack = trContent.FindChild( "ButtonBlack" ).GetComponent<Button>();
        //查看图鉴按钮
        m_btnChaKanTuJian = trContent.FindChild( "ButtonChaKanTuJian" ).GetComponent<Button>();

        //抽奖按钮
        m_btnChouJiang = trContent.FindChild( "ButtonChouJiang" ).GetComponent<Button>();

        // Each listener passes its own button, so OnClick can tell the buttons apart by reference.
        m_btnExit.onClick.AddListener( () => { OnClick( m_btnExit ); } );
        m_btnBlack.onClick.AddListener( () => { OnClick( m_btnBlack ); } );
        m_btnChaKanTuJian.onClick.AddListener( () => { OnClick( m_btnChaKanTuJian ); } );
        m_btnChouJiang.onClick.AddListener( () => { OnClick( m_btnChouJiang ); } );

        // Both builders index ChouJiangList, so the tier list must be filled and non-empty before
        // the first Init.
        CreatRewardList();
        CreatStepItem();
    }

    /// <summary>
    /// 生成物品奖励列表
    /// </summary>
    public void CreatRewardList() {
        // Slot count comes from tier 0 only. SetRewardList later fills m_LiReward[i] up to the
        // chosen tier's reward_count_, so it relies on no tier having more rewards than tier 0.
        for ( int i = 0; i < ChouJiangList[0].reward_count_; i++ ) {
            GameObject goRewardItem = GameObject.Instantiate( m_goRewardItem );
            goRewardItem.transform.SetParent( m_goRewardItem.transform.parent );
            goRewardItem.transform.localScale = Vector3.one;
            // Each clone takes the template's local x and y with z set to 0.
            Vector3 pos = m_goRewardItem.transform.localPosition;
            pos.z = 0.0f;
            goRewardItem.transform.localPosition = pos;
            goRewardItem.SetActive( true );
            m_LiReward.Add( goRewardItem );
        }
    }

    /// <summary>
    /// 创建Item
    /// </summary>
    public void CreatStepItem() {
        // One selector per tier. Each is given its tier index i, which is the id that UpdateButton
        // compares against.
        for ( int i = 0; i < ChouJiangList.Count; i++ ) {
            GameObject goRewardItem = GameObject.Instantiate( m_goPanelChouJiangItem );
            goRewardItem.transform.SetParent( m_goPanelChouJiangItem.transform.parent );
            goRewardItem.transform.localScale = Vector3.one;
            Vector3 pos = m_goPanelChouJiangItem.transform.localPosition;
            pos.z = 0.0f;
            goRewardItem.transform.localPosition = pos;
            goRewardItem.SetActive( true );
            m_dtyUIPanelCJBtn.Add( goRewardItem );
            UIItemCJBtn UIItemCJBtn = Util.AddAnyComponent<UIItemCJBtn>( goRewardItem );
            UIItemCJBtn.Set( i );
        }
    }

    /// <summary>
    /// 设置当前步骤的奖励列表
    /// </summary>
    public void SetRewardList( int nStep ) {
        // Out-of-range tiers, including -1 when no tier is reached yet, are ignored.
        if ( nStep < 0 || nStep >= DataStorage.GoldenRaffleStepList.Count )
            return;

        // Binds reward slot i to entry i of the chosen tier. Slots past this tier's count keep
        // whatever they showed before.
        for ( int i = 0; i < DataStorage.GoldenRaffleStepList[nStep].reward_count_; i++ ) {
            UIItemChouJiang UIItem = Util.AddAnyComponent<UIItemChouJiang>( m_LiReward[i] );
            UIItem.Set( i, ChouJiangList[nStep] );
        }
    }

    //按钮回调
    private void OnClick( Button btn ) {
        AudioCtr.instance.PlayKeySound();
        //关闭界面按钮
        if ( btn == m_btnExit || btn == m_btnBlack ) {
            // Exit and the shadow button both close with animation, then run the pending guide
            // hook.
            base.Hide( true );
            if ( AcGuideCallBack != null ) {
                AcGuideCallBack();
                AcGuideCallBack = null;
            }
        }

        //查看图鉴
        if ( btn == m_btnChaKanTuJian ) {
            DataeyeStatistic.Record( "游戏-主界面-抽奖-图鉴" );
            //点击后，打开图鉴界面
            UIGamePanelYuZhong.instance.ShowAndCallback( () => {
                this.Show();
            } );
            base.Hide( true );
        }

        //抽奖按钮
        if ( btn == m_btnChouJiang ) {
            if ( AcGuideCallBack != null ) {
                AcGuideCallBack();
                AcGuideCallBack = null;
            }
            // iType is the next tier index plus one. With no tier reached (step -1) it is 1 and
            // logs the beginner event; values outside 1..6 log nothing.
            int iType = GameLogic.s_nChouJiangStep + 1;
            switch ( iType ) {
                case 1:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-新手抽奖" );
                    break;
                case 2:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-普通抽奖" );
                    break;
                case 3:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-青铜抽奖" );
                    break;
                case 4:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-白银抽奖" );
                    break;
                case 5:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-黄金抽奖" );
                    break;
                case 6:
                    DataeyeStatistic.Record( "游戏-主界面-抽奖-白金抽奖" );
                    break;
            }
            string info = string.Empty;
            // iType also indexes the next tier above the current one. Example: with a current step
            // of 1, the name and threshold come from entry 2. If that threshold is 50000 and the
            // pool holds 32000, the message asks for 18000 more.
            if ( iType < ChouJiangList.Count ) {
                string nameStep = DataConvert.ByteToString( ChouJiangList[iType].name_, true );
                int nNeedGold = (int)( ChouJiangList[iType].golden_pool_ - DataStorage.GoldenParam.golden_pool_ );
                // XX and YYY are placeholders in the message template, replaced with the tier name
                // and the missing amount.
                info = "您距离XX段位抽奖还差YYY鱼币，每次抽奖将消耗所有的奖池鱼币，确认抽奖吗？".Replace( "XX", nameStep ).Replace( "YYY", nNeedGold.ToString() );
            } else {
                info = "每次抽奖将消耗所有的奖池鱼币，确认抽奖吗？";
            }
            // On Sure, the draw uses the current tier, or tier 0 when no tier has been reached.
            // This panel is then hidden without animation while the card screen shows.
            UIPublicPanelTipMore.instance.ShowWithBts( info, UIPublicPanelTipMore.EnBtnType.Cancel, UIPublicPanelTipMore.EnBtnType.Sure, ( bFlag ) => {
                if ( bFlag ) {
                    if ( GameLogic.s_nChouJiangStep >= 0 ) {
                        UIGamePanelChouJiangShow.instance.Set( ChouJiangList[GameLogic.s_nChouJiangStep] ).Show();
                    } else {
                        UIGamePanelChouJiangShow.instance.Set( ChouJiangList[0] ).Show();
                    }
                    base.Hide( false );
                }
            }, true );
        }
    }

    //根据等级更新当前是否已选择抽奖等级
    private void UpdateButton( int id ) {
        // Highlights only the selector whose index equals id. An id of -1 highlights none.
        for ( int i = 0; i < ChouJiangList.Count; i++ ) {
            UIItemCJBtn UIItemCJbtn = Util.AddAnyComponent<UIItemCJBtn>( m_dtyUIPanelCJBtn[i] );
            UIItemCJbtn.SetOnSelet( i == id );
        }
    }

    /// <summary>
    /// 点击切换抽奖步骤
    /// </summary>
    public void OnSelect( int nStep ) {
        // Refreshes the text and progress bars, then the reward slots, then the selector
        // highlight, all for the same tier.
        UpdateInfo( nStep );
        SetRewardList( nStep );
        UpdateButton( nStep );
    }

    /// <summary>
    /// 更新当前选中步骤
    /// </summary>
    public void UpdateInfo( int nStep ) {
        // The tier is stored first so UpdateGoldAndFish can redraw it later, even if the guard
        // below returns early.
        m_nNowStep = nStep;
        if ( GameLogic.s_nChouJiangStep > DataStorage.GoldenRaffleStepList.Count - 1 )
            return;
        if ( GameLogic.s_bCanChouJiang ) {
            //可以抽奖且当前是最高级
            if ( GameLogic.s_nChouJiangStep == DataStorage.GoldenRaffleStepList.Count - 1 ) {
                trPanelAllChouJiang.gameObject.SetActive( true );
                m_txGoldPool.text = DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep].golden_pool_.ToString();
                m_imgGoldPoolProgress.fillAmount = 1;
                m_txFishNumber.text = DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep].fish_count_ + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep].fish_count_;
                m_imgFishNumberProgress.fillAmount = 1;
                // Viewing a lower tier than the one reached swaps the draw button for the
                // catalogue button. The text names the tier where the player's pool can be drawn.
                if ( nStep < GameLogic.s_nChouJiangStep ) {
                    m_btnChouJiang.gameObject.SetActive( false );
                    m_btnChaKanTuJian.gameObject.SetActive( true );
                    m_txChouJiangDes.text = "您的奖池鱼币数量只能在XXX段位参与抽奖！".Replace( "XXX", DataConvert.ByteToString( ChouJiangList[GameLogic.s_nChouJiangStep].name_, true ) );
                } else {
                    m_btnChouJiang.gameObject.SetActive( true );
                    m_btnChaKanTuJian.gameObject.SetActive( false );
                    m_txChouJiangDes.text = "您已满足抽奖条件，快去抽奖吧！";
                }
            }
            //可以抽奖且当前等级低于最高级
            else if ( nStep < GameLogic.s_nChouJiangStep ) {
                trPanelAllChouJiang.gameObject.SetActive( true );
                m_btnChouJiang.gameObject.SetActive( false );
                m_btnChaKanTuJian.gameObject.SetActive( true );
                // Shows the pool as current/next threshold and fills the bar by the same ratio.
                // For example, 32000/50000 gives 0.64.
                m_txGoldPool.text = DataStorage.GoldenParam.golden_pool_ + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                float fGoldPool = (float)DataStorage.GoldenParam.golden_pool_ / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                m_imgGoldPoolProgress.fillAmount = fGoldPool;
                // Fish caught is capped at 5 before it is shown. For example, 7 caught against a
                // next-tier count of 5 shows 5/5 and a full bar; 3 against 5 fills 0.6.
                uint nFishCount = (uint)(DataStorage.GoldenParam.fish_count_ > 5 ? 5 : DataStorage.GoldenParam.fish_count_);
                m_txFishNumber.text = nFishCount + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                float fFishCount = (float)nFishCount / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                m_imgFishNumberProgress.fillAmount = fFishCount;
                m_txChouJiangDes.text = "您的奖池鱼币数量只能在XXX段位参与抽奖！".Replace( "XXX", DataConvert.ByteToString( ChouJiangList[GameLogic.s_nChouJiangStep].name_, true ) );
            }
            //可以抽奖且当前等级等于当前高级
            else if ( nStep == GameLogic.s_nChouJiangStep ) {
                trPanelAllChouJiang.gameObject.SetActive( true );
                m_btnChouJiang.gameObject.SetActive( true );
                m_btnChaKanTuJian.gameObject.SetActive( false );
                m_txGoldPool.text = DataStorage.GoldenParam.golden_pool_ + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                float fGoldPool = (float)DataStorage.GoldenParam.golden_pool_ / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                m_imgGoldPoolProgress.fillAmount = fGoldPool;
                uint nFishCount = (uint)(DataStorage.GoldenParam.fish_count_ > 5 ? 5 : DataStorage.GoldenParam.fish_count_);
                m_txFishNumber.text = nFishCount + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                float fFishCount = (float)nFishCount / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                m_imgFishNumberProgress.fillAmount = fFishCount;
                m_txChouJiangDes.text = "您已满足抽奖条件，快去抽奖吧！";
            }
            //可以抽奖且当前是最低级
            else if ( nStep > GameLogic.s_nChouJiangStep ) {
                trPanelAllChouJiang.gameObject.SetActive( true );
                m_btnChouJiang.gameObject.SetActive( false );
                m_btnChaKanTuJian.gameObject.SetActive( true );
                m_txGoldPool.text = DataStorage.GoldenParam.golden_pool_ + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                float fGoldPool = (float)DataStorage.GoldenParam.golden_pool_ / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].golden_pool_;
                m_imgGoldPoolProgress.fillAmount = fGoldPool;
                uint nFishCount = (uint)(DataStorage.GoldenParam.fish_count_ > 5 ? 5 : DataStorage.GoldenParam.fish_count_);
                m_txFishNumber.text = nFishCount + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                float fFishCount = (float)nFishCount / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nChouJiangStep + 1].fish_count_;
                m_imgFishNumberProgress.fillAmount = fFishCount;
                m_txChouJiangDes.text = "捕获奖金鱼可继续累积奖池鱼币！";
            }
        }
        //不能抽奖且当前进度大于等于段位进度
        else {
            trPanelAllChouJiang.gameObject.SetActive( true );
            m_btnChouJiang.gameObject.SetActive( false );
            m_btnChaKanTuJian.gameObject.SetActive( true );
            // When no draw is allowed, a pool at or past the last tier's threshold shows that
            // threshold alone with a full bar.
            if ( DataStorage.GoldenParam.golden_pool_ >= DataStorage.GoldenRaffleStepList[DataStorage.GoldenRaffleStepList.Count - 1].golden_pool_ ) {
                m_txGoldPool.text = DataStorage.GoldenRaffleStepList[DataStorage.GoldenRaffleStepList.Count - 1].golden_pool_.ToString();
                m_imgGoldPoolProgress.fillAmount = 1;
            } else {
                // Otherwise, progress is measured against the tier after
                // GameLogic.s_nGoldPoolStep, not after s_nChouJiangStep.
                m_txGoldPool.text = DataStorage.GoldenParam.golden_pool_ + "/" + DataStorage.GoldenRaffleStepList[GameLogic.s_nGoldPoolStep + 1].golden_pool_.ToString();
                float fGoldPool = (float)DataStorage.GoldenParam.golden_pool_ / (float)DataStorage.GoldenRaffleStepList[GameLogic.s_nGoldPoolStep + 1].golden_pool_;
                m_imgGoldPoolProgress.fillAmount = fGoldPool;
            }
            uint nFishCount = (uint)(DataStorage.GoldenParam.fish_count_ > 5 ? 5 : DataStorage.GoldenParam.fish_count_);
            // With no draw allowed, fish progress is always measured against tier 0's fish count.
            m_txFishNumber.text = nFishCount + "/" + DataStorage.GoldenRaffleStepList[0].fish_count_;
            float fFishCount = (float)nFishCount / (float)DataStorage.GoldenRaffleStepList[0].fish_count_;
            m_imgFishNumberProgress.fillAmount = fFishCount;
            m_txChouJiangDes.text = "捕获奖金鱼可继续累积奖池鱼币！";

        }
    }

    public void ShowDetail() {
        // Opens on the tier the player has reached. The draw guide starts only when a draw is
        // allowed.
        OnSelect( GameLogic.s_nChouJiangStep );
        Show();
        DataeyeStatistic.Record( "游戏-主界面-抽奖" );
        if ( GameLogic.s_bCanChouJiang ) {
            UIPublicPanelXSYD.instance2.ShowGuideType2_ChouJiang();
        }


    }

    //关闭界面
    public override void Hide( bool bHasAni = true ) {
        // Passes the call to the base class only while the panel is showing, so a second Hide does
        // nothing.
        if ( ShowState ) {
            base.Hide( bHasAni );
        }
    }

    /// <summary>
    /// 更新抽奖进度条
    /// </summary>
    public void UpdateGoldAndFish() {
        // Redraws the text and bars for the last tier passed to UpdateInfo. Reward slots and
        // selector highlights are left unchanged.
        UpdateInfo( m_nNowStep );
    }
}
