/*
 * Base for arc-like EMF tags. write emits the bounding rectangle, then the start point, then the
 * end point, in that fixed order.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	using System.Drawing;

	internal abstract class AbstractArc:EMFTag
	{
		private Rectangle bounds;
		private Point start;
		private Point end;

		protected AbstractArc(int id, int version, Rectangle bounds, Point start, Point end):base(id, version)
		{
			this.bounds = bounds;
			this.start = start;
			this.end = end;
		}

		public override void  write(int tagID, ByteOrderOutputStream emf)
		{
			emf.writeRECTL(bounds);
			emf.writePOINTL(start);
			emf.writePOINTL(end);
		}
	}
}
