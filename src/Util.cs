/*
 * Static helpers for the game client: name clamping and number formatting, prop cooldowns, the
 * fish-item ID tables, and conversions between server coordinates and screen space. It also parses
 * reward strings, offers get-or-add component helpers, and makes once-per-day checks from
 * timestamps stored through LocalCacheCtr. The two ID lists are built on first use and shared by
 * every caller. The day checks compare the two stored times that the matching Record method
 * shifts, so they answer about the most recent recording.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public static class Util
{
    const string TAG = "Util-> ";
	static List<int> s_liYuLeiLevel = new List<int>();
	static List<int> s_liYuLei =new List<int>();

	/// <summary>
	/// Names longer than nlength are cut and get "..." appended; "abcdefghij" with 7 becomes
	/// "abcdefg...", ten characters. A null name throws.
	/// </summary>
	public static string NameStrClamp(string sName,int nlength = 7)
	{
		int nMaxLength = nlength;

		if (sName.Length > nMaxLength)
			sName = sName.Substring(0, nMaxLength) + "...";

		return sName;

	}
	
    //主要用于把虎鲳转成海盗船，为了兼容老的配置表
    public static string ReplaceHuChang(string sOri)
    {
        return sOri.Replace("虎鲳", "海盗船");
    }

    //道具的cd时间(秒)
    public static int GetPropCD(int nPropID)
    {
        // IDs not listed here, including unknown ones, fall through to a cooldown of 0.
        switch((GlobalDef.EmPropTypeID)nPropID)
        {
            case GlobalDef.EmPropTypeID.PROP_MISSILE_BINGDONG:
                return 20;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_FANGYU:
                return 10;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_GUANGQU:
                return 20;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_MAOBEN:
                return 20;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_TIEMA:
                return 3;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_XIAOER:
                return 10;
            case GlobalDef.EmPropTypeID.PROP_MISSILE_YINGGUANG:
            case GlobalDef.EmPropTypeID.PROP_MISSILE_ZHADAN:
            case GlobalDef.EmPropTypeID.PROP_MISSILE_TIANLEI:
            case GlobalDef.EmPropTypeID.PROP_MISSILE_DENGLONG:
            case GlobalDef.EmPropTypeID.PROP_MISSILE_JINSHA:
            case GlobalDef.EmPropTypeID.PROP_MISSILE_YUMANGZHONG:
                return 15;
        }

        return 0;
    }

    //获得渔类等级
	public static List<int> YuLeiLevelList
	{
		get
		{
			// The list is rebuilt when null or emptied. Callers get the shared instance itself, so
			// changing it changes what every later caller sees. It holds the same IDs as YuLeiList
			// but starts with 15.
			if(s_liYuLeiLevel == null || s_liYuLeiLevel.Count == 0)
			{
				s_liYuLeiLevel =new List<int>();
				s_liYuLeiLevel.Add(15);
				s_liYuLeiLevel.Add(9);
				s_liYuLeiLevel.Add(10);
				s_liYuLeiLevel.Add(11);
				s_liYuLeiLevel.Add(12);
				s_liYuLeiLevel.Add(13);
			}
			
			return s_liYuLeiLevel;

		}
	}
	//获得渔类ItemID列表
    public static List<int> YuLeiList
	{
		get
		{
			if(s_liYuLei == null || s_liYuLei.Count == 0)
			{
				s_liYuLei =new List<int>();
				s_liYuLei.Add(9);
				s_liYuLei.Add(10);
				s_liYuLei.Add(11);
				s_liYuLei.Add(12);
				s_liYuLei.Add(13);
				s_liYuLei.Add(15);
			}
			
			return s_liYuLei;
			
		}
	}

	/// <summary>
	/// 获取渔类的服务器nItemID对应的自定义的TypeID(1-6)
	/// </summary>
	public static int GetYuLeiSelfTypeID(int nItemID)
	{
		// Returns the 1-based position in YuLeiList, so 9 gives 1 and 15 gives 6; IDs not in the
		// list give -1.
		List<int> liTmp = YuLeiList;

		for(int i=0;i<liTmp.Count;i++)
		{
			if(liTmp[i] == nItemID)
				return i+1;
		}

		return -1;

	}

	//得到渔类SelfID对应的服务器的ItemID
	public static int GetYuLeiItemID(int nItemIndex)
	{
		// This takes a 0-based index, so the self type ID from GetYuLeiSelfTypeID must be reduced
		// by 1 first; index 0 gives 9.
		List<int> liTmp = YuLeiList;

		if(nItemIndex >= 0 && nItemIndex < liTmp.Count)
			return liTmp[nItemIndex];

		return -1;
	}

    /// <summary>
    /// 自动JsonMapper.ToJson
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string ToJsonStr(System.Object obj)
    {
        try
        {
            // Any serialization failure is logged and turned into an empty string, so callers
            // cannot tell it from a real empty result.
            string sJson = JsonMapper.ToJson(obj);
            return sJson;
        }
        catch (Exception ex)
        {
            Debug.LogError("Error in ToJsonStr:" + ex);
            return string.Empty;
        }

    }

    //是否是左边玩家，左边view是“炮1”，右边为“炮2”
    public static bool IsPlayerLeft(int nChairID)
    {
        // Only chairs 1 and 3 count as left; every other value, including 0 and 2, is right.
        return (nChairID == 1 || nChairID == 3);
    }

    //获得屏幕中心位置(服务器坐标)
    public static Vector2 GetSceenMiddlePos()
    {
        // These are half of 1280 by 738 scaled by 0.1, the same scale that ScreenToScene uses.
        return new Vector2(64f, 36.9f);
    }

    public static CMD_GameScene.Point Vector3ToPoint(Vector3 v3Pos)
    {
        return new CMD_GameScene.Point() { x = v3Pos.x, y = v3Pos.y, z = v3Pos.z };
    }

    public static Vector3 PointToVector3(CMD_GameScene.Point point)
    {
        return new Vector3(point.x, point.y, point.z);
    }

    //转化为真实大小,服务器是它的10倍
    public static Vector3 PointToVector3Real(CMD_GameScene.Point point)
    {
        // Server points are stored at ten times scene size; (100,50,0) becomes (10,5,0).
        return new Vector3(point.x, point.y, point.z)*0.1f ;
    }

    //服务器大小到屏幕大小
    public static Vector2 SceneToScreen(Vector3 v3Scene)
    {
        // Dividing by 0.1 multiplies by ten and drops z; ScreenToScene undoes it, setting z to 0.
        return new Vector2(v3Scene.x / 0.1f ,v3Scene.y / 0.1f );
    }

    //屏幕大小到服务端大小
    public static Vector3 ScreenToScene(Vector2 v2Screen)
    {
        return new Vector3(v2Screen.x * 0.1f, v2Screen.y * 0.1f, 0);
    }

    //用于模拟对方位置
    public static Vector2 ScreenReverse(Vector2 v2Ori)
    {
        // Both axes are mirrored using the width rate, so with a rate of 1, (100,100) becomes
        // (1180,638).
        v2Ori.x = 1280f * Constant.Exe_Width_RealRate  - v2Ori.x;
        v2Ori.y = 738f * Constant.Exe_Width_RealRate - v2Ori.y;

        return v2Ori;

    }

    //用于同步位置到服务器,UI的Y是从上往下掉，服务器是从下往上掉
    public static Vector2 ScreenServerPosChange(Vector2 v2SourcePos)
    {
        // Only y is flipped, converting a top-down UI y to the bottom-up server y.
        v2SourcePos.y = 738f * Constant.Exe_Width_RealRate - v2SourcePos.y;
        return v2SourcePos;

    }

    public static bool IsInScene(Vector3 v3Pos)
    {
        // The x and y components of the Constant vectors act as inclusive min and max; z is
        // ignored.
        return IsBetween(v3Pos.x,Constant.s_v2InSceneX.x,Constant.s_v2InSceneX.y) && IsBetween(v3Pos.y,Constant.s_v2InSceneY.x,Constant.s_v2InSceneY.y);
    }

    public static bool IsBetween(float fValue,float fMin ,float fMax)
    {
        return (fValue >= fMin && fValue <= fMax) ;
    }

    public static bool GetLookAtEuler(Vector3 v3Ori,Vector3 v3Tar,ref Vector3 v3Result)
    {
        Vector3 v3Dir = v3Tar -v3Ori;

        // Equals is exact, so only fully coincident points are rejected, and v3Result is then left
        // unchanged.
        if(v3Dir.Equals(Vector3.zero))
        {
            return false;
        }

        else
        {
            Quaternion qTmp = Quaternion.LookRotation(v3Dir);
            v3Result = qTmp.eulerAngles;
            return true;
        }

     
    }

    public static GlobalDef.tagPropItemInfo CreateAnPropItemInfo(uint nPropID, uint nCount)
    {
        return new GlobalDef.tagPropItemInfo()
        {
            dwPropID = nPropID,
            dwCount = nCount,
        };
    }

    public static ClPropItemInfo CreateAnPropCLItemInfo(int nPropID, int nCount)
    {
        return new ClPropItemInfo()
        {
            nPropID = nPropID,
            nCount = nCount,
        };
    }

    //转成配置的物品
    public static List<GlobalDef.tagPropItemInfo> StrToRewardConfig(string strSps)
    {
        // "90005|20,90006|5" yields two items. Empty entries, entries without '|', unparsable
        // numbers and zero counts are skipped, and fields after the second are ignored.
        string[] props = strSps.Split(new char[] { ',' });

        List<GlobalDef.tagPropItemInfo> liRewards = new List<GlobalDef.tagPropItemInfo>();
        for (int i = 0; i < props.Length; i++)
        {
            if (!props[i].Equals(string.Empty))
            {
                //90005|20
                string[] prop = props[i].Split(new char[] { '|' });
           
                if (prop.Length > 1)
                {
                    GlobalDef.tagPropItemInfo propInfo;
                    propInfo = new GlobalDef.tagPropItemInfo();
                    bool pop1 = uint.TryParse(prop[0], out propInfo.dwPropID);
                    bool pop2 = uint.TryParse(prop[1], out propInfo.dwCount);

                    if (pop1 && pop2 && propInfo.dwCount > 0)
                    {
                        liRewards.Add(propInfo);
                    }
                   
                }
                
            }
        }

        return liRewards;
    }

    public static T AddAnyComponent<T>(this GameObject obj) where T : Component
    {
        // This returns the existing component when present and adds one only if none exists, so
        // repeated calls never stack duplicates.
        T targetCom = obj.GetComponent<T>() as T;

        if (targetCom == null)
			targetCom = obj.AddComponent<T> ();

        return targetCom;
    }

	/// <summary>
	/// This is the same get-or-add logic, but it is not an extension method, so it is called as
	/// Util.AddAnyComponent&lt;T&gt;(transform).
	/// </summary>
	public static T AddAnyComponent<T>(Transform obj) where T : Component
	{
		T targetCom = obj.GetComponent<T> () as T;

		if (targetCom == null)
			targetCom = obj.gameObject.AddComponent<T> ();

		return targetCom;
	}

	//添加一个自定义的获取字段的组件
	public static ChildList AddChildListComponent(this GameObject obj)
	{
		ChildList targetCom = obj.GetComponent<ChildList> ();
		
		if (targetCom == null)
			targetCom = obj.AddComponent<ChildList> ();
		
		return targetCom;

	}

    //添加一个曲线移动组件
    public static CurveMove AddCurveMoveComponent(GameObject obj)
    {
        CurveMove targetCom = obj.GetComponent<CurveMove>();

        if (targetCom == null)
            targetCom = obj.AddComponent<CurveMove>();

        return targetCom;

    }

    public static void MatchingSpriteFromDty(Image image, string sKey, Dictionary<string, Sprite> dty, bool bSetNativeSize = false)
    {
        // When the key is missing, the image keeps its current sprite and only log lines are
        // written.
        if (dty.ContainsKey(sKey))
        {
            image.sprite = dty[sKey];

            if(bSetNativeSize)
                image.SetNativeSize();
        }
        else
        {
            Debug.Log("image:" + image.name);
            Debug.Log("dty:" + dty);
            Debug.Log("需要增加这个string key" + sKey);
        }
    }

    public static string StarLevelToString(int iLevel)
    {
        // The result is three characters filled from the right: 2 gives "011", 0 gives "000",
        // anything above 3 gives "111", and a negative level gives an empty string.
        if (iLevel < 0)
            return string.Empty;

        string sResult = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            if (iLevel-- > 0)
                sResult = "1" + sResult;
            else
                sResult = "0" + sResult;
        }
        return sResult;
    }

    public static Vector3 RangePos(Vector3 v3Pos,float fRange)
    {
        // x and y each move independently within plus or minus fRange; z stays as it is.
        v3Pos.x  += UnityEngine.Random.Range(-fRange,fRange);
        v3Pos.y  += UnityEngine.Random.Range(-fRange, fRange);

        return v3Pos;

    }

    public static void RecordLoginTime()
    {
        // The stored current time is read before it is overwritten, moving it into the last slot;
        // swapping these two lines would make both slots hold now.
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.LastLoginTime, LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.ThisLoginTime, string.Empty));
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.ThisLoginTime, DateTime.Now.ToString());
    }

    //判断是否是一天第一次登陆游戏
    public static bool IsFirstLoginTheDay()
    {
        bool bFirstTime = true;

        string sLast = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.LastLoginTime, string.Empty);
        string sThis = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.ThisLoginTime, string.Empty);
        // Returns true when either time is missing, as on the first launch, or when TimeUtil
        // throws while parsing.
        if (!sLast.Equals(string.Empty) && !sThis.Equals(string.Empty))
        {
            try
            {
                DateTime dtLast = TimeUtil.StringToDateTime(sLast);
                DateTime dtThis = TimeUtil.StringToDateTime(sThis);

                bFirstTime = !TimeUtil.IsTheSameDay(dtLast,dtThis);

            }
            catch (Exception)
            {

            }
        }
        return bFirstTime;

    }





    //记录打开app的时间，用于统计每日首次打开app
    public static void RecordOpenTime()
    {
        // The same shift as RecordLoginTime, applied to the separate open-time keys.
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.LastOpenTime, LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.ThisOpenTime, string.Empty));
        LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.ThisOpenTime, DateTime.Now.ToString());
    }

    //判断是否是一天第一次打开app
    public static bool IsFirstOpenTheDay()
    {
        bool bFirstTime = true;

        string sLast = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.LastOpenTime, string.Empty);
        string sThis = LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.ThisOpenTime, string.Empty);
        // This follows IsFirstLoginTheDay, reading the open-time keys instead.
        if (!sLast.Equals(string.Empty) && !sThis.Equals(string.Empty))
        {
            try
            {
                DateTime dtLast = TimeUtil.StringToDateTime(sLast);
                DateTime dtThis = TimeUtil.StringToDateTime(sThis);

                bFirstTime = !TimeUtil.IsTheSameDay(dtLast, dtThis);

            }
            catch (Exception)
            {

            }
        }
        return bFirstTime;

    }

    //list 乱序
    public static List<T> RangeList<T>(List<T> liOri)
    {
        // The input is copied first so the caller's list is untouched. Each step removes a random
        // element from the copy until it is empty.
        liOri = new List<T>(liOri);

        List<T> liResult = new List<T>();

        while(liOri.Count > 0)
        {
           int nCount =  UnityEngine.Random.Range(0, liOri.Count);
            liResult.Add(liOri[nCount]);

            liOri.RemoveAt(nCount);


        }

        return liResult;

    }

    //数值转字符串
    public static string NumToStrWithComma4(Int64 lNum)
    {
        // Despite the name, no separators are added; 1234567 gives "1234567".
        return lNum.ToString();
    }

    //描述里的整数
    public static string GetIntegerStringOnDescription(Int64 lNum)
    {
        return NumToStrWithComma4(lNum);
    }

    //数值，隔3位，加逗号
    public static string NumToStrWithComma3(Int64 lNum)
    {
        // Digits are grouped in threes using the current culture's separator, for example
        // "1,234,567"; 0 gives "0".
        return lNum.ToString("#,##0");
    }

    //数字字符串转List-int
    public static List<int> NumListStrToList(string sNumList, params char[] separator)
    {
        List<int> result = new List<int>();
        try
        {
            // With no separator given, Split breaks on whitespace. A parse failure keeps the
            // numbers read so far, so "1,2,x,4" yields [1,2], and an empty string yields an empty
            // list.
            string[] sArr = sNumList.Split(separator);

            for (int i = 0; i < sArr.Length; i++)
                result.Add(int.Parse(sArr[i]));
        }
        catch (Exception)
        {
            Debug.Log("NumListStrToList,split error：sNumList:" + sNumList + ",separator:" + Util.ToJsonStr(separator));
        }

        return result;

    }


    //保留浮点数后几位
    public static float Round(float data, int count)
    {
        // Formatting to fixed decimals and parsing back rounds the value, for example 3.14159 with
        // 2 gives 3.14; both steps use the current culture.
        string tmp = data.ToString("f" + count);
        return float.Parse(tmp);
    }

    /// <summary>
    /// Accepts exactly 11 characters whose first is '1' and whose remaining characters are ASCII
    /// digits; a null array throws.
    /// </summary>
    public static bool CheckPhoneNumber(char[] sznumber)
    {
        int nlen = sznumber.Length;

        //长度等于11
        if (nlen != 11)
            return false;

        //11个数字,都是0到9范围
        for (int i = 0; i < nlen; i++)
        {
            if (i == 0)
            {
                if (sznumber[i] != '1')
                    return false;
            }
            else
            {
                if ((sznumber[i] < '0') || (sznumber[i] > '9'))
                    return false;
            }
        }

        return true;

    }


}
