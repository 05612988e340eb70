/*
 * Turns one or more raster image parts into a single image object: pixel data goes through the
 * inherited stream, then a dictionary, an optional palette object and an optional alpha object are
 * written. The constructors recolor each part if the options ask for it, then take the compression
 * from the options, override it with imgInfo when given, and let ChooseCompression pick one when
 * the result is None. WriteTo drives WriteImage, which loads each part, sums the heights and
 * encodes. The fields compression, imageRect, filter and bitsPerComponent are shared mutable state
 * that CreateFilter and WriteDictionary read, so they must be set before base.WriteTo runs.
 */
using System;
using System.IO;

internal sealed class ImageStreamEncoder : ValueKindProvider
{
    // Image may consist of several files
    private byte[][] imageParts;
    /// <summary>
    /// Used by LoadImage only when it is non-null and CanDecode returns true; WriteTo's fallback
    /// path sets it to null.
    /// </summary>
    private CompileContext imageDecoder;
    private Aspose.Rendering.Pdf.PdfImageCompressionCore compression;
    private ImageData2 imageRect;
    private PdfFilter filter;
    private int bitsPerComponent;
    private AlphaChannelEncoder alphaEncoder;
    private ColorTableWriter colorTable;
    private int paletteSize;
    /// <summary>
    /// Null means WriteDictionary writes no decode entry.
    /// </summary>
    private readonly DecodeRangeInfo decodeRange;

    // Creates an image from binary data (a single image file)
    internal ImageStreamEncoder(Context5 parentImg, byte[] imageData, CompileContext decoder, DecodeRangeInfo decodeParms, ImageElement5 imgInfo = null) : base(parentImg)
    {
        imageParts = new byte[1][];
        imageParts[0] = imageData;
        // Both constructors store recolored copies, so every later step sees the recolored data,
        // never the caller's bytes.
        imageParts = ApplyImageColor(imageParts);
        imageDecoder = decoder;
        compression = context.GetOptions().GetImageCompression();
        decodeRange = decodeParms;

        if (imgInfo != null)
            compression = imgInfo.GetCompression();

        // None is never kept: it is replaced by a measured or format-based choice.
        if (compression == Aspose.Rendering.Pdf.PdfImageCompressionCore.None)
            compression = ChooseCompression();
    }

    // Creates an image from multiple binary data (several image parts)
    //
    // imgInfo may be null
    internal ImageStreamEncoder(Context5 parentImg, byte[][] imageData, CompileContext decoder, DecodeRangeInfo decodeParms, ImageElement5 imgInfo) : base(parentImg)
    {
        imageParts = ApplyImageColor(imageData);
        imageDecoder = decoder;
        compression = context.GetOptions().GetImageCompression();
        decodeRange = decodeParms;

        if (imgInfo != null)
            compression = imgInfo.GetCompression();

        if (compression == Aspose.Rendering.Pdf.PdfImageCompressionCore.None)
            compression = ChooseCompression();
    }

    // Applies the configured image color, if it is enabled and set.
    private byte[] ApplyImageColor(byte[] data)
    {

        MemoryStream result = null;
        // Returns the input unchanged unless coloring is enabled and a color is set. JPEG input is
        // saved back as JPEG; every other format is saved as TIFF.
        if (GetContext().GetOptions().IsImageColorEnabled() && GetContext().GetOptions().GetImageColor() != null)
        {
            using (RasterCanvas image = new RasterCanvas(data))
            {
                image.ApplyColor(GetContext().GetOptions().GetImageColor());
                using (MemoryStream stream = new MemoryStream())
                {
                    result = stream;
                    if (image.GetFormat() == ImageKind.Jpeg)
                    {
                        image.Save(stream, ImageKind.Jpeg);
                    }
                    else
                    {
                        image.Save(stream, ImageKind.Tiff);
                    }
                    // The array is taken inside the using block, before the stream is disposed.
                    data = result.ToArray();
                }
            }
        }
        return data;
    }

    // Applies the configured image color to every part.
    private byte[][] ApplyImageColor(byte[][] data)
    {
        byte[][] result = new byte[data.Length][];

        for (int i = 0; i < data.Length; i++)
        {
            result[i] = ApplyImageColor(data[i]);
        }
        return result;
    }

