/*
 * Runs a rock-paper-scissors mini-game against a fish inside a Unity UI panel, driven by server
 * packets that arrive through public methods. Show stores the start packet and resets the panel.
 * Each GameInning spawns or keeps the fish, and IEEnablePunch then opens the punch buttons and a
 * one-second countdown. A button click or the countdown running out sends a choice through
 * GameLogic. GameInningResult waits for the fish reaction before IEnumShowInningResult shows both
 * punches and the gold, and GameEnd shows the reward and schedules Hide. Init must run before any
 * other member, because the others use the child references it fills in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

public class UIGamePanelMora : UIPanelBase 
{
    private const string TAG = "UIGamePanelMora-> ";

    /// <summary>
    /// Only the first Awake sets this, so any later instance of the component never becomes the
    /// shared one.
    /// </summary>
    private static UIGamePanelMora _instance;
    /// <summary>
    /// Calls Init on every access, which is cheap after the first call because of the m_bInited
    /// guard. It needs Awake to have run already.
    /// </summary>
    public static UIGamePanelMora instance
    {
        get
        {
            _instance.Init();

            return _instance;
        }
    }
    /// <summary>
    /// Returns the instance without calling Init, so the panel references may still be null if
    /// nothing has used instance yet.
    /// </summary>
    public static UIGamePanelMora instance2
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// False before Init has found the panel, and whenever the panel is inactive. The packet
    /// handlers check this to ignore messages while the panel is closed.
    /// </summary>
    public bool ShowState
    {
        get 
        {
            if(m_trSelfPanel)
            {
                return m_trSelfPanel.gameObject.activeSelf;
            }
            return false;
        }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    private Transform m_trSelfPanel;//自身面板
    private Button m_btnExit;
    private Transform m_trPanelInning;
    private Image m_imgInning;
    private Animator m_aniBox;
    private ChildList m_CLGold;
    private Transform m_trPanelPunchBtns;
    private Button m_btnJian;
    private Button m_btnBu;
    private Button m_btnQuan;
    private Transform m_trPanelTimeTip;
    private ChildList m_CLTimeTip;
    private Transform m_trPanelPunch;
    private Transform m_trPanelPunchPlayer;
    private Transform m_trPanelPunchFish;
    private Image m_imgPunchPlayer;
    private Image m_imgPunchFish;
    private Transform m_trPanelJinBiShow;
    private GameObject m_goGoldModel;
    private Transform m_trPanelFish;
    private Vector3 m_v3FishHidePos;
    private Vector3 m_v3FishShowPos;
    private RectTransform m_rtrFishDialog;
    private Text m_txFishDialog;
    /// <summary>
    /// Seconds the fish speech bubble stays up; each new line restarts this timer.
    /// </summary>
    private float m_fDialogShowTime = 3;
    /// <summary>
    /// Number of coin copies flown into the box after an inning the player wins with gold.
    /// </summary>
    private int m_nWinGoldShowCount = 20;
    private int m_nLastSortVipLevel = -1;//上次统一排序vip等级

    private bool m_bGamePlaying = false;        //游戏是否在进行中
    private bool m_bEnableMora = false;         //是否可以猜拳

    private bool m_bInited = false;

    /// <summary>
    /// Minimum seconds between accepted punch clicks; clicks arriving sooner are dropped.
    /// </summary>
    private float m_fLastClickCD = 0.2f;    //最后一次点击的CD

    /// <summary>
    /// Source of innings_time_ (countdown length in seconds), innings_count_ and tie_continue_, all
    /// read later by the inning coroutines.
    /// </summary>
    private CMD_GameScene.CMD_S_Mora_Start m_MoraStart;  //服务器传来的开始数据包

    private float m_fLastClickTime = 0;     //猜拳最后一次出拳按钮点击时间

    /// <summary>
    /// Fish id currently shown, which equals the inning id it was created for; -1 after GameStart
    /// forces the next inning to spawn a fish.
    /// </summary>
    private int m_nCurFishID = -1;

    /// <summary>
    /// Every spawned fish object is tracked here so DestoryAllFish can remove them in one pass.
    /// </summary>
    private List<GameObject> m_liMoraFish = new List<GameObject>();
    private MoraOneFish m_MoraOneFishCur = null;

    /// <summary>
    /// Seconds to wait after a new fish is spawned before the buttons appear.
    /// </summary>
    private float m_fInnintStartWait = 3;
    private int m_inning_id = 0;            //猜拳当前局ID
    /// <summary>
    /// True only while IEEnablePunch is inside its WaitForSeconds; SpeedUp uses it to decide where
    /// skipped time goes.
    /// </summary>
    private bool m_bEnablePunchWait = false;  //可以出拳时间
    private float m_fEnablePunchDelayTime = 0; //可出拳时间，额外延时
    /// <summary>
    /// Remaining seconds to show; UpdateInningTime decrements it once per tick and SpeedUp may cut
    /// it.
    /// </summary>
    private int m_nInningTime = 0;          //本局剩余倒计时时间
    private bool m_bInningTiming = false;   //是否本局有在倒计时

    CMD_GameScene.CMD_S_Mora_Inning_Result m_MoraInningResult;

    private Sequence m_seqShowGold = null;
    /// <summary>
    /// Both button tweens are built once, kept alive with auto-kill off and replayed with Restart;
    /// OnDestroy kills them.
    /// </summary>
    private Sequence m_seqPunchBtnShow = null;
    private Sequence m_seqPunchBtnHide = null;



    /// <summary>
    /// Finds the existing PanelMora child or instantiates the prefab, centred at a fixed 1284x742
    /// size. It then resolves every widget by fixed child names, so renaming a node in the prefab
    /// makes these lookups fail with a null reference. Listeners are attached here only once,
    /// thanks to m_bInited; without the guard each call would add duplicate handlers.
    /// </summary>
    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;

        m_trSelfPanel = transform.FindChild("PanelMora");
        if (m_trSelfPanel == null)
        {
            GameObject perfab = AssetsLoadCtr.GetUIPrefab("Game/PanelMora");
            GameObject trans = (GameObject)UnityEngine.GameObject.Instantiate(perfab);
            trans.name = "PanelMora";
            trans.transform.SetParent(transform);
            trans.transform.localScale = Vector3.one;
            RectTransform rt = trans.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0.5f, 0.5f);
            rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(1284, 742);
            rt.anchoredPosition3D = new Vector3(0, 0, -800);

            m_trSelfPanel = trans.transform;
        }
        // The panel starts hidden; Show is what makes it visible.
        m_trSelfPanel.gameObject.SetActive(false);
        Transform trPanelContent = m_trSelfPanel.FindChild("PanelContent");
        m_btnExit = trPanelContent.FindChild("ButtonExit").GetComponent<Button>();
        m_trPanelInning = trPanelContent.FindChild("PanelInning");
        m_imgInning = m_trPanelInning.FindChild("Image").GetComponent<Image>();
        Transform trPanelDi = trPanelContent.FindChild("PanelDi");
        m_aniBox = trPanelDi.FindChild("ImageBox").GetComponent<Animator>();
        m_CLGold = Util.AddAnyComponent<ChildList>(trPanelDi.FindChild("PanelGold"));
        m_trPanelPunchBtns = trPanelContent.FindChild("PanelPunchBtns");
        m_btnJian = m_trPanelPunchBtns.FindChild("ButtonJian").GetComponent<Button>();
        m_btnBu = m_trPanelPunchBtns.FindChild("ButtonBu").GetComponent<Button>();
        m_btnQuan = m_trPanelPunchBtns.FindChild("ButtonQuan").GetComponent<Button>();
        m_trPanelTimeTip = trPanelContent.FindChild("PanelTimeTip");
        m_CLTimeTip = Util.AddAnyComponent<ChildList>(m_trPanelTimeTip);
        m_trPanelPunch = trPanelContent.FindChild("PanelPunch");
        m_trPanelPunchPlayer = m_trPanelPunch.FindChild("PanelPunchPlayer");
        m_trPanelPunchFish = m_trPanelPunch.FindChild("PanelPunchFish");
        m_imgPunchPlayer = m_trPanelPunchPlayer.FindChild("Image").GetComponent<Image>();
        m_imgPunchFish = m_trPanelPunchFish.FindChild("Image").GetComponent<Image>();
        m_trPanelJinBiShow = trPanelContent.FindChild("PanelJinBiShow");
        m_goGoldModel = m_trPanelJinBiShow.FindChild("JinbiModel").gameObject;
        m_goGoldModel.SetActive(false);
        m_trPanelFish = trPanelContent.FindChild("PanelFishShow");
        // World positions are captured once here, as the start and end points of each fish's
        // entrance.
        m_v3FishHidePos = m_trPanelFish.FindChild("PanelPosHide").position;
        m_v3FishShowPos = m_trPanelFish.FindChild("PanelPosShow").position;
        m_rtrFishDialog = trPanelContent.FindChild("PanelDialog").GetComponent<RectTransform>();
        m_txFishDialog = m_rtrFishDialog.FindChild("Text").GetComponent<Text>();
        m_rtrFishDialog.gameObject.SetActive(false);
        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnJian.onClick.AddListener(() => { OnClickPunch(m_btnJian); });
        m_btnBu.onClick.AddListener(() => { OnClickPunch(m_btnBu); });
        m_btnQuan.onClick.AddListener(() => { OnClickPunch(m_btnQuan); });
    }
    /// <summary>
    /// Clears any running countdown before the panel becomes visible, then resets the round state
    /// through GameStart.
    /// </summary>
    public void Show(CMD_GameScene.CMD_S_Mora_Start Mora_Start, float fMsgDelayTime)
    {
        HideTimeTip();
        m_trSelfPanel.gameObject.SetActive(true);
        m_MoraStart = Mora_Start;      //保存开始数据

        GameStart(fMsgDelayTime);       //游戏总开始

        AudioCtr.instance.PlayMoraBgm();
    }
    /// <summary>
    /// Besides hiding, destroys the fish and clears the global small-game type and audio state.
    /// GameEnd also reaches this through a delayed Invoke.
    /// </summary>
    public void Hide()
    {
        m_trSelfPanel.gameObject.SetActive(false);
        DestoryAllFish();

        //恢复小游戏类型标识
        GameLogic.s_nSmallGameType = 0;
        AudioCtr.instance.CancelGameSmallGameState();
    }
    /// <summary>
    /// While a game is running, exit asks for confirmation and tells the server about the give-up
    /// before hiding. Otherwise it hides at once.
    /// </summary>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlaySmallGameEffect("button");
        if (btn == m_btnExit)
        {
            if (m_bGamePlaying)
            {
                UIPublicPanelTip.instance.ShowWithBts("游戏正在进行中，提前退出无法获得后面的奖励哦，确定要退出吗？", (bFlag) =>
                {
                    if (bFlag)
                    {
                        GameLogic.instance.ClientMoraGiveUp();

                        Hide();
                    }
                }, true);
            }
            else
            {
                Hide();
            }
        }
    }
    private void OnClickPunch(Button btn)
    {
        AudioCtr.instance.PlaySmallGameEffect("button");
        // The cooldown is checked and refreshed before m_bEnableMora, so clicks made while
        // punching is disabled still restart the cooldown.
        if (Time.time - m_fLastClickTime < m_fLastClickCD)
        {
            return;
        }
        m_fLastClickTime = Time.time;

        if (!m_bEnableMora)
        {
            return;
        }
        // The codes do not follow button order: scissors sends 0, rock (Quan) sends 1, paper (Bu)
        // sends 2, the same 0..2 range the countdown picks from at random.
        if (btn == m_btnJian)
        {
            GameLogic.instance.ClientMoraPunch(m_inning_id, (byte)0);     //剪刀
        }
        else if (btn == m_btnBu)
        {
            GameLogic.instance.ClientMoraPunch(m_inning_id, (byte)2);	 //布
        }
        else if (btn == m_btnQuan)
        {
            GameLogic.instance.ClientMoraPunch(m_inning_id, (byte)1);	//锤子
        }
    }
    /// <summary>
    /// Resets all round state and widgets to the pre-inning look.
    /// </summary>
    private void GameStart(float fMsgDelayTime)
    {
        DestoryAllFish();

        m_bGamePlaying = true;
        m_bEnableMora = false;
        m_nCurFishID = -1;
        HideTimeTip();

        // Cancels a Hide still pending from a previous GameEnd, so the 3-second timer cannot close
        // a game that has just started.
        CancelInvoke("Hide");

        m_CLGold.gameObject.SetActive(false);
        m_trPanelInning.gameObject.SetActive(false);
        m_trPanelPunchBtns.gameObject.SetActive(false);
        m_trPanelPunch.gameObject.SetActive(false);
        m_trPanelTimeTip.gameObject.SetActive(false);
        m_aniBox.SetBool("open", false);
    }

    /// <summary>
    /// The prefab is loaded as "Game/MoraFish" plus nId, so each inning id needs a matching prefab
    /// and a MoraOneFish.EnFishType value. The fish's laugh callback drives the speech bubble.
    /// </summary>
    private void CreateMoraFish(int nId)
    {
        m_nCurFishID = nId;
        GameObject goFish = (GameObject)UnityEngine.Object.Instantiate(AssetsLoadCtr.GetPrefab("Game/MoraFish" + nId));
        goFish.transform.SetParent(m_trPanelFish);
        goFish.transform.localScale = Vector3.one;
        m_MoraOneFishCur = Util.AddAnyComponent<MoraOneFish>(goFish);
        m_MoraOneFishCur.StartShow(m_v3FishHidePos, m_v3FishShowPos, (MoraOneFish.EnFishType)nId);
        m_MoraOneFishCur.SetOnLaughCallBack((int nFishID) =>
        {
            ShowDialog(nFishID);
        });

        m_liMoraFish.Add(goFish);
    }

    /// <summary>
    /// 一局游戏开始
    /// </summary>
    public void GameInning(CMD_GameScene.CMD_S_Mora_Inning MoraInning, float fMsgDelayTime)
    {
        // Packets are ignored while the panel is hidden. Any leftover countdown and result display
        // are stopped, and the buttons are hidden until IEEnablePunch reopens them.
        if(!ShowState)
        {
            return;
        }
        HideTimeTip();
        StopCoroutineShowInningResult();
        m_bEnableMora = false;
        m_trPanelPunchBtns.gameObject.SetActive(false);
        m_trPanelPunch.gameObject.SetActive(false);

        // A new fish is made when the inning id differs from the current fish, or when
        // inning_id_count_ is 1. Example: after a tie in inning 2, a replay with inning_id_ 2 and
        // count 2 keeps the fish and opens the buttons with no wait. Inning 3 spawns fish 3 and
        // waits 3 s for its entrance.
        if (m_nCurFishID != MoraInning.inning_id_ || MoraInning.inning_id_count_ == 1)
        {
            DestoryAllFish();
            CreateMoraFish((int)MoraInning.inning_id_);

            StartCoroutine(IEEnablePunch(m_fInnintStartWait, fMsgDelayTime));
        }
        else
        {
            StartCoroutine(IEEnablePunch(0, fMsgDelayTime));
        }

        m_trPanelInning.gameObject.SetActive(true);

        // The inning number picks its sprite from the gold-digit table by its decimal text.
        m_inning_id = (int)MoraInning.inning_id_;
        Util.MatchingSpriteFromDty(m_imgInning, m_inning_id.ToString(), AssetsLoadCtr.s_dtyMoraGoldNumSp);
    }

    /// <summary>
    /// Drops the inning if the message delay already exceeds the wait plus the whole inning time.
    /// The countdown then starts from innings_time_ minus that delay, plus any time SpeedUp
    /// recorded during the wait. Delays under 1 s are ignored. Example: innings_time_ 10 and delay
    /// 4.5 give (int)5.5 = 5; delay 0.6 gives 10.
    /// </summary>
    private IEnumerator IEEnablePunch(float fDelayTime, float fMsgDelayTime)
    {
        HideTimeTip();
        if (fMsgDelayTime > fDelayTime + m_MoraStart.innings_time_)
        {
            yield break;
        }
        m_bEnablePunchWait = true;
        m_fEnablePunchDelayTime = 0;
        yield return new WaitForSeconds(fDelayTime);
        m_bEnablePunchWait = false;

        m_bEnableMora = true;
        PlayPunchBtnAniShow();  //显示出拳按钮
        m_trPanelTimeTip.gameObject.SetActive(true);  //显示战斗倒计时
        // Time skipped by SpeedUp during the wait counts as extra lateness.
        fMsgDelayTime += m_fEnablePunchDelayTime;
        if (fMsgDelayTime > m_MoraStart.innings_time_)
        {
            yield break;
        }
        else if (fMsgDelayTime >= 1)
        {
            m_nInningTime = (int)(m_MoraStart.innings_time_ - fMsgDelayTime);
        }
        else
        {
            m_nInningTime = (int)m_MoraStart.innings_time_;
        }
        // The first tick runs immediately, so the starting number appears at once and each later
        // tick comes one second apart.
        InvokeRepeating("UpdateInningTime", 0, 1);
    }
    /// <summary>
    /// Each tick shows the remaining seconds and then decrements them. Starting at 10, the display
    /// reads 10 down to 1 over ten ticks, and the eleventh tick ends the countdown and sends a
    /// random choice for this inning.
    /// </summary>
    private void UpdateInningTime()
    {
        m_bInningTiming = true;
        if (m_nInningTime > 0)
        {
            m_CLTimeTip.SetList(m_nInningTime.ToString(), AssetsLoadCtr.s_dtyColorRingNum);
            m_nInningTime--;
        }
        else
        {
            HideTimeTip();
            // Random.Range with int bounds excludes 99999; the value mod 3 falls in 0..2, the same
            // codes the buttons send.
            byte punchSec = (byte)(Random.Range(0, 99999) % 3);
            GameLogic.instance.ClientMoraPunch(m_inning_id, punchSec);     //没出拳，默认给出一个
        }
    }
    /// <summary>
    /// Idempotent: cancels the repeating tick, clears the timing flag and hides the number, so
    /// callers use it freely before any state change.
    /// </summary>
    private void HideTimeTip()
    {
        CancelInvoke("UpdateInningTime");
        m_bInningTiming = false;
        m_trPanelTimeTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops the previous result display and countdown, locks punching and retracts the buttons.
    /// The result is displayed only when the fish's OnMora callback fires; with no current fish,
    /// nothing is shown for this inning.
    /// </summary>
    public void GameInningResult(CMD_GameScene.CMD_S_Mora_Inning_Result MoraInning, float fMsgDelayTime)
    {
        if (!ShowState)
        {
            return;
        }
        StopCoroutineShowInningResult();
        HideTimeTip();

        m_bEnableMora = false;
        HideTimeTip();
        m_MoraInningResult = MoraInning;
        PlayPunchBtnAniHide();
        if (m_MoraOneFishCur && m_MoraOneFishCur.gameObject)
        {
            m_MoraOneFishCur.OnMora(() =>
            {
                ShowInningResult(MoraInning);
            });
        }
    }

    /// <summary>
    /// Started by name so that StopCoroutineShowInningResult can stop it by name; Unity only stops
    /// string-started coroutines that way.
    /// </summary>
    private void ShowInningResult(CMD_GameScene.CMD_S_Mora_Inning_Result MoraInning)
    {
        StartCoroutine("IEnumShowInningResult", MoraInning);
    }
    private void StopCoroutineShowInningResult()
    {
        StopCoroutine("IEnumShowInningResult");
    }

    /// <summary>
    /// Shows both punch sprites, waits 1 s, then reacts to win_: 2 means the player won (coins fly,
    /// the fish plays its lose animation), 3 means the fish won, and 1 is a tie. The running gold
    /// total is shown whenever it is positive.
    /// </summary>
    private IEnumerator IEnumShowInningResult(CMD_GameScene.CMD_S_Mora_Inning_Result MoraInning)
    {
        m_trPanelPunch.gameObject.SetActive(true);
        Util.MatchingSpriteFromDty(m_imgPunchPlayer, MoraInning.player_punch_.ToString(), AssetsLoadCtr.s_dtyMoraSp);
        Util.MatchingSpriteFromDty(m_imgPunchFish, MoraInning.fish_punch_.ToString(), AssetsLoadCtr.s_dtyMoraSp);

        yield return new WaitForSeconds(1f);
        if (MoraInning.win_ == 2 && MoraInning.win_gold_ > 0)
        {
            StartCoroutine(ShowGold(m_nWinGoldShowCount));
        }
        if (MoraInning.win_gold_total_ > 0)
        {
            m_CLGold.gameObject.SetActive(true);
            m_CLGold.SetList(MoraInning.win_gold_total_.ToString(), AssetsLoadCtr.s_dtyMoraGoldNumSp);
        }
        if (MoraInning.win_ == 2)
        {
            if (m_MoraOneFishCur && m_MoraOneFishCur.gameObject)
            {
                m_MoraOneFishCur.OnMoraLose();
                AudioCtr.instance.PlaySmallGameEffect("mora_win");
            }
        }
        else if (MoraInning.win_ == 3)
        {
            if (m_MoraOneFishCur && m_MoraOneFishCur.gameObject)
            {
                m_MoraOneFishCur.OnMoraWin();
                AudioCtr.instance.PlaySmallGameEffect("mora_lose");
            }
        }

        // With tie_continue_ 1 a tie keeps the fish for a replay and only hides the punch icons.
        if (m_MoraStart.tie_continue_ == 1 && MoraInning.win_ == 1)//平局时，不销毁鱼
        {
            HidePanelPunch();
        }
        else
        {
            yield return new WaitForSeconds(1f);
            // Otherwise, after another second, the fish leaves unless this was the last inning.
            // Example: inning 3 of 3 keeps the fish and icons up for GameEnd.
            if (MoraInning.inning_id_ < m_MoraStart.innings_count_ &&
            m_MoraOneFishCur != null && m_MoraOneFishCur.gameObject != null)
            {
                m_MoraOneFishCur.StartHide();
                m_trPanelPunch.gameObject.SetActive(false);
            }
        }
    }
    private void HidePanelPunch()
    {
        m_trPanelPunch.gameObject.SetActive(false);
    }
    /// <summary>
    /// If the panel is already closed, any gold is reported through the shared item popup as prop 0
    /// and nothing else happens. A forced end with gold shows the reward at once and leaves the
    /// panel open. A normal end shows it after 2 s and hides the panel after 3 s.
    /// </summary>
    public void GameEnd(CMD_GameScene.CMD_S_Mora_End MoraEnd)
    {
        if (!ShowState)
        {
            if (MoraEnd.win_gold_ > 0)
            {
                GlobalDef.tagPropItemInfo propItemInfo = new GlobalDef.tagPropItemInfo();
                propItemInfo.dwPropID = 0;
                propItemInfo.dwCount = MoraEnd.win_gold_;
                UIPublicPanelGetItem.instance.Set(propItemInfo).Show();
            }
            return;
        }
        m_bGamePlaying = false;
        if (MoraEnd.force_end_ == 1 && MoraEnd.win_gold_ > 0) //中途退出时走快速流程
        {
            StartCoroutine(ShowReward(MoraEnd.win_gold_));
        }
        else if (ShowState)
        {
            StartCoroutine(ShowReward(MoraEnd.win_gold_, 2));

            Invoke("Hide", 3);
        }
        else
        {
            StartCoroutine(ShowReward(MoraEnd.win_gold_));
        }
    }
    /// <summary>
    /// nGold is unsigned, so the check means exactly zero: no box opening and no popup.
    /// </summary>
    private IEnumerator ShowReward(uint nGold, float fDelayTime = 0)
    {
        if (fDelayTime > 0)
        {
            yield return new WaitForSeconds(fDelayTime);
        }
        if (nGold <= 0)
        {
            yield break;
        }
        m_aniBox.SetBool("open", true);
        GlobalDef.tagPropItemInfo propItemInfo = new GlobalDef.tagPropItemInfo();
        propItemInfo.dwPropID = 0;
        propItemInfo.dwCount = nGold;
        UIPublicPanelGetItem.instance.Set(propItemInfo).Show();
        AudioCtr.instance.PlaySmallGameEffect("getwhat");
    }
    /// <summary>
    /// Opens the box, then spawns nCount coin copies at random local offsets within ±200, one every
    /// 0.02 s. Each copy flies to the box position, with the box z replaced by the coin panel's z.
    /// Only the last coin gets a completion callback, which closes the box again.
    /// </summary>
    private IEnumerator ShowGold(int nCount)
    {
        if (!m_goGoldModel)
        {
            yield break;
        }
        m_aniBox.SetBool("open", true);

        Vector3 v3TargetPos = m_aniBox.transform.position;
        v3TargetPos.z = m_trPanelJinBiShow.position.z;

        // Grows by 0.02 per coin, so 20 coins receive 0.5, 0.52 … up to 0.88.
        float fTimerShaft = 0.5f;   //躲避箱子开启动画前半段
        float fMoveSpeed = 100;

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < nCount; i++)
        {
            bool bLast = (i == nCount -1);

            GameObject goItem = (GameObject) UnityEngine.Object.Instantiate(m_goGoldModel);
            goItem.transform.SetParent(m_trPanelJinBiShow);
            goItem.transform.localScale = m_goGoldModel.transform.localScale;
            goItem.transform.localPosition = new Vector3(Random.Range(-200, 200), Random.Range(-200, 200), 0);
            goItem.SetActive(true);
            System.Action AcMoveDone = null;
            if (bLast)
            {
                AcMoveDone = AcLastGoldMoveDone;
            }
            AudioCtr.instance.PlaySmallGameEffect("jinbi");
            // The duration argument is the distance to the box divided by fMoveSpeed, so farther
            // coins take proportionally longer.
            goItem.AddComponent<MoraGoldFly>().Set(fTimerShaft, v3TargetPos, Vector3.Distance(goItem.transform.position, v3TargetPos) / fMoveSpeed, Ease.InOutSine, true, AcMoveDone);

            fTimerShaft += 0.02f;
            //防止卡顿
            yield return new WaitForSeconds(0.02f);
        }
    }
    private void AcLastGoldMoveDone()
    {
        m_aniBox.SetBool("open", false);
    }

    /// <summary>
    /// Picks a random phrase id from the fish's list and shows its text. It does nothing when the
    /// fish has no list, the list is empty, or the phrase id has no text.
    /// </summary>
    private void ShowDialog(int nFishID)
    {
        if (AssetsLoadCtr.s_dtyMoraFishDialog.ContainsKey(nFishID))
        {
            List<int> dtyDialog = AssetsLoadCtr.s_dtyMoraFishDialog[nFishID];
            if (dtyDialog.Count > 0)
            {
                int nTextId = dtyDialog[Random.Range(0, dtyDialog.Count)];
                if (AssetsLoadCtr.s_dtyMoraPhrases.ContainsKey(nTextId))
                {
                    m_txFishDialog.text = AssetsLoadCtr.s_dtyMoraPhrases[nTextId];
                    float fTextWidth = m_txFishDialog.preferredWidth;
                    // The bubble width follows the text's preferred width plus 50 units of
                    // padding; the height is kept.
                    m_rtrFishDialog.sizeDelta = new Vector2(fTextWidth + 50, m_rtrFishDialog.sizeDelta.y);
                    m_rtrFishDialog.gameObject.SetActive(true);

                    // Cancelling first means repeated laughs extend the display instead of an
                    // older timer hiding the new line early.
                    CancelInvoke("HidePanelDialog");
                    Invoke("HidePanelDialog", m_fDialogShowTime);
                }
            }
        }
    }
    private void HidePanelDialog()
    {
        m_rtrFishDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Kill(false) stops the tweens without jumping them to their end state.
    /// </summary>
    void OnDestroy()
    {
        if (m_seqShowGold != null)
        {
            m_seqShowGold.Kill(false);
            m_seqShowGold = null;
        }
        if (m_seqPunchBtnShow != null)
        {
            m_seqPunchBtnShow.Kill(false);
            m_seqPunchBtnShow = null;
        }
        if (m_seqPunchBtnHide != null)
        {
            m_seqPunchBtnHide.Kill(false);
            m_seqPunchBtnHide = null;
        }
    }

    private void DestoryAllFish()
    {
        foreach (var goFish in m_liMoraFish)
        {
            // The Unity null check skips objects that were already destroyed elsewhere.
            if (goFish)
            {
                UnityEngine.Object.Destroy(goFish);
            }
        }
        m_liMoraFish.Clear();
    }

    /// <summary>
    /// Snaps all three buttons to the centre, then fans them out over 0.5 s: scissors to (-346,0),
    /// paper to (-180,93.5) and rock to (-180,-84.9).
    /// </summary>
    private void PlayPunchBtnAniShow()
    {
        m_btnJian.transform.localPosition = Vector3.zero;
        m_btnBu.transform.localPosition = Vector3.zero;
        m_btnQuan.transform.localPosition = Vector3.zero;
        m_trPanelPunchBtns.gameObject.SetActive(true);
        if (m_seqPunchBtnShow == null)
        {
            m_seqPunchBtnShow = DOTween.Sequence();
            m_seqPunchBtnShow.Insert(0, m_btnJian.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-346, 0), 0.5f, false).SetEase(Ease.OutBack));
            m_seqPunchBtnShow.Insert(0, m_btnBu.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-180, 93.5f), 0.5f, false).SetEase(Ease.OutBack));
            m_seqPunchBtnShow.Insert(0, m_btnQuan.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-180, -84.9f), 0.5f, false).SetEase(Ease.OutBack));
            m_seqPunchBtnShow.SetAutoKill(false);
            m_seqPunchBtnShow.Rewind();
        }
        m_seqPunchBtnShow.Restart();
    }
    /// <summary>
    /// Pulls the buttons back to the centre over 0.5 s and deactivates their panel when the
    /// sequence completes.
    /// </summary>
    private void PlayPunchBtnAniHide()
    {
        if (m_seqPunchBtnHide == null)
        {
            m_seqPunchBtnHide = DOTween.Sequence();
            m_seqPunchBtnHide.Insert(0, m_btnJian.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f, false).SetEase(Ease.InBack));
            m_seqPunchBtnHide.Insert(0, m_btnBu.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f, false).SetEase(Ease.InBack));
            m_seqPunchBtnHide.Insert(0, m_btnQuan.GetComponent<RectTransform>().DOAnchorPos(Vector2.zero, 0.5f, false).SetEase(Ease.InBack));
            // The null check covers the panel having been destroyed before the tween finishes.
            m_seqPunchBtnHide.OnComplete(() =>
            {
                if (m_trPanelPunchBtns)
                {
                    m_trPanelPunchBtns.gameObject.SetActive(false);
                }
            });
            m_seqPunchBtnHide.SetAutoKill(false);
            m_seqPunchBtnHide.Rewind();
        }
        m_seqPunchBtnHide.Restart();
    }
    /// <summary>
    /// During the countdown, subtracts the truncated seconds. Example: 7 left with fTime 2.6 leaves
    /// 5; if fTime is 7 or more, the countdown just stops without the default punch. During the
    /// pre-punch wait, the value is stored for IEEnablePunch, replacing any earlier value rather
    /// than adding to it. At any other time the call has no effect.
    /// </summary>
    public void SpeedUp(float fTime)
    {
        if (m_bInningTiming)
        {
            if (m_nInningTime > fTime)
            {
                m_nInningTime -= (int)fTime;
            }
            else
            {
                HideTimeTip();
            }
        }
        else if(m_bEnablePunchWait)
        {
            m_fEnablePunchDelayTime = fTime;
        }
    }
}
