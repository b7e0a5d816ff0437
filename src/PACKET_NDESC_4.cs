//用户状态(与 GlobalDef.enUserStatus 同值)
public class PACKET_NDESC_4
{
	public const byte US_PLAYING = 5;		//游戏状态
}
