// Stand-in for the PDF library "DraneZo": devices that make pictures of pages. Pages are
// rendered by poppler's pdftoppm (started as a process); other picture formats are made from
// its PNG with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DraneZo.Devices
{
    public sealed class Resolution
    {
        public Resolution(int value) : this(value, value) { }
        public Resolution(int valueX, int valueY) { X = valueX; Y = valueY; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public sealed class RenderingOptions
    {
        public bool SystemFontsNativeRendering { get; set; }
        public bool ConvertFontsToUnicodeTTF { get; set; }
        public bool UseNewImagingEngine { get; set; }
    }

    public abstract class Device { }

    public abstract class DocumentDevice : Device
    {
        public abstract void Process(Document document, int fromPage, int toPage, Stream output);

        public void Process(Document document, Stream output) => Process(document, 1, document.Pages.Count, output);

        public void Process(Document document, string outputFileName) => Process(document, 1, document.Pages.Count, outputFileName);

        public void Process(Document document, int fromPage, int toPage, string outputFileName)
        {
            using (var fs = File.Create(outputFileName))
                Process(document, fromPage, toPage, fs);
        }
    }

    public abstract class PageDevice : Device
    {
        public abstract void Process(Page page, Stream output);

        public void Process(Page page, string outputFileName)
        {
            using (var fs = File.Create(outputFileName))
                Process(page, fs);
        }
    }

    public abstract class ImageDevice : PageDevice
    {
        protected ImageDevice() : this(new Resolution(150)) { }
        protected ImageDevice(Resolution resolution) { Resolution = resolution; }
        protected ImageDevice(int width, int height, Resolution resolution) : this(resolution) { Width = width; Height = height; }

        public Resolution Resolution { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public RenderingOptions RenderingOptions { get; set; } = new RenderingOptions();

        internal virtual string RenderFormat => "png";
        internal virtual int Quality => 100;

        /// <summary>The page rendered by pdftoppm in RenderFormat (and resized to Width x Height if set).</summary>
        internal byte[] Render(Page page)
        {
            string dir = Engine.NewTempDir();
            try
            {
                string pdf = page.Owner.WriteTemp(dir);
                var res = Resolution ?? new Resolution(150);
                byte[] data = Engine.RenderPage(pdf, page.Number, res.X, res.Y, Width > 0 || Height > 0 ? "png" : RenderFormat, Quality, dir);
                if (Width > 0 || Height > 0)
                {
                    using (var src = new Bitmap(new MemoryStream(data)))
                    {
                        int w = Width > 0 ? Width : src.Width * Height / src.Height;
                        int h = Height > 0 ? Height : src.Height * Width / src.Width;
                        using (var b = new Bitmap(src, w, h))
                            data = Encode(b, RenderFormat == "jpeg" ? ImageFormat.Jpeg : RenderFormat == "tiff" ? ImageFormat.Tiff : ImageFormat.Png, Quality);
                    }
                }
                return data;
            }
            finally { Engine.DeleteDir(dir); }
        }

        internal static byte[] Encode(Bitmap b, ImageFormat format, int quality)
        {
            if (format.Guid == ImageFormat.Jpeg.Guid)
                return Optimization.Optimizer.EncodeJpeg(b, quality);
            var ms = new MemoryStream();
            b.Save(ms, format);
            return ms.ToArray();
        }

        internal void Convert(Page page, Stream output, ImageFormat format)
        {
            using (var src = new Bitmap(new MemoryStream(Render(page))))
            {
                byte[] d = Encode(src, format, 100);
                output.Write(d, 0, d.Length);
            }
        }

        public override void Process(Page page, Stream output)
        {
            byte[] d = Render(page);
            output.Write(d, 0, d.Length);
        }
    }

    public sealed class PngDevice : ImageDevice
    {
        public PngDevice() { }
        public PngDevice(Resolution resolution) : base(resolution) { }
        public PngDevice(int width, int height) : base(width, height, new Resolution(150)) { }
        public PngDevice(int width, int height, Resolution resolution) : base(width, height, resolution) { }
    }

    public sealed class JpegDevice : ImageDevice
    {
        readonly int quality = 100;
        public JpegDevice() { }
        public JpegDevice(Resolution resolution) : base(resolution) { }
        public JpegDevice(int quality) { this.quality = quality; }
        public JpegDevice(Resolution resolution, int quality) : base(resolution) { this.quality = quality; }
        public JpegDevice(int width, int height) : base(width, height, new Resolution(150)) { }
        public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution) { this.quality = quality; }
        internal override string RenderFormat => "jpeg";
        internal override int Quality => quality;
    }

    public sealed class BmpDevice : ImageDevice
    {
        public BmpDevice() { }
        public BmpDevice(Resolution resolution) : base(resolution) { }
        public BmpDevice(int width, int height, Resolution resolution) : base(width, height, resolution) { }
        public override void Process(Page page, Stream output) => Convert(page, output, ImageFormat.Bmp);
    }

    public sealed class GifDevice : ImageDevice
    {
        public GifDevice() { }
        public GifDevice(Resolution resolution) : base(resolution) { }
        public GifDevice(int width, int height, Resolution resolution) : base(width, height, resolution) { }
        public override void Process(Page page, Stream output) => Convert(page, output, ImageFormat.Gif);
    }

    /// <summary>EMF: libgdiplus cannot write metafiles, so the rendered page (PNG) is made an
    /// EMF by LibreOffice headless.</summary>
    public sealed class EmfDevice : ImageDevice
    {
        public EmfDevice() { }
        public EmfDevice(Resolution resolution) : base(resolution) { }
        public EmfDevice(int width, int height, Resolution resolution) : base(width, height, resolution) { }

        public override void Process(Page page, Stream output)
        {
            byte[] emf = Engine.ConvertFile(Render(page), "page.png", "emf");
            output.Write(emf, 0, emf.Length);
        }
    }

    public sealed class TiffSettings
    {
        public bool SkipBlankPages { get; set; }
        public ColorDepth Depth { get; set; }
        public CompressionType Compression { get; set; }
    }

    public enum ColorDepth { Default, Format24bpp, Format8bpp, Format4bpp, Format1bpp }

    public enum CompressionType { LZW, CCITT4, CCITT3, RLE, None }

    /// <summary>Pages into one TIFF: a single page straight from pdftoppm, several pages joined
    /// into a multi-page TIFF by tiffcp (Debian's libtiff-tools).</summary>
    public sealed class TiffDevice : DocumentDevice
    {
        public TiffDevice() : this(new Resolution(150)) { }
        public TiffDevice(Resolution resolution) { Resolution = resolution; }
        public TiffDevice(Resolution resolution, TiffSettings settings) : this(resolution) { Settings = settings; }

        public Resolution Resolution { get; set; }
        public TiffSettings Settings { get; set; } = new TiffSettings();
        public RenderingOptions RenderingOptions { get; set; } = new RenderingOptions();

        public override void Process(Document document, int fromPage, int toPage, Stream output)
        {
            if (fromPage < 1) fromPage = 1;
            if (toPage > document.Pages.Count) toPage = document.Pages.Count;
            string dir = Engine.NewTempDir();
            try
            {
                string pdf = document.WriteTemp(dir);
                var res = Resolution ?? new Resolution(150);
                if (fromPage == toPage)
                {
                    byte[] one = Engine.RenderPage(pdf, fromPage, res.X, res.Y, "tiff", 100, dir);
                    output.Write(one, 0, one.Length);
                    return;
                }
                // Several pages: one TIFF per page from pdftoppm, joined by libtiff's tiffcp.
                var parts = new List<string>();
                for (int p = fromPage; p <= toPage; p++)
                {
                    string part = Path.Combine(dir, "part" + p + ".tif");
                    File.WriteAllBytes(part, Engine.RenderPage(pdf, p, res.X, res.Y, "tiff", 100, dir));
                    parts.Add(part);
                }
                if (parts.Count == 0) return;
                string joined = Path.Combine(dir, "all.tif");
                parts.Add(joined);
                var r = Engine.Run("tiffcp", parts, dir);
                if (r.Item1 != 0 || !File.Exists(joined))
                    throw new PdfException("tiffcp failed: " + r.Item3.Trim());
                byte[] all = File.ReadAllBytes(joined);
                output.Write(all, 0, all.Length);
            }
            finally { Engine.DeleteDir(dir); }
        }
    }
}
