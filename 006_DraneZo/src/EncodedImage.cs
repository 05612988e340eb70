/*
 * Turns one or more encoded images into a single image stream. Transparent colors in the input
 * bytes may be replaced first, and compression comes from settings, the source image or a size
 * trial. On Write each image is loaded, cropped when margins are positive, and its palette and
 * pixels are encoded before the stream and its header are written. Bounds, color mode and bits per
 * component are filled during encoding and read later by CreateFilter and OnBeforeWrite, so
 * encoding must come first. Palette and mask writers are emitted after the image and then cleared.
 */
using System;
using System.IO;

internal sealed class EncodedImage : KindOverride
{
    /// <summary>
    /// Each element is one encoded image; when there are several they are stacked vertically into
    /// one stream and their heights are summed.
    /// </summary>
    private byte[][] images;
    private CropMargins crop;
    private ImageCompression compression;
    private ScaledBounds bounds;
    /// <summary>
    /// colorMode and bitsPerComponent are set by EncodePixels and read by CreateFilter for the LZW
    /// options and by OnBeforeWrite for the header.
    /// </summary>
    private EncodingMode colorMode;
    private int bitsPerComponent;
    private ImageDataWriter maskWriter;
    private EntryWriter paletteWriter;
    /// <summary>
    /// Number of palette entries; the header writes paletteSize - 1 as the highest index.
    /// </summary>
    private int paletteSize;
    private readonly ColorRange colorKeyRange;

    internal EncodedImage(GenerationContext generationContext, byte[] data, CropMargins crop, ColorRange colorKeyRange, EditableImage sourceImage = null)
        : base(generationContext)
    {
        images = new byte[1][];
        images[0] = data;
        images = ReplaceTransparentColor(images);
        this.crop = crop;
        // Precedence runs as follows: the settings value is used first, a source image's output
        // format overrides it, and ChooseCompression decides if the result is still the default
        // value.
        compression = context.GetSettings().GetImageCompression();
        this.colorKeyRange = colorKeyRange;
        if (sourceImage != null)
        {
            compression = sourceImage.GetOutputFormat();
        }
        if (compression == default(ImageCompression))
        {
            compression = ChooseCompression();
        }
    }

    internal EncodedImage(GenerationContext generationContext, byte[][] data, CropMargins crop, ColorRange colorKeyRange, EditableImage sourceImage)
        : base(generationContext)
    {
        images = ReplaceTransparentColor(data);
        this.crop = crop;
        compression = context.GetSettings().GetImageCompression();
        this.colorKeyRange = colorKeyRange;
        if (sourceImage != null)
        {
            compression = sourceImage.GetOutputFormat();
        }
        if (compression == default(ImageCompression))
        {
            compression = ChooseCompression();
        }
    }

    private byte[] ReplaceTransparentColor(byte[] data)
    {
        // Replacement happens only when the setting is on and a replacement color is given;
        // otherwise the bytes come back unchanged. JPEG input is saved back as JPEG and everything
        // else as PNG.
        if (GetContext().GetSettings().HasTransparentColorReplacement() && GetContext().GetSettings().GetTransparentColorReplacement() != null)
        {
            using (ManagedImage image = new ManagedImage(data))
            {
                image.ReplaceTransparentColor(GetContext().GetSettings().GetTransparentColorReplacement());
                using (MemoryStream stream = new MemoryStream())
                {
                    if (image.GetImageKind() == ImageKind2.Jpeg)
                    {
                        image.Save7(stream, ImageKind2.Jpeg);
                    }
                    else
                    {
                        image.Save7(stream, ImageKind2.Png);
                    }
                    data = stream.ToArray();
                }
            }
        }
        return data;
    }

    private byte[][] ReplaceTransparentColor(byte[][] data)
    {
        // Builds a new outer array, so the caller's array is not modified.
        byte[][] result = new byte[data.Length][];
        for (int i = 0; i < data.Length; i++)
        {
            result[i] = ReplaceTransparentColor(data[i]);
        }
        return result;
    }

