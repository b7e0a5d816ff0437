/*
 * Static helpers that read the global server list held by GlobalUnits' server list manager and
 * pick servers from it. GetRoom filters by comparing each server's lMatchDraw with the numeric
 * value of an EnMinPao member, and GetRoomActivity filters by a flag bit in dwAttributeEx. Both
 * return a new list in the order the server collection's Values enumerate.
 */
using UnityEngine;


/// <summary>
/// 查找房间
/// </summary>
public class RoomSearch : MonoBehaviour
{
	/// <summary>
	/// 进入房的方式
	/// </summary>
	public enum EnMinPao
	{
		/// <summary>
		/// These numeric values are compared directly against lMatchDraw, so changing them changes
		/// which servers match; 0 disables the filter.
		/// </summary>
		Pao_All = 0,//所有房
		Pao_1 = 1,//新手
		Pao_30 = 30,//精英
		Pao_200 = 200,//富豪
		Pao_500 = 500,//土豪
	}
	public static System.Collections.Generic.List<GlobalDef.TagGameServer> GetRoom(EnMinPao enMinPao)
	{
		System.Collections.Generic.List<GlobalDef.TagGameServer> vecGameRoom = new System.Collections.Generic.List<GlobalDef.TagGameServer>();

		int nMinPao =(int)enMinPao;

		RENLADOR.ArrangeDictionary<ushort, ListServer> mapGameRoom = GlobalUnits.Instance().GetSeverListManager().GetGameServer();
		System.Collections.Generic.IEnumerator<ListServer> itorRoom = mapGameRoom.Values.GetEnumerator();

		Vector2 vRoomIDRange = GetRoomIDRange();
		while (itorRoom.MoveNext())
		{
			GlobalDef.TagGameServer GameServer = itorRoom.Current.m_GameServer;

			// Zero adds every server. Otherwise the match must be exact, so Pao_30 keeps only
			// servers whose lMatchDraw is 30.
			if (nMinPao == 0)
			{
				vecGameRoom.Add(GameServer);
			}
			else if (GameServer.lMatchDraw == nMinPao)
			{
				vecGameRoom.Add(GameServer);
			}
		}

		return vecGameRoom;
	}
	public static System.Collections.Generic.List<GlobalDef.TagGameServer> GetRoomActivity()
	{
		System.Collections.Generic.List<GlobalDef.TagGameServer> vecGameRoom = new System.Collections.Generic.List<GlobalDef.TagGameServer>();

		RENLADOR.ArrangeDictionary<ushort, ListServer> mapGameRoom = GlobalUnits.Instance().GetSeverListManager().GetGameServer();

		System.Collections.Generic.IEnumerator<ListServer> itorRoom = mapGameRoom.Values.GetEnumerator();

		Vector2 vRoomIDRange = GetRoomIDRange();

		while (itorRoom.MoveNext())
		{
			GlobalDef.TagGameServer GameServer = itorRoom.Current.m_GameServer;

			// Tests only the bit worth 2048 (0x800). Other bits are ignored, so 2049 qualifies and
			// 1024 does not.
			if ((GameServer.dwAttributeEx & 2048u) != 0)
			{
				vecGameRoom.Add(GameServer);
			}
		}

		return vecGameRoom;
	}
	private static Vector2 GetRoomIDRange()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && Constant.s_nTargetVersion == 1)
		{//苹果
			return new Vector2(8000, 8999);
		}
		else
		{
			return new Vector2(8000, 8999);
		}
	}

}
