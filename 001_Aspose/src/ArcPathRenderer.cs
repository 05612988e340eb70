/*
 * Builds and draws a curved two-arc line as a GDI+ GraphicsPath. CreatePath turns the first frame
 * item's row, or a fixed value when there is no frame, into a signed offset scaled to the longer
 * side of the bounds. It flips the sign in two locked or printed cases and hands the offset,
 * origin, size and line weight to BuildArcPath. BuildArcPath reads the arrowhead extents through
 * GetArrowExtent, then adds one of twenty-four arc pairs chosen by orientation, the IsPrinted and
 * IsLocked2 flags, and where the offset lies against half the bounds. UpdateLayout draws only
 * while the right handle is hidden.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcPathRenderer : ShapeBase
{
    internal ArcPathRenderer(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, (ShapeObject)renderer) { }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        float ratio = default;
        // With a frame, the first item's row minus 10800 sets the offset, so a row of 10800 gives
        // none and smaller rows give negative values; e.g. bounds 200 x 100, a row of 16200 and a
        // ShapeScale of 21600 give 200 * 5400 / 21600 = 50.
        if (RenderContext2.GetFrame() != null)
        {
            ratio = (bounds.Width > bounds.Height ? bounds.Width : bounds.Height) * (Convert.ToSingle(((IndexPair2)(RenderContext2.GetFrame().Items[0])).GetRow()) - 10800f) / (float)ShapeScale;
        }
        else
        {
            // Without a frame the result equals what a row of 21600 gives above, e.g. 200 * 10800
            // / 21600 = 100 for the same bounds.
            ratio = (bounds.Width > bounds.Height ? bounds.Width : bounds.Height) * 10800f / (float)ShapeScale;
        }
        // The flip applies when IsLocked2 holds and the shape is not wider than tall, or when
        // IsPrinted holds and it is wider; every other combination keeps the computed sign.
        if ((RenderContext2.IsLocked2() && bounds.Width <= bounds.Height) || (RenderContext2.IsPrinted() && bounds.Width > bounds.Height))
        {
            // 正相反
            ratio = -ratio;
        }

        return BuildArcPath(OriginX, OriginY, ratio, bounds.Width, bounds.Height, RenderContext2.GetRightHandle().GetLineWeight());
    }

    private GraphicsPath BuildArcPath(float x, float y, float offset, float width, float height, float lineWidth)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        // top and bottom receive the begin and end arrowhead extents and stay 0 when there are no
        // arrowheads; one of them shifts every arc along the short axis, down in y for wide shapes
        // and right in x for tall ones.
        float top = 0f;
        float bottom = 0f;
        // num is set to 0 in the wide branch only, so there -(90f + num) is just -90 and -(-90f +
        // num) is 90.
        float num;
        float minOutline = 0f;

        // A begin arrowhead value of 0 skips the lookup and leaves top at 0; the end arrowhead
        // does the same for bottom.
        if (RenderContext2.GetRightHandle().GetBeginArrowHead() != 0)
        {
            GetArrowExtent(RenderContext2.GetRightHandle().GetBeginArrowHead(), RenderContext2.GetRightHandle().GetBeginArrowSize(), RenderContext2.GetRightHandle().GetBeginArrowLength(), RenderContext2.GetRightHandle(), ref minOutline, ref top);
        }

        if (RenderContext2.GetRightHandle().GetEndArrowHead() != 0)
        {
            GetArrowExtent(RenderContext2.GetRightHandle().GetEndArrowHead(), RenderContext2.GetRightHandle().GetEndArrowSize(), RenderContext2.GetRightHandle().GetEndArrowLength(), RenderContext2.GetRightHandle(), ref minOutline, ref bottom);
        }

        // Wide shapes place the arcs side by side along x, compare the offset with half the width,
        // and give every rectangle the full height. A square has equal sides and goes to the tall
        // branch.
        if (width > height)
        {
            num = 0f;
            // Neither printed nor locked, shifted by top. The three offset ranges pick formulas
            // that keep rectangle widths non-negative: -width - 2*offset is positive only below
            // -width/2, and 2*offset - width is positive only above width/2.
            if (!RenderContext2.IsPrinted() && !RenderContext2.IsLocked2())
            {
                if (offset < -width / 2f)
                {
                    // Below -width/2 both rectangles start at the left edge, and the arcs meet at
                    // that edge halfway down; e.g. width 200 and offset -150 give rectangles 100
                    // and 500 wide.
                    graphicsPath.AddArc(x + lineWidth / 2f, y + top + lineWidth / 2f, -width - 2f * offset, height, -(90f + num), -(90f - num));
                    graphicsPath.AddArc(x + lineWidth / 2f, y + top + lineWidth / 2f, width - 2f * offset, height, -180f, -(90f - num));
                }
                else if (offset >= -width / 2f && offset <= width / 2f)
                {
                    // E.g. x 0, y 0, width 200, height 100, offset 50, with no arrowheads and zero
                    // line weight. The first ellipse spans x -150 to 150 and runs clockwise from
                    // its top at x 0 to its right point (150, 50). The second spans 150 to 250 and
                    // runs counterclockwise from its left point (150, 50) to its bottom at (200,
                    // 100). The join lies at x + width/2 + offset.
                    graphicsPath.AddArc(x - width / 2f - offset, y + top + lineWidth / 2f, width + 2f * offset, height, -(90f - num), -(-90f + num));
                    graphicsPath.AddArc(x + width / 2f + offset, y + top + lineWidth / 2f, width - 2f * offset, height, -180f, -(90f - num));
                }
                else
                {
                    graphicsPath.AddArc(x - width / 2f - offset, y + top + lineWidth / 2f, width + 2f * offset, height, -(90f - num), -(-90f + num));
                    // Above width/2 the second rectangle is 2*offset - width wide and starts at
                    // its right point. That point is still x + width/2 + offset, and the arc still
                    // ends at the bottom at x + width.
                    graphicsPath.AddArc(x + 3f * width / 2f - offset, y + top + lineWidth / 2f, 2f * offset - width, height, 0f, -(-90f + num));
                }
            }
            else if (!RenderContext2.IsPrinted() && RenderContext2.IsLocked2())
            {
                if (offset < -width / 2f)
                {
                    graphicsPath.AddArc(x + lineWidth / 2f, y + bottom + lineWidth / 2f, -width - 2f * offset, height, -270f, 90f);
                    graphicsPath.AddArc(x + lineWidth / 2f, y + bottom + lineWidth / 2f, width - 2f * offset, height, -180f, 90f);
                }
                else if (offset >= -width / 2f && offset <= width / 2f)
                {
                    graphicsPath.AddArc(x - width / 2f - offset, y + bottom + lineWidth / 2f, width + 2f * offset, height, -270f, -90f);
                    graphicsPath.AddArc(x + width / 2f + offset, y + bottom + lineWidth / 2f, width - 2f * offset, height, -180f, 90f);
                }
                else
                {
                    graphicsPath.AddArc(x - width / 2f - offset, y + bottom + lineWidth / 2f, width + 2f * offset, height, -270f, -90f);
                    graphicsPath.AddArc(x + 3f * width / 2f - offset, y + bottom + lineWidth / 2f, 2f * offset - width, height, 0f, -90f);
                }
            }
            else if (RenderContext2.IsPrinted() && !RenderContext2.IsLocked2())
            {
                if (offset < -width / 2f)
                {
                    graphicsPath.AddArc(x + lineWidth / 2f, y + top + lineWidth / 2f, width - 2f * offset, height, -90f, -90f);
                    graphicsPath.AddArc(x + lineWidth / 2f, y + top + lineWidth / 2f, -width - 2f * offset, height, -180f, -90f);
                }
                else if (offset >= -width / 2f && offset <= width / 2f)
                {
                    graphicsPath.AddArc(x + width / 2f + offset, y + top + lineWidth / 2f, width - 2f * offset, height, -90f, -90f);
                    graphicsPath.AddArc(x - width / 2f - offset, y + top + lineWidth / 2f, width + 2f * offset, height, 0f, 90f);
                }
                else
                {
                    graphicsPath.AddArc(x + 3f * width / 2f - offset, y + top + lineWidth / 2f, 2f * offset - width, height, -90f, 90f);
                    graphicsPath.AddArc(x - width / 2f - offset, y + top + lineWidth / 2f, width + 2f * offset, height, 0f, 90f);
                }
            }
            else if (offset < -width / 2f)
            {
                graphicsPath.AddArc(x + lineWidth / 2f, y + bottom + lineWidth / 2f, width - 2f * offset, height, -270f, 90f);
                graphicsPath.AddArc(x + lineWidth / 2f, y + bottom + lineWidth / 2f, -width - 2f * offset, height, -180f, 90f);
            }
            else if (offset >= -width / 2f && offset <= width / 2f)
            {
                graphicsPath.AddArc(x + width / 2f + offset, y + bottom + lineWidth / 2f, width - 2f * offset, height, -270f, 90f);
                graphicsPath.AddArc(x - width / 2f - offset, y + bottom + lineWidth / 2f, width + 2f * offset, height, 0f, -90f);
            }
            else
            {
                graphicsPath.AddArc(x + 3f * width / 2f - offset, y + bottom + lineWidth / 2f, 2f * offset - width, height, -270f, -90f);
                graphicsPath.AddArc(x - width / 2f - offset, y + bottom + lineWidth / 2f, width + 2f * offset, height, 0f, -90f);
            }
        }
        else if (!RenderContext2.IsPrinted() && !RenderContext2.IsLocked2())
        {
            // As in the wide case, -2*offset - height is positive only below -height/2 and
            // 2*offset - height only above height/2, so every rectangle height stays non-negative.
            if (offset < -height / 2f)
            {
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + lineWidth / 2f, width, -2f * offset - height, -180f, 90f);
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + lineWidth / 2f, width, height - 2f * offset, -90f, 90f);
            }
            else if (offset >= -height / 2f && offset <= height / 2f)
            {
                // E.g. y 0, height 200, offset 30. The first ellipse spans y -130 to 130 and runs
                // counterclockwise from its left point at y 0 to its bottom at y 130. The second
                // spans 130 to 270 and runs clockwise from its top at y 130 to its right point at
                // y 200, so the join lies at y + height/2 + offset.
                graphicsPath.AddArc(x + top + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, -180f, -90f);
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + height / 2f + offset, width, height - 2f * offset, -90f, 90f);
            }
            else
            {
                graphicsPath.AddArc(x + top + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, -180f, -90f);
                // Above height/2 the second rectangle is 2*offset - height tall and starts at its
                // bottom point, which is still y + height/2 + offset. It then ends at its right
                // point at y + height.
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + 3f * height / 2f - offset, width, 2f * offset - height, -270f, -90f);
            }
        }
        else if (!RenderContext2.IsPrinted() && RenderContext2.IsLocked2())
        {
            if (offset < -height / 2f)
            {
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + lineWidth / 2f, width, -2f * offset + height, -180f, 90f);
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + lineWidth / 2f, width, -height - 2f * offset, -90f, 90f);
            }
            else if (offset >= -height / 2f && offset <= height / 2f)
            {
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + height / 2f + offset, width, height - 2f * offset, -180f, 90f);
                graphicsPath.AddArc(x + top + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, -270f, -90f);
            }
            else
            {
                graphicsPath.AddArc(x + top + lineWidth / 2f, y + 3f * height / 2f - offset, width, -height + 2f * offset, -180f, -90f);
                graphicsPath.AddArc(x + top + lineWidth / 2f, y - height / 2f - offset, width, 2f * offset + height, -270f, -90f);
            }
        }
        else if (RenderContext2.IsPrinted() && !RenderContext2.IsLocked2())
        {
            if (offset < -height / 2f)
            {
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + lineWidth / 2f, width, -2f * offset - height, 0f, -90f);
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + lineWidth / 2f, width, height - 2f * offset, -90f, -90f);
            }
            else if (offset >= -height / 2f && offset <= height / 2f)
            {
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, 0f, 90f);
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + height / 2f + offset, width, height - 2f * offset, -90f, -90f);
            }
            else
            {
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, 0f, 90f);
                graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + 3f * height / 2f - offset, width, 2f * offset - height, -270f, 90f);
            }
        }
        else if (offset < -height / 2f)
        {
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + lineWidth / 2f, width, -2f * offset + height, 0f, -90f);
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + lineWidth / 2f, width, -height - 2f * offset, -90f, -90f);
        }
        else if (offset >= -height / 2f && offset <= height / 2f)
        {
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + height / 2f + offset, width, height - 2f * offset, 0f, -90f);
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y - height / 2f - offset, width, height + 2f * offset, -270f, 90f);
        }
        else
        {
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y + 3f * height / 2f - offset, width, -height + 2f * offset, 0f, 90f);
            graphicsPath.AddArc(x + bottom + lineWidth / 2f, y - height / 2f - offset, width, 2f * offset + height, -270f, 90f);
        }

        return graphicsPath;
    }

    // 线条粗细参数
    private static void GetArrowExtent(ArrowKind kind, ArrowLengthSize size, ArrowHeightKind length, LineEndSettings line, ref float outline, ref float extent)
    {
        // Up to a line weight of 1 the values depend on the arrow kind. A kind not listed leaves
        // outline and extent as passed in, and BuildArcPath passes in 0.
        if (line.GetLineWeight() <= 1f)
        {
            // Every size branch gives the same outline: 8 for Open and 4 for Triangle, Diamond,
            // Oval and Stealth.
            if (size == ArrowLengthSize.Short)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        outline = 4f;
                        break;
                    case ArrowKind.Diamond:
                        outline = 4f;
                        break;
                    case ArrowKind.Open:
                        outline = 8f;
                        break;
                    case ArrowKind.Oval:
                        outline = 4f;
                        break;
                    case ArrowKind.Stealth:
                        outline = 4f;
                        break;
                }
            }
            else if (size == ArrowLengthSize.Medium)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        outline = 4f;
                        break;
                    case ArrowKind.Diamond:
                        outline = 4f;
                        break;
                    case ArrowKind.Open:
                        outline = 8f;
                        break;
                    case ArrowKind.Oval:
                        outline = 4f;
                        break;
                    case ArrowKind.Stealth:
                        outline = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        outline = 4f;
                        break;
                    case ArrowKind.Diamond:
                        outline = 4f;
                        break;
                    case ArrowKind.Open:
                        outline = 8f;
                        break;
                    case ArrowKind.Oval:
                        outline = 4f;
                        break;
                    case ArrowKind.Stealth:
                        outline = 4f;
                        break;
                }
            }
            // The extent varies with length. Narrow gives 4 (Open 8); Medium gives Triangle 6,
            // Open 10 and 4 for the rest; any other length gives 6 (Open 10).
            if (length == ArrowHeightKind.Narrow)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        extent = 4f;
                        break;
                    case ArrowKind.Diamond:
                        extent = 4f;
                        break;
                    case ArrowKind.Open:
                        extent = 8f;
                        break;
                    case ArrowKind.Oval:
                        extent = 4f;
                        break;
                    case ArrowKind.Stealth:
                        extent = 4f;
                        break;
                }
            }
            else if (length == ArrowHeightKind.Medium)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        extent = 6f;
                        break;
                    case ArrowKind.Diamond:
                        extent = 4f;
                        break;
                    case ArrowKind.Open:
                        extent = 10f;
                        break;
                    case ArrowKind.Oval:
                        extent = 4f;
                        break;
                    case ArrowKind.Stealth:
                        extent = 4f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        extent = 6f;
                        break;
                    case ArrowKind.Diamond:
                        extent = 6f;
                        break;
                    case ArrowKind.Open:
                        extent = 10f;
                        break;
                    case ArrowKind.Oval:
                        extent = 6f;
                        break;
                    case ArrowKind.Stealth:
                        extent = 6f;
                        break;
                }
            }
        }
        else
        {
            // Above a line weight of 1 the kind is ignored. Short and Medium sizes give an outline
            // of 3 and any other size gives 5, and the length sets the extent by the same 3, 3, 5
            // scheme.
            if (size == ArrowLengthSize.Short)
            {
                outline = 3f;
            }
            else if (size == ArrowLengthSize.Medium)
            {
                outline = 3f;
            }
            else
            {
                outline = 5f;
            }
            if (length == ArrowHeightKind.Narrow)
            {
                extent = 3f;
            }
            else if (length == ArrowHeightKind.Medium)
            {
                extent = 3f;
            }
            else
            {
                extent = 5f;
            }
        }
    }

    internal override void UpdateLayout()
    {
        // Draws only while the right handle reports not visible, passing PositionX, PositionY and
        // the context rectangle's width and height to Draw on GraphicsCanvas.
        if (!RenderContext2.GetRightHandle().IsVisible())
        {
            Draw(GraphicsCanvas, PositionX, PositionY, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
        }
    }
}
