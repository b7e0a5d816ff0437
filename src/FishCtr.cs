/*
 * Turns server spawn messages into live fish and tracks them by fish id. Each Create method works
 * out how far along its path the fish already is, takes a pooled object named Fish plus the type,
 * attaches OneFish, picks a depth layer from FishLayerCtr and starts the path tween. The object is
 * stored in m_dtyFishs so that lookups, catches and speed-ups can find it by id. Bulk clears and
 * scene changes instead find fish by their "Fish" tag, and RemoveFish only forgets an id.
 */
using System;
using Torbedex.Util;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 鱼体种类控制，创建与删除
/// </summary>
public class FishCtr : MonoBehaviour
{
    private const string TAG = "FishCtr-> ";
    public static FishCtr instance;
    private GameObjPoolCtr m_GameObjPoolCtr;
    private Transform m_trFatherFish;
    /// <summary>
    /// Maps fish id to object. An id already present keeps its first object, so RemoveFish must
    /// drop it before the id can point at a new fish.
    /// </summary>
    private Dictionary<int, GameObject> m_dtyFishs = new Dictionary<int, GameObject>();

    void Awake()
    {
        instance = this;
        m_dtyFishs.Clear();
    }

    void OnDestroy()
    {
        m_GameObjPoolCtr = null;
        m_trFatherFish = null;
        m_dtyFishs.Clear();
    }

    void Start()
    {
        // Filled in Start, so the Create methods depend on Start having run first.
        m_GameObjPoolCtr = GameObjPoolCtr.instance;
        m_trFatherFish = GameLogic.instance.m_trFatherFish;
    }


    /// <summary>
    ///  根据鱼的路径创建鱼
    /// </summary>
    /// <param name="pathBird"></param>
    /// <param name="fMsgDelay"></param>
    public void CreateFish(CMD_GameScene.CMD_S_Send_Path_Bird pathBird, float fMsgDelay)
    {
        // The time difference is divided by 1000 in CreateOneFish and added to the elapsed path
        // time.
        uint uTrad = Timers.GetInstance().GetTimeDifference(pathBird.time_);
        Fish fish = new Fish(pathBird);
        CreateOneFish(fish, uTrad, pathBird.elapsed_, fMsgDelay);
    }

    /// <summary>
    /// 根据鱼的路径创建鱼 用于混组路径
    /// </summary>
    /// <param name="Mix_Group_Bird"></param>
    /// <param name="fMsgDelay"></param>
    public void CreateMixGroupFish(CMD_GameScene.CMD_S_Send_Path_Mix_Group_Bird Mix_Group_Bird, float fMsgDelay)
    {
        uint uTrad = Timers.GetInstance().GetTimeDifference(Mix_Group_Bird.time_);
        Fish fish = new Fish(Mix_Group_Bird);
        CreateMixFish(fish, uTrad, Mix_Group_Bird.elapsed_, fMsgDelay);
    }

    /// <summary>
    /// 以队列形式创建鱼
    /// </summary>
    /// <param name="groupFish"></param>
    /// <param name="fMsgDelay"></param>
    public void CreateGroupFish(CMD_GameScene.CMD_S_Send_Combine_Bird_Group groupFish, float fMsgDelay)
    {
        uint uTrad = Timers.GetInstance().GetTimeDifference(groupFish.time_);
        int iShapeID = groupFish.shape_id_;
        // A shape id missing from the loaded shape table drops the whole group with an error.
        if (!AssetsLoadCtr.s_dtyShape.ContainsKey(iShapeID))
        {
            Debug.LogError("Error no shape found：" + iShapeID);
            return;
        }

        Shape shape = AssetsLoadCtr.s_dtyShape[iShapeID];
        // Spawns one fish per shape point; bird_ids_ must hold at least that many ids, in the same
        // order as the points.
        int iFishCount = shape.liShapePoint.Count;
        Debug.Log("iFishCount:" + iFishCount);
        for (int i = 0; i < iFishCount; i++)
        {
            // Sets FishLayerCtr's shared current layer to the row layer (1) on every pass, so the
            // next GetNextFishLayer call wraps round and yields layer 3.
            int iFishLayer = FishLayerCtr.GetRowFishLayer();
            Fish fish = new Fish(groupFish.bird_ids_[i], shape.liShapePoint[i]); //为鱼添加frame
            // Each fish takes its shape point's layer. A point with layer 0 or less falls back to
            // the group or cycling choice in CreateOneFish.
            CreateOneFish(fish, uTrad, groupFish.elapsed_, fMsgDelay, shape.liShapePoint[i].iLayer);
        }
    }

