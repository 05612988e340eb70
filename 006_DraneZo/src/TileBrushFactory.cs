/*
 * Paints a linear gradient into an off-screen 24-bit bitmap and returns that bitmap as a tiling
 * TextureBrush. Both CreateBrush overloads sample and filter the gradient source and turn each
 * output block into an RGB colour stop. They fill the bitmap with a LinearGradientBrush running
 * from (x0,y0) to (x1,y1), then paint the first and last colours solid beyond the gradient's ends.
 * The first overload scales small areas up uniformly, while the second scales each axis on its own
 * and rotates the gradient.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TileBrushFactory : BrushSourceBase
{
    /// <summary>
    /// Holds four numbers read as x0, y0, x1 and y1, the start and end points of the gradient.
    /// </summary>
    private float[] coords;

    private float[] domain;

    private GradientSource gradient;

    private bool[] extend;

    private static int brushCount = 0;

    internal TileBrushFactory(float[] coords, GradientSource gradient, float[] domain, bool[] extend)
    {
        this.coords = coords;
        this.gradient = gradient;
        this.domain = domain;
        this.extend = extend;
    }

    public override TextureBrush CreateBrush(RectangleF bounds, bool rgbOrder, EvalStack stack, float angle)
    {
        // The passed value is replaced, so the channel order starts as RGB and is flipped below
        // only for the matching colour space.
        rgbOrder = true;
        if (bounds.Width == 0f || bounds.Height == 0f)
        {
            return null;
        }

        float x0 = coords[0];
        float y0 = coords[1];
        float x1 = coords[2];
        float y1 = coords[3];
        Initialize();
        gradient.Sample(BlockSize);
        float[] positions = gradient.GetPositions();
        float[] values = gradient.GetValues();
        // Each position needs an equal share of the values. For example, 4 positions with 12
        // values passes, while 13 values throws.
        if (values.Length % positions.Length != 0)
        {
            throw new Exception(StringTable5.Lookup(-845033756));
        }

        values = ApplyKernelFilter(values, stack);
        float maxSide = Math.Max(bounds.Width, bounds.Height);
        int scale = 1;
        int minSize = 32;
        // An area under 32 units on its longer side is drawn larger. For example, a 10 by 5 area
        // gets scale ceil(32/10) = 4 and a 40 by 20 bitmap.
        if (maxSide < (float)minSize)
        {
            scale = (int)Math.Ceiling(minSize / maxSide);
        }

        int width = (int)Math.Round(bounds.Width * (float)scale);
        int height = (int)Math.Round(bounds.Height * (float)scale);
        using Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        using Graphics graphics = Graphics.FromImage(bitmap);
        // Drawing stays in the area's own units while it fills the enlarged bitmap.
        graphics.Transform = new Matrix(scale, 0f, 0f, scale, 0f, 0f);
        if (UseAntiAlias)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        // When the format is unknown and the colour space name matches the looked-up string, red
        // and blue are swapped.
        if (!HasKnownFormat() && ColorSpaceName.Equals(StringTable5.Lookup(-844685094)))
        {
            rgbOrder = !rgbOrder;
        }

        // There is one stop per OutputBlockSize values. Slot 0 is kept for a leading stop, so
        // colorCount is one more than stopCount.
        int stopCount = values.Length / OutputBlockSize;
        int colorCount = stopCount + 1;
        ColorBlend colorBlend = new ColorBlend(colorCount);
        Color[] colors = new Color[colorCount];
        float[] stops = new float[colorCount];
        for (int i = 0; i < stopCount; i++)
        {
            Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
            Array.Copy(values, i * OutputBlockSize, OutputBuffer, 0, OutputBlockSize);
            float[] rgb = ColorConvert.ConvertToRgb(OutputBuffer, ResolvedFormat);
            // Channels from 0 to 1 are scaled to 0 to 255 and truncated. For example, 0.5 gives
            // 127.
            Color color = Color.FromArgb((int)(rgb[0] * 255f), (int)(rgb[1] * 255f), (int)(rgb[2] * 255f));
            if (!rgbOrder)
            {
                color = Color.FromArgb((int)(rgb[2] * 255f), (int)(rgb[1] * 255f), (int)(rgb[0] * 255f));
            }

            colors[i + 1] = color;
            stops[i + 1] = positions[i];
        }

        // The leading stop repeats the first colour at position 0, because ColorBlend positions
        // must start at 0.
        colors[0] = colors[1];
        stops[0] = 0f;
        RectangleF rect = new RectangleF(0f, 0f, bounds.Width, bounds.Height);
        // The two colours given here are overridden by InterpolationColors, which is set below.
        using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new PointF(x0, y0), new PointF(x1, y1), Color.Red, Color.Blue))
        {
            colorBlend.Colors = colors;
            colorBlend.Positions = stops;
            linearGradientBrush.InterpolationColors = colorBlend;
            // Shifts the brush by the area's origin so the gradient's coordinates line up with the
            // bitmap, whose origin is the area's corner.
            linearGradientBrush.TranslateTransform(0f - bounds.X, 0f - bounds.Y);
            graphics.FillRectangle(linearGradientBrush, rect);
        }

        // Areas beyond x1 and before x0 are painted solid with the last and first colours, instead
        // of the brush's repeating pattern.
        if (x1 > 0f)
        {
            if (bounds.Width > x1)
            {
                // For example, with bounds X 10, width 100 and x1 50, the fill starts at 40 and is
                // 60 wide.
                rect = new RectangleF(x1 - bounds.X, 0f, bounds.Width - (x1 - bounds.X), bounds.Height);
                using (SolidBrush solidBrush = new SolidBrush(colors[colorCount - 1])) graphics.FillRectangle(solidBrush, rect);
            }

            if (bounds.X < x0)
            {
                rect = new RectangleF(0f, 0f, x0 - bounds.X, bounds.Height);
                using (SolidBrush solidBrush = new SolidBrush(colors[0])) graphics.FillRectangle(solidBrush, rect);
            }

            // When both axes vary, a message is written to the console if the global flag from
            // ContentLoader is set.
            if (y1 != 0f && ContentLoader.GetGlobalSuppress())
            {
                Console.WriteLine(StringTable5.Lookup(-845033809));
            }
        }

        if (y1 > 0f)
        {
            if (bounds.Height > y1)
            {
                rect = new RectangleF(0f, y1 - bounds.Y, bounds.Width, bounds.Height - (y1 - bounds.Y));
                using (SolidBrush solidBrush = new SolidBrush(colors[colorCount - 1])) graphics.FillRectangle(solidBrush, rect);
            }

            if (bounds.Y < y0)
            {
                rect = new RectangleF(0f, 0f, bounds.Width, y0 - bounds.Y);
                using (SolidBrush solidBrush = new SolidBrush(colors[0])) graphics.FillRectangle(solidBrush, rect);
            }

            if (x1 != 0f && ContentLoader.GetGlobalSuppress())
            {
                Console.WriteLine(StringTable5.Lookup(-845033809));
            }
        }

        // Scaling by 1/scale returns the tile to the area's size, and the negative y factor flips
        // it vertically. The offset puts the tile's corner at the area's origin.
        return new TextureBrush(bitmap, WrapMode.Tile)
        {
            Transform = new Matrix(1f / (float)scale, 0f, 0f, -1f / (float)scale, bounds.X, bounds.Y)
        };
    }

    /// <summary>
    /// Differs from the first overload: it scales each axis on its own, rotates the gradient by
    /// angle, and measures the end fills in scaled units.
    /// </summary>
    public override TextureBrush CreateBrush(RectangleF bounds, bool rgbOrder, float angle, EvalStack stack)
    {
        rgbOrder = true;
        if (bounds.Width == 0f || bounds.Height == 0f)
        {
            return null;
        }

        float x0 = coords[0];
        float y0 = coords[1];
        float x1 = coords[2];
        float y1 = coords[3];
        Initialize();
        gradient.Sample(BlockSize);
        float[] positions = gradient.GetPositions();
        float[] values = gradient.GetValues();
        if (values.Length % positions.Length != 0)
        {
            throw new Exception(StringTable5.Lookup(-845033756));
        }

        values = ApplyKernelFilter(values, stack);
        float scaleX = 1f;
        float scaleY = 1f;
        int minSize = 32;
        // Each short side is stretched to 32 on its own. For example, a 16 by 64 area gets scaleX
        // 2 and scaleY 1, which makes a 32 by 64 bitmap.
        if (bounds.Width < (float)minSize)
        {
            scaleX = minSize / bounds.Width;
        }

        if (bounds.Height < (float)minSize)
        {
            scaleY = minSize / bounds.Height;
        }

        int width = (int)Math.Round(bounds.Width * scaleX);
        int height = (int)Math.Round(bounds.Height * scaleY);
        using Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        using Graphics graphics = Graphics.FromImage(bitmap);
        // The transform multiplies by the bitmap's size, so coordinates from 0 to 1 span the whole
        // bitmap. For example, 0.5 lands at its middle.
        graphics.Transform = new Matrix(scaleX * bounds.Width, 0f, 0f, scaleY * bounds.Height, 0f, 0f);
        if (UseAntiAlias)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        if (!HasKnownFormat() && ColorSpaceName.Equals(StringTable5.Lookup(-844685094)))
        {
            rgbOrder = !rgbOrder;
        }

        int stopCount = values.Length / OutputBlockSize;
        int colorCount = stopCount + 1;
        ColorBlend colorBlend = new ColorBlend(colorCount);
        Color[] colors = new Color[colorCount];
        float[] stops = new float[colorCount];
        for (int i = 0; i < stopCount; i++)
        {
            Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
            Array.Copy(values, i * OutputBlockSize, OutputBuffer, 0, OutputBlockSize);
            float[] rgb = ColorConvert.ConvertToRgb(OutputBuffer, ResolvedFormat);
            Color color = rgbOrder ? Color.FromArgb((int)(rgb[0] * 255f), (int)(rgb[1] * 255f), (int)(rgb[2] * 255f)) : Color.FromArgb((int)(rgb[2] * 255f), (int)(rgb[1] * 255f), (int)(rgb[0] * 255f));
            colors[i + 1] = color;
            stops[i + 1] = positions[i];
        }

        colors[0] = colors[1];
        stops[0] = 0f;
        RectangleF rect = new RectangleF(0f, 0f, bounds.Width, bounds.Height);
        using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new PointF(x0, y0), new PointF(x1, y1), Color.Red, Color.Blue))
        {
            colorBlend.Colors = colors;
            colorBlend.Positions = stops;
            linearGradientBrush.InterpolationColors = colorBlend;
            // Rotates the gradient by angle degrees about a point computed from the area's size
            // and the scale factors.
            Matrix rotation = new Matrix();
            rotation.RotateAt(angle, new PointF(rect.Width * scaleX / 2f, rect.Height * scaleY / 2f));
            linearGradientBrush.Transform = rotation;
            graphics.FillRectangle(linearGradientBrush, rect);
        }

        if (x1 > 0f)
        {
            // These end fills use the scale factors and the origin divided by the size, which is
            // the same unit space as the transform.
            if (scaleX > x1)
            {
                rect = new RectangleF(x1, 0f, Math.Abs(scaleX - x1), scaleY);
                using (SolidBrush solidBrush = new SolidBrush(colors[colorCount - 1])) graphics.FillRectangle(solidBrush, rect);
            }

            // For example, bounds X 20, width 100 and scaleX 1 give 0.2. With x0 at 0.5, the band
            // from 0.2 to 0.5 gets the first colour.
            if (bounds.X / bounds.Width * scaleX < x0)
            {
                rect = new RectangleF(bounds.X / bounds.Width * scaleX, 0f, Math.Abs(x0 - bounds.X / bounds.Width * scaleX), bounds.Height);
                using (SolidBrush solidBrush = new SolidBrush(colors[0])) graphics.FillRectangle(solidBrush, rect);
            }

            if (y1 != 0f && ContentLoader.GetGlobalSuppress())
            {
                Console.WriteLine(StringTable5.Lookup(-845033809));
            }
        }

        if (y1 > 0f)
        {
            if (scaleY > y1)
            {
                rect = new RectangleF(0f, y1, scaleX, Math.Abs(scaleY - y1));
                using (SolidBrush solidBrush = new SolidBrush(colors[colorCount - 1])) graphics.FillRectangle(solidBrush, rect);
            }

            if (bounds.Y / bounds.Height * scaleY < y0)
            {
                rect = new RectangleF(0f, bounds.Y / bounds.Height * scaleY, bounds.Width, Math.Abs(y0 - bounds.Y / bounds.Height * scaleY));
                using (SolidBrush solidBrush = new SolidBrush(colors[0])) graphics.FillRectangle(solidBrush, rect);
            }

            if (x1 != 0f && ContentLoader.GetGlobalSuppress())
            {
                Console.WriteLine(StringTable5.Lookup(-845033809));
            }
        }

        // This transform only translates to the area's origin. Unlike the other overload, it
        // applies no scale-back and no vertical flip.
        TextureBrush textureBrush = new TextureBrush(bitmap, WrapMode.Tile);
        textureBrush.Transform = new Matrix(1f, 0f, 0f, 1f, bounds.X, bounds.Y);
        // The field is static, so this counts brushes across all instances.
        brushCount++;
        return textureBrush;
    }
}
