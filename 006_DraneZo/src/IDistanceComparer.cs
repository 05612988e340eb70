/// <summary>
/// Compares two iqs items of one T to a double, and exposes its distance measure.
/// </summary>
internal interface IDistanceComparer<T>
{
    IDistanceMeasure<T> GetSource();
    double Compare(iqs<T> first, iqs<T> second);
}
