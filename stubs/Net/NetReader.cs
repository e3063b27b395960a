// Stand-in for the client network library's reply reader (NetReader); compiled into the game
// assembly with the rest of stubs/Net.
//
// The reply of this stand-in library (stubs/GameServer writes the same): DefaultHeadFormater's
// layout (int32 total length including itself, int32 status, int32 msg id, string description,
// int32 action id, string time), then the body the Action reads in order. Ints are int32
// little-endian; a string or byte block is an int32 byte count followed by the bytes (UTF-8 for
// strings; a count of 0 or less is empty); recordBegin/recordEnd frame nothing.
using System;
using System.Buffers.Binary;
using System.Text;

public class NetReader
{
    readonly byte[] m_data;
    int m_pos;

    internal NetReader(byte[] data)
    {
        m_data = data ?? new byte[0];
    }

    public int getInt()
    {
        if (m_pos + 4 > m_data.Length)
        {
            throw new FormatException("NetReader: no int left at byte " + m_pos + " of " + m_data.Length);
        }
        int ret = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(m_data, m_pos, 4));
        m_pos += 4;
        return ret;
    }

    public string readString()
    {
        byte[] bytes = readBytes();
        return Encoding.UTF8.GetString(bytes);
    }

    public byte[] readBytes()
    {
        int len = getInt();
        if (len <= 0)
        {
            return new byte[0];
        }
        if (m_pos + len > m_data.Length)
        {
            throw new FormatException("NetReader: " + len + " bytes asked at byte " + m_pos + " of " + m_data.Length);
        }
        byte[] ret = new byte[len];
        Buffer.BlockCopy(m_data, m_pos, ret, 0, len);
        m_pos += len;
        return ret;
    }

    public void recordBegin()
    {
    }

    public void recordEnd()
    {
    }
}
