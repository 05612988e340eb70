/// <summary>
/// Seven public numeric fields, a mix of int and long, with no behavior.
/// </summary>
internal sealed class LongRecord
{
    public int Value0;

    public long Value1;

    public int Value2;

    public int Value3;

    public int Value4;

    public long Value5;

    public long Value6;
}
