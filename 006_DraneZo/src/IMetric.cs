/// <summary>
/// Measures a double between two metric points of T and creates an order comparer.
/// </summary>
interface IMetric<T> {
  IOrderComparer<T> CreateIterator();
  double Measure(MetricPoint<T> first, MetricPoint<T> second);
}
