// Stand-in for the PDF library "DraneZo": Document, its page collection and pages.
// Opening, saving, page edits and encryption are handed on to PDFsharp; text comes from PdfPig.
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
        UglyToad.PdfPig.PdfDocument textCopy;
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
                Pdf = PdfReader.Open(new MemoryStream(data), password, PdfDocumentOpenMode.Modify);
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
                encryption = new EncryptionRequest { User = password, Owner = password, Algorithm = CryptoAlgorithm.AESx128, Permissions = Permissions.PrintDocument | Permissions.ExtractContent | Permissions.ModifyContent | Permissions.ModifyTextAnnotations | Permissions.FillForm | Permissions.AssembleDocument | Permissions.PrintingQuality | Permissions.ExtractContentWithDisabilities };
                Pdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            }
        }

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

        /// <summary>The document as PDF bytes; with protection only when asked for.</summary>
        internal byte[] SaveBytes(bool protect)
        {
            Layout();
            if (Pdf.PageCount == 0)
                Pdf.AddPage();
            if (protect && encryption != null)
            {
                var h = Pdf.SecurityHandler;
                switch (encryption.Algorithm)
                {
                    case CryptoAlgorithm.RC4x40: h.SetEncryptionToV1(); break;
                    case CryptoAlgorithm.RC4x128: h.SetEncryptionToV2With128Bits(); break;
                    case CryptoAlgorithm.AESx256: h.SetEncryptionToV5(); break;
                    default: h.SetEncryptionToV4UsingAES(); break;
                }
                Pdf.SecuritySettings.UserPassword = encryption.User ?? "";
                Pdf.SecuritySettings.OwnerPassword = string.IsNullOrEmpty(encryption.Owner) ? Guid.NewGuid().ToString("N") : encryption.Owner;
                var p = encryption.Permissions;
                Pdf.SecuritySettings.PermitPrint = (p & Permissions.PrintDocument) != 0;
                Pdf.SecuritySettings.PermitFullQualityPrint = (p & Permissions.PrintingQuality) != 0;
                Pdf.SecuritySettings.PermitExtractContent = (p & Permissions.ExtractContent) != 0;
                Pdf.SecuritySettings.PermitModifyDocument = (p & Permissions.ModifyContent) != 0;
                Pdf.SecuritySettings.PermitAnnotations = (p & Permissions.ModifyTextAnnotations) != 0;
                Pdf.SecuritySettings.PermitFormsFill = (p & Permissions.FillForm) != 0;
                Pdf.SecuritySettings.PermitAssembleDocument = (p & Permissions.AssembleDocument) != 0;
            }
            var ms = new MemoryStream();
            try
            {
                Pdf.Save(ms, false);
            }
            finally
            {
                if (protect && encryption != null)
                    Pdf.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            }
            return ms.ToArray();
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

        internal UglyToad.PdfPig.PdfDocument TextCopy()
        {
            Layout();
            if (textCopy == null || textVersion != Version)
            {
                textCopy?.Dispose();
                textCopy = UglyToad.PdfPig.PdfDocument.Open(SaveBytes(false));
                textVersion = Version;
            }
            return textCopy;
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
            textCopy?.Dispose();
            textCopy = null;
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
