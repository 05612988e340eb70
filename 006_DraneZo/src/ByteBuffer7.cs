/*
 * Implements a bounded byte store whose reads, writes, copies, stream transfers and hex dumps all
 * pass through four abstract fetch and store hooks that subclasses supply. Every method shares two
 * counters. Capacity caps where writes may land, and length marks how far valid data reaches, so
 * reads stop at length while writes run up to capacity and push length forward. Bulk transfers
 * move data in chunks of the shared 8192-byte size and leave bounds checks to ReadBytes and
 * WriteBytes.
 */
using System;
using System.IO;
using System.Text;

internal abstract class ByteBuffer7
{
    // Private data

    private int capacity;
    private int length;
    private bool fixedSize;

#pragma warning disable

    private static int bufferSize = 8192;

    public int ReadByte(int position)
    {
        if (position < 0 || position >= length)
        {
            return -1;
        }
        // The mask keeps results in 0..255, apart from the -1 returned for a position outside the
        // data.
        return FetchByte(position) & 0xFF;
    }

    public int ReadBytes(int position, byte[] buffer)
    {
        return ReadBytes(position, buffer, 0, buffer.Length);
    }

    public int ReadBytes(int position, byte[] buffer, int offset, int count)
    {
        if (position < 0 || position >= length)
        {
            return 0;
        }
        // Reads are clipped at length: with length 10, position 7 and count 8, only 3 bytes are
        // fetched and 3 is returned.
        int available = Math.Min(count, length - position);
        return FetchBytes(position, buffer, offset, available);
    }

    protected ByteBuffer7(int initialLength, int maxCapacity, bool isFixedSize)
    {
        // Capacity has to be set before SetLength, which clamps to it; in the other order the
        // initial length would come out as 0.
        capacity = maxCapacity;
        SetLength(initialLength);
        fixedSize = isFixedSize;
    }

    public int GetLength()
    {
        return length;
    }

    public int GetCapacity()
    {
        return capacity;
    }

    public bool HasFixedSize()
    {
        return fixedSize;
    }

    public int SetLength(int newLength)
    {
        length = Math.Min(newLength, capacity);
        return length;
    }

    public void WriteByte(int position, byte value)
    {
        // Writes are checked against capacity, not length, so a write may land past the current
        // end; the bytes between the old length and position then count as data, though nothing
        // here wrote them.
        if (position < 0 || position >= GetCapacity())
        {
            throw new IndexOutOfRangeException(StringDecoder2.GetString(1580472481));
        }
        StoreByte(position, value);
        length = Math.Max(length, position + 1);
    }

    public int WriteBytes(int position, byte[] buffer)
    {
        return WriteBytes(position, buffer, 0, buffer.Length);
    }

    public int WriteBytes(int position, byte[] buffer, int offset, int count)
    {
        if (position < 0 || position >= GetCapacity())
        {
            throw new IndexOutOfRangeException(StringDecoder2.GetString(1580472481));
        }
        // With capacity 100, position 95 and count 10, only 5 bytes are stored and 5 is returned;
        // length grows by what was actually stored.
        int available = Math.Min(count, GetCapacity() - position);
        int written = StoreBytes(position, buffer, offset, available);
        length = Math.Max(length, position + written);
        return written;
    }

    public int CopyTo(ByteBuffer7 target)
    {
        return CopyTo(target, 0, GetLength());
    }

    public int CopyTo(ByteBuffer7 target, int sourceOffset, int count)
    {
        return CopyTo(0, target, sourceOffset, count);
    }

