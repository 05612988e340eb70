/*
 * Holds one placed image in up to three linked forms: an encoded byte array, a stream and a GDI+
 * Image. Bytes are filled lazily from the stream or by encoding the Image, and the Image is
 * decoded lazily from the bytes, so whichever form a constructor supplied feeds the others. The
 * element owns its stream and disposes the old one whenever it is replaced or released. Static
 * helpers derive new elements by masking, blanking or rasterizing, and ResolveForRender chooses
 * among them by the detected format.
 */
using System;
using System.ComponentModel;
using System.IO;
using Aspose.Rendering.Pdf;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ImageElement5 : Element4
{
    private byte[] bytes;
    private Stream stream;
    private CompileContext resources;
    private ActionReader metadata;
    private DecodeRangeInfo layout;
    private PdfImageCompressionCore compression;
    private Image image;
    private ImageFormat format;
    private BlendMode5 color;
    private string label;
    /// <summary>
    /// Chains to the context-taking constructor with no context, then rewinds whatever stream that
    /// kept and sets the blend mode to SourceCopy; the body does nothing more for a null source.
    /// </summary>
    public ImageElement5(PointF location, SizeF size, Stream source) : this(location, size, source, (CompileContext) null)
    {
        if (source == null)
            return; 
        if (this.stream != null)
            this.stream.Position = 0L; 
        this.SetColor(BlendMode5.SourceCopy);
    }

    private PointF location = PointF.Empty;
    private SizeF size = SizeF.Empty;
    public ImageElement5(PointF location, SizeF size)
    {
        this.location = location;
        this.size = size;
        this.resources = (CompileContext) null;
    }

    public ImageElement5(PointF location, SizeF size, byte[] data, CompileContext context, DecodeRangeInfo decodeRange) : this(location, size, data, context) => this.layout = decodeRange;

    public ImageElement5(PointF location, SizeF size, Image source, CompileContext context, DecodeRangeInfo decodeRange) : this(location, size, source, context) => this.layout = decodeRange;

    public ImageElement5(PointF location, SizeF size, Stream source, CompileContext context, DecodeRangeInfo decodeRange) : this(location, size, source, context) => this.layout = decodeRange;

    public ImageElement5(PointF location, SizeF size, byte[] data, CompileContext context)
    {
        this.location = location;
        this.size = size;
        this.resources = context;
        // The supplied array is passed through RasterCanvas.fvqb; when that yields null the
        // element has neither bytes nor a stream.
        this.bytes = RasterCanvas.fvqb(data);
        if (this.bytes == null)
            return;
        this.ReplaceStream((Stream) new MemoryStream(this.bytes));
    }

    public ImageElement5(PointF location, SizeF size, Image source, CompileContext context)
    {
        this.location = location;
        this.size = size;
        this.resources = context;
        this.image = source;
    }

    public ImageElement5(PointF location, SizeF size, Stream source, CompileContext context)
    {
        this.location = location;
        this.size = size;
        this.resources = context;
        this.stream = RasterCanvas.fvqb(source);
        // When fvqb hands back a different stream the caller's stream is disposed, so callers must
        // not reuse source after this constructor.
        if (this.stream == source)
            return; 
        source.Dispose();
    }

    public PointF GetLocation() => this.location;

    public void SetLocation(PointF value) => this.location = value;

    public SizeF GetSize() => this.size;

    public void SetSize(SizeF value) => this.size = value;

    public RectangleF GetBounds() => new RectangleF(this.location, this.size);

    /// <summary>
    /// Resolves bytes in order: the cached array, then the whole stream, then an encoding of the
    /// Image; with none of these it returns null.
    /// </summary>
    public byte[] GetBytes() {
        if (this.bytes == null)
        {
            if (this.stream != null)
            {
                // The position is saved and restored so reading everything from offset 0 leaves
                // the caller's position untouched; the loop stops early if Read returns 0, leaving
                // the rest of the array zero.
                long position = this.stream.Position;
                long length = this.stream.Length;
                this.bytes = new byte[length];
                int destinationIndex = 0;
                this.stream.Position = 0L;
                int count;
                while (destinationIndex < length && (count = this.stream.Read(this.bytes, destinationIndex, (int)Math.Min(length - (long)destinationIndex, (long)int.MaxValue))) > 0)
                    destinationIndex += count;
                this.stream.Position = position;
            }
            else if (this.image != null)
            {
                // An explicit format wins; otherwise any transparency selects PNG and opaque
                // images become JPEG, e.g. an 8bpp indexed image with one palette entry of alpha
                // 128 is saved as PNG.
                ImageFormat imageFormat = this.GetFormat() != null ? this.GetFormat() : (ImageElement5.HasTransparency(this.image) ? ImageFormat.Png : ImageFormat.Jpeg);
                MemoryStream memoryStream = new MemoryStream();
                this.image.Save((Stream) memoryStream, imageFormat);
                this.bytes = memoryStream.ToArray();
                if (imageFormat == ImageFormat.Tiff)
                    ImageElement5.FixTiffPhotometric(this.bytes, this.image);
            }
        }
        return this.bytes; 
    }

    /// <summary>
    /// The stream is replaced by a MemoryStream over the same array and the old stream disposed; a
    /// cached Image is kept as it was.
    /// </summary>
    public void SetBytes(byte[] value) {
        this.bytes = value; 
        this.ReplaceStream((Stream) new MemoryStream(this.bytes));
    }

    private static bool HasTransparency(Image source)
    {
        // Indexed formats count as transparent when any palette entry has alpha below 255; other
        // formats rely only on the pixel format's alpha flag, so Format32bppArgb is true even if
        // every pixel is opaque.
        if ((source.PixelFormat & PixelFormat.Indexed) == PixelFormat.Indexed)
        {
            Color[] entries = source.Palette.Entries;
            for (int index = 0; index < entries.Length; ++index)
            {
                if ((int) entries[index].A < byte.MaxValue)
                    return true;
            }
            return false;
        }
        
		return Image.IsAlphaPixelFormat(source.PixelFormat);
    }

    /// <summary>
    /// Runs only for a white-at-0, black-at-1 palette or when there is no palette; a palette with
    /// fewer than two entries (a non-indexed image) is left unpatched. It patches the TIFF
    /// PhotometricInterpretation tag (262) in place to 0 (WhiteIsZero).
    /// </summary>
    private static void FixTiffPhotometric(byte[] data, Image source)
    {
        if (source.Palette != null && source.Palette.Entries.Length < 2)
            return;
        if (source.Palette != null)
        {
            int argb1 = source.Palette.Entries[0].ToArgb();
            Color color1;
            int argb2 = (color1 = Color.White).ToArgb();
            if (argb1 != argb2)
                return;
            int argb3 = source.Palette.Entries[1].ToArgb();
            Color color2;
            int argb4 = (color2 = Color.Black).ToArgb();
            if (argb3 != argb4)
                return;
        }
        // Only data starting with the little-endian TIFF marker byte is patched; anything else is
        // left as saved.
        if ((int) data[0] != 73)
            return;  
        // Bytes 4 to 7 give the first IFD offset, whose first two bytes hold the entry count;
        // 12-byte entries follow, so with the IFD at 8 the third entry starts at 8 + 2 + 24 = 34.
        int num1 = BitConverter.ToInt32(data, 4);
        int num2 = (int) BitConverter.ToUInt16(data, num1);
        for (int index = 0; index < num2; ++index)
        {
            int num3 = num1 + 2 + index * 12;
            if ((int) BitConverter.ToUInt16(data, num3) == 262)
            {
                // Bytes 8 and 9 of an entry begin its value field, so the SHORT value becomes 0.
                data[num3 + 8] = (byte) 0;
                data[num3 + 9] = (byte) 0;
                break;
            }
        }
    }

    public Stream GetStream() => this.stream;

    /// <summary>
    /// Clearing bytes after the swap makes the next GetBytes read from the new stream instead of
    /// returning stale data.
    /// </summary>
    public void SetStream(Stream value) {
        this.ReplaceStream(value); 
        this.bytes = (byte[]) null;
    }

    public Image GetImage() {
        // Decodes from GetBytes, which may itself encode; the MemoryStream is left open because
        // GDI+ needs the source stream for the image's lifetime.
        if (this.image == null)
            this.image = Image.FromStream((Stream) new MemoryStream(this.GetBytes()));
        return this.image;
    }

    public bool HasImage() => this.image != null;

    public bool HasBytes() => this.bytes != null;

    public ImageKind GetImageInfo() => ImageCodec.DetectFormat(this.GetBytes());

    public CompileContext GetResources() => this.resources;

    public void SetResources(CompileContext value) => this.resources = value;

    public ActionReader GetMetadata() => this.metadata;

    public void SetMetadata(ActionReader value) => this.metadata = value;

    public DecodeRangeInfo GetLayout() => this.layout;

    public void SetLayout(DecodeRangeInfo value) => this.layout = value;

    public PdfImageCompressionCore GetCompression() => this.compression;

    public void SetCompression(PdfImageCompressionCore value) => this.compression = value;

    public ImageFormat GetFormat() => this.format;

    public void SetFormat(ImageFormat value) => this.format = value;

    public BlendMode5 GetColor() => this.color;

    public void SetColor(BlendMode5 value) => this.color = value;

    public string GetLabel() => this.label;

    public void SetLabel(string value) => this.label = value;

    public static ImageElement5 CreateBlankCopy(ImageElement5 source) {
        // The shallow clone shares stream and image with source, so both are cleared on the copy
        // before SetBytes, which would otherwise dispose the source's stream; location, size and
        // layout carry over.
        ImageElement5 copy = source.CloneShallow();
        copy.stream = (Stream) null;
        copy.image = (Image) null;
        copy.SetBytes(StreamCopier.beqd());
        copy.SetResources((CompileContext) null);
        return copy;
    }

    public static ImageElement5 ApplyMask(ImageElement5 source, BrushBase3 brush, bool invert, bool transparentPalette)
    {
        RasterCanvas canvas = new RasterCanvas(source.GetBytes());
        // For a 1bpp indexed image with transparentPalette set, entry 0 keeps its RGB but gets
        // alpha 0; the palette is assigned back because the Palette property returns a copy.
        if (transparentPalette && canvas.fvpl().PixelFormat == PixelFormat.Format1bppIndexed)
        {
            ColorPalette palette = canvas.fvpl().Palette;
            Color entry = palette.Entries[0];
            palette.Entries[0] = Color.FromArgb(0, (int) entry.R, (int) entry.G, (int) entry.B);
            canvas.fvpl().Palette = palette;
            ImageElement5 paletteResult = new ImageElement5(source.GetLocation(), source.GetSize(), (Image) canvas.fvpl(), source.GetResources(), source.GetLayout());
            paletteResult.SetFormat(ImageFormat.Png);
            return paletteResult;
        }
        if (canvas.fvpl().PixelFormat != PixelFormat.Format1bppIndexed)
            canvas.fvqo();
        // The brush is painted over a 32bpp ARGB bitmap sized fvpf() by fvpg(), whose alpha is
        // then cut using the source's pixels.
        Bitmap bmp = new Bitmap(canvas.fvpf(), canvas.fvpg(), PixelFormat.Format32bppArgb);
        Graphics graphics = Graphics.FromImage((Image) bmp);
        try
        {
            PathElement path = PathElement.buln(new RectangleF(PointF.Empty, new SizeF((float) canvas.fvpf(), (float) canvas.fvpg())));
            path.__nd8bd08f7696c346549c81b1e(brush);
            new PageRenderer5((ActionBase3) null).Render(path, graphics, bmp);
            BitmapData bitmapdata1 = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int length1 = bitmapdata1.Stride * bitmapdata1.Height;
            byte[] destination = new byte[length1];
            System.Runtime.InteropServices.Marshal.Copy(bitmapdata1.Scan0, destination, 0, length1);
            BitmapData bitmapdata2 = canvas.fvpl().LockBits(new Rectangle(0, 0, canvas.fvpf(), canvas.fvpg()), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int length2 = bitmapdata2.Stride * canvas.fvpg();
            byte[] values = new byte[length2];
            System.Runtime.InteropServices.Marshal.Copy(bitmapdata2.Scan0, values, 0, length2);
            // Both buffers are 32bpp BGRA, so index1 starts at the first alpha byte and the loops
            // read byte 2, red, of each source pixel, moving four bytes in step.
            int index1 = 3;
            // With invert, a nonzero red hides the brush pixel; without it a zero red does, so a
            // black mask pixel makes that brush pixel fully transparent when invert is false.
            if (invert)
            {
                for (int index2 = 2; index2 < values.Length; index2 += 4)
                {
                    if (values[index2] != (byte) 0)
                        destination[index1] = (byte) 0;
                    index1 += 4;
                }
            }
            else
            {
                for (int index3 = 2; index3 < values.Length; index3 += 4)
                {
                    if (values[index3] == (byte) 0)
                        destination[index1] = (byte) 0;
                    index1 += 4;
                }
            }
            System.Runtime.InteropServices.Marshal.Copy(destination, 0, bitmapdata1.Scan0, length1);
            bmp.UnlockBits(bitmapdata1);
            canvas.fvpl().UnlockBits(bitmapdata2);
            ImageElement5 result = new ImageElement5(source.GetLocation(), source.GetSize(), (Image) bmp, source.GetResources(), source.GetLayout());
            result.SetFormat(ImageFormat.Png);
            return result;
        }
        finally
        {
            // Only the Graphics is disposed; the bitmap becomes the result's Image and must stay
            // alive.
            graphics?.Dispose();
        }
    }

    public static ImageElement5 LoadFromFile(PointF location, SizeF size, string path) {
        // The FileStream passes to the element, which disposes it on release or when fvqb returns
        // a different stream.
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        return new ImageElement5(location, size, (Stream) fileStream);
    }

    public void EncodePixels(int[] pixels, Rectangle bounds) {
        this.SetCompression(PdfImageCompressionCore.Jpeg);
        this.EncodePixels(pixels, bounds, ImageFormat.Jpeg);
    }

    /// <summary>
    /// Builds a bitmap of the bounds' size, copies pixels in from its origin and stores the
    /// encoding as bytes, running only BMP output through RasterCanvas.fvqb; stream and Image are
    /// left unchanged.
    /// </summary>
    public void EncodePixels(int[] pixels, Rectangle bounds, ImageFormat imageFormat) {
        int width = bounds.Width;
        int height = bounds.Height;
        using (Bitmap bmp = new Bitmap(width, height))
        {
            ImageElement5.WritePixels(bmp, pixels, new Rectangle(0, 0, width, height));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bmp.Save((Stream) memoryStream, imageFormat);
                this.bytes = memoryStream.ToArray();
                if (!imageFormat.Equals((object) ImageFormat.Bmp))
                    return;
                this.bytes = RasterCanvas.fvqb(this.bytes);
            }
        }
    }

    public override void Accept(ElementVisitor visitor) {
        if (!this.ctbg())
            return; 
        visitor.VisitClip(this);
    }

    public override void Accept(PageRenderer5 renderer) {
        if (!this.ctbg())
            return; 
        renderer.VisitImage(this);
    }

    public override Element4 ConvertTo(Type type) => (Element4) this;

    internal static unsafe void WritePixels(Bitmap bitmap, int[] pixels, Rectangle bounds)
    {
        Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        ImageLockMode flags = ImageLockMode.WriteOnly;
        // WriteOnly becomes ReadWrite for 24bpp bitmaps and for 1bpp or 4bpp bitmaps whose bounds
        // start, or end before the right edge, off a 32-bit boundary, so existing content around
        // the written area is read into the locked buffer.
        if (bitmap.PixelFormat == PixelFormat.Format24bppRgb || bitmap.PixelFormat == PixelFormat.Format1bppIndexed && (bounds.Left % 32 != 0 || bounds.Right % 32 != 0 && bounds.Right < bitmap.Width) || bitmap.PixelFormat == PixelFormat.Format4bppIndexed && (bounds.Left % 8 != 0 || bounds.Right % 8 != 0 && bounds.Right < bitmap.Width))
            flags = ImageLockMode.ReadWrite;
        BitmapData bitmapdata = bitmap.LockBits(rect, flags, bitmap.PixelFormat);
        try
        {
            byte* scan0 = (byte*) bitmapdata.Scan0.ToPointer();
            for (int top = bounds.Top; top < bounds.Bottom; ++top)
            {
                // pixels is row-major with bounds.Width values per row, each stored as four bytes;
                // bounds (2, 1, 3, 2) put pixels 0 to 2 at columns 2 to 4 of row 1 and pixels 3 to
                // 5 in row 2.
                int source = (top - bounds.Top) * bounds.Width;
                int rowOffset = top * bitmapdata.Stride;
                for (int left = bounds.Left; left < bounds.Right; ++left)
                    *(int*) (scan0 + rowOffset + left * 4) = pixels[source++];
            }
        }
        finally
        {
            bitmap.UnlockBits(bitmapdata);
        }
    }

    public static ImageElement5 CreateFromStream(PointF location, SizeF size, MemoryStream source)
    {
        // Returns an element that owns a byte copy of source; source is closed in every case,
        // including when construction throws.
        try
        {
            ImageElement5 element = new ImageElement5(location, size, (Stream) source);
            // The data is taken out first, so the element does not keep the stream closed below.
            element.SetBytes(element.GetBytes());
            return element;
        }
        finally
        {
            source.Close();
        }
    }

    internal ImageElement5 ResolveForRender(ElementVisitor visitor, ContentRenderer renderer, bool scale, bool rasterize)
    {
        // Raster formats are returned unchanged, EMF and WMF go through RenderVector, which may
        // return null after drawing through the visitor, and anything unrecognized becomes a blank
        // copy.
        switch (this.GetImageInfo())
        {
            case ImageKind.Bmp:
            case ImageKind.Jpeg:
            case ImageKind.Png:
            case ImageKind.Gif:
            case ImageKind.Tiff:
            case ImageKind.Jpeg2000:
                return this;
            case ImageKind.Emf:
            case ImageKind.Wmf:
                return this.RenderVector(rasterize, renderer, scale, visitor);
            case ImageKind.Unknown:
            default:
                return ImageElement5.CreateBlankCopy(this);
        }
    }

    private static void ScaleDownIfTooLarge(GroupElement2 group)
    {
        float num;
        // A factor of 1 or more leaves the group alone; otherwise content is scaled by the factor
        // and ceya gets 1/num on both axes, prepended to the group's matrix, so extent 65532
        // shrinks content by 0.5 while ceya receives 2.
        if ((double) (num = ImageElement5.ComputeScaleFactor(group)) >= 1.0)
            return;
        ScaleTransformVisitor scaler = new ScaleTransformVisitor();
        scaler.SetScalingEnabled(true);
        scaler.Scale((Element4) group, (double) num);
        if (group.__n62113db0f464700548065f01() == null)
            group.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2());
        group.__n62113db0f464700548065f01().ceya(1f / num, 1f / num, MatrixOrder.Prepend);
    }

    private static float ComputeScaleFactor(GroupElement2 group)
    {
        BoundsCalculator2 bounds = new BoundsCalculator2();
        bounds.fxng(group);
        if (!bounds.fxns())
            return 1f;
        // Takes the larger absolute value of fxnq() and fxnr() and keeps it below 32767, e.g.
        // 40000 gives 32766 / 40000 = 0.81915; when fxns() is false the factor is 1.
        float num = Math.Max(Math.Abs(bounds.fxnq()), Math.Abs(bounds.fxnr()));
        return (double) num >= 32767.0 ? 32766f / num : 1f;
    }

    private ImageElement5 RenderVector(bool rasterize, ContentRenderer renderer, bool scale, ElementVisitor visitor)
    {
        if (rasterize)
            return this.Rasterize();
        RenderResult2 result = new RenderResult2();
        GroupElement2 group;
        try
        {
            // Any exception while dhnj builds the group or while it is scaled makes the method
            // return null.
            group = renderer.dhnj(this, result);
            if (scale)
                ImageElement5.ScaleDownIfTooLarge(group);
        }
        catch (Exception)
        {
            return (ImageElement5) null;
        }
        // When result.emfg() is true the element is rasterized instead; otherwise the group goes
        // to the visitor and null is returned, so drawing happens there rather than through a
        // replacement element.
        if (result.emfg())
            return this.Rasterize();
        group.Accept(visitor);
        return (ImageElement5) null;
    }

    private ImageElement5 Rasterize()
    {
        try
        {
            // As in CreateBlankCopy, the clone's stream and image are cleared so SetBytes cannot
            // dispose the original's stream; any failure yields null.
            ImageElement5 copy = this.CloneShallow();
            copy.stream = (Stream) null;
            copy.image = (Image) null;
            copy.SetBytes(ImageCodec.ScaleToDefault(this.GetBytes()));
            return copy;
        }
        catch
        {
            return (ImageElement5) null;
        }
    }

    private void ReplaceStream(Stream value) {
        // Passing the current stream again is a no-op, so it is not disposed while still in use.
        if (value == this.stream)
            return; 
        if (this.stream != null)
            this.stream.Dispose();
        this.stream = value;
    }

    private ImageElement5 CloneShallow() => (ImageElement5) this.MemberwiseClone();

    public void Release() => this.ReleaseResources();

    internal override void ReleaseResources() {
        // Disposes the stream and image and drops bytes, metadata and layout; location, size,
        // resources and format survive.
        if (this.stream != null)
        {
            this.stream.Dispose();
            this.stream = (Stream) null;
        }
        if (this.image != null)
            this.image.Dispose();
        this.bytes = (byte[]) null;
        this.metadata = (ActionReader) null;
        this.layout = (DecodeRangeInfo) null;
        base.ReleaseResources();
    }
}
