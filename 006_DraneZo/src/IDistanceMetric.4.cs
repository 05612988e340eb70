/// <summary>
/// Measures a double distance between two values of T; because T is contravariant, a metric over a
/// base type also serves derived types.
/// </summary>
internal interface IDistanceMetric<in T>
{
    double GetDistance(T first, T other);
}
