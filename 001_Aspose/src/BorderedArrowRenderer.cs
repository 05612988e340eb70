/*
 * Draws a rectangular shape as a cylinder-like figure. Render builds the bounding rectangle from
 * the shape origin and size, fills it, draws its border, then passes a text rectangle to the base
 * DrawText. The cap height comes from GetCornerRadius. When it is zero the shape is a plain
 * rectangle; otherwise buci.xau puts the paler elliptical cap at the top (1 or 4) or at the bottom
 * (2 or 3). FillLightened and Lighten make that paler fill from whatever brush the shape uses, and
 * GetArrowPoints is a separate static helper returning a five-point outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class BorderedArrowRenderer : ShapeBase
{
    internal BorderedArrowRenderer(RenderContext gr, float x, float y, ShapeOptions2 fmt) : base(gr, x, y, fmt)
    {
    }

    /// <summary>
    /// Get the radius of corner round according to the shape size.
    /// </summary>
    private float GetCornerRadius(RectangleF rectF)
    {
        // Scales the smaller side by the first frame adjust value divided by ScaleLimit, or by
        // 0.25 when there is no frame or no value; a 100 by 200 box with no values gives 25, which
        // Render uses as the height of each cap.
        float num = Math.Min(rectF.Width, rectF.Height);
        if (buci.GetFrame() != null && buci.GetFrame().buyr.Count > 0)
        {
            return num * Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit;
        }

        return num * 0.25f;
    }

    /// <summary>
    /// Draw the shape.
    /// </summary>
    internal override void Render()
    {
        float x = bucl;
        float y = bucm;
        float width = buci.GetRectangle().Width;
        float height = buci.GetRectangle().Height;
        RectangleF rectangleF = new RectangleF(x, y, width, height);
        // The state is saved before anti-aliasing is turned on so that RestoreState at the end
        // puts the context back; Render has no early return, so the restore always runs.
        System.Drawing.Drawing2D.GraphicsState gstate = buce.Save();
        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);

        //Draw the background of the shape.
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rectangleF);
        // The fill brush covers the whole rectangle path and belongs to Render, which disposes it
        // at the end; FillLightened only borrows it.
        Brush fillBrush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), graphicsPath);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());

        float num4 = this.GetCornerRadius(rectangleF);
        System.Drawing.PointF[] array = new System.Drawing.PointF[4];
        // The fill and the border below are tested separately, so either can be drawn without the
        // other.
        if (!buci.GetLeftHandle().aqmb())
        {
            if (num4 == 0f)
            {
                buce.FillRectangle(fillBrush, rectangleF);
            }
            else
            {
                switch (buci.xau)
                {
                    case 1:
                    case 4:
                        {
                            // For a box at (0,0) sized 100 by 200 with cap 25, the cap rectangle
                            // spans y 0 to 25, the side edges run from y 12.5 to 187.5, and the
                            // second arc rectangle moves to y 175, so the bottom cap spans 175 to
                            // 200.
                            RectangleF rectangleF2 = new RectangleF(rectangleF.Location, new SizeF(rectangleF.Width, num4));
                            RectangleF rectangleF3 = new RectangleF(rectangleF.Location, new SizeF(rectangleF.Width, num4));
                            array[0] = new System.Drawing.PointF(bucl, num4 / 2f + bucm);
                            array[1] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 / 2f + bucm);
                            array[2] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 + (rectangleF.Height - 2f * num4) + num4 / 2f + bucm);
                            array[3] = new System.Drawing.PointF(bucl, num4 + (rectangleF.Height - 2f * num4) + num4 / 2f + bucm);
                            // The lightened ellipse is filled first and the body path then paints
                            // over its lower half, so only the upper half of the top cap stays
                            // pale; reversing the order would hide the pale cap.
                            this.FillLightened(fillBrush, graphicsPath, rectangleF2);
                            GraphicsPath graphicsPath2 = new GraphicsPath();
                            // GDI+ angles run clockwise with y pointing down, so this arc is the
                            // lower half of the top ellipse and the later arc from 180 sweeping
                            // -180 is the lower half of the bottom ellipse; the two lines join
                            // their ends into one closed body.
                            graphicsPath2.AddArc(rectangleF3, 0f, 180f);
                            graphicsPath2.AddLine(array[0], array[3]);
                            rectangleF3.Y = num4 + (rectangleF.Height - 2f * num4 + bucm);
                            graphicsPath2.AddArc(rectangleF3, 180f, -180f);
                            graphicsPath2.AddLine(array[2], array[1]);
                            graphicsPath2.CloseFigure();
                            buce.FillPath(fillBrush, graphicsPath2);
                            graphicsPath2.Dispose();
                            break;
                        }
                    case 2:
                    case 3:
                        {
                            // Mirror of the case above: the pale cap sits in the bottom strip and
                            // the body uses the upper halves of both ellipses, leaving only the
                            // lower half of the bottom cap pale.
                            RectangleF rectangleF2 = new RectangleF(x, y + height - num4, width, num4);
                            RectangleF rectangleF4 = new RectangleF(x, y + height - num4, width, num4);
                            array[0] = new System.Drawing.PointF(bucl, height - num4 / 2f + bucm);
                            array[1] = new System.Drawing.PointF(rectangleF.Width + bucl, height - num4 / 2f + bucm);
                            array[2] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 / 2f + bucm);
                            array[3] = new System.Drawing.PointF(bucl, num4 / 2f + bucm);
                            this.FillLightened(fillBrush, graphicsPath, rectangleF2);
                            GraphicsPath graphicsPath3 = new GraphicsPath();
                            graphicsPath3.AddArc(rectangleF4, 0f, -180f);
                            graphicsPath3.AddLine(array[0], array[3]);
                            rectangleF4.Y = bucm;
                            graphicsPath3.AddArc(rectangleF4, 180f, 180f);
                            graphicsPath3.AddLine(array[2], array[1]);
                            graphicsPath3.CloseFigure();
                            buce.FillPath(fillBrush, graphicsPath3);
                            graphicsPath3.Dispose();
                            break;
                        }
                }
            }
        }

        //Draw the border of the shape.
        var empty = RectangleF.Empty;
        if (!buci.GetRightHandle().bera())
        {
            if (num4 == 0f)
            {
                buce.DrawRectangle(pen, (int)x, (int)y, (int)width, (int)height);
            }
            else
            {
                switch (buci.xau)
                {
                    case 1:
                    case 4:
                        {
                            RectangleF rcTop = new RectangleF(rectangleF.Location, new SizeF(rectangleF.Width, num4));
                            RectangleF rcRight = new RectangleF(rectangleF.Location, new SizeF(rectangleF.Width, num4));
                            array[0] = new System.Drawing.PointF(bucl, num4 / 2f + bucm);
                            array[1] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 / 2f + bucm);
                            array[2] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 + (rectangleF.Height - 2f * num4) + num4 / 2f + bucm);
                            array[3] = new System.Drawing.PointF(bucl, num4 + (rectangleF.Height - 2f * num4) + num4 / 2f + bucm);
                            buce.DrawEllipse(pen, rcTop);
                            buce.DrawArc(pen, rcRight, 0f, 180f);
                            buce.DrawLine(pen, array[0], array[3]);
                            rcRight.Y = num4 + (rectangleF.Height - 2f * num4 + bucm);
                            buce.DrawArc(pen, rcRight, 180f, -180f);
                            buce.DrawLine(pen, array[2], array[1]);
                            // The text area starts below the top cap; in the example above it is
                            // (0, 25, 100, 175).
                            empty = new RectangleF(array[0].X, array[0].Y + num4 / 2f, rectangleF.Width, rectangleF.Height - num4);
                            break;
                        }
                    case 2:
                    case 3:
                        {
                            RectangleF rcTop = new RectangleF(x, y + height - num4, width, num4);
                            RectangleF rcRight = new RectangleF(x, y + height - num4, width, num4);
                            array[0] = new System.Drawing.PointF(bucl, height - num4 / 2f + bucm);
                            array[1] = new System.Drawing.PointF(rectangleF.Width + bucl, height - num4 / 2f + bucm);
                            array[2] = new System.Drawing.PointF(rectangleF.Width + bucl, num4 / 2f + bucm);
                            array[3] = new System.Drawing.PointF(bucl, num4 / 2f + bucm);
                            buce.DrawEllipse(pen, rcTop);
                            buce.DrawArc(pen, rcRight, 0f, -180f);
                            buce.DrawLine(pen, array[0], array[3]);
                            rcRight.Y = bucm;
                            buce.DrawArc(pen, rcRight, 180f, 180f);
                            buce.DrawLine(pen, array[2], array[1]);
                            // Here the text area starts at the middle of the top ellipse; a 100 by
                            // 200 box with cap 25 gives (0, 12.5, 100, 175).
                            empty = new RectangleF(array[0].X, array[2].Y, rectangleF.Width, rectangleF.Height - num4);
                            break;
                        }
                }
            }
        }

        base.DrawText(empty);
        fillBrush.Dispose();
        graphicsPath.Dispose();
        buce.RestoreState(gstate);
    }

    /// <summary>
    /// Fills rect as an ellipse with a paler copy of br, chosen by its runtime type. A solid brush
    /// is cloned with a lighter color, a linear gradient has every interpolation and end color
    /// lightened, an image is resized and lightened pixel by pixel, and a hatch gets new fore and
    /// back colors. Any other type fills with br itself, and only the brush and bitmap made here
    /// are disposed.
    /// </summary>
    private void FillLightened(Brush br, GraphicsPath path, RectangleF rect)
    {
        Brush brush = null;
        Bitmap bitmap = null;
        if (br is SolidBrush)
        {
            SolidBrush solidBrush = (SolidBrush)((SolidBrush)br).Clone();
            solidBrush.Color = this.Lighten(((SolidBrush)br).Color);
            brush = solidBrush;
        }
        else if (br is LinearGradientBrush)
        {
            LinearGradientBrush linearGradientBrush = (LinearGradientBrush)br;
            LinearGradientBrush linearGradientBrush2 = (LinearGradientBrush)linearGradientBrush.Clone();
            System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(linearGradientBrush.InterpolationColors.Colors.Length);
            Color[] array = new Color[linearGradientBrush.LinearColors.Length];
            colorBlend.Positions = linearGradientBrush.InterpolationColors.Positions;
            for (int i = 0; i < linearGradientBrush.InterpolationColors.Colors.Length; i++)
            {
                colorBlend.Colors[i] = this.Lighten(linearGradientBrush.InterpolationColors.Colors[i]);
            }

            for (int j = 0; j < linearGradientBrush.LinearColors.Length; j++)
            {
                array[j] = this.Lighten(linearGradientBrush.LinearColors[j]);
            }

            linearGradientBrush2.InterpolationColors = colorBlend;
            linearGradientBrush2.LinearColors = array;
            brush = linearGradientBrush2;
        }
        else if (br is ImageBrush)
        {
            RectangleF rectangle = RectangleHelper.GetPathBounds(path);
            // The bitmap is sized to the bounds of the whole shape path rather than to rect,
            // rounded to nearest, so a width of 99.6 becomes 100; cost grows with the pixel area.
            bitmap = new Bitmap(((ImageBrush)br).GetImage(), (int)(rectangle.Width + 0.5), (int)(rectangle.Height + 0.5));
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Color color = this.Lighten(bitmap.GetPixel(x, y));
                    bitmap.SetPixel(x, y, color);
                }
            }

            brush = new ImageBrush(bitmap, rectangle);
        }
        else if (br is HatchBrushWrapper)
        {
            HatchBrushWrapper hatch = (HatchBrushWrapper)br.Clone();
            brush = new HatchBrushWrapper(hatch.GetHatchStyle(), this.Lighten(hatch.GetForegroundColor()), this.Lighten(hatch.GetBackgroundColor()));
            hatch.Dispose();
        }

        buce.FillEllipse(brush ?? br, rect);
        brush?.Dispose();
        bitmap?.Dispose();
    }

    /// <summary>
    /// Moves each channel 40 percent of the way toward 255 and rounds while keeping alpha: red 100
    /// gives 155*0.4+100+0.5 = 162.5, truncated to 162, and 255 stays 255, so the result stays
    /// within a byte.
    /// </summary>
    private System.Drawing.Color Lighten(System.Drawing.Color original)
    {
        int num = original.R;
        int num2 = original.G;
        int num3 = original.B;
        num = (int)((double)(255 - num) * 0.4 + (double)num + 0.5);
        num2 = (int)((double)(255 - num2) * 0.4 + (double)num2 + 0.5);
        num3 = (int)((double)(255 - num3) * 0.4 + (double)num3 + 0.5);
        return System.Drawing.Color.FromArgb(original.A, num, num2, num3);
    }

    /// <summary>
    /// Returns the top center offset down by num5, the top center, the left middle, the bottom
    /// center and the right middle. num5 is a sixth of the height, or the smaller side times the
    /// first adjust value when geom has one; a 60 by 120 rectangle at the origin gives (30,20),
    /// (30,0), (0,60), (30,120), (60,60).
    /// </summary>
    internal static System.Drawing.PointF[] GetArrowPoints(RectangleF rect, Geometry geom)
    {
        float width = rect.Width;
        float height = rect.Height;
        float x = rect.X;
        float y = rect.Y;
        float num = rect.X + width;
        float num2 = rect.Y + height;
        float num3 = x + width / 2f;
        float num4 = y + height / 2f;
        float num5 = height / 6f;
        if (geom != null && geom.ShapeAdjustValues.Count > 0)
        {
            num5 = (float)((double)Math.Min(width, height) * geom.ShapeAdjustValues[0].Value);
        }

        return new System.Drawing.PointF[5]
        {
            new System.Drawing.PointF(num3, y + num5),
            new System.Drawing.PointF(num3, y),
            new System.Drawing.PointF(x, num4),
            new System.Drawing.PointF(num3, num2),
            new System.Drawing.PointF(num, num4)
        };
    }
}
