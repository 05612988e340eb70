/*
 * Holds a fixed int array with a movable position and limit. Put and Get write or read at position
 * and then advance it, and the indexed overloads first jump to the given index. Flip turns the
 * written span into the readable span. Wrap builds a buffer over a caller's array instead of a new
 * one.
 */
using System;
using System.Text;

internal sealed class IntBuffer
{
    private int capacity;

    private int[] data;

    private int position;

    private int limit;

    private IntBuffer(int size)
    {
        // Capacity and limit both start at the array size, and position starts at 0.
        capacity = size;
        limit = size;
        data = new int[size];
    }

    internal static IntBuffer Create(int size)
    {
        return new IntBuffer(size);
    }

    internal int GetPosition()
    {
        return position;
    }

    internal int GetCapacity()
    {
        return capacity;
    }

    internal void Rewind()
    {
        position = 0;
    }

    internal IntBuffer Put(int value)
    {
        // No check against limit; only the array bounds stop a write, with
        // IndexOutOfRangeException.
        data[position++] = value;
        return this;
    }

    internal IntBuffer Put(int[] values)
    {
        PutRange(values, 0, values.Length);
        return this;
    }

    internal IntBuffer Put(int index, int value)
    {
        // The jump persists, so after Put(5, x) the next plain Put writes at index 6.
        position = index;
        Put(value);
        return this;
    }

    internal IntBuffer PutRange(int[] source, int offset, int count)
    {
        Array.Copy(source, offset, data, position, count);
        position += count;
        return this;
    }

    internal IntBuffer Append(IntBuffer other)
    {
        int count = other.GetRemaining();
        Array.Copy(other.data, other.position, data, position, count);

        other.position = other.limit - 1;
        position += count;
        return this;
    }

    internal int Get()
    {
        return data[position++];
    }

    internal int Get(int index)
    {
        // Like the indexed Put, this leaves position at index + 1.
        position = index;
        return Get();
    }

    public IntBuffer GetRange(int[] target, int offset, int count)
    {
        // Fills target[offset] through target[offset + count - 1], reading count values onward
        // from position.
        for (int index = offset; index < offset + count; index++)
        {
            target[index] = Get();
        }

        return this;
    }

    internal void Back()
    {
        position--;
    }

    internal void SetPosition(int index)
    {
        position = index;
    }

    public int GetRemaining()
    {
        return limit - GetPosition() - 1;
    }

    public int GetAvailable()
    {
        return GetRemaining();
    }

    internal void SetLimit(int newLimit)
    {
        limit = newLimit;
        // Keeps position within the new limit; for example, position 8 with SetLimit(5) becomes 5.
        if (position > limit)
        {
            position = limit;
        }
    }

    internal int GetLimit()
    {
        return limit;
    }

    internal void RemoveAt()
    {
        int[] shrunk = new int[capacity - 1];
        Array.Copy(data, 0, shrunk, 0, GetPosition());
        Array.Copy(data, GetPosition(), shrunk, GetPosition() + 1, capacity - GetPosition() + 1);
        position--;
        limit--;
        capacity--;
        data = shrunk;
    }

    internal bool HasRemaining()
    {
        return GetRemaining() > 0;
    }

    public void Flip()
    {
        // After three values are written from 0, limit becomes 3 and position 0, so reads cover
        // exactly what was written.
        limit = position;
        position = 0;
    }

    public static IntBuffer Wrap(int[] values, int offset, int count)
    {
        IntBuffer buffer = new IntBuffer(values.Length);
        // The caller's array becomes the backing store, so writes through the buffer change it,
        // while capacity stays the whole array length whatever the offset.
        buffer.data = values;
        buffer.position = offset;
        buffer.limit = offset + count;
        return buffer;
    }

    public int[] GetData()
    {
        // Returns the backing array itself, including slots outside position and limit.
        return data;
    }

    public override string ToString()
    {
        int[] remaining = new int[GetRemaining()];
        Array.Copy(data, GetPosition(), remaining, 0, remaining.Length);
        StringBuilder builder = new StringBuilder();
        // Joins every element of the backing array with a table string, not just the span between
        // position and limit.
        for (int index = 0; index < data.Length; index++)
        {
            builder.Append(data[index]);
            if (index != data.Length - 1)
            {
                builder.Append(StringTable5.Lookup(-844758424));
            }
        }

        return builder.ToString();
    }
}
