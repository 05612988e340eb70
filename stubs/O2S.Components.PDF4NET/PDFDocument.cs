// Stand-in for the PDF library O2S.Components.PDF4NET (not served): only the members
// 035_ZalvaNo calls. Reading, page import, drawing of images, outlines, attachments and saving
// are done by PDFsharp. SerialNumber is kept but unlocks nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.PDFFile;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace O2S.Components.PDF4NET
{
    public enum PDFPageOrientation { Portrait, Landscape }

    public enum PDFPageSize { Letter, Legal, Executive, A3, A4, B4, B5, Tabloid }

    public enum PDFBookmarkDisplayStyle { Regular, Bold, Italic, BoldItalic }

    public enum PDFKeepAspectRatio { None, KeepWidth, KeepHeight, KeepBoth }

    public enum PDFImageCompression { None, Flate, JPEG }

    public class PDFDocument : IDisposable
    {
        internal readonly PdfDocument Pdf;

        public PDFDocument()
        {
            Pdf = new PdfDocument();
            Init();
        }

        /// <summary>Opens an existing PDF file for changes.</summary>
        public PDFDocument(string fileName)
        {
            Pdf = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
            Init();
        }

        private void Init()
        {
            Pages = new PDFPageCollection(this);
            Bookmarks = new PDFBookmarkCollection(this);
            Attachments = new List<PDFDocumentAttachment>();
            PageSize = PDFPageSize.Letter;
        }

        public string SerialNumber { get; set; }
        public PDFPageCollection Pages { get; private set; }
        public PDFBookmarkCollection Bookmarks { get; private set; }
        public List<PDFDocumentAttachment> Attachments { get; private set; }
        public PDFDocumentInformation DocumentInformation { get; set; }
        public PDFPageOrientation PageOrientation { get; set; }
        public PDFPageSize PageSize { get; set; }

        /// <summary>Adds a page of PageSize and PageOrientation.</summary>
        public PDFPage AddPage()
        {
            PdfPage page = Pdf.AddPage();
            XSize size = Size(PageSize);
            page.Width = XUnit.FromPoint(PageOrientation == PDFPageOrientation.Landscape ? size.Height : size.Width);
            page.Height = XUnit.FromPoint(PageOrientation == PDFPageOrientation.Landscape ? size.Width : size.Height);
            return new PDFPage(page);
        }

        private static XSize Size(PDFPageSize size)
        {
            switch (size)
            {
                case PDFPageSize.Legal: return new XSize(612, 1008);
                case PDFPageSize.Executive: return new XSize(522, 756);
                case PDFPageSize.A3: return new XSize(842, 1191);
                case PDFPageSize.A4: return new XSize(595, 842);
                case PDFPageSize.B4: return new XSize(709, 1001);
                case PDFPageSize.B5: return new XSize(499, 709);
                case PDFPageSize.Tabloid: return new XSize(792, 1224);
                default: return new XSize(612, 792);
            }
        }

        public void Save(string fileName)
        {
            if (DocumentInformation != null)
            {
                PDFDocumentInformation info = DocumentInformation;
                Pdf.Info.Author = info.Author ?? string.Empty;
                Pdf.Info.Subject = info.Subject ?? string.Empty;
                Pdf.Info.Keywords = info.Keywords ?? string.Empty;
                Pdf.Info.Creator = info.Creator ?? string.Empty;
                Pdf.Info.CreationDate = info.CreationDate;
                Pdf.Info.ModificationDate = info.ModDate;
            }
            foreach (PDFDocumentAttachment attachment in Attachments)
            {
                using (FileStream stream = File.OpenRead(attachment.FileName))
                {
                    Pdf.AddEmbeddedFile(Path.GetFileName(attachment.FileName), stream);
                }
            }
            Pdf.Save(fileName);
        }

        /// <summary>Saves the document; the flag (a compatibility switch) changes nothing here.</summary>
        public void Save(string fileName, bool flag)
        {
            Save(fileName);
        }

        public void Dispose()
        {
            Pdf.Dispose();
        }
    }

    public class PDFDocumentInformation
    {
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModDate { get; set; }
    }

    public class PDFDocumentAttachment
    {
        public string FileName { get; set; }
        public DateTime ModifyDate { get; set; }
        public DateTime CreationDate { get; set; }
    }

    public class PDFPage
    {
        internal PDFPage(PdfPage page)
        {
            Page = page;
            Canvas = new PDFCanvas(page);
        }

        internal PdfPage Page { get; private set; }

        public double Width
        {
            get { return Page.Width.Point; }
        }

        public double Height
        {
            get { return Page.Height.Point; }
        }

        public PDFCanvas Canvas { get; private set; }
    }

    public class PDFPageCollection
    {
        private readonly PDFDocument _document;

        internal PDFPageCollection(PDFDocument document)
        {
            _document = document;
        }

        public int Count
        {
            get { return _document.Pdf.PageCount; }
        }

        public PDFPage this[int index]
        {
            get { return new PDFPage(_document.Pdf.Pages[index]); }
        }

        /// <summary>Appends a page taken from another file.</summary>
        public void Add(PDFImportedPage page)
        {
            _document.Pdf.AddPage(page.Page);
        }
    }

    public class PDFBookmarkCollection
    {
        private readonly PDFDocument _document;

        internal PDFBookmarkCollection(PDFDocument document)
        {
            _document = document;
        }

        public int Count
        {
            get { return _document.Pdf.Outlines.Count; }
        }

        /// <summary>Adds a top-level bookmark to a page; the colour is not kept.</summary>
        public void Add(string title, PDFRgbColor color, bool opened, PDFBookmarkDisplayStyle style, PDFPage page, double top)
        {
            PdfOutline outline = _document.Pdf.Outlines.Add(title, page.Page, opened);
            switch (style)
            {
                case PDFBookmarkDisplayStyle.Bold: outline.Style = PdfOutlineStyle.Bold; break;
                case PDFBookmarkDisplayStyle.Italic: outline.Style = PdfOutlineStyle.Italic; break;
                case PDFBookmarkDisplayStyle.BoldItalic: outline.Style = PdfOutlineStyle.BoldItalic; break;
            }
        }
    }
}

