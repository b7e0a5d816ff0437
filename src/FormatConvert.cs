/*
 * Rounds a float to count decimals by formatting it with "f" and parsing it back.
 */
using UnityEngine;

public class FormatConvert {

	public static float Round(float data,int count)
	{
		string str=data.ToString("f"+count);
		return float.Parse(str);
	}


}
