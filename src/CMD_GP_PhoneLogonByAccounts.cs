using System.Runtime.InteropServices;

/// <summary>
/// Phone account logon request (main 1, sub 50); the DTP-tagged Add* parts follow it.
/// </summary>
public struct CMD_GP_PhoneLogonByAccounts
{
	public uint dwPlazaVersion;				//广场版本
	public uint uChannelID;					//渠道
	public uint uSiteID;					//站点
	public byte cbLogonType;				//登录类型：0账号 1快速
	public byte cbSystemType;				//系统：1 iOS 2 其他
	public byte cbSpID;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.NAME_LEN)]
	public byte[] szAccounts;				//登录帐号
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDef.PASS_LEN)]
	public byte[] szPassWord;				//登录密码
}
