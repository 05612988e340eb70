/// <summary>
/// Scores a series set of T0 as a double and exposes its distance metric.
/// </summary>
internal interface IRangeScorer<T0>
{
    IDistanceMetric<T0> GetRange();
    double Score(SeriesSet<T0> p0);
}
