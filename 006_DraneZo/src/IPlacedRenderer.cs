/*
 * Metrics and size holder that places an item at a location with a size.
 */
using System.Drawing;

internal interface IPlacedRenderer : IMetrics, ISizeHolder
{
	void Place(IPlacedItem item, PointF location, SizeF size);
}
