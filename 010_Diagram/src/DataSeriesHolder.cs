/*
 * Pairs a caller-filled list of Point2D2 items with one Scale value.
 */
using System.Collections.Generic;

internal sealed class DataSeriesHolder
{
	public double Scale;

	public readonly System.Collections.Generic.List<Point2D2> Items = new List<Point2D2>();
}