    public int CopyTo(int targetOffset, ByteBuffer7 target, int sourceOffset, int count)
    {
        byte[] buffer = new byte[bufferSize];
        int read;
        int total = 0;
        // Copies in chunks of at most bufferSize; the loop stops when the source runs out, the
        // target is full, or count reaches zero, since a zero chunk reads nothing.
        int chunk = Math.Min(buffer.Length, count);
        while ((read = ReadBytes(total + sourceOffset, buffer, 0, chunk)) > 0)
        {
            int written = target.WriteBytes(total + targetOffset, buffer, 0, read);
            total += written;
            count -= written;
            // A short write, such as the target reaching its capacity, ends the copy; total counts
            // only the bytes the target accepted.
            if (written < read)
            {
                break;
            }
            chunk = Math.Min(buffer.Length, count);
        }
        return total;
    }

    public int WriteTo(StreamWriter writer)
    {
        return WriteTo(writer, 0, GetLength());
    }

    public virtual int WriteTo(StreamWriter writer, int offset, int count)
    {
        // Flushing first sends any text still buffered in the StreamWriter to its stream, so that
        // text comes before the raw bytes written to BaseStream.
        writer.Flush();
        byte[] buffer = new byte[bufferSize];
        int read;
        int total = 0;
        int chunk = Math.Min(buffer.Length, count);
        while ((read = ReadBytes(total + offset, buffer, 0, chunk)) > 0)
        {
            writer.BaseStream.Write(buffer, 0, read);
            total += read;
            chunk = Math.Min(buffer.Length, count - total);
        }
        return total;
    }

    public void ReadFrom(StreamReader reader, int count)
    {
        byte[] buffer = new byte[bufferSize];
        int read;
        int total = 0;
        int chunk = Math.Min(buffer.Length, count);
        // Data always lands from buffer position 0, overwriting what is there. The loop ends when
        // Stream.Read returns 0, either at end of stream or for a zero chunk once count is used
        // up.
        while ((read = reader.BaseStream.Read(buffer, 0, chunk)) > 0)
        {
            // Bytes the buffer has no room for are reported as an IOException rather than dropped.
            if (WriteBytes(total, buffer, 0, read) != read)
            {
                throw new IOException(StringDecoder2.GetString(1580473198));
            }
            total += read;
            count -= read;
            chunk = Math.Min(buffer.Length, count);
        }
    }

    public void ReadFrom(StreamReader reader)
    {
        byte[] buffer = new byte[bufferSize];
        int read;
        int total = 0;
        int chunk = buffer.Length;
        while ((read = reader.BaseStream.Read(buffer, 0, chunk)) > 0)
        {
            if (WriteBytes(total, buffer, 0, read) != read)
            {
                throw new IOException(StringDecoder2.GetString(1580473198));
            }
            total += read;
        }
    }

    public string FormatHex(int offset, int count)
    {
        if (count == -1)
        {
            count = GetLength();
        }
        // Count is clamped to the bytes available from offset, so no read goes past the end.
        count = Math.Min(count, GetLength() - offset);
        StringBuilder builder = new StringBuilder();
        builder.Append(StringDecoder2.GetString(1580473203) + length.ToString() + StringDecoder2.GetString(1580473093) + GetCapacity().ToString() + StringDecoder2.GetString(1580709332));
        if (count > 0)
        {
            builder.Append('\n');
        }
        for (int i = 0; i < count; i++)
        {
            int value = ReadByte(i + offset);
            if (value < 16)
            {
                builder.Append('0');
            }
            builder.Append(string.Format(StringDecoder2.GetString(1580473118), value));
            builder.Append(' ');
            // Breaks the line after every 16th byte: with 20 bytes the break follows index 15, and
            // four bytes go on the second line.
            if (i > 0 && (i + 1) % 16 == 0)
            {
                builder.Append('\n');
            }
        }
        return builder.ToString();
    }

    public string Dump()
    {
        // A count of 0 prints no bytes, so only the length and capacity header is returned.
        return FormatHex(0, 0);
    }

    protected abstract int FetchByte(int position);
    protected abstract int FetchBytes(int position, byte[] buffer, int offset, int count);
    protected abstract void StoreByte(int position, byte value);
    protected abstract int StoreBytes(int position, byte[] buffer, int offset, int count);
    public abstract void Flush();

#pragma warning restore
}
