/*
 * Turns a sequence of page bitmaps into one multi-page TIFF written to a caller-supplied stream,
 * using one of two back ends chosen by ShouldUseSelneNo. Each AddPage call first normalizes the
 * page: it crops, fixes the orientation, reduces the colours to 1, 4 or 8 bits per pixel where the
 * settings ask for it, and sets the resolution. The library back end builds a TiffImage from the
 * first page, appends later pages as frames and writes everything on Finish. The GDI+ back end
 * saves the first page with a multi-frame flag, appends later pages with SaveAdd and flushes on
 * Finish. The expected call order is the constructor, then AddPage for each page, then Finish,
 * then Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.ImageOptions;
using SelneNo.Sources;

/// <summary>
/// Writes page bitmaps into a multi-page TIFF.
/// </summary>
internal sealed class TiffPageWriter : DraneZo.IIndexBitmapConverter, IDisposable
{
    /// <summary>
    /// Slot 0 holds the save flag, which changes state across calls: MultiFrame before the first
    /// GDI+ save, FrameDimensionPage for appended pages, and Flush in Finish. Slots 1 and 2 stay
    /// fixed.
    /// </summary>
    private readonly EncoderParameters encoderParameters;

    private readonly ImageCodecInfo encoderInfo;

    /// <summary>
    /// Library back end only; it stays null until the first page arrives, and Finish and Dispose
    /// skip it while it is null.
    /// </summary>
    private TiffImage tiffMultiPageImage;

    /// <summary>
    /// Assigned only when the library back end is chosen; CreateImage and UpdateTiffFrameImage both
    /// build frames from it.
    /// </summary>
    private TiffOptions tiffCreateOptions;

    /// <summary>
    /// GDI+ back end only: the first normalized page is kept here as the frame that every later
    /// SaveAdd is called on, so it must live until Finish has flushed.
    /// </summary>
    private Bitmap sourceBitmap;

    private readonly Stream outputStream;

    private readonly ConversionOptions2 imageSettings;

    private readonly int width;

    private readonly int height;

    /// <summary>
    /// Receives the 1, 4 and 8 bpp conversions; it falls back to this instance when no converter is
    /// injected.
    /// </summary>
    private DraneZo.IIndexBitmapConverter BitmapConverter;

    /// <summary>
    /// Cache from packed colour key to 8bpp palette index, presized to 2^20 = 1048576 entries. It
    /// is never cleared, so lookups are shared across every page this writer converts.
    /// </summary>
    private Dictionary<int, byte> palleLookup = new Dictionary<int, byte>((int)Math.Pow(2.0, 20.0));

    /// <summary>
    /// Rejects a null or non-writable stream and null settings; width and height are not validated
    /// and are later used as the horizontal and vertical resolution of each page.
    /// </summary>
    public TiffPageWriter(Stream outputStream, ConversionOptions2 imageSettings, int width, int height, DraneZo.IIndexBitmapConverter converter)
    {
        if (outputStream == null)
        {
            throw new ArgumentNullException("outputStream");
        }

        if (!outputStream.CanWrite)
        {
            throw new IOException("Stream is not available for write.");
        }

        if (imageSettings == null)
        {
            throw new ArgumentNullException("imageSettings");
        }

        this.imageSettings = imageSettings;
        this.width = width;
        this.height = height;
        if (converter != null)
        {
            this.BitmapConverter = converter;
        }
        else {
            this.BitmapConverter = this;
        }

        if (ShouldUseSelneNo())
        {
            TiffCompressions tiffCompression = TiffCompressions.None;
            // Modes that are not listed keep TiffCompressions.None.
            switch (imageSettings.GetMode())
            {
                case CompressionType2.LZW:
                    tiffCompression = TiffCompressions.Lzw;
                    break;
                case CompressionType2.CCITT4:
                    tiffCompression = TiffCompressions.CcittFax4;
                    break;
                case CompressionType2.CCITT3:
                    tiffCompression = TiffCompressions.CcittFax3;
                    break;
                case CompressionType2.RLE:
                    tiffCompression = TiffCompressions.CcittRle;
                    break;
                case CompressionType2.None:
                    tiffCompression = TiffCompressions.None;
                    break;
            }

            ColorMode colorType = this.imageSettings.GetFormat();
            TiffExpectedFormat format;
            if (colorType == ColorMode.BlackWhite)
            {
                // For black and white output, only LZW selects the LZW black-and-white format;
                // every other compression, CCITT included, selects the uncompressed
                // black-and-white format.
                format = tiffCompression == TiffCompressions.Lzw ? TiffExpectedFormat.TiffLzwBw : TiffExpectedFormat.TiffNoCompressionBw;
            }
            else {
                format = GetTiffExpectedFormat(tiffCompression, TiffExpectedFormat.TiffLzwRgb);
            }

            this.tiffCreateOptions = new TiffOptions(format)
            {
                Compression = tiffCompression,
                Source = new StreamSource(outputStream, false)
            };
            this.encoderInfo = PdfUtility.FindImageCodec("image/tiff");
        }
        else
        {
            this.encoderInfo = PdfUtility.FindImageCodec("image/tiff");
        }

        this.outputStream = outputStream;

        // The TIFF codec is looked up on both back ends because the library back end also encodes
        // each page through GDI+ into memory before loading it.
        this.encoderParameters = new EncoderParameters(3);
        // The numeric value of the settings mode is passed as the compression value without any
        // mapping.
        this.encoderParameters.Param[1] = new EncoderParameter(Encoder.Compression, ((int)this.imageSettings.GetMode()));
        this.encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
        this.encoderParameters.Param[2] = new EncoderParameter(Encoder.ColorDepth, this.imageSettings.GetFormatSize());
    }

    /// <summary>
    /// Only the three CCITT compressions force a CCITT format; LZW and None fall through to the
    /// supplied default, so the colour path ends up with TiffLzwRgb even without compression.
    /// </summary>
    private static TiffExpectedFormat GetTiffExpectedFormat(TiffCompressions expectedCompression, TiffExpectedFormat expectedFormat)
    {
        if (expectedCompression == TiffCompressions.CcittFax4)
        {
            return TiffExpectedFormat.TiffCcittFax4;
        }
        else if (expectedCompression == TiffCompressions.CcittFax3)
        {
            return TiffExpectedFormat.TiffCcittFax3;
        }
        else if (expectedCompression == TiffCompressions.CcittRle)
        {
            return TiffExpectedFormat.TiffCcitRle;
        }

        return expectedFormat;
    }

    public void AddPage(Bitmap bitmapPage)
    {
        // The returned bitmap may be the caller's own object changed in place (rotation,
        // resolution), or a new bitmap; the comparisons below rely on reference identity to tell
        // these apart.
        Bitmap source = this.ResizeAndRotateBitmapTiff(bitmapPage, this.width, this.height);
        if (ShouldUseSelneNo())
        {
            if (this.tiffMultiPageImage == null)
            {
                // The first page creates the TIFF image; every page is disposed once added,
                // unless the converted bitmap is the caller's own object.
                this.CreateImage(source);
                if (source != bitmapPage)
                {
                    source.Dispose();
                }
            }
            else
            {
                this.UpdateTiffFrameImage(source);
                if (source != bitmapPage)
                {
                    source.Dispose();
                }
            }
        }
        else
        {
            // With GDI+, the first page is saved straight to the output stream and kept as the
            // frame anchor, so it is not disposed here. Dispose releases it later, even when it is
            // the caller's bitmap.
            if (this.sourceBitmap == null)
            {
                this.sourceBitmap = source;
                this.sourceBitmap.Save(this.outputStream, this.encoderInfo, this.encoderParameters);
                // Pages after the first must be appended as new page frames, so the flag is
                // switched only after the first save.
                this.encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
            }
            else
            {
                this.sourceBitmap.SaveAdd(source, this.encoderParameters);
                if (source != bitmapPage)
                {
                    source.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// On the library back end the whole image is written here, so no TIFF output reaches the
    /// stream until this runs. On the GDI+ path, the Flush flag closes the multi-frame file.
    /// Calling it before any page is added does nothing.
    /// </summary>
    public void Finish()
    {
        if (ShouldUseSelneNo())
        {
            if (this.tiffMultiPageImage != null)
            {
                this.tiffMultiPageImage.Save();
            }
        }
        else
        {
            if (this.sourceBitmap != null)
            {
                this.encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
                this.sourceBitmap.SaveAdd(this.encoderParameters);
            }
        }
    }

    /// <summary>
    /// The page is encoded to TIFF in memory with GDI+ and loaded back through the library, then
    /// its ARGB32 pixels are copied into frame 0 of a newly created image of the same size. The
    /// resolution is carried over from the bitmap.
    /// </summary>
    private void CreateImage(Bitmap sourceBitmap)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            sourceBitmap.Save(memoryStream, this.encoderInfo, this.encoderParameters);
            // The as cast yields null if the created image is not a TiffImage; the null check
            // below then leaves the image unset, so the next page would try to create it again.
            this.tiffMultiPageImage = SelneNo.Image.Create(this.tiffCreateOptions, sourceBitmap.Width, sourceBitmap.Height) as TiffImage;
            XorEncodedRecord.SubmitDefault(this.tiffMultiPageImage);
            if (this.tiffMultiPageImage != null)
            {
                // Image.Create already supplies the first frame, so the first page is written into
                // it instead of being added.
                TiffFrame tiffFrame = this.tiffMultiPageImage.Frames[0];
                memoryStream.Seek(0L, SeekOrigin.Begin);
                using (SelneNo.Image image = SelneNo.Image.Load(memoryStream))
                {
                    XorEncodedRecord.SubmitDefault(image);
                    tiffFrame.HorizontalResolution = sourceBitmap.HorizontalResolution;
                    tiffFrame.VerticalResolution = sourceBitmap.VerticalResolution;
                    tiffFrame.SaveArgb32Pixels(tiffFrame.Bounds, ((SelneNo.RasterImage)image).LoadArgb32Pixels(image.Bounds));
                }
            }
        }
    }

    /// <summary>
    /// Same round trip as CreateImage, but each later page gets a new frame built from the same
    /// create options, which is appended to the existing image.
    /// </summary>
    private void UpdateTiffFrameImage(Bitmap sourceBitmap)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            sourceBitmap.Save(memoryStream, this.encoderInfo, this.encoderParameters);
            memoryStream.Seek(0L, SeekOrigin.Begin);
            using (SelneNo.Image image = SelneNo.Image.Load(memoryStream))
            {
                XorEncodedRecord.SubmitDefault(image);
                TiffFrame frame = new TiffFrame(this.tiffCreateOptions, sourceBitmap.Width, sourceBitmap.Height);
                frame.HorizontalResolution = sourceBitmap.HorizontalResolution;
                frame.VerticalResolution = sourceBitmap.VerticalResolution;
                frame.SaveArgb32Pixels(frame.Bounds, ((SelneNo.RasterImage)image).LoadArgb32Pixels(image.Bounds));

                this.tiffMultiPageImage.AddFrame(frame);
            }
        }
    }

    /// <summary>
    /// The steps run in a fixed order: crop, then orientation, then colour reduction. SetResolution
    /// comes last because the conversions return new bitmaps, which do not carry the resolution.
    /// </summary>
    private Bitmap ResizeAndRotateBitmapTiff(Bitmap bitmap, int resolutionX, int resolutionY)
    {
        bitmap = this.CropBitmap(bitmap, this.imageSettings.GetBox(), resolutionX, resolutionY);
        bitmap = this.FixPageOrientation(bitmap, imageSettings.GetCompression());

        // CCITT 3/4 modes only encode bilevel images, so they force 1bpp whatever the colour
        // setting is.
        if (this.imageSettings.GetMode() == CompressionType2.CCITT4 ||
            this.imageSettings.GetMode() == CompressionType2.CCITT3 ||this.imageSettings.GetFormat() == ColorMode.BlackWhite)
        {
            bitmap = this.BitmapConverter.Get1BppImage(bitmap);
        }
        else if (this.imageSettings.GetFormat() != ColorMode.Default && this.imageSettings.GetFormat() != ColorMode.DefaultRgb)
        {
            // The ColorMode value is cast straight to PixelFormat, so Convert only changes the
            // bitmap when that value equals one of the three indexed formats; any other value
            // leaves it unchanged.
            bitmap = this.Convert(bitmap, (PixelFormat)this.imageSettings.GetFormat());
        }

        bitmap.SetResolution(resolutionX, resolutionY);
        return bitmap;
    }

    /// <summary>
    /// Thresholds each pixel's luminance against GetZoom() as t, with a 50% checkerboard band
    /// between t and 1 - t. For example, with t = 0.3, a luminance of 0.2 leaves the bit clear, 0.8
    /// sets it, and 0.5 sets it only where x + y % 2 is even.
    /// </summary>
    public Bitmap Get1BppImage(Bitmap bitmap)
    {
        Bitmap outputBitmap;
        BitmapData sourceBitmapData;
        BitmapData outputBitmapData;
        // GetBitmaps may replace the input with a 32bpp PArgb copy, so the returned bitmap must be
        // the one unlocked in finally.
        bitmap = GetBitmaps(bitmap, out outputBitmap, out sourceBitmapData, out outputBitmapData);

        try
        {
            int width = bitmap.Width;
            int height = bitmap.Height;

            byte[] imageLineSourceBuffer = new byte[sourceBitmapData.Stride];
            byte[] imageLineOutputBuffer1 = new byte[outputBitmapData.Stride];

            for (int y = 0; y < height; y++)
            {
                LayerCompositor.CopyScanLine(sourceBitmapData, imageLineSourceBuffer, y);
                // The current output row is read first so that the bits are ORed onto the row's
                // existing content.
                LayerCompositor.CopyScanLine(outputBitmapData, imageLineOutputBuffer1, y);
                for (int x = 0; x < width; x++)
                {
                    // Source pixels are 4 bytes in B, G, R, A order, so offset + 2 is red and
                    // offset is blue.
                    int offset = x * 4;
                    float luminance = ImageEncoder.ComputeLuminance(imageLineSourceBuffer[offset + 2], imageLineSourceBuffer[offset + 1], imageLineSourceBuffer[offset]);
                    if (luminance >= this.imageSettings.GetZoom())
                    {
                        if (luminance < 1f - this.imageSettings.GetZoom())
                        {
                            if ((x + (y % 2)) % 2 != 1)
                            {
                                // Bits are packed most significant first; for example, x = 10 goes
                                // to byte 1 with mask 0x80 >> 2 = 0x20.
                                int n = x >> 3;
                                imageLineOutputBuffer1[n] |= (byte)(0x80 >> (x & 7));
                            }
                        }
                        else
                        {
                            int n = x >> 3;
                            imageLineOutputBuffer1[n] |= (byte)(0x80 >> (x & 7));
                        }
                    }
                }

                LayerCompositor.CopyScanLine(imageLineOutputBuffer1, outputBitmapData, y);
            }
        }
        finally
        {
            outputBitmap.UnlockBits(outputBitmapData);
            bitmap.UnlockBits(sourceBitmapData);
        }

        return outputBitmap;
    }

    /// <summary>
    /// For each pixel, finds the palette entry with the smallest squared RGB distance and packs two
    /// 4-bit indices per byte; ties keep the lower index.
    /// </summary>
    public unsafe Bitmap Get4BppImage(Bitmap bitmap)
    {
        Bitmap sink;
        BitmapData sourceBitmapData;
        BitmapData outputBitmapData;
        bitmap = GetBitmaps(bitmap, out sink, out sourceBitmapData, out outputBitmapData, PixelFormat.Format4bppIndexed);

        ColorPalette palette = sink.Palette;
        uint entriesCount = (uint)palette.Entries.Length;
        byte[] reds = new byte[entriesCount];
        byte[] greens = new byte[entriesCount];
        byte[] blues = new byte[entriesCount];

        for (int i = 0; i < entriesCount; i++)
        {
            reds[i] = palette.Entries[i].R;
            greens[i] = palette.Entries[i].G;
            blues[i] = palette.Entries[i].B;
        }

        int distance, diffGreen, diffBlue, squaredDistance;
        int width = bitmap.Width;
        int height = bitmap.Height;
        // The spans cover exactly Stride * Height bytes of locked memory, so row offsets must be
        // computed from Stride rather than width.
        Span<byte> sourceSpan = new Span<byte>((void*)sourceBitmapData.Scan0, sourceBitmapData.Stride * sourceBitmapData.Height);
        Span<byte> outputSpan = new Span<byte>((void*)outputBitmapData.Scan0, outputBitmapData.Stride * outputBitmapData.Height);
        for (int y = 0; y < height; y++)
        {
            int sourceRow = y * sourceBitmapData.Stride;
            int outputRow = y * outputBitmapData.Stride;
            for (int x = 0; x < width; x++)
            {
                int offset = sourceRow + x * 4;
                byte red = sourceSpan[offset + 2];
                byte green = sourceSpan[offset + 1];
                byte blue = sourceSpan[offset + 0];
                // Two pixels share a byte: x = 5 maps to byte 2 of the row.
                offset = outputRow + x / 2;
                byte packed = outputSpan[offset];
                int closestIndex = 0;
                distance = 2147483647;

                for (int i = 0; i < entriesCount; i++)
                {
                    int diffRed = reds[i] - red;
                    diffGreen = greens[i] - green;
                    diffBlue = blues[i] - blue;
                    squaredDistance = diffRed * diffRed + diffGreen * diffGreen + diffBlue * diffBlue;
                    if (squaredDistance < distance)
                    {
                        distance = squaredDistance;
                        closestIndex = i;
                    }
                }

                // Even x goes to the high nibble and odd x to the low nibble, ORed onto what the
                // byte already holds.
                if ((x % 2) != 0)
                {
                    packed = (byte)(packed | closestIndex);
                }
                else
                {
                    packed = (byte)(packed | (closestIndex << 4));
                }

                outputSpan[offset] = packed;
            }
        }

        // Both locks must be released before the bitmaps are used again; the input bitmap here is
        // the one returned by GetBitmaps.
        sink.UnlockBits(outputBitmapData);
        bitmap.UnlockBits(sourceBitmapData);
        return sink;
    }

    /// <summary>
    /// Unlike the 1 and 4 bpp paths, this one reads the input in its own pixel format. sourceBitmap
    /// here is the new 8bpp result and rgbBitmapData is its lock, while palettedBitmapData locks
    /// the input.
    /// </summary>
    public Bitmap Get8BppImage(Bitmap bitmap)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;
        Bitmap sourceBitmap = null;
        int bytesPerPixel;
        BitmapData palettedBitmapData;
        int index, dstOffset;
        BitmapData rgbBitmapData = null;
        palettedBitmapData = null;
        try
        {
            sourceBitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            rgbBitmapData = sourceBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, sourceBitmap.PixelFormat);
            palettedBitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, bitmap.PixelFormat);

            // Formats not listed are read as 3 bytes per pixel.
            bytesPerPixel = 3;
            switch (palettedBitmapData.PixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    bytesPerPixel = 3;
                    break;
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppRgb:
                    bytesPerPixel = 4;
                    break;
            }

            // Create byte array to copy pixel values
            byte[] sourcePixels = new byte[width * height * bytesPerPixel];
            byte[] destinationPixels = new byte[width * height];

            IntPtr scanPtr = palettedBitmapData.Scan0; // Ptr to First scan line
            long scanPtrAdress = scanPtr.ToInt64();
            for (index = 0; index < height; ++index)
            {
                // Rows are copied without stride padding, so pixel i of the packed array starts at
                // i * bytesPerPixel.
                Marshal.Copy(new IntPtr(scanPtrAdress + System.Convert.ToInt32((index * palettedBitmapData.Stride))), sourcePixels, index * width * bytesPerPixel, width * bytesPerPixel);
            }

            // The palette used is the default one of the new 8bpp bitmap, which the shared cache
            // implicitly assumes stays the same for every call.
            this.ConvertTo8Bpp(sourcePixels, destinationPixels, bytesPerPixel, sourceBitmap.Palette);

            scanPtr = rgbBitmapData.Scan0; //Ptr to First scan line
            scanPtrAdress = scanPtr.ToInt64();
            for (dstOffset = 0; dstOffset < height; dstOffset++)
            {
                IntPtr destPtr = new IntPtr(scanPtrAdress + System.Convert.ToInt32((dstOffset * rgbBitmapData.Stride)));
                Marshal.Copy(destinationPixels, dstOffset * width, destPtr, width);
            }

            return sourceBitmap;
        }
        finally
        {
            // The null check covers the case where constructing the result bitmap throws before
            // anything is locked.
            if (sourceBitmap != null)
                sourceBitmap.UnlockBits(rgbBitmapData);
            
            bitmap.UnlockBits(palettedBitmapData);

        }
    }

    /// <summary>
    /// Each pixel's bytes, read as B, G, R, form the key B + G*256 + R*65536, so a fourth alpha
    /// byte is ignored. For example, B=10, G=20, R=30 gives 10 + 5120 + 1966080 = 1971210. Only
    /// uncached keys pay for a palette search.
    /// </summary>
    private void ConvertTo8Bpp(byte[] sourcePixels, byte[] destinationPixels, int bytesPerPixel, ColorPalette palette)
    {
        // scan in all the pixels
        int colors = destinationPixels.Length;
        int index;
        int key;
        byte[] rgbArray = new byte[bytesPerPixel];
        int paletteEntriesCount = palette.Entries.Length;
        int factor1 = 256;
        int factor2 = 65536;
        for (index = 0; index < colors; index++)
        {
            Array.Copy(sourcePixels, index * bytesPerPixel, rgbArray, 0, bytesPerPixel);
            key = rgbArray[0] + rgbArray[1] * factor1 + rgbArray[2] * factor2;
            if (!this.palleLookup.ContainsKey(key))
            {
                destinationPixels[index] = this.FindClosestPaletteIndex(palette, rgbArray, paletteEntriesCount);
                this.palleLookup.Add(key, destinationPixels[index]);
            }
            else
            {
                destinationPixels[index] = this.palleLookup[key];
            }
        }
    }

    /// <summary>
    /// Measures closeness as the largest single-channel difference rather than a sum. For example,
    /// B, G, R = 10, 20, 30 against black gives 30.
    /// </summary>
    private byte FindClosestPaletteIndex(ColorPalette palette, byte[] color, int entriesCount)
    {
        int diff3;
        byte diff;

        // Because the comparison is strict against a start of 255, index 0 is returned when every
        // entry differs by 255 in some channel.
        byte minDiff = 255;
        byte closestIndex = 0;
        for (diff3 = 0; diff3 < entriesCount; diff3++)
        {
            var basePixel = palette.Entries[diff3];
            byte diff1 = color[0] > basePixel.B ? (byte)(color[0] - basePixel.B) : (byte)(basePixel.B - color[0]);
            byte diff2 = color[1] > basePixel.G ? (byte)(color[1] - basePixel.G) : (byte)(basePixel.G - color[1]);
            byte diff4 = color[2] > basePixel.R ? (byte)(color[2] - basePixel.R) : (byte)(basePixel.R - color[2]);
            diff = diff1 > diff2 ? diff1 : diff2;
            diff = diff > diff4 ? diff : diff4;
            if (diff < minDiff)
            {
                minDiff = diff;
                closestIndex = (byte)diff3;
            }
        }

        return closestIndex;
    }

    /// <summary>
    /// Rotates 90° clockwise in place when the aspect ratio disagrees with the requested
    /// orientation; square pages and other orientation values are left as they are.
    /// </summary>
    private Bitmap FixPageOrientation(Bitmap bitmap, Orientation orientation)
    {
        switch (orientation)
        {
            case Orientation.Landscape:
                if (bitmap.Width < bitmap.Height)
                {
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }

                break;
            case Orientation.Portrait:
                if (bitmap.Width > bitmap.Height)
                {
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }

                break;
        }

        return bitmap;
    }

    /// <summary>
    /// Returns the input unchanged when all margins are zero; otherwise resolutionX and resolutionY
    /// must be non-zero for the divisions below.
    /// </summary>
    private Bitmap CropBitmap(Bitmap bitmap, Margins7 imgCrop, int resolutionX, int resolutionY)
    {
        if (imgCrop.GetLeft() == 0 && imgCrop.GetTop() == 0 && imgCrop.GetRight() == 0 && imgCrop.GetBottom() == 0)
        {
            return bitmap; // nothing to do
        }

        int originWidth = bitmap.Width;
        int originHeight = bitmap.Height;

        // calculate target clip size
        int reqW_px = (int)((originWidth * 100) / resolutionX);
        int reqH_px = (int)((originHeight * 100) / resolutionY);

        // calculate clip size
        int resW_px = reqW_px + imgCrop.GetLeft() + imgCrop.GetTop();
        int resH_px = reqH_px + imgCrop.GetRight() + imgCrop.GetBottom();

        int clipW_px = reqW_px;
        int clipH_px = reqH_px;

        float sourceW_px = bitmap.Width;
        float sourceH_px = bitmap.Height;
        double kW = (double)sourceW_px / resW_px;
        double kH = (double)sourceH_px / resH_px;
        // The clip shrinks only when the source is smaller than the padded size; in the example,
        // kW is about 1.95 and kH about 1.96, so it stays at 850 x 1100.
        if (kW < 1.0 || kH < 1.0)
        {
            clipW_px = (int)(reqW_px * System.Math.Min(kW, kH));
            clipH_px = (int)(reqH_px * System.Math.Min(kW, kH));
        }

        // Example offset: (10 + 425, 10 + 550) = (435, 560), with a clip size of 830 x 1080.
        PointF clipOffset = new PointF(imgCrop.GetLeft() + System.Math.Abs((sourceW_px - clipW_px) / 2), imgCrop.GetRight() + System.Math.Abs((sourceH_px - clipH_px) / 2));
        SizeF clipDimensions = new SizeF(clipW_px - imgCrop.GetLeft() - imgCrop.GetTop(), clipH_px - imgCrop.GetRight() - imgCrop.GetBottom());
        RectangleF clip = new RectangleF(clipOffset, clipDimensions);

        // The clipped region is stretched to fill a new bitmap of the original size, so page
        // dimensions never change here.
        Bitmap target = ImageDownscaler.CreateBitmap((int)sourceW_px, (int)sourceH_px);
        using (Graphics graphics = Graphics.FromImage(target))
        {
            graphics.DrawImage(bitmap, new RectangleF(0, 0, sourceW_px, sourceH_px), clip, GraphicsUnit.Pixel);
        }

        return target;
    }

    /// <summary>
    /// Any other pixel format returns the bitmap unchanged.
    /// </summary>
    private Bitmap Convert(Bitmap bitmap, PixelFormat pixelFormat)
    {
        switch (pixelFormat)
        {
            case PixelFormat.Format1bppIndexed:
                return this.BitmapConverter.Get1BppImage(bitmap);
            case PixelFormat.Format4bppIndexed:
                return this.BitmapConverter.Get4BppImage(bitmap);
            case PixelFormat.Format8bppIndexed:
                return this.BitmapConverter.Get8BppImage(bitmap);
        }

        return bitmap;
    }

    /// <summary>
    /// Ensures the source is 32bpp PArgb (drawing into a 200 dpi copy and disposing the original if
    /// it is not), then locks the source read-only and a new output bitmap in the requested format
    /// read-write. The caller must unlock both and use the returned source.
    /// </summary>
    private static Bitmap GetBitmaps(Bitmap sourceBitmap, out Bitmap imageLineOutputBitmap, out BitmapData imageLineSourceData, out BitmapData imageLineOutputData, PixelFormat pixelFormat = PixelFormat.Format1bppIndexed)
    {
        if (sourceBitmap.PixelFormat != PixelFormat.Format32bppPArgb)
        {
            Bitmap outputBitmap = ImageDownscaler.CreateBitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format32bppPArgb);
            outputBitmap.SetResolution(200, 200);
            
            Graphics g = Graphics.FromImage(outputBitmap);
            g.DrawImage(sourceBitmap, new Rectangle(0, 0, outputBitmap.Width, outputBitmap.Height), 0, 0, sourceBitmap.Width, sourceBitmap.Height, GraphicsUnit.Pixel);
            
            sourceBitmap.Dispose();
            g.Dispose();
            sourceBitmap = outputBitmap;
        }

        imageLineSourceData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), ImageLockMode.ReadOnly, sourceBitmap.PixelFormat);

        imageLineOutputBitmap = ImageDownscaler.CreateBitmap(sourceBitmap.Width, sourceBitmap.Height, pixelFormat);
        
        imageLineOutputData = imageLineOutputBitmap.LockBits(new Rectangle(0, 0, imageLineOutputBitmap.Width, imageLineOutputBitmap.Height), ImageLockMode.ReadWrite, pixelFormat);
        return sourceBitmap;
    }

    /// <summary>
    /// Sets or clears one bit of a packed 1bpp row, most significant first; for example, index 9
    /// touches byte 1 with mask 0x40.
    /// </summary>
    private static void SetPackedPixelValue(int index, byte[] source, bool blackWhite)
    {
        int offset = index >> 3;
        byte bitmask = (byte)(0x80 >> (index & 7));
        if (blackWhite)
        {
            source[offset] |= bitmask;
        }
        else
        {
            source[offset] &= (byte)(bitmask ^ 0xff);
        }
    }
    
    /// <summary>
    /// Assumes 4 bytes per pixel and compares only R, G and B against opaque white. Pixels in the
    /// last column and last row are never treated as non-white, and read errors are swallowed.
    /// </summary>
    private bool IsEmptyBitmap(Bitmap bitmap)
    {
        BitmapData imageLineSourceData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        Color whiteColor = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
        for (int x = 0; x < bitmap.Width; x++)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                try
                {
                    int p = y * imageLineSourceData.Stride + x * 4;
                    Color color = Color.FromArgb(Marshal.ReadByte(imageLineSourceData.Scan0, p + 2), Marshal.ReadByte(imageLineSourceData.Scan0, p + 1), Marshal.ReadByte(imageLineSourceData.Scan0, p));

                    if (color.ToArgb() != whiteColor.ToArgb() && x != bitmap.Width - 1 && y != bitmap.Height - 1)
                    {
                        // The lock is released before the early return so the bitmap stays usable.
                        bitmap.UnlockBits(imageLineSourceData);
                        return false;
                    }
                }
                catch { }
            }
        }

        bitmap.UnlockBits(imageLineSourceData);
        return true;
    }

    #region IDisposable Members

    /// <summary>
    /// Releases only the object of the active back end and sets it to null, so repeated calls are
    /// no-ops; the output stream is not closed here.
    /// </summary>
    public void Dispose()
    {
        if (ShouldUseSelneNo())
        {
            if (tiffMultiPageImage != null)
            {
                this.tiffMultiPageImage.Dispose();
                this.tiffMultiPageImage = null;
            }
        }
        else
        {
            if (sourceBitmap != null)
            {
                this.sourceBitmap.Dispose();
                this.sourceBitmap = null;
            }
        }
    }

    #endregion

    /// <summary>
    /// Determines whether the imaging library or GDI+ should be used.
    /// </summary>
    /// <returns>True if the imaging library should be used; False if GDI+.</returns>
    private static bool ShouldUseSelneNo()
    {
        // This is evaluated on every call, so the constructor, AddPage, Finish and Dispose agree
        // on a back end only while it keeps returning the same value.
        return CommonHelpers.IsNotWindows();
    }
}
