//房间登录子命令(请求)
public enum CMD_GR_LOGON_SUB : ushort
{
	/// <summary>
	/// 2 and 3 are the values on the wire; they must stay in step with the server.
	/// </summary>
	SUB_GR_LOGON_USERID = 2,		//I D 登录
	SUB_GR_LOGON_QUERY_QUIT = 3,	//请求离开房间
}
