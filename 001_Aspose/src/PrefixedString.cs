/*
 * Encodes a string as a 2-byte character count in machine byte order, a flag byte of 1, then
 * UTF-16LE text. For "ab" on a little-endian machine that gives 7 bytes: 02 00 01 61 00 62 00.
 */
using System;
using System.Text;

internal sealed class PrefixedString
{
    private short m_cch;

    private byte[] m_rgb;

    private byte m_flag;

    [BoolFlag(true)]
    internal PrefixedString(string value)
    {
        this.m_cch = (short)value.Length;
        this.Encode(value);
    }

    internal byte[] GetBytes()
    {
        return this.m_rgb;
    }

    [BoolFlag(true)]
    private void Encode(string value)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(value);
        this.m_flag = 1;
        this.m_rgb = new byte[bytes.Length + 3];
        Array.Copy(BitConverter.GetBytes((ushort)value.Length), 0, this.m_rgb, 0, 2);
        this.m_rgb[2] = this.m_flag;
        Array.Copy(bytes, 0, this.m_rgb, 3, bytes.Length);
    }
}
