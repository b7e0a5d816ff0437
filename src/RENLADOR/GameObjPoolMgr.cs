#region Using
using UnityEngine;
using System.Collections.Generic;
using System;
#endregion
/*
**对象池管理
*/
namespace RENLADOR
{
    /// <summary>
    /// unity object pool manager
    /// </summary>
    public class GameObjPoolMgr : MonoBehaviour
    {
        /// <summary>
        /// False until OpenFree(true) is called; while false, every free destroys its object
        /// instead.
        /// </summary>
        private static bool s_bOpenFree = false;
        /// <summary>
        /// The key is the template's instance ID, so two copies of a template that share a name
        /// still get separate pools.
        /// </summary>
        private static Dictionary<int, GameObjPool> s_dtyPoolManager = new Dictionary<int, GameObjPool>();
        /// <summary>
        /// Maps each pooled object back to its pool, which allows freeing without naming the
        /// template.
        /// </summary>
        private static Dictionary<GameObject, GameObjPool> s_dtyObjInPool = new Dictionary<GameObject, GameObjPool>();
        public GameObjPoolMgr()
        {
        }

        /// <summary>
        /// 开启对象池回收
        /// </summary>
        public static void OpenFree(bool bOpenFree)
        {
            s_bOpenFree = bOpenFree;
        }

        /// <summary>
        /// init game object to pool
        /// </summary>
        /// <param name="goPrefab">A game object</param>
        /// <param name="iInitNum">init num of the object in pool</param>
        /// <param name="iMaxNum">max num of the object in pool</param>
        public static void InitPool(GameObject goPrefab, int iInitNum = 0, int iMaxNum = 99)
        {
            // If the template already has a pool, that pool is kept and the new counts are
            // ignored.
            GetObjPool(goPrefab, iInitNum, iMaxNum);
        }

        /// <summary>
        /// get GameObjPool
        /// </summary>
        /// <returns>return GameObjPool in pool</returns>
        /// <param name="goPrefab">A game object</param>
        /// <param name="iInitNum">init num of the object in pool</param>
        /// <param name="iMaxNum">max num of the object in pool</param>
        private static GameObjPool GetObjPool(GameObject goPrefab, int iInitNum = 0, int iMaxNum = 99)
        {
            GameObjPool objPoolScri = null;
            int iPrefabInstanceId = goPrefab.GetInstanceID();
            if (s_dtyPoolManager.ContainsKey(iPrefabInstanceId))
            {
                objPoolScri = s_dtyPoolManager[iPrefabInstanceId];
            }

            //if path not exist create new and push in pool manager
            if (objPoolScri == null)
            {
                objPoolScri = CreatObjPool(goPrefab, iInitNum, iMaxNum);
            }

            return objPoolScri;
        }

        /// <summary>
        /// get GameObjPool
        /// </summary>
        /// <returns>return GameObjPool in pool</returns>
        /// <param name="goPrefab">A game object</param>
        private static GameObjPool GetObjPoolOnly(GameObject goPrefab)
        {
            GameObjPool objPool = null;
            int iPrefabInstanceId = goPrefab.GetInstanceID();
            if (s_dtyPoolManager.ContainsKey(iPrefabInstanceId))
            {
                objPool = s_dtyPoolManager[iPrefabInstanceId];
            }

            return objPool;
        }

        private static GameObjPool GetPoolByGameObject(GameObject goObj)
        {
            if (s_dtyObjInPool.ContainsKey(goObj))
            {
                return s_dtyObjInPool[goObj];
            }
            return null;
        }

        /// <summary>
        /// alloc Object Pool with its initial objects
        /// </summary>
        /// <param name="goPrefab">A game object</param>
        /// <param name="iInitNum">init num of the object in pool</param>
        /// <param name="iMaxNum">max num of the object in pool</param>
        private static GameObjPool CreatObjPool(GameObject goPrefab, int iInitNum, int iMaxNum)
        {
            // Each pool gets its own holder object named after the template, and idle objects are
            // parented under it.
            GameObject goManager = new GameObject();
            goManager.name = "Pool_" + goPrefab.name;

            GameObjPool objPoolScri = goManager.AddComponent<GameObjPool>();
            objPoolScri.InitObjPool(goPrefab, s_dtyObjInPool, iInitNum, iMaxNum);
            s_dtyPoolManager[goPrefab.GetInstanceID()] = objPoolScri;
            return objPoolScri;
        }

        public static GameObject GetObjFromPool(GameObject goPrefab)
        {
            GameObject goObject = _GetObjFromPool(goPrefab);
            return goObject;
        }

        public static GameObject GetObjFromPool(GameObject goPrefab, Vector3 v3Pos, Quaternion quaRotation)
        {
            GameObject goObject = _GetObjFromPool(goPrefab);
            goObject.transform.position = v3Pos;
            goObject.transform.rotation = quaRotation;
            return goObject;
        }

        /// <summary>
        /// A template with no pool gets one on first use, with 0 initial objects and a cap of 99.
        /// </summary>
        private static GameObject _GetObjFromPool(GameObject goPrefab)
        {
            GameObjPool objPool = GetObjPool(goPrefab);
            return objPool.GetObjFromPool();
        }

        public static void FreeObjToPool(GameObject goObj, float fDelayTime = 0)
        {
            if (!s_bOpenFree)           //如果没开启对象池
            {
                if(goObj)
                {
                    Destroy(goObj, fDelayTime);
                }
                return;
            }
            // An object that no pool made, or one freed after Clear, is destroyed after the delay
            // rather than pooled.
            GameObjPool objPool = GetPoolByGameObject(goObj);
            if (objPool)
            {
                objPool.FreeObjToPool(goObj, fDelayTime);
            }
            else
            {
                if (goObj)
                {
                    Destroy(goObj, fDelayTime);
                }
            }
        }

        public static void FreeObjToPool(GameObject goObj, GameObject goPrefab, float fDelayTime = 0)
        {
            if (!s_bOpenFree)           //如果没开启对象池
            {
                if(goObj)
                {
                    Destroy(goObj, fDelayTime);
                }
                return;
            }
            // Here the pool is found by template and is never created. An object the pool did not
            // hand out is destroyed when it arrives.
            GameObjPool objPool = GetObjPoolOnly(goPrefab);
            if (objPool)
            {
                objPool.FreeObjToPool(goObj, fDelayTime);
            }
            else
            {
                if (goObj)
                {
                    // When no pool exists for the template, the object is destroyed at once, and
                    // the delay is ignored.
                    Destroy(goObj);
                }
            }
        }

        /// <summary>
        /// Only forgets the pools. The holder objects and their pooled objects stay in the scene.
        /// </summary>
        public static void Clear()
        {
            s_dtyPoolManager.Clear();
            s_dtyObjInPool.Clear();
        }

        /// <summary>
        /// Destroys every object that any pool ever made, both in use and idle, and then empties
        /// the map.
        /// </summary>
        public static void ClearInPool()
        {
            foreach (var item in s_dtyObjInPool.Keys)
            {
                if (item)
                {
                    Destroy(item);
                }
            }
            s_dtyObjInPool.Clear();
        }

        public static void ClearAll()
        {
            ClearInPool();
            Clear();
        }
    }
}
