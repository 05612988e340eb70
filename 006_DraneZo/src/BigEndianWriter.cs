/// <summary>
/// Writes values in big-endian byte order.
/// </summary>
internal sealed class BigEndianWriter : CompactBinaryWriter
{
    /// <summary>
    /// This member writes four bytes integer data to the current stream.
    /// </summary>
    public void WriteInt32(int value) => base.Write(BitUtil.ReverseInt32(value));

    /// <summary>
    /// This member writes two bytes short data to the current stream.
    /// </summary>
    public void WriteInt16(int value) => base.Write(BitUtil.ReverseInt16((short)value));

    /// <summary>
    /// This member writes four byte float data to the current stream.
    /// </summary>
    public void WriteSingleBigEndian(float value)
    {
        // BitConverter gives machine order, so reversing yields big-endian only on little-endian
        // hosts.
        byte[] bytes = System.BitConverter.GetBytes(value);
        System.Array.Reverse(bytes);
        base.Write(bytes);
    }

    /// <summary>
    /// This member writes an unsigned byte to the current stream.
    /// </summary>
    public void WriteByteValue(byte value) => base.Write(value);

    /// <summary>
    /// Writes a region of the buffer, starting at the offset, to the current stream.
    /// </summary>
    public void WriteBytes2(byte[] buffer, int offset, int count) => base.Write(buffer, offset, count);
}
