/*
 * Builds a tiled texture brush that paints a radial shading. The coordinates describe a start
 * circle and an end circle, and a sampled function supplies the stop radii and a block of color
 * components for each stop. A square bitmap is painted with an optional background in the last
 * stop's color, then concentric circles from the last stop to the first, then an optional start
 * disc in the first stop's color. Colors pass through ConvertValues and ColorMath2, with the
 * channel order set by a flag. The bitmap is at least 32 pixels wide, and the brush transform
 * scales it back down and flips it vertically onto the target rectangle.
 */
using System;

using Bitmap_d = System.Drawing.Bitmap;
using PixelFormat_d = System.Drawing.Imaging.PixelFormat;
using TextureBrush_d = System.Drawing.TextureBrush;
using Color_d = System.Drawing.Color;
using RectangleF_d = System.Drawing.RectangleF;
using Graphics_d = System.Drawing.Graphics;
using Matrix_d = System.Drawing.Drawing2D.Matrix;
using GraphicsPath_d = System.Drawing.Drawing2D.GraphicsPath;
using WrapMode_d = System.Drawing.Drawing2D.WrapMode;
using SmoothingMode_d = System.Drawing.Drawing2D.SmoothingMode;
using SolidBrush_d = System.Drawing.SolidBrush;

internal sealed class ShapeBrushFactory : ColorSpaceBase2
{
    /// <summary>
    /// Read as start x, start y, start radius, end x, end y, end radius.
    /// </summary>
    private float[] coords;

    private float[] range;

    private NumericTable function;

    /// <summary>
    /// Index 0 controls the start disc and index 1 controls the end background.
    /// </summary>
    private bool[] extend;

    internal ShapeBrushFactory(
        float[] coords,
        NumericTable function,
        float[] range,
        bool[] extend)
    {
        this.coords = coords;
        this.function = function;
        this.range = range;
        this.extend = extend;
    }

    public override TextureBrush_d CreateBrush(
        RectangleF_d rectangle,
        bool rotated,
        ExecutionContext context,
        float scaleFactor)
    {
        // scaleFactor is not used; the call forwards a padding of zero.
        TextureBrush_d brush = CreateBrush(rectangle, rotated, 0f, context);
        return brush;
    }

