using System;

/// <summary>
/// Reads the tagged sub-packets that CSendPacketHelper appends after a fixed struct. At the end,
/// or on a tag that overruns the data, GetData returns null with wDataDescribe = DTP_NULL (0).
/// </summary>
public class CRecvPacketHelper
{
    byte[] m_pBuffer;
    int m_wDataSize;
    int m_wDataPos;

    public CRecvPacketHelper(byte[] pBuffer, int wDataSize)
    {
        m_pBuffer = pBuffer;
        m_wDataSize = Math.Min(wDataSize, pBuffer == null ? 0 : pBuffer.Length);
        m_wDataPos = 0;
    }

    //获取数据
    public byte[] GetData(ref GlobalField.tagDataDescribe DataDescribe)
    {
        DataDescribe.wDataSize = 0;
        DataDescribe.wDataDescribe = GlobalField.DTP_NULL;
        if (m_wDataPos + 4 > m_wDataSize)
            return null;
        ushort wSize = (ushort)(m_pBuffer[m_wDataPos] | m_pBuffer[m_wDataPos + 1] << 8);
        ushort wDescribe = (ushort)(m_pBuffer[m_wDataPos + 2] | m_pBuffer[m_wDataPos + 3] << 8);
        if (m_wDataPos + 4 + wSize > m_wDataSize)
            return null;
        byte[] data = new byte[wSize];
        Array.Copy(m_pBuffer, m_wDataPos + 4, data, 0, wSize);
        m_wDataPos += 4 + wSize;
        DataDescribe.wDataSize = wSize;
        DataDescribe.wDataDescribe = wDescribe;
        return data;
    }
}
