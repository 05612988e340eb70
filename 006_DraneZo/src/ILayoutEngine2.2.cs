/*
 * Layout engine contract that can be cloned, lays out within a RectangleF under options with a
 * measure-only flag, and reports whether it is valid.
 */
using System.Drawing;

internal interface ILayoutEngine2 {
    ILayoutEngine2 Clone();
    LayoutResult Layout(RectangleF area, LayoutOptions options, bool measureOnly);
    bool IsValid();
}
