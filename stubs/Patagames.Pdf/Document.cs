// Stand-in for the PDF SDK "Pdfium.Net" (assembly Patagames.Pdf, not served): documents, pages,
// page text and bitmaps, only the members the callers use. A document keeps the bytes it was
// loaded from; PdfPig reads them (page sizes, text), PDFsharp writes documents built from pages,
// and poppler's pdftoppm draws pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.Exceptions;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;
using PdfSharp.Pdf.IO;

namespace Patagames.Pdf.Net
{
    /// <summary>Start of the library. The stand-in has no licensed mode: every key is refused, as an invalid one.</summary>
    public static class PdfCommon
    {
        public static void Initialize(string licenseKey)
        {
            throw new PdfiumException(PdfiumException.ErrUnknown, "The licence key is not valid.");
        }
    }

    /// <summary>Interactive forms of a document. The stand-in fills in no forms.</summary>
    public class PdfForms
    {
    }

    public class PdfDocument : IDisposable
    {
        internal byte[] Data;
        internal string Password;
        internal UglyToad.PdfPig.PdfDocument Reader;
        private bool changed;

        private PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; private set; }

        public static PdfDocument Load(string path, PdfForms forms, string password)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                throw new PdfiumException(PdfiumException.ErrFile, "The file could not be opened: " + e.Message, e);
            }
            return Open(data, password);
        }

        /// <summary>Reads the stream from its position to its end; the stream stays open.</summary>
        public static PdfDocument Load(Stream stream, PdfForms forms, string password)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return Open(ms.ToArray(), password);
        }

        public static PdfDocument CreateNew()
        {
            return new PdfDocument();
        }

        private static PdfDocument Open(byte[] data, string password)
        {
            var doc = new PdfDocument { Data = data, Password = password };
            try
            {
                var options = new ParsingOptions();
                if (password != null)
                    options.Password = password;
                doc.Reader = UglyToad.PdfPig.PdfDocument.Open(data, options);
                int count = doc.Reader.NumberOfPages;
                for (int i = 0; i < count; i++)
                    doc.Pages.Add(new PdfPage(doc, i));
            }
            catch (PdfDocumentEncryptedException e)
            {
                throw new InvalidPasswordException(e);
            }
            catch (Exception e)
            {
                throw new BadFormatException(e);
            }
            return doc;
        }

        internal void Changed()
        {
            changed = true;
        }

        /// <summary>Writes the document. A loaded, unchanged document is written as it was read;
        /// otherwise its pages are copied into a new file.</summary>
        public void Save(string filename, SaveFlags flags, int version)
        {
            if (Data != null && !changed)
            {
                File.WriteAllBytes(filename, Data);
                return;
            }
            var sources = new Dictionary<PdfDocument, PdfSharp.Pdf.PdfDocument>();
            using (var output = new PdfSharp.Pdf.PdfDocument())
            {
                foreach (PdfPage page in Pages)
                {
                    PdfSharp.Pdf.PdfDocument source;
                    if (!sources.TryGetValue(page.Owner, out source))
                    {
                        source = PdfReader.Open(new MemoryStream(page.Owner.Data), page.Owner.Password, PdfDocumentOpenMode.Import);
                        sources.Add(page.Owner, source);
                    }
                    output.AddPage(source.Pages[page.Index]);
                }
                output.Save(filename);
            }
            foreach (var source in sources.Values)
                source.Dispose();
        }

        public void Dispose()
        {
            if (Reader != null)
                Reader.Dispose();
            Reader = null;
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfDocument document;
        private readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public PdfPage this[int index]
        {
            get { return pages[index]; }
        }

        internal void Add(PdfPage page)
        {
            pages.Add(page);
        }

        /// <summary>
        /// Inserts pages of another document at index. pageRange lists one-based pages and ranges,
        /// e.g. "1,3,5-7"; null or empty takes every page.
        /// </summary>
        public void ImportPages(PdfDocument sourceDoc, string pageRange, int index)
        {
            var imported = new List<PdfPage>();
            if (string.IsNullOrWhiteSpace(pageRange))
            {
                imported.AddRange(sourceDoc.Pages);
            }
            else
            {
                foreach (string part in pageRange.Split(','))
                {
                    string[] bounds = part.Split('-');
                    int first, last;
                    if (bounds.Length > 2 || !int.TryParse(bounds[0].Trim(), out first))
                        throw new PdfiumException(PdfiumException.ErrPage, "Invalid page range: " + pageRange);
                    last = first;
                    if (bounds.Length == 2 && !int.TryParse(bounds[1].Trim(), out last))
                        throw new PdfiumException(PdfiumException.ErrPage, "Invalid page range: " + pageRange);
                    if (first < 1 || last < first || last > sourceDoc.Pages.Count)
                        throw new PdfiumException(PdfiumException.ErrPage, "Page range " + pageRange + " is outside the document's " + sourceDoc.Pages.Count + " pages.");
                    for (int p = first; p <= last; p++)
                        imported.Add(sourceDoc.Pages[p - 1]);
                }
            }
            if (index < 0 || index > pages.Count)
                throw new PdfiumException(PdfiumException.ErrPage, "Insert index " + index + " is outside the document.");
            pages.InsertRange(index, imported);
            document.Changed();
        }

        public IEnumerator<PdfPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A page of the document it was read from (also when imported into another).</summary>
    public class PdfPage
    {
        internal readonly PdfDocument Owner;
        internal readonly int Index;
        private PdfText text;

        internal PdfPage(PdfDocument owner, int index)
        {
            Owner = owner;
            Index = index;
        }

        private UglyToad.PdfPig.Content.Page Read()
        {
            return Owner.Reader.GetPage(Index + 1);
        }

        /// <summary>Width in points (1/72 inch).</summary>
        public double Width
        {
            get { return Read().Width; }
        }

        /// <summary>Height in points (1/72 inch).</summary>
        public double Height
        {
            get { return Read().Height; }
        }

        public PdfText Text
        {
            get
            {
                if (text == null)
                    text = new PdfText(ContentOrderTextExtractor.GetText(Read()));
                return text;
            }
        }

        /// <summary>Draws the page scaled to width x height at (x, y) on the bitmap.</summary>
        public void Render(PdfBitmap bitmap, int x, int y, int width, int height, PageRotate rotate, RenderFlags flags)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdfium-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string pdf = Path.Combine(dir, "in.pdf");
                File.WriteAllBytes(pdf, Owner.Data);
                string outBase = Path.Combine(dir, "page");
                var args = new List<string> { "-f", (Index + 1).ToString(), "-l", (Index + 1).ToString(),
                    "-scale-to-x", width.ToString(), "-scale-to-y", height.ToString(), "-png", "-singlefile" };
                if ((flags & RenderFlags.FPDF_ANNOT) == 0)
                    args.Add("-hide-annotations");
                if (Owner.Password != null)
                    args.AddRange(new[] { "-opw", Owner.Password, "-upw", Owner.Password });
                args.Add(pdf);
                args.Add(outBase);
                try
                {
                    OfficeStandIn.OfficeTools.Run("pdftoppm", args);
                }
                catch (InvalidOperationException e)
                {
                    throw new PdfiumException(PdfiumException.ErrUnknown, "The page could not be rendered: " + e.Message);
                }
                using (var image = new Bitmap(outBase + ".png"))
                using (var g = Graphics.FromImage(bitmap.Image))
                    g.DrawImage(image, x, y, width, height);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }

    /// <summary>The text of a page in reading order.</summary>
    public class PdfText
    {
        private readonly string text;

        internal PdfText(string text)
        {
            this.text = text;
        }

        public int CountChars
        {
            get { return text.Length; }
        }

        public string GetText(int index, int count)
        {
            return text.Substring(index, count);
        }
    }

    /// <summary>A picture a page is rendered into.</summary>
    public class PdfBitmap : IDisposable
    {
        public PdfBitmap(int width, int height, bool useAlphaChannel)
        {
            Image = new Bitmap(width, height, useAlphaChannel ? PixelFormat.Format32bppArgb : PixelFormat.Format32bppRgb);
        }

        public Image Image { get; private set; }

        public void FillRect(int left, int top, int width, int height, Color color)
        {
            using (var g = Graphics.FromImage(Image))
            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, left, top, width, height);
        }

        public void Dispose()
        {
            Image.Dispose();
        }
    }
}
