/*
 * Cloneable layout node that lays itself out in an area, optionally only measuring, and reports
 * whether it is complete.
 */
using System.Drawing;

internal interface ILayoutNode2
{
    ILayoutNode2 Clone();

    LayoutResult Layout(RectangleF area, LayoutContext context, bool measureOnly);

    bool IsComplete();
}
