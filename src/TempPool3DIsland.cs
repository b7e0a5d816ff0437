/*
 * Keeps the room-list islands alive across scene loads as children of FatherRoomList. Awake makes
 * the first instance persistent and destroys later copies. Every public method first calls Init,
 * which maps Island_1 to Island_4 by child name once per run. RoomList3D then fetches islands by
 * ID, shows the parent at a given position and hides it when its screen is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 展示3d小岛的临时池
/// </summary>
public class TempPool3DIsland : MonoBehaviour
{
    public static TempPool3DIsland instance = null;
    private string m_sNameIslandContain = "Island_";
    private List<int> m_liRooms = new List<int>();
    private Dictionary<string, GameObject> m_dty3DIslands = new Dictionary<string, GameObject>();
    private Transform trTempPoolFather;
    private Transform trPool3DIsland;
    void Awake()
    {
        // A copy arriving with a later scene destroys itself, so the islands held by the first
        // instance are kept.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        trTempPoolFather = transform;
        trPool3DIsland = trTempPoolFather.FindChild("FatherRoomList");
        // The island parent starts hidden until ShowTemp3DIsland.
        trPool3DIsland.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static, so the lookup runs once per application run, not once per instance.
    /// </summary>
    private static bool s_bInited = false;
    public void Init()
    {
        if (s_bInited) return;
        s_bInited = true;

        //房间
        m_liRooms.Clear();
        m_liRooms.Add(1);
        m_liRooms.Add(2);
        m_liRooms.Add(3);
        m_liRooms.Add(4);

        //生成岛
        m_dty3DIslands.Clear();
        for (int i = 0; i < m_liRooms.Count; i++)
        {
            string sIslandName = m_sNameIslandContain + m_liRooms[i];
            // Each of the four children must already exist under FatherRoomList, or FindChild
            // returns null and Init throws.
            m_dty3DIslands.Add(sIslandName, trPool3DIsland.FindChild(sIslandName).gameObject);
        }
    }

    /// <summary>
    /// 内存创建小岛
    /// </summary>
    /// <param name="sName"></param>
    private void CreateIsland(string sName)
    {
        // Names already known are skipped; a new prefab copy is added hidden under the island
        // parent.
        if (m_dty3DIslands.ContainsKey(sName))
        {
            return;
        }

        GameObject objIsland = AssetsLoadCtr.GetPrefab(sName);
        if (objIsland)
        {
            GameObject obj = Instantiate(objIsland);
            obj.name = sName;
            obj.transform.SetParent(trPool3DIsland);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(false);
            m_dty3DIslands.Add(sName, obj);
        }
    }

    /// <summary>
    /// 获取岛屿
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    public GameObject Get3DIsland(int nId)
    {
        Init();
        // For example, ID 3 looks up Island_3; an ID with no entry gives null.
        if (m_dty3DIslands.ContainsKey(m_sNameIslandContain + nId))
        {
            return m_dty3DIslands[m_sNameIslandContain + nId];
        }
        return null;
    }
    /// <summary>
    /// 获取父节点
    /// </summary>
    /// <returns></returns>
    public Transform GetRoomListFather()
    {
        Init();
        return trPool3DIsland;
    }

    /// <summary>
    /// 展示到指定位置
    /// </summary>
    /// <param name="v3ShowPos"></param>
    public void ShowTemp3DIsland(Vector3 v3ShowPos)
    {
        Init();
        if (trPool3DIsland.gameObject)
        {
            trPool3DIsland.position = v3ShowPos;
            trPool3DIsland.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideTemp3DIsland()
    {
        Init();
        if (trPool3DIsland.gameObject)
        {
            trPool3DIsland.gameObject.SetActive(false);
        }
    }
}
