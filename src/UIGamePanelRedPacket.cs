using UnityEngine;

/// <summary>
/// 红包面板：红包物品框(UIGameItemRedPacket)点击时回报的状态
/// </summary>
public class UIGamePanelRedPacket : MonoBehaviour
{
    public enum EmItemClickType
    {
        Unless,         // 无效(空框)
        Unlock,         // 开始解锁
        DiamondUnlock,  // 云钻立即解锁
        Open,           // 开启
    }
}
