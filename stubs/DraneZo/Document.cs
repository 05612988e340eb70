// Stand-in for the PDF library "DraneZo": Document, its page collection and pages.
// Opening, saving, page edits and encryption are handed on to PDFsharp; text comes from poppler's pdftotext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;

namespace DraneZo
{
    public class Document : IDisposable
    {
        internal PdfDocument Pdf;
        internal int Version;
        string password = "";
        EncryptionRequest encryption;
        PdfDocument importCopy;
        int importVersion = -1;
        string[] texts;
        int textVersion = -1;
        PageCollection pages;
        Forms.Form form;
        internal string SourcePath;

        public Document()
        {
            Engine.EnsureFonts();
            Pdf = new PdfDocument();
        }

        public Document(string filename) : this(filename, "") { }

        public Document(string filename, string password)
        {
            Engine.EnsureFonts();
            SourcePath = filename;
            using (var fs = File.OpenRead(filename))
                Open(Engine.ReadAll(fs), password);
        }

        public Document(Stream input) : this(input, "") { }

        public Document(Stream input, string password)
        {
            Engine.EnsureFonts();
            Open(Engine.ReadAll(input), password);
        }

        public Document(string filename, LoadOptions options)
        {
            Engine.EnsureFonts();
            SourcePath = filename;
            using (var fs = File.OpenRead(filename))
                Open(options.ToPdf(Engine.ReadAll(fs), filename), "");
        }

        public Document(Stream input, LoadOptions options)
        {
            Engine.EnsureFonts();
            Open(options.ToPdf(Engine.ReadAll(input), null), "");
        }

