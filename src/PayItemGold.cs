/// <summary>
/// 商城鱼币/云钻充值项（web getpayitem 返回的一项）
/// </summary>
public class PayItemGold
{
    public string id;           //商品ID
    public double amount;       //价格(元)
    public int getjb;           //获得数量
    public int senddiamond;     //首充赠送数量
}
