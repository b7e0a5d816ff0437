/*
 * Drives a second selectable room. OnNormal and OnChoose move an island between a resting and a
 * raised local position, and hide or show m_goZhengZhu, which rises from one marker to another
 * before playing its "open" clip. Init runs once from Awake: it caches the Animator and Animation,
 * computes the two island positions, hides the effects and calls OnNormal. Each state change kills
 * both the island tween and the m_goZhengZhu tween before starting new ones. OnChoose hands the
 * delayed rise to the ShowZhenZhu coroutine, and OnNormal stops it by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 房间2.
/// </summary>
public class Room3D2 : Room3DBase
{
    public GameObject m_goIsland;
    public GameObject m_goZhengZhu;
    /// <summary>
    /// Only the localPosition of these two markers is read, and it is applied as m_goZhengZhu's own
    /// local position.
    /// </summary>
    public Transform m_trZhengZhuUpPos;
    public Transform m_trZhengZhuDownPos;
    public GameObject m_goClickEX;
    public GameObject m_goChooseEX;
    public GameObject m_goClickEXDi;
    public GameObject m_goChooseEXDi;

    private Animator m_aniIsland;
    private Animation m_aniZhengZhu;
    private Tweener m_twIslandMove = null;
    /// <summary>
    /// Tween that raises m_goZhengZhu. It is created in ShowZhenZhu and killed by both state
    /// methods.
    /// </summary>
    private Tweener m_twZhengZhuMove = null;

    private bool m_bInited = false;
    // 岛动画参数
    private string m_sAniIsLandClick = "click";
    // 蒸煮动画
    private string m_sAniZhengZhuOpen = "open";
    private string m_sAniZhengZhuClose = "close";

    private string m_sIslandBodyName = "UIchangjing_BB";

    // 移动距离
    private Vector3 m_v3OriPos = Vector3.zero;
    private Vector3 m_v3UpPos = Vector3.zero;
    // 高度
    private float m_fUpPos = 13.0f;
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

        m_aniIsland = m_goIsland.GetComponent<Animator>();
        m_aniZhengZhu = m_goZhengZhu.GetComponent<Animation>();

        m_goIsland.SetActive(true);
        m_goZhengZhu.SetActive(false);

        m_v3OriPos = m_aniIsland.transform.localPosition;
        m_v3UpPos = m_v3OriPos;
        // With the 13.0 height, a resting island at y = 2 gets a raised target of y = 15.
        m_v3UpPos.y += m_fUpPos;

        // 暂时隐藏特效
        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);
        m_goChooseEXDi.SetActive(false);

        OnNormal();

        // The prefab is added to the island body only if this flag is already set when Init runs.
        if (Constant.s_bHuaFeiQiZiEnable)
        {
            AddHuafeiQiZi();
        }
    }


	// Use this for initialization
	void Start () 
    {
	}

    public override void OnNormal() 
    {
        base.OnNormal();

        // Stopping by string works only because OnChoose starts the coroutine with the same
        // string.
        StopCoroutine("ShowZhenZhu");

        // 必须置空...否则move动画重新初始化会出现异常!
        KillMoveTween();
        // Also killed here, so a rise still in progress stops before m_goZhengZhu is hidden.
        KillZhengZhuMoveTween();

        m_goZhengZhu.SetActive(false);

        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3OriPos, 0.2f).SetEase(Ease.OutBack);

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
        KillZhengZhuMoveTween();

        m_goZhengZhu.SetActive(false);

        m_aniIsland.SetTrigger(m_sAniIsLandClick);
        m_twIslandMove = m_goIsland.transform.DOLocalMove(m_v3UpPos, 0.2f).SetEase(Ease.OutBack);

        // Puts m_goZhengZhu back at the lower marker before activating it, so each rise starts
        // from the same point even if the previous one was cut short.
        m_goZhengZhu.transform.localPosition = m_trZhengZhuDownPos.localPosition;
        m_goZhengZhu.SetActive(true);

        m_goClickEX.SetActive(false);
        m_goClickEXDi.SetActive(false);
        m_goChooseEXDi.SetActive(false);
        m_goChooseEX.SetActive(false);

        m_goClickEX.SetActive(true);
        m_goClickEXDi.SetActive(true);
        m_goChooseEXDi.SetActive(true);
        m_goChooseEX.SetActive(true);

        // Started by name so that OnNormal can stop it with StopCoroutine("ShowZhenZhu").
        StartCoroutine("ShowZhenZhu");
    }

    private IEnumerator ShowZhenZhu() 
    {
        // 延迟移动
        m_twZhengZhuMove = m_goZhengZhu.transform.DOLocalMove(m_trZhengZhuUpPos.localPosition, 0.3f);
        yield return new WaitForSeconds(0.3f);

        // The clip plays only if the Animation component exists and holds a clip with this name.
        if (m_aniZhengZhu && null != m_aniZhengZhu[m_sAniZhengZhuOpen])
        {
            m_aniZhengZhu.Play(m_sAniZhengZhuOpen);
        }
    }

    private void KillMoveTween() 
    {
        if (null != m_twIslandMove) 
        {
            m_twIslandMove.Kill(false);
            m_twIslandMove = null;
        }
    }

    /// <summary>
    /// Same pattern as KillMoveTween: it does nothing when no tween is stored, clears the field
    /// after Kill, and Kill(false) leaves m_goZhengZhu where it stopped.
    /// </summary>
    private void KillZhengZhuMoveTween() 
    {
        if (null != m_twZhengZhuMove) 
        {
            m_twZhengZhuMove.Kill(false);
            m_twZhengZhuMove = null;
        }
    }

    private void AddHuafeiQiZi() 
    {
        // Local placement under the island body. The 0.5 scale halves the prefab's size on each
        // axis relative to that parent.
        Vector3 v3YanHuaLocalPos040 = new Vector3(-2.2f, 34.2f, -47.8f);
        Vector3 v3YanHuaLocalAngles040 = new Vector3(30.034f, 3.156f, -1.268f);
        Vector3 v3YanHuaLocalScale040 = new Vector3(0.5f, 0.5f, 0.5f);


        Transform trIsland = transform.FindChild(m_sIslandBodyName);
        CreateObj(trIsland, "huafeiqizhi", v3YanHuaLocalPos040, v3YanHuaLocalAngles040, v3YanHuaLocalScale040);
    }

    private GameObject CreateObj(Transform trFather, string sName, Vector3 v3LocalPos, Vector3 v3LocalAngles, Vector3 v3LocalScale) 
    {
        // Returns null without creating anything when the "Plaza/" prefab lookup fails.
        // AddHuafeiQiZi ignores the result.
        GameObject goObj = AssetsLoadCtr.GetPrefab("Plaza/" + sName);
        if (null != goObj) 
        {
            GameObject go = GameObject.Instantiate(goObj) as GameObject;
            go.name = goObj.name;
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
