using System.Runtime.InteropServices;

//房间 I D 登录
public struct CMD_GR_LogonByUserID
{
	public uint dwPlazaVersion;				//广场版本
	public uint dwUserID;					//用户 I D
	public uint uChannelID;					//渠道
	public uint uSiteID;					//站点
	public byte bAndroid;					//机器人
	/// <summary>
	/// The password and the validate string are each a fixed block of PASS_LEN (33) bytes.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
	public byte[] szPassWord;				//登录密码
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
	public byte[] szValidate;				//验证字符
}