        void Open(byte[] data, string pwd)
        {
            password = pwd ?? "";
            try
            {
                try
                {
                    Pdf = PdfReader.Open(new MemoryStream(data), password, PdfDocumentOpenMode.Modify);
                }
                catch (Exception ex) when (ex.Message.IndexOf("owner password", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Opened with the user password: the pages are copied into a new document.
                    var src = PdfReader.Open(new MemoryStream(data), password, PdfDocumentOpenMode.Import);
                    Pdf = new PdfDocument();
                    foreach (var pg in src.Pages) Pdf.AddPage(pg);
                    encryption = new EncryptionRequest { User = password, Owner = "", Algorithm = CryptoAlgorithm.AESx128, Permissions = AllPermissions };
                    return;
                }
            }
            catch (PdfReaderException ex) when (ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                throw new InvalidPasswordException(ex.Message);
            }
            catch (Exception ex) when (!(ex is PdfException))
            {
                if (ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new InvalidPasswordException(ex.Message);
                throw new InvalidPdfFileFormatException(ex.Message, ex);
            }
            if (Pdf.SecuritySettings.IsEncrypted)
            {
                // The document keeps its protection when saved as it is (Decrypt drops it).
                encryption = new EncryptionRequest { User = password, Owner = password, Algorithm = CryptoAlgorithm.AESx128, Permissions = AllPermissions };
                Pdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            }
        }

        internal const Permissions AllPermissions = Permissions.PrintDocument | Permissions.ExtractContent | Permissions.ModifyContent | Permissions.ModifyTextAnnotations | Permissions.FillForm | Permissions.AssembleDocument | Permissions.PrintingQuality | Permissions.ExtractContentWithDisabilities;

        internal void Touch() { Version++; }

        public PageCollection Pages => pages ?? (pages = new PageCollection(this));

        public bool IsEncrypted => encryption != null;

        public Forms.Form Form => form ?? (form = new Forms.Form(this));

        public DocumentInfo Info => new DocumentInfo(this);

        public void Save(string outputFileName)
        {
            File.WriteAllBytes(outputFileName, SaveBytes(true));
        }

        public void Save(Stream outputStream)
        {
            byte[] b = SaveBytes(true);
            outputStream.Write(b, 0, b.Length);
        }

        public void Save(string outputFileName, SaveFormat format)
        {
            Save(outputFileName, SaveOptions.For(format));
        }

        public void Save(Stream outputStream, SaveFormat format)
        {
            Save(outputStream, SaveOptions.For(format));
        }

        public void Save(string outputFileName, SaveOptions options)
        {
            if (options == null || options is PdfSaveOptions) { Save(outputFileName); return; }
            options.Write(this, outputFileName, null);
        }

        public void Save(Stream outputStream, SaveOptions options)
        {
            if (options == null || options is PdfSaveOptions) { Save(outputStream); return; }
            options.Write(this, null, outputStream);
        }

        /// <summary>The document as PDF bytes; with protection only when asked for. PDFsharp
        /// writes a document only once, so the document is read back from the written bytes.</summary>
        internal byte[] SaveBytes(bool protect)
        {
            Layout();
            if (Pdf.PageCount == 0)
                Pdf.AddPage();
            var order = Pages.Snapshot();
            var options = Pdf.Options;
            bool compress = options.CompressContentStreams;
            var mode = options.FlateEncodeMode;
            var ms = new MemoryStream();
            Pdf.Save(ms, false);
            byte[] plain = ms.ToArray();
            Pdf = PdfReader.Open(new MemoryStream(plain), PdfDocumentOpenMode.Modify);
            Pdf.Options.CompressContentStreams = compress;
            Pdf.Options.FlateEncodeMode = mode;
            Pages.Remap(order);
            if (!protect || encryption == null)
                return plain;
            var copy = PdfReader.Open(new MemoryStream(plain), PdfDocumentOpenMode.Modify);
            var h = copy.SecurityHandler;
            switch (encryption.Algorithm)
            {
                case CryptoAlgorithm.RC4x40: h.SetEncryptionToV1(); break;
                case CryptoAlgorithm.RC4x128: h.SetEncryptionToV2With128Bits(); break;
                case CryptoAlgorithm.AESx256: h.SetEncryptionToV5(); break;
                default: h.SetEncryptionToV4UsingAES(); break;
            }
            copy.SecuritySettings.UserPassword = encryption.User ?? "";
            copy.SecuritySettings.OwnerPassword = string.IsNullOrEmpty(encryption.Owner) ? Guid.NewGuid().ToString("N") : encryption.Owner;
            var p = encryption.Permissions;
            copy.SecuritySettings.PermitPrint = (p & Permissions.PrintDocument) != 0;
            copy.SecuritySettings.PermitFullQualityPrint = (p & Permissions.PrintingQuality) != 0;
            copy.SecuritySettings.PermitExtractContent = (p & Permissions.ExtractContent) != 0;
            copy.SecuritySettings.PermitModifyDocument = (p & Permissions.ModifyContent) != 0;
            copy.SecuritySettings.PermitAnnotations = (p & Permissions.ModifyTextAnnotations) != 0;
            copy.SecuritySettings.PermitFormsFill = (p & Permissions.FillForm) != 0;
            copy.SecuritySettings.PermitAssembleDocument = (p & Permissions.AssembleDocument) != 0;
            var outMs = new MemoryStream();
            copy.Save(outMs, false);
            return outMs.ToArray();
        }

        /// <summary>Lays out paragraphs added to pages (images, text) into page content.</summary>
        internal void Layout()
        {
            foreach (var p in Pages.ToList())
                p.LayoutParagraphs();
        }

        /// <summary>A read-only copy for taking pages into another document.</summary>
        internal PdfDocument ImportCopy()
        {
            Layout();
            if (importCopy == null || importVersion != Version)
            {
                importCopy = PdfReader.Open(new MemoryStream(SaveBytes(false)), PdfDocumentOpenMode.Import);
                importVersion = Version;
            }
            return importCopy;
        }

        /// <summary>The text of each page, by poppler's pdftotext (reading order).</summary>
        internal string[] PageTexts()
        {
            Layout();
            if (texts == null || textVersion != Version)
            {
                string dir = Engine.NewTempDir();
                try
                {
                    string pdf = WriteTemp(dir), txt = Path.Combine(dir, "out.txt");
                    var r = Engine.Run("pdftotext", new[] { "-enc", "UTF-8", pdf, txt }, dir);
                    if (r.Item1 != 0 || !File.Exists(txt)) throw new PdfException("pdftotext failed: " + r.Item3.Trim());
                    texts = File.ReadAllText(txt, System.Text.Encoding.UTF8).Split('\f');
                    textVersion = Version;
                }
                finally { Engine.DeleteDir(dir); }
            }
            return texts;
        }

        /// <summary>Writes the unprotected document to a temp file (for poppler tools).</summary>
        internal string WriteTemp(string dir)
        {
            string f = Path.Combine(dir, "doc.pdf");
            File.WriteAllBytes(f, SaveBytes(false));
            return f;
        }

        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm)
        {
            encryption = new EncryptionRequest { User = userPassword, Owner = ownerPassword, Permissions = permissions, Algorithm = cryptoAlgorithm };
        }

        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            Encrypt(userPassword, ownerPassword, permissions, cryptoAlgorithm);
        }

        public void Encrypt(string userPassword, string ownerPassword, Facades.DocumentPrivilege privilege, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            Encrypt(userPassword, ownerPassword, privilege.ToPermissions(), cryptoAlgorithm);
        }

        public void Decrypt()
        {
            encryption = null;
        }

        public void OptimizeResources()
        {
            OptimizeResources(new Optimization.OptimizationOptions());
        }

        public void OptimizeResources(Optimization.OptimizationOptions options)
        {
            Optimization.Optimizer.Run(this, options);
            Touch();
        }

        public void Optimize()
        {
            Pdf.Options.CompressContentStreams = true;
            Pdf.Options.NoCompression = false;
        }

        public void FreeMemory()
        {
            importCopy = null;
            texts = null;
        }

        public void Dispose()
        {
            FreeMemory();
        }

        internal sealed class EncryptionRequest
        {
            public string User, Owner;
            public Permissions Permissions;
            public CryptoAlgorithm Algorithm;
        }
    }

