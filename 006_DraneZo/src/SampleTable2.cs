/*
 * Wraps a map from integer keys to value series and returns only the series stored under key 1230,
 * or null when that key is absent.
 */
using System.Collections.Generic;

internal sealed class SampleTable2
{
	private Dictionary<int, List<double>> series = new Dictionary<int, List<double>>();

	internal SampleTable2(Dictionary<int, List<double>> series)
	{
		this.series = series;
	}

	internal List<double> GetSeries()
	{
		List<double> values = null;
		series.TryGetValue(1230, out values);
		return values;
	}
}
