/*
 * Draws a sun from a fixed geometry description. The shape's first adjust value, or 25000 when
 * none is stored, feeds a Geometry2D whose guides, handle and path are constants. The geometry
 * produces graphics paths for the shape's box, each filled and outlined according to the shape's
 * fill and line settings, and the text is drawn over them. Anti-aliasing is switched on inside a
 * saved graphics state, which is restored after the text is drawn.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    //太阳
    internal class ShapeSunShape2007 : BaseShape
    {
        internal ShapeSunShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            // This is the only input that varies: the first stored adjust value converted to a
            // whole number, or 25000 when the shape has no geometry or no adjust values.
            long val = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // val becomes the "adj" adjust value. Guide "a" and the single AdjustHandle
                    // both carry 12500 and 46875 among their operands.
                    val = Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
                }
                else
                    val = 25000;
            }
            else
                val = 25000;


            // The geometry is built from one adjust value named "adj", 50 named guides each
            // applying Minimum, Subtraction or Division to three operands, four connection sites,
            // one adjust handle, one path and two adjustment points. Every operand except val is a
            // constant passed as it stands. Only the last three guides pass true as their final
            // argument; all the others pass false.
            Geometry2D geoMetry = new Geometry2D(
                new AdjustValueEx[] { new AdjustValueEx("adj", val) },
                new GeometryGuideEx[]{
                    new GeometryGuideEx("a", GeometryGuideOperationEx.Minimum, 12500, 27273042316901, 46875, false),
                    new GeometryGuideEx("g0", GeometryGuideOperationEx.Subtraction, 50000, 0, -27273042329612, false),
                    new GeometryGuideEx("g1", GeometryGuideOperationEx.Division, -27273042329613, 30274, 32768, false),
                    new GeometryGuideEx("g2", GeometryGuideOperationEx.Division, -27273042329613, 12540, 32768, false),
                    new GeometryGuideEx("g3", GeometryGuideOperationEx.Subtraction, -27273042329614, 50000, 0, false),
                    new GeometryGuideEx("g4", GeometryGuideOperationEx.Subtraction, -27273042329615, 50000, 0, false),
                    new GeometryGuideEx("g5", GeometryGuideOperationEx.Subtraction, 50000, 0, -27273042329614, false),
                    new GeometryGuideEx("g6", GeometryGuideOperationEx.Subtraction, 50000, 0, -27273042329615, false),
                    new GeometryGuideEx("g7", GeometryGuideOperationEx.Division, -27273042329613, 23170, 32768, false),
                    new GeometryGuideEx("g8", GeometryGuideOperationEx.Subtraction, 50000, -27273042329620, 0, false),
                    new GeometryGuideEx("g9", GeometryGuideOperationEx.Subtraction, 50000, 0, -27273042329620, false),
                    new GeometryGuideEx("g10", GeometryGuideOperationEx.Division, -27273042329618, 3, 4, false),
                    new GeometryGuideEx("g11", GeometryGuideOperationEx.Division, -27273042329619, 3, 4, false),
                    new GeometryGuideEx("g12", GeometryGuideOperationEx.Subtraction, -27273042329623, 3662, 0, false),
                    new GeometryGuideEx("g13", GeometryGuideOperationEx.Subtraction, -27273042329624, 3662, 0, false),
                    new GeometryGuideEx("g14", GeometryGuideOperationEx.Subtraction, -27273042329624, 12500, 0, false),
                    new GeometryGuideEx("g15", GeometryGuideOperationEx.Subtraction, 100000, 0, -27273042329623, false),
                    new GeometryGuideEx("g16", GeometryGuideOperationEx.Subtraction, 100000, 0, -27273042329625, false),
                    new GeometryGuideEx("g17", GeometryGuideOperationEx.Subtraction, 100000, 0, -27273042329626, false),
                    new GeometryGuideEx("g18", GeometryGuideOperationEx.Subtraction, 100000, 0, -27273042329627, false),
                    new GeometryGuideEx("ox1", GeometryGuideOperationEx.Division, -27273042329602, 18436, 21600, false),
                    new GeometryGuideEx("oy1", GeometryGuideOperationEx.Division, -27273042329603, 3163, 21600, false),
                    new GeometryGuideEx("ox2", GeometryGuideOperationEx.Division, -27273042329602, 3163, 21600, false),
                    new GeometryGuideEx("oy2", GeometryGuideOperationEx.Division, -27273042329603, 18436, 21600, false),
                    new GeometryGuideEx("x8", GeometryGuideOperationEx.Division, -27273042329602, -27273042329621, 100000, false),
                    new GeometryGuideEx("x9", GeometryGuideOperationEx.Division, -27273042329602, -27273042329622, 100000, false),
                    new GeometryGuideEx("x10", GeometryGuideOperationEx.Division, -27273042329602, -27273042329623, 100000, false),
                    new GeometryGuideEx("x12", GeometryGuideOperationEx.Division, -27273042329602, -27273042329625, 100000, false),
                    new GeometryGuideEx("x13", GeometryGuideOperationEx.Division, -27273042329602, -27273042329626, 100000, false),
                    new GeometryGuideEx("x14", GeometryGuideOperationEx.Division, -27273042329602, -27273042329627, 100000, false),
                    new GeometryGuideEx("x15", GeometryGuideOperationEx.Division, -27273042329602, -27273042329628, 100000, false),
                    new GeometryGuideEx("x16", GeometryGuideOperationEx.Division, -27273042329602, -27273042329629, 100000, false),
                    new GeometryGuideEx("x17", GeometryGuideOperationEx.Division, -27273042329602, -27273042329630, 100000, false),
                    new GeometryGuideEx("x18", GeometryGuideOperationEx.Division, -27273042329602, -27273042329631, 100000, false),
                    new GeometryGuideEx("x19", GeometryGuideOperationEx.Division, -27273042329602, -27273042329612, 100000, false),
                    new GeometryGuideEx("wR", GeometryGuideOperationEx.Division, -27273042329602, -27273042329613, 100000, false),
                    new GeometryGuideEx("hR", GeometryGuideOperationEx.Division, -27273042329603, -27273042329613, 100000, false),
                    new GeometryGuideEx("y8", GeometryGuideOperationEx.Division, -27273042329603, -27273042329621, 100000, false),
                    new GeometryGuideEx("y9", GeometryGuideOperationEx.Division, -27273042329603, -27273042329622, 100000, false),
                    new GeometryGuideEx("y10", GeometryGuideOperationEx.Division, -27273042329603, -27273042329623, 100000, false),
                    new GeometryGuideEx("y12", GeometryGuideOperationEx.Division, -27273042329603, -27273042329625, 100000, false),
                    new GeometryGuideEx("y13", GeometryGuideOperationEx.Division, -27273042329603, -27273042329626, 100000, false),
                    new GeometryGuideEx("y14", GeometryGuideOperationEx.Division, -27273042329603, -27273042329627, 100000, false),
                    new GeometryGuideEx("y15", GeometryGuideOperationEx.Division, -27273042329603, -27273042329628, 100000, false),
                    new GeometryGuideEx("y16", GeometryGuideOperationEx.Division, -27273042329603, -27273042329629, 100000, false),
                    new GeometryGuideEx("y17", GeometryGuideOperationEx.Division, -27273042329603, -27273042329630, 100000, false),
                    new GeometryGuideEx("y18", GeometryGuideOperationEx.Division, -27273042329603, -27273042329631, 100000, false),
                    new GeometryGuideEx("3cd4", GeometryGuideOperationEx.Division, -27273042329601, 3, 4, true),
                    new GeometryGuideEx("cd2", GeometryGuideOperationEx.Division, -27273042329601, 1, 2, true),
                    new GeometryGuideEx("cd4", GeometryGuideOperationEx.Division, -27273042329601, 1, 4, true)},
                new ConnectionSite[]{ // CxnLst
                    new ConnectionSite(-27273042329606, -27273042329609, -27273042329659),
                    new ConnectionSite(-27273042329608, -27273042329607, -27273042329660),
                    new ConnectionSite(-27273042329606, -27273042329611, -27273042329661),
                    new ConnectionSite(-27273042329610, -27273042329607, 0)},
                new AdjustHandle[] {// AhLst
                    new AdjustHandle(false, 27273042316901, 12500, 46875, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329646, -27273042329607)},
                new PathEx[] {
                    new PathEx(
                        new PathCommandEx[]{
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.LineTo,
                            PathCommandEx.Close,
                            PathCommandEx.MoveTo,
                            PathCommandEx.ArcTo,
                            PathCommandEx.Close},
                        new long[] {
                            -27273042329610L, -27273042329607L, -27273042329642L, -27273042329658L,
                            -27273042329642L, -27273042329654L,
                            -27273042329632L, -27273042329633L,
                            -27273042329643L, -27273042329653L,
                            -27273042329644L, -27273042329652L,
                            -27273042329606L, -27273042329609L,
                            -27273042329645L, -27273042329651L,
                            -27273042329641L, -27273042329651L,
                            -27273042329634L, -27273042329633L,
                            -27273042329640L, -27273042329652L,
                            -27273042329639L, -27273042329653L,
                            -27273042329608L, -27273042329607L,
                            -27273042329638L, -27273042329654L,
                            -27273042329638L, -27273042329658L,
                            -27273042329634L, -27273042329635L,
                            -27273042329639L, -27273042329657L,
                            -27273042329640L, -27273042329656L,
                            -27273042329606L, -27273042329611L,
                            -27273042329641L, -27273042329655L,
                            -27273042329645L, -27273042329655L,
                            -27273042329632L, -27273042329635L,
                            -27273042329644L, -27273042329656L,
                            -27273042329643L, -27273042329657L,
                            -27273042329646L, -27273042329607L,
                            -27273042329647L, -27273042329648L,
                            -27273042329660L, 21600000L},
                        0L,
                        0L,
                        PathFillModeEx.Normal,
                        true,
                        true)},
                new AdjustmentPoint(-27273042329637L, -27273042329650L),
                new AdjustmentPoint(-27273042329636L, -27273042329649L));
            // The path given above holds eight closed figures of MoveTo, LineTo, LineTo, Close
            // followed by one MoveTo, ArcTo, Close figure. It has 54 operands in its long array, a
            // Normal fill mode, and both trailing flags set to true.
            geoMetry.Preset = ShapeTypeEx.Custom;


            // The box is placed at the offset position with the shape's original size.
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsState gstate = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
            // One pen is built and shared by every path.
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // The paths are generated by the geometry for that box.
            GraphicsPath[] paths = geoMetry.CreateShapeElements(rect.X, rect.Y, rect.Width, rect.Height);
            int count = paths.Length;
            // With no paths, nothing is drawn.
            if (count == 0)
            {
                return;
            }
            // Each path is filled before it is outlined, so the outline lies over the fill. A
            // shape with no fill gets only outlines, and one with no line gets only fills.
            for (int i = 0; i < count; i++)
            {
                if (!_shape.Fill.IsNoFill)
                {
                    // The fill brush is built from each path in turn rather than once for the
                    // whole shape.
                    Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, paths[i]);
                    _graphics.FillPath(brush, paths[i]);
                }
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawPath(pen, paths[i]);
                }
            }

            // Text is drawn after all the paths, so it sits on top of them.
            DrawText();
            // Brings back the smoothing mode that was in effect before the switch to
            // anti-aliasing.
            _graphics.Restore(gstate);
        }
    }
}