    /// <summary>
    /// 创建鱼体
    /// </summary>
    /// <param name="fish"></param>
    private void CreateOneFish(Fish fish, uint uTrad, float fElapsed, float fMsgDelay, int iLayer = 0)
    {
        // The elapsed path time is the server's elapsed value plus the time difference in seconds:
        // elapsed 2.5 with a difference of 1500 gives 4.0.
        fish.Elapsed = fElapsed + uTrad / 1000f;
        // The key is PathType_PathId, and it must exist in the loaded path table or no fish is
        // spawned.
        string sPathKey = fish.PathType + "_" + fish.PathId;

        if (AssetsLoadCtr.s_dtyPaths.ContainsKey(sPathKey))
        {
            string sFishName = string.Empty;
            sFishName = "Fish" + fish.Type;

            sFishName = sFishName.Trim();

            // Pooled objects are looked up by the name Fish followed by the type, for example
            // Fish12 for type 12.
            GameObject goFish = m_GameObjPoolCtr.GetFish(sFishName);
            if (!goFish)
            {
                Debug.Log("Error fish not found！！type:" + sFishName);
                return;
            }

            goFish.transform.SetParent(m_trFatherFish);
            
            OneFish oneFish = goFish.AddAnyComponent<OneFish>();
            oneFish.enabled = true;
            // The int layer passed to PlayPathTween is always 1 here; the depth data comes from
            // OneFishLayer.
            int iFishLayer = 1;
            if (!m_dtyFishs.ContainsKey((int)fish.Id))
            {
                m_dtyFishs.Add((int)fish.Id, goFish);
            }
            goFish.SetActive(true);
            FishLayerCtr.StFishLayer OneFishLayer;
            // An explicit row layer wins. Otherwise ungrouped fish (GroupID 0) take the next layer
            // in the shared cycle, and grouped fish share one layer per group id.
            if (iLayer > 0)
            {
                OneFishLayer = FishLayerCtr.GetRowFishLayer(iLayer);
            }
            else
            {
                OneFishLayer = fish.GroupID == 0 ? FishLayerCtr.GetNextFishLayer(fish.Type) : FishLayerCtr.GetNextGroupFishLayer(fish.Type, fish.GroupID);
            }
            oneFish.PlayPathTween(fish, iFishLayer, sPathKey, fMsgDelay, OneFishLayer);
        }
        else
        {
            Debug.LogError("Client No Path::" + sPathKey);
        }
    }

    /// <summary>
    /// 混组，以四分区创建鱼体
    /// </summary>
    /// <param name="fish"></param>
    private void CreateMixFish(Fish fish, uint uTrad, float fElapsed, float fMsgDelay)
    {
        fish.Elapsed = fElapsed + uTrad / 1000f;
        // Unlike CreateOneFish, the key is trimmed, and a missing path returns without any log.
        string sPathKey = (fish.PathType + "_" + fish.PathId).Trim();
        if (AssetsLoadCtr.s_dtyPaths.ContainsKey(sPathKey))
        {
            string sFishName = string.Empty;
            sFishName = "Fish" + fish.Type;

            sFishName = sFishName.Trim();

            GameObject goFish = m_GameObjPoolCtr.GetFish(sFishName);
            if (!goFish)
            {
                Debug.Log("Error fish not found！！type:" + sFishName);
                return;
            }

            goFish.transform.SetParent(m_trFatherFish);
            OneFish oneFish = goFish.GetComponent<OneFish>();
            if (!oneFish)
            {
                oneFish = goFish.AddComponent<OneFish>();
            }
            oneFish.enabled = true;
            // This is read before the tween arguments call GetNextFishLayer, so it holds the layer
            // chosen by the previous spawn, not the one this fish gets.
            int iFishLayer = FishLayerCtr.GetNowFishLayer();
            if (!m_dtyFishs.ContainsKey((int)fish.Id))
            {
                m_dtyFishs.Add((int)fish.Id, goFish);
            }
            goFish.SetActive(true);
            oneFish.PlayPathTween(fish, iFishLayer, sPathKey, fMsgDelay, FishLayerCtr.GetNextFishLayer(fish.Type));
        }
    }

