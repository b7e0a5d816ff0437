/// <summary>
/// 月卡登录奖励中的一项：道具图标和数量
/// </summary>
public class UIItemYueKaLogonReward : UIItemShareReward
{
}
