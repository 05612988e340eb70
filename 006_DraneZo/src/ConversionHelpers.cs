/// <summary>
/// Converts between layout types and document style types. BuildDocument turns a text layout into a
/// DocumentStyle: its label fills all four body text slots, its width becomes a pen value, bold and
/// italic set flags, and a fill color from an alignment that provides one becomes the border color.
/// The Map methods and ToGradientSpread translate enum values, falling back to a fixed value for
/// anything not listed, and ReadAllBytes drains a stream into a byte array.
/// </summary>
internal static class ConversionHelpers {
    internal static DocumentStyle BuildDocument(TextLayout6 layout) {
        DocumentStyle style = new DocumentStyle();
        _ = Resources2.Culture.TwoLetterISOLanguageName;
        ProfileRecord profile = new ProfileRecord();
        profile.SetPrimaryText(StringDecoder2.GetString(1580696624));
        style.SetStyle(profile);
        PropertyBag5 body = new PropertyBag5();
        body.SetPrimaryText(layout.GetLabel());
        body.SetSecondaryText(layout.GetLabel());
        body.SetQuaternaryText(layout.GetLabel());
        body.SetTertiaryText(layout.GetLabel());
        Length2 width = new Length2(DecimalMode.Point, layout.GetWidth());
        // The pen is the AsQuarterPoints value rounded up, so 4.25 becomes 5 while 4.0 stays 4.
        CounterValue pen = new CounterValue((uint)System.Math.Ceiling(width.AsQuarterPoints()));
        FontStyle3 fontStyle = layout.GetStyle();
        // Bold sets the left flag and italic sets the top flag; without either style those flags
        // are not set at all.
        if ((fontStyle & FontStyle3.Bold) == FontStyle3.Bold) {
            BooleanFlag2 left = new BooleanFlag2(true);
            style.SetLeft(left);
        }

        if ((fontStyle & FontStyle3.Italic) == FontStyle3.Italic) {
            BooleanFlag2 top = new BooleanFlag2(true);
            style.SetTop(top);
        }

        IColorProvider colorProvider = layout.GetAlignment() as IColorProvider;
        if (colorProvider != null) {
            // Only red, green and blue are copied; the alpha channel of the fill color is not
            // carried over.
            RgbColor2 border = new RgbColor2();
            border.SetRed(colorProvider.FillColor().R);
            border.SetGreen(colorProvider.FillColor().G);
            border.SetBlue(colorProvider.FillColor().B);
            style.SetBorder(border);
        }

        style.SetBody(body);
        style.SetPen(pen);
        return style;
    }

    public static StartPoint MapKind(BorderStyle4 kind)
    {
        switch (kind) {
            case BorderStyle4.Left: return StartPoint.Left;
            case BorderStyle4.Center: return StartPoint.Center;
            case BorderStyle4.Right: return StartPoint.Right;
            default:
                return StartPoint.Center;
        }
    }

    /// <summary>
    /// Reads from the stream's current position in 16 KB chunks until Read returns zero; the input
    /// stream is left open, and an empty stream gives an empty array.
    /// </summary>
    public static byte[] ReadAllBytes(System.IO.Stream input) {
        const int bufferSize = 16 * 1024;
        var buffer = new byte[bufferSize];

        var output = new System.IO.MemoryStream();
        try {
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
                output.Write(buffer, 0, read);
            }

            return output.ToArray();
        } finally {
            output.Dispose();
        }
    }

    public static EndPoint MapMode(Alignment5 mode)
    {
        switch (mode) {
            case Alignment5.Near: return EndPoint.Near;
            case Alignment5.Far: return EndPoint.Far;
            case Alignment5.Center: return EndPoint.Center;
            default:
                return EndPoint.Near;
        }
    }

    internal static ImageFormatter MapCode(ImageFormat3 format)
    {
        if (format == ImageFormat3.Png)
            return ImageFormatter.Png;
        if (format == ImageFormat3.Jpeg)
            return ImageFormatter.Jpeg;
        if (format == ImageFormat3.Tiff)
            return ImageFormatter.Tiff;

        return ImageFormatter.Default;
    }

    public static GradientSpread ToGradientSpread(TileMode mode)
    {
        switch (mode) {
            // Clamp maps to Tile, the same as Tile itself and any unlisted mode.
            case TileMode.Clamp:
                return GradientSpread.Tile;
            case TileMode.Tile:
                return GradientSpread.Tile;
            case TileMode.TileFlipX:
                return GradientSpread.FlipX;
            case TileMode.TileFlipY:
                return GradientSpread.FlipY;
            case TileMode.TileFlipXY:
                return GradientSpread.FlipXY;
            default:
                return GradientSpread.Tile;
        }
    }
}
