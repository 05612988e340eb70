/*
 * Keeps a char array with a movable position and a limit, read and written one char at a time or
 * in runs. Reads and appends advance the position with no check against limit, only the array's
 * own bounds. Slices share the parent's array, so a write through one shows in the other.
 * DeleteCurrent drops the char just before the position by shifting the rest left.
 */
using System;

internal sealed class CharBuffer2 : ITextSource
{
    private int baseOffset;

    private char[] buffer;
    private int position;
    private int limit;

    /// <summary>
    /// capacity sets the array size, the limit and baseOffset alike, so a new buffer counts every
    /// slot as remaining.
    /// </summary>
    private CharBuffer2(int capacity)
    {
        baseOffset = capacity;
        limit = capacity;

        buffer = new char[capacity];
        position = 0;
    }

    internal static CharBuffer2 Create(int capacity)
    {
        return new CharBuffer2(capacity);
    }

    internal int GetPosition()
    {
        return position;
    }

    internal void SetPosition(int value)
    {
        position = value;
    }

    internal int GetBaseOffset()
    {
        return baseOffset;
    }

    internal void Rewind()
    {
        position = 0;
    }

    internal void Append(char value)
    {
        buffer[position++] = value;
    }

    internal void Append(int index, char value)
    {
        position = index;
        Append(value);
    }

    internal void Append(char[] source, int start, int count)
    {
        Array.Copy(source, start, buffer, position, count);
        position += count;
    }

    internal void Append(CharBuffer2 other)
    {
        int count = other.GetRemaining();

        Array.Copy(other.buffer, other.position, buffer, position, count);

        other.position = other.limit - 1;
        position += count;
    }

    internal char Read()
    {
        return buffer[position++];
    }

    internal char Read(int index)
    {
        position = index;
        return Read();
    }

    internal void Unread()
    {
        position--;
    }

    public int GetRemaining()
    {
        return limit - GetPosition();
    }

    public int GetRemainingCount()
    {
        return GetRemaining();
    }

    public char SkipAndGet(int count)
    {
        position += count;
        return buffer[position];
    }

    public ITextSource Slice(int start, int end)
    {
        return CreateSlice(start, end);
    }

    internal CharBuffer2 CreateSlice(int start, int end)
    {
        // Example: with position 10, Slice(2, 5) gives a view on the same array with position 12
        // and limit 15; the array this constructor allocates is replaced at once.
        CharBuffer2 slice = new CharBuffer2(baseOffset);

        slice.buffer = buffer;
        slice.position = GetPosition() + start;
        slice.limit = GetPosition() + end;

        return slice;
    }

    internal void SetLimit(int value)
    {
        limit = value;

        if (position > limit)
        {
            position = limit;
        }
    }

    internal int GetLimit()
    {
        return limit;
    }

    internal void DeleteCurrent()
    {
        // Example: "abcd" with position 2 and limit 4 becomes "acdd" with position 1 and limit 3;
        // the last slot keeps its old char.
        char[] remaining = new char[GetRemaining()];

        Array.Copy(buffer, GetPosition(), remaining, 0, remaining.Length);
        position--;

        Array.Copy(remaining, 0, buffer, GetPosition(), remaining.Length);
        limit--;

        baseOffset--;
    }

    internal bool HasRemaining()
    {
        return GetRemaining() > 0;
    }

    public string ToText()
    {
        // Converts the whole array, ignoring position and limit.
        return new String(buffer);
    }

    public override string ToString()
    {
        return ToText();
    }
}