namespace O2S.Components.PDF4NET.Graphics
{
    using O2S.Components.PDF4NET.Graphics.Shapes;

    public class PDFRgbColor
    {
        public PDFRgbColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
    }

    public class PDFCanvas
    {
        private readonly PdfPage _page;

        internal PDFCanvas(PdfPage page)
        {
            _page = page;
        }

        /// <summary>Draws an image into the box (x, y, width, height), rotated by angle degrees.</summary>
        public void DrawImage(PDFImage image, double x, double y, double width, double height, double angle, PDFKeepAspectRatio keepAspectRatio)
        {
            using (XGraphics g = XGraphics.FromPdfPage(_page))
            using (XImage picture = XImage.FromStream(new MemoryStream(image.Data)))
            {
                double w = width, h = height;
                double ratio = (double)image.Width / image.Height;
                switch (keepAspectRatio)
                {
                    case PDFKeepAspectRatio.KeepBoth:
                        if (w / h > ratio) w = h * ratio; else h = w / ratio;
                        break;
                    case PDFKeepAspectRatio.KeepWidth:
                        h = w / ratio;
                        break;
                    case PDFKeepAspectRatio.KeepHeight:
                        w = h * ratio;
                        break;
                }
                if (angle != 0)
                {
                    g.RotateAtTransform(angle, new XPoint(x, y));
                }
                g.DrawImage(picture, x, y, w, h);
            }
        }
    }
}

namespace O2S.Components.PDF4NET.Graphics.Shapes
{
    using System.Drawing;
    using System.IO;

    public class PDFImage
    {
        /// <summary>Takes the picture of a bitmap, stored as JPEG or PNG (Flate/None).</summary>
        public PDFImage(Bitmap bitmap, int index, PDFImageCompression compression)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, compression == PDFImageCompression.JPEG ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Png);
                Data = stream.ToArray();
            }
        }

        internal byte[] Data { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}

namespace O2S.Components.PDF4NET.PDFFile
{
    public class PDFImportedPage
    {
        internal PDFImportedPage(PdfPage page)
        {
            Page = page;
        }

        internal PdfPage Page { get; private set; }
    }

    public class PDFFile : IDisposable
    {
        private readonly PdfDocument _pdf;

        private PDFFile(PdfDocument pdf)
        {
            _pdf = pdf;
        }

        public static PDFFile FromFile(string fileName)
        {
            return new PDFFile(PdfReader.Open(fileName, PdfDocumentOpenMode.Import));
        }

        public int PageCount
        {
            get { return _pdf.PageCount; }
        }

        public PDFImportedPage[] ExtractPages()
        {
            PDFImportedPage[] pages = new PDFImportedPage[_pdf.PageCount];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = new PDFImportedPage(_pdf.Pages[i]);
            }
            return pages;
        }

        public void Dispose()
        {
            _pdf.Dispose();
        }
    }
}
