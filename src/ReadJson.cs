/*
 * Turns LitJson text from the server and from web views into typed result objects, and several
 * readers also refill shared DataStorage collections from nested arrays. Each reader parses the
 * text, creates a fresh result and fills its fields through ReadInt and ReadString, which fall
 * back to 0 or an empty string instead of throwing. Nested lists are pulled out as raw JSON text
 * through ReadString with bJson set, then parsed a second time. The public readers catch only
 * JsonException and log it; ArrangeDtyToJson and JsonToIntKeyArrangeDty form a serialize and parse
 * pair for ArrangeDictionary.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using RENLADOR;

public class ReadJson : MonoBehaviour {

	private const string TAG = "ReadJson-> ";
	
	
	#region 处理Json方法
	
	/// <summary>
	/// 处理保存的账号信息
	/// </summary>
	/// <param name="sJson"></param>
	/// <returns></returns>
	public static List<SavedAccount> ReadSavedAccount(string sJson)
	{
		// The list returned is never null: it is empty when the text is not an array, and holds
		// the entries read so far when a JsonException stops the loop midway.
		List<SavedAccount> lisa = new List<SavedAccount>();
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			if (jsonData.IsArray)
			{
				for (int i = 0; i < jsonData.Count; i++)
				{
					SavedAccount sa = new SavedAccount();
					// Only JsonException is caught below, so any other exception raised while
					// indexing an element leaves this method.
					string sAccount = jsonData[i]["sAccount"].ToString();
					// An empty value leaves the field at whatever SavedAccount starts with, yet
					// the entry is still added.
					if (!(sAccount == null || sAccount.Equals(string.Empty)))
					{
						sa.sAccount = sAccount;
					}
					string spwd = jsonData[i]["sPwd"].ToString();
					if (!(spwd == null || spwd.Equals(string.Empty)))
					{
						sa.sPwd = spwd;
					}
					lisa.Add(sa);
				}
			}
			else
			{
				Debug.Log("ReadJson-> ReadSavedAccount:不是数组");
			}
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadSavedAccount:" + ex.ToString());
		}
		return lisa;
	}
	
	
	/// <summary>
	/// 读取模板类数据
	/// </summary>
	/// <param name="sJson"></param>
	/// <param name="t"></param>
	/// <returns></returns>
	public static bool ReadObj<T>(string sJson,ref T t)
	{
		// t is assigned only on success, so on failure the caller's value stays as it was passed
		// in.
		try
		{
			t = JsonMapper.ToObject<T>(sJson);
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadObj:" + ex.ToString());
		}
		return false;
	}

	/// <summary>
	/// 读取List<T>
	/// </summary>
	/// <param name="sJson"></param>
	/// <param name="liT"></param>
	/// <returns></returns>
	public static bool ReadListT<T>(string sJson, ref List<T> liT)
	{
		// Each element is written back to JSON text and mapped to T one at a time; results are
		// appended to liT, which must already exist and is not cleared, and on a JsonException the
		// items added before it remain.
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			
			for (int i = 0; i < jsonData.Count; i++)
			{
				liT.Add(JsonMapper.ToObject<T>(jsonData[i].ToJson()));
			}
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadListT:" + ex.ToString());
		}
		return false;
	}

	/// <summary>
	/// 读取int类型的数组
	/// </summary>
	/// <param name="sJson"></param>
	/// <param name="liT"></param>
	/// <returns></returns>
	public static bool ReadListInt(string sJson, ref List<int> liT)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			
			for (int i = 0; i < jsonData.Count; i++)
			{
				// Each element's JSON text goes to int.Parse, so a numeric 42 becomes 42 while a
				// quoted "42" keeps its quotes and fails; FormatException and OverflowException
				// from int.Parse are not JsonException and are not caught here.
				liT.Add(int.Parse(jsonData[i].ToJson()));
			}
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadList:" + ex.ToString());
		}
		return false;
	}

	/// <summary>
	/// Fields absent from the text come back as 0 or an empty string, so true only means the outer
	/// text parsed.
	/// </summary>
	public static bool ReadIsShiMingRenZhengResult(string sJson, ref IsShiMingRenZheng IsShiMingRenZhengResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			IsShiMingRenZhengResult = new IsShiMingRenZheng();
			IsShiMingRenZhengResult.Result = ReadInt(jsonData, "Result");
			IsShiMingRenZhengResult.Message = ReadString(jsonData, "Message");
			IsShiMingRenZhengResult.IsCertification = ReadInt(jsonData, "IsCertification");
			IsShiMingRenZhengResult.IdCard = ReadString(jsonData, "IdCard");
			IsShiMingRenZhengResult.RealName = ReadString(jsonData, "RealName");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadWebShareGameResult:" + ex.ToString());
		}
		return false;  
	}
	
	/// <summary>
	/// The result is replaced only after the text parses, so a JsonException leaves the caller's
	/// object untouched and returns false.
	/// </summary>
	public static bool ReadIsRealNameResult(string sJson, ref IsRealName IsRealNameResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			IsRealNameResult = new IsRealName();
			IsRealNameResult.Result = ReadInt(jsonData, "Result");
			IsRealNameResult.Message = ReadString(jsonData, "Message");
			IsRealNameResult.IsCertification = ReadInt(jsonData, "IsCertification");
			IsRealNameResult.ReceiveJB = ReadInt(jsonData, "ReceiveJB");
			IsRealNameResult.IsForce = ReadInt(jsonData, "IsForce");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadWebShareGameResult:" + ex.ToString());
		}
		return false;  
	}

	/// <summary>
	/// The question and phone fields are read as plain text; numeric flags such as IsPhoneBind
	/// become 0 when missing or not castable to int.
	/// </summary>
	public static bool ReadIsBangDingShouJiResult(string sJson, ref IsBangDingShouJi IsBangDingShouJiResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			IsBangDingShouJiResult = new IsBangDingShouJi();
			IsBangDingShouJiResult.Result = ReadInt(jsonData, "Result");
			IsBangDingShouJiResult.Message = ReadString(jsonData, "Message");
			IsBangDingShouJiResult.IsSetProtect = ReadInt(jsonData, "IsSetProtect");
            IsBangDingShouJiResult.Question1 = ReadString(jsonData, "Question1");
			IsBangDingShouJiResult.Question2 = ReadString(jsonData, "Question2");
			IsBangDingShouJiResult.IsPhoneBind = ReadInt(jsonData, "IsPhoneBind");
			IsBangDingShouJiResult.Phone = ReadString(jsonData, "Phone");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadWebShareGameResult:" + ex.ToString());
		}
		return false;  
	}


	/// <summary>
	/// Fills the result, then rebuilds both shared TeHuiLiBao stores from the Data array; each
	/// array entry carries its own Reward array, which is also kept as JSON text and parsed again.
	/// </summary>
	public static bool ReadTeHuiLiBaoInfo(string sJson, ref TeHuiLiBaoInfo TeHuiLiBaoInfoResult )
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			// The result is assigned before Data is parsed, so a JsonException from a nested parse
			// returns false while the caller already holds the new, partly filled result.
			TeHuiLiBaoInfoResult = new TeHuiLiBaoInfo();
			TeHuiLiBaoInfoResult.Result = ReadInt(jsonData, "Result");
			TeHuiLiBaoInfoResult.Message = ReadString(jsonData, "Message");
			TeHuiLiBaoInfoResult.Data = ReadString(jsonData, "Data", true);

			JsonData jsonDataValue = JsonMapper.ToObject(TeHuiLiBaoInfoResult.Data);
            // Both stores are cleared only after the outer text and Data have parsed, so bad input
            // there keeps their previous contents, while a failure inside the loop leaves them
            // partly rebuilt.
            DataStorage.s_arrdicTeHuiLiBaoInfo.Clear();
            DataStorage.ListTeHuiLiBaoNotGotPrice.Clear();

			// If Data is not an array, the stores stay empty and true is still returned.
			if (jsonDataValue.IsArray)
			{
				for (int i = 0; i < jsonDataValue.Count; i++)
				{
                    TeHuiLiBaoDetailResult TehuiLiBaoInfo = new TeHuiLiBaoDetailResult();
                    TehuiLiBaoInfo.CommodityID = ReadInt(jsonDataValue[i], "CommodityID");
                    TehuiLiBaoInfo.Rmb = ReadInt(jsonDataValue[i], "Rmb");
                    TehuiLiBaoInfo.IsReceive = ReadInt(jsonDataValue[i], "IsReceive");
                    TehuiLiBaoInfo.OriginalPrice = ReadInt(jsonDataValue[i], "OriginalPrice");
                    TehuiLiBaoInfo.Reward = ReadString(jsonDataValue[i], "Reward", true);


                    JsonData jsonDataValue2 = JsonMapper.ToObject(TehuiLiBaoInfo.Reward);

                    List<GlobalDef.tagPropItemInfo> lsitempPropList = new List<GlobalDef.tagPropItemInfo>();
                    // A Reward that is not an array gives an empty list, which keeps the entry out
                    // of storage.
                    if (jsonDataValue2.IsArray)
                    {
                        for (int j = 0; j < jsonDataValue2.Count; j++)
                        {
                            GlobalDef.tagPropItemInfo _Temp;
                            _Temp = new GlobalDef.tagPropItemInfo();
                            // A negative PropID or PropCount wraps on the uint cast, so -1 becomes
                            // 4294967295.
                            _Temp.dwPropID = (uint)ReadInt(jsonDataValue2[j], "PropID");
                            _Temp.dwCount = (uint)ReadInt(jsonDataValue2[j], "PropCount");
                            lsitempPropList.Add(_Temp);
                        }
                    }
                    
                    // An entry is stored only when Rmb is positive, IsReceive is 0 or below and
                    // the reward list is not empty; the dictionary is keyed by Rmb, while the
                    // price list records now price, original price and CommodityID in array order.
                    if (TehuiLiBaoInfo.Rmb > 0 && TehuiLiBaoInfo.IsReceive < 1 && lsitempPropList.Count > 0)
                    {
                        DataStorage.s_arrdicTeHuiLiBaoInfo.Add(TehuiLiBaoInfo.Rmb, lsitempPropList);

                        GlobalDef.tagTeHuiLiBaoPriceInfo _tagPriceInfo;
                        _tagPriceInfo = new GlobalDef.tagTeHuiLiBaoPriceInfo();
                        _tagPriceInfo.nNowPrice = TehuiLiBaoInfo.Rmb;
                        _tagPriceInfo.nOriginalPrice = TehuiLiBaoInfo.OriginalPrice;
                        _tagPriceInfo.nCommodityID = TehuiLiBaoInfo.CommodityID;
                        DataStorage.ListTeHuiLiBaoNotGotPrice.Add(_tagPriceInfo);
                    }
				}
			}
			
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in TeHuiLiBaoInfoResult:" + ex.ToString());
		}
		
		return false;
	}

	/// <summary>
	/// Unlike the TeHuiLiBao reader, Data here is read as one object rather than an array, so at
	/// most one entry reaches the shared ZhiShengLiBao stores per call.
	/// </summary>
	public static bool ReadZhiShengLiBaoInfo(string sJson, ref ZhiShengLiBaoInfo ZhiShengLiBaoInfoResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			ZhiShengLiBaoInfoResult = new ZhiShengLiBaoInfo();
			ZhiShengLiBaoInfoResult.Result = ReadInt(jsonData, "Result");
			ZhiShengLiBaoInfoResult.Message = ReadString(jsonData, "Message");
			ZhiShengLiBaoInfoResult.Data = ReadString(jsonData, "Data", true);
			
			JsonData jsonDataValue = JsonMapper.ToObject(ZhiShengLiBaoInfoResult.Data);
			DataStorage.s_arrdicZhiShengLiBaoInfo.Clear();
			DataStorage.ListZhiShengLiBaoNotGotPrice.Clear();
			
            ZhiShengLiBaoDetailResult TehuiLiBaoInfo = new ZhiShengLiBaoDetailResult();
            // Keys missing from Data read as 0 or empty, and an Rmb of 0 fails the storage check
            // below.
            TehuiLiBaoInfo.CommodityID = ReadInt(jsonDataValue, "CommodityID");
            TehuiLiBaoInfo.Rmb = ReadInt(jsonDataValue, "Rmb");
            TehuiLiBaoInfo.OriginalPrice = ReadInt(jsonDataValue, "OriginalPrice");
            TehuiLiBaoInfo.Reward = ReadString(jsonDataValue, "Reward", true);


            JsonData jsonDataValue2 = JsonMapper.ToObject(TehuiLiBaoInfo.Reward);

            List<GlobalDef.tagPropItemInfo> lsitempPropList = new List<GlobalDef.tagPropItemInfo>();
            if (jsonDataValue2.IsArray)
            {
                for (int j = 0; j < jsonDataValue2.Count; j++)
                {
                    GlobalDef.tagPropItemInfo _Temp;
                    _Temp = new GlobalDef.tagPropItemInfo();
                    int propId = ReadInt(jsonDataValue2[j], "PropID");
                    // A negative PropID is replaced by 9999 before the uint cast, so -1 is stored
                    // as 9999; PropCount gets no such guard.
                    if (propId < 0) {
                        propId = 9999;
                    }
                    _Temp.dwPropID = (uint)propId;
                    _Temp.dwCount = (uint)ReadInt(jsonDataValue2[j], "PropCount");
                    lsitempPropList.Add(_Temp);
                }
            }
            
            // There is no IsReceive test here: a positive Rmb and a non-empty reward list are
            // enough.
            if (TehuiLiBaoInfo.Rmb > 0 && lsitempPropList.Count > 0)
            {
                DataStorage.s_arrdicZhiShengLiBaoInfo.Add(TehuiLiBaoInfo.Rmb, lsitempPropList);
                
                GlobalDef.tagZhiShengLiBaoPriceInfo _tagPriceInfo;
                _tagPriceInfo = new GlobalDef.tagZhiShengLiBaoPriceInfo();
                _tagPriceInfo.nNowPrice = TehuiLiBaoInfo.Rmb;
                _tagPriceInfo.nOriginalPrice = TehuiLiBaoInfo.OriginalPrice;
                _tagPriceInfo.nCommodityID = TehuiLiBaoInfo.CommodityID;
                DataStorage.ListZhiShengLiBaoNotGotPrice.Add(_tagPriceInfo);
            }
			
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ZhiShengLiBaoInfoResult:" + ex.ToString());
		}
		
		return false;
	}
	
	/// <summary>
	/// Only Result and Message are read; any other fields in the text are ignored.
	/// </summary>
	public static bool ReadShiMingRenZhengResult(string sJson, ref ShiMingRenZhengResult ShiMingRenZhengResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			ShiMingRenZhengResult = new ShiMingRenZhengResult();
			ShiMingRenZhengResult.Result = ReadInt(jsonData, "Result");
			ShiMingRenZhengResult.Message = ReadString(jsonData, "Message");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ShiMingRenZhengResult:" + ex.ToString());
		}
		return false;  
	}


	/// <summary>
	/// Apart from Result, ShareID is the only numeric field; each share text defaults to empty when
	/// missing.
	/// </summary>
	public static bool ReadWebShareGameResult(string sJson, ref WebShareGameResult ShareGameResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			ShareGameResult = new WebShareGameResult();
			ShareGameResult.Result = ReadInt(jsonData, "Result");
			ShareGameResult.Message = ReadString(jsonData, "Message");
			ShareGameResult.ShareTitle = ReadString(jsonData, "ShareTitle");
			ShareGameResult.ShareURL = ReadString(jsonData, "ShareURL");
			ShareGameResult.ShareDescribe = ReadString(jsonData, "ShareDescribe");
			ShareGameResult.ShareInviteTop = ReadString(jsonData, "ShareInviteTop");
			ShareGameResult.Shareimg = ReadString(jsonData, "Shareimg");
			ShareGameResult.ShareID = ReadInt(jsonData, "ShareID");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadWebShareGameResult:" + ex.ToString());
		}
		return false;  
	}
	

	/// <summary>
	/// Keys and Values are each serialized to JSON text and stored as string fields of ArrangeDty,
	/// which is then serialized again, so the output embeds two escaped JSON texts;
	/// JsonToIntKeyArrangeDty reverses this for int keys.
	/// </summary>
	public static string ArrangeDtyToJson<T,K>(ArrangeDictionary<T, K> dty, string sTag = "")
	{
		try
		{

			ArrangeDty _Dty = new ArrangeDty();
			_Dty.Keys = JsonMapper.ToJson(dty.Keys);
			_Dty.Values = JsonMapper.ToJson(dty.Values);
			string sJson = JsonMapper.ToJson(_Dty);
			return sJson;
		}
		catch (JsonException ex)
		{
			// The exception is logged with sTag and then rethrown, so the caller must handle it.
			Debug.LogError("ReadJson-> ArrangeDtyToJson:sTag:" + sTag + ",JsonException:" + ex.ToString());
			throw ex;
		}
	}

	public static ArrangeDictionary<int, K> JsonToIntKeyArrangeDty<K>(string sJson, string sTag = "")
	{
		try
		{

			// Keys and Values are paired by index: with Keys text [3,7] and two values, 3 maps to
			// the first value and 7 to the second.
			ArrangeDictionary<int, K> dty = new ArrangeDictionary<int, K>();
			ArrangeDty _Dty = new ArrangeDty();
			// The results of ReadObj, ReadListInt and ReadListT are ignored; their failures are
			// only logged, and any resulting mismatch in length surfaces in the count check below.
			ReadObj(sJson, ref _Dty);
			List<int> liKeys = new List<int>();
			ReadListInt(_Dty.Keys, ref liKeys);
			List<K> liValue = new List<K>();
			ReadListT(_Dty.Values, ref liValue);
			if (liKeys.Count == liValue.Count)
			{
				for (int i = 0; i < liKeys.Count; i++)
				{
					dty.Add(liKeys[i], liValue[i]);
				}
			}else{
				// This plain Exception is not a JsonException, so it passes the handler below
				// unlogged to the caller; for example, 2 keys and 1 value end here.
				throw new Exception(sTag+",字典数据长度不均");
			}
			return dty;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> JsonToArrangeDty:sTag:" + sTag + ",JsonException:" + ex.ToString());
			throw ex;
		}
	}

	public static WebViewMsg ReadWebViewMsg(string sJson)
	{
		// The result object exists before parsing, so a JsonException still returns it with its
		// initial field values rather than null.
		WebViewMsg _Data = new WebViewMsg();
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);

			_Data.cmd = ReadString(jsonData, "cmd");
			_Data.subcmd = ReadString(jsonData, "subcmd");
			// body is kept as raw JSON text so that the caller can parse the nested payload
			// itself.
			_Data.body = ReadString(jsonData, "body", true);
			
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ReadWebViewMsg:" + ex.ToString());
		}
		
		return _Data;
	}

	public static WebViewMsgActivity ReadWebViewMsgActivity(string sJson)
	{
		// Works like ReadWebViewMsg, but reads actid as plain text in place of body.
		WebViewMsgActivity _Data = new WebViewMsgActivity();
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			
			_Data.cmd = ReadString(jsonData, "cmd");
			_Data.subcmd = ReadString(jsonData, "subcmd");
			_Data.actid = ReadString(jsonData, "actid");
		
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in WebViewMsgActivity:" + ex.ToString());
		}
		
		return _Data;
	}

	/// <summary>
	/// Returns the node at key as raw JSON when bJson is set, which the readers use for nested
	/// arrays and objects they parse again, and otherwise the node's ToString; a null node, or any
	/// exception after logging, gives an empty string, so a missing field and an empty one look the
	/// same.
	/// </summary>
	private static string ReadString(JsonData jsonData, string key, bool bJson = false)
	{
		String _string = "";
		
		try
		{
			JsonData _JsonData= jsonData[key];
			if (_JsonData != null)
			{
				if (bJson)
				{
					return _JsonData.ToJson();
				}
				else
				{
					return _JsonData.ToString();
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		
		return _string;
	}
	
	/// <summary>
	/// Casts the node at key to int; a null node, or any exception from the lookup or the cast,
	/// yields 0 after logging, so a missing field and a real 0 cannot be told apart.
	/// </summary>
	private static int ReadInt(JsonData jsonData, string key)
	{
		int _int = 0;
		
		try
		{
			JsonData _JsonData= jsonData[key];
			if (_JsonData != null)
			{
				return (int)_JsonData;
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
		
		return _int;
	}
	
	
	/// <summary>
	/// Fills the result and rebuilds DataStorage.ListDuiHuanItemInfo from the RedList array;
	/// ReadItemDuiHuanResult refills the same list, so whichever runs last decides its contents.
	/// </summary>
	public static bool ReadDuiHuanAllItemInfoResult(string sJson, ref GetHuaFeiDuiHuanAllItemInfoResult huaFeiDuiHuanItemResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			huaFeiDuiHuanItemResult = new GetHuaFeiDuiHuanAllItemInfoResult();
			huaFeiDuiHuanItemResult.Result = ReadInt(jsonData, "Result");
			huaFeiDuiHuanItemResult.Message = ReadString(jsonData, "Message");
			huaFeiDuiHuanItemResult.RedPackage = ReadInt(jsonData, "RedPackage");
			huaFeiDuiHuanItemResult.RedSurplus = ReadInt(jsonData, "RedSurplus");
			huaFeiDuiHuanItemResult.AllSurplus = ReadInt(jsonData, "AllSurplus");
			huaFeiDuiHuanItemResult.RedList = ReadString(jsonData, "RedList",true);
			
			JsonData jsonDataValue = JsonMapper.ToObject(huaFeiDuiHuanItemResult.RedList);
			// The list is cleared only after RedList has parsed; if RedList is not an array, it
			// stays empty.
			DataStorage.ListDuiHuanItemInfo.Clear();
			if (jsonDataValue.IsArray)
			{
				for (int i = 0; i < jsonDataValue.Count; i++)
				{
					GlobalDef.tagHuaFeiDuiHuanInfo temp;
					temp = new GlobalDef.tagHuaFeiDuiHuanInfo();
					temp.nCost = ReadInt(jsonDataValue[i], "Cost");
					temp.nCount = ReadInt(jsonDataValue[i], "Count");
					temp.nPropID = ReadInt(jsonDataValue[i], "PropID");
					temp.strName = ReadString(jsonDataValue[i], "Name");
					temp.nKucun = ReadInt(jsonDataValue[i], "Kucun");
					temp.strVip = ReadString(jsonDataValue[i], "strVip");
					DataStorage.ListDuiHuanItemInfo.Add(temp);
				}
			}
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in huaFeiDuiHuanItemResult:" + ex.ToString());
		}
		
		return false;
	}
	
	/// <summary>
	/// Reads the same totals and RedList as ReadDuiHuanAllItemInfoResult plus RedCode and
	/// UnBindPhone, and rebuilds the shared item list the same way.
	/// </summary>
	public static bool ReadItemDuiHuanResult(string sJson, ref ItemHuaFeiDuiHuanResult itemHuaFeiDuiHuanResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			itemHuaFeiDuiHuanResult = new ItemHuaFeiDuiHuanResult();
			itemHuaFeiDuiHuanResult.Result = ReadInt(jsonData, "Result");
			itemHuaFeiDuiHuanResult.Message = ReadString(jsonData, "Message");
			itemHuaFeiDuiHuanResult.RedPackage = ReadInt(jsonData, "RedPackage");
			itemHuaFeiDuiHuanResult.RedSurplus = ReadInt(jsonData, "RedSurplus");
			itemHuaFeiDuiHuanResult.AllSurplus = ReadInt(jsonData, "AllSurplus");
			itemHuaFeiDuiHuanResult.RedList = ReadString(jsonData, "RedList", true);
			itemHuaFeiDuiHuanResult.RedCode = ReadString(jsonData, "RedCode");
            itemHuaFeiDuiHuanResult.UnBindPhone = ReadInt(jsonData, "UnBindPhone");

            JsonData jsonDataValue = JsonMapper.ToObject(itemHuaFeiDuiHuanResult.RedList);
			DataStorage.ListDuiHuanItemInfo.Clear();
			if (jsonDataValue.IsArray)
			{
				for (int i = 0; i < jsonDataValue.Count; i++)
				{
					GlobalDef.tagHuaFeiDuiHuanInfo temp;
					temp = new GlobalDef.tagHuaFeiDuiHuanInfo();
					temp.nCost = ReadInt(jsonDataValue[i], "Cost");
					temp.nCount = ReadInt(jsonDataValue[i], "Count");
					temp.nPropID = ReadInt(jsonDataValue[i], "PropID");
					temp.strName = ReadString(jsonDataValue[i], "Name");
					temp.nKucun = ReadInt(jsonDataValue[i], "Kucun");
					temp.strVip = ReadString(jsonDataValue[i], "strVip");
					DataStorage.ListDuiHuanItemInfo.Add(temp);
				}
			}
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in TeHuiLiBaoInfoResult:" + ex.ToString());
		}
		
		return false;
	}
	
	/// <summary>
	/// Only Result and Message are read.
	/// </summary>
	public static bool ReadBangDingShouJiResult(string sJson, ref BangDingShouJiResult bangDingShouJiResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			bangDingShouJiResult = new BangDingShouJiResult();
			bangDingShouJiResult.Result = ReadInt(jsonData, "Result");
			bangDingShouJiResult.Message = ReadString(jsonData, "Message");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ShiMingRenZhengResult:" + ex.ToString());
		}
		return false;  
	}
	
	/// <summary>
	/// Seconds defaults to 0 when it is missing.
	/// </summary>
	public static bool ReadGetYZMResult(string sJson, ref GetYZMResult yZMResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			yZMResult = new GetYZMResult();
			yZMResult.Result = ReadInt(jsonData, "Result");
			yZMResult.Message = ReadString(jsonData, "Message");
			yZMResult.Seconds = ReadInt(jsonData, "Seconds");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in ShiMingRenZhengResult:" + ex.ToString());
		}
		return false;  
	}
	
	/// <summary>
	/// Rebuilds two shared stores in step from SceneList: the full record list, and a map from each
	/// entry's ID to its PropID, PropCount and RedPrice.
	/// </summary>
	public static bool ReadLingQuAllItemInfoResult(string sJson, ref GetHuaFeiLingQuAllItemInfoResult huaFeiLingQuItemResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			huaFeiLingQuItemResult = new GetHuaFeiLingQuAllItemInfoResult();
			huaFeiLingQuItemResult.Result = ReadInt(jsonData, "Result");
			huaFeiLingQuItemResult.Message = ReadString(jsonData, "Message");
			huaFeiLingQuItemResult.SceneList = ReadString(jsonData, "SceneList",true);
			
			JsonData jsonDataLingQuItem = JsonMapper.ToObject(huaFeiLingQuItemResult.SceneList);
			DataStorage.ListLingQuItemInfo.Clear();
			DataStorage.s_arrdicLingQuItemInfo.Clear();
			if (jsonDataLingQuItem.IsArray)
			{
				for (int i = 0; i < jsonDataLingQuItem.Count; i++)
				{
					GlobalDef.tagHuaFeiLingQuInfo temp;
					temp = new GlobalDef.tagHuaFeiLingQuInfo();
					temp.ID = ReadInt(jsonDataLingQuItem[i], "ID");
					temp.Name = ReadString(jsonDataLingQuItem[i], "Name");
					temp.RedPrice = ReadInt(jsonDataLingQuItem[i], "RedPrice");
					temp.PropID = ReadInt(jsonDataLingQuItem[i], "PropID");
					temp.PropCount = ReadInt(jsonDataLingQuItem[i], "PropCount");
                    temp.VIP = ReadInt(jsonDataLingQuItem[i], "VIP");
					DataStorage.ListLingQuItemInfo.Add(temp);
					
					GlobalDef.tagPropItemInfoForHuaFeiQuan tempdty;
					tempdty = new GlobalDef.tagPropItemInfoForHuaFeiQuan();
					tempdty.nCount = temp.PropCount;
					tempdty.nPropID = temp.PropID;
					// RedPrice is copied into nCost, so the map carries the price under a
					// different field name.
					tempdty.nCost = temp.RedPrice;
					DataStorage.s_arrdicLingQuItemInfo.Add(temp.ID,tempdty);

				}
			}
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in huaFeiDuiHuanItemResult:" + ex.ToString());
		}
		
		return false;
	}
	
	/// <summary>
	/// Rebuilds DataStorage.ListLingQuJiLuInfo from the Data array; RecordCount is read on its own
	/// and is not compared with the array length.
	/// </summary>
	public static bool ReadLingQuJiLuInfoResult(string sJson, ref GetHuaFeiLingQuJiLuInfoResult huaFeiLingQugJiLuInfoResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			huaFeiLingQugJiLuInfoResult = new GetHuaFeiLingQuJiLuInfoResult();
			huaFeiLingQugJiLuInfoResult.Result = ReadInt(jsonData, "Result");
			huaFeiLingQugJiLuInfoResult.Message = ReadString(jsonData, "Message");
			huaFeiLingQugJiLuInfoResult.RecordCount = ReadInt(jsonData, "RecordCount");
			huaFeiLingQugJiLuInfoResult.Data = ReadString(jsonData, "Data",true);
			
			JsonData jsonDataLingQuJiLuData = JsonMapper.ToObject(huaFeiLingQugJiLuInfoResult.Data);
			DataStorage.ListLingQuJiLuInfo.Clear();
			// These two logs report the list size right after clearing and whether Data parsed as
			// an array.
			Debug.Log("DataStorage.ListLingQuJiLuInfo.count::"+DataStorage.ListLingQuJiLuInfo.Count);
			Debug.Log(" jsonDataLingQuJiLuData.IsArray::"+jsonDataLingQuJiLuData.IsArray);
			if (jsonDataLingQuJiLuData.IsArray)
			{
				for (int i = 0; i < jsonDataLingQuJiLuData.Count; i++)
				{
					GlobalDef.tagHuaFeiLingQuJiLuInfo temp;
					temp = new GlobalDef.tagHuaFeiLingQuJiLuInfo();
					temp.gid = ReadInt(jsonDataLingQuJiLuData[i], "gid");
					temp.Name = ReadString(jsonDataLingQuJiLuData[i], "Name");
					temp.VoucherPrice = ReadInt(jsonDataLingQuJiLuData[i], "VoucherPrice");
					temp.AddTime = ReadString(jsonDataLingQuJiLuData[i], "AddTime");
					temp.State = ReadInt(jsonDataLingQuJiLuData[i], "State");
					DataStorage.ListLingQuJiLuInfo.Add(temp);
				}
			}
			
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in huaFeiDuiHuanItemResult:" + ex.ToString());
		}
		return false;
	}
	
	/// <summary>
	/// Only Result and Message are read.
	/// </summary>
	public static bool ReadItemLingQuResult(string sJson, ref ItemHuaFeiLingQuResult itemHuaFeiLingQuResult)
	{
		try
		{
			JsonData jsonData = JsonMapper.ToObject(sJson);
			itemHuaFeiLingQuResult = new ItemHuaFeiLingQuResult();
			itemHuaFeiLingQuResult.Result = ReadInt(jsonData, "Result");
			itemHuaFeiLingQuResult.Message = ReadString(jsonData, "Message");
			return true;
		}
		catch (JsonException ex)
		{
			Debug.LogError("ReadJson-> Error in TeHuiLiBaoInfoResult:" + ex.ToString());
		}
		return false;
	}

	/// <summary>
	/// Fills sceneOnOffResult.Data in place, so a newly constructed SceneOnOffConfigResult must
	/// already have a non-null Data for Clear to work.
	/// </summary>
	public static bool ReadSceneOnOffConfigResult(string sJson, ref SceneOnOffConfigResult sceneOnOffResult)
    {
        try
        {
            JsonData jsonData = JsonMapper.ToObject(sJson);
            sceneOnOffResult = new SceneOnOffConfigResult();
            sceneOnOffResult.Result = ReadInt(jsonData, "Result");
            sceneOnOffResult.Message = ReadString(jsonData, "Message");
            string strJsondata = ReadString(jsonData, "Data", true);

            JsonData jsonDataValue = JsonMapper.ToObject(strJsondata);
            sceneOnOffResult.Data.Clear();
            if (jsonDataValue.IsArray)
            {
                for (int i = 0; i < jsonDataValue.Count; i++)
                {
                    SceneOnOffItem temp = new SceneOnOffItem();
                    temp.SceneID = ReadInt(jsonDataValue[i], "SceneID");
                    temp.Status = ReadInt(jsonDataValue[i], "Status");
                    sceneOnOffResult.Data.Add(temp);    
                }
            }
            return true;
        }
        catch (JsonException ex)
        {
            // Unlike the other readers, a JsonException here replaces the ref result with a fresh
            // one, so the caller does not keep a half-filled object from that failure.
            sceneOnOffResult = new SceneOnOffConfigResult();
            Debug.LogError("ReadJson-> Error in ReadSceneOnOffConfigResult:" + ex);
        }
        return false;
    }
    #endregion

}