    private ImageCompression ChooseCompression()
    {
        byte[] first = images[0];
        // When the context is enabled, the choice rests on the first image's format alone: JPEG
        // data stays JPEG and anything else uses Flate.
        if (context.IsEnabled())
        {
            if (ImageUtilities.DetectFormat(first) != ImageKind2.Jpeg)
            {
                return ImageCompression.Flate;
            }
            return ImageCompression.Jpeg;
        }

        using (ManagedImage image = LoadImage(first))
        {
            // The encoding fields are saved because MeasureCompressedSize builds filters that read
            // them. They are restored before returning, so the trial leaves them as they were.
            ScaledBounds savedBounds = bounds;
            EncodingMode savedColorMode = colorMode;
            int savedBitsPerComponent = bitsPerComponent;

            bounds = ScaledBounds.CreateWithDpi(image.GetWidth(), image.GetHeight(), image.GetDpiX(), image.GetDpiY());
            StreamData pixels = image.ToPixelData(false, false);
            colorMode = EncodingMode.FromCode(pixels.GetFilter());
            bitsPerComponent = pixels.GetIndex();

            // JPEG is the starting candidate and a rival wins only when strictly smaller. For
            // example, JPEG 10000, Flate 8000 and LZW 9000 bytes gives Flate, while a tie keeps
            // the earlier choice.
            ImageCompression best = ImageCompression.Jpeg;
            long bestSize;
            using (MemoryStream jpeg = new MemoryStream())
            {
                image.SaveJpeg(jpeg, context.GetSettings().GetJpegQuality());
                bestSize = MeasureCompressedSize(jpeg.ToArray(), best);
            }

            // Flate and LZW are measured on the raw pixel data, whereas JPEG is measured on the
            // freshly re-encoded JPEG bytes.
            long size = MeasureCompressedSize(pixels.GetData(), ImageCompression.Flate);
            if (size < bestSize)
            {
                bestSize = size;
                best = ImageCompression.Flate;
            }

            size = MeasureCompressedSize(pixels.GetData(), ImageCompression.LzwBaselinePredictor);
            if (size < bestSize)
            {
                best = ImageCompression.LzwBaselinePredictor;
            }

            bounds = savedBounds;
            colorMode = savedColorMode;
            bitsPerComponent = savedBitsPerComponent;
            return best;
        }
    }

