/*
 * Drives one selectable room: OnNormal and OnChoose switch an island, the m_goPangXie object and a
 * set of effect objects between a resting look and a selected look. Awake runs Init once. Init
 * caches the Animator and Animation, records the island's resting and raised local positions, sets
 * the effects and then calls OnNormal. Each state method kills the island's running tween through
 * KillMoveTween before starting a new 0.2 s OutBack move, so only one island move is alive at a
 * time. When Constant.s_bHuaFeiQiZiEnable is set, Init also places one prefab under the island
 * body through CreateObj.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 房间1
/// </summary>
public class Room3D1 : Room3DBase
{
    public GameObject m_goIsland;
    public GameObject m_goPangXie;
    public GameObject m_goNormalEX;
    public GameObject m_goClickEX;
    public GameObject m_goChooseEX;
    public GameObject m_goClickEXDi;
    public GameObject m_goChooseEXDi;

    private Animator m_aniIsland;
    private Animation m_aniPangXie;

    /// <summary>
    /// Set on the first Init call, so any later call returns at once.
    /// </summary>
    private bool m_bInited = false;
    // 岛动画参数
    private string m_sAniIsLandClick = "click";

    // 螃蟹动画参数
    private string m_sAniPangXieClick = "dianji";
    private string m_sAniPangXieChoose = "xuanzhong";
    // 移动距离
    private Vector3 m_v3OriPos = Vector3.zero;
    /// <summary>
    /// Raised island target, computed once in Init as the resting local position plus m_fUpPos on
    /// y. A resting y of 5 with the 13.0 height gives 18.
    /// </summary>
    private Vector3 m_v3UpPos = Vector3.zero;
    // 高度
    private float m_fUpPos = 13.0f;

    // body名字
    private string m_sIslandBodyName = "UIchangjing_AA";
    
    // 移动缓动
    private Tweener m_twIslandMove = null;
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

        m_aniIsland = m_goIsland.GetComponent <Animator>();
        m_aniPangXie = m_goPangXie.GetComponent<Animation>();

        m_goIsland.SetActive(true);
        m_goPangXie.SetActive(false);

        // Read before OnNormal starts any tween, so this is the island's untouched resting
        // position; both move targets stay fixed from here on.
        m_v3OriPos = m_aniIsland.transform.localPosition;
        m_v3UpPos = m_v3OriPos;
        m_v3UpPos.y += m_fUpPos;

        // 暂时隐藏特效
        m_goNormalEX.SetActive(true);
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEXDi.SetActive(false);

        // Puts the island, m_goPangXie and the effects into the resting state and sets ChooseState
        // to false through the base class.
        OnNormal();
        if (Constant.s_bHuaFeiQiZiEnable)
        {
            AddHuafeiQiZi();
        }
    }

	// Use this for initialization
	void Start () 
    {
	}

    // 默认状态
    public override void OnNormal() 
    {
        base.OnNormal();

        // 停止动画
        m_goPangXie.SetActive(false);

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();

        // Kill(false) leaves the island wherever it stopped, so this move starts from that point
        // and takes 0.2 s to reach m_v3OriPos. OutBack overshoots slightly before settling.
        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3OriPos, 0.2f).SetEase(Ease.OutBack);

        m_goNormalEX.SetActive(true);
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEXDi.SetActive(false);
    }

    // 选中状态
    public override void OnChoose() 
    {
        base.OnChoose();

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();

        // The trigger string has to match a parameter in the island's Animator controller.
        m_aniIsland.SetTrigger(m_sAniIsLandClick);
        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3UpPos, 0.2f).SetEase(Ease.OutBack);

        // 播放特效前停止动画.. demo限定,每房间限定
        m_goPangXie.SetActive(false);
        m_goPangXie.SetActive(true);

        // Both clips must exist on the Animation. If either lookup returns null, nothing is queued
        // and the object only shows.
        if (m_aniPangXie && null != m_aniPangXie[m_sAniPangXieClick] && null != m_aniPangXie[m_sAniPangXieChoose])
        {
            // PlayNow starts the first clip at once with no fade. CompleteOthers holds the second
            // clip until the first has finished.
            m_aniPangXie.CrossFadeQueued(m_sAniPangXieClick, 0.0f, QueueMode.PlayNow);
            m_aniPangXie.CrossFadeQueued(m_sAniPangXieChoose, 0.0f, QueueMode.CompleteOthers);
        }

        // Every effect is switched off before four are switched back on, so any already active
        // ones restart through OnEnable. m_goNormalEX stays off while the room is selected.
        m_goNormalEX.SetActive(false);
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEXDi.SetActive(false);

        m_goClickEX.SetActive(true);
        m_goClickEXDi.SetActive(true);
        m_goChooseEX.SetActive(true);
        m_goChooseEXDi.SetActive(true);
    }

    // 销毁移动动画
    private void KillMoveTween() 
    {
        // With no stored tween this does nothing. Clearing the field after Kill means a repeated
        // call also does nothing.
        if (null != m_twIslandMove) 
        {
            // Kill(false) stops the tween without jumping it to its end value, leaving the island
            // at its current position.
            m_twIslandMove.Kill(false);
            m_twIslandMove = null;
        }
    }

    // 圣诞节和新年特效暂时用节日效果替代
    // 烟火
    private void AddHolidayEffect() 
    {
        Vector3 v3YanHuaLocalPos100 = new Vector3(15.1f, 46.94f, -19.3f);
        Vector3 v3YanHuaLocalAngles100 = new Vector3(-90f, 0f, 0f);
        Vector3 v3YanHuaLocalScale200 = new Vector3(3.0f, 3.0f, 3.0f);

        Transform trIsland = transform.FindChild(m_sIslandBodyName);
        CreateObj(trIsland, "PenHuo", v3YanHuaLocalPos100, v3YanHuaLocalAngles100, v3YanHuaLocalScale200);
    }

    // 花肥栖子
    private void AddHuafeiQiZi() 
    {
        Vector3 v3YanHuaLocalPos040 = new Vector3(0.0f, 29.1f, -30.0f);
        Vector3 v3YanHuaLocalAngles040 = new Vector3(22.4f, -0.72f, -1.808f);
        Vector3 v3YanHuaLocalScale040 = new Vector3(0.5f, 0.5f, 0.5f);

        // FindChild searches only direct children by name. If the body is not found, CreateObj
        // receives a null parent.
        Transform trIsland = transform.FindChild(m_sIslandBodyName);
        CreateObj(trIsland, "huafeiqizhi", v3YanHuaLocalPos040, v3YanHuaLocalAngles040, v3YanHuaLocalScale040);
    }

    private GameObject CreateObj(Transform trFather, string sName, Vector3 v3LocalPos, Vector3 v3LocalAngles, Vector3 v3LocalScale) 
    {
        // The prefab path is "Plaza/" plus the given name. If the lookup returns null, nothing is
        // created and null is returned.
        GameObject goObj = AssetsLoadCtr.GetPrefab("Plaza/" + sName);
        if (null != goObj) 
        {
            GameObject go = GameObject.Instantiate(goObj) as GameObject;
            // Copies the prefab's name so the clone lacks the "(Clone)" suffix that Instantiate
            // adds.
            go.name = goObj.name;
            // The local position, angles and scale set next overwrite whatever SetParent kept, so
            // only these values decide placement relative to the parent.
            go.transform.SetParent(trFather);
            go.transform.localPosition = v3LocalPos;
            go.transform.localEulerAngles = v3LocalAngles;
            go.transform.localScale = v3LocalScale;
            go.SetActive(true);
            return go;
        }
        return null;
    }
}
