/// <summary>
/// Segment whose start, end and length are kept as separate fields.
/// </summary>
internal sealed class SegmentInfo
{
    internal int Start;
    internal int End;
    internal int Length;
}
