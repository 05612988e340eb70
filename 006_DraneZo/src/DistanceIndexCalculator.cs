/*
 * Scores a clustering that has more than one cluster. It relates the largest distance between
 * cluster centroids and the total distance of all points to the overall centroid to the total
 * distance of the points to their own centroids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class DistanceIndexCalculator<T0> : IGenericTransform<T0>
{
    private readonly CentroidSelector<T0> centroidSelector;
    private readonly IDistanceMetric<T0> metric;
    public DistanceIndexCalculator(IDistanceMetric<T0> metric, CentroidSelector<T0> keySelector)
    {
        centroidSelector = keySelector;
        this.metric = metric;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T0> GetData()
    {
        return metric;
    }

    public double ComputeScore(ClusterLevel<T0> ms)
    {
        // Fewer than two clusters give no centroid pairs, so the score is NaN.
        if (ms.ekma() < 2)
        {
            return double.NaN;
        }

        var cs = new List<T0>();

        Cluster<T0> norm = null;
        // cs is filled in enumeration order and read back by index, so ms[i] must be the i-th
        // cluster enumerated. norm ends up as all clusters merged.
        foreach (Cluster<T0> curr in ms)
        {
            if (norm == null)
            {
                norm = new Cluster<T0>(curr);
            }
            else
            {
                norm = new Cluster<T0>(norm, curr, 0d);
            }

            cs.Add(centroidSelector(curr));
        }

        var center = centroidSelector(norm);

        double r = double.MinValue, rNorm = 0, rDenom = 0;

        for (int i1 = 0; i1 < ms.ekma(); i1++)
        {
            foreach (var data in ms[i1])
            {
                rDenom += GetData().GetDistance(data, cs[i1]);
                rNorm += GetData().GetDistance(data, center);
            }

            for (int i2 = i1 + 1; i2 < ms.ekma(); i2++)
            {
                r = Math.Max(r, GetData().GetDistance(cs[i1], cs[i2]));
            }
        }

        // For example, 2 clusters with r 4, rNorm 10 and rDenom 5 give 4 * 10 / (2 * 5) = 4. An
        // rDenom of 0 gives infinity, or NaN when the numerator is also 0.
        return r * rNorm / (ms.ekma() * rDenom);
    }
}
