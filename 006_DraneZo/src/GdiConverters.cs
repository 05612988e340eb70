/// <summary>
/// Maps the program's drawing types onto System.Drawing equivalents: matrices, paths, font styles,
/// rotate and flip modes, wrap modes, matrix order, fill mode, line joins and caps, gradient stops
/// and brushes. The enum converters switch over known values and throw ArgumentException with a
/// looked-up message for anything else. ConvertToBrush dispatches on the source's Type to a solid,
/// texture or linear gradient builder, and those builders reuse ConvertToMatrix, ConvertToWrapMode
/// and ConvertToColorBlend. Texture brushes are decoded from image bytes and drawn through an
/// ImageAttributes that may carry a colour remap table and an opacity.
/// </summary>
internal static class GdiConverters {
    public static System.Drawing.Drawing2D.Matrix ConvertToMatrix(IMatrix matrix) {
        // The cast succeeds only for TransformMatrix3 instances; any other IMatrix implementation
        // throws InvalidCastException.
        return ((TransformMatrix3)matrix).GetMatrix();
    }
    public static System.Drawing.Drawing2D.GraphicsPath ConvertToGraphicsPath(IDrawingContext3 context) {
        // The context must also implement IPathSource, otherwise the cast throws.
        return ((IPathSource)context).apjy();
    }
    public static System.Drawing.FontStyle ConvertToFontStyle(FontStyle3 style) {
        // Starts from Regular and adds only Bold and Italic, so any other bits in style are not
        // carried over.
        System.Drawing.FontStyle result = System.Drawing.FontStyle.Regular;
        if ((style & FontStyle3.Bold) == FontStyle3.Bold) {
            result |= System.Drawing.FontStyle.Bold;
        }
        if ((style & FontStyle3.Italic) == FontStyle3.Italic) {
            result |= System.Drawing.FontStyle.Italic;
        }
        return result;
    }
    public static System.Drawing.RotateFlipType ConvertToRotateFlipType(RotateFlipMode mode) {
        switch (mode) {
        case RotateFlipMode.RotateNoneFlipNone: {
                return System.Drawing.RotateFlipType.RotateNoneFlipNone;
            }
        case RotateFlipMode.Rotate90FlipNone: {
                return System.Drawing.RotateFlipType.Rotate90FlipNone;
            }
        case RotateFlipMode.Rotate180FlipNone: {
                return System.Drawing.RotateFlipType.Rotate180FlipNone;
            }
        case RotateFlipMode.Rotate270FlipNone: {
                return System.Drawing.RotateFlipType.Rotate270FlipNone;
            }
        case RotateFlipMode.RotateNoneFlipX: {
                return System.Drawing.RotateFlipType.RotateNoneFlipX;
            }
        case RotateFlipMode.Rotate90FlipX: {
                return System.Drawing.RotateFlipType.Rotate90FlipX;
            }
        case RotateFlipMode.Rotate180FlipX: {
                return System.Drawing.RotateFlipType.Rotate180FlipX;
            }
        case RotateFlipMode.Rotate270FlipX: {
                return System.Drawing.RotateFlipType.Rotate270FlipX;
            }
        }
        // Reached for any value not matched above, such as an integer cast to RotateFlipMode.
        throw new System.ArgumentException(StringTable5.Lookup(-844911898));
    }
    public static System.Drawing.Brush ConvertToBrush(ITypedObject source) {
        switch (source.Type) {
        // Unknown kinds break out of the switch and reach the throw below.
        default: {
                break;
            }
        case BrushKind.Solid: {
                return CreateSolidBrush((IColorSource2)source);
            }
        case BrushKind.Texture: {
                return CreateTextureBrush((TextureBrushSource)source);
            }
        case BrushKind.LinearGradient: {
                return CreateLinearGradientBrush((IPageLayout)source);
            }
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911994));
    }
    public static System.Drawing.Drawing2D.WrapMode ConvertToWrapMode(PatternTileMode mode) {
        switch (mode) {
        case PatternTileMode.Clamp: {
                return System.Drawing.Drawing2D.WrapMode.Clamp;
            }
        case PatternTileMode.Tile: {
                return System.Drawing.Drawing2D.WrapMode.Tile;
            }
        case PatternTileMode.TileFlipX: {
                return System.Drawing.Drawing2D.WrapMode.TileFlipX;
            }
        case PatternTileMode.TileFlipY: {
                return System.Drawing.Drawing2D.WrapMode.TileFlipY;
            }
        case PatternTileMode.TileFlipXY: {
                return System.Drawing.Drawing2D.WrapMode.TileFlipXY;
            }
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911972));
    }
    public static System.Drawing.Drawing2D.MatrixOrder ConvertToMatrixOrder(MatrixOrder2 order) {
        if (order == MatrixOrder2.Append) {
            return System.Drawing.Drawing2D.MatrixOrder.Append;
        }
        if (order == MatrixOrder2.Prepend) {
            return System.Drawing.Drawing2D.MatrixOrder.Prepend;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911951));
    }
    public static System.Drawing.Drawing2D.FillMode ConvertToFillMode(DrawMode mode) {
        if (mode == DrawMode.Alternate) {
            return System.Drawing.Drawing2D.FillMode.Alternate;
        }
        if (mode == DrawMode.Winding) {
            return System.Drawing.Drawing2D.FillMode.Winding;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911787));
    }
    public static System.Drawing.Drawing2D.LineJoin ConvertToLineJoin(LineJoinType joinType) {
        switch (joinType) {
        case LineJoinType.Miter: {
                // Miter maps to MiterClipped, so a join past the miter limit is clipped rather
                // than turned into a bevel.
                return System.Drawing.Drawing2D.LineJoin.MiterClipped;
            }
        case LineJoinType.Bevel: {
                return System.Drawing.Drawing2D.LineJoin.Bevel;
            }
        case LineJoinType.Round: {
                return System.Drawing.Drawing2D.LineJoin.Round;
            }
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911764));
    }
    public static System.Drawing.Drawing2D.DashCap ConvertToDashCap(LineCapType capType) {
        // GDI+ DashCap has no square form, so Square dashes end flat just like Flat.
        if (capType == LineCapType.Flat || capType == LineCapType.Square) {
            return System.Drawing.Drawing2D.DashCap.Flat;
        }
        if (capType == LineCapType.Round) {
            return System.Drawing.Drawing2D.DashCap.Round;
        }
        throw new System.ArgumentException(StringTable5.Lookup(-844911860));
    }
    public static System.Drawing.Drawing2D.LineCap ConvertToLineCap(LineCapType capType) {
        switch (capType) {
        case LineCapType.Round: {
                return System.Drawing.Drawing2D.LineCap.Round;
            }
        case LineCapType.Square: {
                return System.Drawing.Drawing2D.LineCap.Square;
            }
        case LineCapType.Flat: {
                return System.Drawing.Drawing2D.LineCap.Flat;
            }
        }
        // Shares its error message key with ConvertToDashCap.
        throw new System.ArgumentException(StringTable5.Lookup(-844911860));
    }
    /// <summary>
    /// Colours and positions are paired by index in the stops' order; GDI+ needs the positions to
    /// start at 0 and end at 1 when the blend is used as InterpolationColors.
    /// </summary>
    public static System.Drawing.Drawing2D.ColorBlend ConvertToColorBlend(GradientStop[] stops) {
        System.Drawing.Color[] colors = new System.Drawing.Color[stops.Length];
        float[] positions = new float[stops.Length];
        for (int i = 0; i < stops.Length; i++) {
            colors[i] = stops[i].GetColor();
            positions[i] = stops[i].__nd55b528eb67b0426e167bbe7();
        }
        return new System.Drawing.Drawing2D.ColorBlend() { Colors = colors, Positions = positions };
    }
    private static System.Drawing.Brush CreateLinearGradientBrush(IPageLayout layout) {
        // Stays false when the layout does not also implement IGradientSource.
        bool scaleAngle = false;
        IGradientSource gradientSource = layout as IGradientSource;
        if (gradientSource != null) {
            scaleAngle = gradientSource.ccxi();
        }
        System.Drawing.RectangleF bounds = layout.Bounds();
        // LinearGradientBrush rejects a rectangle with zero width or height, so a degenerate side
        // becomes 1: bounds of 0 x 50 become 1 x 50.
        if (bounds.Width == 0f) {
            bounds.Width = 1f;
        }
        if (bounds.Height == 0f) {
            bounds.Height = 1f;
        }
        // Both end colours are Transparent, so the visible colours come from InterpolationColors
        // below; when GetNodes returns null the brush stays transparent. layout.Margin() is passed
        // as the angle argument.
        System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, layout.Margin(), scaleAngle);
        // Append applies the layout's matrix after the brush's own gradient transform.
        brush.MultiplyTransform(ConvertToMatrix(layout.__n61539af336ddbed0f184c026()), System.Drawing.Drawing2D.MatrixOrder.Append);
        brush.WrapMode = ConvertToWrapMode(layout.GetOptions());
        // A Blend is only built when offsets are present; GetWeights is read inside CreateBlend
        // without a null check.
        if (layout.GetOffsets() != null) {
            brush.Blend = CreateBlend(layout);
        }
        if (layout.GetNodes() != null) {
            brush.InterpolationColors = ConvertToColorBlend(layout.GetNodes());
        }
        return brush;
    }
    private static System.Drawing.Drawing2D.Blend CreateBlend(IPageLayout layout) {
        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
        // Factors and Positions must be the same length for GDI+ to accept the blend.
        blend.Factors = layout.GetOffsets();
        blend.Positions = layout.GetWeights();
        return blend;
    }
    private static System.Drawing.Brush CreateTextureBrush(TextureBrushSource source) {
        using System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
        // Both the remap table and the opacity go onto the same attributes before the brush is
        // created, because the TextureBrush constructor takes them at creation.
        ApplyRemapTable(source, attributes);
        ApplyOpacity(source, attributes);
        using System.Drawing.Image image = System.Drawing.Image.FromStream((System.IO.Stream)new System.IO.MemoryStream(source.__n83b8b90522446aa579b31c2f()));
        System.Drawing.RectangleF sourceRectangle = GetSourceRectangle(source, image);
        return new System.Drawing.TextureBrush(image, sourceRectangle, attributes) { Transform = ConvertToMatrix(source.__n61539af336ddbed0f184c026()), WrapMode = ConvertToWrapMode(source.GetOptions()) };
    }
    private static void ApplyRemapTable(TextureBrushSource source, System.Drawing.Imaging.ImageAttributes attributes) {
        // A null array means no colour remapping.
        if (source.__nd9a5cb2fbb786d0eb82f3808() == null) {
            return;
        }
        // The array is read as old/new colour pairs; integer division drops an unpaired last
        // entry, so 5 colours give 2 maps.
        System.Drawing.Imaging.ColorMap[] colorMaps = new System.Drawing.Imaging.ColorMap[source.__nd9a5cb2fbb786d0eb82f3808().Length / 2];
        {
            int index = 0;
            while (index < colorMaps.Length) {
                System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap() { OldColor = source.__nd9a5cb2fbb786d0eb82f3808()[index * 2], NewColor = source.__nd9a5cb2fbb786d0eb82f3808()[index * 2 + 1] };
                colorMaps[index] = colorMap;
                index++;
            }
        }
        attributes.SetRemapTable(colorMaps);
    }
    private static void ApplyOpacity(TextureBrushSource source, System.Drawing.Imaging.ImageAttributes attributes) {
        // float.MinValue marks that no opacity is set, leaving the image alpha unchanged.
        if (source.__n26ef8d7f9dcddd01ff02da87() == float.MinValue) {
            return;
        }
        System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
        // Element [3,3] of an otherwise identity matrix scales alpha, so 0.5 halves every pixel's
        // opacity.
        colorMatrix[3, 3] = source.__n26ef8d7f9dcddd01ff02da87();
        attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
    }
    private static System.Drawing.RectangleF GetSourceRectangle(TextureBrushSource source, System.Drawing.Image image) {
        // An empty rectangle selects the whole image, e.g. a 64 x 32 image gives (0, 0, 64, 32).
        if (source.__nac92b8dc1df33c90598f5411() == System.Drawing.RectangleF.Empty) {
            return new System.Drawing.RectangleF(0f, 0f, (float)image.Width, (float)image.Height);
        }
        return source.__nac92b8dc1df33c90598f5411();
    }
    private static System.Drawing.Brush CreateSolidBrush(IColorSource2 source) {
        return new System.Drawing.SolidBrush(source.GetColor());
    }
}
