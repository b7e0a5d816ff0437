/*
 * Machine-code part of the phone logon, a fixed-length inline byte array.
 */
using System.Runtime.InteropServices;

//登录附加：机器码(DTP 1101)
public struct CMD_GP_PhoneLogonByAccountsAddMobileCode
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = Define.PHONE_MOBILE_MAXLENGTH)]
	public byte[] szMobileCode;
}
