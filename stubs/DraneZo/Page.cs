// Stand-in for the PDF library "DraneZo": a page. Drawing (stamps, paragraphs) is handed on to
// PDFsharp's XGraphics; rendering to pictures to poppler's pdftoppm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;

namespace DraneZo
{
    public sealed class Page
    {
        internal readonly Document Owner;
        internal PdfPage PdfPage;
        PageInfo pageInfo;
        Paragraphs paragraphs;
        Resources resources;
        Annotations.AnnotationCollection annotations;
        Watermark watermark;

        internal void ResetCaches()
        {
            resources = null;
            annotations = null;
        }

        internal Page(Document owner, PdfPage page)
        {
            Owner = owner;
            PdfPage = page;
        }

        /// <summary>The 1-based position of the page in its document.</summary>
        public int Number
        {
            get
            {
                var pages = Owner.Pdf.Pages;
                for (int i = 0; i < pages.Count; i++)
                    if (ReferenceEquals(pages[i], PdfPage)) return i + 1;
                return 0;
            }
        }

        public Rotation Rotate
        {
            get
            {
                switch (((PdfPage.Rotate % 360) + 360) % 360)
                {
                    case 90: return Rotation.on90;
                    case 180: return Rotation.on180;
                    case 270: return Rotation.on270;
                    default: return Rotation.None;
                }
            }
            set
            {
                PdfPage.Rotate = (int)value * 90;
                Owner.Touch();
            }
        }

        /// <summary>The page box (media box), unrotated.</summary>
        public Rectangle Rect
        {
            get { return Rectangle.From(PdfPage.MediaBox); }
            set { SetBox(value); }
        }

        public Rectangle MediaBox
        {
            get { return Rectangle.From(PdfPage.MediaBox); }
            set { PdfPage.MediaBox = value.ToPdf(); Owner.Touch(); }
        }

        public Rectangle CropBox
        {
            get { return PdfPage.HasCropBox ? Rectangle.From(PdfPage.CropBox) : MediaBox; }
            set { PdfPage.CropBox = value.ToPdf(); Owner.Touch(); }
        }

        void SetBox(Rectangle r)
        {
            PdfPage.MediaBox = r.ToPdf();
            if (PdfPage.HasCropBox) PdfPage.CropBox = r.ToPdf();
            Owner.Touch();
        }

        public PageInfo PageInfo => pageInfo ?? (pageInfo = new PageInfo(this));

        public void SetPageSize(double width, double height)
        {
            SetBox(new Rectangle(0, 0, width, height));
        }

        public Paragraphs Paragraphs => paragraphs ?? (paragraphs = new Paragraphs(this));

        public Resources Resources => resources ?? (resources = new Resources(Owner, PdfPage.Elements.GetDictionary("/Resources"), PdfPage));

        public Annotations.AnnotationCollection Annotations => annotations ?? (annotations = new Annotations.AnnotationCollection(this));

