/// <summary>
/// Contravariant double-valued distance between two T values, so it also serves derived types.
/// </summary>
internal interface IDistanceMeasure<in T> {
    double Distance(T first, T second);
}
