/// <summary>
/// Measures the distance between two values; because the interface is contravariant in T0, a metric
/// written for a base type also serves derived types.
/// </summary>
internal interface IDistanceMetric<in T0>
{
    double Measure(T0 first, T0 second);
}
