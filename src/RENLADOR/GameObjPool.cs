/*
 * Holds one prefab's copies for reuse. Handed-out copies sit in one linked list and idle copies in
 * another. Every copy is registered in a dictionary shared with the manager, so a copy can be
 * traced back to its pool. Copies leave inactive from the front of the idle list, so the most
 * recently freed copy is reused first. Freeing deactivates a copy and keeps it while there is
 * room, otherwise it is destroyed.
 */
#region Using
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
#endregion
/*
**对象池管理
*/
namespace RENLADOR
{
    public class GameObjPool : MonoBehaviour
    {

        /// <summary>
        /// Copies currently handed out; only these are accepted back on free.
        /// </summary>
        private LinkedList<GameObject> m_lliUsing;
        private LinkedList<GameObject> m_lliInPool;
        private GameObject m_goPrefab;
        private Vector3 m_v3InitPos;
        private Quaternion m_queInitRotation;
        private Vector3 m_v3InitScale;
        private int m_iMaxNum;
        /// <summary>
        /// Dictionary owned by GameObjPoolMgr mapping each copy to its pool; this class only adds
        /// entries to it.
        /// </summary>
        private Dictionary<GameObject, GameObjPool> m_dtyObjInPool;
        public GameObjPool()
        {
        }

        /// <summary>
        /// The overloads take position and rotation from the prefab's transform when these are not
        /// given.
        /// </summary>
        public void InitObjPool(GameObject goPrefab, Dictionary<GameObject, GameObjPool> dtyObjInPool, int iInitNum = 0, int iMaxNum = 99)
        {
            InitObjPool(goPrefab, goPrefab.transform.position, goPrefab.transform.rotation, dtyObjInPool, iInitNum, iMaxNum);
        }

        public void InitObjPool(GameObject goPrefab, Vector3 v3Pos, Dictionary<GameObject, GameObjPool> dtyObjInPool, int iInitNum = 0, int iMaxNum = 99)
        {
            InitObjPool(goPrefab, v3Pos, goPrefab.transform.rotation, dtyObjInPool, iInitNum, iMaxNum);
        }

        public void InitObjPool(GameObject goPrefab, Quaternion quaRotation, Dictionary<GameObject, GameObjPool> dtyObjInPool, int iInitNum = 0, int iMaxNum = 99)
        {
            InitObjPool(goPrefab, goPrefab.transform.position, quaRotation, dtyObjInPool, iInitNum, iMaxNum);
        }

        public void InitObjPool(GameObject goPrefab, Vector3 v3Pos, Quaternion quaRotation, Dictionary<GameObject, GameObjPool> dtyObjInPool, int iInitNum = 0, int iMaxNum = 99)
        {
            m_goPrefab = goPrefab;
            m_v3InitPos = v3Pos;
            m_queInitRotation = quaRotation;
            m_v3InitScale = goPrefab.transform.localScale;
            m_dtyObjInPool = dtyObjInPool;
            // Raised to the initial count so pre-made copies always fit: init 15 with max 10 gives
            // a cap of 15.
            m_iMaxNum = Mathf.Max(iInitNum, iMaxNum);
            m_lliUsing = new LinkedList<GameObject>();
            m_lliInPool = new LinkedList<GameObject>();
            for(int i = 0; i < iInitNum; ++i)
            {
                GameObject goNewObj = Instantiate(goPrefab, v3Pos, quaRotation);
                goNewObj.SetActive(false);
                goNewObj.transform.SetParent(transform);
                m_lliInPool.AddFirst(goNewObj);
                m_dtyObjInPool.Add(goNewObj, this);
            }
        }

        public GameObject GetObjFromPool()
        {
            GameObject goObj = GetObjFromPool(m_v3InitPos, m_queInitRotation);
            return goObj;
        }

        public GameObject GetObjFromPool(Vector3 v3Pos)
        {
            GameObject goObj = GetObjFromPool(v3Pos, m_queInitRotation);
            return goObj;
        }

        public GameObject GetObjFromPool(Quaternion quaRotation)
        {
            GameObject goObj = GetObjFromPool(m_v3InitPos, quaRotation);
            return goObj;
        }

        public GameObject GetObjFromPool(Vector3 v3Pos, Quaternion quaRotation)
        {
            GameObject goObj = null;
            // Runs at most once per idle entry, dropping entries whose object was destroyed
            // elsewhere, until a live one turns up.
            int iCount = m_lliInPool.Count;
            for (int i = 0; i < iCount; ++i )
            {
                goObj = m_lliInPool.First.Value;
                m_lliInPool.RemoveFirst();
                if (goObj)
                {
                    // Scale is reset because the last user may have changed it; position and
                    // rotation are set below.
                    goObj.transform.localScale = m_v3InitScale;
                    m_lliUsing.AddLast(goObj);
                    break;
                }
            }
            // Also true when every idle entry was destroyed, since goObj then still holds the last
            // destroyed one.
            if (!goObj)
            {
                goObj = Instantiate(m_goPrefab) as GameObject;
                goObj.transform.SetParent(transform);
                goObj.SetActive(false);
                m_lliUsing.AddLast(goObj);
                m_dtyObjInPool.Add(goObj, this);
            }
            goObj.transform.position = v3Pos;
            goObj.transform.rotation = quaRotation;
            return goObj;
        }
        
 
        private void _FreeObjToPool(GameObject goObj)
        {
            if (goObj)
            {
                goObj.SetActive(false);
                // A copy not in the using list, such as one freed twice or made by another pool,
                // is destroyed rather than pooled.
                if(m_lliUsing.Contains(goObj))
                {
                    m_lliUsing.Remove(goObj);
                    if (m_lliInPool.Count < m_iMaxNum)
                    {
                        m_lliInPool.AddFirst(goObj);
                        // Re-parenting restores copies the caller moved elsewhere in the
                        // hierarchy.
                        goObj.transform.SetParent(transform);
                    }
                    else
                    {
                        Destroy(goObj);
                    }
                }
                else
                {
                    Destroy(goObj);
                }
            }
        }

        public void FreeObjToPool(GameObject goObj, float fDelayTime = 0)
        {
            if (fDelayTime > 0)
            {
                // The delay runs as a coroutine on this pool's GameObject.
                StartCoroutine(DelayFreeObjToPool(goObj, fDelayTime));
            }
            else
            {
                _FreeObjToPool(goObj);
            }
        }

        IEnumerator DelayFreeObjToPool(GameObject goObj, float fDelayTime)
        {
            yield return new UnityEngine.WaitForSeconds(fDelayTime);
            _FreeObjToPool(goObj);
        }

        /// <summary>
        /// Drops references without destroying copies and leaves the lists null, so the pool is
        /// unusable until InitObjPool runs again.
        /// </summary>
        public void Clear()
        {
            m_lliUsing.Clear();
            m_lliUsing = null;
            m_lliInPool.Clear();
            m_lliInPool = null;
            m_goPrefab = null;
        }


        /// <summary>
        /// Destroys every copy, handed out or idle, then resets the same way as Clear.
        /// </summary>
        public void ClearAll()
        {
            foreach (GameObject goTemp in m_lliUsing)
            {
                if (goTemp)
                {
                    Destroy(goTemp);
                }
            }

            foreach (GameObject goTemp in m_lliInPool)
            {
                if (goTemp)
                {
                    Destroy(goTemp);
                }
            }

            m_lliUsing.Clear();
            m_lliUsing = null;

            m_lliInPool.Clear();
            m_lliInPool = null;

            m_goPrefab = null;
        }

    }
}
