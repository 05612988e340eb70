/*
 * Polyline counterpart of AbstractPolyPolygon that adds nothing and forwards every constructor
 * argument to the base.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing;

	internal abstract class AbstractPolyPolyline:AbstractPolyPolygon
	{
		protected AbstractPolyPolyline(int id, int version, Rectangle bounds, int[] numberOfPoints, Point[][] points)
			:base(id, version, bounds, numberOfPoints, points)
		{
		}
	}
}
