/// <summary>
/// Measures a weighted list of T0 as a double and exposes a distance metric as its result.
/// </summary>
internal interface IProjector<T0>
{
    IDistanceMetric<T0> GetResult();

    double Measure(WeightedList<T0> items);
}
