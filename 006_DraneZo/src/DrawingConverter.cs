/// <summary>
/// Translates the program's drawing types (paints, tile modes, caps, joins, fill rules,
/// orientations and font styles) into System.Drawing and GDI+ values. ToBrush reads the paint's
/// Type, casts the same object to the interface that type calls for, and passes it to one of three
/// private factories. The gradient and texture factories finish their brushes with ToMatrix,
/// ToWrapMode and ToColorBlend. The class keeps no state. Each enum conversion throws
/// ArgumentException for any value it does not list, and ToMatrix and ToGraphicsPath cast to a
/// single concrete class, so any other implementation fails with InvalidCastException.
/// </summary>
internal static class DrawingConverter
{
    public static System.Drawing.Drawing2D.Matrix ToMatrix(IPathBuilder4 matrix)
    {
        // Works only for TransformMatrix instances, and the matrix comes from that object's
        // GetMatrix.
        return ((TransformMatrix)matrix).GetMatrix();
    }

    public static System.Drawing.Drawing2D.GraphicsPath ToGraphicsPath(IGraphicsState3 path)
    {
        // Same pattern as ToMatrix: the argument must be a PathBuilder10.
        return ((PathBuilder10)path).GetPath();
    }

    /// <summary>
    /// Only the Bold and Italic bits carry over and any other bits are dropped, so Bold|Italic
    /// gives Bold|Italic and a value with neither gives Regular.
    /// </summary>
    public static System.Drawing.FontStyle ToFontStyle(FontStyle3 style)
    {
        System.Drawing.FontStyle result = System.Drawing.FontStyle.Regular;

        if ((style & FontStyle3.Bold) == FontStyle3.Bold)
        {
            result |= System.Drawing.FontStyle.Bold;
        }

        if ((style & FontStyle3.Italic) == FontStyle3.Italic)
        {
            result |= System.Drawing.FontStyle.Italic;
        }

        return result;
    }

    public static System.Drawing.RotateFlipType ToRotateFlipType(ImageOrientation orientation)
    {
        // Each rotation, with or without a horizontal flip, maps one to one; any orientation
        // outside these eight cases throws.
        switch (orientation)
        {
            case ImageOrientation.RotateNone:
                return System.Drawing.RotateFlipType.RotateNoneFlipNone;
            case ImageOrientation.Rotate90:
                return System.Drawing.RotateFlipType.Rotate90FlipNone;
            case ImageOrientation.Rotate180:
                return System.Drawing.RotateFlipType.Rotate180FlipNone;
            case ImageOrientation.Rotate270:
                return System.Drawing.RotateFlipType.Rotate270FlipNone;
            case ImageOrientation.RotateNoneFlipX:
                return System.Drawing.RotateFlipType.RotateNoneFlipX;
            case ImageOrientation.Rotate90FlipX:
                return System.Drawing.RotateFlipType.Rotate90FlipX;
            case ImageOrientation.Rotate180FlipX:
                return System.Drawing.RotateFlipType.Rotate180FlipX;
            case ImageOrientation.Rotate270FlipX:
                return System.Drawing.RotateFlipType.Rotate270FlipX;
        }

        throw new System.ArgumentException("Wrong direction type");
    }

    public static System.Drawing.Brush ToBrush(IPaint paint)
    {
        // Type decides the cast, so a paint that reports Texture must also implement IRasterImage,
        // and so on; a mismatch throws InvalidCastException.
        switch (paint.Type)
        {
            case FillKind.Solid:
                return CreateSolidBrush((IColorProvider)paint);
            case FillKind.Texture:
                return CreateTextureBrush((IRasterImage)paint);
            case FillKind.LinearGradient:
                return CreateLinearGradientBrush((IBoundedElement)paint);
        }

        throw new System.ArgumentException("Wrong brush type");
    }

    public static System.Drawing.Drawing2D.WrapMode ToWrapMode(TileMode mode)
    {
        switch (mode)
        {
            case TileMode.Clamp:
                return System.Drawing.Drawing2D.WrapMode.Clamp;
            case TileMode.Tile:
                return System.Drawing.Drawing2D.WrapMode.Tile;
            case TileMode.TileFlipX:
                return System.Drawing.Drawing2D.WrapMode.TileFlipX;
            case TileMode.TileFlipY:
                return System.Drawing.Drawing2D.WrapMode.TileFlipY;
            case TileMode.TileFlipXY:
                return System.Drawing.Drawing2D.WrapMode.TileFlipXY;
        }

        throw new System.ArgumentException("Wrong wrap mode");
    }

