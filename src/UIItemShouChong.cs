/// <summary>
/// 首充礼包奖励中的一项：道具图标和数量
/// </summary>
public class UIItemShouChong : UIItemShareReward
{
}
