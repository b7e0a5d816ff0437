/// <summary>
/// Ids of the scene switches the server configures (SceneOnOffItem.SceneID).
/// </summary>
public enum EnSceneOnOffID
{
    LogonShiMing = 1,   //登录实名认证
    PayShiMing = 2,     //支付实名认证
}
