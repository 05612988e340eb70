/*
 * Thin wrapper over a LittleEndianReader that adds byte-to-short widening and a big-endian integer
 * read, and exposes the underlying reader and stream.
 */
using System.IO;

internal sealed class PrimitiveReader
{
    private readonly LittleEndianReader reader;

    internal PrimitiveReader(LittleEndianReader c)
    {
        this.reader = c;
    }

    internal byte ReadByte()
    {
        return this.reader.ReadUInt8();
    }

    internal byte[] ReadBytes(int c)
    {
        return this.reader.ReadBytes(c);
    }

    internal short ReadUnsignedByte()
    {
        // Masking keeps the result in the range 0..255.
        return (short)(this.reader.ReadUInt8() & 0xFF);
    }

    internal ushort ReadUInt16()
    {
        return this.reader.ReadUInt16Le();
    }

    internal short ReadInt16()
    {
        return this.reader.ReadInt16Le();
    }

    internal int ReadInt32()
    {
        return this.reader.ReadInt32Le();
    }

    internal short ReadByteAsShort()
    {
        return (short)(this.reader.ReadUInt8() & 0xFF);
    }

    internal int ReadBigEndianInt(int c)
    {
        int e = 0;
        byte[] g = this.reader.ReadBytes(c);
        // Shifts between bytes but not after the last one, so 0x01 0x02 gives 258. With more than
        // four bytes, only the last four remain.
        for (int i = 0; i < c; i++)
        {
            e |= g[i] & 0xFF;
            if ((c - i - 1) > 0)
            {
                e <<= 8;
            }
        }
        return e;
    }

    internal LittleEndianReader GetSource()
    {
        return this.reader;
    }

    public Stream GetStream()
    {
        return this.reader.GetStream();
    }
}
