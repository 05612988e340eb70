/// <summary>
/// Eight public int fields, Value0 through Value7, each zero until assigned.
/// </summary>
internal sealed class IntRecord
{
    public int Value0;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
}