    public override TextureBrush_d CreateBrush(
        RectangleF_d rectangle,
        bool rotated,
        float padding,
        ExecutionContext context)
    {
        // The incoming value is replaced with true, and it is flipped only when swapChannels
        // holds. FillShape swaps red and blue only when this flag is false.
        rotated = true;
        float scale, size, startRadius, endRadius;
        float[] components;
        Graphics_d graphics;
        int step;
        float[] stops;
        float radius;
        Bitmap_d bitmap;
        GraphicsPath_d startPath;
        TextureBrush_d result;
        float minimumSize;
        int pixelSize;

        float startX = coords[0], startY = coords[1];
        startRadius = coords[2];
        float endX = coords[3], endY = coords[4];
        endRadius = coords[5];
        // When both radii are zero or negative, null is returned and no bitmap is created.
        bool isEmpty = startRadius <= 0f && endRadius <= 0f;
        if (isEmpty)
        {
            result = null;
        }
        else
        {
            SetupComponents();
            function.SetValue(ComponentCount);
            stops = function.GetValues();
            components = function.GetCoefficients();
            // The coefficient count must be a whole multiple of the stop count. For example, 4
            // stops with 12 coefficients pass, while 13 coefficients throw.
            bool isMisaligned = components.Length % stops.Length != 0;
            if (isMisaligned)
            {
                throw new Exception(StringDecoder2.GetString(1580234095));
            }

            components = ConvertValues(components, context);
            // Small targets are scaled up so the longest side reaches 32 pixels. A 20 by 10
            // rectangle gives size 20, scale 1.6 and pixelSize 32, while 100 by 50 keeps scale 1
            // and pixelSize 100.
            size = Math.Max(rectangle.Width, rectangle.Height);
            scale = 1f;
            minimumSize = 32f;
            if (size < minimumSize)
            {
                scale = minimumSize / size;
            }

            pixelSize = (int)Math.Round((double)(size * scale));
            bitmap = new Bitmap_d(pixelSize, pixelSize, PixelFormat_d.Format24bppRgb);
            try
            {
                graphics = Graphics_d.FromImage(bitmap);
                // Together with scale, this maps unit coordinates onto the bitmap, because size
                // times scale is about pixelSize.
                graphics.Transform = new Matrix_d(
                    size,
                    0f,
                    0f,
                    size,
                    0f,
                    0f);
                bool smooth = Enabled;
                if (smooth)
                {
                    graphics.SmoothingMode = SmoothingMode_d.AntiAlias;
                }

                bool swapChannels = !this.IsSupportedSpace() && AlternateSpace.Equals(StringDecoder2.GetString(1580633103));
                if (swapChannels)
                {
                    rotated = !rotated;
                }

                // When the end radius is positive and extension is on, the whole scaled square is
                // first filled with the last stop's components, and the circles are drawn over it.
                bool extendEnd = endRadius > 0f && extend[1];
                if (extendEnd)
                {
                    RectangleF_d background = new RectangleF_d(0f, 0f, scale, scale);
                    GraphicsPath_d backgroundPath = new GraphicsPath_d();
                    backgroundPath.AddRectangle(background);
                    FillShape(graphics, components, (stops.Length - 1) * OutputComponentCount, backgroundPath,
                        rotated);
                }

                // Circles are drawn from the last stop down to the first, and each fill paints
                // over earlier ones where they overlap. All of them are centred on the end point
                // offset by half the end radius. With scale 1, a stop of 0.5 gives radius 0.25 and
                // a 0.5 by 0.5 bounding box.
                for (step = stops.Length - 1; step > -1; step--)
                {
                    radius = scale * stops[step] / 2f;
                    float left = scale * (endX + endRadius / 2f) - radius;
                    float top = scale * (endY + endRadius / 2f) - radius;
                    float width = 2f * radius; // width of bounding box of circle
                    float height = 2f * radius; // height of bounding box of circle
                    RectangleF_d circle = new RectangleF_d(left, top, width, height); // circle representing current color
                    GraphicsPath_d circlePath = new GraphicsPath_d();
                    circlePath.AddEllipse(circle);
                    FillShape(graphics, components, step * OutputComponentCount, circlePath,
                        rotated);
                }

                bool extendStart = startRadius > 0f && extend[0];
                if (extendStart)
                {
                    // The start disc is filled last with the first stop's components, so it sits
                    // on top of every circle. Its diameter is twice the scaled start radius.
                    float left = scale * (startX + endRadius / 2f - startRadius);
                    float top = scale * (startY + endRadius / 2f - startRadius);
                    float width = 2f * scale * startRadius; // width of bounding box of circle
                    float height = 2f * scale * startRadius; // height of bounding box of circle
                    RectangleF_d startCircle = new RectangleF_d(left, top, width, height);
                    startPath = new GraphicsPath_d();
                    startPath.AddEllipse(startCircle);
                    startPath.CloseFigure();
                    FillShape(graphics, components, 0,
                        startPath, rotated);
                }

                // Drawing has finished at this point, so the graphics object is released before
                // the brush is built.
                graphics.Dispose();
                TextureBrush_d brush = new TextureBrush_d(bitmap, WrapMode_d.Tile);
                // Scales the bitmap by 1/scale and flips y, then places the bitmap's origin at the
                // rectangle's corner. Scale 1.6 gives factors of 0.625 and -0.625.
                brush.Transform = new Matrix_d(
                    1f / scale,
                    0f,
                    0f,
                    -1f / scale,
                    rectangle.X,
                    rectangle.Y);
                result = brush;
            }
            finally
            {
                // The bitmap is released whether or not building the brush succeeded.
                bitmap.Dispose();
            }
        }

        return result;
    }

    private void FillShape(
        Graphics_d g,
        float[] values,
        int offset,
        GraphicsPath_d path,
        bool rotate)
    {
        // The buffer is cleared first, so any slots beyond OutputComponentCount are zero before
        // the stop's components are copied in at offset.
        System.Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
        System.Array.Copy(
            values,
            offset,
            OutputBuffer,
            0,
            OutputComponentCount);
        float[] rgb = ColorMath2.ToDeviceComponents(OutputBuffer, fnde);
        // Device components in the 0 to 1 range are multiplied by 255 and truncated, so 0.5
        // becomes 127.
        Color_d fill = Color_d.FromArgb(
            (int)(rgb[0] * 255f),
            (int)(rgb[1] * 255f),
            (int)(rgb[2] * 255f));
        bool swap = !rotate;
        if (swap)
        {
            fill = Color_d.FromArgb(
                (int)(rgb[2] * 255f),
                (int)(rgb[1] * 255f),
                (int)(rgb[0] * 255f));
        }

        using (SolidBrush_d brush = new SolidBrush_d(fill))
        {
            g.FillPath(brush, path);
        }

        // The path is disposed here, so every path passed to this method is used exactly once.
        path.Dispose();
    }
}