    private long MeasureCompressedSize(byte[] data, ImageCompression kind)
    {
        // compression is swapped so that CreateFilter builds the filter for kind, and the finally
        // block restores it even if compressing throws.
        ImageCompression savedCompression = compression;
        compression = kind;
        IFilterStage filter = CreateFilter();
        try
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                using (Stream stream = filter.WrapStream(buffer))
                {
                    stream.Write(data, 0, data.Length);
                }
                // The length is read from the buffer after the wrapping stream is disposed, so bytes
                // held back in the filter until close are counted.
                return buffer.ToArray().LongLength;
            }
        }
        finally
        {
            compression = savedCompression;
        }
    }

    public override void Write(ContentWriter3 writer)
    {
        try
        {
            // If encoding fails, the first image is replaced with embedded bytes and cropping is
            // dropped, then writing is retried once; an exception from the retry propagates.
            WriteImage(writer);
        }
        catch (Exception)
        {
            images[0] = UtilityHelpers.ReadEmbeddedBytes();
            crop = null;
            WriteImage(writer);
        }
    }

    private void WriteImage(ContentWriter3 writer)
    {
        // Bounds end up with the last image's width and DPI and the sum of all heights; for
        // example, two 200x100 images give 200x200.
        int totalHeight = 0;
        for (int i = 0; i < images.Length; i++)
        {
            using (ManagedImage image = LoadImage(images[i]))
            {
                totalHeight += image.GetHeight();
                bounds = ScaledBounds.CreateWithDpi(image.GetWidth(), image.GetHeight(), image.GetDpiX(), image.GetDpiY());
                if (image.GetPixelCategory() == PixelCategory.Indexed)
                {
                    WritePalette(image.GetPalette());
                    // For an indexed image a JPEG setting is replaced by Flate. Because the field
                    // itself changes, every later image is encoded with Flate too.
                    if (compression == ImageCompression.Jpeg)
                    {
                        compression = ImageCompression.Flate;
                    }
                }
                EncodePixels(image);
            }
        }
        bounds = ScaledBounds.CreateWithDpi(bounds.GetWidth(), totalHeight, bounds.GetDpiX(), bounds.GetDpiY());
        // The palette and mask writers are written after the image stream and then set to null.
        base.Write(writer);
        if (paletteWriter != null)
        {
            paletteWriter.Write(writer);
            paletteWriter = null;
        }
        if (maskWriter != null)
        {
            maskWriter.Write(writer);
            maskWriter = null;
        }
    }

    private ManagedImage LoadImage(byte[] data)
    {
        // Plain loading is used when there is no crop or the crop has no positive margin.
        if (crop == null || !crop.HasPositiveMargin())
        {
            return new ManagedImage(data);
        }
        return crop.CropImage(data);
    }

    [SkipPort(true)]
    private void EncodePixels(ManagedImage image)
    {
        // The CCITT kinds ask for bilevel pixel data; every other non-JPEG kind, None included,
        // gets plain pixel data.
        switch (compression)
        {
            case ImageCompression.Jpeg:
                EncodeJpeg(image);
                return;
            case ImageCompression.Ccitt3:
            case ImageCompression.Ccitt4:
                EncodeRaw(image, true);
                return;
            default:
                EncodeRaw(image, false);
                return;
        }
    }

    private void EncodeJpeg(ManagedImage image)
    {
        image.SaveJpeg(GetBufferStream(), context.GetSettings().GetJpegQuality());
        // A mask writer is created only when the context is not enabled and the pixel data reports
        // compressed content; its bytes come from the pixel data's key.
        bool writeMask = !context.IsEnabled();
        bool enabled = !writeMask;
        StreamData pixels = image.ToPixelData(false, enabled);
        if (pixels.IsCompressed() && writeMask)
        {
            maskWriter = new ImageDataWriter(context, pixels.GetKey(), bounds.GetWidth(), bounds.GetHeight());
        }
        // Only RGB and grayscale images are accepted on the JPEG path; any other pixel category
        // throws.
        switch (image.GetPixelCategory())
        {
            case PixelCategory.Rgb:
                colorMode = EncodingMode.GetMedium();
                bitsPerComponent = 8;
                return;
            case PixelCategory.Grayscale:
                colorMode = EncodingMode.GetLow();
                bitsPerComponent = 8;
                return;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580245361));
        }
    }

    private void EncodeRaw(ManagedImage image, bool bilevel)
    {
        bool writeMask = !context.IsEnabled();
        bool enabled = !writeMask;
        StreamData pixels = image.ToPixelData(bilevel, enabled);
        // The pixel bytes are appended to this stream, so the data of several images accumulates
        // one after another.
        WriteBytes(pixels.GetData(), 0, pixels.GetData().Length);
        colorMode = EncodingMode.FromCode(pixels.GetFilter());
        bitsPerComponent = pixels.GetIndex();
        if (pixels.IsCompressed() && writeMask)
        {
            maskWriter = new ImageDataWriter(context, pixels.GetKey(), bounds.GetWidth(), bounds.GetHeight());
        }
    }

    private void WritePalette(ColorValue9[] palette)
    {
        // Each entry is written as three bytes, red, green and blue, so a 16-color palette takes
        // 48 bytes.
        paletteWriter = new EntryWriter(context);
        paletteSize = palette.Length;
        for (int i = 0; i < paletteSize; i++)
        {
            paletteWriter.WriteByte((byte)palette[i].GetRed());
            paletteWriter.WriteByte((byte)palette[i].GetGreen());
            paletteWriter.WriteByte((byte)palette[i].GetBlue());
        }
    }

    internal override IFilterStage CreateFilter()
    {
        // For the LZW kinds the options come from the encoding state: memory level from bits per
        // component, window bits from the image width and compression level from the color mode's
        // rank. Only the baseline variant sets no-wrap.
        switch (compression)
        {
            case ImageCompression.Ccitt3:
            case ImageCompression.Ccitt4:
                return new CcittFaxFilter(compression, bounds);
            case ImageCompression.Flate:
                return new StreamDecoder();
            case ImageCompression.Jpeg:
                return new ContentWriterFactory();
            case ImageCompression.LzwBaselinePredictor:
            case ImageCompression.LzwOptimizedPredictor:
                CompressionOptions2 options = new CompressionOptions2();
                options.SetMemoryLevel(bitsPerComponent);
                options.SetWindowBits(bounds.GetWidth());
                options.SetCompressionLevel(colorMode.GetRank());
                options.SetNoWrap(compression == ImageCompression.LzwBaselinePredictor);
                return options;
            case ImageCompression.None:
                return null;
            case ImageCompression.Rle:
                return new StreamFilter2();
        }
        // Any compression kind not listed above throws.
        throw new InvalidOperationException(StringDecoder2.GetString(1580245066));
    }

    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293095));
        writer.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245113));
        writer.WriteNamedInt(StringDecoder2.GetString(1580245004), bounds.GetWidth());
        writer.WriteNamedInt(StringDecoder2.GetString(1580244995), bounds.GetHeight());
        if (colorKeyRange != null)
        {
            // The key mask lists minimum and maximum per channel, so a range from (10,20,30) to
            // (40,50,60) gives [10,40,20,50,30,60].
            int[] colorKeyMask = new int[]
            {
                colorKeyRange.GetMinimum().GetRed(), colorKeyRange.GetMaximum().GetRed(),
                colorKeyRange.GetMinimum().GetGreen(), colorKeyRange.GetMaximum().GetGreen(),
                colorKeyRange.GetMinimum().GetBlue(), colorKeyRange.GetMaximum().GetBlue()
            };
            writer.WriteNamedIntArray(StringDecoder2.GetString(1580866092), colorKeyMask);
        }
        // The Store mode is matched by reference, and its entry also carries the highest palette
        // index and the palette writer's index, so this branch relies on WritePalette having run.
        if (ReferenceEquals(colorMode, EncodingMode.GetStore()))
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580246129), string.Format(StringDecoder2.GetString(1580245009), colorMode.GetName(), paletteSize - 1, paletteWriter.FormatIndex()));
        }
        else
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580246129), string.Format(StringDecoder2.GetString(1580293588), colorMode.GetName()));
        }
        writer.WriteNamedInt(StringDecoder2.GetString(1580290704), bitsPerComponent);
        // The mask reference is added only when encoding created a mask writer.
        if (maskWriter != null)
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245046), maskWriter.FormatIndex());
        }
    }

    internal ImageCompression GetEncoding()
    {
        return compression;
    }
}
