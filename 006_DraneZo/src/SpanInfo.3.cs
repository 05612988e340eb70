/// <summary>
/// Span record holding start and end lines, a long offset, a length and an index array.
/// </summary>
internal sealed class SpanInfo
{
    public int StartLine;
    public int EndLine;
    public long Offset;
    public int Length;
    public int[] Indexes;
}
