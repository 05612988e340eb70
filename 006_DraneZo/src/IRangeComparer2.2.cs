/// <summary>
/// Compares two weighted series of T0, returning a double, and exposes its distance metric.
/// </summary>
internal interface IRangeComparer2<T0>
{
    IDistanceMetric<T0> GetRange();
    double Compare(WeightedSeries<T0> p0, WeightedSeries<T0> p1);
}
