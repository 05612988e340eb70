/// <summary>
/// Exposes a count, a ratio and the index of a metric key.
/// </summary>
interface IMetricSource {
    int GetCount();

    double GetRatio();

    int IndexOf(MetricKey key);
}
