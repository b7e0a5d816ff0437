/*
 * Moves data between managed values and raw bytes. Structs are marshalled to and from byte arrays,
 * with each type's size cached. Strings are converted between encodings and into zero-terminated
 * unmanaged buffers. Byte arrays are cut, padded, joined or split, and MD5 digests are rendered as
 * hex. The malloc methods return AllocHGlobal blocks, which the caller must release with
 * Marshal.FreeHGlobal. FilterColorMsg rewrites span color markup into Unity rich-text color tags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Runtime.InteropServices;

public class DataConvert {

	/// <summary>
	/// Holds Marshal.SizeOf results per type; GetStructSize fills it on the first request for each
	/// type.
	/// </summary>
	static Dictionary<System.Type, int> s_dtyStructSize = new Dictionary<Type, int>();

	public static bool ByteToBool(byte bData)
	{
		return bData == 0 ? false : true;
	}

	//判断一个对象类是否和一个长度一样
	public static bool CheckStructSize(System.Type obj,int nSize,string sTag)
	{
		int nClntStructSize = GetStructSize (obj);
		if(nClntStructSize!=nSize)
		{
			// The log line carries the caller's tag and both sizes, so a mismatch can be traced to
			// the layout that disagrees with the received length.
			Debug.Log("CheckStructSize,Tag:"+sTag+",StructSize:"+nClntStructSize+",Datasize:"+nSize);
			return false;
		}
		return true;
	}

	public static int GetStructSize(System.Type obj)
	{
		if (s_dtyStructSize.ContainsKey (obj)) {
			return s_dtyStructSize[obj];
		}
		int nClntStructSize = Marshal.SizeOf (obj);
		s_dtyStructSize.Add (obj, nClntStructSize);
		return nClntStructSize;
	}

	//MD5 16位加密  
	public static string GetMD5Code1(string text)
	{  
		// Trims the text and encodes it with Encoding.Default before hashing. The 16-byte digest
		// becomes 32 uppercase hex characters once BitConverter's dashes are removed.
		byte[] input = System.Text.Encoding.Default.GetBytes(text.Trim());  
		System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();  
		byte[] output = md5.ComputeHash(input);  
		text = System.BitConverter.ToString(output).Replace("-", "");  
		return text.Trim(); 
    }  

	//MD5 32位加密

	public static string GetMD5Code2(string input)
	{
		System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
		// Unlike GetMD5Code1, this does not trim the input and writes lowercase hex, so the two
		// methods return different strings for the same text.
		byte[] bs = System.Text.Encoding.Default.GetBytes(input);
		
		bs = x.ComputeHash(bs);
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		foreach (byte b in bs)
		{
			s.Append(b.ToString("x2"));
		}
		return s.ToString().Trim();
	}

	/// <summary>
	/// 结构体变字节数组
	/// </summary>
	/// <param name="structObj"></param>
	/// <returns></returns>
	public static byte[] StructToBytes(object structObj)
	{
		try
		{
			// A null object gives an empty array rather than an exception; other failures are
			// logged and rethrown.
			if (structObj == null) return new byte[0];
			//得到结构体的大小
			int size = Marshal.SizeOf(structObj);
			
			//创建byte数组
			byte[] bytes = new byte[size];
			
			//分配结构体大小的内存空间
			IntPtr structPtr = Marshal.AllocHGlobal(size);
			//将结构体拷到分配好的内存空间
			Marshal.StructureToPtr(structObj, structPtr, false);
			//从内存空间拷到byte数组
			Marshal.Copy(structPtr, bytes, 0, size);
			//释放内存空间
			Marshal.FreeHGlobal(structPtr);
			//返回byte数组
			return bytes;
		}
		catch(Exception e)
		{
			Debug.Log("error in StructToBytes:"+e);
			throw e;
		}
	}


	/// <summary>
	/// 字节数组变结构体
	/// </summary>
	/// <param name="bytes"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	public static object BytesToStruct(byte[] bytes, Type strType,bool bTip=true)
	{
		// A length mismatch is only logged, and only when bTip is set; the bytes are still
		// converted.
		int nClntStructSize = GetStructSize(strType);
		if (bytes.Length != nClntStructSize && bTip) {
			Debug.Log("BytesToStruct:"+strType.Name+",datasize,structSize:"+bytes.Length+","+nClntStructSize);
		}

		//分配结构体大小的内存空间
		IntPtr buffer = Marshal.AllocHGlobal(nClntStructSize);
		//将byte数组拷到分配好的内存空间
		if (bytes.Length < nClntStructSize) {
			// Shorter input is zero-padded to the struct size so the unmanaged copy stays within
			// the array, and extra bytes in longer input are ignored. For example, six bytes for
			// an eight-byte struct leave its last two bytes zero.
			byte[] bNewBytes=new byte[nClntStructSize];
			Array.Copy(bytes,bNewBytes,bytes.Length);
			Marshal.Copy(bNewBytes, 0, buffer, nClntStructSize);
		} else {
			Marshal.Copy(bytes, 0, buffer, nClntStructSize);
		}
		//将内存空间转换为目标结构体
		object obj = Marshal.PtrToStructure(buffer, strType);
		//释放内存空间
		Marshal.FreeHGlobal(buffer);
		//返回结构体
		return obj;
	}

	/// <summary>
	/// 字符串转指针。
	/// </summary>
	/// <param name="str">需要转换的字符串</param>
	/// <returns>返回转换完成后的指针</returns>
	public static IntPtr mallocIntptrByStr ( string strData){
		// Allocates one extra byte and zero-fills the whole block before copying the text in, so
		// the buffer ends with a terminating zero. For example, "abc" gives the four bytes 61 62
		// 63 00.
		byte[] bData = Encoding.ASCII.GetBytes (strData);
		IntPtr iStart = Marshal.AllocHGlobal(bData.Length+1);
		byte[] bZero=new byte[bData.Length+1];
		Marshal.Copy(bZero,0,iStart,bZero.Length);
		Marshal.Copy(bData,0,iStart,bData.Length);
		return iStart;
	}

	/// <summary>
	/// 分配内存 
	/// </summary>
	/// <param name="length"></param>
	/// <returns></returns>
	public static IntPtr mallocIntptrBySize(int length)
	{
		// Allocates length+1 bytes and zero-fills all of them, so the block is always
		// zero-terminated.
		IntPtr iStart = Marshal.AllocHGlobal(length+1);
		byte[] bZero=new byte[length+1];
		Marshal.Copy(bZero,0,iStart,bZero.Length);
		Marshal.Copy(bZero,0,iStart,length);
		return iStart;
	}


	/// <summary>
	/// ip转换
	/// </summary>
	/// <returns>The I pfor uint.</returns>
	/// <param name="ip">Ip.</param>
	public static string GetIPforUint(uint ip){
		String strIp= (ip & 0xFF) + "." +((ip >> 8) & 0xFF) + "." +((ip >> 16) & 0xFF) + "." +((ip >> 24) & 0xFF);
		return strIp;
	}

	//ascii码转换成UTF-8

	public static string UTF8String(string sOriStr) {
		UTF8Encoding utf8 = new UTF8Encoding();  
		// Encodes to UTF-8 and decodes straight back, so for well-formed text the result equals
		// the input.
		return utf8.GetString(utf8.GetBytes(sOriStr));
	}

	/// <summary>
	/// Cuts the array at its first zero byte, so {0x41,0x00,0x42} becomes {0x41}. An array with no
	/// zero is returned as the same instance, not copied.
	/// </summary>
	static byte[] ClearByteArray(byte[] bData)
	{
		if (bData == null || bData.Length == 0)
			return new byte[0];
		int nLength = bData.Length;
		int i = 0;
		for(;i<nLength;i++)
		{
			if(bData[i]==0)
				break;
		}
		if(i==nLength)
			return bData;
		byte [] bNewData=new byte[i];
		Array.Copy(bData,bNewData,i);
		return bNewData;
	}

	/// <summary>
	/// char转字符串。
	/// </summary>
	/// <param name="byData">byte字节</param>
	/// <param name="bClearZero">是否清除结尾的0</param>
	/// <returns>返回转换完的字符串</returns>
	public static string ByteToString(byte[] byData,bool bClearZero = true){
		if (bClearZero) {
			byData = ClearByteArray (byData);
		}
		
		if (byData == null || byData.Length < 1)
			return string.Empty;
		
		// The bytes are read as GB2312 and converted to Encoding.Default before decoding. When
		// bClearZero is false, embedded zero bytes stay in the string as null characters.
		return Encoding.Default.GetString (Encoding.Convert(Encoding.GetEncoding("gb2312"),Encoding.Default,byData));
	}
	
	/// <summary>
	/// 字符串转为byte字节
	/// </summary>
	/// <param name="str">需要转换的字符串</param>
	/// <returns>返回转换完的字节</returns>
	public static byte[] StringToByte(string str){
		byte[] dtyRRs=Encoding.Default.GetBytes(str);
		// Inverse of ByteToString: the text is encoded with Encoding.Default, then converted to
		// GB2312 bytes.
		return Encoding.Convert(Encoding.Default,Encoding.GetEncoding("gb2312"),dtyRRs);
	}

	public static byte[] StringToUtf8Byte(string str)
	{
		byte[] dtyRRs=Encoding.Default.GetBytes(str);
		return Encoding.Convert(Encoding.Default,Encoding.UTF8,dtyRRs);
	}

	/// <summary>
	/// byte字节分组返回(按指定的长度生成一个固定长度的字节数组)
	/// </summary>
	/// <param name="bSource">目标字节数组</param>
	/// <param name="fixLength">长度</param>
	/// <returns></returns>
	public static byte[] GetFixLengByteGroup(byte[] bSource,int fixLength){
		
		// An equal length returns the same array instance. Otherwise a new array is zero-padded or
		// truncated, so {1,2,3} with fixLength 5 gives {1,2,3,0,0}, and with 2 gives {1,2}.
		if (bSource.Length == fixLength)
			return bSource;

		byte[] bReturn=new byte[fixLength];
		
		if (bSource.Length <= fixLength) {
			Array.Copy(bSource,0,bReturn,0,bSource.Length);
		} else {
			Array.Copy(bSource,0,bReturn,0,fixLength);
		}
		
		return bReturn;
	}

	/// <summary>
	/// 合并字符数组
	/// </summary>
	/// <returns>The byte group.</returns>
	/// <param name="bSource1">B source1.</param>
	/// <param name="bSource2">B source2.</param>
	public static byte[] CombineByteGroup(byte[]bSource1,byte[]bSource2){
		// When one side is null or empty, the other array itself is returned, not a copy, and it
		// may be null.
		if (bSource1 == null || bSource1.Length == 0) {
			return bSource2;
		}
		if (bSource2 == null || bSource2.Length == 0) {
			return bSource1;
		}
		byte[] bData=new byte[bSource1.Length+bSource2.Length];
		Array.Copy(bSource1,bData,bSource1.Length);
		Array.Copy(bSource2,0,bData,bSource1.Length,bSource2.Length);
		return bData;
	}



	/// <summary>
	/// 从指定数组里面获取数据
	/// </summary>
	/// <returns>The out byte array.</returns>
	/// <param name="bySource">源数组.</param>
	/// <param name="nStartIndex">起始下标.</param>
	/// <param name="nLength">长度.</param>
	public static byte[] CutOutByteArray(byte[] bySource,int nStartIndex,int nLength)
	{
		// A request for the whole array returns the source instance itself.
		if (nStartIndex == 0 && nLength == bySource.Length)
			return bySource;
		// An out-of-range request gives nLength zero bytes instead of throwing. For example, a
		// 4-byte source with start 2 and length 5 returns five zeros.
		if (nStartIndex + nLength > bySource.Length || nStartIndex >= bySource.Length)
		{
			return new byte[nLength];
		}
		int nCurCopy = Mathf.Min (bySource.Length - nStartIndex, nLength);
		byte[] bData = new  byte[nLength];
		try
		{
			Array.Copy(bySource,nStartIndex,bData,0,nCurCopy);
		}
		catch(Exception e)
		{
			Debug.LogError("Error in CutOutByteArray:"+e);
		}
		return bData;
	}


	public static T[, ] OneToTwoArray<T>(T[] sorceArray,int iFirst,int iSecond){
		// Fills row by row, so {1,2,3,4,5,6} with 2 and 3 gives rows {1,2,3} and {4,5,6}. Any
		// length other than iFirst*iSecond yields an empty 0×0 array.
		if(sorceArray==null || sorceArray.Length!=iFirst*iSecond)
		{
			return new T[0,0];
		}
		T[,] tempT=new T[iFirst,iSecond];
		int n=0;
		for(int i=0;i<iFirst;i++)
		{
			for(int j=0;j<iSecond;j++)
			{
				tempT[i,j]=sorceArray[n];
				n++;
			}
		}
		return tempT;

	}

	public static List<T[]> OneToArrayList<T>(T[] sorceArray,int nSplitPer){
		List<T[]> listT=new List<T[]>();
		if (sorceArray == null || sorceArray.Length == 0 || nSplitPer <= 0)
		{
			return listT;
		}
		// The chunk count is the length divided by nSplitPer, rounded up. Every chunk has
		// nSplitPer slots, and the last is padded with default(T). For example, seven items split
		// by three give three arrays, the last holding one item and two defaults.
		int nCount = sorceArray.Length % nSplitPer == 0 ? sorceArray.Length / nSplitPer : sorceArray.Length / nSplitPer+1;
		for (int i=0;i<nCount;i++)
		{
			T[] varr = new T[nSplitPer];
			int from = i * nSplitPer;
			int copyLength = (from + nSplitPer <= sorceArray.Length) ? nSplitPer : (sorceArray.Length - from);
			Array.Copy(sorceArray,from,varr,0,copyLength);
			listT.Add(varr);
		}
		return listT;

	}

	public static string FilterColorMsg(string sMsg)
	{
		if (!sMsg.Contains ("<span")) {
			return sMsg;
		}
		try
		{
			// Only the first span is handled, and the method then recurses on the rewritten text,
			// so spans are converted one per call. A span whose color cannot be parsed ends the
			// recursion, and the message is returned with that span and any later ones left in
			// place.
			int nIndex = sMsg.IndexOf ("<span");
			int nEndIndex = 0;
			if (nIndex >= 0) {
				nEndIndex=sMsg.IndexOf(">",nIndex);
				if (nEndIndex >= 0) {
					string sSpan=sMsg.Substring(nIndex,(nEndIndex-nIndex+1));
					int nColorPos=sSpan.IndexOf("color:(");
					int nColorEndPos=0;
					if(nColorPos>=0)
					{
						nColorEndPos=sSpan.IndexOf(")",nColorPos+7);
						if(nColorEndPos>=0)
						{
							// Takes the text between "color:(" and ")": "255,0,16" becomes
							// "<color=#FF0010>". A non-numeric part throws into the catch below.
							string sColor=sSpan.Substring(nColorPos+7,nColorEndPos-nColorPos-7);
							string[] sRGB=sColor.Split(new char[]{','});
							if(sRGB.Length==3)
							{
								string sHex=string.Empty;
								for(int i=0;i<sRGB.Length;i++)
								{
									sHex+=int.Parse(sRGB[i]).ToString("X2");
								}
								string sColorRet="<color=#"+sHex+">";


								StringBuilder sb=new StringBuilder();
								sb.Append(sMsg.Substring(0,nIndex));
								sb.Append(sColorRet);
								string sTemp=sMsg.Substring(nEndIndex+1);
								int nGetEnd=sTemp.IndexOf("</span>");
								if(nGetEnd>=0)
								{
									sb.Append(sTemp.Substring(0,nGetEnd));
									sb.Append("</color>");
									sb.Append(sTemp.Substring(nGetEnd+"</span>".Length));
								}
								return FilterColorMsg(sb.ToString());

							}

						}
					}
					else
					{
						// A span without a color is removed together with the first closing tag
						// after it, and the inner text is kept.
						StringBuilder sb=new StringBuilder();
						sb.Append(sMsg.Substring(0,nIndex));

						string sTemp=sMsg.Substring(nEndIndex+1);
						int nGetEnd=sTemp.IndexOf("</span>");
						if(nGetEnd>=0)
						{
							sb.Append(sTemp.Substring(0,nGetEnd));
							sb.Append(sTemp.Substring(nGetEnd+"</span>".Length));
						}
						return FilterColorMsg(sb.ToString());
					}
				}
			}	
		}
		catch (Exception e) {
			// A parse error is logged, and the message is returned as it stood on entry to this
			// call.
			Debug.LogError("Error in FilterMsg:"+e);
		}

		return sMsg;
	}


}
