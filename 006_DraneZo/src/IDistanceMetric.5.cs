/// <summary>
/// Contravariant contract that returns a double distance between two T0 values.
/// </summary>
internal interface IDistanceMetric<in T0>
{
    double GetDistance(T0 p0, T0 p1);
}
