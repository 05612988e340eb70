/*
 * Scores a clustering by summing, over every pair of clusters, each cross-cluster member distance
 * times the distance between the two clusters' representatives, then scaling by the smallest
 * representative distance.
 */
using System;
using System.Collections.Generic;

internal sealed class PairwiseMetric<T> : IProjector<T>
{
	private readonly Selector2<T> selector;

	private readonly IDistanceMetric<T> metric;

	public PairwiseMetric(IDistanceMetric<T> metric, Selector2<T> selector)
	{
		this.selector = selector;
		this.metric = metric;
	}

	public IDistanceMetric<T> GetResult()
	{
		return metric;
	}

	public double Measure(WeightedList<T> clusters)
	{
		// Fewer than two clusters have no pairs, so the result is NaN.
		if (clusters.Count() < 2)
		{
			return double.NaN;
		}
		List<T> representatives = new List<T>();
		for (int i = 0; i < clusters.Count(); i++)
		{
			representatives.Add(selector(clusters[i]));
		}
		int total = 0;
		double sum = 0.0;
		double minimum = double.MaxValue;
		for (int j = 0; j < clusters.Count(); j++)
		{
			total += clusters[j].Size();
			for (int k = j + 1; k < clusters.Count(); k++)
			{
				double between = GetResult().Distance(representatives[j], representatives[k]);
				minimum = Math.Min(minimum, between);
				for (int l = 0; l < clusters[j].Size(); l++)
				{
					for (int m = 0; m < clusters[k].Size(); m++)
					{
						double distance = GetResult().Distance(clusters[j][l], clusters[k][m]);
						sum += distance * between;
					}
				}
			}
		}
		// Example: two singleton clusters, representative distance 3 and member distance 2, give
		// sum 6, minimum 3 and total 2, so 2·6·3/(2·1) = 18.
		return 2.0 * sum * minimum / (double)(total * (total - 1));
	}
}
