/// <summary>
/// Builds and paints an arrow shape inside a rectangle. BuildFramePath turns the frame's two adjust
/// values, or 50000 for each when there are not exactly two, into a shaft width and shaft length,
/// then lays out a seven-point outline whose direction depends on the shape's xau value. Render
/// calls it once for the fill and once for the outline, inside a saved graphics state.
/// GetTextBounds repeats the same sizing to fit text inside the shaft, and FitTextWidth and
/// AlignTextHeight inset and vertically centre that text box.
/// </summary>
internal sealed class DownArrowBuilder : ShapeBase
{

    internal DownArrowBuilder(RenderContext labelEntity, float x, float y, ShapeOptions2 left) : base(labelEntity, x, y, left)
    {
    }

    internal static System.Drawing.Drawing2D.GraphicsPath BuildFramePath(ShapeObject left, System.Drawing.RectangleF rect, bool ifInterior)
    {
        // The limit scales the adjust values: the shaft takes adj0/limit of the width, and the
        // head takes adj1/(limit*aspect) of the height.
        var sizeLimit = CellGeometryHelpers.GetChartSizeLimit(left.isVisible);
        var shaftWidth = 1f;
        var shaftLength = 1f;
        // Seven points: two shaft corners at the far end, the two shaft/head joints, the two outer
        // head corners and the tip.
        var points = new System.Drawing.PointF[7];
        var path = new System.Drawing.Drawing2D.GraphicsPath();
        if (left.GetFrame() != null)
        {
            if (left.GetFrame().buyr.Count == 2)
            {
                // Example with a limit of 100000, a 40 x 80 rectangle and adjust values 50000 and
                // 50000: shaftWidth = 40*50000/100000 = 20, aspect = 80/40 = 2, shaftLength =
                // 80*(1 - 50000/200000) = 60, leaving a 20-unit head.
                shaftWidth = rect.Width * System.Convert.ToSingle(left.GetFrame().buyr[0]) / sizeLimit;
                // Aspect exceeds 1 only for tall rectangles, so the head depth works out to
                // min(width, height) * adj1 / limit in either orientation.
                var aspect = rect.Height <= rect.Width ? 1f : rect.Height / rect.Width;
                shaftLength = rect.Height * (1f - System.Convert.ToSingle(left.GetFrame().buyr[1]) / (sizeLimit * aspect));
            }
            else
            {
                // Same formula with 50000 for both values when the frame holds other than two
                // adjust values.
                shaftWidth = rect.Width * (50000f / sizeLimit);
                var aspect = rect.Height <= rect.Width ? 1f : rect.Height / rect.Width;
                shaftLength = rect.Height * (1f - 50000f / (sizeLimit * aspect));
            }
        }
        else
        {
            shaftWidth = rect.Width * (50000f / sizeLimit);
            var aspect = rect.Height <= rect.Width ? 1f : rect.Height / rect.Width;
            shaftLength = rect.Height * (1f - 50000f / (sizeLimit * aspect));
        }

        // Zero shaft width and zero head depth enclose no area: the fill request gets null, and
        // the outline becomes an open figure of the top edge plus a centre line down to the
        // bottom, with no CloseFigure.
        if (shaftWidth <= 0.0 && shaftLength == rect.Height)
        {
            if (ifInterior)
            {
                return null;
            }

            points[0] = new System.Drawing.PointF(rect.X, rect.Y);
            points[1] = new System.Drawing.PointF(rect.X + rect.Width / 2f, rect.Y);
            points[2] = new System.Drawing.PointF(rect.Width + rect.X, rect.Y);
            points[3] = new System.Drawing.PointF(rect.Width / 2f + rect.X, rect.Height + rect.Y);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[1], points[3]);
            return path;
        }

