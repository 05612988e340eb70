/*
 * Draws one custom shape from fixed geometry tables, filling and outlining each path it produces,
 * and supplies the rectangle its text is laid into. The constructor applies any mirroring before
 * drawing starts. Render builds the geometry using one value taken from the shape's frame.
 * InsetRectangle shrinks the text box to the rectangle that fits inside the ellipse bounded by the
 * shape, and GetBevelPoints is a static helper returning nine points on and within that ellipse
 * for a given rectangle.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeFillRenderer : ShapeBase
{
    internal ShapeFillRenderer(RenderContext context, float x, float y, ShapeOptions2 options)
        : base(context, x, y, options)
    {
        // Flip kinds 2, 3 and 4 mirror within the shape bounds. Kind 2 maps y to height - y
        // (height 50 sends y 10 to 40), kind 3 also maps x to width - x, and kind 4 maps only x;
        // any other kind leaves the transform unchanged. Each matrix is multiplied onto the canvas
        // transform after Canvas.Restore.
        switch (Shape.FlipKind)
        {
            case 2:
                {
                    RectangleF bounds = Shape.GetBounds();
                    Matrix matrix = new Matrix(1f, 0f, 0f, -1f, 0f, bounds.Height);
                    Canvas.Restore();
                    Canvas.MultiplyTransform(matrix);
                    break;
                }
            case 3:
                {
                    RectangleF bounds = Shape.GetBounds();
                    float width = bounds.Width;
                    bounds = Shape.GetBounds();
                    Matrix matrix = new Matrix(-1f, 0f, 0f, -1f, width, bounds.Height);
                    Canvas.Restore();
                    Canvas.MultiplyTransform(matrix);
                    break;
                }
            case 4:
                {
                    RectangleF bounds = Shape.GetBounds();
                    Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, bounds.Width, 0f);
                    Canvas.Restore();
                    Canvas.MultiplyTransform(matrix);
                    break;
                }
        }
    }

    internal override void Render()
    {
        long adjustValue = 0L;
        // The only shape-dependent geometry input is the frame's first adjust value, or 100000
        // when there is no frame or it has no adjust values.
        adjustValue = ((Shape.GetFrame() == null) ? 100000 : ((Shape.GetFrame().AdjustValues.Count <= 0) ? 100000 : Convert.ToInt64(Shape.GetFrame().AdjustValues[0])));
        // The tables below go to ShapeGeometry3 as they stand, and nothing in this method reads or
        // changes them, so changing the outline means editing these literals.
        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[1]
        {
            new Dimension("mso-wrap-style", adjustValue)
        }, new ColorStop[23]
        {
            new ColorStop("center", (BorderStyle)11, 0L, 27273042316901L, 200000L, false),
            new ColorStop("topLeft", (BorderStyle)14, 2L, 0L, 0L, false),
            new ColorStop("0", (BorderStyle)0, -27273042329630L, -27273042329613L, 1L, false),
            new ColorStop("0 center", (BorderStyle)0, -27273042329631L, -27273042329613L, 1L, false),
            new ColorStop("@0 1 2", (BorderStyle)0, -27273042329614L, -27273042329612L, 100000L, false),
            new ColorStop("center @0 1 2", (BorderStyle)0, -27273042329615L, -27273042329612L, 100000L, false),
            new ColorStop("bottomRight", (BorderStyle)7, -27273042329616L, 2700000L, 0L, false),
            new ColorStop("#1", (BorderStyle)13, -27273042329617L, 2700000L, 0L, false),
            new ColorStop("@11 @12 @13 @14", (BorderStyle)1, -27273042329606L, -27273042329618L, 0L, false),
            new ColorStop("@17 @18 @19 @20", (BorderStyle)1, -27273042329607L, 0L, -27273042329619L, false),
            new ColorStop("@22 @23 @4 @5", (BorderStyle)2, -27273042329606L, -27273042329620L, 2L, false),
            new ColorStop("@12 #0 @23 @24", (BorderStyle)2, -27273042329607L, -27273042329621L, 2L, false),
            new ColorStop("top left", (BorderStyle)7, -27273042329630L, 2700000L, 0L, false),
            new ColorStop("#0,#1 bottomRight", (BorderStyle)13, -27273042329631L, 2700000L, 0L, false),
            new ColorStop("@54 @55 @56 @57 @53 @52", (BorderStyle)1, -27273042329606L, 0L, -27273042329624L, false),
            new ColorStop("topLeft @3 @4 topRight @5 bottomRight @6 bottomLeft @7", (BorderStyle)1, -27273042329606L, -27273042329624L, 0L, false),
            new ColorStop("@60", (BorderStyle)1, -27273042329607L, 0L, -27273042329625L, false),
            new ColorStop("0,@0 @2,21600 21600,@0 @2,0", (BorderStyle)1, -27273042329607L, -27273042329625L, 0L, false),
            new ColorStop("@108", (BorderStyle)0, -27273042329602L, 1L, 2L, true),
            new ColorStop("@108", (BorderStyle)0, -27273042329603L, 1L, 2L, true),
            new ColorStop("@110", (BorderStyle)0, -27273042329601L, 1L, 4L, true),
            new ColorStop("@111", (BorderStyle)0, -27273042329601L, 1L, 2L, true),
            new ColorStop("@112", (BorderStyle)0, -27273042329601L, 3L, 4L, true)
        }, new ShapePath3[8]
        {
            new ShapePath3(-27273042329610L, -27273042329607L, 0L),
            new ShapePath3(-27273042329627L, -27273042329629L, -27273042329632L),
            new ShapePath3(-27273042329606L, -27273042329611L, -27273042329632L),
            new ShapePath3(-27273042329626L, -27273042329629L, -27273042329632L),
            new ShapePath3(-27273042329608L, -27273042329607L, -27273042329633L),
            new ShapePath3(-27273042329626L, -27273042329628L, -27273042329634L),
            new ShapePath3(-27273042329606L, -27273042329609L, -27273042329634L),
            new ShapePath3(-27273042329620L, -27273042329621L, -27273042329634L)
        }, new GradientPoint[1]
        {
            new GradientPoint(false, 27273042316901L, 0L, 200000L, 9223372036854775807L, 9223372036854775807L, 9223372036854775807L, -27273042329620L, -27273042329609L)
        }, new PathDefinition[1]
        {
            new PathDefinition(new FormulaOperator[7]
            {
                (FormulaOperator)1,
                (FormulaOperator)3,
                (FormulaOperator)4,
                (FormulaOperator)4,
                (FormulaOperator)3,
                (FormulaOperator)3,
                (FormulaOperator)0
            }, new long[22]
            {
                -27273042329608L,
                -27273042329607L,
                -27273042329630L,
                -27273042329631L,
                -27273042329633L,
                -27273042329632L,
                -27273042329622L,
                -27273042329609L,
                -27273042329620L,
                -27273042329621L,
                -27273042329610L,
                -27273042329623L,
                -27273042329610L,
                -27273042329607L,
                -27273042329630L,
                -27273042329631L,
                0L,
                -27273042329632L,
                -27273042329630L,
                -27273042329631L,
                -27273042329632L,
                -27273042329632L
            }, 0L, 0L, (ArcDirection)1, true, true)
        }, new BoundPair(-27273042329626L, -27273042329628L), new BoundPair(-27273042329627L, -27273042329629L));
        geometry.SetKind(CustomKind.Custom);
        float x = OffsetX;
        float y = OffsetY;
        RectangleF rectangleF = Shape.GetRectangle();
        float width = rectangleF.Width;
        rectangleF = Shape.GetRectangle();
        // The drawing box takes its origin from the renderer offsets and its size from the shape's
        // rectangle; GetPaths receives it as separate coordinates.
        RectangleF rectF = new RectangleF(x, y, width, rectangleF.Height);
        GraphicsState state = Canvas.Save();
        // Smoothing is switched on only after the graphics state has been saved.
        Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        // GetRightHandle() supplies the outline pen and GetLeftHandle() the fill. Each is skipped
        // when its IsNone() is true.
        LinePen pen = ShapeGeometry.CreatePen(Shape.GetRightHandle());
        GraphicsPath[] paths = geometry.GetPaths(rectF.X, rectF.Y, rectF.Width, rectF.Height);
        int count = paths.Length;
        if (count != 0)
        {
            // Each path is filled before it is outlined, so the outline lies over the fill. The
            // brush is built per path because CreateFillBrush takes the path, and it is disposed
            // right after use.
            for (int i = 0; i < count; i++)
            {
                if (!Shape.GetLeftHandle().IsNone())
                {
                    Brush brush = ShapeGeometry.CreateFillBrush(Shape.GetLeftHandle(), paths[i]);
                    Canvas.FillPath(brush, paths[i]);
                    brush.Dispose();
                }
                if (!Shape.GetRightHandle().IsNone())
                {
                    Canvas.DrawPath(pen, paths[i]);
                }
            }
            // Text is drawn once, after every path, so it sits above all of them; when there are
            // no paths, nothing is drawn at all.
            base.DrawText();
            Canvas.RestoreState(state);
        }
    }

    internal override RectangleF InsetRectangle(RectangleF rect)
    {
        // 0.5 - √2/4, about 0.1464, is the margin at which a rectangle fits inside the ellipse
        // bounded by the shape. A 100 by 60 shape loses 14.64 and 8.79 on each side, leaving about
        // 70.71 by 42.43, before the base class applies its own inset. The margins come from the
        // shape's rectangle, not from rect.
        float ratio = 0.5f - (float)Math.Sqrt(2.0) / 4f;
        RectangleF rectangleF = Shape.GetRectangle();
        float insetX = rectangleF.Width * ratio;
        rectangleF = Shape.GetRectangle();
        float insetY = rectangleF.Height * ratio;
        rect.X += insetX;
        rect.Y += insetY;
        rect.Width -= 2f * insetX;
        rect.Height -= 2f * insetY;
        return base.InsetRectangle(rect);
    }

    internal static PointF[] GetBevelPoints(RectangleF rect, Geometry geometry)
    {
        float left = rect.X;
        float top = rect.Y;
        float width;
        float height;
        float centerX;
        float centerY;
        float adjust;
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;
        centerX = left + rect.Width / 2f;
        centerY = top + rect.Height / 2f;
        width = rect.Width;
        height = rect.Height;
        adjust = 0f;
        // With no geometry or no adjust values, adjust stays 0, which puts the last point at the
        // center.
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            adjust = (float)geometry.ShapeAdjustValues[0].Value;
        }
        float ratio = (float)(0.5 - Math.Sqrt(2.0) / 4.0);
        // The first eight points go round the ellipse bounded by rect, starting at the right
        // middle and passing the bottom, left and top. The diagonal points use the same 0.1464
        // margin as InsetRectangle: for a 100 by 80 rect at the origin, the bottom-right one is
        // about (85.36, 68.28). The ninth point moves from the center by adjust times half the
        // width to the right and half the height upward, so adjust 0.5 gives (75, 20).
        return new PointF[9]
        {
            new PointF(right, centerY),
            new PointF(left + width * (1f - ratio), top + height * (1f - ratio)),
            new PointF(centerX, bottom),
            new PointF(left + width * ratio, top + height * (1f - ratio)),
            new PointF(left, centerY),
            new PointF(left + width * ratio, top + height * ratio),
            new PointF(centerX, top),
            new PointF(left + width * (1f - ratio), top + height * ratio),
            new PointF(centerX + adjust * width / 2f, centerY - adjust * height / 2f)
        };
    }
}
