/// <summary>
/// Getters for label, ratio, threshold, count, capacity and version, plus a Matches test on a
/// double.
/// </summary>
internal interface IMetricsProvider2
{
    string GetLabel();

    float GetRatio();

    float GetThreshold();

    int GetCount();

    int GetCapacity();

    int GetVersion();

    bool Matches(double p0);
}