        // A head at least as deep as the rectangle leaves no shaft, so the arrow degenerates to a
        // triangle spanning the whole rectangle.
        if (shaftLength <= 0.0)
        {
            // Only xau 1 and 4 put the tip on the bottom edge; any other value puts it at the top,
            // as cases 2 and 3 do below.
            var tipDown = left.xau == 1 || left.xau == 4;
            points[0] = new System.Drawing.PointF(rect.Width / 2f + rect.X, tipDown ? rect.Height + rect.Y : rect.Y);
            points[1] = new System.Drawing.PointF(rect.Width + rect.X, tipDown ? rect.Y : rect.Height + rect.Y);
            points[2] = new System.Drawing.PointF(rect.X, tipDown ? rect.Y : rect.Height + rect.Y);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[0]);
            return path;
        }

        // Cases 2 and 3 point up: tip at top centre, head base at Height - shaftLength below the
        // top, shaft down to the bottom edge. Cases 1 and 4 point down: shaft from the top to
        // shaftLength, tip at bottom centre.
        switch (left.xau)
        {
            case 2:
                points[0] = new System.Drawing.PointF(rect.X, rect.Height - shaftLength + rect.Y);
                points[1] = new System.Drawing.PointF(rect.Width / 2f + rect.X, rect.Y);
                points[2] = new System.Drawing.PointF(rect.Width + rect.X, rect.Height - shaftLength + rect.Y);
                // The shaft is centred, its edges (Width - shaftWidth)/2 in from each side; width
                // 40 with shaftWidth 20 puts them at X+10 and X+30.
                points[3] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    rect.Height - shaftLength + rect.Y);
                points[4] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    rect.Height + rect.Y);
                points[5] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, rect.Height + rect.Y);
                points[6] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X,
                    rect.Height - shaftLength + rect.Y);
                break;
            case 1:
                points[0] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, rect.Y);
                points[1] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X, rect.Y);
                points[2] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    shaftLength + rect.Y);
                points[3] = new System.Drawing.PointF(rect.Width + rect.X, shaftLength + rect.Y);
                points[4] = new System.Drawing.PointF(rect.Width / 2f + rect.X, rect.Height + rect.Y);
                points[5] = new System.Drawing.PointF(rect.X, shaftLength + rect.Y);
                points[6] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, shaftLength + rect.Y);
                break;
            case 4:
                points[0] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, rect.Y);
                points[1] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X, rect.Y);
                points[2] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    shaftLength + rect.Y);
                points[3] = new System.Drawing.PointF(rect.Width + rect.X, shaftLength + rect.Y);
                points[4] = new System.Drawing.PointF(rect.Width / 2f + rect.X, rect.Height + rect.Y);
                points[5] = new System.Drawing.PointF(rect.X, shaftLength + rect.Y);
                points[6] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, shaftLength + rect.Y);
                break;
            case 3:
                points[0] = new System.Drawing.PointF(rect.X, rect.Height - shaftLength + rect.Y);
                points[1] = new System.Drawing.PointF(rect.Width / 2f + rect.X, rect.Y);
                points[2] = new System.Drawing.PointF(rect.Width + rect.X, rect.Height - shaftLength + rect.Y);
                points[3] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    rect.Height - shaftLength + rect.Y);
                points[4] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + rect.X,
                    rect.Height + rect.Y);
                points[5] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X, rect.Height + rect.Y);
                points[6] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + rect.X,
                    rect.Height - shaftLength + rect.Y);
                break;
        }

        // Points are joined in order and CloseFigure seals the last corner, so fill and outline
        // share one closed polygon.
        path.AddLine(points[0], points[1]);
        path.AddLine(points[1], points[2]);
        path.AddLine(points[2], points[3]);
        path.AddLine(points[3], points[4]);
        path.AddLine(points[4], points[5]);
        path.AddLine(points[5], points[6]);
        path.AddLine(points[6], points[0]);
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// Repeats BuildFramePath's sizing with ScaleLimit at the shape's current position; returns an
    /// empty rectangle for the degenerate shapes, and only for xau 1 replaces src with a shaft-wide
    /// box, while any other xau returns src unchanged.
    /// </summary>
    internal override System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF src)
    {
        var shaftWidth = 1f;
        var shaftLength = 1f;
        var left = ShapeLeft;
        var top = buch;
        var layoutRectangle = buci.GetRectangle();
        var width = layoutRectangle.Width;
        layoutRectangle = buci.GetRectangle();
        var rectangleF = new System.Drawing.RectangleF(left, top, width, layoutRectangle.Height);
        var pointFarray1 = new System.Drawing.PointF[7];
        if (buci.GetFrame() != null)
        {
            if (buci.GetFrame().buyr.Count == 2)
            {
                shaftWidth = rectangleF.Width * System.Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit;
                var aspect = rectangleF.Height <= rectangleF.Width ? 1f : rectangleF.Height / rectangleF.Width;
                shaftLength = rectangleF.Height *
                              (1f - System.Convert.ToSingle(buci.GetFrame().buyr[1]) / (ScaleLimit * aspect));
            }
            else
            {
                shaftWidth = rectangleF.Width * (50000f / ScaleLimit);
                var aspect = rectangleF.Height <= rectangleF.Width ? 1f : rectangleF.Height / rectangleF.Width;
                shaftLength = rectangleF.Height * (1f - 50000f / (ScaleLimit * aspect));
            }
        }
        else
        {
            shaftWidth = rectangleF.Width * (50000f / ScaleLimit);
            var aspect = rectangleF.Height <= rectangleF.Width ? 1f : rectangleF.Height / rectangleF.Width;
            shaftLength = rectangleF.Height * (1f - 50000f / (ScaleLimit * aspect));
        }

        if (shaftWidth <= 0.0 && shaftLength == rectangleF.Height)
        {
            return System.Drawing.RectangleF.Empty;
        }

        if (shaftWidth <= 0.0 && shaftLength <= 0.0)
        {
            return System.Drawing.RectangleF.Empty;
        }

        var auOld = buci.xau;
        switch (auOld)
        {
            case 1:
                pointFarray1[0] = new System.Drawing.PointF((rectangleF.Width - shaftWidth) / 2f + rectangleF.X,
                    rectangleF.Y);
                pointFarray1[1] = new System.Drawing.PointF((rectangleF.Width - shaftWidth) / 2f + shaftWidth + rectangleF.X,
                    rectangleF.Y);
                pointFarray1[2] = new System.Drawing.PointF((rectangleF.Width - shaftWidth) / 2f + shaftWidth + rectangleF.X,
                    shaftLength + rectangleF.Y);
                pointFarray1[3] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, shaftLength + rectangleF.Y);
                pointFarray1[4] = new System.Drawing.PointF(rectangleF.Width / 2f + rectangleF.X,
                    rectangleF.Height + rectangleF.Y);
                pointFarray1[5] = new System.Drawing.PointF(rectangleF.X, shaftLength + rectangleF.Y);
                pointFarray1[6] = new System.Drawing.PointF((rectangleF.Width - shaftWidth) / 2f + rectangleF.X,
                    shaftLength + rectangleF.Y);
                // headDepth is how far below the joint the head's left slope crosses the shaft's
                // left edge, by similar triangles. At origin with width 40, height 80, shaftWidth
                // 20, shaftLength 60: 10 * 20 / 20 = 10, so the text box is 20 wide and 70 tall.
                var headDepth = (pointFarray1[6].X - pointFarray1[5].X) * (pointFarray1[4].Y - pointFarray1[6].Y) /
                                (pointFarray1[4].X - pointFarray1[5].X);
                src.X = pointFarray1[0].X;
                src.Y = pointFarray1[0].Y;
                src.Width = pointFarray1[1].X - pointFarray1[0].X;
                src.Height = pointFarray1[6].Y - pointFarray1[0].Y + headDepth;
                break;
        }

        return src;
    }

    /// <summary>
    /// Paints at the current position: fill unless the left handle's aqmb is true, outline unless
    /// the right handle's bera is true, then DrawOutline, all antialiased and inside a graphics
    /// state restored at the end.
    /// </summary>
    internal override void Render()
    {
        var left = ShapeLeft;
        var top = buch;
        var layoutRectangle = buci.GetRectangle();
        var width = layoutRectangle.Width;
        layoutRectangle = buci.GetRectangle();
        var rect = new System.Drawing.RectangleF(left, top, width, layoutRectangle.Height);
        var graphicsState = buce.Save();
        buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        if (!buci.GetLeftHandle().aqmb())
        {
            // Only the interior variant can return null, which is why this path is null-checked
            // and the outline path below is not.
            var graphicsPath = BuildFramePath(buci, rect, true);
            if (graphicsPath != null)
            {
                var flag = false;
                if (!buci.GetLeftHandle().aqmb() && buci.GetLeftHandle().aqmd().azfr() == FillKind3.Vector && !buci.GetLeftHandle().aqmd().azfq().tgv())
                {
                    flag = true;
                }

                // The tgx value is kept so the rotation adjustment made for a Vector fill whose
                // tgv is false can be put back after filling, leaving the shape's fill settings as
                // they were.
                var backgroundColor = buci.GetLeftHandle().aqmd().azfq().tgx();
                if (IsRotated & flag)
                {
                    var hss = buci.GetLeftHandle().aqmd().azfq();
                    // Subtracts the shape's rotation for this fill only; e.g. 90 with a rotation
                    // of 30 becomes 60, restored right after FillPath.
                    hss.tgu(hss.tgx() - buci.GetRotation());
                }

                var brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), graphicsPath);
                buce.FillPath(brush, graphicsPath);
                if (IsRotated & flag) buci.GetLeftHandle().aqmd().azfq().tgu(backgroundColor);
                // Brush and path hold GDI+ resources, so both are disposed as soon as the fill is
                // done.
                brush.Dispose();
                graphicsPath.Dispose();
            }
        }

        if (!buci.GetRightHandle().bera())
        {
            // With ifInterior false the degenerate shape yields the open top-edge-and-centre-line
            // figure instead of null.
            var graphicsPath = BuildFramePath(buci, rect, false);
            var fenByStyle = ShapeGeometry.CreatePen(buci.GetRightHandle());
            buce.DrawPath(fenByStyle, graphicsPath);
            fenByStyle.Dispose();
            graphicsPath.Dispose();
        }

        DrawOutline();
        buce.RestoreState(graphicsState);
    }

    /// <summary>
    /// Insets the box by the text body's margins: bnpw and bnpx move the left and top edges in, and
    /// bnpy and bnpz also come off the width and height; e.g. bnpw 5 and bnpy 3 turn a 100-wide box
    /// at X into a 92-wide box at X+5.
    /// </summary>
    internal override System.Drawing.RectangleF FitTextWidth(System.Drawing.RectangleF rect)
    {
        rect.X += (float)buci.GetTextBody().bnpw();
        rect.Width -= (float)(buci.GetTextBody().bnpw() + buci.GetTextBody().bnpy());
        rect.Y += (float)buci.GetTextBody().bnpx();
        rect.Height -= (float)(buci.GetTextBody().bnpx() + buci.GetTextBody().bnpz());
        // Negative sizes are clamped to 0.001 rather than zero so the rectangle never counts as
        // empty.
        if (rect.Width < 0.0)
        {
            rect.Width = 0.001f;
        }

        if (rect.Height < 0.0)
        {
            rect.Height = 0.001f;
        }

        return rect;
    }

    /// <summary>
    /// With no children, TextVerticalOverflow 0 and a non-Center vertical alignment the box keeps
    /// its place with only negative sizes clamped; otherwise it is resized to needHeight about its
    /// vertical middle.
    /// </summary>
    internal override System.Drawing.RectangleF AlignTextHeight(System.Drawing.RectangleF src, int needHeight)
    {
        if (buci.GetChildren().Count == 0 && buci.shape.TextVerticalOverflow == 0 &&
            buci.GetVerticalAlignment() != Aspose.Cells.TextAlignmentType.Center)
        {
            if (src.Width < 0.0)
            {
                src.Width = 0.001f;
            }

            if (src.Height < 0.0)
            {
                src.Height = 0.001f;
            }
        }
        else
        {
            // Half the difference comes off the top: height 20 and needHeight 30 give offset 5, so
            // Y moves up 5 and the box is 30 tall with the same centre; a smaller needHeight
            // shrinks it about the centre.
            var offset = (needHeight - src.Height) / 2f;
            src = new System.Drawing.RectangleF(src.X, src.Y - offset, src.Width, needHeight);
        }

        return src;
    }

    /// <summary>
    /// Returns top centre, the left corner, bottom centre and the right corner, with both corners
    /// headHeight above the bottom. headHeight is half the shorter side, or the second adjust value
    /// times the shorter side when the geometry has exactly two; 40 x 80 bounds give 20 by default.
    /// </summary>
    internal static System.Drawing.PointF[] BuildAdjustedPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
    {
        var left = bounds.X;
        var top = bounds.Y;
        var right = bounds.X + bounds.Width;
        var bottom = bounds.Y + bounds.Height;
        var centerX = left + bounds.Width / 2f;
        var width = bounds.Width;
        var height = bounds.Height;
        var headHeight = System.Math.Min(width, height) * 0.5f;
        if (geometry != null && geometry.ShapeAdjustValues.Count == 2)
            headHeight = System.Math.Min(width, height) * (float)geometry.ShapeAdjustValues[1].Value;
        return new System.Drawing.PointF[4]
        {
            new System.Drawing.PointF(centerX, top),
            new System.Drawing.PointF(left, bottom - headHeight),
            new System.Drawing.PointF(centerX, bottom),
            new System.Drawing.PointF(right, bottom - headHeight)
        };
    }
}
