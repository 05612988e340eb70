/// <summary>
/// Reports a count and a scale, and measures a MetricsRequest as an integer.
/// </summary>
internal interface IMetricsSource2
{
    int GetCount();
    double GetScale();
    int Measure(MetricsRequest request);
}
