/*
 * Normalizes page bitmaps and writes them as frames of one multi-frame image on an output stream,
 * using GDI+ encoder parameters. Each page goes through WriteFrame and then NormalizeBitMap, which
 * crops, rotates and reduces colour depth. The depth reduction goes through an
 * IIndexBitmapConverter that defaults to this instance's own 1, 4 and 8 bits-per-pixel
 * conversions. The first frame becomes the kept multi-frame image and is saved with the shared
 * encoder parameters. Later frames are added to it, and a flush request closes the sequence. The
 * 8bpp path keeps one colour-to-index cache for every page this instance writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using SelneNo.ImageOptions;

internal sealed partial class TiffBitmapWriter : DraneZo.IIndexBitmapConverter, IDisposable
{
    private readonly ConverterOptions _options;
    /// <summary>
    /// Horizontal resolution in dots per inch; Crop divides the bitmap width by it, and
    /// NormalizeBitMap stamps it on every frame.
    /// </summary>
    private readonly int _nativeResolution;
    /// <summary>
    /// Vertical resolution; Crop divides the bitmap height by it, and NormalizeBitMap passes it to
    /// SetResolution as the vertical DPI.
    /// </summary>
    private readonly int _requestedResolution;
    /// <summary>
    /// Three slots: 0 is the save flag, which WriteFrame replaces between the first and later
    /// frames, 1 is compression and 2 is colour depth.
    /// </summary>
    private readonly EncoderParameters _encoderParams;
    private readonly ImageCodecInfo _encoderTiff;
    private SelneNo.FileFormats.Tiff.TiffImage _tiff;
    private TiffOptions _tiffCreateOptions;
    private readonly Stream _outputStream;
    /// <summary>
    /// Target of every Get1/4/8BppImage call made during normalization; it is either the injected
    /// converter or this instance.
    /// </summary>
    private DraneZo.IIndexBitmapConverter _bitmapConverter;
    /// <summary>
    /// Maps a packed 24-bit colour to its 8bpp palette index. ConvertPalette fills it and it lasts
    /// as long as the writer, so a colour repeated on later pages skips the palette search.
    /// </summary>
    Dictionary<int, byte> ColorCache = new Dictionary<int, byte>((int)Math.Pow(2, 20)); //2^20 1 M of memory speed up indexing for 2x!

    public TiffBitmapWriter(Stream output, ConverterOptions options, int nativeResolution, int requestedResolution, DraneZo.IIndexBitmapConverter bitmapConverter)
    {
        // The stream and the options are checked before any state is set, so a failed construction
        // leaves no half-built writer.
        if (output == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(-1500076279));
        }

        if (output.CanWrite == false)
        {
            throw new IOException(StringTable2.GetString2(-1500076286));
        }

        if (options == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(-1500076253));
        }

        _options = options;

        _nativeResolution = nativeResolution;
        _requestedResolution = requestedResolution;

        // If user didn't pass a bitmapConverter we don't need lock-array objects
        if (bitmapConverter != null)
        {
            _bitmapConverter = bitmapConverter;
        }
        else
        {
            // This class implements the converter interface itself, so it handles the depth
            // conversions when no converter is given.
            _bitmapConverter = this;
        }

        _encoderTiff = CharTable.GetImageEncoder(StringTable2.GetString2(-1499683884));
        _outputStream = output;
        _encoderParams = new EncoderParameters(3);
        // The slot order matters: WriteFrame overwrites only Param[0], so the compression and
        // depth settings carry over to every frame.
        _encoderParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)_options.GetCompressionType());
        _encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
        // The colour depth is passed as whatever GetBitsPerPixel returns, with no cast to long,
        // unlike the two slots above.
        _encoderParams.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, _options.GetBitsPerPixel());
    }

    #region Private Methods

    #region Utils
    /// <summary>
    /// Maps only the three CCITT compressions to their matching expected formats; every other
    /// compression returns the supplied default.
    /// </summary>
    private static TiffExpectedFormat ConvertToExpectedFormat(TiffCompressions compressions, TiffExpectedFormat defaultExpectedFormat)
    {
        if (compressions == TiffCompressions.CcittFax4)
            return TiffExpectedFormat.TiffCcittFax4;
        if (compressions == TiffCompressions.CcittFax3)
            return TiffExpectedFormat.TiffCcittFax3;
        if (compressions == TiffCompressions.CcittRle)
            return TiffExpectedFormat.TiffCcitRle;
        return defaultExpectedFormat;
    }

    public void WriteFrame(System.Drawing.Bitmap bitmap, bool flushCurrentTiffFrames)
    {
        // The page is cropped, rotated and depth-reduced before saving; the result may be a new
        // bitmap or the same instance.
        var normalized = NormalizeBitMap(bitmap, _nativeResolution, _requestedResolution);

        if (_multiFrameImage == null)
        {
            // A flush on the very first frame clears the save-flag slot, so this save does not
            // carry the multi-frame flag.
            if (flushCurrentTiffFrames)
            {
                _encoderParams.Param[0] = null;
            }

            // The first normalized bitmap is kept as the frame container and is not disposed here;
            // Dispose releases it later.
            _multiFrameImage = normalized;
            _multiFrameImage.Save(_outputStream, _encoderTiff, _encoderParams);
            // From now on Param[0] marks each SaveAdd as a further page of the same image.
            _encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
        }
        else
        {
            if (flushCurrentTiffFrames)
            {
                // Flush closes the multi-frame sequence after this page is added.
                EncoderParameters tempencoderParams = new EncoderParameters(1);
                tempencoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                // The page is added with the page flag first, then a separate SaveAdd with only
                // the Flush flag closes the sequence.
                _multiFrameImage.SaveAdd(normalized, _encoderParams);
                _multiFrameImage.SaveAdd(tempencoderParams);
            }
            else
                _multiFrameImage.SaveAdd(normalized, _encoderParams);
            // Only a bitmap created during normalization is disposed; the caller's own bitmap
            // stays with the caller.
            if (normalized != bitmap)
                normalized.Dispose();
        }
    }

    public void Flush()
    {
    }

    #endregion

    #region Utils
    /// <summary>
    /// Encodes the bitmap into memory with the shared parameters, creates a new image from
    /// _tiffCreateOptions at the bitmap's size, then reloads the encoded bytes and copies their
    /// ARGB pixels and DPI into frame 0. _tiffCreateOptions must be set beforehand. If the created
    /// image is not a TiffImage, no pixels are copied.
    /// </summary>
    private void WriteMetafile(System.Drawing.Bitmap bitmap)
    {
        MemoryStream stream = new MemoryStream();
        try
        {

            bitmap.Save(stream, _encoderTiff, _encoderParams);

            _tiff = SelneNo.Image.Create(_tiffCreateOptions, bitmap.Width, bitmap.Height) as SelneNo.FileFormats.Tiff.TiffImage;
            ImageCleanup.Clean(_tiff);

            if (_tiff != null)
            {
                SelneNo.FileFormats.Tiff.TiffFrame currentFrame = _tiff.Frames[0];

                // Save leaves the stream position at the end, so it is rewound before Load reads
                // it back.
                stream.Seek(0, SeekOrigin.Begin);
                using (SelneNo.Image img = SelneNo.Image.Load(stream))
                {
                    ImageCleanup.Clean(img);

                    currentFrame.HorizontalResolution = bitmap.HorizontalResolution;
                    currentFrame.VerticalResolution = bitmap.VerticalResolution;
                    currentFrame.SaveArgb32Pixels(currentFrame.Bounds, ((SelneNo.RasterImage)img).LoadArgb32Pixels(img.Bounds));
                }
            }
        }
        finally
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Same encode-and-reload round trip as WriteMetafile, but the pixels go into a fresh frame
    /// appended to _tiff. _tiff must already exist, for example from an earlier WriteMetafile.
    /// </summary>
    private void WriteIndexed(System.Drawing.Bitmap bitmap)
    {
        SelneNo.Image image = null;
        MemoryStream stream = new MemoryStream();
        try
        {
            bitmap.Save(stream, _encoderTiff, _encoderParams);

            stream.Seek(0, SeekOrigin.Begin);
            var loadedImage = SelneNo.Image.Load(stream);
            image = loadedImage;
            ImageCleanup.Clean(image);
            var frame = new TiffFrame(_tiffCreateOptions, bitmap.Width, bitmap.Height);
            frame.HorizontalResolution = bitmap.HorizontalResolution;
            frame.VerticalResolution = bitmap.VerticalResolution;
            frame.SaveArgb32Pixels(frame.Bounds, ((SelneNo.RasterImage)image).LoadArgb32Pixels(image.Bounds));
            _tiff.AddFrame(frame);
        }
        finally
        {
            // The loaded image and the stream are released even when loading or AddFrame throws.
            image?.Dispose();
            stream.Dispose();
        }
    }

    /// <summary>
    /// Order: crop, then rotate, then depth. CCITT 3/4 compression always forces 1bpp, whatever
    /// depth is set; otherwise only explicit depths other than Undefined or Default are applied.
    /// </summary>
    private System.Drawing.Bitmap NormalizeBitMap(System.Drawing.Bitmap bitmap, int nativeResolution, int requestedResolution)
    {

        bitmap = Crop(bitmap, _options.GetCropMargins(), nativeResolution, requestedResolution);
        bitmap = Rotate(bitmap, _options.GetRotation());

        if (_options.GetCompressionType() == CompressionType2.Ccitt4 || _options.GetCompressionType() == CompressionType2.Ccitt3
            || _options.GetDepth() == PixelFormatCode.Format1bppIndexed)
        {
            bitmap = _bitmapConverter.Get1BppImage(new DraneZo.Drawing.PdfImage(bitmap)).GetBitmap();
        }
        else if (_options.GetDepth() != PixelFormatCode.Undefined && _options.GetDepth() != PixelFormatCode.Default)
            bitmap = AdjustDepth(bitmap, (System.Drawing.Imaging.PixelFormat)_options.GetDepth());
        // The horizontal DPI is set to nativeResolution and the vertical DPI to
        // requestedResolution, whatever DPI the bitmap had.
        bitmap.SetResolution(nativeResolution, requestedResolution);

        return bitmap;
    }

    /// <summary>
    /// Thresholds each pixel's luminance against the luminance error coefficient (c). Below c the
    /// pixel stays 0. At or above 1 - c the bit is set. In between, a checkerboard sets every other
    /// pixel. For example, with c = 0.2, a pixel at 0.1 stays off, one at 0.9 is on and one at 0.5
    /// follows the pattern.
    /// </summary>
    public DraneZo.Drawing.PdfImage Get1BppImage(DraneZo.Drawing.PdfImage image)
    {
        byte PIXELON = 128;//10000000

        int width, col;
        int height, row;
        int i;
        byte[] rawbytes;
        byte[] outBytes;
        float lum;

        System.Drawing.Bitmap resized, bitmap1Bit;
        System.Drawing.Imaging.BitmapData lcImageData = null;
        System.Drawing.Imaging.BitmapData bwImageData = null;

        System.Drawing.Bitmap source = image.GetBitmap();
        // LockArray supplies a 32bppPArgb source (4 bytes per pixel) and a locked, new 1bpp
        // destination; both stay locked until the finally block.
        resized = LockArray(source, out bitmap1Bit, out lcImageData, out bwImageData, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
        try
        {
            width = resized.Width;
            height = resized.Height;

            rawbytes = new byte[lcImageData.Stride];
            outBytes = new byte[bwImageData.Stride];
            for (row = 0; row < height; row++)
            {
                // The destination row is read in too, so the bits are ORed into its current
                // contents before the row is written back.
                GlyphBitmap.GetScanLine(lcImageData, rawbytes, row);
                GlyphBitmap.GetScanLine(bwImageData, outBytes, row);

                for (col = 0; col < width; col++)
                {
                    // Source bytes are stored B, G, R, A, so i + 2 is red and i is blue.
                    i = col * 4;
                    lum = ColorLuminance.GetLuminance(rawbytes[i + 2], rawbytes[i + 1], rawbytes[i]);
                    if (lum >= _options.GetLuminanceErrorCoeff())
                    {
                        if (lum < 1 - _options.GetLuminanceErrorCoeff()) //error margin on white and black
                        {
                            // Row 0 sets even columns and row 1 sets odd columns, so mid-tones
                            // form a checkerboard rather than vertical stripes.
                            if ((col + row % 2) %
                                2 != 1) //the "+ row % 2" is to not have the image shift to one pixe (due to diffusion) from one row to the next
                            {
                                // Eight pixels per byte, most significant bit first: col 10 goes
                                // to byte 1 with mask 0x80 >> 2 = 0x20.
                                int tmp = col >> 3;
                                outBytes[tmp] |= (byte)(PIXELON >> (col & 7));
                            }
                        }
                        else
                        {
                            int tmp = col >> 3;
                            outBytes[tmp] |= (byte)(PIXELON >> (col & 7));
                        }
                    }
                }

                GlyphBitmap.SetScanLine(outBytes, bwImageData, row);
            }
        }
        finally
        {
            bitmap1Bit.UnlockBits(bwImageData);
            resized.UnlockBits(lcImageData);
            // LockArray may have replaced the source with a 32bpp copy; only that copy is disposed
            // here.
            if (resized != source)
                resized.Dispose();
        }

        return new DraneZo.Drawing.PdfImage(bitmap1Bit);
    }

    /// <summary>
    /// Maps each 32bpp pixel to the nearest entry of the new 4bpp bitmap's palette by squared RGB
    /// distance (at most 3 * 255 squared = 195075, so it fits in an int). On a tie the lower index
    /// wins, because the comparison is strict.
    /// </summary>
    public unsafe DraneZo.Drawing.PdfImage Get4BppImage(DraneZo.Drawing.PdfImage image)
    {
        //convert palette to arrays of R, G, B components
        //read each color and find the closest one in the palette
        //once the index is found save it in the new image
        //if column is even -> save in the higher 4bits of the byte
        //if column is odd -> save in the lower 4 bits of the byte

        System.Drawing.Bitmap bitmap4Bit;
        System.Drawing.Imaging.BitmapData lcImageData = null;
        System.Drawing.Imaging.BitmapData bwImageData = null;

        var source = image.GetBitmap();
        var bitmap = LockArray(source, out bitmap4Bit, out lcImageData, out bwImageData, System.Drawing.Imaging.PixelFormat.Format4bppIndexed);
        try
        {

        var bmpPalette = bitmap4Bit.Palette;
        // The palette is copied into three separate channel arrays once, so the inner loop does
        // not read Color entries for every pixel.
        var len = (uint)bmpPalette.Entries.Length;

        var palR = new byte[len]; // red component for supported colors in the palette index
        var palG = new byte[len]; // green component for supported colors in the palette index
        var palB = new byte[len]; // blue component for supported colors in the palette index
        for (int indx = 0; indx < len; ++indx)
        {
            palR[indx] = bmpPalette.Entries[indx].R;
            palG[indx] = bmpPalette.Entries[indx].G;
            palB[indx] = bmpPalette.Entries[indx].B;
        }

        int width = bitmap.Width;
        int height = bitmap.Height;

        int i;
        int valToWrite;
        int best;
        int currentErr;

        int stride = lcImageData.Stride;
        int stride4bpp = bwImageData.Stride;

        byte* scan0 = (byte*)lcImageData.Scan0;
        byte* scan0_4bpp = (byte*)bwImageData.Scan0;

        for (int rowIndex = 0; rowIndex < height; rowIndex++)
        {
            byte* _pointer = scan0 + (rowIndex * stride);

            byte* _4bPointer = scan0_4bpp + (rowIndex * stride4bpp);

            for (int colIndex = 0; colIndex < width; colIndex++)
            {
                i = colIndex * 4;

                //NB: RGB and not BGR because little-endian
                byte actualR = *(_pointer + i + 2);
                byte actualG = *(_pointer + i + 1);
                byte actualB = *(_pointer + i + 0);

                // Two pixels share one byte: column 5 goes to byte 2.
                byte* target = _4bPointer + colIndex / 2;
                byte _4bitdata = *target;

                valToWrite = 0; // Select the 0 index value

                best = int.MaxValue;
                for (int indx = 0; indx < len; indx++)
                {
                    int errR = palR[indx] - actualR;
                    int errG = palG[indx] - actualG;
                    int errB = palB[indx] - actualB;

                    currentErr = errR * errR + errG * errG + errB * errB;
                    if (currentErr < best)
                    {
                        best = currentErr; // Best error margin...
                        valToWrite = indx; // Index optimal matching color...
                    }
                }

                // Odd columns take the low nibble and even columns the high nibble; the value is
                // ORed into the existing byte, so both pixels of a pair land in the same byte.
                if (colIndex % 2 != 0)
                {
                    _4bitdata = (byte)(_4bitdata | valToWrite);
                }
                else
                {
                    _4bitdata = (byte)(_4bitdata | (valToWrite << 4)); // Keeping the value to write in the first half of the target byte
                }

                *target = _4bitdata;
            }
        }

        }
        finally
        {
            bitmap4Bit.UnlockBits(bwImageData);
            bitmap.UnlockBits(lcImageData);
            if (bitmap != source)
                bitmap.Dispose();
        }

        return new DraneZo.Drawing.PdfImage(bitmap4Bit);
    }

    /// <summary>
    /// Copies the source rows into a tightly packed buffer (3 or 4 bytes per pixel), maps each
    /// pixel to an index of the new 8bpp bitmap's palette, then copies the index rows back while
    /// honouring the destination stride.
    /// </summary>
    public DraneZo.Drawing.PdfImage Get8BppImage(DraneZo.Drawing.PdfImage image)
    {
        System.Drawing.Bitmap bitmap = image.GetBitmap();
        int width = bitmap.Width;
        int height = bitmap.Height;

        Bitmap resized = null;
        BitmapData destination = null;
        BitmapData source = null;
        DraneZo.Drawing.PdfImage converted;
        try
        {
            resized = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            destination = resized.LockBits(new Rectangle(0, 0, width, height),
                ImageLockMode.ReadWrite, resized.PixelFormat);
            source = bitmap.LockBits(new Rectangle(0, 0, width, height),
                ImageLockMode.ReadOnly, bitmap.PixelFormat);

            // Any format other than the three 32-bit ones is read as 3 bytes per pixel.
            int offset = 3;
            if (source.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb ||
                source.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb ||
                source.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
                offset = 4;

            byte[] pixelData = new byte[width * height * offset];

            byte[] result = new byte[width * height];

            IntPtr origin = source.Scan0;
            long add = origin.ToInt64();

            for (int i = 0; i < height; i++)
            {
                // Each row starts at Scan0 + i * Stride, and only width * offset bytes are taken,
                // so stride padding is dropped from the packed buffer.
                System.Runtime.InteropServices.Marshal.Copy(
                    (IntPtr)(add + Convert.ToInt32(i * source.Stride)),
                    pixelData, i * width * offset, width * offset);
            }

            ConvertPalette(pixelData, result, offset, resized.Palette);

            IntPtr destPtr = destination.Scan0;
            for (int i = 0; i < height; i++)
            {
                IntPtr dst = (IntPtr)(destPtr.ToInt64() + Convert.ToInt32(i * destination.Stride));
                System.Runtime.InteropServices.Marshal.Copy(result, i * width, dst, width);
            }

            converted = new DraneZo.Drawing.PdfImage(resized);
        }
        finally
        {
            // The destination is unlocked only if it was created; the source unlock runs whatever
            // the outcome.
            if (resized != null)
                resized.UnlockBits(destination);
            bitmap.UnlockBits(source);
        }

        return converted;
    }

    /// <summary>
    /// The noOfColors parameter is really the number of bytes per pixel (3 or 4); only the first
    /// three bytes of each pixel form the cache key. For example, bytes 0x10, 0x20, 0x30 give the
    /// key 0x302010.
    /// </summary>
    private void ConvertPalette(byte[] bSource, byte[] bResult, int noOfColors, ColorPalette palette)
    {
        int resultLenth = bResult.Length;

        byte[] pointer = new byte[noOfColors];
        int num = palette.Entries.Length;
        int tPow = (int)Math.Pow(2, 8);
        int tPow2 = (int)Math.Pow(2, 16);

        for (int i = 0; i < resultLenth; i++)
        {
            Array.Copy(bSource, i * noOfColors, pointer, 0, noOfColors);

            int pixelValue = pointer[0] + pointer[1] * tPow + pointer[2] * tPow2;

            // Cached indices are reused for later pixels and later images no matter which palette
            // is passed in.
            if (!ColorCache.ContainsKey(pixelValue))
            {
                bResult[i] = FindClosestPaletteIndex(palette, pointer, num);
                ColorCache.Add(pixelValue, bResult[i]);
            }
            else
            {
                bResult[i] = ColorCache[pixelValue];
            }
        }
    }

    /// <summary>
    /// Picks the palette entry with the smallest largest per-channel difference. For example, for
    /// pixel bytes B=10, G=200, R=30 and an entry R=0, G=190, B=0, the differences are 10, 10 and
    /// 30, so its error is 30. An error must be below 0xFF to be taken, and on a tie the earlier
    /// index is kept.
    /// </summary>
    private byte FindClosestPaletteIndex(ColorPalette palette, byte[] pixel, int maxIndex)
    {
        byte minErr = 0xFF;
        byte icol = 0;
        for (int i = 0; i < maxIndex; i++)
        {
            Color col = palette.Entries[i];
            // pixel[0] holds blue because the pixel bytes come in B, G, R memory order, so it is
            // compared with col.B.
            byte red = pixel[0] > col.B ? (byte)(pixel[0] - col.B) : (byte)(col.B - pixel[0]);
            byte green = pixel[1] > col.G ? (byte)(pixel[1] - col.G) : (byte)(col.G - pixel[1]);
            byte blue = pixel[2] > col.R ? (byte)(pixel[2] - col.R) : (byte)(col.R - pixel[2]);

            byte err = red > green ? red : green;
            err = err > blue ? err : blue;
            if (err < minErr)
            {
                minErr = err;
                icol = (byte)i;
            }
        }

        return icol;
    }

    /// <summary>
    /// Rotates in place and returns the same instance. Rotation90 turns only portrait pages and
    /// Rotation270 only landscape pages, both by the same 90-degree clockwise turn; any other mode
    /// leaves the bitmap unchanged.
    /// </summary>
    private System.Drawing.Bitmap Rotate(System.Drawing.Bitmap bitmap, RotationMode rotation)
    {
        switch (rotation)
        {
            case RotationMode.Rotation90:
                if (bitmap.Width < bitmap.Height)
                    bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                break;

            case RotationMode.Rotation270:
                if (bitmap.Width > bitmap.Height)
                    bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                break;
        }

        return bitmap;
    }

    /// <summary>
    /// Dispatches to the converter for 1, 4 and 8 bpp indexed formats; any other format returns the
    /// bitmap untouched.
    /// </summary>
    private System.Drawing.Bitmap AdjustDepth(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.PixelFormat depth)
    {
        switch (depth)
        {
            case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                return _bitmapConverter.Get1BppImage(new DraneZo.Drawing.PdfImage(bitmap)).GetBitmap();

            case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                return _bitmapConverter.Get4BppImage(new DraneZo.Drawing.PdfImage(bitmap)).GetBitmap();

            case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                return _bitmapConverter.Get8BppImage(new DraneZo.Drawing.PdfImage(bitmap)).GetBitmap();

            default:
                return bitmap;
        }
    }

    /// <summary>
    /// With all margins zero the same bitmap is returned. Otherwise the page is measured in
    /// hundredths of an inch and redrawn, shrunk by the margins, onto a new bitmap of the original
    /// pixel size. The source bitmap is not disposed.
    /// </summary>
    private System.Drawing.Bitmap Crop(System.Drawing.Bitmap bitmap, Margins2 crop, int nativeResolution, int requestedResolution)
    {
        if (crop.GetLeft() == 0 && crop.GetRight() == 0 && crop.GetTop() == 0 && crop.GetBottom() == 0)
        {
            return bitmap;
        }
        else
        {
            // For example, a 1700 x 2200 pixel page at 200/200 DPI gives 850 x 1100 hundredths of
            // an inch.
            int bitmapWidthInch = (int)((bitmap.Width * 100)/nativeResolution);
            int bitmapHeightInch = (int)((bitmap.Height * 100) / requestedResolution);

            int width = (int)bitmapWidthInch;
            int height = (int)bitmapHeightInch;

            int sourceWidth = (int)(bitmapWidthInch + crop.GetLeft() + crop.GetRight());
            int sourceHeight = (int)(bitmapHeightInch + crop.GetTop() + crop.GetBottom());

            int newWidth = width;
            int newHeight = height;
            double sourceRatio = bitmap.Width / (double)sourceWidth;
            double bitmapRatio = bitmap.Height / (double)sourceHeight;
            // The page is scaled down only when the pixel size is smaller than the size with
            // margins added. With margins of 10 in the example, the ratios are 1700/870 and
            // 2200/1120, both above 1, so 850 x 1100 is kept.
            if (sourceRatio < 1 || bitmapRatio < 1)
            {
                newWidth = (int)(width * Math.Min(sourceRatio, bitmapRatio));
                newHeight = (int)(height * Math.Min(sourceRatio, bitmapRatio));
            }

            // The example draws at (10 + 425, 10 + 550) = (435, 560) with size 830 x 1080, inside
            // a 1700 x 2200 canvas.
            var backgroundScreenLocation = new PointF(
                crop.GetLeft() + Math.Abs((bitmap.Width - newWidth) / 2f), // no negative where used bitmap is smaller then source
                crop.GetTop() + Math.Abs((bitmap.Height - newHeight) / 2f));
            var backgroundSize = new System.Drawing.SizeF(newWidth - crop.GetLeft() - crop.GetRight(), newHeight - crop.GetTop() - crop.GetBottom());
            var backgroundScaledBounds = new RectangleF(
                backgroundScreenLocation,
                backgroundSize);

            System.Drawing.Bitmap background = BitmapFactory.Create(bitmap.Width, bitmap.Height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(background))
                graphics.DrawImage(bitmap, backgroundScaledBounds);

            return background;
        }
    }

    /// <summary>
    /// Makes sure the source is 32bppPArgb and returns it locked read-only, along with a new bitmap
    /// of Format locked read-write. If the source was in another format, it is redrawn at 200 DPI
    /// and the input bitmap is disposed. The caller must unlock both and dispose the returned
    /// bitmap when it differs from the input.
    /// </summary>
    private static Bitmap LockArray(Bitmap bitmap, out Bitmap lck, out BitmapData lcImageData, out BitmapData bwImageData, System.Drawing.Imaging.PixelFormat Format)
    {
        if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
        {
            Bitmap bmp = BitmapFactory.Create(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            bmp.SetResolution(200, 200);
            Graphics g = Graphics.FromImage(bmp);
            g.DrawImage(bitmap, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            bitmap.Dispose();
            g.Dispose();
            bitmap = bmp;
        }

        lcImageData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height)
            , ImageLockMode.ReadOnly, bitmap.PixelFormat);
        lck = BitmapFactory.Create(bitmap.Width, bitmap.Height, Format);
        bwImageData = lck.LockBits(new Rectangle(0, 0, lck.Width, lck.Height),
            ImageLockMode.ReadWrite, Format);
        return bitmap;
    }

    /// <summary>
    /// Sets or clears one bit, most significant bit first: position 13 maps to byte 1 and mask
    /// 0x04.
    /// </summary>
    private static void SetDitherBit(int position, byte[] bytes, bool value)
    {
        //the 'indexedPixelFormat' implementation uses reversed bit order compared to the 'Format1bppIndexed'
        int idx = position >> 3;
        byte curByte = (byte)(0x80 >> (position & 7));

        if (value)
        {
            bytes[idx] |= curByte;
        }
        else
        {
            // XOR with 0xff inverts the mask, so only the target bit is cleared.
            bytes[idx] &= (byte)(curByte ^ 0xff);
        }
    }

    /// <summary>
    /// Scans column by column and returns false at the first non-white pixel outside the last
    /// column and the last row; otherwise it returns true. It reads 4 bytes per pixel in B, G, R
    /// order, and the bits are unlocked on both return paths.
    /// </summary>
    private bool CloseCompress(System.Drawing.Bitmap bitmap)
    {
        System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
        Color colorToCompareTo = System.Drawing.Color.FromArgb(255, 255, 255, 255);

        for (int width = 0; width < bitmap.Width; width++)
        {
            for (int height = 0; height < bitmap.Height; height++)
            {
                try
                {
                    int actPosition = height * bmpData.Stride + width * 4;
                    // Color.FromArgb with three components gives alpha 255, so the comparison with
                    // opaque white looks only at RGB.
                    Color actual = Color.FromArgb(
                        System.Runtime.InteropServices.Marshal.ReadByte(bmpData.Scan0, actPosition + 2),
                        System.Runtime.InteropServices.Marshal.ReadByte(bmpData.Scan0, actPosition + 1),
                        System.Runtime.InteropServices.Marshal.ReadByte(bmpData.Scan0, actPosition));
                    if (actual.ToArgb() != colorToCompareTo.ToArgb()
                        && width != bitmap.Width - 1
                        && height != bitmap.Height - 1)
                    {
                        bitmap.UnlockBits(bmpData);
                        return false;
                    }
                }
                catch
                {
                }
            }
        }
        bitmap.UnlockBits(bmpData);
        return true;
    }

    #endregion

    #endregion

    /// <summary>
    /// The multi-frame image is nulled after disposal, so a second Dispose call does nothing.
    /// </summary>
    public void Dispose()
    {
        if (_multiFrameImage != null)
        {
            _multiFrameImage.Dispose();
            _multiFrameImage = null;
        }
    }
}
