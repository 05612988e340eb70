/*
 * Draws an arc shape as a closed figure and computes the handle points used to adjust it.
 * BuildArcPath reads the start and end angles from the shape frame's adjust values, falling back
 * to 38 and 270 degrees. ComputeAdjustPoints reads the same pair from a Geometry, normalises it,
 * and places points on the ellipse that fills the given rectangle. AdjustBounds shrinks the bounds
 * to an inscribed rectangle before drawing.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcShape2 : ShapeBase
{
    internal ArcShape2(RenderContext paramRenderContext, float paramFloat1, float paramFloat2, ShapeOptions2 paramShapeOptions) : base(paramRenderContext, paramFloat1, paramFloat2, paramShapeOptions)
    {
    }

    /// <summary>
    /// Only the rectangle's width and height are used; the position comes from OffsetX and OffsetY.
    /// The angles are used as read, without the modulo 360 step that ComputeAdjustPoints applies.
    /// </summary>
    internal override GraphicsPath BuildArcPath(RectangleF paramRectangleF)
    {
        float f3;
        float f4;
        float f1 = OffsetX;
        float f2 = OffsetY;
        float f5 = paramRectangleF.Width;
        float f6 = paramRectangleF.Height;
        GraphicsPath localGraphicsPath = new GraphicsPath();
        f3 = 0.0f;
        f4 = 0.0f;
        if (Shape.GetFrame() != null)
        {
            if (Shape.GetFrame().AdjustValues.Count > 0)
            {
                // Adjust values are stored in 60000ths of a degree, so 2280000 becomes 38 degrees.
                // Index 1 is read only when present; otherwise the default end angle is kept.
                f3 = Convert.ToSingle(Shape.GetFrame().AdjustValues[0]) / 60000.0f;
                f4 = Shape.GetFrame().AdjustValues.Count > 1 ? Convert.ToSingle(Shape.GetFrame().AdjustValues[1]) / 60000.0f : 270f;
            }
            else
            {
                f3 = 38f;
                f4 = 270f;
            }
        }
        else
        {
            f3 = 38f;
            f4 = 270f;
        }
        // The sweep is the end angle minus the start angle (plus 360 when negative), so with the
        // defaults the sweep is 232 degrees.
        localGraphicsPath.AddArc(f1, f2, f5, f6, f3, f4 < f3 ? f4 - f3 + 360.0f : f4 - f3);
        // CloseFigure joins the arc's end back to its start with a straight chord, so a fill
        // covers the segment between the arc and that chord.
        localGraphicsPath.CloseFigure();
        return localGraphicsPath;
    }

    internal override RectangleF AdjustBounds(RectangleF paramRectangleF)
    {
        // The base adjustment runs first, and GetInscribedRect then reduces its result, so the
        // order of these two calls decides the final rectangle.
        paramRectangleF = base.AdjustBounds(paramRectangleF);
        paramRectangleF = CellShapeRenderer.GetInscribedRect(paramRectangleF);
        return paramRectangleF;
    }

    /// <summary>
    /// Returns three points: the start-angle point, the end-angle point, and the midpoint of the
    /// chord between them. The midpoint lies off the arc.
    /// </summary>
    internal static PointF[] ComputeAdjustPoints(RectangleF paramRectangleF, Geometry paramGeometry)
    {
        float f7;
        PointF[] arrayOfPointF;
        float f8;
        float f9;
        float f10;
        float f11;
        float f13;
        float f1 = paramRectangleF.Width;
        float f2 = paramRectangleF.Height;
        float f3 = paramRectangleF.X;
        float f4;
        float f5;
        float f6;
        float f12 = paramRectangleF.Y;
        f6 = f3 + f1 / 2.0f;
        f5 = f12 + f2 / 2.0f;
        f7 = 38f;
        f8 = 270f;
        if (paramGeometry != null && paramGeometry.ShapeAdjustValues.Count > 0)
        {
            f7 = (float)paramGeometry.ShapeAdjustValues[0].GetValue() / 60000.0f;
            f8 = paramGeometry.ShapeAdjustValues.Count > 1 ? (float)paramGeometry.ShapeAdjustValues[1].GetValue() / 60000.0f : 270f;
            // Each angle is brought into the range [0, 360), so -90 becomes 270. The sign test on
            // y below relies on this range.
            f7 %= 360.0f;
            f8 %= 360.0f;
            if (f7 < 0.0f)
            {
                f7 += 360.0f;
            }
            if (f8 < 0.0f)
            {
                f8 += 360.0f;
            }
        }
        arrayOfPointF = new PointF[3];
        f4 = (float)AngleConverter2.DegreesToRadians(f7);
        f9 = (float)AngleConverter2.DegreesToRadians(f8);
        // f10 and f11 are the squared semi-axes, a squared and b squared, of the ellipse that
        // fills the rectangle centred at (f6, f5).
        f10 = f1 * f1 / 4.0f;
        f11 = f2 * f2 / 4.0f;
        // For a ray at angle t from the centre, f13 is the horizontal distance to the ellipse, ab
        // / sqrt(b² + a² tan² t), and the vertical distance is f13 times abs(tan t). For a 100 by
        // 100 rectangle at the origin and 45 degrees, f13 is sqrt(1250), about 35.36, which gives
        // the point (85.36, 85.36).
        f13 = (float)Math.Sqrt(f10 * f11 / (f11 + f10 * (float)Math.Pow(Math.Tan(f4), 2.0)));
        // abs(tan t) loses the quadrant, so each sign is chosen separately: x takes the sign of
        // the cosine, and y is positive below 180 degrees, which matches a y-down coordinate
        // system.
        arrayOfPointF[0] = new PointF(f6 + (Math.Cos(f4) > 0.0 ? 1 : (-1)) * f13, f5 + (f7 < 180.0f ? 1 : (-1)) * f13 * (float)Math.Abs(Math.Tan(f4)));
        f13 = (float)Math.Sqrt(f10 * f11 / (f11 + f10 * (float)Math.Pow(Math.Tan(f9), 2.0)));
        arrayOfPointF[1] = new PointF(f6 + (Math.Cos(f9) > 0.0 ? 1 : (-1)) * f13, f5 + (f8 < 180.0f ? 1 : (-1)) * f13 * (float)Math.Abs(Math.Tan(f9)));
        // Halfway between the end point and the start point.
        arrayOfPointF[2] = new PointF(arrayOfPointF[1].X + (arrayOfPointF[0].X - arrayOfPointF[1].X) / 2.0f, arrayOfPointF[1].Y + (arrayOfPointF[0].Y - arrayOfPointF[1].Y) / 2.0f);
        return arrayOfPointF;
    }
}
