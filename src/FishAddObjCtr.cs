/*
 * Attaches a marker model (chest, clear or small clear) to a fish. Awake finds the
 * FishBody/PointAdd child and SetAddObj instantiates the chosen model from GameLogic. Update then
 * copies the attach point's world position onto the model every frame until OnDestroy destroys it.
 */
using UnityEngine;
using Torbedex.Util;

/// <summary>
/// 鱼附带物体控制
/// </summary>
public class FishAddObjCtr : MonoBehaviour {
    public enum EmObjType
    {
        BaoXiang, //宝箱
        Clean, // 清屏
        SmallClean, //小清屏
    }

    private Transform m_trAddPoint; //鱼身上附加点
    private GameObject m_goAdd; //附带物体
    private Transform m_trAdd;

    private void Awake()
    {
        Transform trFishBody = transform.FindChild("FishBody");
        m_trAddPoint = trFishBody.FindChild("PointAdd");
    }

    private void Start()
    {
    }

    private void Update()
    {
        RefreshAddObjPos();
    }

    private void OnDestroy()
    {
        DestroyAddObj();
    }

    /// <summary>
    /// 在鱼身上附加物体
    /// </summary>
    /// <param name="emObjType"></param>
    public void SetAddObj(EmObjType emObjType)
    {
        // Without an attach point nothing is created, so Update has nothing to move.
        if (!m_trAddPoint)
        {
            Debug.LogError("Error AddPoint Not Found!!! objname:" + gameObject.name);
            return;
        }

        switch (emObjType)
        {
            case EmObjType.BaoXiang:
                // The model is not parented to the fish, so only its position follows the fish,
                // not its rotation or scale.
                m_goAdd = Instantiate(GameLogic.instance.m_goBaoXiangModel);
                break;
            case EmObjType.Clean:
                m_goAdd = Instantiate(GameLogic.instance.m_goCleanModel);
                break;
            case EmObjType.SmallClean:
                m_goAdd = Instantiate(GameLogic.instance.m_goSmallCleanModel);
                break;
        }

        if (m_goAdd)
        {
            m_trAdd = m_goAdd.transform;
            m_goAdd.SetActive(true);
        }
    }

    /// <summary>
    /// 刷新附加物体坐标
    /// </summary>
    private void RefreshAddObjPos()
    {
        if (m_trAdd)
        {
            m_trAdd.position = m_trAddPoint.position;
        }
    }

    /// <summary>
    /// 销毁附加物体
    /// </summary>
    public void DestroyAddObj()
    {
        // The references are kept after Destroy; Unity's null check on the destroyed transform is
        // what stops Update from moving it.
        if (m_goAdd)
        {
            Destroy(m_goAdd);
        }
    }
}
