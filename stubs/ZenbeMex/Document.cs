// Stand-in for the word-processing library "ZenbeMex": the document class with loading, saving in
// the formats the applications call, page count and appending documents. A document is held in its
// loaded format and turned into .docx (edited with DocumentFormat.OpenXml) when it is changed;
// every conversion is handed on to LibreOffice headless, page images to poppler-utils' pdftoppm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using OfficeStandIn;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ZenbeMex
{
    public enum SaveFormat
    {
        Unknown = 0,
        Doc = 10,
        Docx = 20,
        Rtf = 30,
        Pdf = 40,
        Html = 50,
        Mhtml = 51,
        Epub = 52,
        Odt = 60,
        Text = 70,
        Tiff = 100,
        Png = 101,
        Bmp = 102,
        Emf = 103,
        Jpeg = 104,
        Gif = 105,
    }

    public enum LoadFormat
    {
        Auto = 0,
        Doc = 10,
        Docx = 20,
        Rtf = 30,
        Html = 50,
        Mhtml = 51,
        Odt = 60,
        Text = 70,
        Pdf = 80,
    }

    public enum ImportFormatMode
    {
        UseDestinationStyles = 0,
        KeepSourceFormatting = 1,
        KeepDifferentStyles = 2,
    }

    public enum PaperSize
    {
        A3 = 0,
        A4 = 1,
        B4 = 3,
        B5 = 4,
        Executive = 5,
        Legal = 7,
        Letter = 8,
        Tabloid = 11,
    }

    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2,
    }

    /// <summary>Thrown when a document is encrypted and no usable password was given.</summary>
    public class IncorrectPasswordException : Exception
    {
        public IncorrectPasswordException(string message) : base(message) { }
    }

    /// <summary>Thrown when the file cannot be read as a document.</summary>
    public class UnsupportedFileFormatException : Exception
    {
        public UnsupportedFileFormatException(string message) : base(message) { }
    }

    public class Document : CompositeNode
    {
        // The loaded bytes and their format (extension without dot) while the document is unchanged.
        byte[] _data;
        string _ext;
        // The HTML file it was loaded from: converted in place while unchanged, so relative links resolve.
        string _file;
        // The open .docx package once the document is edited.
        MemoryStream _stream;
        internal WordprocessingDocument Package;
        // A PDF rendering of the current content, made on demand for page counts and page images.
        string _pdf;
        string _workDir;

        public Document()
        {
            var ms = new MemoryStream();
            using (var pkg = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
            {
                var main = pkg.AddMainDocumentPart();
                main.Document = new W.Document(new W.Body(
                    new W.Paragraph(),
                    new W.SectionProperties(
                        new W.PageSize { Width = 12240, Height = 15840 },
                        new W.PageMargin { Top = 1440, Right = 1440U, Bottom = 1440, Left = 1440U, Header = 720U, Footer = 720U, Gutter = 0U })));
                main.Document.Save();
            }
            Init(ms.ToArray(), "docx", null);
        }

        public Document(string fileName) : this(fileName, null)
        {
        }

        public Document(string fileName, Loading.LoadOptions loadOptions)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The document file was not found.", fileName);
            Init(File.ReadAllBytes(fileName), Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant(), loadOptions, fileName);
        }

        public Document(Stream stream) : this(stream, null)
        {
        }

        public Document(Stream stream, Loading.LoadOptions loadOptions)
        {
            Init(OfficeTools.ReadAll(stream), null, loadOptions);
        }

        void Init(byte[] data, string extHint, Loading.LoadOptions loadOptions, string file = null)
        {
            if (data.Length == 0)
                throw new UnsupportedFileFormatException("The document is empty.");
            string ext = FormatOf(data, extHint, loadOptions == null ? LoadFormat.Auto : loadOptions.LoadFormat);
            if (ext == "doc" && IsEncrypted(data))
                throw new IncorrectPasswordException("The document is encrypted and cannot be opened without its password.");
            if (ext == "html") _file = file;
            if (ext == "mht")
            {
                // LibreOffice reads no web archives: the archive's HTML part is loaded.
                data = HtmlOfMhtml(data);
                ext = "html";
            }
            _data = data;
            _ext = ext;
            Document = this;
        }

        /// <summary>The (first) HTML part of a MIME web archive, decoded.</summary>
        static byte[] HtmlOfMhtml(byte[] data)
        {
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(data);
            var m = System.Text.RegularExpressions.Regex.Match(text, "boundary=\"?([^\";\r\n]+)\"?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var parts = m.Success ? text.Split(new[] { "--" + m.Groups[1].Value }, StringSplitOptions.None).Skip(1) : new[] { text };
            foreach (string part in parts)
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                int skip = 4;
                if (split < 0) { split = part.IndexOf("\n\n", StringComparison.Ordinal); skip = 2; }
                if (split < 0) continue;
                string headers = part.Substring(0, split).ToLowerInvariant();
                if (!headers.Contains("text/html")) continue;
                string body = part.Substring(split + skip);
                if (headers.Contains("base64"))
                    return Convert.FromBase64String(new string(body.Where(c => !char.IsWhiteSpace(c)).ToArray()));
                if (headers.Contains("quoted-printable"))
                    return QuotedPrintable(body);
                return Encoding.GetEncoding("ISO-8859-1").GetBytes(body);
            }
            throw new UnsupportedFileFormatException("The web archive holds no HTML part.");
        }

        static byte[] QuotedPrintable(string body)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < body.Length; i++)
            {
                char c = body[i];
                if (c == '=')
                {
                    if (i + 1 < body.Length && (body[i + 1] == '\r' || body[i + 1] == '\n'))
                    {
                        i++;
                        if (body[i] == '\r' && i + 1 < body.Length && body[i + 1] == '\n') i++;
                        continue;
                    }
                    if (i + 2 < body.Length)
                    {
                        bytes.Add(System.Convert.ToByte(body.Substring(i + 1, 2), 16));
                        i += 2;
                        continue;
                    }
                }
                bytes.Add((byte)c);
            }
            return bytes.ToArray();
        }

        static string FormatOf(byte[] data, string extHint, LoadFormat loadFormat)
        {
            switch (loadFormat)
            {
                case LoadFormat.Mhtml: return "mht";
                case LoadFormat.Html: return "html";
                case LoadFormat.Rtf: return "rtf";
                case LoadFormat.Text: return "txt";
                case LoadFormat.Odt: return "odt";
                case LoadFormat.Pdf: return "pdf";
            }
            string sniffed = OfficeTools.SniffExtension(data, "zip");
            if (sniffed == "zip")
            {
                string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 200));
                return head.Contains("mimetypeapplication/vnd.oasis.opendocument") ? "odt" : "docx";
            }
            if (sniffed == null) return "doc";
            if (sniffed == "txt" || sniffed == "xml")
            {
                if (extHint == "htm" || extHint == "html" || extHint == "xhtml") return "html";
                if (extHint == "mht" || extHint == "mhtml") return "mht";
                if (extHint == "xml" || sniffed == "xml") return "xml";
                return "txt";
            }
            return sniffed;
        }

        /// <summary>
        /// An encrypted package (OLE file with an "EncryptedPackage" stream), or a Word 97 file whose
        /// file information block has the encryption flag set.
        /// </summary>
        static bool IsEncrypted(byte[] data)
        {
            byte[] marker = Encoding.Unicode.GetBytes("EncryptedPackage");
            if (IndexOf(data, marker) >= 0) return true;
            for (int off = 512; off + 12 < data.Length; off += 512)
            {
                if (data[off] == 0xEC && data[off + 1] == 0xA5)
                {
                    int flags = data[off + 10] | (data[off + 11] << 8);
                    return (flags & 0x0100) != 0;
                }
            }
            return false;
        }

        static int IndexOf(byte[] data, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        string WorkDir
        {
            get
            {
                if (_workDir == null) _workDir = OfficeTools.NewTempDir();
                return _workDir;
            }
        }

        ~Document()
        {
            OfficeTools.DeleteDir(_workDir);
        }

        /// <summary>The current content and its format.</summary>
        internal byte[] Bytes(out string ext)
        {
            if (Package != null)
            {
                ext = "docx";
                var copy = new MemoryStream();
                using (Package.Clone(copy, true)) { }
                return copy.ToArray();
            }
            ext = _ext;
            return _data;
        }

        /// <summary>Opens the document as an editable .docx package (converting it first if needed).</summary>
        internal WordprocessingDocument Docx()
        {
            if (Package != null) return Package;
            byte[] data = _data;
            if (_ext != "docx") data = ConvertBytes("docx:MS Word 2007 XML", "docx");
            _stream = new MemoryStream();
            _stream.Write(data, 0, data.Length);
            _stream.Position = 0;
            Package = WordprocessingDocument.Open(_stream, true);
            _data = null;
            _ext = "docx";
            Changed();
            return Package;
        }

        internal W.Body Body
        {
            get { return Docx().MainDocumentPart.Document.Body; }
        }

        internal void Changed()
        {
            if (_pdf != null && File.Exists(_pdf)) File.Delete(_pdf);
            _pdf = null;
        }

        /// <summary>Writes the current content to a file and converts it with LibreOffice.</summary>
        byte[] ConvertBytes(string target, string outExt)
        {
            string ext;
            byte[] data = Bytes(out ext);
            string dir = OfficeTools.NewTempDir();
            try
            {
                bool inPlace = ext == "html" && File.Exists(_file) && File.ReadAllBytes(_file).SequenceEqual(data);
                string input = inPlace ? _file : Path.Combine(dir, "document." + ext);
                if (!inPlace) File.WriteAllBytes(input, data);
                string outDir = Path.Combine(dir, "out");
                Directory.CreateDirectory(outDir);
                string filter = null;
                if (ext == "pdf") filter = "writer_pdf_import";
                else if (ext == "html" || ext == "mht") filter = "HTML (StarWriter)";
                else if (ext == "txt") filter = "Text (encoded):UTF8";
                string result = OfficeTools.Convert(input, target, outDir, filter);
                return File.ReadAllBytes(result);
            }
            finally
            {
                OfficeTools.DeleteDir(dir);
            }
        }

        /// <summary>A PDF rendering of the current content (kept until the document changes).</summary>
        internal string Pdf()
        {
            if (_pdf != null && File.Exists(_pdf)) return _pdf;
            string path = Path.Combine(WorkDir, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, ConvertBytes("pdf:writer_pdf_Export", "pdf"));
            _pdf = path;
            return _pdf;
        }

        /// <summary>Number of pages as laid out by LibreOffice.</summary>
        public int PageCount
        {
            get { return OfficeTools.PdfPageCount(Pdf()); }
        }

        public SectionCollection Sections
        {
            get { return new SectionCollection(this); }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Document; }
        }

        // ---- Saving ----

        /// <summary>Saves in the format named by the file extension.</summary>
        public void Save(string fileName)
        {
            Save(fileName, FormatFromExtension(fileName));
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Save(fs, saveFormat);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            if (IsImage(saveFormat))
            {
                Save(stream, new Saving.ImageSaveOptions(saveFormat));
                return;
            }
            byte[] bytes = SaveBytes(saveFormat);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Save(string fileName, Saving.SaveOptions saveOptions)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Save(fs, saveOptions);
        }

        public void Save(Stream stream, Saving.SaveOptions saveOptions)
        {
            var image = saveOptions as Saving.ImageSaveOptions;
            if (image != null)
            {
                SaveImage(stream, image);
                return;
            }
            var pdf = saveOptions as Saving.PdfSaveOptions;
            byte[] bytes = pdf != null && pdf.Compliance == Saving.PdfCompliance.PdfA1b
                ? ConvertBytes("pdf:writer_pdf_Export:{\"SelectPdfVersion\":{\"type\":\"long\",\"value\":\"1\"}}", "pdf")
                : SaveBytes(saveOptions.SaveFormat);
            stream.Write(bytes, 0, bytes.Length);
        }

        static bool IsImage(SaveFormat f)
        {
            return f == SaveFormat.Bmp || f == SaveFormat.Jpeg || f == SaveFormat.Png || f == SaveFormat.Gif || f == SaveFormat.Tiff || f == SaveFormat.Emf;
        }

        static SaveFormat FormatFromExtension(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".doc": case ".dot": return SaveFormat.Doc;
                case ".docx": case ".docm": case ".dotx": return SaveFormat.Docx;
                case ".rtf": return SaveFormat.Rtf;
                case ".pdf": return SaveFormat.Pdf;
                case ".htm": case ".html": return SaveFormat.Html;
                case ".mht": case ".mhtml": return SaveFormat.Mhtml;
                case ".epub": return SaveFormat.Epub;
                case ".odt": return SaveFormat.Odt;
                case ".txt": return SaveFormat.Text;
                case ".tif": case ".tiff": return SaveFormat.Tiff;
                case ".png": return SaveFormat.Png;
                case ".bmp": return SaveFormat.Bmp;
                case ".emf": return SaveFormat.Emf;
                case ".jpg": case ".jpeg": return SaveFormat.Jpeg;
                case ".gif": return SaveFormat.Gif;
                default:
                    throw new ArgumentException("Cannot tell the save format from the file name '" + fileName + "'.");
            }
        }

        byte[] SaveBytes(SaveFormat f)
        {
            string ext;
            byte[] data = Bytes(out ext);
            switch (f)
            {
                case SaveFormat.Docx:
                    return ext == "docx" ? data : ConvertBytes("docx:MS Word 2007 XML", "docx");
                case SaveFormat.Doc:
                    return ext == "doc" ? data : ConvertBytes("doc:MS Word 97", "doc");
                case SaveFormat.Rtf:
                    return ext == "rtf" ? data : ConvertBytes("rtf:Rich Text Format", "rtf");
                case SaveFormat.Pdf:
                    return File.ReadAllBytes(Pdf());
                case SaveFormat.Html:
                    return ConvertBytes("html:XHTML Writer File:UTF8", "html");
                case SaveFormat.Mhtml:
                    return Encoding.UTF8.GetBytes(ToMhtml(ConvertBytes("html:XHTML Writer File:UTF8", "html")));
                case SaveFormat.Epub:
                    return ConvertBytes("epub:EPUB", "epub");
                case SaveFormat.Odt:
                    return ext == "odt" ? data : ConvertBytes("odt:writer8", "odt");
                case SaveFormat.Text:
                    return ConvertBytes("txt:Text (encoded):UTF8", "txt");
                default:
                    throw new NotSupportedException("Saving as " + f + " is not supported.");
            }
        }

        static string ToMhtml(byte[] html)
        {
            var sb = new StringBuilder();
            sb.Append("MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"----=_NextPart\"; type=\"text/html\"\r\n\r\n");
            sb.Append("------=_NextPart\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            sb.Append(Convert.ToBase64String(html, Base64FormattingOptions.InsertLineBreaks));
            sb.Append("\r\n\r\n------=_NextPart--\r\n");
            return sb.ToString();
        }

        void SaveImage(Stream stream, Saving.ImageSaveOptions o)
        {
            string pdf = Pdf();
            int count = OfficeTools.PdfPageCount(pdf);
            List<int> pages = o.SelectedPages(count);
            if (pages.Count == 0)
                throw new ArgumentOutOfRangeException("PageSet", "The selected page is not in the document.");
            float dpi = o.Resolution * o.Scale;
            string format = ImageFormatName(o.SaveFormat);
            if (o.SaveFormat == SaveFormat.Tiff && pages.Count > 1)
            {
                SaveTiff(stream, pdf, pages, dpi);
                return;
            }
            using (var bmp = OfficeTools.RenderPdfPage(pdf, pages[0] + 1, dpi))
            {
                OfficeTools.SaveBitmap(bmp, stream, format, o.JpegQuality);
            }
        }

        static void SaveTiff(Stream stream, string pdf, List<int> pages, float dpi)
        {
            var bitmaps = pages.Select(p => OfficeTools.RenderPdfPage(pdf, p + 1, dpi)).ToList();
            try
            {
                var codec = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Tiff.Guid);
                var ps = new System.Drawing.Imaging.EncoderParameters(1);
                ps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.MultiFrame);
                bitmaps[0].Save(stream, codec, ps);
                ps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.FrameDimensionPage);
                for (int i = 1; i < bitmaps.Count; i++) bitmaps[0].SaveAdd(bitmaps[i], ps);
                ps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.Flush);
                bitmaps[0].SaveAdd(ps);
            }
            finally
            {
                foreach (var b in bitmaps) b.Dispose();
            }
        }

        static string ImageFormatName(SaveFormat f)
        {
            switch (f)
            {
                case SaveFormat.Jpeg: return "jpeg";
                case SaveFormat.Png: return "png";
                case SaveFormat.Gif: return "gif";
                case SaveFormat.Tiff: return "tiff";
                case SaveFormat.Emf: return "emf";
                default: return "bmp";
            }
        }

        // ---- Composition ----

        /// <summary>Appends the sections of another document at the end of this one.</summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            var dst = Docx();
            var src = srcDoc.Docx();
            DocxMerge.Append(dst, src, importFormatMode);
            Changed();
        }

        /// <summary>The sections (direct children) of the document.</summary>
        public override NodeCollection ChildNodes
        {
            get { return new NodeCollection(Sections.Cast<Node>().ToList()); }
        }

        public override NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            var result = new List<Node>();
            if (nodeType == NodeType.Any || nodeType == NodeType.Section)
                result.AddRange(Sections.Cast<Node>());
            if (isDeep && (nodeType == NodeType.Paragraph || nodeType == NodeType.Any))
                result.AddRange(Body.Descendants<W.Paragraph>().Select(p => (Node)new Paragraph(this, p)));
            return new NodeCollection(result);
        }

        public override void RemoveAllChildren()
        {
            var body = Body;
            foreach (var e in body.ChildElements.ToList())
                e.Remove();
            Changed();
        }
    }
}
