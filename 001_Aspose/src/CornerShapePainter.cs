/*
 * Draws a shape built from five GraphicsPath parts: body, roll, curl, end and tip. Each part's
 * geometry depends on Shape.Variant and on a size taken from the shape's first adjust value.
 * Render asks CreatePath for each part and pairs each with a brush from the left handle. It fills
 * all five when that handle has a fill, strokes all five with the right handle's pen when that is
 * set, and releases the GDI+ objects before drawing the text. Variants 1 and 2 mirror each other
 * vertically, 4 mirrors 1 horizontally and 3 mirrors 2 horizontally. Any other Variant value
 * leaves every path empty, so only the text appears.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CornerShapePainter : ShapeBase
{
    /// <summary>
    /// The renderer is handed to the base class as the ShapeObject that Shape later exposes.
    /// </summary>
    internal CornerShapePainter(RenderContext context, float x, float y, ShapeRenderer2 renderer)
        : base(context, x, y, (ShapeObject)renderer)
    {
    }

    internal override void Render()
    {
        float left = Shape.GetLeft();
        float top = Shape.GetTop();
        float width = Shape.GetWidth();
        float height = Shape.GetHeight();
        // The right handle supplies the outline pen and the left handle supplies every fill, so
        // the two can be toggled independently.
        LinePen pen = BrushFactory2.CreateLinePen(Shape.GetRightHandle());
        GraphicsPath mainPath = CreatePath(left, top, width, height, 0);
        Brush mainBrush = BrushFactory2.GetFillBrush(Shape.GetLeftHandle(), mainPath);
        GraphicsPath rollPath = CreatePath(left, top, width, height, 1);
        Brush rollBrush = BrushFactory2.GetFillBrush(Shape.GetLeftHandle(), rollPath);
        GraphicsPath curlPath = CreatePath(left, top, width, height, 2);
        // The curl and the tip get gradient brushes, while the body, roll and end get plain fills,
        // so the curled parts shade differently.
        Brush curlBrush = BrushFactory2.GetGradientFillBrush(Shape.GetLeftHandle(), curlPath, 0.8f, 0f);
        GraphicsPath endPath = CreatePath(left, top, width, height, 3);
        Brush endBrush = BrushFactory2.GetFillBrush(Shape.GetLeftHandle(), endPath);
        GraphicsPath tipPath = CreatePath(left, top, width, height, 4);
        Brush tipBrush = BrushFactory2.GetGradientFillBrush(Shape.GetLeftHandle(), tipPath, 0.8f, 0f);
        // The fill order matters: later fills paint over earlier ones. The body goes first, then
        // the roll and end, and the curl and tip last, so those appear on top.
        if (!Shape.GetLeftHandle().IsNone())
        {
            Canvas.FillPath(mainBrush, mainPath);
            Canvas.FillPath(rollBrush, rollPath);
            Canvas.FillPath(endBrush, endPath);
            Canvas.FillPath(curlBrush, curlPath);
            Canvas.FillPath(tipBrush, tipPath);
        }
        // The outlines are stroked after all fills, so no fill covers a stroke.
        if (!Shape.GetRightHandle().IsNone())
        {
            Canvas.DrawPath(pen, mainPath);
            Canvas.DrawPath(pen, rollPath);
            Canvas.DrawPath(pen, curlPath);
            Canvas.DrawPath(pen, endPath);
            Canvas.DrawPath(pen, tipPath);
        }
        // Brushes and paths are created per call and released here, before the text, so nothing
        // from this frame outlives Render.
        mainBrush.Dispose();
        rollBrush.Dispose();
        curlBrush.Dispose();
        endBrush.Dispose();
        tipBrush.Dispose();
        mainPath.Dispose();
        rollPath.Dispose();
        curlPath.Dispose();
        endPath.Dispose();
        tipPath.Dispose();
        // The text is drawn last, over the finished shape.
        base.RenderText();
    }

    /// <summary>
    /// The part number selects the figure: 0 is the body, 1 the roll, 2 the curl and 3 the end. Any
    /// other value falls to the final else branch, which is the tip.
    /// </summary>
    private GraphicsPath CreatePath(float left, float top, float width, float height, int part)
    {
        GraphicsPath path = new GraphicsPath();
        // Reads the shorter side from Shape itself, not from the parameters. Render passes Shape's
        // own dimensions, so the two agree.
        float shortSide = Shape.GetWidth() > Shape.GetHeight() ? Shape.GetHeight() : Shape.GetWidth();
        float size;
        if (Shape.GetFrame().AdjustValues.Count > 0)
        {
            // The size scales with the shorter side. For example, if Scale were 100000, an adjust
            // value of 12500 on a 200×80 shape would give 12500 × 80 / 100000 = 10.
            size = Convert.ToSingle(((IndexPair2)Shape.GetFrame().AdjustValues[0]).GetRow()) * shortSide / Scale;
        }
        else
        {
            // With no adjust values the fixed default factor is used in the same formula.
            size = 2761f * shortSide / Scale;
        }
        // GDI+ measures arc angles clockwise from the positive x-axis with y pointing down. The
        // negative sweeps in the mirrored variants therefore run counter-clockwise to reverse
        // direction.
        switch (Shape.Variant)
        {
            // Variant 1 puts the roll along the top edge with the curl near the top-left, and the
            // end at the bottom-left corner.
            case 1:
                if (part == 0)
                {
                    // The first figure arcs over the top-left circle, runs down the line x = left
                    // + size and turns into the bottom-left corner.
                    path.AddArc(left + size, top, size, size, 0f, -180f);
                    path.AddLine(left + size, top + size / 2f, left + size, top + height - size / 2f);
                    path.AddArc(left, top + height - size, size, size, 0f, 90f);
                    // StartFigure keeps GDI+ from joining the previous figure's end to the next
                    // segment with an automatic line.
                    path.StartFigure();
                    // The second figure follows the bottom edge, climbs the right side and ends in
                    // a half-size arc inside the top roll, then a short line back toward the roll.
                    path.AddLine(left + size / 2f, top + height, left + width - 1.5f * size, top + height);
                    path.AddArc(left + width - 2f * size, top + height - size, size, size, 90f, -90f);
                    path.AddLine(left + width - size, top + height - size / 2f, left + width - size, top + size);
                    path.AddArc(left + 1.25f * size, top + size / 2f, size / 2f, size / 2f, 90f, 180f);
                    path.AddLine(left + 1.5f * size, top + size / 2f, left + 2f * size, top + size / 2f);
                }
                else if (part == 1)
                {
                    // The roll is half of the top-left circle plus a closed band between top and
                    // top + size that ends in a half circle at the right edge.
                    path.AddArc(left + size, top, size, size, -90f, 180f);
                    path.StartFigure();
                    path.AddLine(left + 1.5f * size, top + size, left + width - size / 2f, top + size);
                    path.AddArc(left + width - size, top, size, size, 90f, -180f);
                    path.AddLine(left + width - size / 2f, top, left + 1.5f * size, top);
                }
                else if (part == 2)
                {
                    // CloseFigure joins the small arc back to the quarter arc, making a closed
                    // wedge that the gradient brush can fill.
                    path.AddArc(left + size, top, size, size, 0f, 90f);
                    path.AddArc(left + 1.25f * size, top + size / 2f, size / 2f, size / 2f, 90f, 180f);
                    path.CloseFigure();
                }
                else if (part == 3)
                {
                    // The end is a half-size half circle at the bottom-left plus three lines
                    // forming the strip beside it.
                    path.AddArc(left + 0.25f * size, top + height - size, size / 2f, size / 2f, -90f, 180f);
                    path.StartFigure();
                    path.AddLine(left + size / 2f, top + height - size / 2f, left + size, top + height - size / 2f);
                    path.AddLine(left + size, top + height - size / 2f, left + size, top + height - size);
                    path.AddLine(left + size, top + height - size, left + size / 2f, top + height - size);
                }
                else
                {
                    // The tip reverses the small arc and then traces most of the full-size
                    // bottom-left circle.
                    path.AddArc(left + 0.25f * size, top + height - size, size / 2f, size / 2f, 90f, -180f);
                    path.StartFigure();
                    path.AddArc(left, top + height - size, size, size, -90f, -270f);
                    path.AddLine(left + size, top + height - size / 2f, left + size / 2f, top + height - size / 2f);
                }
                break;
            // Variant 2 mirrors variant 1 top to bottom, with the roll along the bottom edge and
            // the end at the top-left. The angles are negated or shifted to 270 to match.
            case 2:
                if (part == 0)
                {
                    // The body starts with the lower half of the bottom-left circle and runs up to
                    // a quarter arc at the top-left corner.
                    path.AddArc(left + size, top + height - size, size, size, 0f, 180f);
                    path.AddLine(left + size, top + height - size / 2f, left + size, top + size / 2f);
                    path.AddArc(left, top, size, size, 0f, -90f);
                    path.StartFigure();
                    path.AddLine(left + size / 2f, top, left + width - 1.5f * size, top);
                    path.AddArc(left + width - 2f * size, top, size, size, 270f, 90f);
                    path.AddLine(left + width - size, top + size / 2f, left + width - size, top + height - size);
                    path.AddArc(left + 1.25f * size, top + height - size, size / 2f, size / 2f, 270f, -180f);
                    path.AddLine(left + 1.5f * size, top + height - size / 2f, left + 2f * size, top + height - size / 2f);
                }
                else if (part == 1)
                {
                    // The roll band runs between top + height − size and the bottom edge.
                    path.AddArc(left + size, top + height - size, size, size, 270f, 180f);
                    path.StartFigure();
                    path.AddLine(left + 1.5f * size, top + height, left + width - size / 2f, top + height);
                    path.AddArc(left + width - size, top + height - size, size, size, 90f, -180f);
                    path.AddLine(left + width - size / 2f, top + height - size, left + 1.5f * size, top + height - size);
                }
                else if (part == 2)
                {
                    // The curl wedge sits inside the bottom roll.
                    path.AddArc(left + size, top + height - size, size, size, 0f, -90f);
                    path.AddArc(left + 1.25f * size, top + height - size, size / 2f, size / 2f, 270f, -180f);
                    path.CloseFigure();
                }
                else if (part == 3)
                {
                    // The end pieces sit at the top-left, a half circle plus the strip lines.
                    path.AddArc(left + 0.25f * size, top + size / 2f, size / 2f, size / 2f, 270f, 180f);
                    path.StartFigure();
                    path.AddLine(left + size / 2f, top + size, left + size, top + size);
                    path.AddLine(left + size, top + size, left + size, top + size / 2f);
                    path.AddLine(left + size, top + size / 2f, left + size / 2f, top + size / 2f);
                }
                else
                {
                    path.AddArc(left + 0.25f * size, top + size / 2f, size / 2f, size / 2f, 270f, 180f);
                    path.StartFigure();
                    // The 270-degree sweep traces most of the top-left circle for the tip.
                    path.AddArc(left, top, size, size, 90f, 270f);
                    path.AddLine(left + size, top + size / 2f, left + size / 2f, top + size / 2f);
                }
                break;
            // Variant 4 mirrors variant 1 left to right, with the curl near the top-right, the
            // roll still along the top and the end at the bottom-right.
            case 4:
                if (part == 0)
                {
                    // The x positions count back from left + width, so every variant-1 offset
                    // reappears measured from the right edge.
                    path.AddArc(left + width - 2f * size, top, size, size, 180f, 180f);
                    path.AddLine(left + width - size, top + size / 2f, left + width - size, top + height - size / 2f);
                    path.AddArc(left + width - size, top + height - size, size, size, 180f, -90f);
                    path.StartFigure();
                    path.AddLine(left + width - size / 2f, top + height, left + 1.5f * size, top + height);
                    path.AddArc(left + size, top + height - size, size, size, 90f, 90f);
                    path.AddLine(left + size, top + height - size / 2f, left + size, top + size);
                    path.AddArc(left + width - 1.75f * size, top + size / 2f, size / 2f, size / 2f, 90f, -180f);
                    path.AddLine(left + width - 1.5f * size, top + size / 2f, left + width - 2f * size, top + size / 2f);
                }
                else if (part == 1)
                {
                    // The roll band runs leftward along the top and turns through the top-left
                    // half circle. The separate half circle at the right forms the curl side.
                    path.AddLine(left + width - 1.5f * size, top, left + size / 2f, top);
                    path.AddArc(left, top, size, size, 270f, -180f);
                    path.AddLine(left + size / 2f, top + size, left + width - 1.5f * size, top + size);
                    path.StartFigure();
                    path.AddArc(left + width - 2f * size, top, size, size, 90f, 180f);
                }
                else if (part == 2)
                {
                    // The curl wedge is formed at the top-right inside the roll.
                    path.AddArc(left + width - 2f * size, top, size, size, 180f, -90f);
                    path.AddArc(left + width - 1.75f * size, top + size / 2f, size / 2f, size / 2f, 90f, -180f);
                    path.CloseFigure();
                }
                else if (part == 3)
                {
                    // The end is a half circle at the bottom-right with two strip lines.
                    path.AddArc(left + width - 0.75f * size, top + height - size, size / 2f, size / 2f, 90f, 180f);
                    path.StartFigure();
                    path.AddLine(left + width - size / 2f, top + height - size, left + width - size, top + height - size);
                    path.AddLine(left + width - size, top + height - size / 2f, left + width - size / 2f, top + height - size / 2f);
                }
                else
                {
                    path.AddArc(left + width - 0.75f * size, top + height - size, size / 2f, size / 2f, 90f, 180f);
                    // The tip's full-size arc sweeps 270 degrees around the bottom-right circle.
                    path.AddArc(left + width - size, top + height - size, size, size, 270f, 270f);
                    path.StartFigure();
                    path.AddLine(left + width - size, top + height - size / 2f, left + width - size / 2f, top + height - size / 2f);
                }
                break;
            // Variant 3 mirrors variant 2 left to right, with the roll along the bottom, the curl
            // near the bottom-right and the end at the top-right.
            case 3:
                if (part == 0)
                {
                    // The body starts with the bottom-right circle and climbs to the top-right
                    // corner.
                    path.AddArc(left + width - 2f * size, top + height - size, size, size, 180f, -180f);
                    path.AddLine(left + width - size, top + height - size / 2f, left + width - size, top + size / 2f);
                    path.AddArc(left + width - size, top, size, size, 180f, 90f);
                    path.StartFigure();
                    // The second figure crosses the top, drops down x = left + size and runs back
                    // along the roll's upper edge into the small curl arc.
                    path.AddLine(left + width - size / 2f, top, left + 1.5f * size, top);
                    path.AddArc(left + size, top, size, size, 270f, -90f);
                    path.AddLine(left + size, top + size / 2f, left + size, top + height - size);
                    path.AddLine(left + size, top + height - size, left + width - 1.5f * size, top + height - size);
                    path.AddArc(left + width - 1.75f * size, top + height - size, size / 2f, size / 2f, 270f, 180f);
                    path.AddLine(left + width - 1.5f * size, top + height - size / 2f, left + width - 2f * size, top + height - size / 2f);
                }
                else if (part == 1)
                {
                    // The roll band lies along the bottom between top + height − size and top +
                    // height, turning through the bottom-left half circle.
                    path.AddLine(left + width - 1.5f * size, top + height - size, left + size / 2f, top + height - size);
                    path.AddArc(left, top + height - size, size, size, 270f, -180f);
                    path.AddLine(left + size / 2f, top + height, left + width - 1.5f * size, top + height);
                    path.StartFigure();
                    path.AddArc(left + width - 2f * size, top + height - size, size, size, 90f, 180f);
                }
                else if (part == 2)
                {
                    // The curl wedge is built at the bottom-right inside the roll.
                    path.AddArc(left + width - 2f * size, top + height - size, size, size, 270f, -90f);
                    path.AddArc(left + width - 1.75f * size, top + height - size, size / 2f, size / 2f, 90f, -180f);
                    path.CloseFigure();
                }
                else if (part == 3)
                {
                    // The end pieces sit at the top-right: a half circle and the three strip
                    // lines.
                    path.AddArc(left + width - 0.75f * size, top + size / 2f, size / 2f, size / 2f, 270f, -180f);
                    path.StartFigure();
                    path.AddLine(left + width - size / 2f, top + size, left + width - size, top + size);
                    path.AddLine(left + width - size, top + size, left + width - size, top + size / 2f);
                    path.AddLine(left + width - size, top + size / 2f, left + width - size / 2f, top + size / 2f);
                }
                else
                {
                    // The tip pairs the small arc with most of the top-right circle.
                    path.AddArc(left + width - 0.75f * size, top + size / 2f, size / 2f, size / 2f, 270f, -180f);
                    path.AddArc(left + width - size, top, size, size, 90f, -270f);
                    path.AddLine(left + width - size, top + size / 2f, left + width - size / 2f, top + size / 2f);
                    path.StartFigure();
                }
                break;
        }
        // The caller owns the returned path and must dispose of it, as Render does.
        return path;
    }
}