    private Aspose.Rendering.Pdf.PdfImageCompressionCore ChooseCompression()
    {
        // In direct image mode no trial encoding is done: only the detected format of the first
        // part decides, with JPEG mapping to Jpeg and everything else to Flate.
        if (context.IsDirectImageMode())
        {
            byte[] data = imageParts[0];
            if (ImageCodec.DetectFormat(data) == ImageKind.Jpeg)
            {
                return Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg;
            }
            return Aspose.Rendering.Pdf.PdfImageCompressionCore.Flate;
        }
        else
        {
            // we try to identify the most effective algorithm from the data
            Aspose.Rendering.Pdf.PdfImageCompressionCore result;

            long flateSize;
            long jpegSize;

            // Only the first part is measured, even when there are several.
            using (RasterCanvas image = LoadImage(imageParts[0]))
            {
                // The fields are saved and set to this image's values because
                // MeasureCompressedSize calls CreateFilter, and its LZW branch reads imageRect,
                // filter and bitsPerComponent. They are restored before returning.
                ImageData2 oldRect = imageRect;
                PdfFilter oldAlgo = filter;
                int oldBPP = bitsPerComponent;
                imageRect = ImageData2.Create(image.GetWidth(), image.GetHeight(), image.GetHorizontalResolution(), image.GetVerticalResolution());
                EncodedResult rawData = image.GetRawData(false, false);
                filter = PdfFilter.FromColorSpace(rawData.GetColorSpace());
                bitsPerComponent = rawData.GetBitsPerComponent();
                result = Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg;
                using (MemoryStream jpegData = new MemoryStream())
                {
                    image.SaveAsJpeg(jpegData, context.GetOptions().GetJpegQuality());
                    jpegSize = MeasureCompressedSize(jpegData.ToArray(), result);
                }
                flateSize = MeasureCompressedSize(rawData.GetData(), Aspose.Rendering.Pdf.PdfImageCompressionCore.Flate);
                // Comparisons are strict, so a tie keeps the earlier candidate. Example: JPEG 5000
                // bytes and Flate 4000 gives Flate, and jpegSize becomes 4000. If LZW then gives
                // 4200, Flate stays.
                if (flateSize < jpegSize)
                {
                    jpegSize = flateSize;
                    result = Aspose.Rendering.Pdf.PdfImageCompressionCore.Flate;
                }
                flateSize = MeasureCompressedSize(rawData.GetData(), Aspose.Rendering.Pdf.PdfImageCompressionCore.LzwBaselinePredictor);
                if (flateSize < jpegSize)
                {
                    result = Aspose.Rendering.Pdf.PdfImageCompressionCore.LzwBaselinePredictor;
                }
                imageRect = oldRect;
                filter = oldAlgo;
                bitsPerComponent = oldBPP;

                return result;
            }
        }
    }

