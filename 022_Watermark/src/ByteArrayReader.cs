/*
 * Byte-array stream whose constructors set up one of three buffers: a growable writable one, a
 * fixed view of a whole array, or a fixed window into part of an array. position, length and
 * capacity are absolute offsets into buffer, and origin marks where the data starts.
 */
using System;

internal sealed partial class ByteArrayReader : StreamWrapperBase, IDisposable
{
    private byte[] buffer;
    private int origin;
    private int position;
    private int length;
    private int capacity;
    private bool expandable;
    private bool writable;
    private bool isOpen;
    private bool exposable;

    public ByteArrayReader(int capacity)
    {
        // Zero is allowed and gives an empty buffer that can still grow, because expandable is
        // set.
        if (capacity < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        buffer = new byte[capacity];
        this.capacity = capacity;
        expandable = true;
        writable = true;
        origin = 0;
        isOpen = true;
    }

    public ByteArrayReader(byte[] buffer, bool writable)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        // The array is stored as given, not copied, and expandable stays false, so the size is
        // fixed at buffer.Length.
        this.buffer = buffer;
        length = capacity = buffer.Length;
        this.writable = writable;
        origin = 0;
        isOpen = true;
    }

    public ByteArrayReader(byte[] buffer, int index, int count, bool writable)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        // The check is written as a subtraction so that index plus count cannot overflow; for a
        // 10-byte array, index 4 allows a count of up to 6.
        if (buffer.Length - index < count)
        {
            throw new ArgumentException();
        }
        this.buffer = buffer;
        origin = position = index;
        // length and capacity are end offsets, not counts: index 4 with count 6 gives origin and
        // position 4, and length 10.
        length = capacity = index + count;
        this.writable = writable;
        expandable = false;
        isOpen = true;
    }
}
