/*
 * Drives a fourth selectable room with an island and m_goHaiDaoChuan moving together. OnChoose
 * raises both by 13 units with 0.2 s OutBack tweens, fires the island trigger, and plays "dianji"
 * then "daiji" on m_goHaiDaoChuan. OnNormal lowers both and replays "daiji". Init runs once from
 * Awake, records resting and raised positions for each object separately, hides the effects and
 * calls OnNormal. Each object has its own tween field and kill method, and both tweens are killed
 * before new ones start.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 海盗船.
/// </summary>
public class Room3D4 : Room3DBase
{
    public GameObject m_goIsland;
    public GameObject m_goHaiDaoChuan;
    public GameObject m_goClickEX;
    public GameObject m_goChooseEX;
    public GameObject m_goClickEXDi;
    public GameObject m_goChooseEXDi;

    private Animator m_aniIsland;
    private Animation m_aniChuan;

    private Tweener m_twIslandMove = null;
    private Tweener m_twChuanMove = null;
    /// <summary>
    /// Computed from m_goHaiDaoChuan's own local position, so it rises the same 13 units as the
    /// island but from its own starting point.
    /// </summary>
    private Vector3 m_v3ChuanOriPos;
    private Vector3 m_v3ChuanUpPos;

    private bool m_bInited = false;

    // 岛动画参数
    private string m_sAniIsLandClick = "click";

    // 船动画
    private string m_sAniChuanNormal = "daiji";
    private string m_sAniChuanChoose = "dianji";

    // 移动距离
    private Vector3 m_v3OriPos = Vector3.zero;
    private Vector3 m_v3UpPos = Vector3.zero;
    
    // 高度
    private float m_fUpPos = 13.0f;
    // Use this for initialization
    void Awake()
    {
        Init();
    }

    // 初始化
    private void Init()
    {
        if (m_bInited) return;

        m_bInited = true;

        m_aniIsland = m_goIsland.GetComponent<Animator>();
        m_aniChuan = m_goHaiDaoChuan.GetComponent<Animation>();

        m_goIsland.SetActive(true);
        // Unlike the child objects in the other rooms, this one stays active in both states; only
        // its position and clip change.
        m_goHaiDaoChuan.SetActive(true);

        m_v3OriPos = m_aniIsland.transform.localPosition;
        m_v3UpPos = m_v3OriPos;
        m_v3UpPos.y += m_fUpPos;

        // Example: a resting local y of 4 gives a raised target of y = 17.
        m_v3ChuanOriPos = m_goHaiDaoChuan.transform.localPosition;
        m_v3ChuanUpPos = m_v3ChuanOriPos;
        m_v3ChuanUpPos.y += m_fUpPos;

        // 暂时隐藏特效
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEXDi.SetActive(false);

        OnNormal();
    }

    // Use this for initialization
    void Start()
    {
    }

    public override void OnNormal()
    {
        base.OnNormal();

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();
        // Both tweens are killed first, so a half-finished move of either object does not run
        // alongside the new one.
        KillChuanMoveTween();
        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3OriPos, 0.2f).SetEase(Ease.OutBack);
        m_twChuanMove = m_goHaiDaoChuan.transform.DOLocalMove(m_v3ChuanOriPos, 0.2f).SetEase(Ease.OutBack);

        // Plays the idle clip only when the component and the clip exist.
        if (m_aniChuan && null != m_aniChuan[m_sAniChuanNormal])
        {
            m_aniChuan.Play(m_sAniChuanNormal);
        }

        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
    }

    public override void OnChoose()
    {
        base.OnChoose();

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();
        KillChuanMoveTween();

        m_aniIsland.SetTrigger(m_sAniIsLandClick);
        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3UpPos, 0.2f).SetEase(Ease.OutBack);
        m_twChuanMove = m_goHaiDaoChuan.transform.DOLocalMove(m_v3ChuanUpPos, 0.2f).SetEase(Ease.OutBack);

        // Switching off and then on restarts each effect through OnDisable and OnEnable, even one
        // that was already active.
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);

        m_goClickEX.SetActive(true);
        m_goClickEXDi.SetActive(true);
        m_goChooseEXDi.SetActive(true);
        m_goChooseEX.SetActive(true);

        // Both clip names must exist. PlayNow plays "dianji" at once, and CompleteOthers starts
        // "daiji" once it ends.
        if (m_aniChuan && null != m_aniChuan[m_sAniChuanChoose] && null != m_aniChuan[m_sAniChuanNormal])
        {
            m_aniChuan.CrossFadeQueued(m_sAniChuanChoose, 0.0f, QueueMode.PlayNow);
            m_aniChuan.CrossFadeQueued(m_sAniChuanNormal, 0.0f, QueueMode.CompleteOthers);
        }
    }

    private void KillChuanMoveTween()
    {
        if (null != m_twChuanMove)
        {
            // Kill(false) stops m_goHaiDaoChuan where it is instead of snapping it to the target.
            m_twChuanMove.Kill(false);
            m_twChuanMove = null;
        }
    }

    // 销毁移动动画
    private void KillMoveTween()
    {
        if (null != m_twIslandMove)
        {
            m_twIslandMove.Kill(false);
            m_twIslandMove = null;
        }
    }
}