    public sealed class DocumentInfo
    {
        readonly Document doc;
        internal DocumentInfo(Document d) { doc = d; }
        public string Title { get => doc.Pdf.Info.Title; set => doc.Pdf.Info.Title = value; }
        public string Author { get => doc.Pdf.Info.Author; set => doc.Pdf.Info.Author = value; }
        public string Subject { get => doc.Pdf.Info.Subject; set => doc.Pdf.Info.Subject = value; }
        public string Keywords { get => doc.Pdf.Info.Keywords; set => doc.Pdf.Info.Keywords = value; }
        public string Creator { get => doc.Pdf.Info.Creator; set => doc.Pdf.Info.Creator = value; }
    }

    public class PageCollection : IEnumerable<Page>
    {
        readonly Document doc;
        readonly Dictionary<PdfPage, Page> wrappers = new Dictionary<PdfPage, Page>();

        internal PageCollection(Document d) { doc = d; }

        internal Page Wrap(PdfPage p)
        {
            if (!wrappers.TryGetValue(p, out var w))
            {
                w = new Page(doc, p);
                wrappers[p] = w;
            }
            return w;
        }

        public int Count => doc.Pdf.PageCount;

        internal List<Page> Snapshot()
        {
            var list = new List<Page>();
            for (int i = 0; i < doc.Pdf.PageCount; i++)
            {
                wrappers.TryGetValue(doc.Pdf.Pages[i], out var w);
                list.Add(w);
            }
            return list;
        }

        /// <summary>After the document was read back, the page objects point at its new pages.</summary>
        internal void Remap(List<Page> order)
        {
            wrappers.Clear();
            for (int i = 0; i < order.Count && i < doc.Pdf.PageCount; i++)
            {
                if (order[i] == null) continue;
                order[i].PdfPage = doc.Pdf.Pages[i];
                order[i].ResetCaches();
                wrappers[order[i].PdfPage] = order[i];
            }
        }

        /// <summary>Pages are numbered from 1.</summary>
        public Page this[int index]
        {
            get
            {
                if (index < 1 || index > Count)
                    throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the pages count.");
                return Wrap(doc.Pdf.Pages[index - 1]);
            }
        }

        /// <summary>Adds an empty A4 page.</summary>
        public Page Add()
        {
            var p = doc.Pdf.AddPage();
            p.Width = PdfSharp.Drawing.XUnit.FromPoint(PageSize.A4.Width);
            p.Height = PdfSharp.Drawing.XUnit.FromPoint(PageSize.A4.Height);
            doc.Touch();
            return Wrap(p);
        }

        /// <summary>Adds a copy of a page of this or another document.</summary>
        public Page Add(Page page)
        {
            return Insert(Count + 1, page);
        }

        public void Add(IEnumerable<Page> pages)
        {
            foreach (var p in pages.ToList())
                Add(p);
        }

        public void Add(PageCollection pages)
        {
            Add((IEnumerable<Page>)pages);
        }

        public Page Insert(int pageNumber)
        {
            var p = doc.Pdf.InsertPage(pageNumber - 1);
            p.Width = PdfSharp.Drawing.XUnit.FromPoint(PageSize.A4.Width);
            p.Height = PdfSharp.Drawing.XUnit.FromPoint(PageSize.A4.Height);
            doc.Touch();
            return Wrap(p);
        }

        public Page Insert(int pageNumber, Page page)
        {
            var src = page.Owner.ImportCopy();
            int idx = page.Number - 1;
            var added = doc.Pdf.InsertPage(pageNumber - 1, src.Pages[idx]);
            doc.Touch();
            return Wrap(added);
        }

        public void Delete(int index)
        {
            var p = this[index];
            doc.Pdf.Pages.Remove(p.PdfPage);
            wrappers.Remove(p.PdfPage);
            doc.Touch();
        }

        /// <summary>Deletes the given page numbers (all numbers refer to the pages before deleting).</summary>
        public void Delete(int[] pages)
        {
            var targets = pages.Where(n => n >= 1 && n <= Count).Distinct().Select(n => this[n]).ToList();
            foreach (var p in targets)
            {
                doc.Pdf.Pages.Remove(p.PdfPage);
                wrappers.Remove(p.PdfPage);
            }
            doc.Touch();
        }

        /// <summary>Deletes all pages.</summary>
        public void Delete()
        {
            while (doc.Pdf.PageCount > 0)
                doc.Pdf.Pages.RemoveAt(0);
            wrappers.Clear();
            doc.Touch();
        }

        public void Remove(Page page)
        {
            if (page == null || page.Owner != doc) return;
            doc.Pdf.Pages.Remove(page.PdfPage);
            wrappers.Remove(page.PdfPage);
            doc.Touch();
        }

        public void Clear() { Delete(); }

        public void Accept(Text.TextAbsorber absorber)
        {
            foreach (var p in this.ToList())
                absorber.Visit(p);
        }

        public IEnumerator<Page> GetEnumerator()
        {
            var list = new List<Page>();
            for (int i = 1; i <= Count; i++) list.Add(this[i]);
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
