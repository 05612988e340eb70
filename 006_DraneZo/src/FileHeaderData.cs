/// <summary>
/// Plain mutable record of twelve numeric header fields, seven int and five long, with no behaviour
/// of its own.
/// </summary>
internal sealed class FileHeaderData
{
    public int Int1;
    public long Long1;
    public int Int2;
    public int Int3;
    public long Long2;
    public long Long3;
    public int Int4;
    public int Int5;
    public int Int6;
    public long Long4;
    public int Int7;
    public long Long5;
}
