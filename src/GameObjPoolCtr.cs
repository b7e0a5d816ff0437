/*
 * Sets up and fronts the object pools for one game scene. On Awake it resets the static pool
 * manager and creates a pool for each child of the fish and net model prefabs, keyed by child
 * name. It also pools each shared prefab, then turns pooled freeing on. Callers use paired
 * Get/Free methods, and each Free goes through GameObjPoolMgr, which either pools the object or
 * destroys it. On destroy it turns freeing off and destroys every tracked instance.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLADOR;

public class GameObjPoolCtr : MonoBehaviour {
    public  static GameObjPoolCtr instance;

    /// <summary>
    /// Maps each child name under the loaded fish prefab to that child, which acts as the prefab
    /// key for its pool.
    /// </summary>
    private Dictionary<string, GameObject> m_dtyFishModels = new Dictionary<string, GameObject>();

    private Transform m_trFishModels;
    //几种共有的对象在这里
    public  GameObject m_goCloneGo;
    public  GameObject m_goGold;
    public  GameObject m_goSliver;
    /// <summary>
    /// Far-off spot where fish and nets are parked when handed out or freed, until the caller
    /// places them.
    /// </summary>
    private Vector3 m_v3FishHidePoint = new Vector3(-1000, -1000, -1000);

    private Dictionary<string, GameObject> m_dtyNetModels = new Dictionary<string, GameObject>();
    private Transform m_trNetModels;

    public GameObject m_goModelCRFish;
    public GameObject m_goModelCRNormal;
    public GameObject m_goModelMission;

    public GameObject m_goTipGoldNum;
    public GameObject m_goTipSliverNum;
    public GameObject m_goTipBaojiNum;

    private GameObject m_goShowDropYuLei;

    private GameObject m_goPropSanKai;

    private void Awake()
    {
        instance = this;
        m_trFishModels = AssetsLoadCtr.GetPrefab("Game/Fishs").transform;
        // Deactivating the container keeps its children as hidden templates rather than visible
        // scene objects.
        m_trFishModels.gameObject.SetActive(false);
        // The manager's dictionaries are static, so they are emptied before this scene's pools are
        // registered.
        GameObjPoolMgr.Clear();

        if (m_dtyFishModels == null)
        {
            m_dtyFishModels = new Dictionary<string, GameObject>();
        }
        else
        {
            m_dtyFishModels.Clear();
        }

        if (m_dtyNetModels == null)
        {
            m_dtyNetModels = new Dictionary<string, GameObject>();
        }
        else
        {
            m_dtyNetModels.Clear();
        }

        // Child names must be unique, because Dictionary.Add throws on a repeated key. Each pool
        // starts empty and keeps at most 10 idle copies; more can be handed out at once.
        foreach (Transform trChild in m_trFishModels)
        {
            m_dtyFishModels.Add(trChild.name, trChild.gameObject);
            GameObjPoolMgr.InitPool(trChild.gameObject, 0, 10);
        }
        m_trNetModels = AssetsLoadCtr.GetUIPrefab("Game/NetModel").transform;
        foreach (Transform trChild in m_trNetModels)
        {
            m_dtyNetModels.Add(trChild.name, trChild.gameObject);
            GameObjPoolMgr.InitPool(trChild.gameObject, 0, 10);
        }

        //初始化其他对象池
        GameObjPoolMgr.InitPool(m_goCloneGo, 0, 100);
        // Max counts cap idle copies, not live ones. With 25 coins out and all freed, the first 20
        // return to the pool and the last 5 are destroyed.
        GameObjPoolMgr.InitPool(m_goGold, 0, 20);
        GameObjPoolMgr.InitPool(m_goSliver, 0, 40);

        GameObjPoolMgr.InitPool(m_goModelCRFish, 0, 4);
        GameObjPoolMgr.InitPool(m_goModelCRNormal, 0, 4);
        GameObjPoolMgr.InitPool(m_goModelMission, 0, 1);
        GameObjPoolMgr.InitPool(m_goTipGoldNum, 0, 5);
        GameObjPoolMgr.InitPool(m_goTipSliverNum, 0, 5);
        GameObjPoolMgr.InitPool(m_goTipBaojiNum, 0, 5);


        m_goShowDropYuLei = AssetsLoadCtr.GetUIPrefab("Game/ItemShowDropYuLei");
        m_goPropSanKai = AssetsLoadCtr.GetPrefab("GamePropSanKai");
        GameObjPoolMgr.InitPool(m_goShowDropYuLei, 0, 4);
        GameObjPoolMgr.InitPool(m_goPropSanKai, 0, 5);

        // Only from here on do frees return objects to pools; before this call GameObjPoolMgr
        // destroys anything freed.
        GameObjPoolMgr.OpenFree(true);
    }

    private void Start()
    {
        
    }

    private void OnDestroy()
    {
        // Freeing is switched off first, so later frees destroy objects instead of pushing them
        // into pools being torn down. ClearAll then destroys every instance the pools created.
        GameObjPoolMgr.OpenFree(false);
        GameObjPoolMgr.ClearAll();
    }

    #region 鱼对象池
    public GameObject GetFish(string sFishName)
    {
        // An unknown name yields null. A found instance comes back inactive and parked at the hide
        // point.
        if(m_dtyFishModels.ContainsKey(sFishName))
        {
            GameObject goFish = GameObjPoolMgr.GetObjFromPool(m_dtyFishModels[sFishName]);
            goFish.transform.position = m_v3FishHidePoint;
            return goFish;
        }
        return null;
    }

    public void FreeFish(GameObject obj, float fDelayTime = 0)
    {
        // No prefab is passed: the manager finds the owning pool from the instance itself. An
        // object that no pool made is destroyed after the delay.
        obj.transform.position = m_v3FishHidePoint;
        GameObjPoolMgr.FreeObjToPool(obj, fDelayTime);
    }
    #endregion

    #region 指令副本对象池
    public GameObject GetCloneGo()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goCloneGo);
    }

    public void FreeCloneGo(GameObject obj, float fDelayTime = 0)
    {
        // Prefab-keyed frees send the object to that prefab's pool, which destroys it if that pool
        // did not hand it out.
        GameObjPoolMgr.FreeObjToPool(obj, m_goCloneGo, fDelayTime);
    }
    #endregion

    #region 金币对象池
    public GameObject GetGold()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goGold);
    }

    public void FreeGold(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goGold, fDelayTime);
    }
    #endregion

    #region 银币对象池
    public GameObject GetSliver()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goSliver);
    }

    public void FreeSliver(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goSliver, fDelayTime);
    }
    #endregion
    
    #region 子弹网
    public GameObject GetBulletNet(string sNetName)
    {
        if (m_dtyNetModels.ContainsKey(sNetName))
        {
            GameObject goNet = GameObjPoolMgr.GetObjFromPool(m_dtyNetModels[sNetName]);
            goNet.transform.position = m_v3FishHidePoint;
            return goNet;
        }
        return null;
    }

    public void FreeBulletNet(GameObject obj, float fDelayTime = 0)
    {
        obj.transform.position = m_v3FishHidePoint;
        GameObjPoolMgr.FreeObjToPool(obj, fDelayTime);
    }
    #endregion

    #region 鱼的染色圈
    public GameObject GetColorRingFish()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goModelCRFish);
    }

    public void FreeColorRingFish(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goModelCRFish, fDelayTime);
    }
    #endregion

    #region 子弹的染色圈
    public GameObject GetColorRingNormal()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goModelCRNormal);
    }

    public void FreeColorRingNormal(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goModelCRNormal, fDelayTime);
    }
    #endregion

    #region 任务地图子弹指示
    public GameObject GetItemMission()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goModelMission);
    }

    public void FreeItemMission(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goModelMission, fDelayTime);
    }

    #endregion
    
    public enum EnObj
    {
        TipGoldNum,
        TipSliverNum,
        TipBaoJiNum,
    }
    #region 合并对象池
    /// <summary>
    /// The three tip prefabs share this pair of methods, selected by enum through GetModel.
    /// </summary>
    public GameObject GetObj(EnObj enObj)
    {
        return GameObjPoolMgr.GetObjFromPool(GetModel(enObj));
    }

    public void FreeObj(GameObject obj, EnObj enObj)
    {
        // Takes no delay, so the object is freed at once.
        GameObjPoolMgr.FreeObjToPool(obj, GetModel(enObj));
    }

    private GameObject GetModel(EnObj enObj)
    {
        switch(enObj)
        {
            case EnObj.TipGoldNum:
                return m_goTipGoldNum;
            case EnObj.TipSliverNum:
                return m_goTipSliverNum;
            case EnObj.TipBaoJiNum:
                return m_goTipBaojiNum;
        }
        return null;
    }

    //得到掉落鱼类预览对象
    public GameObject GetItemShowDropYuLei()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goShowDropYuLei);
    }

    //设置掉落鱼类预览对象
    public void FreeItemShowDropYuLei(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goShowDropYuLei, fDelayTime);
    }

    //得到三开道具预览对象
    public GameObject GetPropSanKai()
    {
        return GameObjPoolMgr.GetObjFromPool(m_goPropSanKai);
    }

    //设置三开道具预览对象
    public void FreePropSanKai(GameObject obj, float fDelayTime = 0)
    {
        GameObjPoolMgr.FreeObjToPool(obj, m_goPropSanKai, fDelayTime);
    }
    #endregion
}
