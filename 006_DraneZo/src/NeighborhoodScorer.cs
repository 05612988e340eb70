using System;
using System.Collections.Generic;

internal sealed class NeighborhoodScorer<T> : IProjector<T>
{
    private readonly Selector2<T> selector;
    private double bandwidth;
    private readonly IDistanceMetric<T> metric;

    public NeighborhoodScorer(IDistanceMetric<T> metric, Selector2<T> selector)
    {
        this.selector = selector;
        SetBandwidth(2d);
        this.metric = metric;
    }

    public double GetBandwidth()
    {
        return bandwidth;
    }

    public void SetBandwidth(double value)
    {
        bandwidth = value;
    }

    public IDistanceMetric<T> GetResult()
    {
        return metric;
    }

    /// <summary>
    /// Returns the negated mean, over clusters, of the largest (spread i + spread j) / centre
    /// distance. Fewer than two clusters gives NaN.
    /// </summary>
    public double Measure(WeightedList<T> clusters)
    {
        if (clusters.Count() < 2)
        {
            return double.NaN;
        }

        List<T> centers = new List<T>();
        List<double> spreads = new List<double>();
        for (int i = 0; i < clusters.Count(); i++)
        {
            T center = selector.Invoke(clusters[i]);
            centers.Add(center);
            spreads.Add(AverageDistance(clusters[i], center));
        }

        double total = 0d;
        for (int i = 0; i < clusters.Count(); i++)
        {
            // Any pair whose score is NaN is ignored by Math.Max here, unless every pair is NaN.
            double worst = double.MinValue;
            for (int j = 0; j < clusters.Count(); j++)
            {
                if (j != i)
                {
                    // Identical centres give a distance of 0, and the division then gives infinity
                    // or NaN.
                    worst = Math.Max(worst, (spreads[i] + spreads[j]) / GetResult().Distance(centers[i], centers[j]));
                }
            }

            total += worst;
        }

        return -total / clusters.Count();
    }

    private double AverageDistance(Rope<T> cluster, T center)
    {
        // Singleton or empty clusters have a NaN spread.
        if (cluster.GetCount() < 2)
        {
            return double.NaN;
        }

        double sum = 0d;
        foreach (T item in cluster)
        {
            sum += GetResult().Distance(item, center);
        }

        return sum / cluster.GetCount();
    }
}
