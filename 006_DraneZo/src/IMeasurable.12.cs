/// <summary>
/// Measures a qhk pair of T values and exposes a pair-distance measure for T.
/// </summary>
internal interface IMeasurable<T> {
  IPairDistance<T> GetMeasure();
  double Measure(qhk<T> pair);
}
