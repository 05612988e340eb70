/// <summary>
/// Measures the distance between two values of a contravariant type T as a double.
/// </summary>
internal interface IDistanceMetric<in T>
{
    double Measure(T first, T second);
}
