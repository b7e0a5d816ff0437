//房间控制子命令(请求，主命令 IPC_MAIN_USER)
public enum CMD_GR_CONCTROL_SUB : ushort
{
	/// <summary>
	/// Sent under IPC_MAIN_USER with a CMD_GR_GET_ONLINEREWARD body.
	/// </summary>
	SUB_GR_GET_ONLINEREWARD = 10,	//领取在线奖励
}
