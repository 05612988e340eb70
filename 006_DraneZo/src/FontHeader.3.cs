/// <summary>
/// Plain mutable record of seven numeric fields, four int and three long.
/// </summary>
internal sealed class FontHeader
{
    public int Int1;
    public long Long1;
    public int Int2;
    public int Int3;
    public int Int4;
    public long Long2;
    public long Long3;
}
