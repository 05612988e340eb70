/// <summary>
/// Generic contract returning a double measure between two values; T is contravariant, so a measure
/// written for a base type also serves its derived types.
/// </summary>
internal interface IDistanceMeasure<in T>
{
    double Measure(T first, T second);
}
