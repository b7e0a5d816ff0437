//房间主命令(请求)，与回复同一主命令
public enum CMD_GR_IPC_MAIN : ushort
{
	/// <summary>
	/// These are tied to GlobalFrame.enMainCmdRoom, so editing that enum also moves these request
	/// codes.
	/// </summary>
	IPC_MAIN_LOGON = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_LOGON,	//登录
	IPC_MAIN_USER = (ushort)GlobalFrame.enMainCmdRoom.MDM_GR_USER,		//用户
}
