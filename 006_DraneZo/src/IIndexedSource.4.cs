/// <summary>
/// Indexed source that offers metrics, a validity check and a way to combine tokens.
/// </summary>
internal interface IIndexedSource {
    int GetIndex();
    IMetricProvider GetMetrics();
    xda Combine(xda[] tokens, tly fontSource);
    bool IsValid();
}
