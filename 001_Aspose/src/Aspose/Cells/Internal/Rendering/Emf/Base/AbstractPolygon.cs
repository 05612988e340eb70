/*
 * Base for EMF tags with a single point list. write emits the bounds, the point count, and then
 * that many points.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing;

	internal abstract class AbstractPolygon:EMFTag
	{
		private Rectangle bounds;
		private int numberOfPoints;
		private Point[] points;

		/// <summary>
		/// Leaves bounds, count and points at their defaults: an empty rectangle, 0, and null.
		/// </summary>
		protected AbstractPolygon(int id, int version):base(id, version)
		{
		}

		protected AbstractPolygon(int id, int version, Rectangle bounds, int numberOfPoints, Point[] points):base(id, version)
		{
			this.bounds = bounds;
			this.numberOfPoints = numberOfPoints;
			this.points = points;
		}

		public override void  write(int tagID, ByteOrderOutputStream emf)
		{
			emf.writeRECTL(bounds);
			emf.writeDWORD(numberOfPoints);
			// Writes numberOfPoints entries, so points must hold at least that many.
			emf.writePOINTL(numberOfPoints, points);
		}

		protected Rectangle getBounds()
		{
			return bounds;
		}

		protected int getNumberOfPoints()
		{
			return numberOfPoints;
		}

		protected Point[] getPoints()
		{
			return points;
		}
	}
}
