/*
 * Creates command kind 155 with a single end-point argument. The PointF constructor truncates each
 * coordinate toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PointRecord : DeferredItems
{
    internal PointRecord(int x, int y)
        : base((CommandKind)155, new List<CommandArgument>())
    {
        AddItem(new CommandArgument(ArgumentKind.EndPoint, new Point(x, y)));
    }

    internal PointRecord(PointF point)
        : this((int)point.X, (int)point.Y)
    {
    }
}
