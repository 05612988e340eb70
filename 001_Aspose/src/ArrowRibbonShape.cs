/*
 * Builds the outline of an arrow-style ribbon and places its text. GetPath takes the first path
 * from BuildArrowPaths. That method turns the shape's first adjust value, or a default of 50000,
 * into a depth: it divides by the scale from CellGeometryHelpers.GetChartSizeLimit and multiplies
 * by the shorter side of the bounds. DrawText works on buci's rectangle, font, alignment and
 * rotation, then hands the final box to ShapeGeometry.DrawTextBox. BuildArrowPoints is a separate
 * four-point helper that reads the adjust value from a Geometry as a plain fraction, without
 * dividing it by a scale.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

#nullable enable
internal sealed class ArrowRibbonShape : ShapeBase
{
    internal ArrowRibbonShape(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
    {
    }

    internal override GraphicsPath? GetPath(RectangleF bounds)
    {
        return BuildArrowPaths(buci, bounds)[0];
    }

    internal static GraphicsPath[] BuildArrowPaths(ShapeObject shape, RectangleF bounds)
    {
        float x;
        float y;
        float width;
        float height;
        x = bounds.X;
        y = bounds.Y;
        width = bounds.Width;
        height = bounds.Height;
        float offset = 0;
        float size = Math.Min(width, height);
        float scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        if (shape.GetFrame() != null)
        {
            if (shape.GetFrame().buyr.Count > 0)
            {
                offset = size * (Convert.ToSingle(shape.GetFrame().buyr[0]) / scale);
            }
            else
            {
                offset = size * (50000 / scale);
            }
        }
        else
        {
            offset = size * (50000 / scale);
        }

        GraphicsPath path = new GraphicsPath();
        // Six points trace a chevron: across the top to width minus offset, out to a tip at the
        // right middle, back along the bottom, then in to a notch offset from the left edge. For
        // example, bounds 0,0,200,100 with offset 40 give (0,0), (160,0), (200,50), (160,100),
        // (0,100) and (40,50).
        PointF[] points = new PointF[6];
        points[0] = new PointF(x, y);
        points[1] = new PointF(x + width - offset, y);
        points[2] = new PointF(x + width, y + height / 2);
        points[3] = new PointF(x + width - offset, y + height);
        points[4] = new PointF(x, y + height);
        points[5] = new PointF(x + offset, y + height / 2);
        path.AddPolygon(points);
        return new GraphicsPath[] { path };
    }

    internal override void DrawText()
    {
        RectangleF textBounds = buci.GetRectangle();
        if (!buci.GetRightHandle().bera())
        {
            textBounds.Inflate(-(buci.GetRightHandle().berj() / 2f), -(buci.GetRightHandle().berj() / 2f));
        }

        var rectangle = buci.GetRectangle();
        var thirdWidth = rectangle.Width / 3;
        var margin = ShapeGeometry.GetFontMarginUnit(buci.GetFont());
        // Left or Top moves the box right by a third of the shape width plus the font margin
        // without narrowing it. Bottom or Right only narrows it by that amount. A 300-wide shape
        // gives a third of 100.
        if (buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top)
        {
            textBounds.X += margin + thirdWidth;
        }
        else if (buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right)
        {
            textBounds.Width -= margin + thirdWidth;
        }

        // When the text equals this StringTable entry nothing is drawn, and the box computed above
        // is dropped.
        if (buci.GetText().Equals(StringTable.xjd(-301373166)))
        {
            return;
        }

        textBounds = BrushFactory2.RotateRectangle(buci.GetRectangle(), (float)buci.GetRotation(), textBounds);
        ShapeGeometry.DrawTextBox(buce, buci, textBounds, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment(), buci.GetTextDirection());
    }

    internal static PointF[] BuildArrowPoints(RectangleF bounds, Geometry? geometry)
    {
        float left;
        float top;
        float size;
        left = bounds.X;
        top = bounds.Y;
        float offset;
        float middleY;
        float width;
        float right;
        right = bounds.X + bounds.Width;
        float bottom = bounds.Y + bounds.Height;
        middleY = top + bounds.Height / 2;
        width = bounds.Width;
        float height = bounds.Height;
        size = Math.Min(width, height);
        offset = size * 0.5f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            offset = size * (float)geometry.ShapeAdjustValues[0].Value;
        }

        PointF[] points = new PointF[4];
        points[0] = new PointF(left + (width - offset) / 2, top);
        points[1] = new PointF(left + offset, middleY);
        points[2] = new PointF(points[0].X, bottom);
        points[3] = new PointF(right, middleY);
        return points;
    }
}
