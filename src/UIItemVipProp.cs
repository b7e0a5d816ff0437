/// <summary>
/// VIP一次性奖励中的一项：道具图标和数量（0鱼币，1云钻）
/// </summary>
public class UIItemVipProp : UIItemShareReward
{
}
