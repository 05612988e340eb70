/// <summary>
/// Mutable span over an ih item, with its start and length held as public int fields.
/// </summary>
internal sealed class SpanInfo
{
    public ih Item;
    public int Start;
    public int Length;
}
