/// <summary>
/// Eight int metrics held as public mutable fields, with no behavior.
/// </summary>
internal sealed class MetricsBlock
{
    public int Metric1;
    public int Metric2;
    public int Metric3;
    public int Metric4;
    public int Metric5;
    public int Metric6;
    public int Metric7;
    public int Metric8;
}
