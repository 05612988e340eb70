/// <summary>
/// Plain holder of four public int fields and three public long fields, with no behavior.
/// </summary>
internal sealed class HeaderInfoB
{
    public int FieldD;
    public long FieldE;
    public int FieldF;
    public int FieldG;
    public int FieldH;
    public long FieldI;
    public long FieldJ;
}
