/*
 * Computes a shape geometry's bounding rectangle by visiting it and widening running minimum and
 * maximum coordinates with each path point and each Bezier segment's four points.
 */
using System.Drawing;
namespace Aspose.Diagram
{
	internal sealed class BoundsCalculator2 : NodeVisitor
	{
		/// <summary>
		/// Extents start at zero and only widen, so the result always contains the origin: points
		/// (5,5) and (10,10) give rectangle (0,0,10,10).
		/// </summary>
		private float minX;
		private float minY;
		private float maxX;
		private float maxY;
		/// <summary>
		/// Private, so each instance is fresh and created only by GetBounds.
		/// </summary>
		private BoundsCalculator2()
		{
		}
		public static RectangleF GetBounds(ShapeGeometry e)
		{
			BoundsCalculator2 calculator = new BoundsCalculator2();
			e.Apply(calculator);
			return new RectangleF(calculator.minX, calculator.minY, calculator.maxX - calculator.minX, calculator.maxY - calculator.minY);
		}
		public override void Visit(PointPath e)
		{
			for (int i = 0; i < e.GetPoints().Count; i++)
			{
				PointF e2 = (PointF)e.GetPoints()[i];
				this.Include(e2);
			}
		}
		public override void Visit(BezierSegment2 e)
		{
			this.Include(e.gmr().quj());
			this.Include(e.gmr().quk());
			this.Include(e.gmr().qul());
			this.Include(e.gmr().qum());
		}
		private void Include(PointF e)
		{
			if (e.X > this.maxX)
			{
				this.maxX = e.X;
			}
			if (e.Y > this.maxY)
			{
				this.maxY = e.Y;
			}
			if (e.X < this.minX)
			{
				this.minX = e.X;
			}
			if (e.Y < this.minY)
			{
				this.minY = e.Y;
			}
		}
	}
}
