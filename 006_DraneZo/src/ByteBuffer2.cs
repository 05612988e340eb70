using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

internal sealed partial class ByteBuffer2 : ChecksummedBytes
{
    /// <summary>
    /// A positive size gives a fixed array already sized to its length; zero or negative gives an
    /// expandable stream starting empty.
    /// </summary>
    public static ByteBuffer2 Create(int size)
    {
        ByteBufferBase buffer = null;
        if (size > 0)
        {
            buffer = new ByteArrayBuffer(size);
            buffer.SetLength(size);
        }
        else
        {
            buffer = new ByteBufferStream();
        }

        ByteBuffer2 result = new ByteBuffer2(buffer);

        return result;
    }

    public static ByteBuffer2 Create(byte[] data)
    {
        ByteBufferBase buffer = new ByteArrayBuffer(data);
        ByteBuffer2 result = new ByteBuffer2(buffer);
        return result;
    }

    /// <summary>
    /// Copies the other buffer's bytes into new storage of the same kind (expandable or fixed) and
    /// carries over its checksum ranges.
    /// </summary>
    public static ByteBuffer2 Create(ChecksummedBytes other)
    {
        ByteBufferBase buffer = null;
        if (other.source.IsExpandable())
        {
            buffer = new ByteBufferStream();
        }
        else
        {
            buffer = new ByteArrayBuffer(other.source.GetLength());
        }

        other.source.CopyTo(buffer);
        ByteBuffer2 result = new ByteBuffer2(buffer);
        // Ranges are set after the copy so they describe the copied bytes.
        result.SetRanges(other.GetRanges());

        return result;
    }

    /// <summary>
    /// The window must lie wholly inside the available bytes; a negative offset or an end past the
    /// limit throws.
    /// </summary>
    public override BoundedReader Window(int offset, int length)
    {
        if (offset < 0 || offset + length > GetMaxAvailable())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }

        ByteBuffer2 result = new ByteBuffer2(this, offset, length);

        return result;
    }

    /// <summary>
    /// An offset equal to the available length is allowed and gives an empty window.
    /// </summary>
    public override BoundedReader Window(int offset)
    {
        if (offset < 0 || offset > GetMaxAvailable())
        {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580473308));
        }

        ByteBuffer2 result = new ByteBuffer2(this, offset);

        return result;
    }

    public int WriteByte(int offset, byte value)
    {
        source.WriteAt(ToAbsolute(offset), value);
        return 1;
    }

    public int WriteBytes(int offset, byte[] data, int start, int count)
    {
        // The count is clamped to the window limit, so the return value can be smaller than count.
        return source.WriteAt(ToAbsolute(offset), data, start, ClampToLimit(offset, count));
    }

    /// <summary>
    /// Writes what data holds from start, then fills up to count with padding; e.g. 3 data bytes
    /// and count 5 give 2 padding bytes, returning 5.
    /// </summary>
    public int WriteBytesPadded(int offset, byte[] data, int start, int count, byte padding)
    {
        int written = source.WriteAt(ToAbsolute(offset), data, start, ClampToLimit(offset, Math.Min(count, data.Length - start)));
        // Padding starts right after the bytes actually written, relative to the same window
        // offset.
        written += FillBytes(written + offset, count - written, padding);
        return written;
    }

    public int PadZeros(int offset, int count)
    {
        return FillBytes(offset, count, (byte)0);
    }

    /// <summary>
    /// Writes through source at the window-relative offset mapped with ToAbsolute, without
    /// clamping; always returns count.
    /// </summary>
    public int FillBytes(int offset, int count, byte value)
    {
        for (int i = 0; i < count; i++)
        {
            source.WriteAt(ToAbsolute(offset + i), value);
        }

        return count;
    }

    public int WriteBytes(int offset, byte[] data)
    {
        return WriteBytes(offset, data, 0, data.Length);
    }

    public int WriteByteValue(int offset, byte value)
    {
        return WriteByte(offset, value);
    }

    /// <summary>
    /// High byte first: 0x1234 is written as 0x12, 0x34. Only the low 16 bits of value are kept.
    /// </summary>
    public int WriteUInt16BigEndian(int offset, int value)
    {
        WriteByte(offset, (byte)(value >> 8));
        WriteByte(offset + 1, (byte)value);
        return 2;
    }

    /// <summary>
    /// Low byte first, written to source at offset mapped with ToAbsolute: 0x1234 becomes
    /// 0x34, 0x12.
    /// </summary>
    public int WriteUInt16LittleEndian(int offset, int value)
    {
        source.WriteAt(ToAbsolute(offset), (byte)value);
        source.WriteAt(ToAbsolute(offset + 1), (byte)(value >> 8));
        return 2;
    }

    public int WriteUInt16(int offset, int value)
    {
        return WriteUInt16BigEndian(offset, value);
    }

    /// <summary>
    /// Three bytes, most significant first; bits above 24 are dropped.
    /// </summary>
    public int WriteUInt24BigEndian(int offset, int value)
    {
        WriteByte(offset, (byte)(value >> 16));
        WriteByte(offset + 1, (byte)(value >> 8));
        WriteByte(offset + 2, (byte)value);
        return 3;
    }

    /// <summary>
    /// Takes a long so unsigned values up to 0xFFFFFFFF fit; only the low 32 bits are written, high
    /// byte first.
    /// </summary>
    public int WriteUInt32BigEndian(int offset, long value)
    {
        WriteByte(offset, (byte)(value >> 24));
        WriteByte(offset + 1, (byte)(value >> 16));
        WriteByte(offset + 2, (byte)(value >> 8));
        WriteByte(offset + 3, (byte)value);
        return 4;
    }

    /// <summary>
    /// Low byte first, written to source at offset mapped with ToAbsolute.
    /// </summary>
    public int WriteUInt32LittleEndian(int offset, long value)
    {
        source.WriteAt(ToAbsolute(offset), (byte)value);
        source.WriteAt(ToAbsolute(offset + 1), (byte)(value >> 8));
        source.WriteAt(ToAbsolute(offset + 2), (byte)(value >> 16));
        source.WriteAt(ToAbsolute(offset + 3), (byte)(value >> 24));
        return 4;
    }

    public int WriteUInt32(int offset, long value)
    {
        return WriteUInt32BigEndian(offset, value);
    }

    /// <summary>
    /// A negative int widens to a long and its low 32 bits are written as two's complement, e.g. -1
    /// gives FF FF FF FF.
    /// </summary>
    public int WriteInt32(int offset, int value)
    {
        return WriteUInt32(offset, value);
    }

    /// <summary>
    /// Upper 32 bits go first, then the lower 32, giving 8 big-endian bytes.
    /// </summary>
    public int WriteUInt64BigEndian(int offset, long value)
    {
        WriteUInt32BigEndian(offset, (value >> 32) & 0xffffffff);
        WriteUInt32BigEndian(offset + 4, value & 0xffffffff);
        return 8;
    }

    public void WriteFromStream(System.IO.StreamReader reader, int count)
    {
        source.ReadFrom(reader, count);
    }

    public void WriteFromStream(System.IO.StreamReader reader)
    {
        source.ReadFrom(reader);
    }
}