        public Watermark Watermark
        {
            get { return watermark ?? (watermark = new Watermark(null, new Rectangle(0, 0, 0, 0))); }
            set
            {
                watermark = value;
                if (value?.Image != null && value.Position.Width > 0 && value.Position.Height > 0)
                {
                    var ms = new MemoryStream();
                    value.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    var st = new ImageStamp(ms) { Background = true, XIndent = value.Position.LLX, YIndent = value.Position.LLY, Width = value.Position.Width, Height = value.Position.Height };
                    AddStamp(st);
                }
            }
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<PdfDictionary, Dictionary<string, string>> imageNames =
            new System.Runtime.CompilerServices.ConditionalWeakTable<PdfDictionary, Dictionary<string, string>>();

        public void AddStamp(Stamp stamp)
        {
            var keys = PdfPage.Resources.Elements.GetDictionary("/XObject")?.Elements.Keys.ToList() ?? new List<string>();
            var contents = PdfPage.Contents.Elements.ToList();
            stamp.Put(this);
            // PDFsharp names the pictures it adds /I<n> (and keeps using that name where pages share resources);
            // this library names them /Im<n>, in the resources and in the new content.
            var xo = PdfPage.Resources.Elements.GetDictionary("/XObject");
            if (xo != null)
            {
                var names = imageNames.GetOrCreateValue(xo);
                foreach (var key in xo.Elements.Keys.Except(keys).Where(k => xo.Elements.GetDictionary(k)?.Elements.GetName("/Subtype") == "/Image").ToList())
                {
                    int n = 0;
                    while (xo.Elements.ContainsKey("/Im" + n)) n++;
                    xo.Elements[names[key] = "/Im" + n] = xo.Elements[key];
                    xo.Elements.Remove(key);
                }
                var latin1 = System.Text.Encoding.GetEncoding(28591);
                foreach (var c in PdfPage.Contents.Elements.Except(contents).Select(i => (PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)i).Value))
                    c.Stream.Value = latin1.GetBytes(System.Text.RegularExpressions.Regex.Replace(latin1.GetString(c.Stream.Value), @"/I\d+(?= Do)",
                        m => names.TryGetValue(m.Value, out var v) ? v : m.Value));
            }
            Owner.Touch();
        }

        public void Accept(Text.TextAbsorber absorber)
        {
            absorber.Visit(this);
        }

        public MemoryStream ConvertToPNGMemoryStream()
        {
            var ms = new MemoryStream();
            new Devices.PngDevice().Process(this, ms);
            ms.Position = 0;
            return ms;
        }

        public void FreeMemory() { }

        public void Dispose() { }

        internal XGraphics Graphics(bool background)
        {
            return XGraphics.FromPdfPage(PdfPage, background ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append);
        }

        /// <summary>Width/height of the page as seen (rotation applied).</summary>
        internal double ShownWidth => (PdfPage.Rotate / 90) % 2 != 0 ? PdfPage.MediaBox.Height : PdfPage.MediaBox.Width;
        internal double ShownHeight => (PdfPage.Rotate / 90) % 2 != 0 ? PdfPage.MediaBox.Width : PdfPage.MediaBox.Height;

        /// <summary>Puts the paragraphs added since the last layout onto the page, top to bottom,
        /// inside the margins; text that does not fit goes on to new pages after this one.</summary>
        internal void LayoutParagraphs()
        {
            if (paragraphs == null || paragraphs.Pending.Count == 0) return;
            var items = paragraphs.Pending.ToList();
            paragraphs.Pending.Clear();
            Page current = this;
            var m = PageInfo.Margin;
            double y = m.Top;
            XGraphics g = null;
            try
            {
                foreach (var item in items)
                {
                    double left = m.Left, width = current.ShownWidth - m.Left - m.Right;
                    if (g == null) g = current.Graphics(false);
                    if (item is Image img)
                    {
                        using (var xi = img.Load())
                        {
                            double w = img.FixWidth > 0 ? img.FixWidth : xi.PointWidth;
                            double h = img.FixHeight > 0 ? img.FixHeight : xi.PointHeight;
                            if (img.FixWidth <= 0 && img.FixHeight > 0) w = xi.PointWidth * h / xi.PointHeight;
                            if (img.FixHeight <= 0 && img.FixWidth > 0) h = xi.PointHeight * w / xi.PointWidth;
                            double maxH = current.ShownHeight - m.Top - m.Bottom;
                            if (w > width) { h = h * width / w; w = width; }
                            if (h > maxH) { w = w * maxH / h; h = maxH; }
                            if (y + h > current.ShownHeight - m.Bottom + 0.01 && y > m.Top)
                            {
                                g.Dispose(); g = null;
                                current = NextPage(current);
                                g = current.Graphics(false);
                                y = m.Top;
                            }
                            double top = y + (img.Margin?.Top ?? 0);
                            g.DrawImage(xi, left + (img.Margin?.Left ?? 0), top, w, h);
                            y = top + h;
                        }
                    }
                    else if (item is Text.TextFragment tf)
                    {
                        var font = tf.TextState.ToXFont();
                        var brush = new XSolidBrush(tf.TextState.ForegroundColor.ToXColor());
                        double lineH = font.GetHeight();
                        foreach (var line in Wrap(g, tf.Text ?? "", font, width))
                        {
                            if (y + lineH > current.ShownHeight - m.Bottom && y > m.Top)
                            {
                                g.Dispose(); g = null;
                                current = NextPage(current);
                                g = current.Graphics(false);
                                y = m.Top;
                            }
                            g.DrawString(line, font, brush, new XRect(left, y, width, lineH), XStringFormats.TopLeft);
                            y += lineH;
                        }
                    }
                }
            }
            finally
            {
                g?.Dispose();
            }
            Owner.Touch();
        }

