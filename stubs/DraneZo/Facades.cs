// Stand-in for the PDF library "DraneZo": the facade classes the applications call. Signature
// checks read the signature fields with PDFsharp and verify the CMS data with
// System.Security.Cryptography.Pkcs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DraneZo.Facades
{
    public enum FontStyle { Courier, CourierBold, CourierOblique, CourierBoldOblique, Helvetica, HelveticaBold, HelveticaOblique, HelveticaBoldOblique, Symbol, TimesBold, TimesBoldItalic, TimesItalic, TimesRoman, ZapfDingbats, Unknown }

    public enum EncodingType { Cp1250, Cp1252, Cp1257, Identity_h, Identity_v, Macroman, Winansi }

    public sealed class FormattedText
    {
        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, FontStyle fontStyle, EncodingType encoding, bool embedded, float fontSize)
        {
            Text = text; TextColor = textColor; BackColor = backColor; FontStyle = fontStyle; FontSize = fontSize;
        }

        public FormattedText(string text, DraneZo.Color textColor, DraneZo.Color backColor, FontStyle fontStyle, EncodingType encoding, bool embedded, float fontSize)
            : this(text, textColor.ToRgb(), backColor.ToRgb(), fontStyle, encoding, embedded, fontSize) { }

        public FormattedText(string text) : this(text, System.Drawing.Color.Black, System.Drawing.Color.Transparent, FontStyle.Helvetica, EncodingType.Winansi, false, 12) { }

        /// <summary>Text in a font named by its family; throws when no such font is installed.</summary>
        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, string fontName, EncodingType encoding, bool embedded, float fontSize)
            : this(text, textColor, backColor, FontStyle.Unknown, encoding, embedded, fontSize)
        {
            DraneZo.Text.FontRepository.FindFont(fontName);
            namedFont = fontName;
        }

        private readonly string namedFont;

        public string Text { get; }
        public System.Drawing.Color TextColor { get; }
        public System.Drawing.Color BackColor { get; }
        public FontStyle FontStyle { get; }
        public float FontSize { get; }

        internal string FontName
        {
            get
            {
                if (namedFont != null) return namedFont;
                string s = FontStyle.ToString();
                if (s.StartsWith("Courier")) return "Liberation Mono";
                if (s.StartsWith("Times")) return "Liberation Serif";
                return "Liberation Sans";
            }
        }
    }

    public sealed class DocumentPrivilege
    {
        readonly Permissions permissions;
        DocumentPrivilege(Permissions p) { permissions = p; }

        public static DocumentPrivilege AllowAll => new DocumentPrivilege(Permissions.PrintDocument | Permissions.ModifyContent | Permissions.ExtractContent | Permissions.ModifyTextAnnotations | Permissions.FillForm | Permissions.ExtractContentWithDisabilities | Permissions.AssembleDocument | Permissions.PrintingQuality);
        public static DocumentPrivilege ForbidAll => new DocumentPrivilege(0);
        public static DocumentPrivilege Print => new DocumentPrivilege(Permissions.PrintDocument | Permissions.PrintingQuality);
        public static DocumentPrivilege Copy => new DocumentPrivilege(Permissions.ExtractContent);

        internal Permissions ToPermissions() => permissions;
    }

    public abstract class Facade : IDisposable
    {
        protected Document document;
        protected string fileName;

        public virtual void BindPdf(string srcFile)
        {
            fileName = srcFile;
            document = new Document(srcFile);
        }

        public virtual void BindPdf(Document srcDoc) { document = srcDoc; }

        public virtual void Close() { document = null; }

        public void Dispose() => Close();
    }

    /// <summary>Facts about a PDF file. Binding an encrypted file does not fail: IsEncrypted tells.</summary>
    public sealed class PdfFileInfo : Facade
    {
        bool encrypted;
        int pages;

        public PdfFileInfo() { }
        public PdfFileInfo(string inputFile) { BindPdf(inputFile); }

        public override void BindPdf(string srcFile)
        {
            fileName = srcFile;
            try
            {
                using (var fs = File.OpenRead(srcFile))
                {
                    var d = PdfReader.Open(fs, PdfDocumentOpenMode.InformationOnly);
                    encrypted = d.SecuritySettings.IsEncrypted;
                    pages = d.PageCount;
                }
            }
            catch (Exception ex) when (ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                encrypted = true;
            }
        }

        public bool IsEncrypted => encrypted;
        public bool HasOpenPassword => encrypted && !OpensWithoutPassword();
        public bool IsPdfFile => pages > 0 || encrypted;
        public int NumberOfPages => pages;

        bool OpensWithoutPassword()
        {
            try { using (var fs = File.OpenRead(fileName)) PdfReader.Open(fs, "", PdfDocumentOpenMode.Import); return true; }
            catch { return false; }
        }
    }

    /// <summary>Page-level editing of documents and files.</summary>
    public sealed class PdfFileEditor
    {
        public sealed class ContentsResizeValue
        {
            internal readonly double Value;
            internal readonly bool IsPercent;
            ContentsResizeValue(double v, bool pct) { Value = v; IsPercent = pct; }
            public static ContentsResizeValue Units(double value) => new ContentsResizeValue(value, false);
            public static ContentsResizeValue Percents(double value) => new ContentsResizeValue(value, true);
            internal double Of(double total) => IsPercent ? total * Value / 100.0 : Value;
        }

        /// <summary>New page layout: left margin, content width, right margin, top margin,
        /// content height, bottom margin; a null part takes what is left of the page.</summary>
        public sealed class ContentsResizeParameters
        {
            internal readonly ContentsResizeValue Left, ContentsWidth, Right, Top, ContentsHeight, Bottom;
            internal double? PageWidth, PageHeight;

            public ContentsResizeParameters(ContentsResizeValue leftMargin, ContentsResizeValue contentsWidth, ContentsResizeValue rightMargin,
                ContentsResizeValue topMargin, ContentsResizeValue contentsHeight, ContentsResizeValue bottomMargin)
            {
                Left = leftMargin; ContentsWidth = contentsWidth; Right = rightMargin;
                Top = topMargin; ContentsHeight = contentsHeight; Bottom = bottomMargin;
            }

            /// <summary>The page becomes width x height; its contents are scaled to fill it.</summary>
            public static ContentsResizeParameters PageResize(double width, double height)
            {
                return new ContentsResizeParameters(ContentsResizeValue.Units(0), ContentsResizeValue.Units(width), ContentsResizeValue.Units(0),
                    ContentsResizeValue.Units(0), ContentsResizeValue.Units(height), ContentsResizeValue.Units(0)) { PageWidth = width, PageHeight = height };
            }
        }

        static void Solve(double total, ContentsResizeValue a, ContentsResizeValue b, ContentsResizeValue c, out double va, out double vb, out double vc)
        {
            double? x = a?.Of(total), y = b?.Of(total), z = c?.Of(total);
            int missing = (x == null ? 1 : 0) + (y == null ? 1 : 0) + (z == null ? 1 : 0);
            double known = (x ?? 0) + (y ?? 0) + (z ?? 0);
            double share = missing > 0 ? Math.Max(0, total - known) / missing : 0;
            va = x ?? share; vb = y ?? share; vc = z ?? share;
        }

        /// <summary>Scales and moves the contents of the given pages (numbers from 1); the page
        /// gets the size of margins plus contents.</summary>
        public bool ResizeContents(Document source, int[] pages, ContentsResizeParameters parameters)
        {
            foreach (int n in pages)
            {
                if (n < 1 || n > source.Pages.Count) continue;
                var page = source.Pages[n];
                var box = page.PdfPage.MediaBox;
                double ow = box.Width, oh = box.Height;
                Solve(ow, parameters.Left, parameters.ContentsWidth, parameters.Right, out double l, out double cw, out double r);
                Solve(oh, parameters.Top, parameters.ContentsHeight, parameters.Bottom, out double t, out double ch, out double b);
                double nw = parameters.PageWidth ?? l + cw + r, nh = parameters.PageHeight ?? t + ch + b;
                double sx = cw / ow, sy = ch / oh;
                string pre = string.Format(System.Globalization.CultureInfo.InvariantCulture, "q {0} 0 0 {1} {2} {3} cm\n", sx, sy, l - box.X1 * sx, b - box.Y1 * sy);
                page.PdfPage.Contents.PrependContent().CreateStream(System.Text.Encoding.ASCII.GetBytes(pre));
                page.PdfPage.Contents.AppendContent().CreateStream(System.Text.Encoding.ASCII.GetBytes("\nQ\n"));
                page.PdfPage.MediaBox = new PdfRectangle(new PdfSharp.Drawing.XPoint(0, 0), new PdfSharp.Drawing.XPoint(nw, nh));
                if (page.PdfPage.HasCropBox) page.PdfPage.CropBox = page.PdfPage.MediaBox;
            }
            source.Touch();
            return true;
        }

        public bool Concatenate(string[] inputFiles, string outputFile)
        {
            var target = new Document();
            foreach (var f in inputFiles)
                target.Pages.Add(new Document(f).Pages);
            target.Save(outputFile);
            return true;
        }

        public bool Concatenate(string firstInputFile, string secInputFile, string outputFile) => Concatenate(new[] { firstInputFile, secInputFile }, outputFile);

        public bool Extract(string inputFile, int[] pageNumber, string outputFile)
        {
            var src = new Document(inputFile);
            var target = new Document();
            foreach (int n in pageNumber) target.Pages.Add(src.Pages[n]);
            target.Save(outputFile);
            return true;
        }

        public bool Delete(string inputFile, int[] pageNumber, string outputFile)
        {
            var src = new Document(inputFile);
            src.Pages.Delete(pageNumber);
            src.Save(outputFile);
            return true;
        }
    }

    /// <summary>Encryption and decryption of files.</summary>
    public sealed class PdfFileSecurity : Facade
    {
        public PdfFileSecurity() { }
        public PdfFileSecurity(string inputFile, string outputFile) { BindPdf(inputFile); OutputFile = outputFile; }

        public string OutputFile { get; set; }

        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize)
        {
            document.Encrypt(userPassword, ownerPassword, privilege.ToPermissions(), keySize == KeySize.x40 ? CryptoAlgorithm.RC4x40 : keySize == KeySize.x256 ? CryptoAlgorithm.AESx256 : CryptoAlgorithm.AESx128);
            if (OutputFile != null) document.Save(OutputFile);
            return true;
        }

        public bool DecryptFile(string ownerPassword)
        {
            document = new Document(fileName, ownerPassword);
            document.Decrypt();
            if (OutputFile != null) document.Save(OutputFile);
            return true;
        }

        public void Save(string outputFile) => document.Save(outputFile);
    }

    public enum KeySize { x40, x128, x256 }

    /// <summary>Page rotation on a bound document.</summary>
    public sealed class PdfPageEditor : Facade
    {
        public int Rotation { get; set; }
        public int[] ProcessPages { get; set; }

        public void ApplyChanges()
        {
            var pages = ProcessPages ?? Enumerable.Range(1, document.Pages.Count).ToArray();
            foreach (int n in pages)
                document.Pages[n].Rotate = (Rotation)(((Rotation / 90) % 4 + 4) % 4);
        }

        public int GetPages() => document.Pages.Count;

        public void Save(string outputFile) => document.Save(outputFile);
    }

    /// <summary>Signature fields of a PDF: which there are, and whether their signed data is intact.</summary>
    public sealed class PdfFileSignature : Facade
    {
        byte[] fileBytes;
        PdfDocument pdf;

        public PdfFileSignature() { }
        public PdfFileSignature(string inputFile) { BindPdf(inputFile); }

        public override void BindPdf(string srcFile)
        {
            fileName = srcFile;
            fileBytes = File.ReadAllBytes(srcFile);
            pdf = PdfReader.Open(new MemoryStream(fileBytes), PdfDocumentOpenMode.Import);
        }

        public override void Close()
        {
            pdf = null;
            fileBytes = null;
        }

        IEnumerable<KeyValuePair<string, PdfDictionary>> Fields()
        {
            var fields = pdf?.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
            if (fields == null) yield break;
            var stack = new Stack<KeyValuePair<string, PdfDictionary>>();
            for (int i = fields.Elements.Count - 1; i >= 0; i--)
            {
                var d = fields.Elements.GetDictionary(i);
                if (d != null) stack.Push(new KeyValuePair<string, PdfDictionary>(d.Elements.GetString("/T"), d));
            }
            while (stack.Count > 0)
            {
                var f = stack.Pop();
                yield return f;
                var kids = f.Value.Elements.GetArray("/Kids");
                if (kids == null) continue;
                for (int i = kids.Elements.Count - 1; i >= 0; i--)
                {
                    var k = kids.Elements.GetDictionary(i);
                    string t = k?.Elements.GetString("/T");
                    if (k != null && !string.IsNullOrEmpty(t))
                        stack.Push(new KeyValuePair<string, PdfDictionary>(string.IsNullOrEmpty(f.Key) ? t : f.Key + "." + t, k));
                }
            }
        }

        IEnumerable<KeyValuePair<string, PdfDictionary>> SignedFields()
        {
            foreach (var f in Fields())
            {
                string ft = f.Value.Elements.GetName("/FT");
                if (ft != "/Sig") continue;
                if (f.Value.Elements.GetDictionary("/V") != null)
                    yield return f;
            }
        }

        public bool ContainsSignature() => SignedFields().Any();

        public IList<string> GetSignNames() => SignedFields().Select(f => f.Key).ToList();

        public IList<string> GetSignNames(bool onlyActive) => GetSignNames();

        public IList<string> GetBlankSignNames() => Fields().Where(f => f.Value.Elements.GetName("/FT") == "/Sig" && f.Value.Elements.GetDictionary("/V") == null).Select(f => f.Key).ToList();

        /// <summary>True when the named signature's CMS data verifies over its byte ranges.</summary>
        public bool VerifySignature(string signName)
        {
            var field = SignedFields().FirstOrDefault(f => f.Key == signName);
            if (field.Value == null) throw new ArgumentException("No signature named " + signName);
            var v = field.Value.Elements.GetDictionary("/V");
            var range = v.Elements.GetArray("/ByteRange");
            if (range == null || range.Elements.Count != 4) return false;
            long a = range.Elements.GetInteger(0), b = range.Elements.GetInteger(1), c = range.Elements.GetInteger(2), d = range.Elements.GetInteger(3);
            if (a < 0 || b < 0 || c < a + b || d < 0 || c + d > fileBytes.Length) return false;
            var signedData = new byte[b + d];
            Array.Copy(fileBytes, a, signedData, 0, b);
            Array.Copy(fileBytes, c, signedData, b, d);
            // The signature's hex string lies in the gap between the two ranges: <....>
            string hex = System.Text.Encoding.ASCII.GetString(fileBytes, (int)(a + b), (int)(c - a - b)).Trim().TrimStart('<').TrimEnd('>');
            if (hex.Length % 2 == 1) hex += "0";
            var sig = new byte[hex.Length / 2];
            try
            {
                for (int i = 0; i < sig.Length; i++) sig[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                string sub = v.Elements.GetName("/SubFilter");
                var cms = new SignedCms(new ContentInfo(signedData), sub != "/ETSI.RFC3161");
                cms.Decode(TrimDer(sig));
                cms.CheckSignature(true);
                return true;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return false;
            }
        }

        /// <summary>The DER object without the zero padding that fills the reserved space.</summary>
        static byte[] TrimDer(byte[] sig)
        {
            if (sig.Length < 2 || sig[0] != 0x30) return sig;
            int len, hdr;
            if (sig[1] < 0x80) { len = sig[1]; hdr = 2; }
            else
            {
                int n = sig[1] & 0x7F; len = 0;
                for (int i = 0; i < n; i++) len = (len << 8) | sig[2 + i];
                hdr = 2 + n;
            }
            if (hdr + len > sig.Length) return sig;
            var r = new byte[hdr + len];
            Array.Copy(sig, r, r.Length);
            return r;
        }
    }

    /// <summary>Printing needs a printer: this stand-in has none, so printing fails plainly.</summary>
    public sealed class PdfViewer : Facade
    {
        public bool PrintPageDialog { get; set; }
        public bool AutoResize { get; set; }
        public bool AutoRotate { get; set; }
        /// <summary>The error of the last print job, null when it completed.</summary>
        public object PrintStatus { get; private set; }

        public void PrintDocumentWithSettings(Printing.PageSettings pageSettings, Printing.PrinterSettings printerSettings)
        {
            throw new PdfException("No printer \"" + printerSettings?.PrinterName + "\" is available here");
        }

        public void PrintDocument() => PrintDocumentWithSettings(new Printing.PageSettings(), new Printing.PrinterSettings());
    }
}

namespace DraneZo.Printing
{
    public sealed class PrinterSettings
    {
        public string PrinterName { get; set; }
        public short Copies { get; set; } = 1;
        public bool PrintToFile { get; set; }
        public string PrintFileName { get; set; }
    }

    public sealed class PageSettings
    {
        public bool Landscape { get; set; }
    }
}
