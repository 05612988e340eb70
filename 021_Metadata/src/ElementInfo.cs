/// <summary>
/// Location and size of an element read from a block.
/// </summary>
internal class ElementInfo
{
    private BlockReader source;
    private long offset;
    private int length;
    private int flags;

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementInfo"/> class.
    /// </summary>
    /// <param name="source">The reader the element comes from.</param>
    /// <param name="offset">Element offset.</param>
    /// <param name="length">Element length.</param>
    /// <param name="flags">Element flags.</param>
    internal ElementInfo(BlockReader source, long offset, int length, int flags)
    {
        // Values are stored as given, without checks.
        this.source = source;
        this.offset = offset;
        this.length = length;
        this.flags = flags;
    }

    internal BlockReader GetSource()
    {
        return source;
    }

    internal long GetOffset()
    {
        return offset;
    }

    internal int GetLength()
    {
        return length;
    }

    internal int GetFlags()
    {
        return flags;
    }

    /// <summary>
    /// The offset is ignored; the result is the length plus a fixed 15, so a length of 10 gives 25.
    /// </summary>
    internal int ComputeEnd()
    {
        return GetLength() + 15;
    }
}
