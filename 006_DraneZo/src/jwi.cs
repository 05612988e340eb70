/*
 * Exposes a 2-D transform's six numeric coefficients and its transform operations to a binding
 * layer, and implements a bitmap image encoder. The binding converts every incoming value to float
 * and wraps each returned node through ValueConverter. BitmapImage builds a BitmapHeader from a
 * reader, stream, image source or explicit size, and keeps the palette in the base class table.
 * Width, height, depth and resolution are read back from that header. Serialization runs through
 * WriteTo: header, then palette, then pixel rows, which TileProcessor pushes tile by tile into the
 * nested BitmapFrameWriter. That writer clips each tile, then either copies pixels directly or
 * decodes them, optionally through a mask, into a sink that forwards rows to the PixelRowWriter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// Binds PathTransform for the binding layer: six read/write numeric properties and seven callable
/// methods, each converting between BindingValue and float.
/// </summary>
internal sealed class PointBinder2 : BindingBase<PathTransform>
{
    public override string DisplayName
    {
        get
        {
            return StringTable.Get(-74639276);
        }
    }
    /// <summary>
    /// Some accessors are lambdas and some are named methods; both forms behave the same way.
    /// Getters pass the coefficient to CreateValue, and setters convert with Convert.ChangeType to
    /// float. A value that cannot become a float, such as null or a non-numeric string, makes the
    /// setter throw.
    /// </summary>
    protected override void RegisterProperties(
        BindingContext<PathTransform>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.Get(-74846408), ValueKind.Number, new Func<PathTransform, BindingValue>(this.GetA), new Action<PathTransform, BindingValue>(this.SetA));
        builder.AddProperty(StringTable.Get(-74887950), ValueKind.Number, new Func<PathTransform, BindingValue>((transform) => CreateValue(transform.B)), new Action<PathTransform, BindingValue>(this.SetB));
        builder.AddProperty(StringTable.Get(-74846652), ValueKind.Number, new Func<PathTransform, BindingValue>(this.GetC), new Action<PathTransform, BindingValue>(this.SetC));
        builder.AddProperty(StringTable.Get(-74849840), ValueKind.Number, new Func<PathTransform, BindingValue>(this.GetD), new Action<PathTransform, BindingValue>((transform, value) => transform.D = (float)Convert.ChangeType(value.GetValue(), typeof(float))));
        builder.AddProperty(StringTable.Get(-74849954), ValueKind.Number, new Func<PathTransform, BindingValue>(this.GetE), new Action<PathTransform, BindingValue>(this.SetE));
        builder.AddProperty(StringTable.Get(-74850069), ValueKind.Number, new Func<PathTransform, BindingValue>(this.GetF), new Action<PathTransform, BindingValue>((transform, value) => transform.F = (float)Convert.ChangeType(value.GetValue(), typeof(float))));
        builder.AddMethod(StringTable.Get(-74849455), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeMultiply));
        builder.AddMethod(StringTable.Get(-74955049), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeTranslate));
        builder.AddMethod(StringTable.Get(-74952966), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeScale));
        builder.AddMethod(StringTable.Get(-74639292), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeScaleNonUniform));
        // Rotate reads only args[0]; an empty argument array throws IndexOutOfRangeException. A
        // null node from the transform is returned as null rather than wrapped.
        builder.AddMethod(StringTable.Get(-74953045), new Func<PathTransform, BindingValue[], BindingValue>((transform, args) => {
            float angle = (float)Convert.ChangeType(args[0].GetRawValue(), typeof(float));
            DomNode2 node = transform.Rotate(angle);
            if (node == null)
            {
                return null;
            }
            return ValueConverter.Create(node, this.GetContext()).ToValue();
        }));
        builder.AddMethod(StringTable.Get(-74639250), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeSkewX));
        builder.AddMethod(StringTable.Get(-74638438), new Func<PathTransform, BindingValue[], BindingValue>(this.InvokeSkewY));
    }
    BindingValue GetA(PathTransform a)
    {
        return CreateValue(a.A);
    }
    /// <summary>
    /// Setters read the value with GetValue, while the invoked methods read arguments with
    /// GetRawValue. In both cases the result is converted to float, so an integer 2 is stored as
    /// 2.0f.
    /// </summary>
    void SetA(PathTransform a, BindingValue b)
    {
        PathTransform vu = a;
        BindingValue vu2 = b;
        vu.A = (float)Convert.ChangeType(vu2.GetValue(), typeof(float));
    }
    void SetB(PathTransform a, BindingValue b)
    {
        PathTransform vu = a;
        BindingValue vu2 = b;
        vu.B = (float)Convert.ChangeType(vu2.GetValue(), typeof(float));
    }
    BindingValue GetC(PathTransform a)
    {
        return CreateValue(a.C);
    }
    void SetC(PathTransform a, BindingValue b)
    {
        PathTransform vu = a;
        BindingValue vu2 = b;
        vu.C = (float)Convert.ChangeType(vu2.GetValue(), typeof(float));
    }
    BindingValue GetD(PathTransform a)
    {
        return CreateValue(a.D);
    }
    BindingValue GetE(PathTransform a)
    {
        return CreateValue(a.E);
    }
    void SetE(PathTransform a, BindingValue b)
    {
        PathTransform vu = a;
        BindingValue vu2 = b;
        vu.E = (float)Convert.ChangeType(vu2.GetValue(), typeof(float));
    }
    BindingValue GetF(PathTransform a)
    {
        return CreateValue(a.F);
    }
    /// <summary>
    /// The argument is cast straight to PathTransform, not converted, so a raw value of any other
    /// type throws InvalidCastException. A null result node yields null; otherwise the node is
    /// wrapped with the binder's current context.
    /// </summary>
    BindingValue InvokeMultiply(PathTransform a, BindingValue[] b)
    {
        PathTransform rb = (PathTransform)b[0].GetRawValue();
        DomNode2 rb2 = a.Multiply(rb);
        if (rb2 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb2, this.GetContext()).ToValue();
    }
    /// <summary>
    /// Reads exactly two arguments in order and ignores any extras; fewer than two throws
    /// IndexOutOfRangeException.
    /// </summary>
    BindingValue InvokeTranslate(PathTransform a, BindingValue[] b)
    {
        float rb = (float)Convert.ChangeType(b[0].GetRawValue(), typeof(float));
        float rb2 = (float)Convert.ChangeType(b[1].GetRawValue(), typeof(float));
        DomNode2 rb3 = a.Translate(rb, rb2);
        if (rb3 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb3, this.GetContext()).ToValue();
    }
    /// <summary>
    /// Single uniform factor from args[0]; null result handling matches the other invoked methods.
    /// </summary>
    BindingValue InvokeScale(PathTransform a, BindingValue[] b)
    {
        float rb = (float)Convert.ChangeType(b[0].GetRawValue(), typeof(float));
        DomNode2 rb2 = a.Scale(rb);
        if (rb2 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb2, this.GetContext()).ToValue();
    }
    /// <summary>
    /// Two factors taken from args[0] and args[1] in that order.
    /// </summary>
    BindingValue InvokeScaleNonUniform(PathTransform a, BindingValue[] b)
    {
        float rb = (float)Convert.ChangeType(b[0].GetRawValue(), typeof(float));
        float rb2 = (float)Convert.ChangeType(b[1].GetRawValue(), typeof(float));
        DomNode2 rb3 = a.ScaleNonUniform(rb, rb2);
        if (rb3 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb3, this.GetContext()).ToValue();
    }
    /// <summary>
    /// One float from args[0]; a null node from SkewX returns null.
    /// </summary>
    BindingValue InvokeSkewX(PathTransform a, BindingValue[] b)
    {
        float rb = (float)Convert.ChangeType(b[0].GetRawValue(), typeof(float));
        DomNode2 rb2 = a.SkewX(rb);
        if (rb2 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb2, this.GetContext()).ToValue();
    }
    /// <summary>
    /// Same shape as InvokeSkewX, delegating to SkewY.
    /// </summary>
    BindingValue InvokeSkewY(PathTransform a, BindingValue[] b)
    {
        float rb = (float)Convert.ChangeType(b[0].GetRawValue(), typeof(float));
        DomNode2 rb2 = a.SkewY(rb);
        if (rb2 == null)
        {
            return null;
        }
        return ValueConverter.Create(rb2, this.GetContext()).ToValue();
    }
}
/// <summary>
/// Bitmap encoder whose size, depth, origin, resolution and store options all live in one
/// BitmapHeader. The palette and pixel source are held by the base class.
/// </summary>
internal sealed class BitmapImage : ImageEncoderBase
{
    /// <summary>
    /// Set by Initialize or by the private constructor; every size, depth and resolution property
    /// reads through it.
    /// </summary>
    private BitmapHeader header;

    /// <summary>
    /// If the file decodes to another BitmapImage, that image's store options are passed on so the
    /// new header starts from the same options. Any other image type gets null options.
    /// </summary>
    public BitmapImage(string path, ushort bitsPerPixel, BitmapOrigin origin, double horizontalResolution, double verticalResolution)
    {
        if (path == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-75491300));
        }
        ImageReader reader = new ImageReader(path);
        if (reader.GetImage() is BitmapImage source)
        {
            this.Initialize(reader, bitsPerPixel, origin, horizontalResolution, verticalResolution, source.header.GetOptions());
        }
        else
        {
            this.Initialize(reader, bitsPerPixel, origin, horizontalResolution, verticalResolution, null);
        }
    }
    /// <summary>
    /// Stream input never carries store options over, unlike the path constructor.
    /// </summary>
    public BitmapImage(Stream stream, ushort bitsPerPixel, BitmapOrigin origin, double horizontalResolution, double verticalResolution)
    {
        if (stream == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-75491317));
        }
        this.Initialize(new ImageReader(stream), bitsPerPixel, origin, horizontalResolution, verticalResolution, null);
    }
    public BitmapImage(ImageSourceBase image, ushort bitsPerPixel, BitmapOrigin origin, double horizontalResolution, double verticalResolution)
    {
        if (image == null)
        {
            throw new System.ArgumentNullException(StringTable.Get(-75491322));
        }
        this.Initialize(new ImageReader(image), bitsPerPixel, origin, horizontalResolution, verticalResolution, null);
    }
    /// <summary>
    /// No pixel source is attached; Initialize still requires a table whenever bitsPerPixel is 8 or
    /// less.
    /// </summary>
    public BitmapImage(int width, int height, ushort bitsPerPixel, DeltaTable table, BitmapOrigin origin, double horizontalResolution, double verticalResolution)
    {
        this.Initialize(width, height, bitsPerPixel, table, origin, horizontalResolution, verticalResolution, null);
    }
    /// <summary>
    /// Used only by Wrap. The header is stored without any of Initialize's checks, and SetSource is
    /// skipped when source is null.
    /// </summary>
    BitmapImage(BitmapHeader header, DeltaTable table, ImageDataSource source)
        : base(table)
    {
        this.header = header;
        if (source != null)
        {
            this.SetSource(source);
        }
    }
    public override ImageFormat Format
    {
        get
        {
            return ImageFormat.Bmp;
        }
    }
    public StoreOptions GetStore()
    {
        return this.header.GetOptions();
    }
    public override ColorModel Palette
    {
        get
        {
            return this.header.GetColorModel();
        }
    }
    public override int RowStride
    {
        get
        {
            return this.header.GetRowStride();
        }
    }
    public BitmapOrigin Origin()
    {
        return this.header.GetOrigin();
    }
    public override int Width
    {
        get
        {
            return this.header.GetWidth();
        }
    }
    /// <summary>
    /// The header height can be signed, so the absolute value is reported: -100 and 100 both give
    /// 100.
    /// </summary>
    public override int Height
    {
        get
        {
            return System.Math.Abs(this.header.GetHeight());
        }
    }
    public override int BitsPerPixel
    {
        get
        {
            return this.header.GetBitsPerPixel();
        }
    }
    /// <summary>
    /// The header stores resolution as an integer in its own unit; the getter converts it to dpi.
    /// Setting one axis rereads the other so that axis keeps its current value.
    /// </summary>
    public override double HorizontalResolution
    {
        get
        {
            return UnitConverter.ToDpi(this.header.GetHorizontalResolution());
        }
        set
        {
            this.SetResolution(value, this.VerticalResolution);
        }
    }
    public override double VerticalResolution
    {
        get
        {
            return UnitConverter.ToDpi(this.header.GetVerticalResolution());
        }
        set
        {
            this.SetResolution(this.HorizontalResolution, value);
        }
    }
    /// <summary>
    /// Each dpi value is converted with FromDpi and rounded to the nearest integer; Math.Round
    /// sends midpoints to the even neighbour. Because of this rounding, reading a resolution back
    /// may not return exactly the dpi that was set.
    /// </summary>
    public override void SetResolution(double horizontalResolution, double verticalResolution)
    {
        this.header.SetHorizontalResolution((int)System.Math.Round(UnitConverter.FromDpi(horizontalResolution)));
        this.header.SetVerticalResolution((int)System.Math.Round(UnitConverter.FromDpi(verticalResolution)));
    }
    /// <summary>
    /// The args array is ignored; every call creates a fresh BitmapRenderContext.
    /// </summary>
    public override RenderContext CreateHandle(object[] args)
    {
        return new BitmapRenderContext();
    }
    /// <summary>
    /// 1, 4, 8, 16 and 24 bits map to matching GDI+ formats, with 16 becoming RGB555. Any other
    /// depth, including 32, stays Format32bppArgb.
    /// </summary>
    public override System.Drawing.Bitmap ToBitmap()
    {
        PixelFormat format = PixelFormat.Format32bppArgb;
        switch (this.BitsPerPixel)
        {
            case 1:
                format = PixelFormat.Format1bppIndexed;
                break;
            case 4:
                format = PixelFormat.Format4bppIndexed;
                break;
            case 8:
                format = PixelFormat.Format8bppIndexed;
                break;
            case 16:
                format = PixelFormat.Format16bppRgb555;
                break;
            case 24:
                format = PixelFormat.Format24bppRgb;
                break;
        }
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(this.Width, this.Height, format);
        // Pixels for the whole tile are read first; FillPixels then copies them into the bitmap
        // using the same tile and palette table.
        int[] pixels = this.ReadPixels(this.GetTile());
        BitmapConverter.FillPixels(bitmap, pixels, this.GetTile(), this.GetTable());
        return bitmap;
    }
    internal static BitmapImage Wrap(BitmapHeader header, DeltaTable table, ImageDataSource source)
    {
        return new BitmapImage(header, table, source);
    }
    /// <summary>
    /// Order matters on the stream: header bytes, then the palette directly after, then pixel rows.
    /// ColorSpaceInfo collects the color model, table, decode, mask, transparency and stride data
    /// that the frame writer needs.
    /// </summary>
    internal static void WriteTo(ImageSourceBase source, BaseStream stream, BitmapHeader header, DeltaTable table, CmykTile tile)
    {
        header.WriteHeader(stream);
        WritePalette(header, table, stream);
        PixelRowWriter writer = PixelWriterFactory.Create(stream, header, table);
        ColorSpaceInfo info = new ColorSpaceInfo();
        info.SetColorModel(header.GetColorModel());
        info.SetTable(table);
        info.SetDecodeInfo(source.GetDecodeInfo());
        info.SetMaskInfo(source.GetMaskInfo());
        info.SetTransparency(source.GetTransparency());
        info.SetRowStride(header.GetRowStride());
        BitmapImage.BitmapFrameWriter frameWriter = new BitmapImage.BitmapFrameWriter(source, writer, info, tile);
        // TileProcessor drives the frame writer over the source tile, calling Flush for each
        // region it produces.
        TileProcessor.Process(source.GetTile(), frameWriter);
        // When the header reports it is not complete, the stream is positioned at the file size
        // the header records.
        if (!header.IsComplete())
        {
            stream.SetPosition(header.GetFileSize());
        }
    }
    /// <summary>
    /// Claims both Bmp and Dib kinds; any other kind is left to the base class.
    /// </summary>
    protected override bool CanHandle(ImagingTypes.ImageFormatKind kind)
    {
        if (kind == ImagingTypes.ImageFormatKind.Bmp || kind == ImagingTypes.ImageFormatKind.Dib)
        {
            return true;
        }
        return base.CanHandle(kind);
    }
    /// <summary>
    /// When a table exists, ColorsUsed is set to the table's count if it is indexed, or to 1
    /// shifted by the depth otherwise. The pixel data offset then grows by 4 bytes per color.
    /// Example: a non-indexed table at 8 bits gives 256 colors and adds 1024 bytes. An indexed
    /// table of 16 entries adds 64 bytes.
    /// </summary>
    protected override void SerializeTo(Stream output)
    {
        var pixelDataOffset = this.header.GetPixelDataOffset();
        if (this.GetTable() != null)
        {
            if (this.GetTable().IsIndexed())
            {
                this.header.SetColorsUsed((uint)this.GetTable().GetCount());
            }
            else
            {
                this.header.SetColorsUsed(1u << this.BitsPerPixel);
            }
            this.header.SetPixelDataOffset(this.header.GetPixelDataOffset() + this.header.GetColorsUsed() * 4u);
        }
        var stream = new BaseStream(output);
        try
        {
            using (stream)
            {
                WriteTo(this, stream, this.header, this.GetTable(), this.GetTile());
            }
        }
        finally
        {
            // Restoring the saved offset keeps repeated serializations from adding the palette
            // size again on each call.
            this.header.SetPixelDataOffset(pixelDataOffset);
        }
    }
    /// <summary>
    /// Writes the values straight into the header; unlike Initialize, a negative height is not
    /// rejected here.
    /// </summary>
    protected override void SetDimensions(int width, int height)
    {
        this.header.SetWidth(width);
        this.header.SetHeight(height);
    }
    /// <summary>
    /// At 1, 4 or 8 bits the replacement table must be non-null and non-empty before the base check
    /// runs; other depths go straight to the base.
    /// </summary>
    protected override void ValidateRegion(DeltaTable current, DeltaTable replacement)
    {
        if (this.BitsPerPixel == 1 || this.BitsPerPixel == 4 || this.BitsPerPixel == 8)
        {
            if (replacement == null)
            {
                throw new System.ArgumentNullException(StringTable.Get(-75491267), StringTable.Get(-75491288));
            }
            if (replacement.GetCount() == 0)
            {
                throw new System.ArgumentOutOfRangeException(StringTable.Get(-75491211), StringTable.Get(-75491232));
            }
        }
        base.ValidateRegion(current, replacement);
    }
    /// <summary>
    /// For 1, 4 and 8 bits a table is required. Each entry is written as 4 bytes: the low byte
    /// first, then bits 8-15, then bits 16-23, then 255. Example: entry 0x00112233 is written as 33
    /// 22 11 FF.
    /// </summary>
    private static void WritePalette(BitmapHeader header, DeltaTable table, BaseStream stream)
    {
        if (header.GetBitsPerPixel() == 1 || header.GetBitsPerPixel() == 4 || header.GetBitsPerPixel() == 8)
        {
            if (table == null)
            {
                throw new System.ArgumentNullException(StringTable.Get(-75490348), StringTable.Get(-75491288));
            }
        }
        if (table != null)
        {
            byte[] gb = new byte[4];
            for (int i = 0; i < table.GetCount(); i++)
            {
                int hj;
                gb[3] =  (byte) 255;
                hj = table.GetEntry(i);
                byte b = (byte)((hj >> 16) & 0xFF);
                byte g = (byte)((hj >> 8) & 0xFF);
                byte r = (byte)((hj >> 0) & 0xFF);
                gb[2] =  (byte) b;
                gb[1] =  (byte) g;
                gb[0] =  (byte) r;
                stream.WriteBytes(gb);
            }
        }
    }
    /// <summary>
    /// The reader is attached as the source before the header is built. If anything throws, the
    /// reader is disposed and the exception rethrown; on success the image keeps it.
    /// </summary>
    private void Initialize(ImageReader reader, ushort bitsPerPixel, BitmapOrigin origin, double horizontalResolution, double verticalResolution, StoreOptions options)
    {
        try
        {
            this.SetSource(reader);
            this.Initialize(reader.GetImage().Width, reader.GetImage().Height, bitsPerPixel, reader.GetImage().GetTable(), origin, horizontalResolution, verticalResolution, options);
        }
        catch
        {
            reader.Dispose();
            throw;
        }
    }
    /// <summary>
    /// Rejects a negative height and any depth of 8 or less without a table. It then builds a fresh
    /// header, resets it and fills in size, depth and origin. The header is assigned before
    /// SetTable, so the properties see the new header.
    /// </summary>
    private void Initialize(int width, int height, ushort bitsPerPixel, DeltaTable table, BitmapOrigin origin, double horizontalResolution, double verticalResolution, StoreOptions options)
    {
        if (height < 0)
        {
            throw new ImageException(StringTable.Get(-75490365));
        }
        if (bitsPerPixel <= 8 && table == null)
        {
            throw new System.ArgumentException(StringTable.Get(-75490332), StringTable.Get(-75490480));
        }
        BitmapHeader imageStore = new BitmapHeader(options);
        imageStore.Reset();
        imageStore.SetHeight(height);
        imageStore.SetWidth(width);
        imageStore.SetBitsPerPixel(bitsPerPixel);
        imageStore.SetOrigin(origin);
        // Extended and profile options are copied field by field into the header's own options
        // object, which is cast to the same type. The two checks are independent, so each matching
        // type is copied.
        if (options != null)
        {
            if (options is ExtendedStoreOptions)
            {
                ExtendedStoreOptions colorSpace = (ExtendedStoreOptions)options;
                ExtendedStoreOptions graphicsStateColorSpace = (ExtendedStoreOptions)imageStore.GetOptions();
                ExtendedStoreOptions.CopyTo(colorSpace, graphicsStateColorSpace);
            }
            if (options is ProfileStoreOptions)
            {
                ProfileStoreOptions colorSpace = (ProfileStoreOptions)options;
                ProfileStoreOptions graphicsStateColorSpace = (ProfileStoreOptions)imageStore.GetOptions();
                ProfileStoreOptions.CopyTo(colorSpace, graphicsStateColorSpace);
            }
        }
        imageStore.SetHorizontalResolution((int)System.Math.Round(UnitConverter.FromDpi(horizontalResolution)));
        imageStore.SetVerticalResolution((int)System.Math.Round(UnitConverter.FromDpi(verticalResolution)));
        this.header = imageStore;
        this.SetTable(table);
    }
    /// <summary>
    /// Consumes regions from TileProcessor and estimates their memory, writing pixels for regions
    /// that fall inside the image bounds.
    /// </summary>
    private sealed class BitmapFrameWriter : ITileMemoryEstimator, ITileConsumer
    {
        private readonly ImageSourceBase source;
        private readonly PixelRowWriter writer;
        private readonly ColorSpaceInfo colorInfo;
        private readonly CmykTile bounds;

        public BitmapFrameWriter(ImageSourceBase source, PixelRowWriter writer, ColorSpaceInfo colorInfo, CmykTile bounds)
        {
            this.source = source;
            this.writer = writer;
            this.colorInfo = colorInfo;
            this.bounds = bounds;
        }
        /// <summary>
        /// The region is first clipped to the bounds, and an empty intersection writes nothing.
        /// Direct copying is used only when the source supports direct access and allows direct
        /// copies. Otherwise pixels are decoded with the source table, wrapped in a MaskedPixelSink
        /// built from clones of the mask offset and size when the source has a mask.
        /// </summary>
        public void Flush(CmykTile region)
        {
            region = CmykTile.Intersect(this.bounds, region);
            if (region.GetWidth() > 0 && region.GetHeight() > 0)
            {
                var sink = new BitmapImage.BitmapFrameWriter.PixelDataSink(this.writer);
                if (this.source.SupportsDirectAccess())
                {
                    if (this.source.IsDirectCopyAllowed())
                    {
                        using (var outputData = new DirectPixelCopier(this.source, this.colorInfo, this.bounds, sink))
                        {
                            this.source.CopyPixels(region, this.bounds, this.colorInfo, outputData);
                            return;
                        }
                    }
                }
                using (var decodedData = new PixelDecoder(this.source, this.bounds, sink, this.source.GetTable()))
                {
                    if (this.source.HasMask())
                    {
                        IPixelSink inputStream = new MaskedPixelSink(this.source.GetMaskOffset().Clone(), this.source.GetMaskSize().Clone(), decodedData);
                        this.source.DecodePixels(region, inputStream);
                        return;
                    }
                    this.source.DecodePixels(region, decodedData);
                }
            }
        }
        /// <summary>
        /// Returns total bytes for the region, not one row: a stride of 1200 over 50 rows gives
        /// 60000.
        /// </summary>
        public ulong GetRowSize(CmykTile region)
        {
            return (ulong)(this.writer.GetLayout(region).Stride * region.GetHeight());
        }
        public ulong GetStride(CmykTile region)
        {
            return (ulong)this.writer.GetLayout(region).Stride;
        }
        /// <summary>
        /// Sums the marshalled size of TileRecord, four ints (16 bytes) and one long (8 bytes);
        /// headerSize is 0 and adds nothing.
        /// </summary>
        public ulong GetHeaderSize()
        {
            int headerSize = 0;
            int bytesPer8bitPixel = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeTypes.TileRecord)) + System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)) * 4 + System.Runtime.InteropServices.Marshal.SizeOf(typeof(long));
            return (ulong)(bytesPer8bitPixel + headerSize);
        }
        /// <summary>
        /// Forwards decoded or copied pixel data to the row writer; the start and end offsets are
        /// ignored by every overload.
        /// </summary>
        internal sealed class PixelDataSink : IPixelSink, IPixelTarget
        {
            private readonly PixelRowWriter writer;

            public PixelDataSink(PixelRowWriter writer)
            {
                this.writer = writer;
            }
            public void WriteData(CmykTile region, int[] pixels, RegionOffset start, RegionOffset end)
            {
                this.writer.WriteRows(region, pixels);
            }
            public void WriteData(CmykTile region, byte[] data, RegionOffset start, RegionOffset end)
            {
                this.writer.WriteRows(region, data, 0);
            }
            /// <summary>
            /// The mapper overload is not supported and always throws NotSupportedException.
            /// </summary>
            public void WriteData(CmykTile region, byte[] data, RegionOffset start, RegionOffset end, ColorMapper mapper)
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
