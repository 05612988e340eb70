/*
 * Segment defined by an array of points, held by the reference passed in.
 */
using System.Drawing;
namespace Aspose.Cells
{
    internal sealed class PolyLineSegment : SegmentItem
    {
        private PointF[] points;

        public PolyLineSegment()
        {
        }

        public PolyLineSegment(PointF[] points)
        {
            this.SetPoints(points);
        }

        public PointF[] GetPoints()
        {
            return this.points;
        }

        public void SetPoints(PointF[] points)
        {
            this.points = points;
        }

        /// <summary>
        /// True when no points are set or the array is empty, so a segment with at least one point
        /// reports false.
        /// </summary>
        internal override bool IsDynamic()
        {
            return this.GetPoints() == null || this.GetPoints().Length < 1;
        }
    }
}
