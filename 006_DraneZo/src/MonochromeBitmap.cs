/*
 * Decodes image samples into a two-entry indexed bitmap with one bit per pixel. The public
 * constructor fills the palette, either from the source's indexed color space or with white and
 * black, and lets a transparency color override entry 1. It then precomputes the encoded bytes for
 * color indices 0 and 1. WritePixels picks one of those two arrays per pixel and sets a bit only
 * where its first byte equals Threshold. All encoding goes through converter, so converter must be
 * set before GetColorbits runs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

///<summary>
/// 1bpp indexed images
/// </summary>
internal class MonochromeBitmap : BitmapBase
{
    protected readonly byte[] black;
    protected readonly byte[] white;

    public MonochromeBitmap(ImageSource4 source,
        int width, int height, int bitsPerComponent,
        IGraphicsSource reader, ClipBounds clip, DecodeParameters decode,
        double alpha, double matte,
        Color? trnsColor)
        : base(source, width, height, bitsPerComponent, PixelFormat.Format1bppIndexed,
        reader, clip, decode, alpha, matte)
    {
        var colorPalette = get_Image().Palette;
        if (IsInitialized)
        {
            colorPalette.Entries[0] = Color.FromArgb(255, 255, 255, 255);
            colorPalette.Entries[1] = Color.FromArgb(255, 0, 0, 0);
        }
        else
        {
            Color first, second;
            LoadPaletteColors(source, out first, out second);
            colorPalette.Entries[0] = first;
            colorPalette.Entries[1] = second;
        }

        // A transparency color replaces entry 1 with its RGB at full opacity, whatever alpha it
        // carried.
        if (trnsColor.HasValue)
        {
            colorPalette.Entries[1] = Color.FromArgb(255, trnsColor.Value.R,
                trnsColor.Value.G, trnsColor.Value.B);
        }

        get_Image().Palette = colorPalette;


        if (converter == null)
            converter = new ColorSpaceConverter2();

        // black and white are computed only after converter is assigned, because GetColorbits
        // encodes through it.
        decoded = new byte[1];
        rowbytes = new byte[GetRowSize()];

        black = GetColorbits(0);
        white = GetColorbits(1);
    }

    /// <summary>
    /// For subclasses that choose their own pixel format. It sets up the same buffers and the index
    /// 0 and 1 encodings, but neither fills a palette nor creates a converter.
    /// </summary>
    protected MonochromeBitmap(ImageSource4 source,
        int width, int height, int bitsPerComponent, PixelFormat format,
        IGraphicsSource reader, ClipBounds clip, DecodeParameters decode,
        double alpha, double matte)
        : base(source, width, height, bitsPerComponent, format,
        reader, clip, decode, alpha, matte)
    {
        decoded = new byte[1];
        rowbytes = new byte[GetRowSize()];

        black = GetColorbits(0);
        white = GetColorbits(1);
    }

    private byte[] GetColorbits(int ci)
    {
        // An index inside the color-key mask range encodes to a single zero byte instead of its
        // decoded color.
        if (colorKeyMask != null && ci >= colorKeyMask.GetRange()[0] && ci <= colorKeyMask.GetRange()[1])
            return new byte[1];

        // Otherwise the index is mapped through the decode table into the first component,
        // encoded, and copied into a fresh array.
        components[0] = decodeTable.GetValue(ci, 0);

        byte[] rgb = EncodeValues(components);
        byte[] grayComps = new byte[rgb.Length];
        System.Array.Copy(rgb, grayComps, rgb.Length);

        return grayComps;
    }

    protected void LoadPaletteColors(ImageSource4 source, out Color c1, out Color c2)
    {
        IndexedColorSpace indexed = source.GetColorSpace() as IndexedColorSpace;
        if (indexed != null)
        {
            RgbColorConverter rgbConverter = new RgbColorConverter();
            IAnnotationCollection2 color = indexed.GetColor(0);
            byte[] rgb = (rgbConverter.Convert(color, indexed.GetBaseColorSpace()) as RangedValueSeries).GetScaledBytes();

            c1 = Color.FromArgb(rgb[0], rgb[1], rgb[2]);

            // A lookup longer than one base color's component count holds a second entry, and
            // entry 1 is read from it. Example: with 3 components per color and a 6-byte lookup, 6
            // > 3, so index 1 is used. Otherwise the base space's CreateDecoder result supplies
            // the second color.
            if (indexed.GetLookup().Length > indexed.GetBaseColorSpace().GetComponentCount())
            {
                color = indexed.GetColor(1);
            }
            else
            {
                color = indexed.GetBaseColorSpace().CreateDecoder();
            }

            rgb = (rgbConverter.Convert(color, indexed.GetBaseColorSpace()) as RangedValueSeries).GetScaledBytes();
            c2 = Color.FromArgb(rgb[0], rgb[1], rgb[2]);

            // Indexed sources set Threshold to 1, so SetComponent sets bits only where an encoded
            // first byte equals 1.
            Threshold = 1;
        }
        else
        {
            c1 = Color.FromArgb(255, 255, 255, 255);
            c2 = Color.FromArgb(255, 0, 0, 0);
        }
    }

    /// <summary>
    /// Gets the color of 1bpp indexed color.
    /// </summary>
    /// <returns>The color of the 1bpp indexed color.</returns>
    public Color GetForegroundColor()
    {
        return get_Image().Palette.Entries[1];
    }

    /// <summary>
    /// Sets the 1 bpp indexed color.
    /// </summary>
    /// <param name="color">The color.</param>
    public void SetForegroundColor(Color color)
    {
        var palette = get_Image().Palette;
        // Only RGB comes from the argument; entry 1 keeps its current alpha.
        var originalAlpha = palette.Entries[1].A;
        palette.Entries[1] = Color.FromArgb(originalAlpha, color.R, color.G, color.B);
        get_Image().Palette = palette;
    }

    protected override bool ShouldInvert()
    {
        return false;
    }

    protected override byte[] EncodeValues(double[] values)
    {
        return converter.Multiply(values, decoded);
    }

    protected override byte[] EncodeBytes(byte[] values)
    {
        return converter.Multiply(values, decoded);
    }

    protected override byte[] EncodeWithMask(double[] values, byte[] segment, int index)
    {
        return converter.Convolve(values, segment, index);
    }

    protected override byte[] EncodeMaskedBytes(byte[] values, byte[] segment, int index)
    {
        return converter.Convolve(values, segment, index);
    }


    public override void WritePixels(byte[] buf, byte[] dst, byte[] rows)
    {
        // Pixel i is read from buf at i * stride. A zero byte there selects the index 0 encoding;
        // any other value selects index 1.
        int bytesPerPixel = stride;

        // With source rows, a pixel is written only if its bit in rows is set. When Zoom is not 1,
        // the source column is sub * Zoom truncated and clamped to the last source column; for
        // example, Zoom 0.5 maps pixel 5 to column 2.
        if (UseSourceRows && Source != null)
        {
            for (int sub = 0; sub < GetRowSize(); sub++)
            {
                if (BitmapBuffer.TestBit(Zoom == 1d ? sub : Math.Min((int)(sub * Zoom), SourceWidth - 1), rows))
                {
                    int column = sub * bytesPerPixel;
                    byte[] target = buf[column] == 0 ? black : white;
                    SetComponent(sub, target, dst);
                }
            }
            return;
        }

        for (int i = 0; i < GetRowSize(); i++)
        {
            int column = i * bytesPerPixel;
            byte[] target = buf[column] == 0 ? black : white;
            SetComponent(i, target, dst);
        }
    }

    private void SetComponent(int line, byte[] target, byte[] dst)
    {
        // Bits are ORed in and never cleared, so any bit already set in dst stays set. Example:
        // pixel 10 goes to byte 1 with mask 0x80 >> 2 = 0x20. Offset counts each bit set.
        if (target[0] == Threshold)
        {
            int index = line >> 3; //shift 3 to remove bits for 8
            byte bit = (byte)(0x80 >> (line & 7));

            dst[index] |= bit;
            Offset++;
        }
    }
}
