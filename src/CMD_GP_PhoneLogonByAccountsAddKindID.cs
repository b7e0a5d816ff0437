//登录附加：游戏标识(DTP 1121)
public struct CMD_GP_PhoneLogonByAccountsAddKindID
{
	/// <summary>
	/// Game kind identifier; CMD_Plaza.GAME_KIND_ID holds the fishing game's value.
	/// </summary>
	public ushort wKindID;
}
