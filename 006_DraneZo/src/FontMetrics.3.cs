/// <summary>
/// Mutable record of an integer Id, a Name and a Description, and fifteen integer fields Value1 to
/// Value15. Every field defaults to zero or null.
/// </summary>
internal sealed class FontMetrics
{
    public int Id;
    public string Name;
    public string Description;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
    public int Value8;
    public int Value9;
    public int Value10;
    public int Value11;
    public int Value12;
    public int Value13;
    public int Value14;
    public int Value15;
}