    private long MeasureCompressedSize(byte[] dataToCompress, Aspose.Rendering.Pdf.PdfImageCompressionCore compressionToTest)
    {
        // Swaps compression temporarily so CreateFilter builds the candidate's transform; the
        // finally block restores it even if compression throws.
        Aspose.Rendering.Pdf.PdfImageCompressionCore oldCompression = compression;
        compression = compressionToTest;
        StreamTransform compressor = CreateFilter();
        try
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The wrapping stream is disposed before the length is read, so data it writes on
                // close is counted.
                using (Stream compressedStream = compressor.Wrap(stream))
                {
                    compressedStream.Write(dataToCompress, 0, dataToCompress.Length);
                }
                return stream.ToArray().LongLength;
            }
        }
        finally
        {
            compression = oldCompression;
        }
    }

    public override void WriteTo(BinaryRecordWriter writer)
    {
        try
        {
            WriteImage(writer);
        }
        catch (Exception)
        {
            // The image cannot be parsed: replace its data and write it without a decoder
            imageParts[0] = StreamCopier.GetEmptyBuffer();
            imageDecoder = null;
            WriteImage(writer);
        }
    }

    private void WriteImage(BinaryRecordWriter writer)
    {
        int imageHeight = 0;
        for (int i = 0; i < imageParts.Length; i++)
        {
            // Each part sets imageRect to its own size; after the loop the last part's width is
            // kept with the summed height. Example: parts 100 and 50 pixels high give a rectangle
            // 150 high.
            using (RasterCanvas image = LoadImage(imageParts[i]))
            {
                // Compute the new height
                imageHeight += image.GetHeight();
                imageRect = ImageData2.Create(image.GetWidth(), image.GetHeight(), image.GetHorizontalResolution(), image.GetVerticalResolution());
                if (image.GetColorSpace() == ColorSpaceKind.Indexed) // indexed
                {
                    SetPalette(image.GetPalette());
                    // JPEG cannot carry an indexed image here, so compression falls back to Flate.
                    // The change stays in the field and applies to later parts too.
                    if (compression == Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg)
                        compression = Aspose.Rendering.Pdf.PdfImageCompressionCore.Flate;
                }
                EncodeImage(image);
            }
        }
        // Update generated image rectangle - extend height
        imageRect = ImageData2.Create(imageRect.GetWidth(), imageHeight, imageRect.GetHorizontalResolution(), imageRect.GetVerticalResolution());

        // The palette and alpha objects are written after the image itself, and their fields are
        // cleared so they do not carry into a later call unless it recreates them.
        base.WriteTo(writer);

        if (colorTable != null)
        {
            colorTable.WriteTo(writer);
            colorTable = null;
        }
        if (alphaEncoder != null)
        {
            alphaEncoder.WriteTo(writer);
            alphaEncoder = null;
        }
    }

    private RasterCanvas LoadImage(byte[] imageData)
    {
        if (imageDecoder != null && imageDecoder.CanDecode())
            return imageDecoder.Decode(imageData);

        // Fall back to decoding the stream without any changes
        return new RasterCanvas(imageData);
    }

    [ElementTagAttribute(true)]
    private void EncodeImage(RasterCanvas image)
    {
        // Ccitt3 and Ccitt4 request bilevel raw data. Every other compression, including Flate,
        // the LZW variants, Rle and None, writes plain raw data and relies on CreateFilter for the
        // encoding.
        switch (compression)
        {
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg:
            EncodeJpeg(image);
            return;
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Ccitt3:
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Ccitt4:
            EncodeRaw(image, enableCCITT: true);
            return;
        }

        EncodeRaw(image, enableCCITT: false);
    }

    private void EncodeJpeg(RasterCanvas image)
    {
        // The JPEG bytes go to the inherited stream. Raw data is fetched afterwards only to learn
        // whether there is an alpha channel.
        image.SaveAsJpeg(GetStream(), context.GetOptions().GetJpegQuality());
        bool returnBilevel = !context.IsDirectImageMode();
        bool enableCCITT = !returnBilevel;
        EncodedResult rawData = image.GetRawData(false, enableCCITT);

        if (rawData.HasAlpha())
        {
            // An alpha object is made only outside direct image mode, sized from imageRect set by
            // WriteImage.
            if (returnBilevel)
            {
                alphaEncoder = new AlphaChannelEncoder(context, rawData.GetAlphaData(), imageRect.GetWidth(), imageRect.GetHeight());
            }
        }

        // BlackAndWhite sets the RGB filter and ARGB the gray filter, both at 8 bits per
        // component. Indexed and any other kind throw; WriteImage already moves indexed images off
        // Jpeg before this point.
        switch (image.GetColorSpace())
        {
            case ColorSpaceKind.BlackAndWhite:
                filter = PdfFilter.GetRgb();
                bitsPerComponent = 8;
                break;
            case ColorSpaceKind.ARGB:
                filter = PdfFilter.GetGray();
                bitsPerComponent = 8;
                break;
            case ColorSpaceKind.Indexed:
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-845087909));
        }
    }

    private void EncodeRaw(RasterCanvas image, bool enableCCITT)
    {
        // Raw image data
        bool returnBilevel = !context.IsDirectImageMode();
        bool ccittAllowed = !returnBilevel;
        // The raw bytes are written first; filter and bitsPerComponent then come from the same
        // result, and the dictionary reads them later.
        EncodedResult rawData = image.GetRawData(enableCCITT, ccittAllowed);
        WriteData(rawData.GetData(), 0, rawData.GetData().Length);
        filter = PdfFilter.FromColorSpace(rawData.GetColorSpace());
        bitsPerComponent = rawData.GetBitsPerComponent();

        if (rawData.HasAlpha())
        {
            if (returnBilevel)
            {
                alphaEncoder = new AlphaChannelEncoder(context, rawData.GetAlphaData(), imageRect.GetWidth(), imageRect.GetHeight());
            }
        }
    }

    // Sets the color palette
    private void SetPalette(ColorValue6[] palette)
    {
        // Three bytes per entry, red, green then blue, each cast to byte. A later indexed part
        // replaces the earlier table.
        colorTable = new ColorTableWriter(context);
        paletteSize = palette.Length;
        for (int i = 0; i < paletteSize; i++)
        {
            colorTable.Append((byte)palette[i].GetRed());
            colorTable.Append((byte)palette[i].GetGreen());
            colorTable.Append((byte)palette[i].GetBlue());
        }
    }

    internal override StreamTransform CreateFilter()
    {
        switch (compression)
        {
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.None:
            return null;
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Ccitt3:
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Ccitt4:
            // Ccitt encoding takes imageRect, so the rectangle must be set before this is called.
            return new CcittEncoder(compression, imageRect);
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Flate:
            return new StreamWrapperFilter();
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Jpeg:
            return new JpegEncoder();
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.LzwBaselinePredictor:
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.LzwOptimizedPredictor:
            // LZW
            CompressionOptions2 retval = new CompressionOptions2();
            // LZW options are built from bitsPerComponent, image width and the filter's component
            // count, so all three must already be set. Fast mode is on only for the baseline
            // predictor variant.
            retval.BlockSize(bitsPerComponent);
            retval.MemoryLevel(imageRect.GetWidth());
            retval.WindowBits(filter.GetComponentCount());
            retval.SetFastMode(compression == Aspose.Rendering.Pdf.PdfImageCompressionCore.LzwBaselinePredictor);
            return retval;
        case Aspose.Rendering.Pdf.PdfImageCompressionCore.Rle:
            return new RleEncoder();
        }

        // Reached for any compression value not handled above.
        throw new InvalidOperationException(StringTable5.Lookup(-845087840));
    }

    internal override void WriteDictionary(BinaryRecordWriter writer)
    {
        writer.WriteEntry(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087283));
        writer.WriteEntry(StringTable5.Lookup(-845088995), StringTable5.Lookup(-845085613));
        writer.WriteEntry(StringTable5.Lookup(-845085594), imageRect.GetWidth());
        writer.WriteEntry(StringTable5.Lookup(-845085591), imageRect.GetHeight());
        if (decodeRange != null)
        {
            // Six values in min/max pairs, in the order red, green, blue.
            int[] decodeParm = new int[6];
            decodeParm[0] = decodeRange.GetMinimum().GetRed();
            decodeParm[1] = decodeRange.GetMaximum().GetRed();
            decodeParm[2] = decodeRange.GetMinimum().GetGreen();
            decodeParm[3] = decodeRange.GetMaximum().GetGreen();
            decodeParm[4] = decodeRange.GetMinimum().GetBlue();
            decodeParm[5] = decodeRange.GetMaximum().GetBlue();

            writer.WriteEntry(StringTable5.Lookup(-844393964), decodeParm);
        }

        // Reference comparison works because PdfFilter exposes only shared static instances.
        if (filter == PdfFilter.GetIndexed())
        {
            // The second argument is the highest palette index. Example: 256 entries give 255.
            // colorTable is read here and cleared in WriteImage only after base.WriteTo returns.
            writer.WriteEntry(StringTable5.Lookup(-845088677), string.Format(StringTable5.Lookup(-845085573), filter.GetName(), paletteSize - 1, colorTable.GetReference()));
        }
        else
        {
            writer.WriteEntry(StringTable5.Lookup(-845088677), string.Format(StringTable5.Lookup(-845088962), filter.GetName()));
        }

        writer.WriteEntry(StringTable5.Lookup(-845089030), bitsPerComponent);

        if (alphaEncoder != null)
        {
            writer.WriteEntry(StringTable5.Lookup(-845085668), alphaEncoder.GetReference());
        }
    }
}
