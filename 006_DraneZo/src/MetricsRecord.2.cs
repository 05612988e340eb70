/// <summary>
/// Ten public int fields, Value0 through Value9, all zero until assigned.
/// </summary>
internal sealed class MetricsRecord
{
    public int Value0;

    public int Value1;

    public int Value2;

    public int Value3;

    public int Value4;

    public int Value5;

    public int Value6;

    public int Value7;

    public int Value8;

    public int Value9;
}