    public static System.Drawing.Drawing2D.MatrixOrder ToMatrixOrder(MatrixOrderKind order)
    {
        if (order == MatrixOrderKind.Append)
        {
            return System.Drawing.Drawing2D.MatrixOrder.Append;
        }

        if (order == MatrixOrderKind.Prepend)
        {
            return System.Drawing.Drawing2D.MatrixOrder.Prepend;
        }

        throw new System.ArgumentException("Wrong matrix order");
    }

    public static System.Drawing.Drawing2D.FillMode ToFillMode(FillRule3 rule)
    {
        if (rule == FillRule3.Alternate)
        {
            return System.Drawing.Drawing2D.FillMode.Alternate;
        }

        if (rule == FillRule3.Winding)
        {
            return System.Drawing.Drawing2D.FillMode.Winding;
        }

        throw new System.ArgumentException("Wrong fill mode");
    }

    public static System.Drawing.Drawing2D.LineJoin ToLineJoin(BorderStyle4 join)
    {
        switch (join)
        {
            case BorderStyle4.Miter:
                // Miter maps to GDI+ MiterClipped, which clips the corner instead of beveling it
                // when the miter limit is exceeded.
                return System.Drawing.Drawing2D.LineJoin.MiterClipped;
            case BorderStyle4.Bevel:
                return System.Drawing.Drawing2D.LineJoin.Bevel;
            case BorderStyle4.Rounded:
                return System.Drawing.Drawing2D.LineJoin.Round;
        }

        throw new System.ArgumentException("Wrong line join type");
    }

    public static System.Drawing.Drawing2D.DashCap ToDashCap(Alignment5 cap)
    {
        // GDI+ DashCap has no square member, so Square dashes fall back to Flat.
        if (cap == Alignment5.Flat || cap == Alignment5.Square)
        {
            return System.Drawing.Drawing2D.DashCap.Flat;
        }

        if (cap == Alignment5.Round)
        {
            return System.Drawing.Drawing2D.DashCap.Round;
        }

        throw new System.ArgumentException("Wrong dash cap type");
    }

    public static System.Drawing.Drawing2D.LineCap ToLineCap(Alignment5 cap)
    {
        switch (cap)
        {
            case Alignment5.Round:
                return System.Drawing.Drawing2D.LineCap.Round;
            case Alignment5.Square:
                return System.Drawing.Drawing2D.LineCap.Square;
            case Alignment5.Flat:
                return System.Drawing.Drawing2D.LineCap.Flat;
        }

        throw new System.ArgumentException("Wrong line cap type");
    }

    /// <summary>
    /// Builds two parallel arrays in which stop i supplies colors[i] from GetColor and positions[i]
    /// from GetWidth. Once the result is assigned to InterpolationColors, GDI+ expects the
    /// positions to run from 0 at the first stop to 1 at the last.
    /// </summary>
    public static System.Drawing.Drawing2D.ColorBlend ToColorBlend(IColorSetting[] stops)
    {
        var colors = new System.Drawing.Color[stops.Length];

        var positions = new float[stops.Length];

        for (int index = 0; index < stops.Length; index++)
        {
            colors[index] = stops[index].GetColor();
            positions[index] = stops[index].GetWidth();
        }

        return new System.Drawing.Drawing2D.ColorBlend
        {
            Colors = colors,
            Positions = positions
        };
    }

    private static System.Drawing.Brush CreateLinearGradientBrush(IBoundedElement element)
    {
        bool isReversed = false;

        // Only a LinearGradientFill2 carries the reversal flag; any other element leaves it false.
        var gradient = element as LinearGradientFill2;

        if (gradient != null)
        {
            isReversed = gradient.GetIsReversed();
        }

        var bounds = element.GetBounds();

        // The LinearGradientBrush constructor rejects a zero width or height, so a zero side is
        // widened to 1; bounds of 0×40 become 1×40.
        if (bounds.Width == 0f)
        {
            bounds.Width = 1f;
        }

        if (bounds.Height == 0f)
        {
            bounds.Height = 1f;
        }

        // Both end colors start as Transparent and visible colors come only from
        // InterpolationColors below, so an element without points gives a fully transparent brush.
        var brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, element.GetAngle(), isReversed);

