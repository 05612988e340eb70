/// <summary>
/// Contravariant in T, so a measure over a base type also serves derived types.
/// </summary>
internal interface IDistanceMeasure<in T>
{
    double Measure(T value1, T value2);
}
