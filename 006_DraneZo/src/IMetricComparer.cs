/// <summary>
/// Gives the distance between two ropes of T and exposes the kernel metric.
/// </summary>
internal interface IMetricComparer<T>
{
  IDistanceMetric<T> Kernel();

  double Distance(Rope<T> first, Rope<T> second);
}
