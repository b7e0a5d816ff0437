/// <summary>
/// 鱼雷(弹头)排行榜的一行：名次、头像、VIP、昵称、鱼雷数量
/// </summary>
public class UIItemRankingYuLei : UIItemRankingGold
{
    /// <summary>
    /// Same row, but the count digits go in the PanelYuLeiCount child.
    /// </summary>
    protected override string CountPanelName { get { return "PanelYuLeiCount"; } }
}
