/// <summary>
/// Renders an axial colour gradient into a tiled TextureBrush for a given rectangle. Both
/// CreateBrush overloads follow the same path. They read the axis from coordinates and have the
/// function supply stop positions and colour samples. The samples become device RGB stops, which
/// paint a LinearGradientBrush into an off-screen bitmap enlarged for small areas, and the areas
/// before and after the axis are padded with the end colours. The bitmap is then wrapped in a
/// TextureBrush whose transform undoes the enlargement. The first overload works in page units and
/// flips the result vertically. The second works in units relative to the rectangle and turns the
/// gradient by an angle.
/// </summary>
internal sealed class AxialShadingSpace : ColorSpaceBase2 {
    private float[] coordinates;
    private float[] domain;
    private NumericTable function;
    private bool[] extend;
    private static int brushCount;
    internal AxialShadingSpace(float[] coordinates, NumericTable function, float[] domain, bool[] extend) {
        this.coordinates = coordinates;
        this.function = function;
        this.domain = domain;
        this.extend = extend;
    }
    public override System.Drawing.TextureBrush CreateBrush(System.Drawing.RectangleF bounds, bool rgbOrder, ExecutionContext context, float opacity) {
        // The incoming rgbOrder is replaced by true, so the channel order chosen below depends
        // only on the invert test.
        rgbOrder = true;
        System.Drawing.Color[] colors;
        int scale;
        System.Drawing.Graphics graphics;
        int index;
        float[] rgb;
        float endX, endY;
        float[] samples;
        int colorCount;
        System.Drawing.RectangleF fillRect;
        System.Drawing.Drawing2D.LinearGradientBrush gradient;
        float startX, startY;
        System.Drawing.Bitmap bitmap;
        System.Drawing.Drawing2D.ColorBlend blend;
        float[] positions;
        System.Drawing.TextureBrush result;
        float[] stops;
        float maxSide;
        int minSize, stopCount;
        System.Drawing.Color color;
        System.Drawing.TextureBrush texture;
        // A zero width or height returns a null brush instead of building a zero-sized bitmap.
        bool isEmpty = bounds.Width == 0f || bounds.Height == 0f;
        if (isEmpty) {
            result = null;
        } else {
            // The coordinates array holds the axis start point and then its end point, as x0, y0,
            // x1, y1.
            startX = coordinates[0];
            startY = coordinates[1];
            endX = coordinates[2];
            endY = coordinates[3];
            // SetupComponents runs first so that ComponentCount holds its current value when it is
            // passed to the function.
            SetupComponents();
            function.SetValue(ComponentCount);
            stops = function.GetValues();
            samples = function.GetCoefficients();
            // Each stop must own a whole number of sample values. With 3 stops, 9 samples pass and
            // 10 throw.
            bool mismatch = samples.Length % stops.Length != 0;
            if (mismatch) {
                throw new System.Exception(StringDecoder2.GetString(1580234095));
            }
            samples = ConvertValues(samples, context);
            // Small areas are drawn enlarged by an integer factor so that the longer side reaches
            // 32 pixels. A 10 by 6 area gives scale = ceil(32 / 10) = 4 and a 40 by 24 bitmap. An
            // area whose longer side is 32 or more keeps scale 1.
            maxSide = System.Math.Max(bounds.Width, bounds.Height);
            scale = 1;
            minSize = 32;
            bool tooSmall = maxSide < minSize;
            if (tooSmall) {
                scale = (int)System.Math.Ceiling(minSize / maxSide);
            }
            int width = (int)System.Math.Round(bounds.Width * scale);
            int height = (int)System.Math.Round(bounds.Height * scale);
            bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try {
                graphics = System.Drawing.Graphics.FromImage(bitmap);
                // The drawing transform uses the same factor, so the fills below can keep using
                // unscaled units.
                graphics.Transform = new System.Drawing.Drawing2D.Matrix(scale, 0f, 0f, scale, 0f, 0f);
                bool smooth = Enabled;
                if (smooth) {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                }
                // For an unsupported space whose alternate space equals one specific name, red and
                // blue are swapped when the stop colours are built.
                bool invert = !this.IsSupportedSpace() && AlternateSpace.Equals(StringDecoder2.GetString(1580633103));
                if (invert) {
                    rgbOrder = !rgbOrder;
                }
                // The stop count comes from the converted samples, with one stop for every
                // OutputComponentCount values.
                stopCount = samples.Length / OutputComponentCount;
                colorCount = stopCount + 1;
                // One extra slot is kept at index 0, and stop i goes to slot i + 1.
                blend = new System.Drawing.Drawing2D.ColorBlend(colorCount);
                colors = new System.Drawing.Color[colorCount];
                positions = new float[colorCount];
                for (index = 0; index < stopCount; index++) {
                    // The inherited buffer is cleared first so that components past
                    // OutputComponentCount do not carry over from the previous stop.
                    System.Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
                    System.Array.Copy(samples, index * OutputComponentCount, OutputBuffer, 0, OutputComponentCount);
                    rgb = ColorMath2.ToDeviceComponents(OutputBuffer, SourceSpaceName);
                    // Device components are expected in 0..1 and are truncated to bytes, so 0.5
                    // becomes 127. A value above 1 would exceed 255, which FromArgb rejects.
                    color = System.Drawing.Color.FromArgb((int)(rgb[0] * 255f), (int)(rgb[1] * 255f), (int)(rgb[2] * 255f));
                    bool bgr = !rgbOrder;
                    if (bgr) {
                        color = System.Drawing.Color.FromArgb((int)(rgb[2] * 255f), (int)(rgb[1] * 255f), (int)(rgb[0] * 255f));
                    }
                    colors[index + 1] = color;
                    positions[index + 1] = stops[index];
                }
                // Slot 0 repeats the first stop's colour at position 0, which gives the blend an
                // entry at the start as the gradient brush's interpolation colours require.
                colors[0] = colors[1];
                positions[0] = 0f;
                fillRect = new System.Drawing.RectangleF(0f, 0f, bounds.Width, bounds.Height);
                gradient = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.PointF(startX, startY), new System.Drawing.PointF(endX, endY), System.Drawing.Color.Red, System.Drawing.Color.Blue);
                try {
                    blend.Colors = colors;
                    blend.Positions = positions;
                    gradient.InterpolationColors = blend;
                    // Shifting by the area's origin moves the page-space axis into bitmap
                    // coordinates, whose origin is the area's top-left corner.
                    gradient.TranslateTransform(-bounds.X, -bounds.Y);
                    graphics.FillRectangle(gradient, fillRect);
                } finally {
                    gradient.Dispose();
                }
                // Along x, when endX is positive, the strip from endX to the right edge is filled
                // with the last colour and the strip left of startX with the first colour.
                bool hasEndX = endX > 0f;
                bool fillAfterX, fillBeforeX, skewedX, verboseX;
                if (hasEndX) {
                    fillAfterX = bounds.Width > endX;
                    if (fillAfterX) {
                        fillRect = new System.Drawing.RectangleF(endX - bounds.X, 0f, bounds.Width - (endX - bounds.X), bounds.Height);
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[colorCount - 1])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    fillBeforeX = bounds.X < startX;
                    if (fillBeforeX) {
                        fillRect = new System.Drawing.RectangleF(0f, 0f, startX - bounds.X, bounds.Height);
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[0])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    // When the axis also has a nonzero endY, a diagnostic line is printed if the
                    // global flag is set.
                    skewedX = !(endY == 0f);
                    if (skewedX) {
                        verboseX = DocumentProcessor.GetGlobalFlag();
                        if (verboseX) {
                            System.Console.WriteLine(StringDecoder2.GetString(1580234026));
                        }
                    }
                }
                // Along y, when endY is positive, the band from endY - bounds.Y to the bottom
                // takes the last colour and the band above startY takes the first colour.
                bool hasEndY = endY > 0f;
                bool fillAfterY, fillBeforeY, skewedY, verboseY;
                if (hasEndY) {
                    fillAfterY = bounds.Height > endY;
                    if (fillAfterY) {
                        fillRect = new System.Drawing.RectangleF(0f, endY - bounds.Y, bounds.Width, bounds.Height - (endY - bounds.Y));
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[colorCount - 1])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    fillBeforeY = bounds.Y < startY;
                    if (fillBeforeY) {
                        fillRect = new System.Drawing.RectangleF(0f, 0f, bounds.Width, startY - bounds.Y);
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[0])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    skewedY = !(endX == 0f);
                    if (skewedY) {
                        verboseY = DocumentProcessor.GetGlobalFlag();
                        if (verboseY) {
                            System.Console.WriteLine(StringDecoder2.GetString(1580234026));
                        }
                    }
                }
                // The Graphics object is released before the bitmap is handed to the texture
                // brush.
                graphics.Dispose();
                texture = new System.Drawing.TextureBrush(bitmap, System.Drawing.Drawing2D.WrapMode.Tile);
                // The brush maps bitmap pixels back to page units by 1 / scale, negates y, and
                // places the bitmap origin at the area's corner.
                texture.Transform = new System.Drawing.Drawing2D.Matrix(1f / scale, 0f, 0f, -1f / scale, bounds.X, bounds.Y);
                result = texture;
            } finally {
                bitmap.Dispose();
            }
        }
        return result;
    }
    /// <summary>
    /// In this variant colours are always built in R, G, B order, and the gradient is turned by
    /// angle degrees about the middle of the area.
    /// </summary>
    public override System.Drawing.TextureBrush CreateBrush(System.Drawing.RectangleF bounds, bool rgbOrder, float angle, ExecutionContext context) {
        float scaleX, scaleY;
        System.Drawing.Color[] colors;
        System.Drawing.Graphics graphics;
        int index;
        float endX, endY;
        float[] samples;
        int colorCount, minSize;
        System.Drawing.RectangleF fillRect;
        System.Drawing.Drawing2D.LinearGradientBrush gradient;
        float startX, startY;
        System.Drawing.Bitmap bitmap;
        System.Drawing.Drawing2D.ColorBlend blend;
        float[] positions, rgb;
        System.Drawing.TextureBrush result;
        float[] stops;
        int width, height, stopCount;
        System.Drawing.Drawing2D.Matrix rotation;
        System.Drawing.TextureBrush texture;
        bool isEmpty = bounds.Width == 0f || bounds.Height == 0f;
        if (isEmpty) {
            result = null;
        } else {
            startX = coordinates[0];
            startY = coordinates[1];
            endX = coordinates[2];
            endY = coordinates[3];
            SetupComponents();
            function.SetValue(ComponentCount);
            stops = function.GetValues();
            samples = function.GetCoefficients();
            bool mismatch = samples.Length % stops.Length != 0;
            if (mismatch) {
                throw new System.Exception(StringDecoder2.GetString(1580234095));
            }
            samples = ConvertValues(samples, context);
            // Each side is stretched separately to 32 pixels, not by an integer factor. An 8 by 50
            // area gets scaleX = 4 and scaleY = 1, which gives a 32 by 50 bitmap.
            scaleX = 1f;
            scaleY = 1f;
            minSize = 32;
            bool narrow = bounds.Width < minSize;
            if (narrow) {
                scaleX = minSize / bounds.Width;
            }
            bool low = bounds.Height < minSize;
            if (low) {
                scaleY = minSize / bounds.Height;
            }
            width = (int)System.Math.Round(bounds.Width * scaleX);
            height = (int)System.Math.Round(bounds.Height * scaleY);
            bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            try {
                graphics = System.Drawing.Graphics.FromImage(bitmap);
                // One drawing unit spans the whole scaled width or height, so the axis coordinates
                // are read as fractions of the area, with 0 to 1 crossing the bitmap.
                graphics.Transform = new System.Drawing.Drawing2D.Matrix(scaleX * bounds.Width, 0f, 0f, scaleY * bounds.Height, 0f, 0f);
                bool smooth = Enabled;
                if (smooth) {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                }
                stopCount = samples.Length / OutputComponentCount;
                colorCount = stopCount + 1;
                blend = new System.Drawing.Drawing2D.ColorBlend(colorCount);
                colors = new System.Drawing.Color[colorCount];
                positions = new float[colorCount];
                for (index = 0; index < stopCount; index++) {
                    System.Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
                    System.Array.Copy(samples, index * OutputComponentCount, OutputBuffer, 0, OutputComponentCount);
                    rgb = ColorMath2.ToDeviceComponents(OutputBuffer, SourceSpaceName);
                    System.Drawing.Color color = System.Drawing.Color.FromArgb((int)(rgb[0] * 255f), (int)(rgb[1] * 255f), (int)(rgb[2] * 255f));
                    colors[index + 1] = color;
                    positions[index + 1] = stops[index];
                }
                colors[0] = colors[1];
                positions[0] = 0f;
                fillRect = new System.Drawing.RectangleF(0f, 0f, bounds.Width, bounds.Height);
                gradient = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.PointF(startX, startY), new System.Drawing.PointF(endX, endY), System.Drawing.Color.Red, System.Drawing.Color.Blue);
                try {
                    blend.Colors = colors;
                    blend.Positions = positions;
                    gradient.InterpolationColors = blend;
                    rotation = new System.Drawing.Drawing2D.Matrix();
                    // The rotation pivot is the centre of the area in the fractional units drawn
                    // here, so the gradient turns about the middle of the bitmap.
                    rotation.RotateAt(angle, new System.Drawing.PointF(0.5f, 0.5f));
                    gradient.Transform = rotation;
                    graphics.FillRectangle(gradient, fillRect);
                } finally {
                    gradient.Dispose();
                }
                bool hasEndX = endX > 0f;
                bool fillAfterX, fillBeforeX, skewedX, verboseX;
                if (hasEndX) {
                    // Padding here compares against scaleX, and the area origin is divided by its
                    // width. The part past endX takes the last colour, and the part before the
                    // scaled origin test against startX takes the first colour.
                    fillAfterX = scaleX > endX;
                    if (fillAfterX) {
                        fillRect = new System.Drawing.RectangleF(endX, 0f, System.Math.Abs(scaleX - endX), scaleY);
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[colorCount - 1])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    fillBeforeX = bounds.X / bounds.Width * scaleX < startX;
                    if (fillBeforeX) {
                        fillRect = new System.Drawing.RectangleF(bounds.X / bounds.Width * scaleX, 0f, System.Math.Abs(startX - bounds.X / bounds.Width * scaleX), bounds.Height);
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[0])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    skewedX = !(endY == 0f);
                    if (skewedX) {
                        verboseX = DocumentProcessor.GetGlobalFlag();
                        if (verboseX) {
                            System.Console.WriteLine(StringDecoder2.GetString(1580234026));
                        }
                    }
                }
                bool hasEndY = endY > 0f;
                bool fillAfterY, fillBeforeY, skewedY, verboseY;
                if (hasEndY) {
                    // The y padding mirrors the x case, using scaleY and the area origin divided
                    // by its height.
                    fillAfterY = scaleY > endY;
                    if (fillAfterY) {
                        fillRect = new System.Drawing.RectangleF(0f, endY, scaleX, System.Math.Abs(scaleY - endY));
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[colorCount - 1])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    fillBeforeY = bounds.Y / bounds.Height * scaleY < startY;
                    if (fillBeforeY) {
                        fillRect = new System.Drawing.RectangleF(0f, startY, bounds.Width, System.Math.Abs(bounds.Y / bounds.Height * scaleY));
                        using (System.Drawing.SolidBrush solid = new System.Drawing.SolidBrush(colors[0])) {
                            graphics.FillRectangle(solid, fillRect);
                        }
                    }
                    skewedY = !(endX == 0f);
                    if (skewedY) {
                        verboseY = DocumentProcessor.GetGlobalFlag();
                        if (verboseY) {
                            System.Console.WriteLine(StringDecoder2.GetString(1580234026));
                        }
                    }
                }
                graphics.Dispose();
                texture = new System.Drawing.TextureBrush(bitmap, System.Drawing.Drawing2D.WrapMode.Tile);
                // Unlike the other overload, the texture is only shrunk back per axis and shifted
                // to the area's corner, with no vertical flip.
                texture.Transform = new System.Drawing.Drawing2D.Matrix(1f / scaleX, 0f, 0f, 1f / scaleY, bounds.X, bounds.Y);
                brushCount++;
                result = texture;
            } finally {
                bitmap.Dispose();
            }
        }
        return result;
    }
}
