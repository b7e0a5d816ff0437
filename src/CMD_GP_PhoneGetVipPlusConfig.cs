//VIP加成配置
public struct CMD_GP_PhoneGetVipPlusConfig
{
}
