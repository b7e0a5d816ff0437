/// <summary>
/// 分享奖励中的一项：道具图标和数量，即启航奖励的一项
/// </summary>
public class UIItemShareReward : UIItemQiHang
{
    /// <summary>
    /// Forwards the prop ID and count, each cast to uint, to the inherited two-argument Set.
    /// </summary>
    public void Set(int nItemID, int nPropID, int nCount)
    {
        Set((uint)nPropID, (uint)nCount);
    }
}
