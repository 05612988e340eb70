/*
 * Wraps a mutable bitmap header object (`core`) that holds width, signed height, bit depth,
 * region, palette data and integer resolution, and reports these through the `ImageBase`
 * overrides. The path, stream and image constructors open a `StreamImageReader` and take its size
 * and palette. The width and height constructor skips the reader. Both routes end in the
 * dimension-based `Initialize`, which checks the inputs and builds a new `core`. To save,
 * `WritePixels` first updates the palette count and an offset in `core`. Static `Encode` then
 * writes the header, the palette entries and the pixel rows, in that order, to one `ImageData`.
 * Pixel rows come through `PixelSource`, which clips each request to the image bounds and fills a
 * `Table`.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class BitmapSurface : ImageBase
{
    /// <summary>
    /// Single source of geometry and resolution; replaced wholesale by Initialize and mutated in
    /// place by SetResolution, SetDimensions and WritePixels.
    /// </summary>
    private iwi core;

    public BitmapSurface(string path, ushort bitsPerPixel, svj region, double horizontalResolution, double verticalResolution)
    {
        if (path == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422882330));
        }
        StreamImageReader reader = new StreamImageReader(path);
        // When the file already decodes as a BitmapSurface, its core's chkv value is passed on so
        // Initialize can copy it into the new core; the other constructors pass null and skip that
        // copy.
        if (reader.cnhp() is BitmapSurface)
        {
            BitmapSurface source = (BitmapSurface)reader.cnhp();
            Initialize(reader, bitsPerPixel, region, horizontalResolution, verticalResolution, source.core.chkv());
        }
        else
        {
            Initialize(reader, bitsPerPixel, region, horizontalResolution, verticalResolution, null);
        }
    }

    public BitmapSurface(Stream stream, ushort bitsPerPixel, svj region, double horizontalResolution, double verticalResolution)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422882407));
        }
        Initialize(new StreamImageReader(stream), bitsPerPixel, region, horizontalResolution, verticalResolution, null);
    }

    public BitmapSurface(ImageBase2 image, ushort bitsPerPixel, svj region, double horizontalResolution, double verticalResolution)
    {
        if (image == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422882412));
        }
        Initialize(new StreamImageReader(image), bitsPerPixel, region, horizontalResolution, verticalResolution, null);
    }

    public BitmapSurface(int width, int height, ushort bitsPerPixel, ColorMap palette, svj region, double horizontalResolution, double verticalResolution)
    {
        Initialize(width, height, bitsPerPixel, palette, region, horizontalResolution, verticalResolution, null);
    }

    /// <summary>
    /// Used only through Wrap: it adopts an existing core without the height and palette checks
    /// that Initialize performs.
    /// </summary>
    private BitmapSurface(iwi core, ColorMap palette, mpg metadata) : base(palette)
    {
        this.core = core;
        if (metadata != null)
        {
            fezt(metadata);
        }
    }

    public override ColorFormat ChannelKind()
    {
        return ColorFormat.Bmp;
    }

    public nvs Palette()
    {
        return core.chkv();
    }

    public override ImageInfo Transform()
    {
        return core.chlu();
    }

    public override int Stride()
    {
        return core.chlt();
    }

    public svj Region()
    {
        return core.chli();
    }

    public override int Width()
    {
        return core.chlc();
    }

    public override int Height()
    {
        // The stored height may be signed (BMP headers use a negative height for top-down rows),
        // so only its magnitude is reported.
        return Math.Abs(core.chle());
    }

    public override int BitsPerPixel()
    {
        return core.chlg();
    }

    public override double HorizontalResolution()
    {
        // Resolution is kept as a rounded integer after conversion through aqo.akfe, so a value
        // read back is that integer converted by aqo.akfd and may differ slightly from what was
        // set.
        return aqo.akfd(core.chll());
    }

    /// <summary>
    /// Setting one axis rewrites both, re-storing the current vertical value as well.
    /// </summary>
    public override void HorizontalResolution(double value)
    {
        SetResolution(value, VerticalResolution());
    }

    public override double VerticalResolution()
    {
        return aqo.akfd(core.chln());
    }

    public override void VerticalResolution(double value)
    {
        SetResolution(HorizontalResolution(), value);
    }

    public override void SetResolution(double horizontal, double vertical)
    {
        // Math.Round defaults to rounding halves to even, so a converted 2834.5 is stored as 2834
        // and 2835.5 as 2836.
        core.chlm((int)Math.Round(aqo.akfe(horizontal)));
        core.chlo((int)Math.Round(aqo.akfe(vertical)));
    }

    public override OutputOptions CreateAccessor(object[] arguments)
    {
        return new mtp();
    }

    public override Bitmap ToBitmap()
    {
        // Depths outside the switch, such as 32 or any unexpected value, fall back to 32-bit ARGB;
        // 16 bits is treated as RGB555.
        System.Drawing.Imaging.PixelFormat format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        switch (BitsPerPixel())
        {
            case 1:
                format = System.Drawing.Imaging.PixelFormat.Format1bppIndexed;
                break;
            case 8:
                format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
                break;
            case 16:
                format = System.Drawing.Imaging.PixelFormat.Format16bppRgb555;
                break;
            case 24:
                format = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                break;
            case 4:
                format = System.Drawing.Imaging.PixelFormat.Format4bppIndexed;
                break;
        }

        Bitmap bitmap = new Bitmap(Width(), Height(), format);
        // Pixels for the aeei region are read as ints and copied into the new bitmap together with
        // the fbcb palette.
        int[] data = ffai(aeei());
        pmx.duxw(bitmap, data, aeei(), fbcb());
        return bitmap;
    }

    internal static BitmapSurface Wrap(iwi core, ColorMap palette, mpg metadata)
    {
        return new BitmapSurface(core, palette, metadata);
    }

    /// <summary>
    /// All steps write sequentially into the same ImageData, so the order chly, palette entries,
    /// pixel rows fixes the output layout.
    /// </summary>
    internal static void Encode(ImageBase2 image, ImageData data, iwi info, ColorMap palette, Bounds2 bounds)
    {
        info.chly(data);
        WritePalette(info, palette, data);
        Table table = Builder.gbhu(data, info, palette);
        Header header = new Header();
        header.dhya(info.chlu());
        header.dhyc(palette);
        header.dhyi(image.fezo());
        header.dhyk(image.fezq());
        header.dhyg(image.fezm());
        header.dhym(info.chlt());
        PixelSource source = new PixelSource(image, table, header, bounds);
        Manager.cqgf(image.aeei(), source, image);
        if (!info.chlv())
        {
            data.bazy(info.chkz());
        }
    }

    protected override bool IsSupported(ErrorReporter.ContentKind kind)
    {
        if (kind == ErrorReporter.ContentKind.Far || kind == ErrorReporter.ContentKind.Hui)
        {
            return true;
        }
        return base.IsSupported(kind);
    }

    protected override void WritePixels(Stream stream)
    {
        // Palette count is the map's own dckt when dckv holds, else the full size for the depth,
        // e.g. 8 bits gives 1 << 8 = 256. The offset from chla then grows by four bytes per entry
        // reported by chlp, matching the four-byte entries WritePalette emits; 256 entries add
        // 1024.
        if (fbcb() != null)
        {
            if (fbcb().dckv())
            {
                core.chlq((uint)fbcb().dckt());
            }
            else
            {
                core.chlq((uint)(1 << BitsPerPixel()));
            }
            iwi info = core;
            info.chlb(info.chla() + core.chlp() * 4u);
        }
        // The ImageData is disposed even when Encode throws.
        ImageData data = new ImageData(stream);
        try
        {
            Encode(this, data, core, fbcb(), aeei());
        }
        finally
        {
            data.Dispose();
        }
    }

    protected override void SetDimensions(int width, int height)
    {
        core.chld(width);
        core.chlf(height);
    }

    protected override void ValidateChange(ColorMap oldPalette, ColorMap newPalette)
    {
        // Indexed depths 1, 4 and 8 need a palette that exists and has at least one entry; other
        // depths go straight to the base check.
        if (BitsPerPixel() == 1 || BitsPerPixel() == 4 || BitsPerPixel() == 8)
        {
            if (newPalette == null)
            {
                throw new ArgumentNullException(StringTable.ypf(1422882425), StringTable.ypf(1422882374));
            }
            if (newPalette.dckt() == 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.ypf(1422882689), StringTable.ypf(1422882702));
            }
        }
        base.ValidateChange(oldPalette, newPalette);
    }

    private static void WritePalette(iwi info, ColorMap palette, ImageData data)
    {
        // Same indexed-depth rule as ValidateChange, checked again at write time because Encode is
        // static and can receive any palette.
        if ((info.chlg() == 1 || info.chlg() == 4 || info.chlg() == 8) && palette == null)
        {
            throw new ArgumentNullException(StringTable.ypf(1422882594), StringTable.ypf(1422882374));
        }
        if (palette != null)
        {
            // One buffer is reused for every entry in blue, green, red, 255 order; for color
            // 0x00FF8040 the bytes written are 0x40, 0x80, 0xFF, 0xFF.
            byte[] entry = new byte[4];
            for (int index = 0; index < palette.dckt(); ++index)
            {
                entry[3] = byte.MaxValue;
                int color = palette.dcky(index);
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)color;
                entry[2] = red;
                entry[1] = green;
                entry[0] = blue;
                data.abyp(entry);
            }
        }
    }

    /// <summary>
    /// The reader is disposed only when setup fails; on success it stays registered through fezt.
    /// </summary>
    private void Initialize(StreamImageReader reader, ushort bitsPerPixel, svj region, double horizontalResolution, double verticalResolution, nvs sourcePalette)
    {
        try
        {
            fezt(reader);
            Initialize(reader.cnhp().Width(), reader.cnhp().Height(), bitsPerPixel, reader.cnhp().fbcb(), region, horizontalResolution, verticalResolution, sourcePalette);
        }
        catch
        {
            reader.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Preconditions: height must not be negative, and any depth of 8 bits or less, including 2 or
    /// 3, needs a palette; width is not checked here.
    /// </summary>
    private void Initialize(int width, int height, ushort bitsPerPixel, ColorMap palette, svj region, double horizontalResolution, double verticalResolution, nvs sourcePalette)
    {
        if (height < 0)
        {
            throw new kzm(StringTable.ypf(1422882607));
        }
        if (bitsPerPixel <= 8 && palette == null)
        {
            throw new ArgumentException(StringTable.ypf(1422882578), StringTable.ypf(1422882654));
        }
        iwi info = new iwi(sourcePalette);
        info.chlw();
        info.chlf(height);
        info.chld(width);
        info.chlh(bitsPerPixel);
        info.chlj(region);
        if (sourcePalette != null)
        {
            // The copy runs only for these two types and casts the new core's chkv to the same
            // type as the source.
            if (sourcePalette is PaletteHelper)
            {
                PaletteHelper.bqem((PaletteHelper)sourcePalette, (PaletteHelper)info.chkv());
            }
            if (sourcePalette is ColorHelper)
            {
                ColorHelper.dxon((ColorHelper)sourcePalette, (ColorHelper)info.chkv());
            }
        }
        info.chlm((int)Math.Round(aqo.akfe(horizontalResolution)));
        info.chlo((int)Math.Round(aqo.akfe(verticalResolution)));
        // core is assigned before fbcc runs, so members that read core, such as BitsPerPixel,
        // already see the new header.
        core = info;
        fbcc(palette);
    }

    /// <summary>
    /// Feeds rows of the source image into the Table, clipping every request to the owner bounds.
    /// </summary>
    private sealed class PixelSource : gwf, itn, Callback
    {
        private ImageBase2 source;
        private Table table;
        private Header header;
        private Bounds2 owner;

        public PixelSource(ImageBase2 source, Table table, Header header, Bounds2 owner)
        {
            this.source = source;
            this.table = table;
            this.header = header;
            this.owner = owner;
        }

        internal sealed class BufferWriter : FrameArgs, Context
        {
            private Table target;

            public BufferWriter(Table target)
            {
                this.target = target;
            }

            /// <summary>
            /// Both overloads forward pixels straight into the Table; the int form uses fmds, the
            /// byte form fmdt at offset 0.
            /// </summary>
            public void Process(Bounds2 bounds, int[] pixels, ralvavex first, ralvavex second)
            {
                target.fmds(bounds, pixels);
            }

            public void Process(Bounds2 bounds, byte[] pixels, ralvavex first, ralvavex second)
            {
                target.fmdt(bounds, pixels, 0);
            }
        }

        public nie Descriptor()
        {
            return source.afsz();
        }

        public void Descriptor(nie value)
        {
            throw new NotSupportedException();
        }

        public void Process(Bounds2 bounds)
        {
            // After clipping, a request with zero or negative width or height writes nothing.
            bounds = Bounds2.chyu(owner, bounds);
            if (bounds.chyb() > 0 && bounds.chyd() > 0)
            {
                BufferWriter writer = new BufferWriter(table);
                // Frame-based sources with both akeu and fezi go through akfa. All others are read
                // by rows via akez, wrapped in a pyb converter when bfkq holds.
                if (source.akeu() && source.fezi())
                {
                    wuy frames = new wuy(source, header, owner, writer);
                    try
                    {
                        source.akfa(bounds, owner, header, frames);
                        return;
                    }
                    finally
                    {
                        frames.Dispose();
                    }
                }
                rrs rows = new rrs(source, owner, writer, source.fbcb());
                try
                {
                    if (source.bfkq())
                    {
                        Context converter = new pyb(source.bfks().czhg(), source.bfkj().czhg(), rows);
                        source.akez(bounds, converter);
                    }
                    else
                    {
                        source.akez(bounds, rows);
                    }
                    return;
                }
                finally
                {
                    rows.Dispose();
                }
            }
        }

        public ulong ByteCount(Bounds2 bounds)
        {
            // Row byte count times row count; for drgb 300 and height 10 this is 3000.
            return (ulong)(table.drfy(bounds).drgb * bounds.chyd());
        }

        public ulong ElementBytes(Bounds2 bounds)
        {
            return (ulong)table.drfy(bounds).drgb;
        }

        public ulong HeaderSize()
        {
            // Adds four ints and a long, 4 * 4 + 8 = 24 bytes, to the size of the marshalled
            // struct.
            int structSize = Marshal.SizeOf(typeof(ott.otu));
            int fieldsSize = Marshal.SizeOf(typeof(int)) * 4 + Marshal.SizeOf(typeof(long));
            return (ulong)(structSize + fieldsSize);
        }
    }
}
