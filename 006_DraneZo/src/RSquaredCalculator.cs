/*
 * Scores a grouping as (total − residual) / total. Residual sums each item's squared distance to
 * its own group's center. Total sums each item's squared distance to the center of all groups
 * joined together. The selector picks the centers and the metric gives the distances.
 */
using System.Collections.Generic;

internal sealed class RSquaredCalculator<T0> : IProjector<T0>
{
	private readonly Selector2<T0> selector;

	private readonly IDistanceMetric<T0> metric;

	public RSquaredCalculator(IDistanceMetric<T0> metric, Selector2<T0> selector)
	{
		this.selector = selector;
		this.metric = metric;
	}

	public IDistanceMetric<T0> GetResult()
	{
		return metric;
	}

	public double Measure(WeightedList<T0> groups)
	{
		// Fewer than two groups gives NaN instead of a score.
		if (groups.Count() < 2)
		{
			return double.NaN;
		}
		Rope<T0> combined = null;
		List<T0> centers = new List<T0>();
		foreach (Rope<T0> group in groups)
		{
			if (combined == null)
			{
				combined = new Rope<T0>(group);
			}
			else
			{
				combined = new Rope<T0>(combined, group, 0d);
			}
			centers.Add(selector(group));
		}
		T0 overallCenter = selector(combined);
		double residual = 0.0;
		double total = 0.0;
		for (int i = 0; i < groups.Count(); i++)
		{
			foreach (T0 item in groups[i])
			{
				double distance = GetResult().Distance(item, centers[i]);
				residual += distance * distance;
				double overallDistance = GetResult().Distance(item, overallCenter);
				total += overallDistance * overallDistance;
			}
		}
		// For example, total 10 and residual 2 give 0.8; a total of 0 gives NaN or negative
		// infinity.
		return (total - residual) / total;
	}
}
