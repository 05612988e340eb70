/// <summary>
/// Two field-only data holders: one for image block dimensions, offset, count and indices, one for
/// a table record's run dimensions and values.
/// </summary>
internal sealed class ImageBlockInfo
{
    public int Width;
    public int Height;
    public long Offset;
    public int Count;
    public int[] Indices;
}

internal sealed class IndexedRunData : TableRecord
{
    public int RunWidth;
    public int RunHeight;
    public int[] RunValues;
}
