using System;

/// <summary>
/// Part of a source stream
/// </summary>
internal abstract class BoundedCursor
{
    /// <summary>
    /// Base stream (full stream)
    /// </summary>
    internal SourceStream source;

    /// <summary>
    /// Start offset of this part
    /// </summary>
    private int partStart;

    /// <summary>
    /// Creates a part of this part
    /// </summary>
    /// <param name="start">start offset</param>
    /// <param name="len">length of the part</param>
    /// <returns>new part</returns>
    public abstract BoundedCursor Subrange(int start, int len);

    /// <summary>
    /// Creates a part of this part
    /// </summary>
    /// <param name="start">start offset</param>
    /// <returns>new part</returns>
    public abstract BoundedCursor Subrange(int start);

    /// <summary>
    /// Represents the length of this part. When this length is equal to
    /// Int32.MaxValue then the part from the offset to the end of stream
    /// is referenced
    /// </summary>
    private int partLength = NoLimit;

    /// <summary>
    /// Create object which defines a part of given stream.
    /// </summary>
    /// <param name="stream">parent stream</param>
    protected BoundedCursor(SourceStream stream)
    {
        // The length is read once here without using the result.
        stream.ekc();
        source = stream;
    }

    /// <summary>
    /// Length value meaning no limit
    /// </summary>
    protected static int NoLimit = 2147483647;

    /// <summary>
    /// Redefine stream portion
    /// </summary>
    /// <param name="start">start offset in parent stream</param>
    /// <param name="len">length of the part</param>
    /// <returns>true, if redefinition is success, otherwise returns false</returns>
    public bool TrySetWindow(int start, int len)
    {
        // The window is checked against capacity, not against the bytes present; start is relative
        // to the current start, so repeated calls move the window forward.
        if ((start + len) > AvailableCapacity() || start < 0 || len < 0)
        {
            return false;
        }
        // The window start accumulates rather than being replaced.
        partStart += start;
        partLength = len;
        return true;
    }

    /// <summary>
    /// Redefine stream portion
    /// </summary>
    /// <param name="start">start offset in parent stream</param>
    /// <returns>true, if redefinition is success, otherwise returns false</returns>
    public bool TrySkip(int start)
    {
        if (start > AvailableCapacity() || start < 0)
        {
            return false;
        }
        partStart += start;
        return true;
    }

    /// <summary>
    /// Bytes available in this part
    /// </summary>
    public int AvailableBytes()
    {
        // ekc is used for the length of data present and ekd for the capacity; the two methods
        // must not be mixed up.
        var parentLen = source.ekc();
        var available = parentLen - partStart;
        var result = Math.Min(available, partLength);
        return result;
    }

    /// <summary>
    /// Capacity available in this part
    /// </summary>
    public int AvailableCapacity()
    {
        var parentLen = source.ekd();
        var available = parentLen - partStart;
        var result = Math.Min(available, partLength);
        return result;
    }

    /// <summary>
    /// Converts an offset in this part to an offset in the parent stream
    /// </summary>
    protected int ToAbsolute(int offset)
    {
        var result = offset + partStart;
        return result;
    }

    /// <summary>
    /// Limits the length so that it stays inside this part
    /// </summary>
    protected int ClampToLimit(int offset, int len)
    {
        // The result can be negative when offset is past the part length.
        var result = Math.Min(len, partLength - offset);
        return result;
    }
}
