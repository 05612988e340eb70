/*
 * Holds an optional ResultBundle header, null until set, and a list of SeriesItem entries.
 */
using System.Collections.Generic;

internal sealed class ChartDataSource2
{
	public ResultBundle Header = null;

	public List<SeriesItem> Items = new List<SeriesItem>();
}
