/// <summary>
/// Plain mutable holder of seven public int and long fields.
/// </summary>
internal sealed class RawBlockInfo
{
    public int kind;
    public long offset;
    public int length;
    public int stride;
    public int padding;
    public long timestamp;
    public long duration;
}
