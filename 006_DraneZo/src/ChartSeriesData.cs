/*
 * Stores a chart series' float width and its list of hpn points in private fields.
 */
using System.Collections.Generic;

internal sealed class ChartSeriesData
{
	private float width;

	private List<hpn> points;
}
