/*
 * Reads big-endian integers and raw bytes from the base stream of a StreamReader, and can stop at
 * an absolute stream position. Every multi-byte reader is built from ReadByte, so the limit is
 * checked for each byte. A -1 from the limit or from the stream end is combined into the result
 * like any other byte. A reader built from another one shares its StreamReader, so reading or
 * skipping through either moves the same position.
 */
using System;
using System.IO;

internal sealed class BoundedStreamReader
{
    /// <summary>
    /// Unbounded reader: no limit is checked.
    /// </summary>
    public BoundedStreamReader(StreamReader stream)
    {
        this.reader = stream;
    }
    public BoundedStreamReader(StreamReader stream, int streamLength)
        : this(stream)
    {
        // The limit is compared with the base stream's absolute Position, so it acts as an end
        // offset rather than a count of remaining bytes.
        this.limit = streamLength;
        this.bounded = true;
    }
    /// <summary>
    /// Shares the other reader's StreamReader, so both advance one position, but only the new limit
    /// applies here.
    /// </summary>
    public BoundedStreamReader(BoundedStreamReader data, int dataLength)
        : this(data.GetBaseReader())
    {
        this.limit = dataLength;
        this.bounded = true;
    }
    private long limit;
    private bool bounded;
    private StreamReader reader;
    public StreamReader GetBaseReader()
    {
        return this.reader;
    }
    public int ReadByte()
    {
        if (this.bounded && this.reader.BaseStream.Position >= this.limit)
        {
            return -1;
        }
        // A stream end is returned as -1, like the limit.
        return this.GetBaseReader().BaseStream.ReadByte();
    }
    /// <summary>
    /// Returns -1, not 0, when the position is already at or past the limit.
    /// </summary>
    public int Read(byte[] buffer, int offset, int count)
    {
        // Perform bounds checking
        if (this.bounded && this.reader.BaseStream.Position >= this.limit)
            return -1;

        // Make sure we don't read past the length of the object
        int num = this.bounded ? (int)Math.Min((long)count, this.limit - this.reader.BaseStream.Position) : count;
        // With a limit of 100, position 96 and count 10, at most 4 bytes are requested.
        return this.GetBaseReader().BaseStream.Read(buffer, offset, num);
    }
    public int Read(byte[] buffer)
    {
        return this.Read(buffer, 0, buffer.Length);
    }
    public long GetPosition()
    {
        return this.reader.BaseStream.Position;
    }
    public int ReadUInt8()
    {
        return this.ReadByte();
    }
    public int ReadUInt16()
    {
        // The high byte is read first, and the mask keeps the result in 0..65535.
        return 0xffff & ((this.ReadByte() << 8) | this.ReadByte());
    }
    public int ReadInt16()
    {
        // Shifting left and then right by 16 sign-extends bit 15, so bytes FF FE give -2.
        return ((this.ReadByte() << 8) | this.ReadByte()) << 16 >> 16;
    }
    public int ReadUInt24()
    {
        return 0xffffff & ((this.ReadByte() << 16) | (this.ReadByte() << 8) | this.ReadByte());
    }
    public long ReadUInt32()
    {
        // Widening to long and masking drops the sign, so bytes FF FF FF FF give 4294967295.
        return (0xffffffffL & this.ReadBigEndianInt32());
    }
    public int ReadInt32()
    {
        long readLong = this.ReadUInt32();
        // A set top bit throws instead of giving a negative value, so results stay in
        // 0..2147483647.
        if ((readLong & 0x80000000L) == 0x80000000L)
        {
            throw new ArithmeticException(StringDecoder2.GetString(1580472924));
        }
        else
            return (int)(readLong & 0x7fffffffL);
    }
    public int ReadBigEndianInt32()
    {
        return (this.ReadByte() << 24) |
               (this.ReadByte() << 16) |
               (this.ReadByte() << 8) |
               this.ReadByte();
    }
    public int ReadInt32Be()
    {
        return this.ReadBigEndianInt32();
    }
    public long ReadInt64()
    {
        // The first four bytes form the high half, and both halves are unsigned, so the low half
        // cannot sign-extend over the high bits.
        return (this.ReadUInt32() << 32) | this.ReadUInt32();
    }
    public long Skip(long count)
    {
        Stream stream = this.GetBaseReader().BaseStream;
        // Moves the base stream directly, without checking the limit, and returns count as
        // requested.
        stream.Position += count;
        return count;
    }
}
