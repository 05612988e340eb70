/*
 * Scores a clustering as the negated ratio of two values: the summed squared distance from each
 * item to its cluster's centroid, and the summed fsfo() of all clusters times the smallest squared
 * distance between any two centroids.
 */
using System;
using System.Collections.Generic;

internal sealed class ClusterIndex<T> : IGenericTransform<T>
{
    private readonly CentroidSelector<T> centroidSelector;
    private readonly IDistanceMetric<T> distanceMetric;
    public ClusterIndex(IDistanceMetric<T> func, CentroidSelector<T> center)
    {
        centroidSelector = center;
        distanceMetric = func;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T> GetData()
    {
        return distanceMetric;
    }
    public double ComputeScore(ClusterLevel<T> clusters)
    {
        // Below two clusters there is no centroid pair to compare, so the score is NaN.
        if (clusters.ekma() < 2)
        {
            return double.NaN;
        }

        // Centroids are computed once up front so that list[i] lines up with clusters[i] in the
        // loop below.
        List<T> list = new List<T>();
        foreach (Cluster<T> item2 in clusters)
        {
            list.Add(centroidSelector.Invoke(item2));
        }

        int num2 = 0;
        double num5 = 0.0;
        double minDistance = double.MaxValue;
        for (int i = 0; i < clusters.ekma(); i++)
        {
            num2 += clusters[i].fsfo();
            foreach (T item3 in clusters[i])
            {
                double num3 = GetData().GetDistance(item3, list[i]);
                num5 += num3 * num3;
            }

            for (int j = i + 1; j < clusters.ekma(); j++)
            {
                double num4 = GetData().GetDistance(list[i], list[j]);
                minDistance = Math.Min(minDistance, num4 * num4);
            }
        }

        // Example: fsfo() totalling 4, squared item distances summing to 18 and a nearest centroid
        // pair 3 apart (squared 9) give -18 / (4 * 9) = -0.5.
        return -num5 / (num2 * minDistance);
    }
}
