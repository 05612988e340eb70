/// <summary>
/// Measures a double distance between two ghs values and exposes its metric source.
/// </summary>
internal interface IDistanceCalculator<T>
{
    IDistanceMetric<T> GetSource();
    double Distance(ghs<T> first, ghs<T> second);
}
