/*
 * Computes a Dunn-style score for a clustering. The score is the smallest distance between points
 * in different clusters divided by the largest distance between two points in the same cluster.
 * Every distance comes from the injected measure, which CreateAccumulator hands back unchanged.
 */
using System;

internal sealed class DunnIndex<T> : IAggregator<T>
{
  private readonly IDistanceMeasure<T> distanceMeasure;

  public DunnIndex(IDistanceMeasure<T> distanceMeasure)
  {
    this.distanceMeasure = distanceMeasure;
  }

  public IDistanceMeasure<T> CreateAccumulator()
  {
    return this.distanceMeasure;
  }

  public double Measure(Clusters<T> value)
  {
    // With fewer than two clusters there is no distance between clusters, so the result is NaN.
    if (value.bjhd() < 2)
      return double.NaN;
    double num1 = double.MaxValue;
    double num2 = double.MinValue;
    for (int index1 = 0; index1 < value.bjhd(); ++index1)
    {
      Cluster<T> cluster = value[index1];
      for (int index2 = 0; index2 < cluster.gsfq(); ++index2)
      {
        T point = cluster[index2];
        // Each unordered pair inside a cluster is measured once, because the inner loop starts
        // after index2.
        for (int index3 = index2 + 1; index3 < cluster.gsfq(); ++index3)
          num2 = Math.Max(num2, (double) this.CreateAccumulator().__n4aef575ceda511dc99669474(point, cluster[index3]));
        // Only later clusters are scanned, so each pair of points from different clusters is
        // measured exactly once.
        for (int index4 = index1 + 1; index4 < value.bjhd(); ++index4)
        {
          foreach (T other in value[index4])
            num1 = Math.Min(num1, (double) this.CreateAccumulator().__n4aef575ceda511dc99669474(point, other));
        }
      }
    }
    // For example, a smallest cross-cluster distance of 4 and a largest within-cluster distance of
    // 2 give 2. If no cluster has two points, num2 stays at double.MinValue and the result is a
    // negative value near zero.
    return num1 / num2;
  }
}
