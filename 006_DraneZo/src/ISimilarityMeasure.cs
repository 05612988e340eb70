/// <summary>
/// Measures two hot items of T0 and exposes its distance measure.
/// </summary>
internal interface ISimilarityMeasure<T0> {
    IDistanceMeasure<T0> GetDistance();
    double Measure(hot<T0> first, hot<T0> second);
}
