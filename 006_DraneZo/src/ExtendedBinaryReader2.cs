/*
 * Forwarding wrappers over BinaryReader's little-endian reads; ReadByteArray may return fewer than
 * count bytes at the end of the stream.
 */
using System.IO;

internal sealed partial class ExtendedBinaryReader2 : BinaryReader
{
    public int ReadInt32Value()
    {
        return base.ReadInt32();
    }

    public short ReadInt16Value()
    {
        return base.ReadInt16();
    }

    public byte ReadByteValue()
    {
        return base.ReadByte();
    }

    public byte[] ReadByteArray(int count)
    {
        return base.ReadBytes(count);
    }
}
