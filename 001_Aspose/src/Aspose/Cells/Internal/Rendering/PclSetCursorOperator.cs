/*
 * Builds a SetCursor operator with one Point attribute; the PointF overload truncates toward zero,
 * so (12.9, -3.7) becomes (12, -3).
 */
using System.Collections.Generic;

using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    // Sets the cursor position.
    internal class PclSetCursorOperator : PclOperator
    {
        internal PclSetCursorOperator(int x, int y)
            : base(PclOperatorType.SetCursor, new List<PclAttribute>())
        {
            this.AddAttribute(new PclAttribute(PclAttributeType.Point, new Point(x, y)));
        }

        internal PclSetCursorOperator(PointF point)
            : this((int)point.X, (int)point.Y)
        {
        }
    }
}
