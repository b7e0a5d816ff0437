using System.Runtime.InteropServices;

//请求坐下；只发送 cbPassLen 个密码字节
public struct CMD_GR_UserSitReq
{
	public ushort wTableID;					//桌子位置
	public ushort wChairID;					//椅子位置
	/// <summary>
	/// The number of meaningful bytes in szTablePass, at most PASS_LEN (33).
	/// </summary>
	public byte cbPassLen;					//密码长度
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
	public byte[] szTablePass;				//桌子密码
}
