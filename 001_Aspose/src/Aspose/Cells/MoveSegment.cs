/*
 * Stores two points as a segment item, each read and set through same-named overloaded methods;
 * the two-point constructor just assigns both.
 */
using Aspose.Cells;
using System.Drawing;
namespace Aspose.Cells
{
	internal sealed class MoveSegment : SegmentItem
	{
		private PointF firstPoint;

		private PointF secondPoint;

		public MoveSegment()
		{
		}

		public MoveSegment(PointF c, PointF e)
			: this()
		{
			FirstPoint(c);
			SecondPoint(e);
		}

		public PointF FirstPoint()
		{
			return firstPoint;
		}

		public void FirstPoint(PointF c)
		{
			firstPoint = c;
		}

		public PointF SecondPoint()
		{
			return secondPoint;
		}

		public void SecondPoint(PointF c)
		{
			secondPoint = c;
		}
	}
}
