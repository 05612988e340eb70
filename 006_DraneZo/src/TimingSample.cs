/// <summary>
/// Mutable timing record holding ordinal, offset, length, flags, depth, timestamp and duration.
/// </summary>
internal sealed class TimingSample
{
    public int Ordinal;

    public long Offset;

    public int Length;

    public int Flags;

    public int Depth;

    public long Timestamp;

    public long Duration;
}
