/*
 * Drives one seat at a fishing table: the cannon model, how it aims and fires, the bullet prefab
 * in use, gold and diamond totals, and timed modes such as lock-on, faster fire, power and BaoJi
 * bullets. Awake caches child transforms and sorts the bullet prefabs. Every frame, Update
 * re-enables firing once the fire interval has passed; for the local seat only, it also aims at
 * the cursor or a locked fish and calls OpenFire. OpenFire(), for the local seat, spawns a bullet
 * at once, registers it under a negative id and reports the shot to GameLogic. OpenFire(Bullet)
 * handles server bullets: it charges the shooter's gold and spawns the bullet for other seats.
 * Flags such as m_bPowerBullet, m_bIsBaoJiState and m_nCannonModelLevel all feed CheckCurGoBullet,
 * which picks the prefab the next shot uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerCtr : MonoBehaviour
{
    private const string TAG = "PlayerCtr-> ";

    public KEYS.ChairID ChairId;

    /// <summary>
    /// Each Pos* getter returns the world position of an anchor child that Awake looked up, or
    /// Vector3.zero when that child is missing, so callers never get a null reference.
    /// </summary>
    public Vector3 PosPropsTar
    {
        get
        {
            return propsTarPos != null ? propsTarPos.position : Vector3.zero;
        }
    }

    public Vector3 PosColorRing
    {
        get
        {
            return m_trColorRingPos != null ? m_trColorRingPos.position : Vector3.zero;
        }
    }

    public Vector3 PosChatEmoticon
    {
        get
        {
            return m_trChatEmoticonPos != null ? m_trChatEmoticonPos.position : Vector3.zero;
        }
    }

    public Vector3 PosChatPhrase
    {
        get
        {
            return m_trChatPhrasePos != null ? m_trChatPhrasePos.position : Vector3.zero;
        }
    }

    public Vector3 PosCoinTar
    {
        get
        {
            return m_UIPlayerInfoBase != null ? m_UIPlayerInfoBase.GetCoinsTargetPos() : Vector3.zero;
        }
    }

    /// <summary>
    /// If the info panel gives no diamond target, or gives exactly Vector3.zero, the diamond effect
    /// flies to the props target instead.
    /// </summary>
    public Vector3 PosDiamondTar
    {
        get
        {
            Vector3 diamondPos = Vector3.zero;
            if (m_UIPlayerInfoBase != null)
            {
                diamondPos = m_UIPlayerInfoBase.GetDiamondTargetPos();
            }
            if (diamondPos == Vector3.zero)
            {
                diamondPos = PosPropsTar;
            }
            return diamondPos;
        }
    }

    /// <summary>
    /// 上面是1，下面是0  
    /// </summary>
    public int m_iUpOrDown;

    private Transform m_trWeaponFather;
    private GameObject m_goCurWapon;
    private RectTransform m_rtWepon;
    private Transform trPanelWepon;

    private bool m_bstart;

    /// <summary>
    /// Minimum seconds between shots, compared against realtimeSinceStartup in Update.
    /// ResetFireInterval and SubsOpenSpeedUp overwrite it with config values given in milliseconds,
    /// for example 300 ms becomes 0.3 s.
    /// </summary>
    private float m_fFireInterval = 0.3f;

    private Transform m_trYuekaFather;
    private GameObject m_goYueka;

    public Camera m_cameraFishClone;

    private float m_fNoFireTime1 = 55f;
    private float m_fNoFireTime2 = 115f;

    /// <summary>
    /// Normal bullet prefabs in child order under Game/BulletModel, indexed by cannon model level.
    /// The special prefabs named "100" and "200" are kept apart in m_goPowerBullet and
    /// m_goBaoJiBullet.
    /// </summary>
    private List<GameObject> goBullet;
    private GameObject m_goPowerBullet;
    private GameObject m_goBaoJiBullet;
    private GameObject currentGoBullet;

    private Transform m_trPanelPlayerInfoSelf;
    private Transform m_trPanelPlayerInfoOther;

    UIGamePanelPlayerInfoSelf m_UIPlayerInfoSelf;
    UIGamePanelPlayerInfoOther m_UIPlayerInfoOther;

    UIGamePanelPlayerInfoBase m_UIPlayerInfoBase;

    public GameObject energyobj;
    private GameObject currentenergyobj;

    private Transform propsTarPos;
    private Transform m_trOtherpropIDTarPos;

    private GameObject m_goNowCannonModel;

    /// <summary>
    /// One-shot gate: OpenFire is only reached while this is true, and it is cleared just before
    /// each shot. Update sets it again once m_fFireInterval seconds have passed since
    /// m_fLastFireTime.
    /// </summary>
    private bool m_bFireSwitch;

    /// <summary>
    /// Realtime stamp of the last local shot; OpenFire sets it from m_fCurTimeSinceStartUp, which
    /// Update refreshes only for the local seat.
    /// </summary>
    private float m_fLastFireTime;
    /// <summary>
    /// Used as a countdown: Update subtracts deltaTime from it, and ResetAutoPropTime (called on
    /// every shot) refills it to m_fNoFireTimePropAuto. When it goes below zero, automatic skills
    /// are cancelled.
    /// </summary>
    private float m_fLastFireTimeAutoProp;

    private float m_fNoFireTimePropAuto = 15f;

    [HideInInspector]
    public bool m_bAutoFire;
    public Transform bulletParent;
    [HideInInspector]
    public int m_iBullutID;
    [HideInInspector]
    public long goldTotal;
    private ushort m_nCannonModelLevel;
    private ushort m_iVipPlusLv;

    private Transform trBullet;

    /// <summary>
    /// Reused UI raycast buffer and pointer data; Update clears and refills them each frame instead
    /// of allocating new ones.
    /// </summary>
    private List<RaycastResult> m_liRaycastResult = new List<RaycastResult>();
    private PointerEventData m_pedEventDataCurPos = new PointerEventData(EventSystem.current);
    private Vector3 m_v3LookPos = Vector3.zero;

    private Transform playerUiTransform;
    private int flashWait;
    private Vector3 m_v3bulletPos = Vector3.zero;

    private Transform m_trTargetFish;
    /// <summary>
    /// Id of the locked fish, or -1 when there is none; it is passed to ClientOpenFire with every
    /// local shot.
    /// </summary>
    private int m_nTargrtFishId = -1;
    [HideInInspector]
    public long m_lDiamond;

    public GlobalDef.TagUserData userData;
    public CMD_GameScene.Role_Net_Object role;
    /// <summary>
    /// Highest cannon type the player has unlocked. ChangeCanonAdd wraps back to the minimum once
    /// this is reached, and Checkdiamond prices the next unlock from it.
    /// </summary>
    public int m_nNowUnlockCannonType;

    private float m_fNoFireTimePix;
    private float m_fNoFireTimePropAutoPix;

    private Button m_btnUp;
    private Button m_btnDown;
    private CannonCtr m_AniCannonctr;
    private ushort m_nCannonType;
    private int m_iCost;

    private Vector3 mouse;
    /// <summary>
    /// Cursor state for this frame: 0 means the pointer is over the play field and the custom
    /// cursor follows it; 1 means it is over UI while auto-fire is on; 2 means it is over UI in
    /// manual mode, which also stops mouse-held firing.
    /// </summary>
    private int mouseState;

    private GameObject m_goRestTip;
    private bool m_bRestTipShowed = false;
    private float m_fRestTipShowTime;
    private float m_fCurTimeSinceStartUp;
    private float restTipAutoHideTime = 2f;

    private GameObject m_goColorRing;
    private GameObject m_goLuckyRing;
    private RectTransform m_rtransColorRingNum;
    private SpriteList m_SLColorRingNum;
    /// <summary>
    /// Timed modes. Lock-on and power bullets end through coroutines; BaoJi ends in Update by
    /// comparing m_fBaoJiStateStart + m_fBaoJiStateTime with realtime.
    /// </summary>
    private bool m_bLockFire;
    private bool m_bPowerBullet;
    private bool m_bIsBaoJiState;

    private Vector3 m_v3WeponEuler;
    private Vector3 m_v3WeponPos;
    private float m_fAngleRad;
    private float m_fAngleDeg;

    /// <summary>
    /// Bullet angle sent to the server, in radians; OpenFire derives it from the spawned bullet's z
    /// rotation.
    /// </summary>
    private float m_fRealAngle = 0f;
    private float m_fFinalAngle = 0f;

    private float m_fRot;
    private Vector3 m_v3EulerAngle;

    private int m_iVipPlusRate = 1;

    private string m_sKey;

    /// <summary>
    /// Room cannon type bounds, stored as lock level minus one; OpenFire looks them up in
    /// LockInfoDty as type + 1.
    /// </summary>
    private int m_iMaxCannontype;
    private int m_iMinCannontype;
    private ChildList m_CLBulletPriceNum;
    private Button m_btnWeapon;
    private Transform m_trPanelHasPlayer;
    private Transform m_trPanelNoPlayer;

    private GameObject m_goPanelPoChan;

    /// <summary>
    /// Queue of pending lucky-ring popups; only the head plays, and ShowNext moves on to the next
    /// one.
    /// </summary>
    private List<GlobalDef.LuckyRingInfo> m_ListLuckyRingInfo = new List<GlobalDef.LuckyRingInfo>();

    private Transform m_trColorRingPos;
    private Transform m_trChatEmoticonPos;
    private Transform m_trChatPhrasePos;

    private bool m_bPoChan;
    private Transform m_trShineEffectParent;
    private GameObject m_goCurBuff;
    private Transform m_trPropBuffParent;

    private float m_fBaoJiStateStart;

    private float m_fBaoJiStateTime;

    /// <summary>
    /// Children are found by name under PanelHasPlayer. PanelHasPlayer, PanelNoPlayer, the ring
    /// panels, PanelPoChan, PanelLevel/PanelCost and ButtonWeapon are used without null checks, so
    /// a prefab that lacks them fails here. The up, down and rest-tip children are optional.
    /// </summary>
    private void Awake()
    {
        m_trPanelHasPlayer = transform.FindChild("PanelHasPlayer");
        m_trPanelNoPlayer = transform.FindChild("PanelNoPlayer");
        m_trWeaponFather = m_trPanelHasPlayer.FindChild("PanelWeponFather");
        m_trYuekaFather = m_trPanelHasPlayer.FindChild("PanelYueKaFather");
        Transform trLuckyRingParent = m_trPanelHasPlayer.FindChild("PanelLuckyRingFather");
        Transform trColorRingParent = m_trPanelHasPlayer.FindChild("PanelColorRingFather");
        m_goLuckyRing = trLuckyRingParent.FindChild("PanelLuckyrRing").gameObject;
        m_goColorRing = trColorRingParent.FindChild("PanelColorRing").gameObject;

        m_trPropBuffParent = m_trPanelHasPlayer.FindChild("WeponBase/PropBuffParent");

        m_goPanelPoChan = m_trPanelHasPlayer.FindChild("PanelPoChan").gameObject;
        m_trPanelPlayerInfoSelf = m_trPanelHasPlayer.FindChild("PanelPlayerInfoSelf");
        m_trPanelPlayerInfoOther = m_trPanelHasPlayer.FindChild("PanelPlayerInfoOther");

        if (m_trPanelPlayerInfoSelf)
        {
            m_UIPlayerInfoSelf = Util.AddAnyComponent<UIGamePanelPlayerInfoSelf>(m_trPanelPlayerInfoSelf);
        }

        if (m_trPanelPlayerInfoOther)
        {
            m_UIPlayerInfoOther = Util.AddAnyComponent<UIGamePanelPlayerInfoOther>(m_trPanelPlayerInfoOther);
        }

        Transform trPanelLevel = m_trPanelHasPlayer.FindChild("PanelLevel");
        m_CLBulletPriceNum = Util.AddChildListComponent(trPanelLevel.FindChild("PanelCost").gameObject);
        Transform trPanelUp = trPanelLevel.FindChild("ButtonUp");
        if (trPanelUp)
        {
            m_btnUp = trPanelUp.GetComponent<Button>();
            CustomEventTrigger.Get(m_btnUp.gameObject, 0.3f).onClick += OnClick;
        }
        Transform trPanelDown = trPanelLevel.FindChild("ButtonDown");
        if (trPanelDown)
        {
            m_btnDown = trPanelDown.GetComponent<Button>();
            CustomEventTrigger.Get(m_btnDown.gameObject, 0.3f).onClick += OnClick;
        }
        m_bFireSwitch = true;

        propsTarPos = m_trPanelHasPlayer.FindChild("PropsTarPos");
        m_trOtherpropIDTarPos = m_trPanelHasPlayer.FindChild("OtherpropIDTarPos");

        m_trColorRingPos = m_trPanelHasPlayer.FindChild("ColorRingPos");
        m_trChatEmoticonPos = m_trPanelHasPlayer.FindChild("PosChatEmoticon");
        m_trChatPhrasePos = m_trPanelHasPlayer.FindChild("PosChatPhrase");

        Transform trRestTip = m_trPanelHasPlayer.FindChild("RestTip");
        if (trRestTip)
        {
            m_goRestTip = trRestTip.gameObject;
            m_goRestTip.SetActive(false);
        }

        m_nCannonType = 0;
        m_iCost = 1;

        // Sorts the bullet prefabs by child name. "100" becomes the power bullet and "200" the
        // BaoJi bullet; every other child is appended to goBullet, so its index in that list is
        // the cannon model level that uses it.
        Transform trBulletParent = AssetsLoadCtr.GetUIPrefab("Game/BulletModel").transform;

        goBullet = new List<GameObject>();

        for (int i = 0; i < trBulletParent.childCount; i++)
        {
            GameObject goST = trBulletParent.GetChild(i).gameObject;
            if (goST.name.Equals("100"))
            {
                m_goPowerBullet = goST;
            }
            else if (goST.name.Equals("200"))
            {
                m_goBaoJiBullet = goST;
            }
            else
            {
                goBullet.Add(goST);
            }
        }

        // Default prefab until SetCannonModel runs; this needs at least one normal bullet child.
        currentGoBullet = goBullet[0];

        m_rtransColorRingNum = m_goColorRing.transform.FindChild("GoldNum").GetComponent<RectTransform>();
        m_SLColorRingNum = Util.AddAnyComponent<SpriteList>(m_goColorRing.transform.FindChild("GoldNum"));
        m_goColorRing.SetActive(false);
        m_goLuckyRing.SetActive(false);
        trLuckyRingParent.gameObject.SetActive(true);
        trColorRingParent.gameObject.SetActive(true);
        m_bAutoFire = false;
        m_btnWeapon = m_trPanelHasPlayer.FindChild("ButtonWeapon").GetComponent<Button>();
        m_btnWeapon.onClick.AddListener(
            () =>
            {
                OnClick(m_btnWeapon);
            }
        );

        // Seats start in the empty state until UpdateUIInfo or UpdatePlayerInfo shows the player.
        ShowHasPlayer(false);
    }

    private void Start()
    {
        // Sets the fire gate and the auto-skill timer from the time this component starts.
        m_fLastFireTime = Time.realtimeSinceStartup;
        m_fLastFireTimeAutoProp = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Handles the up and down buttons registered in Awake. It compares against m_btnUp and
    /// m_btnDown directly, so both buttons are expected to exist when this runs.
    /// </summary>
    private void OnClick(GameObject goBtn)
    {
        if (goBtn == m_btnUp.gameObject)
        {
            ChangeCanonAdd();
            DataeyeStatistic.Record("游戏-主界面-加炮");
        }
        else if (goBtn == m_btnDown.gameObject)
        {
            ChangeCanonLow();
            DataeyeStatistic.Record("游戏-主界面-减炮");
        }
    }

    /// <summary>
    /// 按钮点击播放声音
    /// </summary>
    /// <param name="btn"></param>
    private void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        // Only the local player's own weapon button opens the cannon model panel; clicks on other
        // seats just play the key sound.
        if (btn == m_btnWeapon && GameLogic.s_iSelfChairID == (int)ChairId)
        {
            DataeyeStatistic.Record("游戏-主界面-切炮");
            UIGamePanelCannonModel.instance.Show();
        }
    }

    public void ShowHasPlayer(bool bShow)
    {
        m_trPanelHasPlayer.gameObject.SetActive(bShow);
        m_trPanelNoPlayer.gameObject.SetActive(!bShow);
    }

    /// <summary>
    /// Refills the auto-skill countdown to 15 s. OpenFire calls it on every shot, so automatic
    /// skills only get cancelled after 15 s without firing.
    /// </summary>
    public void ResetAutoPropTime()
    {
        m_fLastFireTimeAutoProp = m_fNoFireTimePropAuto;
    }


    /// <summary>
    /// Per-frame order: end BaoJi if it has expired, stop completely while bankrupt, then, for the
    /// local seat only, run the auto-skill countdown, re-arm the fire gate, aim (free cursor or
    /// lock target) and finally fire if allowed. Other seats are driven only by server calls.
    /// </summary>
    private void Update()
    {
        // Runs before the bankrupt check, so BaoJi still expires and the bullet prefab is restored
        // while the seat is bankrupt.
        if (m_bIsBaoJiState && Time.realtimeSinceStartup > m_fBaoJiStateStart + m_fBaoJiStateTime)
        {
            m_bIsBaoJiState = false;
            CheckCurGoBullet();
        }
        if (m_bPoChan)
        {
            return;
        }
        if ((int)ChairId == GameLogic.s_iSelfChairID)
        {

            m_fCurTimeSinceStartUp = Time.realtimeSinceStartup;
            // For example, after 15 s without a shot this goes below zero: any automatic skills
            // are cancelled with a tip, and the timer restarts.
            m_fLastFireTimeAutoProp -= Time.deltaTime;
            if (m_fLastFireTimeAutoProp < 0f)
            {
                if (UIGamePanelProp.instance.CheckIfHasAutoPlay())
                {
                    UIGamePanelProp.instance.CancelAutoPlayAll();
                    UIPublicSmallTip.instance.AddMsg("由于您较长时间未开炮，已取消自动使用技能", 0);
                }
                ResetAutoPropTime();
            }

            // For example, with a 0.3 s interval and a last shot at 10.0 s, the gate reopens on
            // the first frame at or after 10.3 s.
            if (m_fCurTimeSinceStartUp >= m_fLastFireTime + m_fFireInterval)
            {
                m_bFireSwitch = true;
            }

            if (!m_bLockFire)
            {
                mouseState = 0;
                m_pedEventDataCurPos.position = Input.mousePosition;
                m_liRaycastResult.Clear();
                EventSystem.current.RaycastAll(m_pedEventDataCurPos, m_liRaycastResult);
                // Only the topmost UI hit counts. Layer 5 (Unity's built-in UI layer), 12 or 13
                // means the pointer is over an interface element, so the system cursor is shown
                // instead of the aiming cursor.
                if (m_liRaycastResult.Count > 0)
                {
                    int iRayCast = m_liRaycastResult[0].gameObject.layer;
                    switch (iRayCast)
                    {
                        case 5:
                        case 12:
                        case 13://(HIDE_BTN_LAYER)
                            if (!m_bAutoFire)
                            {
                                mouseState = 2;
                            }
                            else
                            {
                                mouseState = 1;
                            }
                            break;
                    }
                }

                if (mouseState == 0)
                {
                    MouseStyle.instance.MouseVisible(false);
                    MouseStyle.instance.UpdateCursorPos(Input.mousePosition);
                }
                else if (mouseState == 1)
                {
                    MouseStyle.instance.MouseVisible(true);
                }
                else if (mouseState == 2)
                {
                    MouseStyle.instance.MouseVisible(true);
                }
                // m_bstart becomes true once SetCannonModel has created a weapon; until then there
                // is nothing to rotate.
                if (m_bstart)
                {
                    UpdateWeponLookAt();
                }
            }
            else if (m_bLockFire)
            {
                // In lock mode a click selects a new target, unless it lands on UI layers 5, 12 or
                // 13; in that case the rest of Update is skipped for the frame, firing included.
                if (Input.GetMouseButton(0))
                {
                    m_pedEventDataCurPos.position = Input.mousePosition;
                    m_liRaycastResult.Clear();
                    EventSystem.current.RaycastAll(m_pedEventDataCurPos, m_liRaycastResult);
                    if (m_liRaycastResult.Count > 0)
                    {
                        int iRayCast = m_liRaycastResult[0].gameObject.layer;
                        switch (iRayCast)
                        {
                            case 5:
                            case 12:
                            case 13://(HIDE_BTN_LAYER)
                                return;
                        }
                    }
                    // Physics raycast through m_cameraFishClone; only colliders tagged FishClone
                    // count as a target.
                    Transform fishTransform = FindSelectFish();
                    if (fishTransform != null)
                    {
                        m_nTargrtFishId = FindSelectFishID(fishTransform);
                        if (fishTransform)
                        {
                            m_trTargetFish = fishTransform;
                            LockMouseCtr.instance.OpenFollow(fishTransform);
                        }
                    }
                }
                // The current target is kept only while it is on screen and its id is still in
                // s_dtyFishClones. Otherwise the highest-priced fish on screen is picked, or
                // lock-follow stops and the id becomes -1 when there is none.
                if (m_trTargetFish != null && Util.IsInScene(m_trTargetFish.position) && GameLogic.s_dtyFishClones.ContainsKey(m_nTargrtFishId))
                {
                    UpdateWeponLookAt(m_trTargetFish);
                    m_nTargrtFishId = FindSelectFishID(m_trTargetFish);
                }
                else
                {
                    m_trTargetFish = FindWorthiestFish();
                    m_nTargrtFishId = FindSelectFishID(m_trTargetFish);
                    if (m_trTargetFish != null)
                    {
                        UpdateWeponLookAt(m_trTargetFish);
                        LockMouseCtr.instance.OpenFollow(m_trTargetFish);
                    }
                    else
                    {
                        LockMouseCtr.instance.StopFollow();
                        m_nTargrtFishId = -1;
                    }
                }
            }

            // Lock and auto modes fire whenever the gate is open. Manual mode fires while the left
            // button is held, unless the pointer is over UI in manual mode (mouseState 2).
            if (m_bFireSwitch)
            {
                if (m_bLockFire || m_bAutoFire)
                {
                    m_bFireSwitch = false;
                    OpenFire();
                }
                else
                {
                    if (Input.GetMouseButton(0))
                    {
                        if (mouseState == 2)
                        {
                            return;
                        }
                        m_bFireSwitch = false;
                        OpenFire();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fish positions are multiplied by 10 on x and y so they are on the same scale as the weapon
    /// position inside LookMouse.
    /// </summary>
    private void UpdateWeponLookAt(Transform trPos)
    {
        Vector3 v3TrPos = trPos.position;
        v3TrPos.x *= 10f;
        v3TrPos.y *= 10f;
        LookMouse(v3TrPos);
    }

    /// <summary>
    /// Scales the custom cursor position by the screen-to-world ratios from Constant before aiming.
    /// </summary>
    private void UpdateWeponLookAt()
    {
        m_v3LookPos = MouseStyle.instance.GetCursorPos();

        m_v3LookPos.x = m_v3LookPos.x * Constant.Exe_Width_RealRate;
        m_v3LookPos.y = m_v3LookPos.y * Constant.Exe_Height_RealRate;
        LookMouse(m_v3LookPos);
    }


    public void CloseAutoFire()
    {
        m_bAutoFire = false;
        CheckAutoFireCallBack();
    }

    /// <summary>
    /// Toggles auto-fire; CheckAutoFireCallBack updates the info panel only for the local seat.
    /// </summary>
    public void SetAutoFire()
    {
        m_bAutoFire = !m_bAutoFire;
        CheckAutoFireCallBack();
    }

    private void CheckAutoFireCallBack()
    {
        if (GameLogic.s_iSelfChairID == (int)ChairId && m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.SetAutoFireState(m_bAutoFire);
        }
    }

    /// <summary>
    /// With isReset the value replaces the total; otherwise it is added and the result is floored
    /// at 0, so for example 30 + (-50) gives 0.
    /// </summary>
    public void UpdatePlayerDiamond(long lDiamond, bool isReset)
    {
        if (isReset)
        {
            m_lDiamond = lDiamond;
        }
        else
        {
            m_lDiamond += lDiamond;
            if (m_lDiamond < 0)
                m_lDiamond = 0;
        }
        if (playerUiTransform && m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.UpdateDiamond(m_lDiamond);
        }
        //检测解锁炮,自己的钻石更新时候才会检查
        if ((int)ChairId == GameLogic.s_iSelfChairID)
        {
            // isAdd is true only for a positive increment, so resets and deductions update the
            // unlock panel without counting as a gain.
            bool isAdd = lDiamond > 0 && !isReset;
            CheckUnlock(isAdd);
        }
    }

    /// <summary>
    /// Creates the monthly badge only once and reuses it later; a value of 0 or less leaves it as
    /// it is (UpdateUIInfo hides it when the player leaves).
    /// </summary>
    public void UpdatePlayerYueka(int nVipMonth)
    {
        if (nVipMonth > 0)
        {
            if (m_goYueka == null)
            {
                m_goYueka = Instantiate<GameObject>(GameLogic.instance.m_goImageYueKa, m_trYuekaFather.position, m_trYuekaFather.localRotation);
            }
            m_goYueka.transform.SetParent(m_trYuekaFather);
            m_goYueka.transform.localScale = Vector3.one;
            m_goYueka.SetActive(true);
        }
    }

    /// <summary>
    /// Same update rule as diamonds: reset, or add and floor at 0. The label only refreshes once
    /// playerUiTransform is set, that is after the player has entered.
    /// </summary>
    public void UpdatePlayerGold(long gold, bool isReset = false)
    {
        if (isReset)
        {
            goldTotal = gold;
        }
        else
        {
            goldTotal += gold;
            if (goldTotal < 0)
            {
                goldTotal = 0;
            }
        }

        if (playerUiTransform && m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.UpdateGold(goldTotal);
        }
        // Any positive balance clears the bankrupt state. ShowPoChan(true) resets gold to 0
        // through this method, so there is no call loop back into ShowPoChan.
        if (goldTotal > 0)
        {
            ShowPoChan(false);
            if ((int)ChairId == GameLogic.s_iSelfChairID)
            {
                UIGamePanelReliefGold.instance.Hide();
            }
        }
    }

    public long GetGoldTotal()
    {
        return goldTotal;
    }

    public ushort GetCannonType()
    {
        return m_nCannonType;
    }

    public int GetCannonLevel()
    {
        return m_iVipPlusLv;
    }

    public int GetCannonModel()
    {
        return m_nCannonModelLevel;
    }

    /// <summary>
    /// 播放射击动画
    /// </summary>
    private void ShowFireAni()
    {
        if (m_AniCannonctr)
        {
            m_AniCannonctr.PlayFire();
        }
        else
        {
            Debug.LogError("m_AniCannonctr没找到");
        }
    }

    /// <summary>
    /// Local shot. It computes the cost from the gun value and the VIP rate, refuses to fire past
    /// 40 live bullets, downgrades the cannon when gold runs short, and then spawns the bullet at
    /// the weapon's Firepoint. Gold is not deducted here; OpenFire(Bullet) does that when the
    /// server echoes the shot. Below the lowest gun value, auto-fire is switched off instead.
    /// </summary>
    public void OpenFire()
    {
        m_fLastFireTime = m_fCurTimeSinceStartUp;
        ResetAutoPropTime();
        // LockInfoDty is keyed by cannon type + 1; if the current, maximum or minimum type has no
        // entry, the shot is dropped silently.
        if (!FishGameCfg.LockInfoDty.ContainsKey(m_iMaxCannontype + 1) ||
            !FishGameCfg.LockInfoDty.ContainsKey(m_iMinCannontype + 1) ||
            !FishGameCfg.LockInfoDty.ContainsKey(m_nCannonType + 1))
        {
            return;
        }
        m_iVipPlusRate = (int)DataStorage.VIPDescribeInfoDty[m_iVipPlusLv].nVipPlus;
        // For example, a gun value of 50 with a VIP rate of 2 gives a cost of 100.
        m_iCost = FishGameCfg.GetLockInfo_GunValue(m_nCannonType) * m_iVipPlusRate;

        // Past 40 live bullets (the shared count across GameLogic), no bullet is spawned and the
        // rest tip is shown or kept on screen.
        if (GameLogic.s_iCurBulletCount > 40)
        {
            ShowRestTip();
            return;
        }
        if (goldTotal == 1)
        {
            if (m_bPowerBullet == true)
            {
                return;
            }
        }

        // Key 1 is the cheapest gun, so this checks that at least the smallest shot is affordable.
        if (goldTotal >= FishGameCfg.LockInfoDty[1].lGunValue)
        {
            if (UICtr.instance.nofireTipbool)
            {
                UICtr.instance.HideNoFireTip();
            }
            // If the current shot is too expensive, VIP plus is dropped to 0 first. Then the
            // cannon type moves to the room maximum if that is affordable, else to the minimum,
            // else to 0. The shot still fires after this.
            if (goldTotal < m_iCost)
            {
                if (m_iVipPlusLv > 0)
                {
                    m_iVipPlusLv = 0;
                    GameLogic.instance.ClientChangeVipPlusLevel(m_iVipPlusLv);
                }

                if (goldTotal >= FishGameCfg.LockInfoDty[m_iMaxCannontype + 1].lGunValue)
                {
                    m_nCannonType = (ushort)m_iMaxCannontype;
                    GameLogic.instance.ClientChangeCannonType();
                }
                else if (goldTotal >= FishGameCfg.LockInfoDty[m_iMinCannontype + 1].lGunValue)
                {
                    m_nCannonType = (ushort)m_iMinCannontype;
                    GameLogic.instance.ClientChangeCannonType();
                }
                else
                {
                    if (m_nCannonType != 0)
                    {
                        m_nCannonType = 0;
                        GameLogic.instance.ClientChangeCannonType();
                    }
                }
            }
            AudioCtr.instance.PlayGunShot();
            //本地开枪播动画
            ShowFireAni();

            if (m_goCurWapon != null)
            {
                // Firepoint is looked up again on every shot. If the weapon has not been created
                // yet, the last cached trBullet is used.
                trBullet = m_goCurWapon.transform.FindChild("Firepoint");
            }

            GameObject Ins_Bullet = Instantiate<GameObject>(currentGoBullet,
                                                            trBullet.position,
                                                            trBullet.rotation);

            // The z euler angle is converted to the server's angle: for example z = 30 gives 330
            // degrees, which is about 5.76 rad. In reversed view π is added and the result is
            // wrapped back below 2π.
            m_fRealAngle = Ins_Bullet.transform.eulerAngles.z;
            m_fRealAngle = -m_fRealAngle + 360;

            m_fFinalAngle = m_fRealAngle * Mathf.PI / 180f;

            if (Constant.s_bReverseView)
            {
                m_fFinalAngle += Mathf.PI;
                if (m_fFinalAngle > 360f * Mathf.PI / 180f)
                {
                    m_fFinalAngle -= 360f * Mathf.PI / 180f;
                }
            }

            Ins_Bullet.transform.SetParent(bulletParent, true);
            Ins_Bullet.transform.localScale = Vector3.one;
            // Ids go -1, -2 and so on; once they pass -10000 they wrap back to -1.
            m_iBullutID--;
            if (m_iBullutID < -10000)
            {
                m_iBullutID = -1;
            }

            ++GameLogic.s_iCurBulletCount;

            UIBullet uiBullet = Ins_Bullet.GetComponent<UIBullet>();
            // SetNetID and the spinning effect apply only to normal bullets, and spinning only for
            // model levels above 2; power and BaoJi bullets never spin.
            if (!m_bPowerBullet && !m_bIsBaoJiState)
            {
                uiBullet.SetNetID(m_nCannonModelLevel);
            }
            if (uiBullet)
            {
                uiBullet.m_iBulletID = m_iBullutID;
                uiBullet.m_iChairId = (int)ChairId;
                if (m_bLockFire)
                {
                    uiBullet.SetTarget(m_trTargetFish);
                }
                if (m_nCannonModelLevel > 2 && !m_bPowerBullet && !m_bIsBaoJiState)
                {
                    uiBullet.SetRotate(true);
                }
                else
                {
                    uiBullet.SetRotate(false);
                }
            }
            // Slot 0 registers the local bullet under its negative id. Hiding the rest tip here
            // means any successful shot removes it.
            GameLogic.OperateDtyBulletsAdd(0, m_iBullutID, Ins_Bullet);
            Ins_Bullet.SetActive(true);
            HideRestTip();

            // The server gets the angle in radians and the locked fish id, or -1 when nothing is
            // locked.
            GameLogic.instance.ClientOpenFire(m_fFinalAngle, m_nTargrtFishId);
        }
        else
        {
            CloseAutoFire();
        }
    }

    /// <summary>
    /// Server bullet. Positions arrive in a 1280 x 738 space with y pointing down. For example
    /// (640, 369) maps to local (64, 36.9), and reversed view mirrors it to (64, 36.9) as well,
    /// since x becomes 128 - x and y becomes 73.8 - y. In reversed view bullet.Rotation itself is
    /// reduced by π, so the passed object is changed.
    /// </summary>
    public void OpenFire(Bullet bullet)
    {
        m_v3bulletPos.x = bullet.Postion.x * 0.1f;
        m_v3bulletPos.y = (738f - bullet.Postion.y) * 0.1f;
        if (Constant.s_bReverseView)
        {
            bullet.Rotation -= Mathf.PI;
            m_v3bulletPos.x = 128f - m_v3bulletPos.x;
            m_v3bulletPos.y = 73.8f - m_v3bulletPos.y;
        }

        // Radians are turned into a clockwise z angle: 0.5π rad gives 90 degrees, so z becomes
        // 270.
        m_fRot = bullet.Rotation * 180 / Mathf.PI;
        m_fRot = 360 - m_fRot;

        m_v3EulerAngle = trPanelWepon.eulerAngles;
        m_v3EulerAngle.z = m_fRot;

        // Gold is charged only when Scened is 0 and both config lookups succeed. The cost is
        // CannonType × VIP rate × m_uPowerTime, for example 10 × 2 × 1 = 20.
        if (bullet.Scened == 0 && FishGameCfg.LockInfoDty.ContainsKey(m_nCannonType + 1) && DataStorage.VIPDescribeInfoDty.ContainsKey(bullet.VipPlus))
        {
            m_iVipPlusRate = (int)DataStorage.VIPDescribeInfoDty[bullet.VipPlus].nVipPlus;
            m_iCost = bullet.CannonType * m_iVipPlusRate * (int)bullet.m_uPowerTime;

            UpdatePlayerGold(-m_iCost, false);
            // The local seat already spawned this bullet in OpenFire(), so the echo only updates
            // GameLogic's bullet record for that id and stops here. Other seats turn their weapon
            // and play the fire animation.
            if ((int)ChairId == GameLogic.s_iSelfChairID)
            {
                GameLogic.OperateDtyBulletsChange((int)bullet.Id);
                return;
            }
            trPanelWepon.eulerAngles = m_v3EulerAngle;
            ShowFireAni();
        }

        // Bullets that skip the charge branch are spawned here as well, the local seat included.
        GameObject Ins_Bullet = Instantiate<GameObject>(currentGoBullet,
                                                        m_v3bulletPos,
                                                        Quaternion.Euler(m_v3EulerAngle)
                                                        );
        Ins_Bullet.transform.SetParent(bulletParent, true);
        Ins_Bullet.transform.localScale = Vector3.one;

        Ins_Bullet.SetActive(true);
        GameLogic.OperateDtyBulletsAdd(1, (int)bullet.Id, Ins_Bullet);


        // The bullet is sped up by the elapsed time since the server timestamp, converted from
        // milliseconds to seconds (for example 120 ms gives 0.12). If the locked fish still
        // exists, the bullet homes on it.
        uint TimeDifference = Timers.GetInstance().GetTimeDifference(bullet.Time);
        UIBullet uiBullet = Ins_Bullet.GetComponent<UIBullet>();
        //若该子弹有锁定的鱼，并且鱼还在的话，则锁定点为鱼的位置。
        uiBullet.m_iBulletID = (int)bullet.Id;
        if (bullet.m_uLockID != -1 && GameLogic.s_dtyFishClones.ContainsKey(bullet.m_uLockID))
        {
            Transform trFish = GameLogic.s_dtyFishClones[bullet.m_uLockID].transform;
            uiBullet.SetTarget(trFish);
        }
        uiBullet.SpeedUp(((float)TimeDifference) / 1000);
    }

    /// <summary>
    /// Only recomputes when the target point has changed and a weapon exists. The weapon position
    /// is scaled by 10 to match the target's scale.
    /// </summary>
    private void LookMouse(Vector3 cursorPos)
    {
        if (cursorPos != mouse && m_goCurWapon)
        {
            mouse = cursorPos;
            m_v3WeponEuler = m_goCurWapon.transform.localEulerAngles;
            m_v3WeponPos = m_goCurWapon.transform.position * 10f;

            // atan2 of (weapon − target) is turned into a z rotation. For example, a target
            // directly to the right gives atan2(0, −d) = π, which becomes 90 degrees and z = −90;
            // a target to the left gives z = −270. Possible z values lie in (−450, −90].
            m_fAngleRad = Mathf.Atan2(m_v3WeponPos.y - cursorPos.y,
                                      m_v3WeponPos.x - cursorPos.x);
            m_fAngleDeg = (Mathf.PI * 1.5f - m_fAngleRad) * Mathf.Rad2Deg;
            m_v3WeponEuler.z = -m_fAngleDeg;

            // These clamps keep the barrel out of the lower half. A target slightly right of
            // straight down gives a z just above −180, which snaps to −95; slightly left gives a z
            // just below −180, which snaps to −265.
            if (m_v3WeponEuler.z < -95f && m_v3WeponEuler.z >= -180f)
            {
                m_v3WeponEuler.z = -95f;
            }
            else if (m_v3WeponEuler.z <= -180f && m_v3WeponEuler.z > -265f)
            {
                m_v3WeponEuler.z = -265f;
            }

            m_goCurWapon.transform.localEulerAngles = m_v3WeponEuler;
        }
    }

    /// <summary>
    /// Does nothing while bankrupt. At the room maximum or the unlocked limit, the type wraps to
    /// the room minimum. For example, with min 0, max 5 and unlocked 3, type 3 goes to 0. Every
    /// change is sent to GameLogic.
    /// </summary>
    public void ChangeCanonAdd()
    {
        if (m_bPoChan)
        {
            return;
        }
        if (m_nCannonType == m_iMaxCannontype)
        {
            m_nCannonType = (ushort)m_iMinCannontype;
            GameLogic.instance.ClientChangeCannonType();
        }
        else if (m_nCannonType == m_nNowUnlockCannonType)
        {
            m_nCannonType = (ushort)m_iMinCannontype;
            GameLogic.instance.ClientChangeCannonType();
        }
        else
        {
            m_nCannonType++;
            GameLogic.instance.ClientChangeCannonType();
        }
    }

    /// <summary>
    /// Going below the minimum wraps to the room maximum, or to the unlocked limit if that is
    /// lower. For example, with min 0, max 5 and unlocked 3, type 0 goes to 3.
    /// </summary>
    public void ChangeCanonLow()
    {
        if (m_bPoChan)
        {
            return;
        }
        if (m_nCannonType <= m_iMinCannontype)
        {
            if (m_nNowUnlockCannonType >= m_iMaxCannontype)
            {
                m_nCannonType = (ushort)m_iMaxCannontype;
            }
            else
            {
                m_nCannonType = (ushort)m_nNowUnlockCannonType;
            }
            GameLogic.instance.ClientChangeCannonType();
        }
        else
        {
            m_nCannonType--;
            GameLogic.instance.ClientChangeCannonType();
        }
    }

    /// <summary>
    /// For the local seat, a server value that differs from the local one overrides it. If the
    /// local type was beyond the unlocked limit, an upgrade-failed tip is shown first. The price
    /// label is taken from the gun value alone, without the VIP rate.
    /// </summary>
    public void UpdateCannonTypeUI(ushort NewCannon, bool bFromServer = false)
    {
        if (bFromServer && m_nCannonType != NewCannon && (int)ChairId == GameLogic.s_iSelfChairID)
        {
            if (m_nCannonType > m_nNowUnlockCannonType)
            {
                UIPublicSmallTip.instance.AddMsg("升级失败，请先解锁炮", 0);
            }
            m_nCannonType = NewCannon;
        }
        AudioCtr.instance.PlayEffectAudio("updownpao");
        if (m_nCannonType != NewCannon)
        {
            m_nCannonType = NewCannon;
        }

        // The cost label and effects only run once the player has entered, because
        // playerUiTransform is set in UpdateUIInfo.
        if (playerUiTransform)
        {
            m_iCost = FishGameCfg.GetLockInfo_GunValue(m_nCannonType);
            m_CLBulletPriceNum.SetList(m_iCost.ToString(), AssetsLoadCtr.s_dtyCannonNumSp);
            ShowLiziEffect();
            CannonModelShow();
        }
    }

    /// <summary>
    /// A short pulse: the model shrinks to 0.1 in 0.1 s, then grows back to 1 in 0.1 s.
    /// </summary>
    private void CannonModelShow()
    {
        if (m_goNowCannonModel != null)
        {
            Sequence sequence = DOTween.Sequence();
            Tweener scaleBy = m_goNowCannonModel.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.1f);
            Tweener scaleBack = m_goNowCannonModel.transform.DOScale(Vector3.one, 0.1f);
            sequence.Append(scaleBy);
            sequence.Append(scaleBack);
            sequence.SetAutoKill(true);
            sequence.Play();
        }
    }

    /// <summary>
    /// Places the cannon-change effect under the weapon's ShineEffectParent and destroys it after
    /// 0.25 s.
    /// </summary>
    private void ShowLiziEffect()
    {
        GameObject goFX = AssetsLoadCtr.GetPrefab("GameChangeCannon");
        if (goFX)
        {
            GameObject goIns = Instantiate<GameObject>(goFX);
            goIns.transform.SetParent(m_trShineEffectParent);
            goIns.transform.localScale = Vector3.one;
            goIns.transform.localPosition = Vector3.zero;
            goIns.SetActive(true);
            Destroy(goIns, 0.25f);
        }
    }

    /// <summary>
    /// Gold is added at once; the coin animation that follows only triggers the arrival effect
    /// through CoinMoveDone with the default 0, so nothing is added twice.
    /// </summary>
    public void BoomFishCoin(int iValue, Vector3 v3CoinPos, float fRate, int nCatchFishCount)
    {
        UpdatePlayerGold(iValue, false);
        BoomCoinCtr.instance.BoomCoin((int)ChairId == GameLogic.s_iSelfChairID,
                                       v3CoinPos,
                                       fRate,
                                       m_UIPlayerInfoBase.GetCoinsTarget(),
                                       m_iUpOrDown,
                                       nCatchFishCount,
                                       delegate ()
                                       {
                                           CoinMoveDone();
                                       }
                                       );
    }

    public void BoomJumpCoin(int iValue, Vector3 v3CoinPos)
    {
        UpdatePlayerGold(iValue, false);
        BoomCoinCtr.instance.BoomJumpCoin((int)ChairId == GameLogic.s_iSelfChairID,
                                           v3CoinPos,
                                           m_UIPlayerInfoBase.GetCoinsTarget(),
                                           1,
                                           delegate ()
                                           {
                                               CoinMoveDone();
                                           }
        );
    }

    public void CoinMoveDone(long lGoldCount = 0)
    {
        if (m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.ShowGoldMoveDoneEffect();
        }
        if (lGoldCount > 0)
        {
            UpdatePlayerGold(lGoldCount, false);
        }
    }

    /// <summary>
    /// Unlike coins, diamonds are only added when the flying effect arrives.
    /// </summary>
    public void DiamondMoveDone(long lDiamondCount)
    {
        if (m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.ShowDiamondMoveDoneEffect();
        }
        UpdatePlayerDiamond(lDiamondCount, false);
    }


    /// <summary>
    /// Takes an effect from the pool and places it at the props target; FreePropSanKai returns it
    /// to the pool after 0.5 s.
    /// </summary>
    public void PropMoveDone()
    {
        GameObject goPropSanKai = GameObjPoolCtr.instance.GetPropSanKai();
        if (goPropSanKai)
        {
            goPropSanKai.transform.position = PosPropsTar;
            goPropSanKai.transform.localScale = Vector3.one;
            goPropSanKai.SetActive(true);
            StartCoroutine(FreePropSanKai(goPropSanKai));
        }
    }

    private IEnumerator FreePropSanKai(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        GameObjPoolCtr.instance.FreePropSanKai(obj, 0f);
    }


    public void CreateWeapon()
    {
    }

    /// <summary>
    /// 设置炮管模型
    /// </summary>
    /// <param name="nModel"></param>
    public void SetCannonModel(int nModel)
    {
        // Any current weapon is destroyed through Unity's end-of-frame Destroy, and a new one is
        // built from the "Game/UIWepon" + nModel prefab. Its transform, Cannon child and CannonCtr
        // are cached for aiming, firing and animation.
        DestroyWeapon();
        string sModel = "UIWepon" + nModel;
        GameObject goRePrefab = AssetsLoadCtr.GetUIPrefab("Game/" + sModel);
        m_goCurWapon = Instantiate<GameObject>(goRePrefab);
        m_goCurWapon.name = goRePrefab.name;

        m_goCurWapon.transform.SetParent(m_trWeaponFather);
        m_goCurWapon.transform.localPosition = Vector3.zero;
        m_goCurWapon.transform.localScale = Vector3.one;
        m_goCurWapon.transform.localEulerAngles = Vector3.zero;
        m_goCurWapon.SetActive(true);

        m_goCurWapon.name = sModel;
        m_rtWepon = m_goCurWapon.GetComponent<RectTransform>();
        trPanelWepon = m_goCurWapon.transform;
        m_trShineEffectParent = m_goCurWapon.transform.FindChild("ShineEffectParent");

        m_goNowCannonModel = m_goCurWapon.transform.FindChild("Cannon").gameObject;
        m_AniCannonctr = Util.AddAnyComponent<CannonCtr>(m_goNowCannonModel);

        ShowLiziEffect();
        m_nCannonModelLevel = (ushort)nModel;
        m_bstart = true;
        // nModel must be a valid index into goBullet. This always switches to the normal prefab,
        // so callers have to call CheckCurGoBullet afterwards to restore power or BaoJi bullets.
        currentGoBullet = goBullet[m_nCannonModelLevel];
    }

    /// <summary>
    /// Removes every child of the weapon parent; the objects disappear at the end of the frame.
    /// </summary>
    private void DestroyWeapon()
    {
        foreach (Transform trChild in m_trWeaponFather)
        {
            if (trChild)
            {
                if (trChild.gameObject)
                {
                    Destroy(trChild.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Picks the self or other info panel based on the seat. For the local player it also sends the
    /// picture and relief-gold requests. Another player's entry does not show PanelHasPlayer here;
    /// UpdatePlayerInfo does that.
    /// </summary>
    public void UpdateUIInfo(bool isEnter, Transform playerUI, string name = null)
    {
        bool bSelf = (int)ChairId == GameLogic.s_iSelfChairID;
        if (bSelf)
        {
            m_UIPlayerInfoBase = m_UIPlayerInfoSelf;
            MsgGameDeal.ClientSendDataDo((int)GameLogic.ClientMsgID.CMSG_GET_PICTURE, null);
            MsgGameDeal.ClientSendDataDo((int)GameLogic.ClientMsgID.CMSG_GET_RELIEFGOLD_CONDITION, null);
        }
        else
        {
            m_UIPlayerInfoBase = m_UIPlayerInfoOther;
        }

        m_UIPlayerInfoBase.SetPlayerInfo(userData);

        if ((int)ChairId == GameLogic.s_iSelfChairID || !isEnter)
        {
            ShowHasPlayer(isEnter);
        }

        if (isEnter)
        {
            playerUiTransform = playerUI;

            if (m_trPanelPlayerInfoSelf)
            {
                m_trPanelPlayerInfoSelf.gameObject.SetActive(bSelf);
            }
            if (m_trPanelPlayerInfoOther)
            {
                m_trPanelPlayerInfoOther.gameObject.SetActive(!bSelf);
            }

            // On entry, gold and diamonds start at 0 until server data arrives. On exit, the
            // weapon, bankrupt panel, relief panel, energy object and monthly badge are cleared.
            UpdatePlayerGold(0, true);
            UpdatePlayerDiamond(0, true);
            UpdatePlayerYueka(userData.nVipMonth);

            if (m_UIPlayerInfoBase)
            {
                m_UIPlayerInfoBase.HideGoldAndDiamondMoveDoneEffect();
                m_UIPlayerInfoBase.ShowPersonInfoBox();
            }
        }
        else
        {
            DestroyWeapon();
            UpdatePlayerGold(0, true);
            ShowPoChan(false);
            if ((int)ChairId == GameLogic.s_iSelfChairID)
            {
                UIGamePanelReliefGold.instance.Hide();
            }
            UpdatePlayerDiamond(0, true);
            HideEnergyObj();
            if (m_UIPlayerInfoBase)
            {
                m_UIPlayerInfoBase.HideGoldAndDiamondMoveDoneEffect();
            }
            if (m_goYueka)
            {
                m_goYueka.SetActive(false);
            }
        }
    }


    /// <summary>
    /// If the level has no VIP entry, an error is logged and the previous rate is kept; the panel
    /// then shows that old rate.
    /// </summary>
    public void UpdateVipPlus(ushort ivippluslevel)
    {
        if (m_iVipPlusLv != ivippluslevel)
        {
            m_iVipPlusLv = ivippluslevel;
        }

        if (DataStorage.VIPDescribeInfoDty.ContainsKey(ivippluslevel))
        {
            m_iVipPlusRate = (int)DataStorage.VIPDescribeInfoDty[ivippluslevel].nVipPlus;
        }
        else
        {
            Debug.LogError("vipplus out of range:"+ ivippluslevel);
        }
        if (m_UIPlayerInfoBase)
        {
            m_UIPlayerInfoBase.SetVipPlus(m_iVipPlusRate);
        }
    }

    /// <summary>
    /// The level is recorded for the local player even when it has not changed. A different level
    /// rebuilds the cannon with a 0.2 s scale-in and then restores special bullets through
    /// CheckCurGoBullet.
    /// </summary>
    public void UpdateCannonLevel(ushort newLevel)
    {
        AudioCtr.instance.PlayEffectAudio("changegun");
        int iOld = m_nCannonModelLevel;
        if ((int)ChairId == GameLogic.s_iSelfChairID)
        {
            DataStorage.FishParamResultAdd.nCannonLevel = newLevel;
        }
        // SetCannonModel also sets m_nCannonModelLevel. In UpdateRoleInfo, which calls
        // SetCannonModel first, this method therefore returns here without the scale-in.
        if (m_nCannonModelLevel != newLevel)
        {
            m_nCannonModelLevel = newLevel;
        }
        else
        {
            return;
        }
        if (m_goNowCannonModel != null)
        {
            Destroy(m_goNowCannonModel);
        }
        SetCannonModel(newLevel);
        m_goNowCannonModel.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        m_goNowCannonModel.SetActive(true);
        m_goNowCannonModel.transform.DOScale(Vector3.one, 0.2f);
        m_AniCannonctr.PlayEnter();
        //当前可能用新炮打上一次剩余的子弹问题，先进行矫正操作
        CheckCurGoBullet();
    }

    /// <summary>
    /// Only a value of 0 does anything here: it hides the energy object.
    /// </summary>
    public void UpdateEnergyCannon(byte isEnergy)
    {
        if (isEnergy <= 0)
        {
            HideEnergyObj();
        }
    }

    private void HideEnergyObj()
    {
        if (currentenergyobj)
        {
            currentenergyobj.SetActive(false);
        }
    }

    /// <summary>
    /// 能量炮发射时候才播放的
    /// </summary>
    /// <param name="boomPos"></param>
    public void BoomEnergyObj(Vector3 boomPos)
    {
        // Converts a server position just as OpenFire(Bullet) does, with z taken from the props
        // target so the object stays on the UI plane.
        boomPos.x *= 0.1f;
        boomPos.y = (738f - boomPos.y) * 0.1f;
        boomPos.z = propsTarPos.position.z;
        if (Constant.s_bReverseView)
        {
            boomPos.x = 128f - boomPos.x;
            boomPos.y = 73.8f - boomPos.y;
        }
        // A single energy object is created on first use and reused afterwards.
        if (currentenergyobj == null)
        {
            currentenergyobj = Instantiate<GameObject>(energyobj);
        }

        currentenergyobj.transform.SetParent(propsTarPos.parent, true);
        currentenergyobj.transform.position = boomPos;
        currentenergyobj.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
        currentenergyobj.GetComponent<RectTransform>().localScale = new Vector3(0.01f, 0.01f, 0.01f);
        currentenergyobj.SetActive(true);
        // It grows from 0.01 to 1 over 0.5 s, then moves to the props target between 0.5 s and 1.0
        // s.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(currentenergyobj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f));
        sequence.Insert(0.5f, currentenergyobj.transform.DOMove(propsTarPos.position, 0.5f));
        sequence.SetAutoKill(true);
        sequence.Play();
    }

    //更新玩家信息  
    public void UpdateRoleInfo(CMD_GameScene.Role_Net_Object roleInfo)
    {
        // The data applies only if its chair id matches this seat; otherwise a warning is logged
        // and nothing changes. Gold and diamonds are added, not reset, and power bullets resume
        // with the remaining energy time.
        if (roleInfo.chair_id_ == (int)ChairId)
        {
            role = roleInfo;
            SetCannonModel(roleInfo.cannon_level_);
            UpdatePlayerGold(roleInfo.catch_gold_, false);
            UpdateCannonTypeUI(roleInfo.cannon_type_);
            UpdateEnergyCannon(roleInfo.energy_connon_);
            ResetFireInterval();
            UpdateVipPlus((ushort)roleInfo.vip_plus_);
            UpdateCannonLevel(roleInfo.cannon_level_);
            UpdatePlayerDiamond((int)roleInfo.diamond_, false);
            OpenPowerbullet(roleInfo.energy_elapse_);
        }
        else
        {
            Debug.LogWarning("Sorry ,Role Info Error::" + roleInfo.chair_id_);
        }
    }

    //更新玩家信息  
    public void UpdatePlayerInfo(CMD_GameScene.CMD_S_Sit_Down SiteDownInfo)
    {
        // Sit-down data resets gold and diamonds to the server values and shows the seat; lock
        // level names aside, the cannon is set before its type so the price label has a weapon to
        // pulse.
        ShowHasPlayer(true);
        SetCannonModel(SiteDownInfo.cannon_level_);
        UpdatePlayerGold(SiteDownInfo.user_gold_, true);
        UpdateCannonTypeUI(SiteDownInfo.cannon_type_);
        ResetFireInterval();
        UpdateVipPlus((ushort)SiteDownInfo.vip_plus_);
        UpdatePlayerDiamond((int)SiteDownInfo.diamond_, true);
    }

    public void ShowButton(bool show)
    {
        if (m_btnUp)
        {
            m_btnUp.gameObject.SetActive(show);
        }
        if (m_btnDown)
        {
            m_btnDown.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Entering bankruptcy zeroes gold and blocks firing and cannon changes. For the local player
    /// who has used up relief gold: nothing more happens in a small game; with fewer than 2 shares
    /// the share panel opens (unless this is the IAP build); otherwise a top-up prompt opens the
    /// gold shop on yes and UIPanelGongZhongHao on no.
    /// </summary>
    public void ShowPoChan(bool bPoChan)
    {
        m_goPanelPoChan.SetActive(bPoChan);
        m_bPoChan = bPoChan;
        if (bPoChan)
        {
            goldTotal = 0;
            UpdatePlayerGold(goldTotal, true);
            if ((int)ChairId == GameLogic.s_iSelfChairID)
            {
                if (FishGameCfg.RoomLogonSuccess.lGetReliefGoldTimes >= FishGameCfg.RoomLogonSuccess.lMaxGetReliefGoldTimes)
                {
                    if (GameLogic.s_nSmallGameType > 0)
                    {
                        return;
                    }
                    if (GlobalUnits.s_gUserData.dwShared < 2)
                    {
                        if (Constant.s_nQudaoVersion == (int)GlobalDef.EPUBLIC_OR_IAP.E_IAP)
                        {
                            return;
                        }
                        UIGamePanelShareGame.instance.Show();
                    }
                    else
                    {
                        UIPublicPanelTip.instance.ShowWithBts("您没有足够的鱼币来上分，是否充值？", delegate (bool bFlag)
                        {
                            if (bFlag)
                            {
                                UIPanelShangCheng.instance.ShowByType(UIPanelShangCheng.EmShangChengType.BuyGold, false);
                            }
                            else
                            {
                                UIPanelGongZhongHao.instance.Show();
                            }
                        }, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the tip once; further calls only refresh m_fRestTipShowTime. The next successful local
    /// shot hides it.
    /// </summary>
    public void ShowRestTip()
    {
        if (m_goRestTip)
        {
            if (!m_bRestTipShowed)
            {
                m_bRestTipShowed = true;
                m_goRestTip.SetActive(true);
                m_fRestTipShowTime = m_fCurTimeSinceStartUp;
            }
            else
            {
                m_fRestTipShowTime = m_fCurTimeSinceStartUp;
            }
        }
    }

    private void HideRestTip()
    {
        if (m_goRestTip)
        {
            m_bRestTipShowed = false;
            m_goRestTip.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the gold amount and hides the ring when its animation finishes.
    /// </summary>
    public void ShowColorRing(int goldNum)
    {
        m_SLColorRingNum.SetNum(goldNum, AssetsLoadCtr.s_dtyColorRingNum, 35);
        m_SLColorRingNum.ShowAni2(
            () =>
            {
                HideColorRing();
            }
        );
        m_goColorRing.SetActive(true);
    }

    /// <summary>
    /// Each call clones the template ring and queues it. Only the first entry starts playing at
    /// once; later ones wait for ShowNext.
    /// </summary>
    public void ShowLuckyRing(int nOriGold, int nLuckyGold)
    {
        GameObject goRel = Instantiate<GameObject>(m_goLuckyRing);
        goRel.transform.SetParent(m_goLuckyRing.transform.parent);
        goRel.transform.localPosition = Vector3.zero;
        goRel.transform.localScale = Vector3.one;
        GlobalDef.LuckyRingInfo stTemp = new GlobalDef.LuckyRingInfo();
        stTemp.goLuckyRing = goRel;
        stTemp.nOriNum = nOriGold;
        stTemp.nLuckyNum = nLuckyGold;

        m_ListLuckyRingInfo.Add(stTemp);

        if (m_ListLuckyRingInfo.Count == 1)
        {
            SetFirstLuckyRingInfoParam();
        }
    }

    /// <summary>
    /// Plays the head of the queue and passes the current queue length to the animation; when the
    /// animation finishes, ShowNext runs.
    /// </summary>
    private void SetFirstLuckyRingInfoParam()
    {
        SpriteList sl = Util.AddAnyComponent<SpriteList>(m_ListLuckyRingInfo[0].goLuckyRing.transform.FindChild("GoldNum"));
        sl.SetNum(m_ListLuckyRingInfo[0].nOriNum, AssetsLoadCtr.s_dtyLuckyRingNum, 45);
        m_ListLuckyRingInfo[0].goLuckyRing.SetActive(true);
        sl.DeLayShowAni4(m_ListLuckyRingInfo[0].nLuckyNum,
                m_ListLuckyRingInfo.Count,
                () =>
                {
                    ShowNext();
                }
        );
    }

    /// <summary>
    /// Removes the finished head and starts the next one, if any; an empty queue only logs.
    /// </summary>
    private void ShowNext()
    {
        if (m_ListLuckyRingInfo.Count == 0)
        {
            Debug.Log("m_ListLuckyRingInfo清空");
            return;
        }
        m_ListLuckyRingInfo.RemoveAt(0);
        if (m_ListLuckyRingInfo.Count >= 1)
        {
            SetFirstLuckyRingInfoParam();
        }
    }


    private void HideColorRing()
    {
        m_goColorRing.SetActive(false);
    }

    /// <summary>
    /// Each call starts its own timer, so the first timer to finish ends lock mode and clears the
    /// target, even if a later call asked for longer.
    /// </summary>
    public void Subs_OpenLockFire(float fLockLasttime)
    {
        m_bLockFire = true;
        StartCoroutine(CloseLockFire(fLockLasttime));
    }

    /// <summary>
    /// A time of 0 or less is ignored; a positive time switches to the power prefab until the
    /// coroutine ends.
    /// </summary>
    public void OpenPowerbullet(float fPowerLasttime)
    {
        if (fPowerLasttime > 0)
        {
            m_bPowerBullet = true;
            CheckCurGoBullet();
            StartCoroutine(ClosePowerFire(fPowerLasttime));
        }
    }

    /// <summary>
    /// Expiry is checked in Update against realtime rather than by a coroutine. A repeat call
    /// restarts the window from now.
    /// </summary>
    public void OpenBaoJiState(float fLastTime)
    {
        if (fLastTime > 0)
        {
            m_bIsBaoJiState = true;
            m_fBaoJiStateStart = Time.realtimeSinceStartup;
            m_fBaoJiStateTime = fLastTime;
            CheckCurGoBullet();
        }
    }

    private IEnumerator CloseLockFire(float fLasttime)
    {
        yield return new WaitForSeconds(fLasttime);
        m_bLockFire = false;
        ClearLockTarget();
    }

    public void CloseLockFire()
    {
        m_bLockFire = false;
        ClearLockTarget();
    }

    private IEnumerator ClosePowerFire(float fLasttime)
    {
        yield return new WaitForSeconds(fLasttime);
        m_bPowerBullet = false;
        CheckCurGoBullet();
    }

    /// <summary>
    /// Priority is BaoJi, then power, then the normal prefab for the model level. If the level is
    /// outside goBullet, the previous prefab stays.
    /// </summary>
    private void CheckCurGoBullet()
    {
        if (m_bIsBaoJiState)
        {
            currentGoBullet = m_goBaoJiBullet;
        }
        else if (m_bPowerBullet)
        {
            currentGoBullet = m_goPowerBullet;
        }
        else
        {
            if (m_nCannonModelLevel < goBullet.Count)
            {
                currentGoBullet = goBullet[m_nCannonModelLevel];
            }
        }
    }

    public void ClearLockTarget()
    {
        m_trTargetFish = null;
        LockMouseCtr.instance.StopFollow();
    }


    /// <summary>
    /// The fast interval comes from milliseconds in config. When the coroutine ends,
    /// ResetFireInterval restores the normal interval.
    /// </summary>
    public void SubsOpenSpeedUp(float fSpeedupLasttime)
    {
        m_fFireInterval = FishGameCfg.FastFireInterval * 0.001f;
        StartCoroutine(CloseSpeedUp(fSpeedupLasttime));
    }

    private IEnumerator CloseSpeedUp(float fLasttime)
    {
        yield return new WaitForSeconds(fLasttime);
        ResetFireInterval();
    }

    public void ResetFireInterval()
    {
        m_fFireInterval = FishGameCfg.FireInterval * 0.001f;
    }

    private List<GameObject> m_liFishs;
    /// <summary>
    /// Only fish under the fish-clone parent and inside the scene count. The one with the strictly
    /// highest m_iFishPrice wins, ties keep the first found, and null is returned if no price is
    /// above 0. Each candidate must have an OriFish.
    /// </summary>
    private Transform FindWorthiestFish()
    {
        m_liFishs = new List<GameObject>();
        foreach (GameObject goFish in GameLogic.s_dtyFishClones.Values)
        {
            if (goFish != null)
            {
                if (goFish.transform.parent == GameLogic.instance.m_trFatherFishClone)
                {
                    if (Util.IsInScene(goFish.transform.position))
                    {
                        m_liFishs.Add(goFish);
                    }
                }
            }
        }
        int iOriMaxPrice = 0;
        Transform trWorthieFish = null;
        for (int i = 0; i < m_liFishs.Count; i++)
        {
            OriFish orifish = m_liFishs[i].GetComponent<OriFish>();
            int iPrice = orifish.m_iFishPrice;
            if (iPrice > iOriMaxPrice)
            {
                iOriMaxPrice = iPrice;
                trWorthieFish = m_liFishs[i].transform;
            }
        }
        return trWorthieFish;
    }


    /// <summary>
    /// Uses m_cameraFishClone and returns only colliders tagged FishClone.
    /// </summary>
    private Transform FindSelectFish()
    {
        Ray ray = m_cameraFishClone.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit))
        {
            Collider collider = raycastHit.collider;
            if (collider.CompareTag("FishClone"))
            {
                GameObject selectFish = collider.gameObject;
                return selectFish.transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Same hit test through Camera.main, returning the OriFish id, or -1 when nothing, or no
    /// OriFish, is hit.
    /// </summary>
    private int FindSelectFishID()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit))
        {
            Collider collider = raycastHit.collider;
            if (collider.CompareTag("FishClone"))
            {
                GameObject selectFish = collider.gameObject;
                OriFish orifish = selectFish.GetComponent<OriFish>();
                if (orifish)
                {
                    return orifish.m_iFishID;
                }
                else
                {
                    Debug.Log("PlayerCtr-> 这条鱼没有orifish脚本");
                    return -1;
                }
            }
            else
            {
                Debug.Log("PlayerCtr-> 未选中");
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns -1 for a null transform or a missing OriFish, so callers can store the result
    /// directly as "no target".
    /// </summary>
    private int FindSelectFishID(Transform transform)
    {
        if (transform != null)
        {
            GameObject selectFish = transform.gameObject;
            OriFish orifish = selectFish.GetComponent<OriFish>();
            if (orifish)
            {
                return orifish.m_iFishID;
            }
            else
            {
                Debug.LogError("PlayerCtr-> 这条鱼没有orifish脚本");
                return -1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Lock levels start at 1 and types at 0: a level of 3 becomes type 2. A level of 0 or less
    /// only logs and keeps the old bound.
    /// </summary>
    public void SetMaxCannontype(int RoomMaxPrice)
    {
        int iValue = FishGameCfg.GetLockInfo_LockLevel(RoomMaxPrice);
        if (iValue > 0)
        {
            m_iMaxCannontype = iValue - 1;
        }
        else
        {
            Debug.Log("房间最大cannontype设置有误");
        }
    }

    public void SetMinCannontype(int RoomMinPrice)
    {
        int iValue = FishGameCfg.GetLockInfo_LockLevel(RoomMinPrice);
        if (iValue > 0)
        {
            m_iMinCannontype = iValue - 1;
        }
        else
        {
            Debug.Log("房间最大cannontype设置有误");
        }
    }

    /// <summary>
    /// Unlike the setters, this returns the lock level itself, without subtracting 1, and 0 when
    /// nothing matches.
    /// </summary>
    public int GetCannontype(int nPrice)
    {
        int iValue = FishGameCfg.GetLockInfo_LockLevel(nPrice);
        if (iValue > 0)
        {
            return iValue;
        }
        else
        {
            Debug.Log("此子弹消耗有误，找不到对应的炮塔等级");
            return 0;
        }
    }

    public void UpdateUnlockCannontype(int Subs_UnlockCannontype)
    {
        m_nNowUnlockCannonType = Subs_UnlockCannontype;
    }

    /// <summary>
    /// Does nothing in rooms without a maximum. Once the local type reaches it, the unlock panel is
    /// hidden; otherwise it is shown with the current diamonds.
    /// </summary>
    public void CheckUnlock(bool isAdd)
    {
        if (FishGameCfg.RoomMaxCannontype_ <= 0)
        {
            return;
        }
        if (GameLogic.s_nSelfCannontype >= FishGameCfg.RoomMaxCannontype_)
        {
            UIGamePanelUnlockGun.instance.Show(false);
            return;
        }
        else
        {
            UIGamePanelUnlockGun.instance.Show(true);
            UIGamePanelUnlockGun.instance.UpdateNowCannonType(GameLogic.s_nSelfCannontype, m_lDiamond, isAdd);
        }
    }

    /// <summary>
    /// True when diamonds cover the configured cost for m_nNowUnlockCannonType.
    /// </summary>
    public bool Checkdiamond()
    {
        int n = FishGameCfg.GetLockInfo_DiamondCost(m_nNowUnlockCannonType);
        if (m_lDiamond >= n)
            return true;
        else
            return false;
    }

    public bool IsPowerBullet()
    {
        return m_bPowerBullet;
    }

    /// <summary>
    /// Only one buff is shown at a time: the old one is destroyed and its pending CancelBuff invoke
    /// is cancelled before the new one is scheduled.
    /// </summary>
    public void SetBuff(int nPropID, float fLastTime)
    {
        if (m_goCurBuff)
        {
            Destroy(m_goCurBuff);
        }
        CancelInvoke("CancelBuff");
        // The prefab index is the prop id offset from PROP_GOBACK, so that prop maps to
        // "Game/PropID0".
        nPropID = nPropID - (int)KEYS.PropID.PROP_GOBACK;
        GameObject goPrefab = AssetsLoadCtr.GetPrefab("Game/PropID" + nPropID);
        if (goPrefab)
        {
            m_goCurBuff = Instantiate<GameObject>(goPrefab);
            m_goCurBuff.transform.SetParent(m_trPropBuffParent);
            m_goCurBuff.transform.localPosition = Vector3.zero;
            m_goCurBuff.transform.localScale = Vector3.one;
            m_goCurBuff.SetActive(true);
            Invoke("CancelBuff", fLastTime);
        }
    }

    public void CancelBuff()
    {
        if (m_goCurBuff)
        {
            Destroy(m_goCurBuff);
        }
    }

    /// <summary>
    /// Returns Vector3.zero when the OtherpropIDTarPos child is missing.
    /// </summary>
    public Vector3 GetOtherPropPos()
    {
        if (m_trOtherpropIDTarPos)
        {
            return m_trOtherpropIDTarPos.position;
        }
        return Vector3.zero;
    }
}
