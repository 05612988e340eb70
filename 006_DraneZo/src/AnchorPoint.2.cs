/*
 * Stores a point at construction and returns it unchanged on request.
 */
using System.Drawing;

internal sealed class AnchorPoint : ISelectable2
{
	private PointF point;

	public AnchorPoint(PointF point)
		: base(5, 31)
	{
		this.point = point;
	}

	public PointF GetPoint()
	{
		return point;
	}
}
