/*
 * Converts fills between System.Drawing brushes and the internal MarkupNode fill models, in both
 * directions. FromBrush maps solid, hatch and texture brushes to SolidFillShape, HatchBrushInfo
 * and TextureBrushSettings, storing colors through ColorConverter and textures as PNG bytes.
 * ToBrush reads the node's FillKind and hands it to one private builder per kind. Each builder
 * rebuilds a GDI+ brush and applies the stored transform from MatrixFormatter and a wrap mode. The
 * two gradient builders share BuildColorBlend, which pads the stored stops out to positions 0 and
 * 1 and can mirror them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Aspose.Diagram;
using System.IO;

internal sealed class BrushConverter
{
    /// <summary>
    /// The constructor is private because every member is static.
    /// </summary>
    private BrushConverter()
    {
    }

    // Create an internal brush object from the .NET brush object.
    public static MarkupNode FromBrush(Brush brush)
    {
        // Brush types not tested below, such as LinearGradientBrush or PathGradientBrush, fall
        // through, and the method returns null.
        MarkupNode newBrush = null;

        if (brush is SolidBrush)
        {
            SolidBrush solidBrush = (SolidBrush)brush;
            newBrush = new SolidFillShape(ColorConverter.ToStoredColor(solidBrush.Color));
        }
        else if (brush is HatchBrush)
        {
            HatchBrush hatch = (HatchBrush)brush;
            newBrush = new HatchBrushInfo(hatch.HatchStyle, ColorConverter.ToStoredColor(hatch.ForegroundColor), ColorConverter.ToStoredColor(hatch.BackgroundColor));
        }
        else if (brush is TextureBrush)
        {
            TextureBrush texture = (TextureBrush)brush;
            // The texture image is re-encoded as PNG whatever its source format, and that stream's
            // buffer becomes the stored image data.
            MemoryStream stream = new MemoryStream();
            texture.Image.Save(stream, ImageFormat.Png);
            newBrush = new TextureBrushSettings(stream.GetBuffer());
        }

        return newBrush;
    }

    public static byte[] ReadAllBytes(Stream stream)
    {
        // The array is sized from stream.Length and filled from the current position, then the
        // stream is rewound to the start so a caller can read it again. The stream must therefore
        // be seekable.
        byte[] result = new byte[stream.Length];
        stream.Read(result, 0, result.Length);
        stream.Seek(0, SeekOrigin.Begin);

        return result;
    }

    public static Brush ToBrush(MarkupNode brush)
    {
        // Each case casts the node to the type that matches the kind it reports. A kind not listed
        // here throws InvalidOperationException.
        switch (brush.GetSource())
        {
            case FillKind.Solid: return ToSolidBrush((SolidFillShape)brush);
            case FillKind.Hatch: return ToHatchBrush((HatchBrushInfo)brush);
            case FillKind.Texture: return ToTextureBrush((TextureBrushSettings)brush);
            case FillKind.LinearGradient: return ToLinearGradientBrush((GradientBrush)brush);
            case FillKind.PathGradient: return ToPathGradientBrush((PathGradientBrushModel)brush);
            default: throw new InvalidOperationException(StringTable.GetString2(-231306651));
        }
    }

    private static Brush ToPathGradientBrush(PathGradientBrushModel path)
    {
        PathGeometryBuilder pathWrapper = new PathGeometryBuilder();
        // The color blend object fills pathWrapper with the outline, and the brush is created from
        // the path that the wrapper returns.
        path.GetColorBlend().__n1a7c98e4f345524ba06d496c(pathWrapper);
        PathGradientBrush result = new PathGradientBrush(pathWrapper.GetPath());
        result.CenterPoint = path.GetCenter();
        PointF center = result.CenterPoint;
        // A center stored at exactly (36, 36) is moved to (36, 20). Any other center is kept as
        // read.
        if (center.X == 36f && result.CenterPoint.Y == 36f)
        {
            result.CenterPoint = new PointF(36f, 20f);
        }
        // The stored fill transform is multiplied onto the brush after the center is set. Clamp
        // keeps the gradient from tiling outside its path.
        result.MultiplyTransform(MatrixFormatter.ToMatrix(path.GetFillSettings()));
        result.WrapMode = WrapMode.Clamp;
        if (path.GetSegments() != null)
        {
            // invert is true here, so the stop colors are reversed and their positions mirrored
            // before the brush uses them.
            result.InterpolationColors = BuildColorBlend(path, true);
        }

        return result;
    }

    private static Brush ToLinearGradientBrush(GradientBrush linear)
    {
        try
        {
            RectangleF rect = linear.jrx();
            // Each rectangle component is multiplied by 72, so a stored rectangle 1 wide and 2
            // high becomes 72 by 144 in brush units.
            RectangleF newRect = new RectangleF(rect.X * 72, linear.jrx().Y * 72, linear.jrx().Width * 72, linear.jrx().Height * 72);
            // An infinite jsf() angle is replaced by 0 before it reaches the constructor. jsa()
            // fills the constructor's bool argument, which in this overload decides whether the
            // angle scales with the brush transform.
            LinearGradientBrush directBrush = new LinearGradientBrush(newRect, linear.jry().jkf(), linear.jrz().jkf(), (float)(double.IsInfinity(linear.jsf()) ? 0 : linear.jsf()), linear.jsa());

            directBrush.MultiplyTransform(MatrixFormatter.ToMatrix(linear.GetFillSettings()));
            directBrush.WrapMode = linear.GetWrapMode();
            if (linear.GetXCoords() != null)
            {
                directBrush.Blend = BuildBlend(linear);
            }

            // Two or more stored stops take priority over the factor blend. With fewer stops and
            // no Blend set, a plain two-stop blend is used instead, running from jry() at 0 to
            // jrz() at 1.
            if (linear.GetSegments() != null && linear.GetSegments().Length >= 2)
            {
                directBrush.InterpolationColors = BuildColorBlend(linear, true);
            }
            else if (directBrush.Blend == null)
            {
                ColorBlend colorBlend = new ColorBlend();
                Color[] colors = new Color[] { linear.jry().jkf(), linear.jrz().jkf() };
                float[] positions = new float[] { 0.0f, 1.0f };
                colorBlend.Colors = colors;
                colorBlend.Positions = positions;
                directBrush.InterpolationColors = colorBlend;
            }

            return directBrush;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Pads the stored stops and can mirror them into a ColorBlend. Example: stops A at 0.2 and B
    /// at 0.8 need both edge stops, so count becomes 4 and the arrays are A,A,B,B at 0,0.2,0.8,1.
    /// With invert, the colors become B,B,A,A and the positions, after 1 - p, are 0,0.2,0.8,1
    /// again. The colors thus run reversed along the same positions.
    /// </summary>
    public static ColorBlend BuildColorBlend(GeometryNodeBase shape, bool invert)
    {
        int count = shape.GetSegments().Length;
        int countTarget;
        Color[] colors;
        float[] positions;

        int edgeStop = 0;

        // With no segments, both flags are false and the blend gets empty arrays. The added first
        // stop repeats the first stored color, and the added last stop repeats the last one.
        bool addFirstStop = count > 0 && shape.GetSegments()[0].noy() != 0f;
        bool addLastStop = count > 0 && shape.GetSegments()[count - 1].noy() != 1f;

        if (addFirstStop)
        {
            count++;
            // edgeStop shifts the copy loop by one so that slot 0 stays free for the added stop.
            edgeStop = 1;
        }
        if (addLastStop)
        {
            count++;
        }

        colors = new Color[count];
        positions = new float[count];

        for (int stopIndex = 0; stopIndex < shape.GetSegments().Length; stopIndex++)
        {
            colors[edgeStop] = shape.GetSegments()[stopIndex].nox().jkf();
            positions[edgeStop] = shape.GetSegments()[stopIndex].noy();
            edgeStop++;
        }

        if (addFirstStop)
        {
            // colors[1] always exists here, because adding a stop to at least one stored stop
            // makes count at least 2.
            colors[0] = colors[1];
            positions[0] = 0;
        }
        if (addLastStop)
        {
            colors[count - 1] = colors[count - 2];
            positions[count - 1] = 1;
        }

        if (invert)
        {
            // Swapping from both ends toward the middle reverses both arrays. With an odd count,
            // the middle entry stays in place and is only changed by the 1 - p step below.
            for (countTarget = 0; countTarget < count / 2; countTarget++)
            {
                Color tempColor = colors[countTarget];
                colors[countTarget] = colors[count - 1 - countTarget];
                colors[count - 1 - countTarget] = tempColor;
                float tempPosition = positions[countTarget];
                positions[countTarget] = positions[count - 1 - countTarget];
                positions[count - 1 - countTarget] = tempPosition;
            }
            for (int index = 0; index < count; index++)
            {
                positions[index] = 1 - positions[index];
            }
        }

        ColorBlend colorBlend = new ColorBlend();
        colorBlend.Colors = colors;
        colorBlend.Positions = positions;

        return colorBlend;
    }

    private static Blend BuildBlend(GeometryNodeBase path)
    {
        Blend blend = new Blend();
        blend.Factors = path.GetXCoords();
        blend.Positions = path.GetYCoords();

        return blend;
    }

    private static Brush ToTextureBrush(TextureBrushSettings texture)
    {
        ImageAttributes attributes = new ImageAttributes();
        // The remap table and color matrix are put on the attributes first, because TextureBrush
        // receives the attributes when it is constructed.
        ApplyRemapTable(texture, attributes);
        ApplyColorMatrix(texture, attributes);
        Image image = Image.FromStream(new MemoryStream(texture.GetImageData()));

        RectangleF region = GetTextureBounds(texture, image);

        TextureBrush result = new TextureBrush(image, region, attributes);
        image.Dispose();
        // The transform is replaced here, not multiplied as in the gradient builders.
        result.Transform = MatrixFormatter.ToMatrix(texture.GetFillSettings());
        result.WrapMode = texture.GetWrapMode();

        return result;
    }

    private static void ApplyRemapTable(TextureBrushSettings texture, ImageAttributes attributes)
    {
        if (texture.GetStops() == null)
            return;
        // Stops are read in pairs of old color then new color. An odd trailing stop is dropped, so
        // 5 stops give 2 mappings.
        ColorMap[] map = new ColorMap[texture.GetStops().Length / 2];
        for (int index = 0; index < map.Length; index++)
        {
            ColorMap color = new ColorMap();
            color.OldColor = texture.GetStops()[index * 2].jkf();
            color.NewColor = texture.GetStops()[index * 2 + 1].jkf();
            map[index] = color;
        }
        attributes.SetRemapTable(map);
    }

    private static void ApplyColorMatrix(TextureBrushSettings texture, ImageAttributes attributes)
    {
        // float.MinValue marks an unset value, and in that case no color matrix is set.
        if (texture.GetLowerBound() == float.MinValue)
            return;
        ColorMatrix matrix = new ColorMatrix();
        // A new ColorMatrix starts as the identity. Setting the first four diagonal entries to v
        // scales red, green, blue and alpha by v, so 0.5 halves each while the translation row
        // stays as it was.
        for (int index = 0; index < 4; index++)
            matrix[index, index] = texture.GetLowerBound();
        attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
    }

    private static RectangleF GetTextureBounds(TextureBrushSettings texture, Image image)
    {
        // Empty stored bounds select the whole image, so a 64 by 32 image gives (0, 0, 64, 32).
        if (texture.GetBounds() != RectangleF.Empty)
            return texture.GetBounds();
        return new RectangleF(0, 0, image.Width, image.Height);
    }

    private static Brush ToHatchBrush(HatchBrushInfo hatch)
    {
        return new HatchBrush(hatch.GetHatchStyle(), hatch.GetForeColor().jkf(), hatch.GetBackColor().jkf());
    }

    private static Brush ToSolidBrush(SolidFillShape solid)
    {
        return new SolidBrush(solid.GetShape().jkf());
    }
}
