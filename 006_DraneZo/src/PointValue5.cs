/*
 * Holds one PointF fixed at construction, passing the constants 5 and 31 to Pair6.
 */
using System.Drawing;

internal sealed class PointValue5 : Pair6
{
	private PointF origin;

	public PointValue5(PointF point)
		: base(5, 31)
	{
		origin = point;
	}

	public PointF GetOrigin()
	{
		return origin;
	}
}
