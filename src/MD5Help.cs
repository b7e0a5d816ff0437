/*
 * Computes MD5 digests of strings as 32-character hex text in three variants, and keeps
 * per-instance byte-mapping rounds and counters for a send and a receive stream. The hash helpers
 * are static and independent of each other. The mapping methods read lookup tables in GlobalDef
 * and advance their round on every call, so their output depends on call order. ClearData puts all
 * of that state back to zero.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;

public class MD5Help
{
    //发送加密
    protected byte m_cbSendRound;							//字节映射
    //接收解密
    protected byte m_cbRecvRound;							//字节映射
    protected uint m_dwSendXorKey;							//发送密钥
    protected uint m_dwRecvXorKey;							//接收密钥
    protected uint m_dwSendTickCount;						//发送时间
    protected uint m_dwRecvTickCount;						//接收时间
    protected uint m_dwSendPacketCount;						//发送计数
    protected uint m_dwRecvPacketCount;						//接收计数

    public MD5Help()
    {

    }

    public static string GetMD5Code1(string text)
    {
        // The input is trimmed and encoded with Encoding.Default, so the digest depends on the
        // platform code page; BitConverter gives uppercase pairs joined by dashes, which are
        // stripped below.
        byte[] testbytes = System.Text.Encoding.Default.GetBytes(text.Trim());
        System.Security.Cryptography.MD5 MD5CSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] resultbytes = MD5CSP.ComputeHash(testbytes);
        text = BitConverter.ToString(resultbytes);

        text = text.Replace("-", string.Empty);

        return text.Trim();
    }

    public static string Md5WithUTF8String(string str)
    {

        string input = str;
        string md5Info = String.Empty;

        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        // UTF-8 bytes of the untrimmed input; each of the 16 digest bytes becomes two lowercase
        // hex digits.
        byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

        for (int i = 0; i < data.Length; i++)
        {

            md5Info += data[i].ToString("x2");
        }

        return md5Info;
    }

    public static string GetMD5Code2(string input)
    {

        System.Security.Cryptography.MD5CryptoServiceProvider md5CryptoServiceProvider = new System.Security.Cryptography.MD5CryptoServiceProvider();

        // Unlike GetMD5Code1 the input is not trimmed and the hex is lowercase, so the two can
        // differ for the same text.
        byte[] hash = md5CryptoServiceProvider.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        for (int i = 0; i < hash.Length; i++)
        {
            stringBuilder.Append(hash[i].ToString("x2"));
        }
        return stringBuilder.ToString().Trim();
    }

    static ushort SeedRandMap(ushort wSeed)
    {
        //映射种子
        uint dwHold = (uint)wSeed;
        // One linear-congruential step in 64 bits, cut to 32 bits by the cast, returning the upper
        // 16 bits; seed 0 gives 2533101 >> 16 = 38.
        return (ushort)((dwHold = (uint)(dwHold * 241103UL + 2533101UL)) >> 16);
    }

    /// <summary>
    /// The round is added to the byte with wraparound before the table lookup; round 254 with input
    /// 5 reads index 3.
    /// </summary>
    byte MapSendByte(byte cbData)
    {
        //变量定义
        byte cbMap = GlobalDef.g_SendByteMap[(byte)(cbData + m_cbSendRound)];
        // Stepping by 3 makes equal input bytes map differently on successive calls.
        m_cbSendRound += 3;
        return cbMap;
    }

    byte MapRecvByte(byte cbData)
    {
        // This is the reverse order of MapSendByte: the table lookup comes first, then the round
        // is subtracted with byte wraparound.
        byte cbMap = (byte)((byte)(GlobalDef.g_RecvByteMap[cbData]) - m_cbRecvRound);
        m_cbRecvRound += 3;
        return cbMap;
    }
    public void ClearData()
    {
        m_cbSendRound = 0;
        m_cbRecvRound = 0;
        m_dwSendXorKey = 0;
        m_dwRecvXorKey = 0;
        m_dwSendTickCount = 0;
        m_dwRecvTickCount = 0;
        m_dwSendPacketCount = 0;
        m_dwRecvPacketCount = 0;
    }
}
