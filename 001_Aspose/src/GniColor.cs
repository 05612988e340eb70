/*
 * Renders two ellipse-based shapes with GDI+: a pie wedge whose start and sweep come from the
 * frame values, and an ellipse crossed by two diagonals. Both DrawShape methods save the canvas
 * state and turn on anti-aliasing. They take the position from m_X and m_Y, and only the width and
 * height from RenderContext2.GetRectangle(). They fill when the left handle is not none, stroke
 * when the right handle is not invisible, then draw text through the base and restore the state.
 * ComputeArcPoints is a static helper that returns a pie's start point, centre and end point from
 * geometry adjust values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PieShape : ShapeBase
{
    internal PieShape(RenderContext gra, float x, float y, ShapeOptions2 param) : base(gra, x, y, param)
    {
    }

    internal override void DrawShape()
    {
        GraphicsState origGraphicsState = GraphicsCanvas.Save();

        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        float x, y, xw, hw;
        x = this.m_X;
        y = this.m_Y;
        {
            RectangleF si = RenderContext2.GetRectangle(); xw = si.Width;
        }
        {
            RectangleF si = RenderContext2.GetRectangle(); hw = si.Height;
        }

        RectangleF rc1 = new RectangleF(x, y, xw, hw);

        LinePen outLinePen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());

        GraphicsPath gpBtev2003 = null;
        float angle1 = 0, angle2 = 0, innerAngle = 0, outerAngle = 0, startAngle = 0;
        // The fill and outline blocks each read the frame values again. A null frame gives angle1
        // = -1 and the default quarter wedge. A frame with fewer than two values gives start 0,
        // and because angle2 stays 0 the sweep is also 0.
        if (!RenderContext2.GetLeftHandle().IsNone())
        {
            gpBtev2003 = new GraphicsPath();

            if (RenderContext2.GetFrame() != null)
            {
                if (RenderContext2.GetFrame().Vals.Count > 1)
                {
                    angle1 = Convert.ToSingle(RenderContext2.GetFrame().Vals[0]);
                    angle2 = Convert.ToSingle(RenderContext2.GetFrame().Vals[1]);
                }
                else
                {
                    angle1 = 0;
                }
            }
            else
            {
                angle1 = -1;
            }
            if (angle1 < 0)
            {
                // Default wedge: the arc runs from 270 (top) clockwise through 90 degrees to the
                // rightmost point. Two lines then go to the centre and back up to the top centre,
                // enclosing a quarter of the ellipse.
                gpBtev2003.AddArc(rc1, 270, 90);
                gpBtev2003.AddLine((float)(this.m_X + rc1.Width), (float)(this.m_Y + rc1.Height / 2), (float)(this.m_X + rc1.Width / 2), (float)(this.m_Y + rc1.Height / 2));
                gpBtev2003.AddLine((float)(this.m_X + rc1.Width / 2), (float)(this.m_Y + rc1.Height / 2), (float)(this.m_X + rc1.Width / 2), this.m_Y);
            }
            else
            {
                // Dividing by 21600000 and multiplying by 360 is the same as dividing by 60000, so
                // 21600000 maps to a full turn; angle1 = 5400000 and angle2 = 0 give innerAngle 90
                // and outerAngle 0.
                innerAngle = angle1 / 21600000 * 360 % 360;
                outerAngle = angle2 / 21600000 * 360 % 360;

                startAngle = innerAngle;
                // innerAngle is reused as the sweep, and a negative difference wraps round: start
                // 90 with end 0 gives a sweep of 360 - 90 = 270 degrees clockwise from 90.
                if (outerAngle - innerAngle < 0) innerAngle = 360 - Math.Abs(outerAngle - innerAngle);
                else innerAngle = (outerAngle - innerAngle);
                // AddPie is given the exact float bounds here, the same ones used for the outline
                // arc.
                gpBtev2003.AddPie(rc1.X, rc1.Y, rc1.Width, rc1.Height, startAngle, innerAngle);
            }

            Brush btev2003BackgroundBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), gpBtev2003);
            GraphicsCanvas.FillPath(btev2003BackgroundBrush, gpBtev2003);
            if (btev2003BackgroundBrush != null) btev2003BackgroundBrush.Dispose();
            gpBtev2003.Dispose();
        }
        if (!RenderContext2.GetRightHandle().IsInvisible())
        {
            GraphicsPath gpOutline = new GraphicsPath();

            if (RenderContext2.GetFrame() != null)
            {
                if (RenderContext2.GetFrame().Vals.Count > 1)
                {
                    angle1 = Convert.ToSingle(RenderContext2.GetFrame().Vals[0]);
                    angle2 = Convert.ToSingle(RenderContext2.GetFrame().Vals[1]);
                }
                else
                {
                    angle1 = 0;
                }
            }
            else
            {
                angle1 = -1;
            }
            // With no frame the outline is only the quarter arc, without the two radial lines that
            // the fill path adds; otherwise AddArc strokes the same start and sweep as the fill,
            // curved edge only.
            if (angle1 < 0)
            {
                gpOutline.AddArc(rc1, 270, 90);
            }
            else
            {
                innerAngle = angle1 / 21600000 * 360 % 360;
                outerAngle = angle2 / 21600000 * 360 % 360;

                startAngle = innerAngle;
                if (outerAngle - innerAngle < 0) innerAngle = 360 - Math.Abs(outerAngle - innerAngle);
                else innerAngle = (outerAngle - innerAngle);
                gpOutline.AddArc(rc1, startAngle, innerAngle);
            }

            GraphicsCanvas.DrawPath(outLinePen, gpOutline);
            gpOutline.Dispose();
        }
        base.DrawText();

        GraphicsCanvas.RestoreState(origGraphicsState);
    }

    /// <summary>
    /// Adjust values are divided by 60000 to get degrees and normalised into [0, 360). With no
    /// geometry, or fewer than two values, the start and end default to 270 and 0.
    /// </summary>
    internal static PointF[] ComputeArcPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float x = rect.X;
        float width, height, straightX, straightY, ctrlCrossOffsetX, ctrlCrossOffsetY;
        float y = rect.Y;
        width = rect.Width;
        height = rect.Height;
        straightX = x + width / 2;
        straightY = y + height / 2;

        float beginDegreeIn360, endDegreeIn360;
        beginDegreeIn360 = 270f;
        endDegreeIn360 = 0;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            beginDegreeIn360 = (float)geometry.ShapeAdjustValues[0].GetRawValue() / 60000f;
            endDegreeIn360 = (float)geometry.ShapeAdjustValues[1].GetRawValue() / 60000f;
            beginDegreeIn360 %= 360;
            endDegreeIn360 %= 360;
            if (beginDegreeIn360 < 0) beginDegreeIn360 += 360;
            if (endDegreeIn360 < 0) endDegreeIn360 += 360;
        }

        PointF[] points = new PointF[3];
        float beginRadius = (float)AngleConverter2.ToRadians(beginDegreeIn360);
        float endRadius = (float)AngleConverter2.ToRadians(endDegreeIn360);
        float innerCrossX = width * width / 4;
        float innerCrossY = height * height / 4;
        // Horizontal distance from the centre to where the ray at the start angle meets the
        // ellipse, sqrt(a²b² / (b² + a²·tan²θ)) with a = width/2 and b = height/2. For a 100 x 100
        // rect at the origin and 45 degrees this is sqrt(1250) ≈ 35.36, giving (85.36, 85.36); at
        // 0 degrees it gives (100, 50).
        ctrlCrossOffsetX = (float)Math.Sqrt(innerCrossX * innerCrossY / (innerCrossY + innerCrossX * (float)Math.Pow(Math.Tan(beginRadius), 2)));
        // The cosine picks the x side, and angles below 180 put the point below the centre because
        // screen y grows downward; the y offset is the x offset times |tan θ|.
        points[0] = new PointF(straightX + (Math.Cos(beginRadius) > 0 ? 1 : -1) * ctrlCrossOffsetX, straightY + (beginDegreeIn360 < 180 ? 1 : -1) * ctrlCrossOffsetX * (float)Math.Abs(Math.Tan(beginRadius)));
        points[1] = new PointF(straightX, straightY);
        ctrlCrossOffsetY = (float)Math.Sqrt(innerCrossX * innerCrossY / (innerCrossY + innerCrossX * (float)Math.Pow(Math.Tan(endRadius), 2)));
        points[2] = new PointF(straightX + (Math.Cos(endRadius) > 0 ? 1 : -1) * ctrlCrossOffsetY, straightY + (endDegreeIn360 < 180 ? 1 : -1) * ctrlCrossOffsetY * (float)Math.Abs(Math.Tan(endRadius)));

        return points;
    }
}

internal sealed class EllipseShape2 : ShapeBase
{
    internal EllipseShape2(RenderContext gra, float x, float y, ShapeRenderer2 param) : base(gra, x, y, param)
    {
    }

    internal override void DrawShape()
    {
        float width, height, left, top;
        GraphicsState origGraphicsState = GraphicsCanvas.Save();

        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        left = this.m_X;
        top = this.m_Y;
        RectangleF frame = RenderContext2.GetRectangle();
        width = frame.Width;
        frame = RenderContext2.GetRectangle();
        height = frame.Height;
        RectangleF bounds = new RectangleF(left, top, width, height);

        LinePen outLinePen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
        GraphicsPath ellipsePath = new GraphicsPath();
        ellipsePath.AddEllipse(bounds);
        // The brush is created before the fill check, so it is built even when the fill is none;
        // it and the path are disposed right after the optional fill.
        Brush fillBrush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), ellipsePath);
        if (!RenderContext2.GetLeftHandle().IsNone())
        {
            GraphicsCanvas.FillEllipse(fillBrush, bounds);
        }
        if (fillBrush != null) fillBrush.Dispose();
        ellipsePath.Dispose();
        if (!RenderContext2.GetRightHandle().IsInvisible())
        {
            GraphicsCanvas.DrawEllipse(outLinePen, left, top, width, height);

            // The diagonals join opposite ellipse points at 45/225 and 135/315 degrees, with x =
            // cx + a·cos and y = cy − b·sin, so they cross at the centre. For a 100 x 100 ellipse
            // at the origin, the first runs from about (85.36, 14.64) to (14.64, 85.36).
            float centerX = left + width / 2f;
            float centerY = top + height / 2f;
            GraphicsCanvas.DrawLine(outLinePen,
                centerX + (float)(width / 2f * Math.Cos(AngleConverter2.ToRadians(45d))),
                centerY - (float)(height / 2f * Math.Sin(AngleConverter2.ToRadians(45d))),
                centerX + (float)(width / 2f * Math.Cos(AngleConverter2.ToRadians(225d))),
                centerY - (float)(height / 2f * Math.Sin(AngleConverter2.ToRadians(225d))));
            GraphicsCanvas.DrawLine(outLinePen,
                centerX + (float)(width / 2f * Math.Cos(AngleConverter2.ToRadians(135d))),
                centerY - (float)(height / 2f * Math.Sin(AngleConverter2.ToRadians(135d))),
                centerX + (float)(width / 2f * Math.Cos(AngleConverter2.ToRadians(315d))),
                centerY - (float)(height / 2f * Math.Sin(AngleConverter2.ToRadians(315d))));
        }
        base.DrawText();

        GraphicsCanvas.RestoreState(origGraphicsState);
    }

    /// <summary>
    /// The base only ever receives the rectangle from ShapeRenderer6.GetInscribedEllipseRect, never
    /// the incoming one.
    /// </summary>
    internal override void ApplyBounds(RectangleF bounds)
    {
        bounds = ShapeRenderer6.GetInscribedEllipseRect(bounds);
        base.ApplyBounds(bounds);
    }
}
