/// <summary>
/// Span of long values given by a start and a size rather than an end.
/// </summary>
internal struct LongRange
{
    public long Start;
    public long Size;
}
