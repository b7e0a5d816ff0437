/*
 * On-screen buttons that drive route recording along spline paths held under several parent
 * transforms. Most modes clone the inactive fishmodel template once per path and spawn the clones
 * a fixed interval apart. The group mode instead activates existing children one at a time,
 * starting each from the previous route's completion callback. RE_getroute records every route,
 * and it raises alcount after each file it writes. A shared stop flag ends the loops.
 */
using SWS;
using UnityEngine;

public class PathCreator : MonoBehaviour
{
    public static PathCreator instance;

    public Transform pathSmallParent;
    public Transform pathBigParent;
    public Transform pathHugeParent;
    public Transform pathOthersParent;
    public Transform pathSpParent;
    public Transform pathGroupFishParent;

    public Transform pathFishArrayParent;

    public GameObject fishmodel;
    public int alcount;
    bool stop;
    private int m_nCurID;
    private int m_nTotalCount;
    /// <summary>
    /// These factors scale from the 1280 x 720 layout the button rectangles use. At 1920 x 1080
    /// both are 1.5, so each 100-unit button becomes 150 pixels.
    /// </summary>
    private float m_fSceenXRate = 1f;
    private float m_fSceenYRate = 1f;

    void Awake()
    {
        instance = transform.GetComponent<PathCreator>();
        m_fSceenXRate = Screen.width / 1280f;
        m_fSceenYRate = Screen.height / 720f;
    }

