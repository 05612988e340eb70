/// <summary>
/// Exposes width, height, ascent and descent metrics, a short metric, a name and an
/// IIdentifierSource.
/// </summary>
internal interface IMetricsSource
{
    short GetShortMetric();

    int GetWidthMetric();

    int GetHeightMetric();

    string GetMetricName();

    int GetAscentMetric();

    int GetDescentMetric();

    IIdentifierSource GetMetricData();
}
