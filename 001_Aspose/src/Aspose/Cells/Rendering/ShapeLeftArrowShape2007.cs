/*
 * Draws a single-headed block arrow and works out where its text and connectors go. GenerateGraphs
 * turns the shape's box and its first two adjust values into a seven-point outline. When the shaft
 * or head collapses it returns open lines, a triangle or null instead. DrawShapeGraph calls it
 * once for the fill and once for the outline, then draws the text on top. TextRect repeats the
 * same size arithmetic from the shape's offsets to place text inside the shaft, and AdjustTextRect
 * fits that box to the font height. GetConnectionPoints gives four glue points from a separate
 * list of adjust fractions.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.TextBoxes;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeLeftArrowShape2007.
    /// </summary>
    internal class ShapeLeftArrowShape2007 : BaseShape
    {
        /// <summary>
        /// Only passes the graphics target, drawing origin and shape model to BaseShape; the other
        /// methods read them back through _graphics, _x, _y and _shape.
        /// </summary>
        internal ShapeLeftArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        /// <summary>
        /// Static, so it uses only the passed shape and box, never this instance's offsets. Shaft
        /// thickness is adjust value 0 times the height. extruGraphWidth is the width left after
        /// the head, and the head length W - extruGraphWidth works out to min(W, H) times adjust
        /// value 1 over the proportion. Example: W 100, H 40, both values half the proportion:
        /// shaft 20, spaceRatio 2.5, extruGraphWidth 100 * (1 - 0.5 / 2.5) = 80, head 20 long. With
        /// isGetFillPath true a degenerate shape returns null, so nothing is filled.
        /// </summary>
        internal static GraphicsPath GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle, bool isGetFillPath)
        {
            // The divisor that turns stored adjust values into fractions; which one is used
            // depends on the Is03 flag.
            float proportion = ShapeUtil.GetProportion(drawingShape.Is03);
            // Both start at 1, but every branch below assigns them before use.
            float rightGraphHeight = 1;
            float extruGraphWidth = 1;
            PointF[] p = new PointF[7];
            GraphicsPath gPath = new GraphicsPath();
            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 1)
                {
                    // The list is used only when it holds at least two adjust values. The
                    // first one sets the shaft thickness as a share of the height.
                    rightGraphHeight = rectangle.Height * (Convert.ToSingle(drawingShape.Geometry.AdjustValues[0])) / proportion;
                    // Dividing adjust value 1 by W/H when the box is wider than tall makes the
                    // head length follow the height rather than the width, so a long flat arrow
                    // keeps a head in step with its thickness.
                    float spaceRatio;
                    if (rectangle.Width > rectangle.Height)
                        spaceRatio = rectangle.Width / rectangle.Height;
                    else
                        spaceRatio = 1;
                    extruGraphWidth = rectangle.Width * (1 - (Convert.ToSingle(drawingShape.Geometry.AdjustValues[1])) / (proportion * spaceRatio));
                }
                else
                {
                    //设置默认系统值
                    rightGraphHeight = rectangle.Height * (50000f / proportion);
                    // Same rule as the branch above, with half the proportion as the default for
                    // both values; when W equals H, W/H is already 1, so the result is the same.
                    float spaceRatio = rectangle.Width / rectangle.Height;
                    if (rectangle.Width < rectangle.Height)
                        spaceRatio = 1;
                    extruGraphWidth = rectangle.Width * (1 - 50000f / (proportion * spaceRatio));
                }
            }
            else
            {
                //设置默认系统值
                rightGraphHeight = rectangle.Height * (50000f / proportion);
                // Same defaults when the shape has no geometry at all.
                float spaceRatio = rectangle.Width / rectangle.Height;
                if (rectangle.Width < rectangle.Height)
                    spaceRatio = 1;
                extruGraphWidth = rectangle.Width * (1 - 50000f / (proportion * spaceRatio));
            }

            // A non-positive shaft with a zero-length head leaves nothing to fill. extruGraphWidth
            // equals W exactly only when adjust value 1 is 0. The fill request gets null. The
            // outline becomes a horizontal line from the left middle to the right edge, plus a
            // vertical line down that edge.
            if ((rightGraphHeight <= 0) && extruGraphWidth == rectangle.Width)
            {
                if (isGetFillPath == true)
                {
                    // DrawShapeGraph checks for null and skips the fill.
                    return null;
                }
                p[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                p[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                p[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                p[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                gPath.AddLine(p[0], p[2]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[3]);
                return gPath;
            }
            // A head at least as long as the whole width leaves no room for a shaft. The shape
            // becomes a triangle from the left middle to both right corners, closed by its third
            // line, and the same triangle is returned for fill and outline.
            if (extruGraphWidth <= 0)
            {
                p[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                p[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                p[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                gPath.AddLine(p[0], p[1]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[0]);
                return gPath;

            }
            else
            {
                // Types 1 and 2 put the tip at the left middle, with the shaft reaching to the
                // right edge. Types 3 and 4 mirror this: they use extruGraphWidth as the head
                // base's x, so the tip sits at the right middle. Both list the seven corners in
                // order around the outline.
                switch (drawingShape.LineDrawType)
                {
                    case 1:
                    case 2:
                        // The points run from the tip up to the head's top corner, in to the shaft
                        // top, and out to the right edge. They then go down that edge by the shaft
                        // thickness, back to the head base and down to its bottom corner. The
                        // shaft is centred, starting (H - shaft) / 2 below the top.
                        p[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                        p[1] = new PointF(rectangle.Width - extruGraphWidth + rectangle.X,
                        rectangle.Y);
                        p[2] = new PointF(rectangle.Width - extruGraphWidth + rectangle.X,
                        (rectangle.Height - rightGraphHeight) / 2 + rectangle.Y);
                        p[3] = new PointF(rectangle.Width + rectangle.X,
                        (rectangle.Height - rightGraphHeight) / 2 + rectangle.Y);
                        p[4] = new PointF(rectangle.Width + rectangle.X,
                        (rectangle.Height - rightGraphHeight) / 2 + rightGraphHeight + rectangle.Y);
                        p[5] = new PointF(rectangle.Width - extruGraphWidth + rectangle.X,
                        rectangle.Height - (rectangle.Height - rightGraphHeight) / 2+ rectangle.Y);
                        p[6] = new PointF(rectangle.Width - extruGraphWidth + rectangle.X, rectangle.Height + rectangle.Y);
                        break;

                    case 3:
                    case 4:
                        // Here the order starts at the shaft's top-left corner and runs to the
                        // head base, then up to its top corner. It reaches the tip at the right
                        // middle, then mirrors down and back along the shaft's bottom edge.
                        p[0] = new PointF(rectangle.X, (rectangle.Height - rightGraphHeight) / 2 + rectangle.Y);
                        p[1] = new PointF(extruGraphWidth + rectangle.X, (rectangle.Height - rightGraphHeight) / 2 + rectangle.Y);
                        p[2] = new PointF(extruGraphWidth + rectangle.X, rectangle.Y);
                        p[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                        p[4] = new PointF(extruGraphWidth + rectangle.X, rectangle.Height+ rectangle.Y);
                        p[5] = new PointF(extruGraphWidth + rectangle.X, rectangle.Height - ((rectangle.Height - rightGraphHeight) / 2 ) + rectangle.Y);
                        p[6] = new PointF(rectangle.X, rectangle.Height - ((rectangle.Height - rightGraphHeight) / 2) + rectangle.Y);
                        break;
                    default:
                        break;
                }
                // Seven lines join the points in order, and the last one returns to p[0].
                // CloseFigure then marks the figure closed, so the outline is joined at p[0]
                // rather than left with two loose ends.
                gPath.AddLine(p[0], p[1]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[3]);
                gPath.AddLine(p[3], p[4]);
                gPath.AddLine(p[4], p[5]);
                gPath.AddLine(p[5], p[6]);
                gPath.AddLine(p[6], p[0]);
                gPath.CloseFigure();
                return gPath;
            }
        }

        /// <summary>
        /// Recomputes the shaft and head sizes as GenerateGraphs does, but places the points at
        /// _offsetX/_offsetY rather than _x/_y. Only type 1 writes into rectText; for types 2, 3
        /// and 4 the points are computed and the caller's rectangle comes back unchanged. A
        /// collapsed shaft returns RectangleF.Empty.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            float rightGraphHeight = 1;
            float extruGraphWidth = 1;
            RectangleF rectangle = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            PointF[] p = new PointF[7];
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    rightGraphHeight = rectangle.Height * (Convert.ToSingle(_shape.Geometry.AdjustValues[0])) / Proportion;
                    float spaceRatio;
                    if (rectangle.Width > rectangle.Height)
                        spaceRatio = rectangle.Width / rectangle.Height;
                    else
                        spaceRatio = 1;
                    extruGraphWidth = rectangle.Width * (1 - (Convert.ToSingle(_shape.Geometry.AdjustValues[1])) / (Proportion * spaceRatio));
                }
                else
                {
                    //设置默认系统值
                    rightGraphHeight = rectangle.Height * (50000f / Proportion);
                    float spaceRatio = rectangle.Width / rectangle.Height;
                    if (rectangle.Width < rectangle.Height)
                        spaceRatio = 1;
                    extruGraphWidth = rectangle.Width * (1 - 50000f / (Proportion * spaceRatio));
                }
            }
            else
            {
                //设置默认系统值
                rightGraphHeight = rectangle.Height * (50000f / Proportion);
                float spaceRatio = rectangle.Width / rectangle.Height;
                if (rectangle.Width < rectangle.Height)
                    spaceRatio = 1;
                extruGraphWidth = rectangle.Width * (1 - 50000f / (Proportion * spaceRatio));
            }
            // These are the same degenerate tests as in the drawing path, except the second one
            // also needs a non-positive shaft. A triangle with a positive shaft therefore still
            // falls through to the switch.
            if ((rightGraphHeight <= 0) && extruGraphWidth == rectangle.Width)
            {
                return RectangleF.Empty;
            }
            else if ((rightGraphHeight <= 0) && (extruGraphWidth <= 0))
            {
                return RectangleF.Empty;
            }
            else
            {

                switch (_shape.LineDrawType)
                {
                    case 3:
                    case 4:
                        p[0] = new PointF(_offsetX, (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[1] = new PointF(extruGraphWidth + _offsetX, (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[2] = new PointF(extruGraphWidth + _offsetX, _offsetY);
                        p[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                        p[4] = new PointF(extruGraphWidth + _offsetX, rectangle.Height + _offsetY);
                        p[5] = new PointF(extruGraphWidth + _offsetX, rectangle.Height - ((rectangle.Height - rightGraphHeight) / 2) + _offsetY);
                        p[6] = new PointF(_offsetX, rectangle.Height - ((rectangle.Height - rightGraphHeight) / 2) + _offsetY);
                        break;
                    case 1:
                        p[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                        p[1] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        _offsetY);
                        p[2] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[3] = new PointF(rectangle.Width + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[4] = new PointF(rectangle.Width + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + rightGraphHeight + _offsetY);
                        p[5] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        rectangle.Height - (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[6] = new PointF(rectangle.Width - extruGraphWidth + _offsetX, rectangle.Height + _offsetY);
                        // dty is how far left of the head base the head's upper edge crosses the
                        // shaft's top line. The edge drops H/2 over the head length L, and the
                        // shaft top lies (H - shaft) / 2 below the top, giving L * (H - shaft) /
                        // H. Example: H 40, shaft 20, head 20 gives dty 10.
                        float dty = (p[2].Y - p[1].Y) * (p[1].X - p[0].X) / (p[0].Y - p[1].Y);
                        // The text box runs from that crossing point to the right edge and is as
                        // tall as the shaft (p[4].Y - p[3].Y). With the example above it starts 10
                        // units inside the head and is 20 tall.
                        rectText.X = p[2].X - dty;
                        rectText.Y = p[2].Y;
                        rectText.Width = p[3].X - p[2].X + dty;
                        rectText.Height = p[4].Y - p[3].Y;
                        break;
                    case 2:
                        p[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                        p[1] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        _offsetY);
                        p[2] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[3] = new PointF(rectangle.Width + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[4] = new PointF(rectangle.Width + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + rightGraphHeight + _offsetY);
                        p[5] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        rectangle.Height - (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[6] = new PointF(rectangle.Width - extruGraphWidth + _offsetX, rectangle.Height + _offsetY);

                        break;
                }

                return rectText;
            }
        }

        /// <summary>
        /// Saves the graphics state first and restores it last, so the antialias setting made here
        /// does not carry over to later drawing. The fill and the outline each build their own
        /// path. Only the fill request can get null, so the outline is still drawn when the fill is
        /// skipped. Text is drawn after both, on top of the shape.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            RectangleF rectangle = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            if (!_shape.Fill.IsNoFill)
            {
                GraphicsPath gPath = GenerateGraphs(_shape, rectangle, true);
                if (gPath != null)
                {
                    bool isNeedChange = false;
                    if (!_shape.Fill.IsNoFill)
                    {
                        if (_shape.Fill.FillFormat.FillFormatType == ShapeFillFormatType.Gradient)
                        {
                            if (!_shape.Fill.FillFormat.GradientFill.RotWithShape)
                            {
                                isNeedChange = true;
                            }
                        }
                    }
                    // The gradient angle is stored on the shape model itself. When the gradient
                    // should not turn with the shape, the rotation is subtracted only while the
                    // brush is built, and the saved value is put back right after the fill. This
                    // keeps repeated draws from piling up the offset. Example: angle 90, rotation
                    // 30: the brush uses 60 and the shape is back at 90 afterwards.
                    float angle = _shape.Fill.FillFormat.GradientFill.Angle;
                    if (_hasRotation & isNeedChange)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle = _shape.Fill.FillFormat.GradientFill.Angle - _shape.Rotation;
                    }
                    Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gPath);
                    _graphics.FillPath(brush, gPath);
                    if (_hasRotation & isNeedChange)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle = angle;
                    }

                }
            }

            if (!_shape.Line.IsNoLine)
            {
                GraphicsPath gPath = GenerateGraphs(_shape, rectangle, false);
                // Builds the outline pen from the shape's line settings; this path is never null
                // because it is requested with isGetFillPath false.
                GarmenixPen apsp = UtilShape2007.GetPen(_shape.Line);
                _graphics.DrawPath(apsp, gPath);
            }

            DrawText();
            _graphics.Restore(state);
        }

        /// <summary>
        /// For an empty shape whose text may overflow and is not vertically centred, only negative
        /// sizes are lifted to 0.001, so later layout gets a positive box. Otherwise the box is
        /// resized to maxFontHeight about its own vertical centre. Example: height 20 and
        /// maxFontHeight 30 give toptop 5, so Y moves up 5 and the height becomes 30. A smaller
        /// maxFontHeight shrinks the box about its centre in the same way.
        /// </summary>
        internal override RectangleF AdjustTextRect(RectangleF rectText, int maxFontHeight)
        {
            if (_shape.CharsList.Count == 0 && _shape.SourceShape.TextVerticalOverflow == TextVerticalOverflowType.Overflow && _shape.TextVerticalAlignment != TextAlignmentType.Center)
            {
                if (rectText.Width < 0)
                {
                    rectText.Width = 0.001F;
                }
                if (rectText.Height < 0)
                {
                    rectText.Height = 0.001F;
                }

            }
            else
            {
                float toptop = (maxFontHeight - rectText.Height) / 2;
                rectText = new RectangleF(rectText.X, rectText.Y - toptop, rectText.Width, maxFontHeight);
            }

            return rectText;
        }
        #region ConnectionPoint
        /// <summary>
        /// Returns four glue points in this order: the head base's top corner, the tip at the left
        /// middle, the head base's bottom corner, and the right middle. The head length defaults to
        /// half the shorter side. ShapeAdjustValues[1].Value is taken as a ready fraction of that
        /// side, with no Proportion division. Example: a 100 by 40 box with no geometry gives
        /// arrowWidth 20 and points (left+20, top), (left, top+20), (left+20, bottom), (right,
        /// top+20).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = left + r.Width / 2f;
            float centerY = top + r.Height / 2f;

            float width = r.Width;
            float height = r.Height;
            float arrowWidth = Math.Min(width, height) * 0.5f;
            if (geometry != null)
            {
                // The list is used only when it holds at least two entries.
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    arrowWidth = Math.Min(width, height) * (float)geometry.ShapeAdjustValues[1].Value;
                }
            }
            PointF[] points = new PointF[4];
            points[0] = new PointF(left + arrowWidth, top);
            points[1] = new PointF(left, centerY);
            points[2] = new PointF(left + arrowWidth, bottom);
            points[3] = new PointF(right, centerY);
            return points;
        }
        #endregion
    }
}
