/// <summary>
/// Sealed class of ten public integer fields. As a reference type it is shared, not copied, when
/// passed around.
/// </summary>
internal sealed class MetricsSet
{
    public int Metric0;
    public int Metric1;
    public int Metric2;
    public int Metric3;
    public int Metric4;
    public int Metric5;
    public int Metric6;
    public int Metric7;
    public int Metric8;
    public int Metric9;
}
