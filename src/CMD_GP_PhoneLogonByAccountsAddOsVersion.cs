/*
 * System-version part of the phone logon, 32 bytes marshalled inline.
 */
using System.Runtime.InteropServices;

//登录附加：系统版本(DTP 1100)
public struct CMD_GP_PhoneLogonByAccountsAddOsVersion
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public byte[] szOsVersion;
}
