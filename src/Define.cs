/// <summary>
/// Protocol sizes and ids shared by several requests.
/// </summary>
public class Define
{
    public const ushort KIND_ID = 688;             //游戏标识，与web支付的gameid相同
    public const int MAX_WX_OPENID = 64;           //微信openid长度
    public const int PHONE_MOBILE_MAXLENGTH = 64;  //机器码长度
}
