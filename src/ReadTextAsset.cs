/*
 * Parses text of parenthesised points into PathPointItem lists. ReadShiRenYuPath reuses ReadPath
 * and then fills each gap with evenly spaced points.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadTextAsset : MonoBehaviour
{
	public ReadTextAsset ()
	{
	}

	//读取路径文件
	public static List<PathPointItem> ReadPath (string sText)
	{
		List<PathPointItem> liTmpList = new List<PathPointItem> ();

		// Dropping "(" and splitting on ")" turns "(1,2,3)(4,5,6)" into "1,2,3", "4,5,6" and a
		// trailing empty piece, which the length check skips.
		sText = sText.Replace ("(", string.Empty);

		string[] strPaths = sText.Split (new char [] { ')' });

		for (int i = 0; i < strPaths.Length; i++) {
			string sPathStr = strPaths [i].Trim ();
			if (sPathStr.Length > 0) {
				liTmpList.Add (new PathPointItem (sPathStr));
			}
		}

		return liTmpList;

	}

	//拆分世纪鱼的鱼群路径, 每两个点之间补9个点
	public static List<PathPointItem> ReadShiRenYuPath (string sText)
	{
		List<PathPointItem> liTmpList = ReadPath (sText);

		List<PathPointItem> liNewList = new List<PathPointItem> ();

		int nLength = liTmpList.Count;

		for (int i = 0; i < nLength; i++) {
            //添加原来的
			liNewList.Add (liTmpList [i]);

			// n points become 10n-9: each gap gets 9 points at tenths of the way, and each new
			// point carries the gap's starting iLastPointID.
			if (i < nLength - 1) {
                //添加增加的点，为了让鱼更平顺
                for (int j = 0; j < 9; j++) {
					Vector3 v3New = liTmpList [i].v3Point + (liTmpList [i + 1].v3Point - liTmpList [i].v3Point) * (j + 1) / 10.0f;
					PathPointItem ppiNew = new PathPointItem (v3New, liTmpList [i].iLastPointID);
					liNewList.Add (ppiNew);
				}
			}

		}

		return liNewList;
	}

}
