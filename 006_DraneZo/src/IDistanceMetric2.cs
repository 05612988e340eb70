/// <summary>
/// Gives a double distance between two T values; T is contravariant, so a metric over a base type
/// also serves for derived types.
/// </summary>
internal interface IDistanceMetric2<in T>
{
    double Distance(T first, T second);
}
