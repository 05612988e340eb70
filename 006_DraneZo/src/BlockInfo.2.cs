/// <summary>
/// Extends SpanInfo with a width, a height and an integer offset array; these stay zero or null
/// until assigned.
/// </summary>
internal sealed class BlockInfo : SpanInfo
{
    public global::System.Int32 Width;
    public global::System.Int32 Height;
    public global::System.Int32[] Offsets;
}
