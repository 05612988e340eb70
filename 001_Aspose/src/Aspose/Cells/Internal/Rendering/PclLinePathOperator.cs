/*
 * PCL line-to operator carrying a single integer end point.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclLinePathOperator : PclOperator
    {
        internal PclLinePathOperator(int x, int y)
        : base(PclOperatorType.LinePath, new List<PclAttribute>())
        {
            AddAttribute(new PclAttribute(PclAttributeType.EndPoint, new Point(x, y)));
        }

        /// <summary>
        /// Coordinates are truncated toward zero, e.g. (2.9, -1.5) becomes (2, -1).
        /// </summary>
        internal PclLinePathOperator(PointF point)
        : this((int)point.X, (int)point.Y)
        {
        }
    }
}
