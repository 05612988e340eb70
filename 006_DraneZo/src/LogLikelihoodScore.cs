/*
 * Scores a clustering level from the squared distances of items to their cluster centroids. The
 * sum is scaled by total cluster weight and penalized by the cluster count; fewer than two
 * clusters give NaN.
 */
using System;
using System.Collections.Generic;

internal sealed class LogLikelihoodScore<T> : IGenericTransform<T>
{
	private readonly CentroidSelector<T> centroidSelector;

	private readonly IDistanceMetric<T> metric;

	public LogLikelihoodScore(IDistanceMetric<T> metric, CentroidSelector<T> centroidSelector)
	{
		this.centroidSelector = centroidSelector;
		this.metric = metric;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public IDistanceMetric<T> GetData()
	{
		return this.metric;
	}

	public double ComputeScore(ClusterLevel<T> level)
	{
		if (level.GetCount() < 2)
		{
			return double.NaN;
		}
		List<T> list = new List<T>();
		double num = 0.0;
		foreach (Cluster<T> cluster in level)
		{
			num += cluster.GetWeight();
			list.Add(this.centroidSelector(cluster));
		}
		double num2 = 0.0;
		for (int i = 0; i < level.GetCount(); i++)
		{
			// Enumerating the level and indexing level[i] must visit clusters in the same order
			// for list[i] to be cluster i's centroid.
			foreach (T item in level[i])
			{
				double num3 = this.GetData().GetDistance(item, list[i]);
				num2 += num3 * num3;
			}
		}
		// The score is -(log2(sqrt(SSE/W^2)) + ln k); for example, SSE 100, W 10 and k 2 give
		// -0.693.
		return -(Math.Log(Math.Sqrt(num2 / (num * num)), 2.0) + Math.Log((double)level.GetCount()));
	}
}
