/*
 * Tracks a readable window over a ByteBuffer7: offset marks where the window starts in the source
 * and limit caps its length. The TrySkip methods move the start forward, and the two-argument form
 * also sets a new length. Remaining and Capacity measure what is left against the source's length
 * and capacity.
 */
using System;

internal abstract class ReadLimitTracker
{
    protected static int MaxLength = int.MaxValue;

    internal ByteBuffer7 source;
    private int offset;
    private int limit = MaxLength;

    protected ReadLimitTracker(ByteBuffer7 source)
    {
        source.GetLength();
        this.source = source;
    }

    public abstract ReadLimitTracker Skip(int count, int length);

    public abstract ReadLimitTracker Skip(int count);

    public bool TrySkip(int count, int length)
    {
        // Example: with capacity 100, offset 0 and no limit, TrySkip(10, 20) passes since 30 <=
        // 100, leaving offset 10, limit 20 and Capacity 20. Negative arguments fail and leave the
        // state unchanged.
        if (count + length > Capacity() || count < 0 || length < 0)
        {
            return false;
        }
        offset += count;
        limit = length;
        return true;
    }

    public bool TrySkip(int count)
    {
        // Moves the start but keeps the current limit.
        if (count > Capacity() || count < 0)
        {
            return false;
        }
        offset += count;
        return true;
    }

    public int Remaining()
    {
        return Math.Min(source.GetLength() - offset, limit);
    }

    public int Capacity()
    {
        return Math.Min(source.GetCapacity() - offset, limit);
    }

    protected int ToAbsolute(int position)
    {
        // Converts a window-relative position into a position in the source.
        return position + offset;
    }

    protected int ClampLength(int position, int length)
    {
        // Example: with limit 20, position 15 and length 10, the result is 5.
        return Math.Min(length, limit - position);
    }
}
