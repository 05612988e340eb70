internal sealed partial class ManagedImage : System.IDisposable
{
    /// <summary>
    /// Set the first time Dispose22 runs, so any later call to Dispose returns at once instead of
    /// releasing the bitmap a second time.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// This is the bitmap that every read, draw and save works on, and this instance owns it.
    /// Methods that swap it either dispose the old bitmap themselves or hand it to Redraw, which
    /// disposes it. ReleaseBitmap sets it to null, and after that the accessors that read it fail.
    /// </summary>
    private System.Drawing.Bitmap currentBitmap;
    /// <summary>
    /// Only SetBitmap writes this field. It therefore keeps the kind of the bitmap a constructor
    /// received, even after EnsureRaster, ConvertToRgb or the filter methods replace currentBitmap.
    /// </summary>
    private ImageKind2 imageKind;
    /// <summary>
    /// When true, GetDpiX and GetDpiY report 96 instead of the bitmap's own resolution. Before any
    /// save, EnsureRaster also copies the bitmap into a 96-dpi raster.
    /// </summary>
    private bool isVector;

    public ManagedImage(int width, int height, float dpiX, float dpiY, System.Drawing.Imaging.PixelFormat pixelFormat)
    {
        // GetCategory throws for formats it does not list. Indexed formats are switched to 32bpp
        // ARGB because GDI+ cannot open a Graphics on an indexed bitmap, and DrawInto needs one on
        // any target. Crop and Resize pass the source's format here, so an indexed source yields
        // an ARGB copy.
        if (ManagedImage.GetCategory(pixelFormat) == PixelCategory.COLORSPACE)
        {
            pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        }
        System.Drawing.Bitmap newBitmap = new System.Drawing.Bitmap(width, height, pixelFormat);
        newBitmap.SetResolution(dpiX, dpiY);
        this.SetBitmap(newBitmap);
    }

    public ManagedImage(byte[] data)
    {
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
        {
            this.Initialize(memoryStream);
        }
    }

    /// <summary>
    /// The cast gives null for any Image that is not a Bitmap, such as a Metafile. SetBitmap then
    /// fails when it reads RawFormat.
    /// </summary>
    public ManagedImage(System.Drawing.Image image)
    {
        System.Drawing.Bitmap bitmap = image as System.Drawing.Bitmap;
        this.SetBitmap(bitmap);
    }

    /// <summary>
    /// The stream is decoded from its current position by Initialize. Initialize then reads the
    /// same stream again to decide isVector.
    /// </summary>
    public ManagedImage(System.IO.Stream stream)
    {
        this.Initialize(stream);
    }

    public ManagedImage(ImageFill2 fill, bool transform = true)
    {
        // Only texture fills carry an image. Any other brush source is rejected with
        // ArgumentException before a brush is built.
        if (fill.GetSource() != BrushKind.Texture)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581243624));
        }
        using (System.Drawing.TextureBrush textureBrush = (System.Drawing.TextureBrush)BrushFactory.CreateBrush(fill, transform))
        {
            this.SetBitmap((System.Drawing.Bitmap)textureBrush.Image);
            // The fill counts as vector if the image decoded from its encoded bytes reports
            // IsVector. If it does not, IsVectorFormat is checked on the same bytes. When either
            // is true, GetDpiX and GetDpiY return 96 and saving rasterizes first.
            this.isVector = ((!ImageUtilities.LoadImage(fill.EncodeImage()).IsVector()) ? ImageUtilities.IsVectorFormat(fill.EncodeImage()) : true);
        }
    }

    /// <summary>
    /// Wraps an existing bitmap without copying it. WriteImage uses this to borrow a caller's
    /// bitmap and then clears the field so the wrapper never disposes it.
    /// </summary>
    private ManagedImage(System.Drawing.Bitmap bitmap)
    {
        this.SetBitmap(bitmap);
    }

    private void Initialize(System.IO.Stream stream)
    {
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
        // A decoded bitmap whose pixel format has the raw value 8207 is not kept. It is copied
        // through the Bitmap(Image) constructor into a fresh bitmap, and the decoded one is
        // disposed. Any other format is stored as decoded.
        if ((int)bitmap.PixelFormat == 8207)
        {
            this.SetBitmap(new System.Drawing.Bitmap(bitmap));
            bitmap.Dispose();
        }
        else
        {
            this.SetBitmap(bitmap);
        }
        // Whether the image is vector is decided from a second load of the same stream, not from
        // the bitmap decoded above.
        this.isVector = ImageUtilities.LoadImage(stream).IsVector();
    }

    private void SetBitmap(System.Drawing.Bitmap bitmap)
    {
        this.currentBitmap = bitmap;
        // The kind is derived once here. For example, a bitmap decoded from PNG data gives
        // ImageKind2.Png.
        this.imageKind = ManagedImage.ToImageKind(this.currentBitmap.RawFormat);
    }

    public void Dispose()
    {
        // SuppressFinalize follows the usual dispose pattern. The release itself is done by
        // Dispose22.
        this.Dispose22(true);
        System.GC.SuppressFinalize(this);
    }

    protected void Dispose22(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        // ReleaseBitmap already tolerates a null bitmap. The disposed flag additionally makes
        // every later Dispose call a no-op.
        this.ReleaseBitmap();
        this.disposed = true;
    }

    /// <summary>
    /// This is public, so callers can free the pixels without disposing the wrapper. Once it has
    /// run, GetWidth, GetBitmap-based drawing and the save methods can no longer be used.
    /// </summary>
    public void ReleaseBitmap()
    {
        if (this.currentBitmap != null)
        {
            this.currentBitmap.Dispose();
            this.currentBitmap = null;
        }
    }

    public int GetWidth()
    {
        return this.currentBitmap.Width;
    }

    public int GetHeight()
    {
        return this.currentBitmap.Height;
    }

    public float GetDpiX()
    {
        // Vector sources report a fixed 96 dpi. This is the same resolution that EnsureRaster
        // stamps on the raster copy, so the reported value does not change when a save rasterizes
        // the image.
        if (!this.isVector)
        {
            return this.currentBitmap.HorizontalResolution;
        }
        return 96f;
    }

    public float GetDpiY()
    {
        if (!this.isVector)
        {
            return this.currentBitmap.VerticalResolution;
        }
        return 96f;
    }

    public ImageKind2 GetImageKind()
    {
        return this.imageKind;
    }

    public PixelCategory GetPixelCategory()
    {
        // The format is normalized before it is categorized. As a result, 16-bit grayscale, 48-bit
        // and 16-bit RGB all report RGB (through 24bpp), and unlisted formats report RGB (through
        // 32bpp ARGB). This method therefore returns only RGB or COLORSPACE and never takes
        // GetCategory's throw path.
        return ManagedImage.GetCategory(ManagedImage.NormalizePixelFormat(this.currentBitmap.PixelFormat));
    }

    public System.Drawing.Bitmap GetBitmap()
    {
        // Returns the owned bitmap itself, not a copy. Disposing it or changing its format from
        // outside affects this instance.
        return this.currentBitmap;
    }

    public void SetPixel(int x, int y, ColorValue9 color)
    {
        // Bitmap.SetPixel is rejected by GDI+ for indexed pixel formats. Images built through the
        // public size constructor never have one, because indexed formats are promoted there.
        this.currentBitmap.SetPixel(x, y, color.ToDrawingColor());
    }

    public int GetArgb(int x, int y)
    {
        // The result is packed as alpha, red, green, blue from the high byte down. For example,
        // opaque white gives 0xFFFFFFFF, which is -1 as an int.
        return this.currentBitmap.GetPixel(x, y).ToArgb();
    }

    /// <summary>
    /// Copies sourceRect of this bitmap into targetRect of the target, scaling when the two sizes
    /// differ. The target must have a non-indexed format, since Graphics.FromImage is opened on it.
    /// </summary>
    public void DrawInto(System.Drawing.Rectangle sourceRect, ManagedImage target, System.Drawing.Rectangle targetRect)
    {

        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(target.currentBitmap))
        {
            // Nearest-neighbour keeps pixels unblended when scaling. For example, a 10x10 source
            // drawn into 20x20 turns each pixel into a 2x2 block of the same colour.
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            graphics.DrawImage(this.currentBitmap, targetRect, sourceRect, System.Drawing.GraphicsUnit.Pixel);
        }
    }

    public ManagedImage Crop(System.Drawing.Rectangle area)
    {
        // The crop keeps this image's reported dpi and pixel format (an indexed format becomes
        // ARGB). The area is then drawn 1:1 into the crop's full bounds.
        ManagedImage cropped = new ManagedImage(area.Width, area.Height, this.GetDpiX(), this.GetDpiY(), this.currentBitmap.PixelFormat);
        this.DrawInto(area, cropped, cropped.GetBounds());
        return cropped;
    }

    public ManagedImage Resize(int width, int height, float dpiX, float dpiY)
    {
        // Unlike Crop, the whole image is stretched to the new size. The caller chooses the dpi
        // instead of inheriting it.
        ManagedImage resized = new ManagedImage(width, height, dpiX, dpiY, this.currentBitmap.PixelFormat);
        this.DrawInto(this.GetBounds(), resized, resized.GetBounds());
        return resized;
    }

    public System.Drawing.Rectangle GetBounds()
    {
        int x = 0;
        int y = 0;
        int width = this.currentBitmap.Width;
        System.Drawing.Rectangle result = new System.Drawing.Rectangle(x, y, width, this.currentBitmap.Height);
        return result;
    }

    public void SaveAs(string path, ImageKind2 kind)
    {
        // File.Create replaces any existing file at the path. The file is closed when Save7
        // returns or throws.
        using (System.IO.Stream stream = System.IO.File.Create(path))
        {
            this.Save7(stream, kind);
        }
    }

    public void Save7(System.IO.Stream stream, ImageKind2 kind)
    {
        // Each supported kind routes to its own writer. TIFF is written with LZW compression and
        // JPEG with quality 80. Any other kind, including Gif, Emf, Wmf and None, throws
        // InvalidOperationException.
        switch (kind)
        {
        case ImageKind2.Tiff:
            this.SaveWithCodec(stream, CodecInfo.CompressionLZW);
            return;
        case ImageKind2.Png:
            this.SavePng(stream);
            return;
        case ImageKind2.Jpeg:
            this.SaveJpeg(stream, 80);
            return;
        case ImageKind2.Bmp:
            this.SaveBmp(stream);
            return;
        default:
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581243531));
        }
    }

    public void SaveJpeg(System.IO.Stream stream, int quality)
    {
        this.EnsureRaster();
        // This replaces currentBitmap with a 24bpp copy for good, so the alpha channel is dropped.
        // Later calls on this instance see the converted bitmap.
        if ((int)this.currentBitmap.PixelFormat == 8207)
        {
            this.ConvertToRgb();
        }
        ManagedImage.WriteJpeg(this.currentBitmap, stream, quality);
    }

    public void SavePng(System.IO.Stream stream)
    {
        this.EnsureRaster();
        // When DetectPlatform returns 0, the encoder output is written directly. On any other
        // platform, the PNG is first encoded into memory so that InsertPhysChunk can rewrite its
        // chunk sequence with a chunk built from this image's dpi.
        if (Environment2.DetectPlatform() == 0)
        {
            ManagedImage.WritePng(this.currentBitmap, stream);
        }
        else
        {
            System.IO.Stream buffer = new System.IO.MemoryStream();
            ManagedImage.WritePng(this.currentBitmap, buffer);
            ManagedImage.InsertPhysChunk(buffer, stream, this.GetDpiX(), this.GetDpiY());
        }
    }

    public void SaveBmp(System.IO.Stream stream)
    {
        this.EnsureRaster();
        ManagedImage.WriteBmp(this.currentBitmap, stream);
    }

    public void SaveWithCodec(System.IO.Stream stream, CodecInfo codec)
    {
        this.EnsureRaster();
        ImageSaver2 saver = new ImageSaver2();
        // The saver is disposed whether SaveImage succeeds or throws.
        try
        {
            saver.SaveImage(this.currentBitmap, stream, codec, false);
        }
        finally
        {
            if (saver != null)
            {
                saver.Dispose();
            }
        }
    }

    private static void WriteJpeg(System.Drawing.Image image, System.IO.Stream stream, int quality)
    {
        System.Drawing.Imaging.ImageCodecInfo encoder = ImageCodecLookup.FindEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
        System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters();
        // The requested quality goes in as a single encoder parameter. SaveJpeg passes the
        // caller's value, while Save7 and WriteImage always pass 80.
        encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
        try
        {
            image.Save(stream, encoder, encoderParameters);
        }
        catch (System.Runtime.InteropServices.ExternalException)
        {
            // After GDI+ reports an ExternalException, the stream is rewound to offset 0. The
            // image is then saved again from a fresh Bitmap copy, with the same encoder and
            // quality.
            stream.Position = 0L;
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image))
            {
                bitmap.Save(stream, encoder, encoderParameters);
            }
        }
    }

    private static void WritePng(System.Drawing.Image image, System.IO.Stream stream)
    {
        image.Save(stream, ImageCodecLookup.FindEncoder(System.Drawing.Imaging.ImageFormat.Png), null);
    }

    private static void WriteBmp(System.Drawing.Image image, System.IO.Stream stream)
    {
        image.Save(stream, ImageCodecLookup.FindEncoder(System.Drawing.Imaging.ImageFormat.Bmp), null);
    }

    private void EnsureRaster()
    {
        if (this.isVector)
        {
            // CopyBitmap gives a raster copy at 96 dpi. The old bitmap is then disposed, and the
            // flag is cleared so later saves and GetDpi calls treat the image as an ordinary
            // raster.
            System.Drawing.Bitmap bitmap = ManagedImage.CopyBitmap(this.currentBitmap);
            bitmap.SetResolution(96f, 96f);
            this.currentBitmap.Dispose();
            this.currentBitmap = bitmap;
            this.isVector = false;
        }
    }

    public static byte[] ReturnBytes(byte[] data)
    {
        // Returns the very same array reference, so changes through either reference are visible
        // through both.
        byte[] result = data;
        return result;
    }

    public static System.IO.Stream FixBmpOrientation(System.IO.Stream stream)
    {
        // When DetectPlatform returns 0, the stream is handed back untouched. Empty or null
        // streams are returned the same way.
        if (Environment2.DetectPlatform() == 0)
        {
            return stream;
        }
        if (stream == null || stream.Length == 0L)
        {
            return stream;
        }
        // A 30-byte header is peeked at, and the position is restored so that both the early
        // returns and Image.FromStream start where the caller left the stream.
        long position = stream.Position;
        byte[] header = new byte[30];
        stream.Read(header, 0, 30);
        stream.Position = position;
        // A file that does not start with the BMP signature bytes 'B' and 'M' is returned
        // unchanged.
        if (header.Length == 0 || header[0] != 66 || header[1] != 77)
        {
            return stream;
        }
        // Per the BMP layout, offset 10 holds the pixel-data offset (only its low 16 bits are read
        // here) and offset 14 holds the info-header size. A size of 12 marks the short core
        // header, whose bit-count field lies at offset 24 instead of 28.
        uint pixelOffset = System.BitConverter.ToUInt16(header, 10);
        bool isCoreHeader = System.BitConverter.ToUInt32(header, 14) == 12u;
        // Only 16-bit-per-pixel bitmaps are rewritten. Every other depth falls through to the
        // final return of the original stream.
        if (System.BitConverter.ToUInt16(header, isCoreHeader ? 24 : 28) == 16)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
            {
                using (System.Drawing.Image copy = (System.Drawing.Image)image.Clone())
                {
                    using (System.Drawing.Graphics graphics = ImageUtilities.CreateGraphics(copy))
                    {
                        // The decoded image is flipped vertically and then drawn over the
                        // unflipped clone. The draw offsets depend on the pixel-data offset, and
                        // any offset not listed here leaves the clone as decoded. Either way, the
                        // clone is re-encoded as BMP into a TempFileStream that replaces the
                        // input.
                        image.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
                        switch (pixelOffset)
                        {
                        case 54u:
                            graphics.DrawImage(image, new System.Drawing.Point(-(image.Width - 6), -1));
                            graphics.DrawImage(image, new System.Drawing.Point(6, 0));
                            break;
                        case 70u:
                            graphics.DrawImage(image, new System.Drawing.Point(image.Width - 8, 1));
                            graphics.DrawImage(image, new System.Drawing.Point(-8, 0));
                            break;
                        case 66u:
                            graphics.DrawImage(image, System.Drawing.Point.Empty);
                            break;
                        }
                        TempFileStream result = new TempFileStream();
                        ManagedImage.WriteBmp(copy, result);
                        return result;
                    }
                }
            }
        }
        return stream;
    }

    public ColorValue9[] GetPalette()
    {
        // Copies each palette entry into a ColorValue9. A bitmap with no palette gives an empty
        // array.
        System.Drawing.Color[] entries = this.currentBitmap.Palette.Entries;
        ColorValue9[] array = new ColorValue9[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            array[i] = ColorValue9.FromDrawingColor(entries[i]);
        }
        return array;
    }

    public StreamData ToPixelData(bool binarize, bool alphaAsMask)
    {
        if (binarize)
        {
            // The binarized output is one bit per pixel, gray, and has no alpha plane, whatever
            // the source format.
            BitmapBinarizer binarizer = new BitmapBinarizer();
            return new StreamData(binarizer.ToBytes(this.currentBitmap), null, false, PixelCategory.GRAY, 1);
        }
        System.Drawing.Imaging.BitmapData bitmapData = null;
        try
        {
            System.Drawing.Imaging.PixelFormat pixelFormat = ManagedImage.NormalizePixelFormat(this.currentBitmap.PixelFormat);
            // LockBits is asked for the normalized format, so GDI+ converts on the fly. For
            // example, a 565 bitmap is read as 24bpp RGB, and the readers only ever see the
            // formats they accept.
            bitmapData = this.currentBitmap.LockBits(new System.Drawing.Rectangle(0, 0, this.currentBitmap.Width, this.currentBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, pixelFormat);
            switch (ManagedImage.GetCategory(pixelFormat))
            {
            case PixelCategory.RGB:
                return ManagedImage.ReadRgbData(bitmapData, alphaAsMask);
            case PixelCategory.COLORSPACE:
            {
                // The lowest bit of the palette flags is GDI+'s marker that palette entries carry
                // alpha.
                bool hasAlpha = (this.currentBitmap.Palette.Flags & 1) == 1;
                return ManagedImage.ReadIndexedData(bitmapData, hasAlpha);
            }
            case PixelCategory.GRAY:
                throw new System.InvalidOperationException(StringDecoder2.GetString(1581243555));
            }
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244240));
        }
        finally
        {
            if (bitmapData != null)
            {
                // Unlocking happens in finally, so a throwing reader still leaves the bitmap
                // lockable for later calls such as ReplaceTransparentColor.
                this.currentBitmap.UnlockBits(bitmapData);
            }
        }
    }

    private static System.Drawing.Imaging.PixelFormat NormalizePixelFormat(System.Drawing.Imaging.PixelFormat pixelFormat)
    {
        // Maps each format to one that ReadRgbData or ReadIndexedData can walk. 16-bit, 48-bit and
        // 16-bit gray become 24bpp RGB. The formats the readers handle pass through. Everything
        // else, such as 64-bit or 1555 ARGB, becomes 32bpp ARGB.
        switch (pixelFormat)
        {
        case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
        case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
        case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
            return System.Drawing.Imaging.PixelFormat.Format24bppRgb;
        case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
        case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
        case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
        case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
        case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
            return pixelFormat;
        default:
            return System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        }
    }

    private static PixelCategory GetCategory(System.Drawing.Imaging.PixelFormat pixelFormat)
    {
        // Sorts formats into RGB, indexed (COLORSPACE) or 16-bit gray. Any other value, including
        // formats 64-bit aside that are not listed, throws InvalidOperationException. This matters
        // for callers that pass an unnormalized format: the size constructor,
        // ReplaceTransparentColor and CopyBitmap.
        switch (pixelFormat)
        {
        case System.Drawing.Imaging.PixelFormat.Format16bppRgb555:
        case System.Drawing.Imaging.PixelFormat.Format16bppRgb565:
        case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format16bppArgb1555:
        case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
        case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
        case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
        case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
        case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
            return PixelCategory.RGB;
        case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
        case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
        case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
            return PixelCategory.COLORSPACE;
        case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
            return PixelCategory.GRAY;
        }
        throw new System.InvalidOperationException(StringDecoder2.GetString(1581244277));
    }

    private static StreamData ReadRgbData(System.Drawing.Imaging.BitmapData bitmapData, bool alphaAsMask)
    {
        System.Drawing.Imaging.PixelFormat pixelFormat = bitmapData.PixelFormat;
        // Only these four layouts are walked. Normalization in ToPixelData is what guarantees one
        // of them.
        if (pixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb && pixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppRgb && pixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb && pixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244185));
        }
        // A negative stride marks bottom-up rows. These are refused rather than walked, so output
        // rows are always top-down.
        if (bitmapData.Stride < 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244215));
        }
        // RGB takes three bytes per pixel. The alpha plane takes one byte per pixel only for
        // formats with the Alpha flag. For example, a 4x2 ARGB image gives a 24-byte RGB array and
        // an 8-byte alpha array, while 32bpp RGB gets an empty alpha array.
        byte[] rgb = new byte[bitmapData.Width * bitmapData.Height * 3];
        bool hasAlpha = (bitmapData.PixelFormat & System.Drawing.Imaging.PixelFormat.Alpha) != 0;
        byte[] alpha = new byte[hasAlpha ? (bitmapData.Width * bitmapData.Height) : 0];
        int rgbIndex = 0;
        bool hasTransparency = false;
        bool hasColor = false;
        int alphaIndex = 0;
        byte[] row = new byte[bitmapData.Stride];
        long rowAddress = bitmapData.Scan0.ToInt64();
        // 32bpp RGB stores a fourth unused byte per pixel that must be stepped over. 24bpp needs
        // no skip, because the row padding at the end of the stride is never read.
        bool hasPadding = bitmapData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb;
        for (int i = 0; i < bitmapData.Height; i++)
        {
            System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(rowAddress), row, 0, row.Length);
            int offset = 0;
            for (int j = 0; j < bitmapData.Width; j++)
            {
                // GDI+ stores each pixel as blue, green, red (then alpha), and the output is
                // reordered to red, green, blue.
                byte blue = row[offset++];
                byte green = row[offset++];
                byte red = row[offset++];
                rgb[rgbIndex + 2] = blue;
                rgb[rgbIndex + 1] = green;
                rgb[rgbIndex] = red;
                rgbIndex += 3;
                // Records whether any pixel is not pure black. The mask conversion below only
                // applies to fully black images.
                if (blue > 0 || green > 0 || red > 0)
                {
                    hasColor = true;
                }
                if (hasAlpha)
                {
                    byte alphaValue = row[offset++];
                    if (alphaValue < 255)
                    {
                        hasTransparency = true;
                    }
                    alpha[alphaIndex++] = alphaValue;
                }
                else if (hasPadding)
                {
                    offset++;
                }
            }
            rowAddress += bitmapData.Stride;
        }
        // An all-black image with some transparency is turned into a gray mask, using 255 minus
        // alpha (the XOR) as the level. For example, alpha 0 gives 255, 200 gives 55, and 255
        // gives 0. The alpha plane is then swapped for UtilityHelpers.PayloadBytes, and the result
        // reports no transparency.
        if (alphaAsMask && hasTransparency && !hasColor)
        {
            for (int k = 0; k < alpha.Length; k++)
            {
                byte gray = (byte)(alpha[k] ^ 255);
                rgb[k * 3] = (rgb[k * 3 + 1] = (rgb[k * 3 + 2] = gray));
            }
            alpha = UtilityHelpers.PayloadBytes;
            hasTransparency = false;
        }
        return new StreamData(rgb, alpha, hasTransparency, PixelCategory.RGB, 8);
    }

    private static StreamData ReadIndexedData(System.Drawing.Imaging.BitmapData bitmapData, bool hasAlpha)
    {
        // Sets 1, 4 or 8 bits per pixel from the indexed format. Any other format gives 0 and
        // throws.
        int bitsPerPixel = ((bitmapData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed) ? 1 : ((bitmapData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed) ? 4 : ((bitmapData.PixelFormat != System.Drawing.Imaging.PixelFormat.Format8bppIndexed) ? 0 : 8)));
        if (bitsPerPixel == 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244185));
        }
        if (bitmapData.Stride < 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244215));
        }
        // Counts packed bytes per row, rounded up. For example, width 10 at 4bpp is 5 bytes, and
        // width 10 at 1bpp is 1.25, which becomes 2.
        int rowLength = (int)System.Math.Ceiling((double)((float)bitmapData.Width * (float)bitsPerPixel / 8f));
        byte[] data = new byte[rowLength * bitmapData.Height];
        byte[] alpha = new byte[hasAlpha ? (bitmapData.Width * bitmapData.Height) : 0];
        int dataIndex = 0;
        long rowAddress = bitmapData.Scan0.ToInt64();
        for (int i = 0; i < bitmapData.Height; i++)
        {
            // Only the packed bytes of each row are copied and the stride padding is skipped. The
            // rows therefore lie back to back in the output.
            System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(rowAddress), data, dataIndex, rowLength);
            dataIndex += rowLength;
            rowAddress += bitmapData.Stride;
        }
        return new StreamData(data, alpha, false, PixelCategory.COLORSPACE, bitsPerPixel);
    }

    public static System.Drawing.Image LoadImage(System.IO.Stream stream)
    {
        // The caller owns the returned Image and must dispose it.
        System.Drawing.Image result = System.Drawing.Image.FromStream(stream);
        return result;
    }

    /// <summary>
    /// Metafiles are re-recorded. JPEG sources are saved as JPEG, and all others as PNG. A CMYK
    /// JPEG is saved from a copy and the other wrappers' bitmaps are cleared, so the caller's image
    /// is never disposed here.
    /// </summary>
    public static void WriteImage(System.Drawing.Image image, System.IO.Stream stream)
    {
        switch (ManagedImage.ToImageKind(image.RawFormat))
        {
        case ImageKind2.Emf:
        case ImageKind2.Wmf:
        {
            // Emf and Wmf raw formats only come from Metafile instances, which makes this cast
            // hold.
            ManagedImage.WriteMetafile((System.Drawing.Imaging.Metafile)image, stream);
            return;
        }
        case ImageKind2.Jpeg:
        {
            // This branch handles the same raw 8207 format that SaveJpeg would otherwise convert
            // in place. Working on a copy keeps the caller's bitmap unchanged.
            if ((int)image.PixelFormat == 8207)
            {
                using (ManagedImage copy = new ManagedImage(new System.Drawing.Bitmap(image)))
                {
                    // The copy is given the source's resolution, so the written JPEG keeps the
                    // original dpi.
                    copy.currentBitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    copy.SaveJpeg(stream, 80);
                }
                return;
            }
            // The private constructor leaves isVector false, so EnsureRaster does nothing. The
            // 8207 case was handled above, so SaveJpeg encodes the caller's bitmap without
            // swapping it.
            ManagedImage jpegImage = new ManagedImage(image as System.Drawing.Bitmap);
            jpegImage.SaveJpeg(stream, 80);
            jpegImage.currentBitmap = null;
            return;
        }
        default:
        {
            // Non-JPEG raster kinds, such as Gif, Bmp, Tiff or None, are all written as PNG. As in
            // the JPEG branch, the wrapper never replaces the borrowed bitmap.
            ManagedImage pngImage = new ManagedImage(image as System.Drawing.Bitmap);
            pngImage.SavePng(stream);
            pngImage.currentBitmap = null;
            return;
        }
        }
    }

    private static void WriteMetafile(System.Drawing.Imaging.Metafile metafile, System.IO.Stream stream)
    {
        // The 1x1 canvas only supplies a reference device context. It gets the metafile's
        // resolution so that the new recording uses matching units.
        using (ManagedImage canvas = new ManagedImage(1, 1))
        {
            canvas.GetBitmap().SetResolution(metafile.HorizontalResolution, metafile.VerticalResolution);
            using (System.Drawing.Graphics graphics = ImageUtilities.CreateGraphics(canvas.GetBitmap()))
            {
                System.IntPtr hdc = graphics.GetHdc();
                try
                {
                    // The new Metafile records into the output stream. Drawing the source at its
                    // header bounds replays it into that recording.
                    System.Drawing.Imaging.Metafile output = new System.Drawing.Imaging.Metafile(stream, hdc, System.Drawing.Imaging.EmfType.EmfPlusDual);
                    try
                    {
                        using (System.Drawing.Graphics outputGraphics = ImageUtilities.CreateGraphics(output))
                        {
                            outputGraphics.DrawImageUnscaled(metafile, metafile.GetMetafileHeader().Bounds);
                        }
                        stream.Flush();
                    }
                    finally
                    {
                        if (output != null)
                        {
                            output.Dispose();
                        }
                    }
                }
                finally
                {
                    // The HDC is released in finally, because GDI+ does not allow drawing on that
                    // Graphics while the handle is held.
                    graphics.ReleaseHdc(hdc);
                }
            }
        }
    }

    private static void InsertPhysChunk(System.IO.Stream source, System.IO.Stream target, double dpiX, double dpiY)
    {
        // The source is rewound because WritePng left it at its end. The PNG signature's 8 bytes
        // are then copied before any chunk.
        source.Position = 0L;
        BinaryPacker packer;
        ReaderAdapter reader = new ReaderAdapter(source);
        packer = new BinaryPacker(target);

        byte[] signature = reader.ReadBytes(8);
        packer.WriteBytes(signature, 0, 8);
        bool physWritten = false;
        byte[] physChunk = CreatePhysChunk(dpiX, dpiY);
        CrcCalculator2 crcCalculator = new CrcCalculator2();
        int physCrc = crcCalculator.ComputeCrc(physChunk);

        string chunkType;
        // Each chunk is read as a big-endian length, 4 type bytes, the data and a 4-byte CRC, and
        // written back unchanged. The extra chunk is inserted, with its CRC, just before the first
        // chunk of one encoded type, unless a chunk of the other compared type was met earlier.
        // Copying stops after the chunk whose type matches the loop condition.
        do
        {
            uint length = reader.ReadBigEndianUInt32();
            byte[] typeBytes = reader.ReadBytes(4);
            byte[] chunkData = reader.ReadBytes((int)length);
            uint chunkCrc = reader.ReadBigEndianUInt32();
            chunkType = System.Text.Encoding.ASCII.GetString(typeBytes);
            if (chunkType == StringDecoder2.GetString(1580218122))
            {
                physWritten = true;
            }
            if (chunkType == StringDecoder2.GetString(1581244403) && !physWritten)
            {
                packer.WriteUInt32(9u);
                packer.WriteBytes(physChunk, 0, physChunk.Length);
                packer.WriteInt32(physCrc);
                physWritten = true;
            }
            packer.WriteUInt32(length);
            packer.WriteBytes(typeBytes, 0, 4);
            packer.WriteBytes(chunkData, 0, (int)length);
            packer.WriteUInt32(chunkCrc);
        }
        while (!(chunkType == StringDecoder2.GetString(1580237211)));
        packer.Flush();
    }

    private void ConvertToRgb()
    {
        // Redraws the whole image into a 24bpp bitmap of the same size and dpi, which drops any
        // alpha channel.
        ManagedImage converted = new ManagedImage(this.GetWidth(), this.GetHeight(), this.GetDpiX(), this.GetDpiY(), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        System.Drawing.Rectangle rectangle = this.GetBounds();
        this.DrawInto(rectangle, converted, rectangle);
        this.currentBitmap.Dispose();
        this.currentBitmap = converted.currentBitmap;
        // The new bitmap is taken over and the helper's field is cleared, so the helper no longer
        // refers to the bitmap this instance now owns.
        converted.currentBitmap = null;
    }

    public void ApplyColorMatrix()
    {
        System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
        try
        {
            imageAttributes.SetColorMatrix(GetColorMatrix());
            // Redraw disposes the old bitmap and returns a new one with the same size and
            // resolution. That new bitmap replaces currentBitmap.
            System.Drawing.Bitmap bitmap = ManagedImage.Redraw(this.currentBitmap, imageAttributes);
            this.currentBitmap = bitmap;
        }
        finally
        {
            ((System.IDisposable)imageAttributes)?.Dispose();
        }
    }

    /// <summary>
    /// Builds a 32bpp ARGB mask of the same size. Pixels whose colour is inside the range become
    /// fully transparent, and every other pixel becomes opaque black. The original bitmap is
    /// disposed and replaced by the mask.
    /// </summary>
    public void ApplyPixelFilter(ColorRange range)
    {
        System.Drawing.Color transparent = System.Drawing.Color.FromArgb(0, 0, 0, 0);
        System.Drawing.Color black = System.Drawing.Color.Black;
        ManagedImage filtered = new ManagedImage(this.GetWidth(), this.GetHeight(), this.GetDpiX(), this.GetDpiY(), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        for (int i = 0; i < this.currentBitmap.Width; i++)
        {
            for (int j = 0; j < this.currentBitmap.Height; j++)
            {
                ColorValue9 color = ColorValue9.FromDrawingColor(this.currentBitmap.GetPixel(i, j));
                filtered.currentBitmap.SetPixel(i, j, range.Contains(color) ? transparent : black);
            }
        }
        this.currentBitmap.Dispose();
        this.currentBitmap = filtered.currentBitmap;
        filtered.currentBitmap = null;
    }

    public void Transform(ClampedPair settings)
    {
        // The image is left unchanged whenever ImageUtilities.IsWithinPixelLimit returns true for
        // its width and height.
        if (ImageUtilities.IsWithinPixelLimit(this.currentBitmap.Width, this.currentBitmap.Height))
        {
            return;
        }
        // For bitonal output, levels are applied before the threshold, so contrast and brightness
        // decide which pixels end up on either side of 0.5. For the other modes, the effect is
        // applied first and the levels afterwards. GetEnd is passed as contrast and GetStart as
        // brightness.
        if (settings.GetToken() == EffectMode.Bitonal)
        {
            System.Drawing.Bitmap adjusted = ManagedImage.ApplyLevels(this.currentBitmap, settings.GetEnd(), settings.GetStart());
            this.currentBitmap = ManagedImage.ApplyEffect(adjusted, settings.GetToken());
            return;
        }

        System.Drawing.Bitmap converted = ManagedImage.ApplyEffect(this.currentBitmap, settings.GetToken());
        this.currentBitmap = ManagedImage.ApplyLevels(converted, settings.GetEnd(), settings.GetStart());
    }

    private static System.Drawing.Bitmap ApplyEffect(System.Drawing.Bitmap source, EffectMode mode)
    {
        switch (mode)
        {
        case EffectMode.Colorspace:
            // No redraw is done here, and the same bitmap object is returned.
            return source;
        case EffectMode.Bitonal:
        {
            using (System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes())
            {
                imageAttributes.SetColorMatrix(GetGrayscaleMatrix());
                // After the grayscale matrix, GDI+ thresholding at 0.5 pushes each colour channel
                // to its minimum or maximum, which gives a two-level image.
                imageAttributes.SetThreshold(0.5f);
                return ManagedImage.Redraw(source, imageAttributes);
            }
        }
        case EffectMode.Grayscale:
        {
            using (System.Drawing.Imaging.ImageAttributes imageAttributes2 = new System.Drawing.Imaging.ImageAttributes())
            {
                imageAttributes2.SetColorMatrix(GetGrayscaleMatrix());
                return ManagedImage.Redraw(source, imageAttributes2);
            }
        }
        default:
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580217550));
        }
    }

    private static System.Drawing.Bitmap ApplyLevels(System.Drawing.Bitmap source, float contrast, float brightness)
    {
        // When both values sit near the middle, the levels matrix would barely change anything. In
        // that case the source object is returned, with no redraw and no dispose.
        if (ClampedPair.IsStartNearHalf(brightness) && ClampedPair.IsEndNearHalf(contrast))
        {
            return source;
        }
        using (System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes())
        {
            imageAttributes.SetColorMatrix(ManagedImage.CreateLevelsMatrix(contrast, brightness));
            return ManagedImage.Redraw(source, imageAttributes);
        }
    }

    private static System.Drawing.Bitmap Redraw(System.Drawing.Bitmap source, System.Drawing.Imaging.ImageAttributes attributes)
    {
        // The new bitmap uses the default 32bpp ARGB format with the source's size and dpi. The
        // source is disposed afterwards, so callers must not touch their input again.
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source.Width, source.Height);
        bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);
        using (System.Drawing.Graphics graphics = ImageUtilities.CreateGraphics(bitmap))
        {
            graphics.DrawImage(source, new System.Drawing.Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
        }
        source.Dispose();
        return bitmap;
    }

    private static System.Drawing.Imaging.ColorMatrix CreateLevelsMatrix(float contrast, float brightness)
    {
        // The contrast value is mapped to a gain. Below 0.5 the gain is linear: 0 gives 0, 0.25
        // gives 0.5, and 0.5 gives 1. Between 0.5 and 0.99 it grows along a tangent, so 0.75 gives
        // 1.1 × tan(π/4) + 1 = 2.1. Above 0.99, or wherever the tangent exceeds the cap, the gain
        // is 500.
        float scale;
        if (contrast < 0.5f)
        {
            scale = 2f * contrast;
        }
        else if (contrast > 0.99f)
        {
            scale = 500f;
        }
        else
        {
            scale = System.Math.Min((float)(1.1f * (float)System.Math.Tan(System.Math.PI * (double)(contrast - 0.5f)) + 1f), 500f);
        }
        // The offset makes brightness 0.5 neutral at gain 1: 1 × (0.5 − 1) + 0.5 = 0. With gain
        // 2.1 and brightness 0.5, the offset is −0.55. Brightness 1 always gives an offset of 1,
        // whatever the gain.
        float offset = scale * (brightness - 1f) + brightness;
        // GDI+ multiplies the row vector (r, g, b, a, 1) by this matrix. The diagonal scales red,
        // green and blue by the gain, the last row adds the offset in 0–1 units, and alpha passes
        // through unchanged.
        System.Drawing.Imaging.ColorMatrix newColorMatrix = new System.Drawing.Imaging.ColorMatrix(new float[][]
        {
            new float[]
            {
                scale,
                0f,
                0f,
                0f,
                0f
            },

            new float[]
            {
                0,
                scale,
                0,
                0,
                0
            },

            new float[]
            {
                0,
                0,
                scale,
                0,
                0
            },

            new float[]
            {
                0,
                0,
                0,
                1,
                0
            },

            new float[]
            {
                offset,
                offset,
                offset,
                0,
                1
            }

        });
        return newColorMatrix;
    }

    public static ImageKind2 ToImageKind(System.Drawing.Imaging.ImageFormat format)
    {
        // Formats are compared by their GDI+ identifiers. Bitmaps created in memory report
        // MemoryBmp, which is not listed, so they map to None, as do Icon and Exif.
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
        {
            return ImageKind2.Jpeg;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
        {
            return ImageKind2.Png;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Emf))
        {
            return ImageKind2.Emf;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
        {
            return ImageKind2.Wmf;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
        {
            return ImageKind2.Bmp;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif))
        {
            return ImageKind2.Gif;
        }
        if (format.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
        {
            return ImageKind2.Tiff;
        }
        return ImageKind2.None;
    }

    internal void ReplaceTransparentColor(ColorValue9 color)
    {
        // Returns without change for formats without alpha, and when the StreamData from
        // ToPixelData does not report IsCompressed. That call locks and unlocks the bitmap itself,
        // so it has to finish before the LockBits below.
        if (!System.Drawing.Image.IsAlphaPixelFormat(this.GetBitmap().PixelFormat) || !this.ToPixelData(false, false).IsCompressed())
        {
            return;
        }
        System.Drawing.Imaging.BitmapData bitmapData = null;
        try
        {
            byte red = (byte)color.GetRed();
            byte green = (byte)color.GetGreen();
            byte blue = (byte)color.GetBlue();
            bitmapData = this.currentBitmap.LockBits(new System.Drawing.Rectangle(0, 0, this.currentBitmap.Width, this.currentBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, this.currentBitmap.PixelFormat);
            if (ManagedImage.GetCategory(this.currentBitmap.PixelFormat) == PixelCategory.RGB)
            {
                byte[] row = new byte[bitmapData.Stride];
                long rowAddress = bitmapData.Scan0.ToInt64();
                for (int i = 0; i < bitmapData.Height; i++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(rowAddress), row, 0, row.Length);
                    int offset = 0;
                    for (int j = 0; j < bitmapData.Width; j++)
                    {
                        byte pixelBlue = row[offset++];
                        byte pixelGreen = row[offset++];
                        byte pixelRed = row[offset++];
                        // The offset has already moved past the alpha byte, so offset−2, −3 and −4
                        // address red, green and blue. Only pixels with alpha 0 get the new
                        // colour, and they stay fully transparent.
                        if (row[offset++] == 0)
                        {
                            if (pixelRed != red)
                            {
                                row[offset - 2] = red;
                            }
                            if (pixelGreen != green)
                            {
                                row[offset - 3] = green;
                            }
                            if (pixelBlue != blue)
                            {
                                row[offset - 4] = blue;
                            }
                        }
                    }
                    // The edited row is written back into the locked bitmap. Because the lock is
                    // ReadWrite, the change persists after UnlockBits.
                    System.Runtime.InteropServices.Marshal.Copy(row, 0, new System.IntPtr(rowAddress), row.Length);
                    rowAddress += (long)bitmapData.Stride;
                }
            }
        }
        finally
        {
            if (bitmapData != null)
            {
                this.currentBitmap.UnlockBits(bitmapData);
            }
        }
    }

    internal void AnalyzeAlpha(int threshold, out bool hasTransparent, out bool hasOpaque)
    {
        System.Drawing.Imaging.BitmapData bitmapData = null;
        try
        {
            System.Drawing.Imaging.PixelFormat pixelFormat = this.currentBitmap.PixelFormat;
            // Only 32bpp ARGB and PARGB are scanned. Every other format is reported as fully
            // opaque with no transparency.
            if (pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb || pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                bitmapData = this.currentBitmap.LockBits(new System.Drawing.Rectangle(0, 0, this.currentBitmap.Width, this.currentBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, this.currentBitmap.PixelFormat);
                ManagedImage.ScanAlpha(bitmapData, threshold, out hasTransparent, out hasOpaque);
            }
            else
            {
                hasTransparent = false;
                hasOpaque = true;
            }
        }
        finally
        {
            if (bitmapData != null)
            {
                this.currentBitmap.UnlockBits(bitmapData);
            }
        }
    }

    private static void ScanAlpha(System.Drawing.Imaging.BitmapData bitmapData, int threshold, out bool hasTransparent, out bool hasOpaque)
    {
        hasTransparent = false;
        hasOpaque = true;
        if (bitmapData.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb && bitmapData.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
        {
            return;
        }
        if (bitmapData.Stride < 0)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581244215));
        }
        byte[] row = new byte[bitmapData.Stride];
        long rowAddress = bitmapData.Scan0.ToInt64();
        for (int i = 0; i < bitmapData.Height; i++)
        {
            System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(rowAddress), row, 0, row.Length);
            // Since a 32bpp row has no padding, stride divided by 4 equals the width. Byte 3 of
            // each group is alpha. The break only ends the current row, and the outer loop
            // continues with the remaining rows.
            for (int j = 0; j < row.Length / 4; j++)
            {
                if ((row[j * 4 + 3] & 255) < threshold)
                {
                    hasTransparent = true;
                    break;
                }
            }
            rowAddress += (long)bitmapData.Stride;
        }
        // If any pixel fell below the threshold, hasOpaque is cleared. The second pass then sets
        // it again if any pixel reaches the threshold. For example, with threshold 128, alphas of
        // 0 and 255 give both flags true, while all-zero alpha gives transparent only. A threshold
        // of 0 or less gives opaque only.
        if (hasTransparent)
        {
            hasOpaque = false;
        }
        rowAddress = bitmapData.Scan0.ToInt64();
        for (int k = 0; k < bitmapData.Height; k++)
        {
            System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(rowAddress), row, 0, row.Length);
            for (int l = 0; l < row.Length / 4; l++)
            {
                if ((row[l * 4 + 3] & 255) >= threshold)
                {
                    hasOpaque = true;
                    return;
                }
            }
            rowAddress += (long)bitmapData.Stride;
        }
    }

    private static System.Drawing.Bitmap CopyBitmap(System.Drawing.Bitmap source)
    {
        // Non-RGB sources are copied through the Bitmap(Image) constructor. RGB formats are copied
        // row by row, byte for byte, in the same format. Neither path copies the resolution, which
        // EnsureRaster sets afterwards.
        if (ManagedImage.GetCategory(source.PixelFormat) != PixelCategory.RGB)
        {
            return new System.Drawing.Bitmap(source);
        }
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source.Width, source.Height, source.PixelFormat);
        System.Drawing.Imaging.BitmapData sourceData = null;
        System.Drawing.Imaging.BitmapData targetData = null;
        try
        {
            sourceData = source.LockBits(new System.Drawing.Rectangle(0, 0, source.Width, source.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, source.PixelFormat);
            targetData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            // Both bitmaps share width and format, so the source stride also fits the target. Each
            // row goes through a managed buffer, because Marshal.Copy cannot copy between two
            // unmanaged pointers.
            int stride = sourceData.Stride;
            long sourceAddress = sourceData.Scan0.ToInt64();
            long targetAddress = targetData.Scan0.ToInt64();
            byte[] row = new byte[sourceData.Stride];
            for (int i = 0; i < sourceData.Height; i++)
            {
                System.Runtime.InteropServices.Marshal.Copy(new System.IntPtr(sourceAddress), row, 0, stride);
                System.Runtime.InteropServices.Marshal.Copy(row, 0, new System.IntPtr(targetAddress), stride);
                sourceAddress += (long)stride;
                targetAddress += (long)stride;
            }
        }
        finally
        {
            if (sourceData != null)
            {
                source.UnlockBits(sourceData);
            }
            if (targetData != null)
            {
                bitmap.UnlockBits(targetData);
            }
        }
        return bitmap;
    }
}
