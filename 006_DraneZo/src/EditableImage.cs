/*
 * Holds one image placed on a page, with location, size, crop, colour and format settings, and
 * keeps its data in up to three linked forms: a byte cache, a stream it owns, and a decoded Image.
 * Each form is filled on demand from another, since GetBytes reads the stream or encodes the Image
 * and GetImage decodes those bytes. ReplaceStream disposes whichever stream it displaces, and
 * ShallowCopy drops the stream from copies. Transform passes raster kinds through, sends EMF and
 * WMF to vector handling and swaps unknown data for a CloneEmpty copy, while ApplyEffect builds a
 * new PNG-backed image masked by a painted fill.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Represents a static image resource on a document page.
/// </summary>
internal sealed partial class EditableImage : Node5
{
    /// <summary>
    /// Byte cache that GetBytes checks first, so once filled it wins over rawStream and myImage
    /// until SetStream or ReleaseResources clears it.
    /// </summary>
    private byte[] image;

    /// <summary>
    /// Owned stream: ReplaceStream and ReleaseResources dispose it, and ShallowCopy clears it in
    /// copies so they don't dispose the original's stream.
    /// </summary>
    private Stream rawStream;

    private CropMargins imageOptions;

    private ElementKey attributes;

    private ColorRange context;

    private ImageCompression outputFormat;

    private Image myImage;

    /// <summary>
    /// Format forced when GetBytes encodes myImage; null lets GetBytes choose between PNG and JPEG.
    /// </summary>
    private ImageFormat myImgFormat;

    private BitBltRopCode encodingInfo;

    private string label;

    /// <summary>
    /// The chained constructor may keep the stream FixBmpOrientation returns and dispose
    /// rawImgStream, which is why the rewind acts on rawStream; that kept stream must be seekable.
    /// </summary>
    public EditableImage(PointF location, SizeF size, Stream rawImgStream)
      : this(location, size, rawImgStream, (CropMargins)null)
    {
        if (rawImgStream == null)
            return;
        rawStream.Position = 0L;
        SetEncodingInfo(BitBltRopCode.SrcCopy);
    }

    private PointF imgLocation = PointF.Empty;

    private SizeF imgSize = SizeF.Empty;

    public EditableImage(PointF location, SizeF size)
    {
        this.imgLocation = location;
        this.imgSize = size;
        imageOptions = (CropMargins)null;
    }

    public EditableImage(
      PointF location,
      SizeF size,
      byte[] rawImgStreamBytes,
      CropMargins options,
      ColorRange colorRange)
      : this(location, size, rawImgStreamBytes, options)
    {
        context = colorRange;
    }

    public EditableImage(
      PointF location,
      SizeF size,
      Image rawImage,
      CropMargins options,
      ColorRange colorRange)
      : this(location, size, rawImage, options)
    {
        context = colorRange;
    }

    public EditableImage(
      PointF location,
      SizeF size,
      Stream rawImgStream,
      CropMargins options,
      ColorRange colorRange)
      : this(location, size, rawImgStream, options)
    {
        context = colorRange;
    }

    /// <summary>
    /// If ReturnBytes gives null, neither the cache nor the stream is set; otherwise the bytes also
    /// back a MemoryStream so GetStream returns data.
    /// </summary>
    public EditableImage(
      PointF location,
      SizeF size,
      byte[] rawImgStreamBytes,
      CropMargins options)
    {
        imgLocation = location;
        imgSize = size;
        imageOptions = options;
        image = ManagedImage.ReturnBytes(rawImgStreamBytes);
        if (image == null)
            return;
        ReplaceStream(new MemoryStream(image));
    }

    /// <summary>
    /// The Image is kept as given; bytes are encoded from it only on the first GetBytes call, and
    /// no stream is created.
    /// </summary>
    public EditableImage(PointF location, SizeF size, Image rawImage, CropMargins options)
    {
        imgLocation = location;
        imgSize = size;
        imageOptions = options;
        myImage = rawImage;
    }

    /// <summary>
    /// When FixBmpOrientation returns a different stream, the caller's stream is disposed here and
    /// only the returned one is kept and owned.
    /// </summary>
    public EditableImage(PointF location, SizeF size, Stream rawImgStream, CropMargins options)
    {
        imgLocation = location;
        imgSize = size;
        imageOptions = options;
        rawStream = ManagedImage.FixBmpOrientation(rawImgStream);
        if (!object.ReferenceEquals(rawStream, rawImgStream))
            rawImgStream.Dispose();
    }

    public PointF GetLocation()
    {
        return this.imgLocation;
    }

    public void SetLocation(PointF location)
    {
        this.imgLocation = location;
    }

    public SizeF GetSize()
    {
        return this.imgSize;
    }

    public void SetSize(SizeF size)
    {
        this.imgSize = size;
    }

    public RectangleF GetBounds()
    {
        return new RectangleF(this.imgLocation, this.imgSize);
    }

    /// <summary>Gets raw image bytes.</summary>
    /// <returns>Image bytes.</returns>
    public byte[] GetBytes()
    {
        if (image == null)
        {
            if (rawStream != null)
            {
                // The position is saved and restored so filling the cache doesn't move the stream
                // for other users of GetStream.
                long position = rawStream.Position;
                long length = rawStream.Length;
                image = new byte[length];
                int offset = 0;
                rawStream.Position = 0L;
                int num1;
                // Reads in chunks until Length bytes are in or Read returns 0; a stream that ends
                // early leaves the rest of the array zero.
                for (; (long)offset < length && (num1 = rawStream.Read(image, offset,
                   (int)Math.Min(length - (long)offset, int.MaxValue))) > 0;
                   offset = offset + num1)
                {
                }

                rawStream.Position = position;
            }
            else if (myImage != null)
            {
                // An explicit format wins; otherwise images with transparency become PNG and all
                // others JPEG. Example: an 8bpp indexed image whose palette has one entry with
                // alpha 128 is saved as PNG.
                ImageFormat imageFormat = GetImageFormat() != null ?
                   GetImageFormat() : CheckIsPng(myImage) ? ImageFormat.Png : ImageFormat.Jpeg;
                MemoryStream memoryStream = new MemoryStream();
                myImage.Save((Stream)memoryStream, imageFormat);
                // ToArray returns only the data written.
                image = memoryStream.ToArray();
                if (imageFormat == ImageFormat.Tiff)
                    CheckIfHasPalette(image, myImage);
            }
        }

        return image;
    }

    /// <summary>Sets the image bytes.</summary>
    /// <param name="rawImage">Image bytes.</param>
    public void SetBytes(byte[] rawImage)
    {
        image = rawImage;
        ReplaceStream(new MemoryStream(image));
    }

    private static bool CheckIsPng(Image srcImage)
    {
        // Indexed formats are judged by their palette, where any entry with alpha below 255 counts
        // as transparency; other formats by whether the pixel format carries alpha.
        if (((int)srcImage.PixelFormat & (int)PixelFormat.Indexed) != 0)
        {
            foreach (Color entry in srcImage.Palette.Entries)
            {
                if (entry.A < byte.MaxValue)
                    return true;
            }

            return false;
        }

        return Image.IsAlphaPixelFormat(srcImage.PixelFormat);
    }

    private static void CheckIfHasPalette(byte[] srcImageBytes, Image srcImage)
    {
        ColorPalette palette = srcImage.Palette;
        // Runs only for a palette starting white then black, and only for data whose first byte is
        // 0x49, the little-endian byte-order mark of a TIFF header.
        if (palette != null && palette.Entries.Length >= 2
           && palette.Entries[0].ToArgb() == Color.White.ToArgb()
           && palette.Entries[1].ToArgb() == Color.Black.ToArgb())
        {
            if (srcImageBytes[0] != (byte)0X49)
                return;
            // Byte 4 holds the offset of the first directory, which is a 16-bit entry count
            // followed by 12-byte entries. Example: offset 8 with 3 entries puts them at 10, 22
            // and 34.
            int uint32 = BitConverter.ToInt32(srcImageBytes, 4);
            int uint16 = (int)BitConverter
               .ToUInt16(srcImageBytes, uint32);
            for (int i = 0; i < uint16; ++i)
            {
                int index = uint32 + 2 + i * 12;
                // Tag 262 is the photometric interpretation; the low two bytes of its value, 8
                // bytes into the entry, are set to 0 and the search stops at that first match.
                if ((int)BitConverter.ToUInt16(srcImageBytes, index) == 262)
                {
                    srcImageBytes[index + 8] = (byte)0;
                    srcImageBytes[index + 9] = (byte)0;
                    break;
                }
            }
        }
    }

    /// <summary>Gets image raw data stream.</summary>
    /// <returns>Raw image data stream.</returns>
    public Stream GetStream()
    {
        return rawStream;
    }

    public void SetStream(Stream rawImgStream)
    {
        // The cache is cleared so the next GetBytes reads the new stream instead of returning old
        // bytes.
        ReplaceStream(rawImgStream);
        image = (byte[])null;
    }

    /// <summary>Gets image object.</summary>
    /// <returns>Returns an Image object for original raster image.</returns>
    public Image GetImage()
    {
        // Decodes from GetBytes once and caches the Image; the MemoryStream is left to the Image
        // because GDI+ needs the source stream for the image's lifetime.
        if (myImage == null)
            myImage = Image.FromStream((Stream)new MemoryStream(GetBytes()));
        return myImage;
    }

    public bool HasImage()
    {
        return myImage != null;
    }

    /// <summary>
    /// Both checks report cached state only and load nothing; HasBytes stays false for a
    /// stream-backed image until GetBytes runs.
    /// </summary>
    public bool HasBytes()
    {
        return image != null;
    }

    public ImageKind2 GetFormatKind()
    {
        return ImageUtilities.DetectFormat(GetBytes());
    }

    public CropMargins GetImageOptions()
    {
        return imageOptions;
    }

    public void SetImageOptions(CropMargins options)
    {
        imageOptions = options;
    }

    public ElementKey GetAttributes()
    {
        return attributes;
    }

    public void SetAttributes(ElementKey value)
    {
        attributes = value;
    }

    public ColorRange GetContext()
    {
        return context;
    }

    public void SetContext(ColorRange colorRange)
    {
        context = colorRange;
    }

    public ImageCompression GetOutputFormat()
    {
        return outputFormat;
    }

    public void SetOutputFormat(ImageCompression compression)
    {
        outputFormat = compression;
    }

    public ImageFormat GetImageFormat()
    {
        return myImgFormat;
    }

    public void SetImageFormat(ImageFormat imgFormat)
    {
        myImgFormat = imgFormat;
    }

    public BitBltRopCode GetEncodingInfo()
    {
        return encodingInfo;
    }

    public void SetEncodingInfo(BitBltRopCode code)
    {
        encodingInfo = code;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public static EditableImage CloneEmpty(EditableImage srcResource)
    {
        // The copy keeps placement, settings and the shared myImage, but takes ReadEmbeddedBytes
        // as its data and no crop options; the source object is left unchanged.
        EditableImage copy = srcResource.ShallowCopy();
        copy.SetBytes(UtilityHelpers.ReadEmbeddedBytes());
        copy.SetImageOptions((CropMargins)null);
        return copy;
    }

    public static EditableImage ApplyEffect(EditableImage source, ScaledSource paint, bool inverse, bool usePalette)
    {
        ManagedImage managed = new ManagedImage(source.GetBytes());
        Bitmap target;
        Bitmap original = managed.GetBitmap();
        // For a 1bpp indexed bitmap, palette entry 0 is made fully transparent and masking is
        // skipped; the palette is assigned back because the Palette property returns a copy.
        if (usePalette)
        {
            if (original.PixelFormat == PixelFormat.Format1bppIndexed)
            {
                ColorPalette palette = original.Palette;
                Color color = palette.Entries[0];
                palette.Entries[0] = Color.FromArgb(0, (int)color.R, (int)color.G, (int)color.B);
                original.Palette = palette;
                EditableImage paletteImage = new EditableImage(source.GetLocation(), source.GetSize(), (Image)original,
                   source.GetImageOptions(), source.GetContext());
                paletteImage.SetImageFormat(ImageFormat.Png);
                return paletteImage;
            }
        }

        if (original.PixelFormat != PixelFormat.Format1bppIndexed)
        {
            managed.ApplyColorMatrix();
        }

        target = new Bitmap(managed.GetWidth(), managed.GetHeight(), PixelFormat.Format32bppArgb);
        using (Graphics graphics = Graphics.FromImage((Image)target))
        {
            GraphicsPath2 path = GraphicsPath2.FromRectangle(new RectangleF(PointF.Empty, new SizeF((float)managed.GetWidth(), (float)managed.GetHeight())));
            path.SetStrokePaint(paint);
            ElementRenderer4 renderer = new ElementRenderer4(null);
            renderer.Draw(path, graphics, target);
            BitmapData bitmapdata1 = target.LockBits(new Rectangle(0, 0, target.Width, target.Height),
               ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int length1 = bitmapdata1.Stride * bitmapdata1.Height;
            byte[] destination = new byte[length1];
            Marshal.Copy(bitmapdata1.Scan0, destination, 0, length1);
            // Both bitmaps are locked as 32bpp ARGB with the same width, so both buffers hold 4
            // bytes per pixel in B, G, R, A order and the two indexes below stay on the same
            // pixel.
            BitmapData bitmapdata2 = managed.GetBitmap().LockBits(new Rectangle(0, 0, managed.GetWidth(), managed.GetHeight()), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int length2 = bitmapdata2.Stride * managed.GetHeight();
            byte[] sourceBytes = new byte[length2];
            Marshal.Copy(bitmapdata2.Scan0, sourceBytes, 0, length2);
            int length3 = sourceBytes.Length;
            // index2 walks the source red byte and index1 the target alpha byte. Example: source
            // pixel 10, 20, 0, 255 has red 0, so without inverse the target pixel gets alpha 0;
            // with inverse it keeps its alpha.
            int index1 = 3;
            int index2;
            if (inverse)
            {
                for (index2 = 2; index2 < length3; index2 = index2 + 4)
                {
                    if (sourceBytes[index2] != (byte)0)
                        destination[index1] = (byte)0;
                    index1 = index1 + 4;
                }
            }
            else
            {
                for (index2 = 2; index2 < length3; index2 = index2 + 4)
                {
                    if (sourceBytes[index2] == (byte)0)
                        destination[index1] = (byte)0;
                    index1 = index1 + 4;
                }
            }

            Marshal.Copy(destination, 0, bitmapdata1.Scan0, length1);
            target.UnlockBits(bitmapdata1);
            managed.GetBitmap().UnlockBits(bitmapdata2);
            EditableImage result = new EditableImage(source.GetLocation(), source.GetSize(), (Image)target, source.GetImageOptions(),
               source.GetContext());
            result.SetImageFormat(ImageFormat.Png);
            return result;
        }
    }

    /// <summary>Opens image file.</summary>
    /// <param name="location">Position of image object on the page.</param>
    /// <param name="size">Size of image.</param>
    /// <param name="filename">Image file path.</param>
    /// <returns>New image resource.</returns>
    public static EditableImage FromFile(PointF location, SizeF size, string filename)
    {
        // The new image owns the file stream, which stays open until the stream is replaced or
        // ReleaseResources runs.
        FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
        return
           new EditableImage(location, size, (Stream)fileStream);
    }

    /// <summary>Sets an images data.</summary>
    /// <param name="imageData">Data of an image.</param>
    /// <param name="rect">Defines a rectangle for an image.</param>
    public void SetPixels(int[] imageData, Rectangle rect)
    {
        SetOutputFormat(ImageCompression.Jpeg);
        SetPixels(imageData, rect, ImageFormat.Jpeg);
    }

    /// <summary>Sets an images data.</summary>
    /// <param name="imageData">Data of an image.</param>
    /// <param name="rect">Defines a rectangle for an image.</param>
    /// <param name="format">A value describing the format of an image.</param>
    public void SetPixels(int[] imageData, Rectangle rect,
       ImageFormat format)
    {
        // The bitmap is the rect's size and pixels start at its origin, so imageData needs Width ×
        // Height values in row order; rect's X and Y don't affect the result.
        int width = rect.Width;
        int height = rect.Height;
        using (Bitmap image = new Bitmap(width, height))
        {
            EditableImage.CopyPixels(image, imageData, new Rectangle(0, 0, width, height));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                image.Save((Stream)memoryStream, format);
                // Only the byte cache changes; GetBytes returns the cache first, so the new pixels
                // are what later callers read.
                this.image = memoryStream.ToArray();
                if (((object)format).Equals((object)ImageFormat.Bmp))
                    this.image = ManagedImage.ReturnBytes(this.image);
            }
        }
    }

    public override void Accept(NodeVisitor8 processor)
    {
        if (!GetVisible())
            return;
        processor.VisitHk(this);
    }

    public override void Accept(ElementRenderer4 processor)
    {
        if (!GetVisible())
            return;
        processor.VisitHk(this);
    }

    public override Node5 GetByType(Type type)
    {
        return this;
    }

    internal static unsafe void CopyPixels(Bitmap image, int[] imageData, Rectangle bounds)
    {
        Rectangle bitmapRect = new Rectangle(0, 0, image.Width, image.Height);
        ImageLockMode imageLockMode = ImageLockMode.WriteOnly;
        // A WriteOnly lock need not hold the existing pixels, so ReadWrite is used when writes may
        // not cover whole bytes: 24bpp, and 1bpp or 4bpp regions whose left edge, or right edge
        // short of the width, is off a 32- or 8-pixel boundary.
        if (image.PixelFormat == PixelFormat.Format24bppRgb || image.PixelFormat == PixelFormat.Format1bppIndexed && (bounds.Left % 32 != 0 || bounds.Right % 32 != 0 && bounds.Right < image.Width) || image.PixelFormat == PixelFormat.Format4bppIndexed && (bounds.Left % 8 != 0 || bounds.Right % 8 != 0 && bounds.Right < image.Width))
        {
            imageLockMode = ImageLockMode.ReadWrite;
        }

        BitmapData bitmapData = image.LockBits(bitmapRect, imageLockMode, image.PixelFormat);
        try
        {
            byte* scan0 = (byte*)bitmapData.Scan0.ToPointer();
            for (int dstY = bounds.Top; dstY < bounds.Bottom; dstY++)
            {
                // imageData rows are bounds.Width long, and each pixel is written as 4 bytes at
                // dstX * 4 in its row. Example: a 2×2 bounds at the origin with data a, b, c, d
                // puts a, b in row 0 and c, d in row 1.
                int imageOffset = (dstY - bounds.Top) * bounds.Width;
                int rowOffset = dstY * bitmapData.Stride;
                for (int dstX = bounds.Left; dstX < bounds.Right; dstX++)
                {
                    int pixel = imageData[imageOffset++];
                    *((int*)(scan0 + dstX * 4 + rowOffset)) = pixel;
                }
            }
        }
        finally
        {
            image.UnlockBits(bitmapData);
        }
    }

    public static EditableImage FromMemoryStream(PointF location, SizeF size, MemoryStream outStreamleft)
    {
        try
        {
            // SetBytes(GetBytes()) copies the data into a new MemoryStream that replaces and
            // disposes the stream the constructor kept, so closing the caller's stream afterwards
            // leaves the result intact.
            EditableImage result = new EditableImage(location, size, (Stream)outStreamleft);
            result.SetBytes(result.GetBytes());
            return result;
        }
        finally
        {
            outStreamleft.Close();
        }
    }

    internal EditableImage Transform(
      NodeVisitor8 visitor,
      ResultCache cache,
      bool scale,
      bool rasterize)
    {
        // Detecting the kind fills the byte cache; unknown data yields a CloneEmpty copy rather
        // than null.
        switch (GetFormatKind())
        {
            case ImageKind2.Bmp:
            case ImageKind2.Jpeg:
            case ImageKind2.Png:
            case ImageKind2.Gif:
            case ImageKind2.Tiff:
            case ImageKind2.Jpeg2000:
                return this;
            case ImageKind2.Emf:
            case ImageKind2.Wmf:
                return TransformVector(rasterize, cache, scale, visitor);
            case ImageKind2.Unknown:
            default:
                return CloneEmpty(this);
        }
    }

    private static float GetScaleFactor(StyledElement3 element)
    {
        BoundsCalculator4 calculator = new BoundsCalculator4();
        calculator.Measure(element);
        if (!calculator.HasBounds())
            return 1f;
        // Example: a largest absolute coordinate of 65532 gives 32766 / 65532 = 0.5, while 1000,
        // or no bounds at all, gives 1.
        float num = Math.Max(Math.Abs(calculator.GetMaxX()),
           Math.Abs(calculator.GetMaxY()));
        if (num < 32767f)
            return 1f;
        return 32766f / num;
    }

    private EditableImage TransformVector(
      bool rasterize,
      ResultCache cache,
      bool scale,
      NodeVisitor8 visitor)
    {
        StyledElement3 element = default(StyledElement3);
        if (rasterize)
            return CreateScaledCopy();
        FlagHolder failed = new FlagHolder();
        try
        {
            // An exception while resolving or scaling returns null, whereas a failure reported
            // through the flag falls back to the rasterized copy.
            element = cache.Resolve(this, failed);
            if (scale)
                ApplyScale(element);
        }
        catch (Exception)
        {
            return null;
        }

        if (failed.GetFlag())
            return CreateScaledCopy();
        // On success the resolved element goes to the visitor and null is returned, so the output
        // travels through the visitor, not the return value.
        element.Accept(visitor);
        return null;
    }

    private EditableImage CreateScaledCopy()
    {
        try
        {
            EditableImage copy = this.ShallowCopy();
            copy.SetBytes(ImageUtilities.ScaleImage(GetBytes()));
            return copy;
        }
        catch
        {
            return null;
        }
    }

    private void ReplaceStream(Stream rawImageStream)
    {
        // Passing the current stream is a no-op so it isn't disposed while still kept; any other
        // stream disposes the old one.
        if (rawImageStream == rawStream)
            return;
        if (rawStream != null)
            rawStream.Dispose();
        rawStream = rawImageStream;
    }

    /// <summary>
    /// The copy shares the image references with this object until SetBytes replaces them; it
    /// holds no stream.
    /// </summary>
    private EditableImage ShallowCopy()
    {
        EditableImage copy = (EditableImage)this.MemberwiseClone();
        // Without this, SetBytes or ReleaseResources on the copy would dispose the stream the
        // original still uses.
        copy.rawStream = null;
        return copy;
    }

    public void Free()
    {
        ReleaseResources();
    }

    internal override void ReleaseResources()
    {
        if (rawStream != null)
        {
            rawStream.Dispose();
            rawStream = (Stream)null;
        }

        if (myImage != null)
            myImage.Dispose();
        image = (byte[])null;
        attributes = null;
        context = null;
        base.ReleaseResources();
    }
}