        // Append applies the element's region transform after the orientation the constructor
        // derived from the bounds and angle.
        brush.MultiplyTransform(ToMatrix(element.GetRegion()), System.Drawing.Drawing2D.MatrixOrder.Append);

        brush.WrapMode = ToWrapMode(element.GetLayout());

        if (element.GetScales() != null)
        {
            brush.Blend = CreateBlend(element);
        }

        if (element.GetPoints() != null)
        {
            brush.InterpolationColors = ToColorBlend(element.GetPoints());
        }

        return brush;
    }

    /// <summary>
    /// Scales become the blend factors and weights become the positions, paired by index, so the
    /// two arrays must be the same length.
    /// </summary>
    private static System.Drawing.Drawing2D.Blend CreateBlend(IBoundedElement element)
    {
        var blend = new System.Drawing.Drawing2D.Blend();

        blend.Factors = element.GetScales();

        blend.Positions = element.GetWeights();

        return blend;
    }

    private static System.Drawing.Brush CreateSolidBrush(IColorProvider paint)
    {
        return new System.Drawing.SolidBrush(paint.FillColor());
    }

    private static System.Drawing.Brush CreateTextureBrush(IRasterImage texture)
    {
        // The attributes are built first because the TextureBrush constructor takes them together
        // with the image and the source rectangle.
        var attributes = new System.Drawing.Imaging.ImageAttributes();

        ApplyRemapTable(texture, attributes);

        ApplyOpacity(texture, attributes);

        // The stream is not disposed here, since Image.FromStream needs it open for as long as the
        // image is used.
        var image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(texture.GetImageData()));

        var sourceRectangle = GetSourceRectangle(texture, image);

        return new System.Drawing.TextureBrush(image, sourceRectangle, attributes)
        {
            Transform = ToMatrix(texture.GetRegion()),
            WrapMode = ToWrapMode(texture.GetLayout())
        };
    }

    /// <summary>
    /// The palette is a flat list of pairs: each even entry is an old color and the odd entry after
    /// it is its replacement. Five entries make two maps (5 / 2 = 2) and the last entry is ignored;
    /// a null palette leaves the attributes unchanged.
    /// </summary>
    private static void ApplyRemapTable(IRasterImage texture, System.Drawing.Imaging.ImageAttributes attributes)
    {
        if (texture.GetPalette() == null)
        {
            return;
        }

        var colorMaps = new System.Drawing.Imaging.ColorMap[texture.GetPalette().Length / 2];

        for (int index = 0; index < colorMaps.Length; index++)
        {
            var colorMap = new System.Drawing.Imaging.ColorMap
            {
                OldColor = texture.GetPalette()[index * 2],
                NewColor = texture.GetPalette()[index * 2 + 1]
            };

            colorMaps[index] = colorMap;
        }

        attributes.SetRemapTable(colorMaps);
    }

    private static void ApplyOpacity(IRasterImage texture, System.Drawing.Imaging.ImageAttributes attributes)
    {
        // float.MinValue marks an unset opacity, and then the image keeps its own alpha.
        if (texture.GetOpacity() == float.MinValue)
        {
            return;
        }

        var colorMatrix = new System.Drawing.Imaging.ColorMatrix();

        // A new ColorMatrix is the identity and setting [3,3] scales only alpha, so 0.5 halves
        // each pixel's opacity; ColorAdjustType.Bitmap limits the matrix to bitmap drawing.
        colorMatrix[3, 3] = texture.GetOpacity();

        attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
    }

    private static System.Drawing.RectangleF GetSourceRectangle(IRasterImage texture, System.Drawing.Image image)
    {
        // Non-empty bounds crop the texture to that part of the image. Empty bounds use the whole
        // image, e.g. 0,0,640,480 for a 640×480 picture.
        if (texture.GetBounds() != System.Drawing.RectangleF.Empty)
        {
            return texture.GetBounds();
        }

        return new System.Drawing.RectangleF(0, 0, image.Width, image.Height);
    }
}
