/*
 * Encrypts and decrypts strings with DES. Text becomes code page 936 bytes, and ciphertext is
 * written and read as uppercase hex. Both methods build the cipher the same way, using the first
 * eight characters of the key as both key and IV. A result from Encrypt therefore decrypts only
 * with the same key, mode and padding.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class DESHelp
{

	public const string c_sDefultKey = "KEY_HERE";

	//DES 加密
	public static string Encrypt(string str,string key,CipherMode cipherMode=CipherMode.ECB,PaddingMode paddingMode=PaddingMode.PKCS7)
	{
		try
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			// Substring(0,8) throws when the key is shorter than eight characters, and the catch
			// returns an empty string, as it does for any other failure.
			des.Key = System.Text.Encoding.ASCII.GetBytes(key.Substring(0,8));
			des.IV = System.Text.Encoding.ASCII.GetBytes(key.Substring(0,8));
			des.Mode = cipherMode;
			des.Padding = paddingMode;
			
			byte[] inputByteArray = System.Text.Encoding.GetEncoding(936).GetBytes(str);

			MemoryStream ms = new MemoryStream();

			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			
			StringBuilder ret = new StringBuilder();
			byte[] bbb = ms.ToArray();
			for (int i = 0; i < bbb.Length; i++)
			{
				// Each byte becomes two uppercase hex digits, so eight ciphertext bytes give
				// sixteen characters.
				ret.AppendFormat("{0:X2}", bbb[i]);
			}
			
			ms.Close();
			return ret.ToString();
		}
		catch(System.Exception)
		{
			return string.Empty;
		}
	}
	
	//DES 解密
	public static string Decipher(string str,string key,CipherMode cipherMode=CipherMode.ECB,PaddingMode paddingMode=PaddingMode.PKCS7)
	{
		try
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			des.Key = System.Text.Encoding.ASCII.GetBytes(key.Substring(0,8));
			des.IV = System.Text.Encoding.ASCII.GetBytes(key.Substring(0,8));
			des.Mode = cipherMode;
			des.Padding = paddingMode;
			
			
			// The input is read as pairs of hex digits. An odd trailing character is dropped, and
			// a non-hex pair throws into the catch, which returns an empty result.
			byte[] inputByteArray = new byte[str.Length / 2];
			for (int x = 0; x < str.Length / 2; x++)
			{
				int i = (System.Convert.ToInt32(str.Substring(x * 2, 2), 16));
				inputByteArray[x] = (byte)i;
			}
			
			MemoryStream ms = new MemoryStream();
			
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			ms.Close();
			
			
			return System.Text.Encoding.GetEncoding(936).GetString(ms.ToArray());
		}
		catch(System.Exception)
		{
			return string.Empty;
		}
	}
	
}
