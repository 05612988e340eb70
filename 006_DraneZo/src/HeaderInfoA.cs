/// <summary>
/// Plain holder of two public int fields and one public long field, with no behavior.
/// </summary>
internal sealed class HeaderInfoA
{
    public int FieldA;
    public int FieldB;
    public long FieldC;
}
