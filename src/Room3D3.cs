/*
 * Drives a third selectable room built around m_goFish and its Animation component. OnChoose plays
 * the "dianji" clip followed by the "daiji" clip and lifts the object 10 units; OnNormal lowers it
 * back and replays "daiji". Init runs once from Awake, records the resting and raised positions,
 * hides the six effect objects and calls OnNormal. The move tween is killed before each new one
 * starts.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 房间3 鱼动画.
/// </summary>
public class Room3D3 : Room3DBase
{
    public GameObject m_goFish;
    public GameObject m_goClickEX;
    public GameObject m_goClickEX2;
    public GameObject m_goChooseEX;
    public GameObject m_goChooseEX2;
    public GameObject m_goClickEXDi;
    public GameObject m_goChooseEXDi;

    private Animation m_aniFish;
    private Tweener m_twFishMove = null;
    private bool m_bInited = false;

    // 鱼动画参数
    private string m_sAniFishNormal = "daiji";
    private string m_sAniFishClick = "dianji";

    // 移动距离
    private Vector3 m_v3OriPos = Vector3.zero;
    /// <summary>
    /// Resting local y plus 10.0, so an object resting at y = 0 rises to y = 10.
    /// </summary>
    private Vector3 m_v3UpPos = Vector3.zero;
    // 高度
    private float m_fUpPos = 10.0f;

	// Use this for initialization
	void Awake () 
    {
        Init();
	}

    // 初始化
    private void Init() 
    {
        if (m_bInited) return;

        m_bInited = true;

        m_aniFish = m_goFish.GetComponent<Animation>();
        m_goFish.SetActive(true);

        m_v3OriPos = m_aniFish.transform.localPosition;
        m_v3UpPos = m_v3OriPos;
        m_v3UpPos.y += m_fUpPos;

        // 暂时隐藏特效
        m_goClickEX.SetActive(false);
        m_goClickEX2.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEX2.SetActive(false);
        m_goChooseEXDi.SetActive(false);

        OnNormal();
    }

	// Use this for initialization
	void Start () 
    {
	}

    public override void OnNormal()
    {
        base.OnNormal();

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();
        // Starts from wherever Kill(false) left the object and returns in 0.2 s with OutBack's
        // small overshoot.
        m_twFishMove = m_goFish.transform.DOLocalMove(m_v3OriPos, 0.2f).SetEase(Ease.OutBack);
        m_goClickEX.SetActive(false);
        m_goClickEX2.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEX2.SetActive(false);

        // Plays only when the Animation exists and holds this clip; otherwise nothing is played.
        if (m_aniFish && null != m_aniFish[m_sAniFishNormal])
        {
            m_aniFish.Play(m_sAniFishNormal);
        }
    }

    public override void OnChoose() 
    {
        base.OnChoose();

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();

        // Both clips are required, so a missing resting clip also skips the click clip.
        if (m_aniFish && null != m_aniFish[m_sAniFishNormal] && null != m_aniFish[m_sAniFishClick])
        {
            // PlayNow starts the click clip at once. CompleteOthers holds the resting clip until
            // the click clip ends, so the object goes back to idle without any further call.
            m_aniFish.CrossFadeQueued(m_sAniFishClick, 0.0f, QueueMode.PlayNow);
            m_aniFish.CrossFadeQueued(m_sAniFishNormal, 0.0f, QueueMode.CompleteOthers);
        }

        m_twFishMove = m_goFish.transform.DOLocalMove(m_v3UpPos, 0.2f).SetEase(Ease.OutBack);

        // All six effects go off and then on, so any still showing from a previous OnChoose
        // restart through OnEnable.
        m_goClickEX.SetActive(false);
        m_goClickEX2.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEX2.SetActive(false);

        m_goClickEX.SetActive(true);
        m_goClickEX2.SetActive(true);
        m_goClickEXDi.SetActive(true);
        m_goChooseEXDi.SetActive(true);
        m_goChooseEX.SetActive(true);
        m_goChooseEX2.SetActive(true);
    }
    
    private void KillMoveTween() 
    {
        if (null != m_twFishMove) 
        {
            m_twFishMove.Kill(false);
            m_twFishMove = null;
        }
    }
}
