/*
 * Base for EMF tags holding several point lists: numberOfPoints gives each list's count and points
 * holds the matching arrays, plus bounds. It only stores and exposes these values, and subclasses
 * do the writing.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing;

	internal abstract class AbstractPolyPolygon:EMFTag
	{
		private Rectangle bounds;
		private int[] numberOfPoints;
		private Point[][] points;

		protected AbstractPolyPolygon(int id, int version, Rectangle bounds, int[] numberOfPoints, Point[][] points):base(id, version)
		{
			this.bounds = bounds;
			this.numberOfPoints = numberOfPoints;
			this.points = points;
		}

		protected Rectangle getBounds()
		{
			return bounds;
		}

		protected int[] getNumberOfPoints()
		{
			return numberOfPoints;
		}

		protected Point[][] getPoints()
		{
			return points;
		}
	}
}
