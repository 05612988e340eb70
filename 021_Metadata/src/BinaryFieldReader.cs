using System;
using System.IO;

/// <summary>
/// Represents class that helps to read values of different data types from a binary stream.
/// </summary>
internal sealed class BinaryFieldReader
{
    /// <summary>
    /// The epoch is marked UTC, so every date built from it by ReadMacDate carries
    /// DateTimeKind.Utc.
    /// </summary>
    static readonly DateTime _epoch1904utc = new DateTime(1904, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private readonly Stream stream;
    private readonly ByteOrderConverter converter;
    /// <summary>
    /// These scratch buffers are reused by every read, so concurrent reads on one instance would
    /// overwrite each other's bytes.
    /// </summary>
    private readonly byte[] buffer2 = new byte[2];
    private readonly byte[] buffer4 = new byte[4];
    private readonly byte[] buffer8 = new byte[8];

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryFieldReader"/> class.
    /// </summary>
    /// <param name="stream">The stream to read from.</param>
    public BinaryFieldReader(Stream stream)
    {
        this.stream = stream;
        this.converter = new ByteOrderConverter(true);
    }

    /// <summary>
    /// Gets the current position in the stream.
    /// </summary>
    public long GetPosition()
    {
        return this.stream.Position;
    }

    /// <summary>
    /// Moves to the specified position from the beginning of the stream.
    /// </summary>
    public void SetPosition(long position)
    {
        this.stream.Seek(position, SeekOrigin.Begin);
    }

    /// <summary>
    /// Reads the specified number of bytes starting at the specified offset.
    /// </summary>
    public byte[] ReadBytes(long offset, uint count)
    {
        this.stream.Seek(offset, SeekOrigin.Begin);
        // The check uses the requested offset, not the current position. It throws
        // EndOfStreamException before allocating, so a corrupt count cannot cause a huge
        // allocation.
        EnsureAvailable(offset, count);
        byte[] bytes = new byte[(int)count];
        this.stream.Read(bytes, 0, bytes.Length);
        return bytes;
    }

    /// <summary>
    /// Reads a byte.
    /// </summary>
    public byte ReadByte()
    {
        return (byte)this.stream.ReadByte();
    }

    /// <summary>
    /// Reads an unsigned 16-bit integer.
    /// </summary>
    public ushort ReadUInt16()
    {
        this.stream.Read(this.buffer2, 0, 2);
        return this.converter.ReadUInt16(this.buffer2);
    }

    /// <summary>
    /// Reads a signed 16-bit integer.
    /// </summary>
    public short ReadInt16()
    {
        this.stream.Read(this.buffer2, 0, 2);
        return this.converter.ReadInt16(this.buffer2);
    }

    /// <summary>
    /// Reads an unsigned 32-bit integer.
    /// </summary>
    public uint ReadUInt32()
    {
        this.stream.Read(this.buffer4, 0, 4);
        return this.converter.ReadUInt32(this.buffer4);
    }

    /// <summary>
    /// Reads a 32-bit value as a single.
    /// </summary>
    public float ReadSingle()
    {
        this.stream.Read(this.buffer4, 0, 4);
        return this.converter.ReadSingle(this.buffer4);
    }

    /// <summary>
    /// Reads a date stored as seconds since 1904-01-01.
    /// </summary>
    public DateTime ReadMacDate()
    {
        this.stream.Read(this.buffer8, 0, 8);
        long seconds = this.converter.ReadInt64(this.buffer8);
        // The value counts whole seconds after the epoch; for example, 86400 gives exactly one day
        // after it.
        return _epoch1904utc.AddSeconds(seconds);
    }

    /// <summary>
    /// Reads a four-character code.
    /// </summary>
    public string ReadFourCc()
    {
        char[] chars = new char[4];
        chars[0] = (char)ReadByte();
        chars[1] = (char)ReadByte();
        chars[2] = (char)ReadByte();
        chars[3] = (char)ReadByte();
        return new string(chars);
    }

    /// <summary>
    /// Reads an array of unsigned 32-bit integers.
    /// </summary>
    public uint[] ReadUInt32Array(uint count)
    {
        // The count is widened to ulong before multiplying by 4, so it cannot wrap; for example,
        // 0x40000000 elements need 4294967296 bytes and are rejected.
        EnsureAvailable(this.stream.Position, (ulong)count * 4ul);
        uint[] values = new uint[(int)count];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = ReadUInt32();
        }

        return values;
    }

    private void EnsureAvailable(long offset, ulong byteCount)
    {
        long available = this.stream.Length - offset;
        // A negative value means the offset lies past the end. The int.MaxValue cap keeps the
        // later (int) cast and the array size in range.
        if (available < 0 || byteCount > (ulong)available || byteCount > int.MaxValue)
        {
            throw new EndOfStreamException();
        }
    }
}
