/*
 * Converts between CanvasLineJoin and LineJoin by casts that keep the numeric value, so each
 * member maps to the same-numbered member.
 */
using System.Drawing.Drawing2D;

internal static class LineJoinExtensions {
    internal static LineJoin ToLineJoin(this CanvasLineJoin enumLineJoin) { return (LineJoin)enumLineJoin; }

    internal static CanvasLineJoin ToCanvasLineJoin(this LineJoin enumLineJoin) { return (CanvasLineJoin)enumLineJoin; }
}
