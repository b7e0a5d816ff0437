/// <summary>
/// 升级奖励界面中的一个奖励道具：启航奖励的一项，道具ID与数量供面板发放
/// </summary>
public class UIGameItemLevelUpProp : UIItemQiHang
{
    public int PropID { get; set; }
    public int PropCount { get; set; }

    public void Set(int nPropID, int nCount)
    {
        PropID = nPropID;
        PropCount = nCount;
        // Keeps signed copies in PropID and PropCount, then hands the base Set unsigned casts of
        // the same values.
        Set((uint)nPropID, (uint)nCount);
    }
}
