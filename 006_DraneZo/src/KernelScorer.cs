/*
 * Scores a cluster level by taking each cluster's centroid, then summing every cross-cluster item
 * distance weighted by the distance between the two clusters' centroids. The sum is multiplied by
 * twice the smallest centroid distance and divided by n(n−1), where n is the total item count.
 * Levels with fewer than two clusters give NaN.
 */
using System;
using System.Collections.Generic;

internal sealed class KernelScorer<T> : IGenericTransform<T>
{
    private readonly CentroidSelector<T> centroidSelector;
    private readonly IDistanceMetric<T> distanceMetric;

    public KernelScorer(IDistanceMetric<T> distanceMetric, CentroidSelector<T> centroidSelector)
    {
        this.centroidSelector = centroidSelector;
        this.distanceMetric = distanceMetric;
    }

    public IDistanceMetric<T> GetData
    {
        get { return distanceMetric; }
    }

    public double ComputeScore(ClusterLevel<T> level)
    {
        if (level.Count() < 2)
        {
            return double.NaN;
        }

        List<T> centroids = new List<T>();
        for (int index = 0; index < level.Count(); index++)
        {
            // Centroids are computed once per cluster so that the pair loop below can reuse them.
            centroids.Add(centroidSelector.Invoke(level[index]));
        }

        int totalCount = 0;
        double weightedSum = 0d;
        double minCentroidDistance = double.MaxValue;
        for (int first = 0; first < level.Count(); first++)
        {
            totalCount += level[first].Size();
            for (int second = first + 1; second < level.Count(); second++)
            {
                double centroidDistance = GetData.GetDistance(centroids[first], centroids[second]);
                minCentroidDistance = Math.Min(minCentroidDistance, centroidDistance);
                for (int firstItem = 0; firstItem < level[first].Size(); firstItem++)
                {
                    for (int secondItem = 0; secondItem < level[second].Size(); secondItem++)
                    {
                        double itemDistance = GetData.GetDistance(level[first][firstItem], level[second][secondItem]);
                        // Example: for two single-item clusters with item distance 3 and centroid
                        // distance 2, weightedSum = 6, the minimum is 2 and n = 2, so the score is
                        // 2·6·2/(2·1) = 12.
                        weightedSum += itemDistance * centroidDistance;
                    }
                }
            }
        }

        return 2d * weightedSum * minCentroidDistance / (totalCount * (totalCount - 1));
    }
}
