/*
 * Draws a custom shape as anti-aliased outlines plus its text. BuildPaths combines the shape's
 * first frame adjustment with a fixed single-path geometry and turns it into GraphicsPath objects
 * scaled to the given bounds. Draw strokes each path with a pen built from the context's line
 * settings, then draws the shape text. The canvas state is saved before smoothing is switched on
 * and restored after the text, so the anti-alias setting does not carry over to later drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class AntiAliasedShape : ShapeBase
{
    internal AntiAliasedShape(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
        : base(context, offsetX, offsetY, (ShapeObject)options)
    {
    }

    private static long GetAdjustValue(ShapeObject shapeObject)
    {
        // 50000 is used when the frame is missing or has no adjustments. Otherwise the first
        // adjustment goes through Convert.ToInt64, which throws if that entry cannot be converted.
        long value = 50000L;
        if (shapeObject.GetFrame() != null && shapeObject.GetFrame().Adjustments.Count > 0)
        {
            value = Convert.ToInt64(shapeObject.GetFrame().Adjustments[0]);
        }
        return value;
    }

    internal static GraphicsPath[] BuildPaths(ShapeObject shapeObject, RectangleF bounds)
    {
        // A zero width is replaced with the value from ShapeGeometry.GetShapeAdjustment before the
        // geometry is scaled; the height is used as given.
        if (bounds.Width == 0f)
        {
            bounds.Width = (float)ShapeGeometry.GetShapeAdjustment(shapeObject.shape, true);
        }
        long adjustValue = GetAdjustValue(shapeObject);
        ShapeGeometry3 geometry = new ShapeGeometry3(
            new Dimension[] { new Dimension(StringTable.GetString(-301429113), adjustValue) },
            new ColorStop[] { new ColorStop(StringTable.GetString(-301288831), BorderStyle.None, -27273042329602L, 27273042316901L, 100000L, false) },
            null,
            new GradientPoint[] { new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329607L) },
            new PathDefinition[]
            {
                new PathDefinition(
                    new FormulaOperator[] { FormulaOperator.MoveTo, FormulaOperator.LineTo, FormulaOperator.LineTo, FormulaOperator.LineTo },
                    new long[] { -27273042329608L, -27273042329609L, -27273042329612L, -27273042329609L, -27273042329612L, -27273042329611L, -27273042329610L, -27273042329611L },
                    0L, 0L, ArcDirection.None, true, true)
            },
            new BoundPair(-27273042329608L, -27273042329609L),
            new BoundPair(-27273042329610L, -27273042329611L));
        geometry.SetKind(CustomKind.Custom);
        return geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
    }

    internal override void Draw()
    {
        GraphicsPath[] paths = BuildPaths(RenderContext2, RenderContext2.GetRectangle());
        int count = paths.Length;
        if (count > 0)
        {
            GraphicsState state = GraphicsCanvas.Save();
            GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
            LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
            for (int i = 0; i < count; i++)
            {
                // The line check is inside the loop, so when the line is none no path is stroked,
                // but the text is still drawn and the state restored.
                if (!RenderContext2.GetRightHandle().IsNone())
                {
                    GraphicsCanvas.DrawPath(pen, paths[i]);
                }
            }
            base.DrawText();
            GraphicsCanvas.RestoreState(state);
        }
    }
}
