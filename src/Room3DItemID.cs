using UnityEngine;

/// <summary>
/// 热点类型分类.
/// </summary>
public class Room3DItemID : MonoBehaviour
{
    // 0房间1,1房间2,2房间3
    public int m_nID;
}
