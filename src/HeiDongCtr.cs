/*
 * Spawns HeiDong prefabs under one shared parent object, shakes that parent, and tweens fish into
 * the spawned objects. The instance getter runs Init on every access, so the first caller creates
 * the parent before CreateHeiDong or AddFish parent anything to it. CreateHeiDong gives each spawn
 * an increasing ID, which AddFish needs in order to accept a fish. Because both the spawned
 * objects and the moved fish become children of the same parent, one shake moves them all
 * together. Fish sequences are kept in a list until they finish, so OnDestroy can kill any that
 * are still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class HeiDongCtr : MonoBehaviour {
    private const string TAG = "HeiDongCtr-> ";

    /// <summary>
    /// Set by the first Awake only; later instances leave it unchanged.
    /// </summary>
    private static HeiDongCtr _instance;
    public  static HeiDongCtr instance
    {
        get {
            // Init returns at once after its first run, so calling it on every get only costs a
            // flag check.
            _instance.Init();
            return _instance;
        }
    }
    private Transform   m_trFatherHeiDong;
    private bool        m_bInited;
    private int         m_nHeiDongID;
    private bool        m_bIsShaking;
    private Dictionary<int, GameObject> m_dtyHeiDong = new Dictionary<int, GameObject>();
    private List<Sequence> m_liSeq = new List<Sequence>();

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Init()
    {
        if (m_bInited)
        {
            return;
        }
        m_bInited = true;
        // The parent is created at the scene root and is not a child of this component's object.
        m_trFatherHeiDong = new GameObject("FatherHeiDong").transform;
    }

    public int CreateHeiDong(Vector3 v3Pos)
    {
        // Incremented before use, so the first ID is 1 and IDs are never reused while this
        // instance lives.
        m_nHeiDongID++;
        GameObject goHeiDongPrefab = AssetsLoadCtr.GetPrefab("Game/HeiDong");
        GameObject goHeiDong = (GameObject)Instantiate(goHeiDongPrefab, v3Pos, goHeiDongPrefab.transform.rotation);
        goHeiDong.transform.SetParent(m_trFatherHeiDong);
        m_dtyHeiDong.Add(m_nHeiDongID, goHeiDong);
        // The spawned object removes itself after 8 seconds; its dictionary entry remains, so
        // AddFish still accepts that ID later.
        Destroy(goHeiDong, 8f);

        // Stopping by name and restarting means a quick run of spawns gives one shake, 0.2 seconds
        // after the last spawn.
        StopCoroutine("StartShake");
        StartCoroutine("StartShake");
        return m_nHeiDongID;
    }

    public void AddFish(int nHeiDongID, GameObject goFish, Vector3 v3TargetPos)
    {
        if (!m_dtyHeiDong.ContainsKey(nHeiDongID))
        {
            return;
        }
        if (!goFish)
        {
            return;
        }
        OneFish oneFish = goFish.GetComponent<OneFish>();
        if (!oneFish)
        {
            return;
        }
        oneFish.GetFishPosition();
        goFish.transform.SetParent(m_trFatherHeiDong);
        Vector3 v3FishPos = goFish.transform.position;

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.2f);
        // DOMove works in world space, so reparenting above does not change where the fish ends
        // up; the tween starts after the 0.2 second interval.
        seq.Append(goFish.transform.DOMove(v3TargetPos, 2f));
        seq.OnComplete(() =>
        {
            if (m_liSeq.Contains(seq))
            {
                m_liSeq.Remove(seq);
            }
        });
        // The list holds every running fish sequence so OnDestroy can kill it if this object goes
        // away before the move ends.
        m_liSeq.Add(seq);
    }

    /// <summary>
    /// 启动协程震动
    /// </summary>
    private IEnumerator StartShake()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < 1; i++)
        {
            // Skips starting a second shake while one is running; two at once would each restore a
            // different start position.
            if (!m_bIsShaking)
            {
                StartCoroutine(ShakeGameObject(m_trFatherHeiDong.gameObject, 3f, 99f, 2f));
            }
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// 协程
    /// </summary>
    private IEnumerator ShakeGameObject(GameObject obj, float shakeStrength = 0.2f, float rate = 14.0f, float shakeTime = 0.4f)
    {
        m_bIsShaking = true;
        float t = 0;
        // With shakeTime 2, speed is 0.5, so t goes from 0 to 1 over about 2 seconds of frames.
        float speed = 1f / shakeTime;
        Vector3 orgPosition = obj.transform.position;
        while (t < 1)
        {
            t += Time.deltaTime * speed;
            // The offset goes round a circle at rate radians per unit of t, and its radius falls
            // linearly from shakeStrength to 0; with strength 3 it starts at 3 units and ends at
            // 0.
            obj.transform.position = orgPosition + new Vector3(Mathf.Cos(rate * t), Mathf.Sin(rate * t), 0) * Mathf.Lerp(shakeStrength, 0, t);
            yield return Time.deltaTime;
        }
        // Puts the object back exactly at its start, since the last frame's offset is rarely zero.
        obj.transform.position = orgPosition;
        m_bIsShaking = false;
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_liSeq.Count; i++)
        {
            if (m_liSeq[i] != null)
            {
                m_liSeq[i].Kill();
                m_liSeq[i] = null;
            }
        }
        m_liSeq.Clear();
    }
}
