using System;

/// <summary>
/// Builds a packet body: a fixed struct followed by tagged sub-packets, each written as a
/// GlobalField.tagDataDescribe (wDataSize, wDataDescribe: two little-endian ushorts) and then
/// wDataSize bytes. CRecvPacketHelper reads them back.
/// </summary>
public class CSendPacketHelper
{
    byte[] m_pBuffer;
    int m_wDataSize;

    public CSendPacketHelper(byte[] pBuffer, ushort wMaxBytes)
    {
        m_pBuffer = new byte[Math.Max((int)wMaxBytes, pBuffer.Length)];
        Array.Copy(pBuffer, m_pBuffer, pBuffer.Length);
        m_wDataSize = pBuffer.Length;
    }

    //插入数据; false when it would pass the size given to the constructor
    public bool AddPacket(byte[] pData, ushort wDataSize, ushort wDataType)
    {
        if (m_wDataSize + 4 + wDataSize > m_pBuffer.Length)
            return false;
        GlobalField.tagDataDescribe DataDescribe;
        DataDescribe.wDataSize = wDataSize;
        DataDescribe.wDataDescribe = wDataType;
        m_pBuffer[m_wDataSize] = (byte)DataDescribe.wDataSize;
        m_pBuffer[m_wDataSize + 1] = (byte)(DataDescribe.wDataSize >> 8);
        m_pBuffer[m_wDataSize + 2] = (byte)DataDescribe.wDataDescribe;
        m_pBuffer[m_wDataSize + 3] = (byte)(DataDescribe.wDataDescribe >> 8);
        if (wDataSize > 0)
            Array.Copy(pData, 0, m_pBuffer, m_wDataSize + 4, wDataSize);
        m_wDataSize += 4 + wDataSize;
        return true;
    }

    public byte[] GetDataBuffer()
    {
        byte[] data = new byte[m_wDataSize];
        Array.Copy(m_pBuffer, data, m_wDataSize);
        return data;
    }

    public ushort GetDataSize()
    {
        return (ushort)m_wDataSize;
    }
}
