/*
 * Writes integers most-significant byte first over a BinaryWriter, which writes little-endian on
 * its own, by passing each multi-byte value through a byte-swap helper first. Byte arrays and
 * single bytes go out unchanged.
 */
using System.IO;

internal sealed class BigEndianWriter
{
    private BinaryWriter writer;

    public BigEndianWriter(Stream stream)
    {
        writer = new BinaryWriter(stream);
    }

    public Stream GetBaseStream()
    {
        return writer.BaseStream;
    }

    public void WriteInt32(int value)
    {
        writer.Write(BinaryHelpers.SwapEndian(value));
    }

    public void WriteUInt32(uint value)
    {
        writer.Write(BinaryHelpers.SwapEndian(value));
    }

    public void WriteInt24(int value)
    {
        // Only the low 24 bits are kept, high byte first: 0x123456 becomes 12 34 56.
        byte[] bytes = new byte[3];
        bytes[0] = (byte)(value >> 16);
        bytes[1] = (byte)(value >> 8);
        bytes[2] = (byte)value;
        writer.Write(bytes, 0, 3);
    }

    public void WriteInt16(int value)
    {
        // The int is truncated to 16 bits before the swap.
        writer.Write(BitOps3.SwapBytes((short)value));
    }

    public void WriteUInt16(ushort value)
    {
        writer.Write(BinaryHelpers.SwapEndian(value));
    }

    public void WriteByte(byte value)
    {
        writer.Write(value);
    }

    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        writer.Write(buffer, offset, count);
    }

    public void Flush()
    {
        writer.Flush();
    }
}
