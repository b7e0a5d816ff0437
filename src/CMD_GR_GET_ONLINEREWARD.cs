//领取在线奖励(按位)
public struct CMD_GR_GET_ONLINEREWARD
{
	/// <summary>
	/// Bit mask, in the same form as the room logon reply's dwOnlineRewardFlag.
	/// </summary>
	public uint uOnlineRewardType;
}
