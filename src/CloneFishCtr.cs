/*
 * Keeps a pooled copy object in step with this fish. CloneFish takes one object from
 * GameObjPoolCtr, gives it an OriFish link back to this fish and its price, and registers it in
 * GameLogic.s_dtyFishClones by fish id. Every Update then rescales and reprojects the copy from
 * this fish's depth, using the layer data passed in. DestroyCloneGo unregisters the copy and
 * returns it to the pool once. OnDisable only wipes the fields, so DestroyCloneGo must run before
 * the fish is disabled or the pool never gets the object back.
 */
using UnityEngine;
using Torbedex.Util;

/// <summary>
/// 鱼体克隆控制
/// </summary>
public class CloneFishCtr : MonoBehaviour {
    private const string TAG = "CloneFishCtr-> ";
    /// <summary>
    /// Set by CloneFish and cleared by DestroyCloneGo or Clear; while it is set, a second CloneFish
    /// call does nothing.
    /// </summary>
    private bool m_bCloned = false;
    /// <summary>
    /// Keeps DestroyCloneGo from handing the same object back to the pool twice.
    /// </summary>
    private bool m_bCloneGoReturn = false;
    private Vector3 m_v3OriScale = Vector3.zero;
    private GameObject m_goClone = null;
    private Transform m_trClone = null;
    private int m_iFishID;
    private Vector3 m_v3FishPos;
    private float m_fZRate;
    private FishLayerCtr.StFishLayer m_FishLayer;
    private Vector3 m_v3TempNew;

    private void Update()
    {
        RefreshClonegoPos();
    }

    private void OnDisable()
    {
        Clear();
    }

    private void RefreshClonegoPos()
    {
        if (m_trClone)
        {
            m_v3FishPos = transform.position;
            // The scale grows linearly with how far the fish sits behind the layer's start Z,
            // using the global rates in Constant applied to the size given to CloneFish.
            m_trClone.localScale = m_v3OriScale * 
                (Constant.r_fScaleRateB + (m_v3FishPos.z - m_FishLayer.fStartZ) * Constant.r_fScaleRateK);
            // Pulls x and y toward the layer camera position by the layer's depth factor. With K
            // 0.01 and B 1, a fish 100 units behind fStartZ gives a divisor of 2, so its offset
            // from the camera halves.
            m_v3TempNew = m_FishLayer.v3CameraPos + (m_v3FishPos - m_FishLayer.v3CameraPos) /
                                                     (m_FishLayer.fScaleRateK*(m_v3FishPos.z - m_FishLayer.fStartZ) +
                                                      m_FishLayer.fScaleRateB);
            m_v3FishPos.x = m_v3TempNew.x;
            m_v3FishPos.y = m_v3TempNew.y;
            // The copy stays on the z = 0 plane whatever the fish's depth.
            m_v3FishPos.z = 0;
            m_trClone.position = m_v3FishPos;
        }
    }

    /// <summary>
    /// 克隆鱼
    /// </summary>
    /// <param name="v3Size"></param>
    /// <param name="iFishType"></param>
    public void CloneFish(Vector3 v3Size, int iFishType, int iFishID, FishLayerCtr.StFishLayer FishLayer)
    {
        if (m_bCloned)
        {
            return;
        }
        m_bCloned = true;
        m_FishLayer = FishLayer;
        m_iFishID = iFishID;
        m_goClone = GameObjPoolCtr.instance.GetCloneGo();
        m_trClone = m_goClone.transform;
        m_trClone.SetParent( GameLogic.instance.m_trFatherFishClone);
        m_trClone.localEulerAngles = Vector3.zero;
        // Parked off to the side until the next Update moves it to the projected spot.
        m_trClone.position = new Vector3(-100, 0, 0);

        m_v3OriScale = v3Size;
        m_trClone.localScale = v3Size;

        OriFish oriFish = m_goClone.GetComponent<OriFish>();
        if (!oriFish)
        {
            oriFish = m_goClone.AddComponent<OriFish>();
        }
        oriFish.m_goOrifish = gameObject;
        oriFish.m_iFishType =  iFishType;
        oriFish.m_iFishID = iFishID;

        // The price comes from the loaded price table by type; a type with no entry gets 0.
        string sBirdPriceKey = "BirdPrice" + iFishType;
        if (AssetsLoadCtr.s_dtyFishPrice.ContainsKey(sBirdPriceKey))
        {
            oriFish.m_iFishPrice = AssetsLoadCtr.s_dtyFishPrice[sBirdPriceKey];
        }
        else
        {
            oriFish.m_iFishPrice = 0;
        }

        m_goClone.SetActive(true);

        // If this fish id is already registered, the earlier entry is kept.
        if (!GameLogic.s_dtyFishClones.ContainsKey((int)iFishID))
        {
            GameLogic.s_dtyFishClones.Add(iFishID, m_goClone);
        }
        m_bCloneGoReturn = false;
    }

    /// <summary>
    /// 销毁克隆鱼
    /// </summary>
    public void DestroyCloneGo()
    {
        this.m_bCloned = false;
        if (m_goClone)
        {
            if (GameLogic.s_dtyFishClones.ContainsKey((int)this.m_iFishID))
            {
                GameLogic.s_dtyFishClones.Remove(m_iFishID);
            }
            if (!m_bCloneGoReturn)
            {
                m_bCloneGoReturn = true;
                GameObjPoolCtr.instance.FreeCloneGo(m_goClone, 0f);
                m_goClone = null;
                m_trClone = null;
            }
        }
    }

    /// <summary>
    /// 获取克隆鱼体坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCloneGoPos()
    {
        if (m_trClone)
        {
            return m_trClone.position;
        }
        // Returns Vector3.zero when no copy is held.
        return Vector3.zero;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    private void Clear()
    {
        m_bCloned = false;
        m_bCloneGoReturn = false;
        m_v3OriScale = Vector3.zero;
        m_goClone = null;
        m_trClone = null;
        m_iFishID = 0;
        m_v3FishPos = Vector3.zero;
        m_fZRate = 0;
        m_FishLayer = default(FishLayerCtr.StFishLayer);
    }
}
