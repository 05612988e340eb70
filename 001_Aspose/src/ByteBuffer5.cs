/*
 * Keeps a window of count bytes starting at offset in a backing array. Append adds at the end;
 * Skip, Slice and ReadInto consume from the front; ReadInt32, ReadInt16, ReadUInt16, CopyTo and
 * WriteTo only read. A buffer built over a caller's array rejects Append, and Trim shrinks the
 * backing array after data has been consumed.
 */
using System;
using System.IO;

internal sealed class ByteBuffer5
{
    private byte[] buffer;
    private int offset;
    private int count;
    private bool readOnly;

    public ByteBuffer5()
        : this(0)
    {
    }

    public ByteBuffer5(int capacity)
    {
        buffer = ((capacity == 0) ? BinaryHelper3.bhln : new byte[capacity]);
    }

    public ByteBuffer5(byte[] data, int start, int length)
    {
        buffer = data;
        offset = start;
        count = length;
        readOnly = true;
    }

    /// <summary>
    /// The result is always at least 512 and strictly more than size: the highest set bit of twice
    /// (256 | size). Example: 300 gives 512, 1000 gives 1024.
    /// </summary>
    private static int GetCapacity(int size)
    {
        return BitOperations.HighestOneBit((256 | size) << 1);
    }

    public void Append(byte[] data, int start, int length)
    {
        if (readOnly)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605671));
        }

        // An empty buffer restarts at offset 0 and keeps its array unless the new data does not
        // fit.
        if (count == 0)
        {
            if (length > buffer.Length)
            {
                int num = GetCapacity(length);
                buffer = new byte[num];
            }

            offset = 0;
        }
        else if (offset + count + length > buffer.Length)
        {
            // When the tail has no room, the live bytes move to a larger array if the computed
            // capacity exceeds the current one; otherwise they slide to the front of the same
            // array.
            int num2 = GetCapacity(count + length);
            if (num2 > buffer.Length)
            {
                byte[] array = new byte[num2];
                Array.Copy(buffer, offset, array, 0, count);
                buffer = array;
            }
            else
            {
                Array.Copy(buffer, offset, buffer, 0, count);
            }

            offset = 0;
        }

        Array.Copy(data, start, buffer, offset + count, length);
        count += length;
    }

    public int GetLength()
    {
        return count;
    }

    public void WriteTo(Stream stream, int length)
    {
        if (length > count)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605833) + length + StringTable.xjd(-301605852) + count);
        }

        // Writes from the front without consuming; count and offset are unchanged.
        stream.Write(buffer, offset, length);
    }

    public void CopyTo(byte[] target, int targetOffset, int length, int skip)
    {
        if (target.Length - targetOffset < length)
        {
            throw new ArgumentException(StringTable.xjd(-301605876) + target.Length + StringTable.xjd(-301605770) + length + StringTable.xjd(-301790749));
        }

        if (count - skip < length)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605813));
        }

        Array.Copy(buffer, offset + skip, target, targetOffset, length);
    }

    internal SegmentStream Slice(int length)
    {
        if (length > count)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605451) + length + StringTable.xjd(-301605852) + count);
        }

        // Consumes length bytes and hands SegmentStream the backing array with the old offset.
        int num = offset;
        count -= length;
        offset += length;
        return new SegmentStream(buffer, num, length);
    }

    public int ReadInt32()
    {
        if (count < 4)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605813));
        }

        // Reads at the current front without advancing it.
        return BinaryHelper3.bhlw(buffer, offset);
    }

    /// <summary>
    /// The bounds check requires position + 2 bytes.
    /// </summary>
    public short ReadInt16(int position)
    {
        if (count < position + 2)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605813));
        }

        return BinaryHelper3.bhlz(buffer, offset + position);
    }

    public int ReadUInt16(int position)
    {
        if (count < position + 2)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605813));
        }

        return BinaryHelper3.bhlx(buffer, offset + position);
    }

    public void Skip(int length)
    {
        if (length > count)
        {
            throw new InvalidOperationException(StringTable.xjd(-301605478) + length + StringTable.xjd(-301605852) + count);
        }

        count -= length;
        offset += length;
    }

    public void ReadInto(byte[] target, int targetOffset, int length, int skip)
    {
        CopyTo(target, targetOffset, length, skip);
        // Consumes the skipped bytes as well as the copied ones.
        Skip(skip + length);
    }

    public byte[] ReadBytes(int length, int skip)
    {
        byte[] array = new byte[length];
        ReadInto(array, 0, length, skip);
        return array;
    }

    public void Trim()
    {
        // With nothing left, the buffer returns to the shared array used by the zero-capacity
        // constructor.
        if (count == 0)
        {
            buffer = BinaryHelper3.bhln;
            offset = 0;
            return;
        }

        int num = GetCapacity(count);
        // Only shrinks: a capacity at or above the current length leaves the array and offset as
        // they are.
        if (num < buffer.Length)
        {
            byte[] array = new byte[num];
            Array.Copy(buffer, offset, array, 0, count);
            buffer = array;
            offset = 0;
        }
    }
}