    /// <summary>
    /// 获取鱼的类型
    /// </summary>
    /// <param name="iFishID"></param>
    /// <returns></returns>
    public int GetFishType(int iFishID)
    {
        if (m_dtyFishs.ContainsKey(iFishID))
        {
            OneFish oneFish = m_dtyFishs[iFishID].GetComponent<OneFish>();
            if (oneFish)
            {
                return oneFish.m_iFishType;
            }
        }
        // -1 means the id is unknown or its object has no OneFish.
        return -1;
    }

    /// <summary>
    /// 获取鱼体屏幕坐标
    /// </summary>
    /// <param name="nFishID">鱼ID</param>
    /// <param name="v2Pos">鱼坐标</param>
    /// <returns></returns>
    public bool GetFishPos2D(int nFishID, out Vector2 v2Pos)
    {
        if (m_dtyFishs.ContainsKey(nFishID))
        {
            GameObject goFish = m_dtyFishs[nFishID];
            if (goFish)
            {
                // Drops z, giving the fish's world x and y.
                v2Pos = (Vector2)goFish.transform.position;
                return true;
            }
        }
        v2Pos = Vector2.zero;
        return false;
    }

    /// <summary>
    /// 捕中鱼
    /// </summary>
    /// <param name="iFishID"></param>
    /// <returns></returns>
    public bool CatchBird(int iFishID, float fDelayTime, out Vector3 v3Pos, out OneFish oneFish)
    {
        if (m_dtyFishs.ContainsKey(iFishID))
        {
            GameObject goFish = m_dtyFishs[iFishID];
            oneFish = goFish.GetComponent<OneFish>();
            if (!oneFish)
            {
                v3Pos = Vector3.zero;
                return false;
            }
            // The copy's position is read before FishDied runs; the id stays in m_dtyFishs here.
            v3Pos = oneFish.GetFishClonePos();
            oneFish.FishDied(fDelayTime);
            return true;
        }
        v3Pos = Vector3.zero;
        oneFish = null;
        return false;
    }

    /// <summary>
    /// 加速
    /// </summary>
    /// <param name="fTime"></param>
    public void SpeedUp(float fTime)
    {
        uint uDebugNum = 0;
        OneFish oneFish;
        // Iterates a copy of the values, so any change to m_dtyFishs during OneFish.SpeedUp cannot
        // break the enumeration.
        List<GameObject> liTemp = new List<GameObject>(m_dtyFishs.Values);
        foreach (GameObject fish in liTemp)
        {
            oneFish = fish.GetComponent<OneFish>();
            if (oneFish)
            {
                uDebugNum++;
                oneFish.SpeedUp(fTime);
            }
        }
    }

    /// <summary>
    /// 清除所有鱼
    /// </summary>
    public void KillAllFish()
    {
        // Uses the tag instead of m_dtyFishs, so only active tagged fish are reached and the
        // dictionary is left as it is.
        GameObject[] goFishs = GameObject.FindGameObjectsWithTag("Fish");
        foreach (GameObject goFish in goFishs)
        {
            OneFish oneFish = goFish.GetComponent<OneFish>();
            if (oneFish)
            {
                oneFish.ClearFish();
            }
        }
    }

    /// <summary>
    /// 更换场景
    /// </summary>
    public void ChangeScene()
    {
        GameObject[] goFishs = GameObject.FindGameObjectsWithTag("Fish");
        foreach (GameObject goFish in goFishs)
        {
            OneFish oneFish = goFish.GetComponent<OneFish>();
            if (oneFish)
            {
                oneFish.Change_Scene();
            }
        }
    }

    /// <summary>
    /// 删除鱼
    /// </summary>
    /// <param name="iFishID"></param>
    public void RemoveFish(int iFishID)
    {
        // Only forgets the id; the object itself is not deactivated or returned to the pool here.
        if (m_dtyFishs.ContainsKey(iFishID))
        {
            m_dtyFishs.Remove(iFishID);
        }
    }
}
