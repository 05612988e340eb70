/*
 * Draws a custom-geometry shape whose outline comes from a fixed set of formulas plus one adjust
 * value, and offers a helper that builds a left-pointing triangle for a rectangle. The constructor
 * may mirror the canvas horizontally, so everything Draw produces lands in the mirrored space.
 * Draw reads the adjust value from the frame and builds a ShapeGeometry3. It turns that geometry
 * into paths at the shape's position and size. It then fills and strokes one path and draws the
 * text, all between a Save and a RestoreState on the shared GraphicsCanvas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape9 : ShapeBase
{
    internal ArrowShape9(RenderContext context, float left, float top, ShapeOptions2 options)
        : base(context, left, top, options)
    {
        // Flip type 4 mirrors left to right: the matrix maps x to bounds.Width - x and leaves y
        // alone, so with a width of 100 a point at x 20 lands at x 80.
        int flip = RenderContext2.FlipType;
        if (flip == 4)
        {
            RectangleF bounds = RenderContext2.GetBounds();
            Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, bounds.Width, 0f);
            // The canvas is restored first and the mirror is then multiplied onto the resulting
            // transform, so these two calls must stay in this order.
            GraphicsCanvas.Restore();
            GraphicsCanvas.MultiplyTransform(matrix);
        }
    }

    internal override void Draw()
    {
        // The frame's first adjust value is used when the frame exists and has any; otherwise,
        // including when there is no frame at all, the value falls back to 8333.
        long adjustValue;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 0)
            {
                adjustValue = Convert.ToInt64(RenderContext2.GetFrame().AdjustValues[0]);
            }
            else
            {
                adjustValue = 8333L;
            }
        }
        else
        {
            adjustValue = 8333L;
        }

        // The single named Dimension carries the adjust value into the geometry, while the
        // formula, path and bound tables are fixed and refer to values through the large constants
        // as given. Both PathDefinitions share the same point list: the first ends with Close and
        // uses ArcDirection.Normal, the second stays open with ArcDirection.None and both trailing
        // flags set.
        ShapeGeometry3 geometry = new ShapeGeometry3(
            new Dimension[]
            {
                new Dimension(StringTable.Get(-301429018), adjustValue)
            },
            new ColorStop[]
            {
                new ColorStop(StringTable.Get(-300964257), BorderStyle.MultiplyDivide, 50000L, -27273042329603L, -27273042329604L, false),
                new ColorStop(StringTable.Get(-301288514), BorderStyle.Pin, 0L, 27273042316901L, -27273042329612L, false),
                new ColorStop(StringTable.Get(-301288712), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329613L, 100000L, false),
                new ColorStop(StringTable.Get(-301288713), BorderStyle.AddSubtract, -27273042329611L, 0L, -27273042329614L, false),
                new ColorStop(StringTable.Get(-300965867), BorderStyle.Cosine, -27273042329602L, 2700000L, 0L, false),
                new ColorStop(StringTable.Get(-300965885), BorderStyle.Sine, -27273042329614L, 2700000L, 0L, false),
                new ColorStop(StringTable.Get(-300962435), BorderStyle.AddSubtract, -27273042329610L, 0L, -27273042329616L, false),
                new ColorStop(StringTable.Get(-301411484), BorderStyle.AddSubtract, -27273042329614L, 0L, -27273042329617L, false),
                new ColorStop(StringTable.Get(-300962461), BorderStyle.AddSubtract, -27273042329611L, -27273042329617L, -27273042329614L, false),
                new ColorStop(StringTable.Get(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true),
                new ColorStop(StringTable.Get(-300962482), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 2L, true),
                new ColorStop(StringTable.Get(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true)
            },
            new ShapePath3[]
            {
                new ShapePath3(-27273042329610L, -27273042329609L, -27273042329621L),
                new ShapePath3(-27273042329608L, -27273042329607L, -27273042329622L),
                new ShapePath3(-27273042329610L, -27273042329611L, -27273042329623L)
            },
            new GradientPoint[]
            {
                new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316901L, 0L, -27273042329612L, -27273042329608L, -27273042329614L)
            },
            new PathDefinition[]
            {
                new PathDefinition(
                    new FormulaOperator[] { FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.LineTo, FormulaOperator.ArcTo, FormulaOperator.Close },
                    new long[] { -27273042329610L, -27273042329611L, -27273042329602L, -27273042329614L, -27273042329621L, -27273042329621L, -27273042329608L, -27273042329614L, -27273042329602L, -27273042329614L, -27273042329622L, -27273042329621L },
                    0L, 0L, ArcDirection.Normal, false, false),
                new PathDefinition(
                    new FormulaOperator[] { FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.LineTo, FormulaOperator.ArcTo },
                    new long[] { -27273042329610L, -27273042329611L, -27273042329602L, -27273042329614L, -27273042329621L, -27273042329621L, -27273042329608L, -27273042329614L, -27273042329602L, -27273042329614L, -27273042329622L, -27273042329621L },
                    0L, 0L, ArcDirection.None, true, true)
            },
            new BoundPair(-27273042329618L, -27273042329619L),
            new BoundPair(-27273042329610L, -27273042329620L));
        geometry.SetKind(CustomKind.Custom);

        // The shape is placed at its own Left and Top but sized from the render context's
        // rectangle, which is fetched once for the width and again for the height.
        float left = Left;
        float top = Top;
        RectangleF rectangle = RenderContext2.GetRectangle();
        float width = rectangle.Width;
        rectangle = RenderContext2.GetRectangle();
        float height = rectangle.Height;
        RectangleF bounds = new RectangleF(left, top, width, height);

        // The saved state is restored at the end so the anti-aliasing turned on here does not
        // carry over to later drawing on the same canvas.
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        GraphicsPath[] paths = geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        if (paths.Length == 0)
        {
            return;
        }
        // Only the second generated path is filled and stroked, and the brush is created against
        // that same path.
        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), paths[1]);
        // Fill and outline are checked independently: a no-fill setting still allows the outline,
        // and a no-line setting still allows the fill.
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            GraphicsCanvas.FillPath(brush, paths[1]);
        }
        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            GraphicsCanvas.DrawPath(pen, paths[1]);
        }
        // Text is drawn after the outline and before the state is restored, so it sits on top of
        // the shape under the same transform.
        base.DrawText();
        GraphicsCanvas.RestoreState(state);
    }

    /// <summary>
    /// Returns a triangle with its tip at the middle of the left edge and its base along the right
    /// edge. For a rectangle at (0,0) sized 10 by 20 the points are (10,0), (0,10) and (10,20).
    /// </summary>
    internal static PointF[] ArrowPoints(RectangleF rectangle)
    {
        float left = rectangle.X;
        float top = rectangle.Y;
        float right = rectangle.X + rectangle.Width;
        float bottom = rectangle.Y + rectangle.Height;
        float middle = top + rectangle.Height / 2f;
        return new PointF[]
        {
            new PointF(right, top),
            new PointF(left, middle),
            new PointF(right, bottom)
        };
    }
}
