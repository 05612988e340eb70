/*
 * Measures the distance between two clusters as the smallest pairwise distance between their items
 * under the wrapped metric; if either cluster is empty, the result stays double.MaxValue.
 */
using System.Runtime.CompilerServices;

internal sealed class SetDistanceCalculator<T0> : IDistanceMetric2<T0>
{
	private readonly IDistanceMetric<T0> metric;

	[SpecialName]
	public IDistanceMetric<T0> GetGraph()
	{
		return metric;
	}

	public SetDistanceCalculator(IDistanceMetric<T0> metric)
	{
		this.metric = metric;
	}

	public double Distance(Cluster<T0> first, Cluster<T0> second)
	{
		double result = double.MaxValue;
		foreach (T0 item in first)
		{
			foreach (T0 item2 in second)
			{
				double num = GetGraph().GetDistance(item, item2);
				if (num < result)
				{
					result = num;
				}
			}
		}
		return result;
	}
}
