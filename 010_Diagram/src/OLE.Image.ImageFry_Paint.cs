/*
 * Holds a list of data-series segments together with a numeric length.
 */
using System.Collections.Generic;
using System.Xml.XPath;

internal sealed class GeomValue
{
	public readonly List<DataSeriesHolder> segments = new List<DataSeriesHolder>();

	public double length;
}
