/// <summary>
/// Metric that returns a double distance between two values; because T is contravariant, a metric
/// for a base type can be used where one for a derived type is expected.
/// </summary>
internal interface IDistanceMetric<in T>
{
    double Distance(T first, T second);
}
