/*
 * Scores a clustering from distances and needs at least two clusters, returning NaN otherwise. It
 * takes one centroid per cluster, plus one for all items joined through Rope. The result is the
 * largest distance between any two centroids, times the summed item-to-overall distance, divided
 * by the cluster count times the summed item-to-own-centroid distance.
 */
using System.Collections.Generic;

internal sealed class DunnIndexCalculator<T0> : IProjector<T0>
{
	private readonly Selector2<T0> featureSelector;

	private readonly IDistanceMetric<T0> distanceMetric;

	public DunnIndexCalculator(IDistanceMetric<T0> distanceMetric, Selector2<T0> getFeature)
	{
		featureSelector = getFeature;
		this.distanceMetric = distanceMetric;
	}

	public IDistanceMetric<T0> GetResult()
	{
		return distanceMetric;
	}

	public double Measure(WeightedList<T0> clusters)
	{
		if (clusters.Count() < 2)
		{
			return double.NaN;
		}
		List<T0> centroids = new List<T0>();
		Rope<T0> combined = null;
		foreach (Rope<T0> cluster in clusters)
		{
			Rope<T0> next;
			if (combined != null)
			{
				next = new Rope<T0>(combined, cluster, 0.0);
			}
			else
			{
				next = new Rope<T0>(cluster);
			}
			combined = next;
			centroids.Add(featureSelector.Invoke(cluster));
		}
		T0 overall = featureSelector.Invoke(combined);
		double outer = 0.0;
		double inner = 0.0;
		double maxSeparation = double.MinValue;
		for (int i = 0; i < clusters.Count(); i++)
		{
			foreach (T0 item in clusters[i])
			{
				inner += GetResult().Distance(item, centroids[i]);
				outer += GetResult().Distance(item, overall);
			}
			for (int j = i + 1; j < clusters.Count(); j++)
			{
				maxSeparation = System.Math.Max(maxSeparation, GetResult().Distance(centroids[i], centroids[j]));
			}
		}
		// Example: two clusters with centroids 4 apart, outer 10 and inner 5 give 4*10/(2*5) = 4.
		// An inner sum of 0 yields an infinite or NaN double.
		return maxSeparation * outer / (clusters.Count() * inner);
	}
}