    void Start()
    {
        // The template stays inactive, and only its clones record routes.
        fishmodel.SetActive(false);
    }
    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 100 * m_fSceenYRate, 100 * m_fSceenXRate, 100 * m_fSceenYRate), "开始"))
        {
            // Runs the group-route mode through Start5 half a second after the click. Invoke finds
            // that method by its name string.
            Invoke("Start5", 0.5f);
        }
        if (GUI.Button(new Rect(0, 200 * m_fSceenYRate, 100 * m_fSceenXRate, 100 * m_fSceenYRate), "停止"))
        {
            // stop is private and only ever set to true. Once it is pressed, later spawning loops
            // end after their first spawn and the group mode starts no further route.
            stop = true;
        }
        if (GUI.Button(new Rect(0, 300 * m_fSceenYRate, 100 * m_fSceenXRate, 100 * m_fSceenYRate), "特殊路线"))
        {
            StartCoroutine(StartGetWayPoints100());
        }

        if (GUI.Button(new Rect(0, 400 * m_fSceenYRate, 100 * m_fSceenXRate, 100 * m_fSceenYRate), "鱼阵路线"))
        {
            StartCoroutine(StartGetWayPoints6(2));
        }
        if (GUI.Button(new Rect(0, 500 * m_fSceenYRate, 100 * m_fSceenXRate, 100 * m_fSceenYRate), "新鱼阵路线"))
        {
            StartCoroutine(StartGetWayPointsByPoint(2));
        }

        GUI.Label(new Rect(0, 50 * m_fSceenYRate, 200 * m_fSceenXRate, 100 * m_fSceenYRate), "当前完成总数：" + alcount);
    }

    private void Start1()
    {
        StartCoroutine(StartGetWayPoints1(2));
    }
    private void Start2()
    {
        StartCoroutine(StartGetWayPoints2(2));
    }
    private void Start3()
    {
        StartCoroutine(StartGetWayPoints3(2));
    }
    private void Start4()
    {
        StartCoroutine(StartGetWayPoints4(2));
    }
    private void Start5()
    {
        StartCoroutine(StartGetWayPoints5(2));
    }
    private System.Collections.IEnumerator StartGetWayPoints1(float time)
    {
        foreach (Transform child in pathSmallParent)
        {
            GameObject obj = Instantiate(fishmodel);
            obj.SetActive(true);
            splineMove spl = obj.GetComponent<splineMove>();
            // The child's PathManager becomes this clone's spline. SetBegin's first argument names
            // the server output folder and the second prefixes the client file, so small paths go
            // to folder small and to files named 0_ followed by the path name.
            spl.pathContainer = child.GetComponent<PathManager>();
            spl.speed = 20;

            RE_getroute re_g = obj.GetComponent<RE_getroute>();
            re_g.SetBegin("small", "0");
            yield return new WaitForSeconds(time);
            // stop is read only after the wait, so pressing Stop during a wait prevents the next
            // spawn but not the one already started.
            if (stop)
            {
                break;
            }
        }
    }

    private System.Collections.IEnumerator StartGetWayPoints2(float time)
    {
        foreach (Transform child in pathBigParent)
        {
            GameObject obj = Instantiate(fishmodel);
            obj.SetActive(true);
            splineMove spl = obj.GetComponent<splineMove>();
            spl.pathContainer = child.GetComponent<PathManager>();
            spl.speed = 10;

            RE_getroute re_g = obj.GetComponent<RE_getroute>();
            re_g.SetBegin("big", "1");
            yield return new WaitForSeconds(time);
            if (stop)
            {
                break;
            }
        }
    }

    private System.Collections.IEnumerator StartGetWayPoints3(float time)
    {
        foreach (Transform child in pathHugeParent)
        {
            GameObject obj = Instantiate(fishmodel);
            obj.SetActive(true);
            splineMove spl = obj.GetComponent<splineMove>();
            spl.pathContainer = child.GetComponent<PathManager>();
            spl.speed = 12;

            RE_getroute re_g = obj.GetComponent<RE_getroute>();
            re_g.SetBegin("huge", "2");
            yield return new WaitForSeconds(time);
            if (stop)
            {
                break;
            }
        }
    }

    private System.Collections.IEnumerator StartGetWayPoints4(float time)
    {
        foreach (Transform child in pathOthersParent)
        {
            GameObject obj = Instantiate(fishmodel);
            obj.SetActive(true);
            splineMove spl = obj.GetComponent<splineMove>();
            spl.pathContainer = child.GetComponent<PathManager>();
            spl.speed = 16;

            RE_getroute re_g = obj.GetComponent<RE_getroute>();
            re_g.SetBegin("other", "20");
            yield return new WaitForSeconds(time);
            if (stop)
            {
                break;
            }
        }
    }

    private System.Collections.IEnumerator StartGetWayPoints100()
    {
        GameObject obj = Instantiate(fishmodel);
        obj.SetActive(true);
        splineMove spl = obj.GetComponent<splineMove>();
        // The spline container is pathSpParent itself. Its children's world positions are counted
        // first, to size the array, then passed to the Vector3[] SetBegin overload, which saves
        // the route under the fixed name 10.
        spl.pathContainer = pathSpParent.GetComponent<PathManager>();
        spl.speed = 20;
        int Count = 0;
        foreach (Transform child in pathSpParent)
        {
            Count++;
        }
        Vector3[] ve = new Vector3[Count];
        int i = 0;
        foreach (Transform child in pathSpParent)
        {          
            ve[i] = child.position;
            i++;
        }
        RE_getroute re_g = obj.GetComponent<RE_getroute>();
        re_g.SetBegin("other", "30", ve);
        yield return null;
    }

    private System.Collections.IEnumerator StartGetWayPoints5(float time)
    {
        yield return new WaitForSeconds(0f);
        m_nCurID = 0;
        StartNextGroupWay();
    }

    //单条路线完成
    private void OneWayDoneCallBack()
    {
        StartNextGroupWay();
    }

    /// <summary>
    /// Chains the group routes: each call starts route m_nCurID, and OneWayDoneCallBack calls back
    /// here for the next one. With three children, routes 0, 1 and 2 run in turn, and the fourth
    /// call finds the index at 3 and logs that the export is finished.
    /// </summary>
    private void StartNextGroupWay()
    {
        if (stop)
        {
            return;
        }

        if (m_nCurID < pathGroupFishParent.childCount)
        {
            Debug.Log("当前路线ID：" + m_nCurID);
            Transform child = pathGroupFishParent.GetChild(m_nCurID);
            // Group children are activated in place, not cloned, so each carries its own
            // splineMove and RE_getroute.
            child.gameObject.SetActive(true);
            splineMove spl = child.GetComponent<splineMove>();

            RE_getroute re_g = child.GetComponent<RE_getroute>();
            re_g.SetBegin("small", "0", OneWayDoneCallBack);
            m_nCurID++;
        }
        else
        {
            Debug.Log("鱼群路线导出完毕");
        }
    }

    //鱼阵路线
    private System.Collections.IEnumerator StartGetWayPoints6(float time)
    {
        foreach (Transform child in pathFishArrayParent)
        {
            // Same in-place activation as the group mode, but routes start time seconds apart
            // without waiting for each other, all into folder fisharray with file prefix 100.
            child.gameObject.SetActive(true);
            splineMove spl = child.GetComponent<splineMove>();         

            RE_getroute re_g = child.GetComponent<RE_getroute>();
            re_g.SetBegin("fisharray", "100");
            yield return new WaitForSeconds(time);
            if (stop)
            {
                break;
            }
        }
    }

    //新鱼阵生成方式
    private System.Collections.IEnumerator StartGetWayPointsByPoint(float time)
    {
        yield return new WaitForSeconds(time);



    }
}
