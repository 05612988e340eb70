/*
 * Computes the Dunn index of a clustering. It is the smallest distance between points in different
 * clusters divided by the largest distance between two points in the same cluster. For example,
 * clusters {0, 1} and {5} give 4 / 1 = 4. Distances come from the injected metric.
 */
using System;
using System.Linq;

internal sealed class DunnIndexCalculator<T> : IMeasurable<T>
{
	private readonly IDistanceMetric<T> metric;

	public DunnIndexCalculator(IDistanceMetric<T> distanceMetric)
	{
		metric = distanceMetric;
	}

	public double Measure(bet<T> clusters)
	{
		if (clusters.apbq() < 2)
		{
			// A ratio between clusters needs at least two, so fewer than two gives NaN.
			return double.NaN;
		}
		double minInter = double.MaxValue;
		double maxIntra = double.MinValue;
		for (int i = 0; i < clusters.apbq(); i++)
		{
			IndexValue<T> cluster = clusters[i];
			int j = 0;
			for (int count = cluster.cdzx(); j < count; j++)
			{
				T point = cluster[j];
				int k = j + 1;
				for (int count2 = cluster.cdzx(); k < count2; k++)
				{
					// Only pairs with k > j are measured, so each pair inside a cluster is
					// measured once.
					maxIntra = Math.Max(maxIntra, GetItems().GetDistance(point, cluster[k]));
				}
				int other = i + 1;
				for (int count3 = clusters.apbq(); other < count3; other++)
				{
					// Only clusters after i are compared, so each pair across clusters is measured
					// once.
					foreach (T item in clusters[other])
					{
						minInter = Math.Min(minInter, GetItems().GetDistance(point, item));
					}
				}
			}
		}
		return minInter / maxIntra;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IDistanceMetric<T> GetItems()
	{
		return metric;
	}
}