        Page NextPage(Page current)
        {
            int n = current.Number;
            var p = Owner.Pages.Insert(n + 1);
            p.SetPageSize(current.PdfPage.MediaBox.Width, current.PdfPage.MediaBox.Height);
            p.pageInfo = new PageInfo(p) { Margin = PageInfo.Margin };
            return p;
        }

        static IEnumerable<string> Wrap(XGraphics g, string text, XFont font, double width)
        {
            foreach (var raw in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                string rest = raw.Replace("\t", "    ");
                if (rest.Length == 0) { yield return ""; continue; }
                while (rest.Length > 0)
                {
                    int fit = rest.Length;
                    if (g.MeasureString(rest, font).Width > width)
                    {
                        int lo = 1, hi = rest.Length;
                        while (lo < hi)
                        {
                            int mid = (lo + hi + 1) / 2;
                            if (g.MeasureString(rest.Substring(0, mid), font).Width <= width) lo = mid; else hi = mid - 1;
                        }
                        fit = lo;
                        int sp = rest.LastIndexOf(' ', Math.Min(fit, rest.Length - 1));
                        if (sp > 0 && fit < rest.Length) fit = sp + 1;
                    }
                    yield return rest.Substring(0, fit).TrimEnd();
                    rest = rest.Substring(fit);
                }
            }
        }
    }

    public sealed class PageInfo
    {
        readonly Page page;
        internal PageInfo(Page p)
        {
            page = p;
            Margin = new MarginInfo(90, 72, 90, 72);
        }

        public double Width
        {
            get => page.PdfPage.MediaBox.Width;
            set => page.SetPageSize(value, Height);
        }

        public double Height
        {
            get => page.PdfPage.MediaBox.Height;
            set => page.SetPageSize(Width, value);
        }

        public MarginInfo Margin { get; set; }

        public bool IsLandscape { get; set; }
    }

    public sealed class MarginInfo
    {
        public MarginInfo() { }
        public MarginInfo(double left, double bottom, double right, double top)
        {
            Left = left; Bottom = bottom; Right = right; Top = top;
        }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }

    public abstract class BaseParagraph
    {
        public MarginInfo Margin { get; set; } = new MarginInfo();
    }

    public sealed class Paragraphs
    {
        internal readonly List<BaseParagraph> Pending = new List<BaseParagraph>();
        readonly Page page;
        internal Paragraphs(Page p) { page = p; }

        public void Add(BaseParagraph paragraph)
        {
            Pending.Add(paragraph);
            page.Owner.Touch();
        }

        public int Count => Pending.Count;
    }

    /// <summary>A picture paragraph, from a file or a stream.</summary>
    public sealed class Image : BaseParagraph
    {
        public string File { get; set; }
        public Stream ImageStream { get; set; }
        public double FixWidth { get; set; }
        public double FixHeight { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        internal PdfSharp.Drawing.XImage Load()
        {
            byte[] data = ImageStream != null ? Engine.ReadAll(ImageStream) : System.IO.File.ReadAllBytes(File);
            return ImageData.ToXImage(data);
        }
    }
}
