/*
 * Flattens transparency, encrypts the document together with its embedded PDF attachments, exposes
 * security and linearization state, and routes saving either to the core PDF writer or to format
 * exporters. File saves for Html, MobiXml, Svg and Markdown go to exporters that take a file name,
 * while every other save goes through SaveToStreamWithOptions, which wraps non-PDF output in a
 * PdfStreamWriter and finishes with FinalizeOutput. After a PDF save that RequiresSecuritySave
 * approves, the Document reloads itself from the stream it just wrote. Flattening and encryption
 * hold the document lock for their whole run, and per-page Resources are cached by the page node's
 * depth.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Optimization;
using DraneZo.Security;

namespace DraneZo
{
    public sealed partial class Document : IDisposable, IDocumentContainer, IOwnerHolder
    {
        /// <summary>
        /// Runs two passes under the document lock. First, each valid page's content is rewritten
        /// and flattened, along with its XObjects and its translucent markup annotations. Second,
        /// the object table is swept: objects whose ids the rewriters reported are removed, and
        /// dictionaries of one particular shape have their XObjects flattened.
        /// </summary>
        public void FlattenTransparency()
        {
            // The lock is taken before the try block, so the finally block only unlocks a lock
            // that was actually acquired.
            LockDocument();
            try
            {
                ThrowIfDisposed();
                // The object ids reported by every page rewriter are gathered into hashSet and
                // drive the removals in the object-table sweep below.
                IEnumerable<Page> validPages = GetValidPages();
                HashSet<int> hashSet = new HashSet<int>();
                // A single content buffer serves all pages through one ReferenceSlot, and it is
                // disposed once the page loop ends.
                using (ContentBuffer2 contentBuffer = new ContentBuffer2())
                {
                    ReferenceSlot referenceSlot = new ReferenceSlot();
                    referenceSlot.SetHandle(contentBuffer);
                    foreach (Page item in validPages)
                    {
                        PageContentRewriter2 rewriter = new PageContentRewriter2(item, referenceSlot);
                        // Each rewriter gets a fresh set, so GetImageIds returns only the ids
                        // found on this page before they are merged into hashSet.
                        rewriter.SetImageIds(new HashSet<int>());
                        rewriter.RewriteContents();
                        foreach (int imageId in rewriter.GetImageIds())
                        {
                            hashSet.Add(imageId);
                        }

                        item.ApplyTransparencyFlattening();
                        // The page's XObjects are flattened after its own content, through the
                        // same helper that the object-table sweep uses.
                        FlattenXObjects(item.Resources.GetResourceHandle());
                        // The annotation collection is 1-based, so the loop runs from Count down
                        // to 1. Counting down keeps the indices of unvisited annotations stable if
                        // flattening removes an annotation from the collection.
                        for (int i = item.Annotations.Count; i >= 1; i--)
                        {
                            MarkupAnnotation markupAnnotation = item.Annotations[i] as MarkupAnnotation;
                            // Only markup annotations whose opacity differs from 1 under the
                            // tolerant double comparison are flattened. For example, Opacity 0.5
                            // is flattened, while 1.0 leaves the annotation untouched.
                            if (markupAnnotation != null && !PdfUtilities.AreDoublesEqual(markupAnnotation.Opacity, 1d))
                            {
                                markupAnnotation.Flatten();
                            }
                        }
                    }
                }

                // The second pass runs over every object in the document's object table, not just
                // the ones reachable from pages.
                foreach (Annotation3 entry in coreDocument.GetRoot().GetStyle().GetAllObjects())
                {
                    // An id reported by a rewriter means the object is removed from the table, and
                    // `continue` skips the dictionary checks for it.
                    if (hashSet.Contains(entry.GetObjectId()))
                    {
                        coreDocument.GetRoot().GetStyle().RemoveObject(entry);
                        continue;
                    }

                    IFlowNode node = coreDocument.GetRoot().GetStyle().GetObject(entry);
                    // Objects that do not resolve, or that resolve to something other than a
                    // dictionary, give null here and are skipped.
                    INamedNodeCollection dictionary = ((node != null) ? node.AsNamedCollection() : null);
                    // All three keys must be present, and the first two must hold the exact string
                    // values looked up here. Only then is the third key read as a resources
                    // dictionary.
                    if (dictionary != null && dictionary.Contains(StringTable5.Lookup(-844737472)) && dictionary[StringTable5.Lookup(-844737472)].ToString() == StringTable5.Lookup(-845082739) && dictionary.Contains(StringTable5.Lookup(-845039016)) && dictionary[StringTable5.Lookup(-845039016)].ToString() == StringTable5.Lookup(-844233589) && dictionary.Contains(StringTable5.Lookup(-845047438)))
                    {
                        INamedNodeCollection resourcesDictionary = dictionary[StringTable5.Lookup(-845047438)].AsNamedCollection();
                        if (resourcesDictionary != null)
                        {
                            // The raw resources dictionary is wrapped in a ResourceChangeRecord so
                            // the same XObject flattening used for pages can run on it.
                            FlattenXObjects(new ResourceChangeRecord(resourcesDictionary));
                            // This key is removed only when the resources entry resolved to a
                            // dictionary and was flattened.
                            dictionary.Remove(StringTable5.Lookup(-844180493));
                        }
                    }
                }
            }
            finally
            {
                UnlockDocument();
            }
        }

        /// <summary>
        /// Returns at once when the resources hold no XObject dictionary. Otherwise, each XObject
        /// entry that resolves to a dictionary is flattened in place by its own XObjectFlattener,
        /// and entries that are not dictionaries are skipped.
        /// </summary>
        private static void FlattenXObjects(IDictionaryMap pageResources)
        {
            if (pageResources.GetXObjects() == null)
            {
                return;
            }

            foreach (string item in pageResources.GetXObjects().Keys())
            {
                INamedNodeCollection xObject = pageResources.GetXObjects()[item].AsNamedCollection();
                if (xObject != null)
                {
                    new XObjectFlattener(xObject).Flatten();
                }
            }
        }

        /// <summary>
        ///     Defines cryptographic algorithm used for document encryption.
        /// </summary>
        public CryptoAlgorithm? CryptoAlgorithm
        {
            get
            {
                // The result stays null for an unencrypted document. Only when IsEncrypted is true
                // is the algorithm read from the security node.
                CryptoAlgorithm? result = null;
                if (IsEncrypted)
                {
                    result = new CryptoAlgorithm?(coreDocument.GetRoot().GetSecurity().GetCryptoAlgorithm());
                }

                return result;
            }
        }

        /// <summary>
        /// Encrypts for certificate holders instead of using passwords, so both passwords and the
        /// custom handler are passed as null.
        /// </summary>
        public void Encrypt(Permissions permissions, CryptoAlgorithm cryptoAlgorithm, IList<X509Certificate2> publicCertificates)
        {
            // The PDF 2.0 flag is true only when the document version equals 2.0. For example, a
            // version 1.7 document is encrypted without it.
            bool usePdf = PdfUtilities.AreDoublesEqual(coreDocument.GetVersion(), 2d);
            ApplyEncryption(null, null, permissions, cryptoAlgorithm, usePdf, null, publicCertificates);
        }

        /// <summary>
        ///     Encrypts pdf document
        /// </summary>
        /// <param name="userPassword">Given user password for document.</param>
        /// <param name="ownerPassword">Given owner password for encryption.</param>
        /// <param name="privileges">Specify privilege for encrypted document.</param>
        /// <param name="customHandler">Specify custom encryption/decryption handler.</param>
        public void Encrypt(string userPassword, string ownerPassword, DocumentPrivilege privileges, ICustomSecurityHandler customHandler)
        {
            // The privilege set is turned into its numeric permission value and cast to
            // Permissions. The algorithm is forced to Custom and PDF 2.0 is turned off, so the
            // custom handler does the work.
            ApplyEncryption(userPassword, ownerPassword, (Permissions)privileges.ToPermissionValue(), DraneZo.CryptoAlgorithm.Custom, false, customHandler, null);
        }

        /// <summary>
        ///     Encrypts pdf document
        /// </summary>
        /// <param name="userPassword">Given user password for document.</param>
        /// <param name="ownerPassword">Given owner password for encryption.</param>
        /// <param name="permissions">Specify sets of permissions to be given for encrypted document.</param>
        /// <param name="customHandler">Specify custom encryption/decryption handler.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, ICustomSecurityHandler customHandler)
        {
            ApplyEncryption(userPassword, ownerPassword, permissions, DraneZo.CryptoAlgorithm.Custom, false, customHandler, null);
        }

        /// <summary>
        ///     Encrypts pdf document
        /// </summary>
        /// <param name="userPassword">Given user password for document.</param>
        /// <param name="ownerPassword">Given owner password for encryption.</param>
        /// <param name="privileges">Specify privilege for encrypted document.</param>
        /// <param name="cryptoAlgorithm">Specify algorithm used for encryption.</param>
        /// <param name="usePdf20">Specify whether to use PDF v2.0 with given encoding standard for encryption.</param>
        public void Encrypt(string userPassword, string ownerPassword, DocumentPrivilege privileges, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            ApplyEncryption(userPassword, ownerPassword, (Permissions)privileges.ToPermissionValue(), cryptoAlgorithm, usePdf20, null, null);
        }

        /// <summary>
        ///     Encrypts pdf document
        /// </summary>
        /// <param name="userPassword">Given user password for document.</param>
        /// <param name="ownerPassword">Given owner password for encryption.</param>
        /// <param name="permissions">Specify sets of permissions to be given for encrypted document.</param>
        /// <param name="cryptoAlgorithm">Specify algorithm used for encryption.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm)
        {
            // Unlike the overload that takes usePdf20, this one derives the flag from the document
            // version, exactly as the certificate overload does.
            bool usePdf20 = PdfUtilities.AreDoublesEqual(coreDocument.GetVersion(), 2d);
            ApplyEncryption(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null, null);
        }

        /// <summary>
        ///     Encrypts pdf document
        /// </summary>
        /// <param name="userPassword">Given user password for document.</param>
        /// <param name="ownerPassword">Given owner password for encryption.</param>
        /// <param name="permissions">Specify sets of permissions to be given for encrypted document.</param>
        /// <param name="cryptoAlgorithm">Specify algorithm used for encryption.</param>
        /// <param name="usePdf20">Specify whether to use PDF v2.0 with given encoding standard for encryption.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            ApplyEncryption(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null, null);
        }

        /// <summary>
        /// Sets the custom handler and clears the annotation flag on the root. It then re-encrypts
        /// each embedded attachment with the matching extension, encrypts the core document, and
        /// passes every resolvable object to UpdateObject. The whole sequence runs under the
        /// document lock, which the finally block releases.
        /// </summary>
        private void ApplyEncryption(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf, ICustomSecurityHandler handler, IList<X509Certificate2> publicCertificates)
        {
            try
            {
                ThrowIfDisposed();
                LockDocument();
                SetSecurityHandler(handler);
                ClearAnnotationFlag(coreDocument.GetRoot().AsNode());
                foreach (FileSpecification embeddedFile in EmbeddedFiles)
                {
                    // string.Equals with no comparison argument is ordinal and case-sensitive, so
                    // an extension that differs only in letter case is not matched.
                    if (string.Equals(Path.GetExtension(embeddedFile.Name), StringTable5.Lookup(-845115977)))
                    {
                        MemoryStream outputStream = new MemoryStream();
                        // The attachment's contents are loaded as a separate DocumentWriter,
                        // encrypted with the same settings as the host, saved to memory, and then
                        // put back in place of the original attachment stream.
                        DocumentWriter writer = new DocumentWriter(embeddedFile.Contents);
                        // Certificates take precedence: when a certificate list is given, any
                        // passwords and handler are ignored for the attachment.
                        if (publicCertificates != null)
                        {
                            writer.Encrypt(null, null, (PdfPermission)permissions, cryptoAlgorithm, usePdf, null, publicCertificates);
                        }
                        else
                        {
                            writer.Encrypt(userPassword, ownerPassword, (PdfPermission)permissions, cryptoAlgorithm, usePdf, handler, null);
                        }

                        // The attachment is written with default PDF save options and replaced in
                        // the embedded-files name tree under its original name.
                        writer.Save(outputStream, new PdfSaveOptions());
                        PdfUtilities.ReplaceImageStream(coreDocument.GetRoot().GetNames().GetEmbeddedFiles(), embeddedFile.Name, outputStream, coreDocument.GetRoot());
                    }
                }

                // The host document follows the same precedence rule as its attachments:
                // certificates win over passwords.
                if (publicCertificates != null)
                {
                    coreDocument.Encrypt(null, null, (PdfPermission)permissions, cryptoAlgorithm, usePdf, null, publicCertificates);
                }
                else
                {
                    coreDocument.Encrypt(userPassword, ownerPassword, (PdfPermission)permissions, cryptoAlgorithm, usePdf, handler, null);
                }

                // Runs after the core encryption. Each object in the table that resolves to a
                // stream, or whose ToString is not null, is passed to UpdateObject with true.
                foreach (Annotation3 entry in coreDocument.GetRoot().GetStyle().GetAllObjects())
                {
                    // Errors are handled per object, so one bad object does not stop the loop over
                    // the rest.
                    try
                    {
                        IFlowNode node = coreDocument.GetRoot().GetStyle().GetObject(entry);
                        if (node != null && (node.AsStream() != null || ((PdfObject)node).ToString() != null))
                        {
                            coreDocument.GetRoot().GetStyle().UpdateObject(node, true);
                        }
                    }
                    catch (ObjectReferenceCorruptedException)
                    {
                    }
                    catch (InternalPdfException)
                    {
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is rethrown unless its inner exception is a
                        // PdfException carrying exactly the message looked up here. That one case
                        // is skipped like the corrupted-reference case.
                        if (!(ex.InnerException is PdfException) || ((PdfException)ex.InnerException).Message != StringTable5.Lookup(-844168563))
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                UnlockDocument();
            }
        }

        /// <summary>
        /// Delegates to the core document, which takes the current owner password along with the
        /// two new passwords.
        /// </summary>
        public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            ThrowIfDisposed();
            coreDocument.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
        }

        /// <summary>
        /// Setting this only flags the core document. The effect appears at save time, where
        /// RequiresSecuritySave also checks it.
        /// </summary>
        public bool IsLinearized
        {
            get
            {
                ThrowIfDisposed();
                return coreDocument.IsLinearized();
            }
            set
            {
                ThrowIfDisposed();
                coreDocument.SetLinearized(value);
            }
        }

        public void Decrypt()
        {
            ThrowIfDisposed();
            coreDocument.Decrypt();
        }

        /// <summary>
        /// Returns the raw value from the security permissions node when the document is encrypted.
        /// Otherwise it returns the numeric value of AllowAll.
        /// </summary>
        public int Permissions
        {
            get
            {
                ThrowIfDisposed();
                if (IsEncrypted)
                {
                    return (int)coreDocument.GetRoot().GetSecurity().GetPermissionsNode().GetNext();
                }

                return DocumentPrivilege.AllowAll.ToPermissionValue();
            }
        }

        public bool IsEncrypted
        {
            get
            {
                ThrowIfDisposed();
                return coreDocument.GetRoot().GetSecurity().IsEncrypted();
            }
        }

        /// <summary>
        /// Only turns linearization on. No data is rewritten until the document is saved.
        /// </summary>
        public void Optimize()
        {
            ThrowIfDisposed();
            IsLinearized = true;
        }

        /// <summary>
        /// Passes null options down to the core save through the SaveOptions overload.
        /// </summary>
        public void Save()
        {
            Save((SaveOptions)null);
        }

        public void Save(SaveOptions options)
        {
            ThrowIfDisposed();
            // The signature state is validated, and a script-engine member is invoked with the
            // page collection, before the core document writes anything.
            ValidateSignatureState();
            ScriptHost3.GetEngine().InvokeMember(ScriptHost3.GetResourceStream(), "3lJqQ`PfgB", new object[] { Pages, null });
            coreDocument.Save(options);
        }

        /// <summary>
        /// Html, MobiXml and Markdown go through the SaveOptions overload, which reaches the
        /// exporters that need a file name. Every other format opens the file with FileMode.Create,
        /// which replaces any existing file, and streams into it.
        /// </summary>
        public void Save(string outputFileName, SaveFormat format)
        {
            ThrowIfDisposed();
            if (SaveFormat.Html == format || SaveFormat.MobiXml == format || SaveFormat.Markdown == format)
            {
                switch (format)
                {
                    case SaveFormat.Html:
                        Save(outputFileName, new HtmlSaveOptions());
                        break;
                    case SaveFormat.MobiXml:
                        Save(outputFileName, new MobiXmlSaveOptions());
                        break;
                    case SaveFormat.Markdown:
                        Save(outputFileName, new MarkdownSaveOptions());
                        break;
                }
            }
            else
            {
                using FileStream outputStream = new FileStream(outputFileName, FileMode.Create);
                Save(outputStream, format);
            }
        }

        /// <summary>
        /// After writing, a PDF save that needs the security pass reloads the document from the
        /// output. Repair-on-load is turned off, memory is freed, the stream is rewound, and it is
        /// reopened with the stored password, handler and certificate. The stream must therefore be
        /// both seekable and readable, and afterwards the Document reflects what was written.
        /// </summary>
        public void Save(Stream outputStream, SaveFormat format)
        {
            ThrowIfDisposed();
            SaveOptions saveOptions = CreateSaveOptions(format);
            SaveToStreamWithOptions(outputStream, saveOptions);
            if (RequiresSecuritySave())
            {
                if (format == SaveFormat.Pdf)
                {
                    SetRepairOnLoad(false);
                    FreeMemory();
                    outputStream.Seek(0L, SeekOrigin.Begin);
                    OpenFromStream(outputStream, encryptionPassword, CustomSecurityHandler, certificateEncryption);
                }
            }
        }

        /// <summary>
        /// Returns true when linearization is both requested on save and enabled, or when the
        /// document is PDF/A or PDF/UA compliant. For example, with linearizeOnSave false and no
        /// PDF/A, the result equals IsPdfUaCompliant.
        /// </summary>
        private bool RequiresSecuritySave()
        {
            if (!(linearizeOnSave && IsLinearized) && !IsPdfaCompliant)
            {
                return IsPdfUaCompliant;
            }

            return true;
        }

        /// <summary>
        /// Maps a format to default options, and DocX reuses DocSaveOptions with its format set to
        /// DocX. Html throws here, so streaming Html needs an explicit HtmlSaveOptions. Any format
        /// not listed, such as Ps or Eps, throws ArgumentOutOfRangeException.
        /// </summary>
        private SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            return saveFormat switch
            {
                SaveFormat.Pdf => new PdfSaveOptions(),
                SaveFormat.Doc => new DocSaveOptions(),
                SaveFormat.DocX => new DocSaveOptions
                {
                    Format = DocSaveOptions.DocFormat.DocX
                },
                SaveFormat.Xps => new XpsSaveOptions(),
                SaveFormat.TeX => new TeXSaveOptions(),
                SaveFormat.Html => throw new ArgumentException(StringTable5.Lookup(-844168521)),
                SaveFormat.Xml => new XmlSaveOptions(),
                SaveFormat.Svg => new SvgSaveOptions(),
                SaveFormat.MobiXml => new MobiXmlSaveOptions(),
                SaveFormat.Excel => new ExcelSaveOptions(),
                SaveFormat.Epub => new EpubSaveOptions(),
                SaveFormat.Pptx => new PptxSaveOptions(),
                SaveFormat.Garmenix => new GarmenixSaveOptions(),
                SaveFormat.PdfXml => new PdfXmlSaveOptions(),
                SaveFormat.Markdown => new MarkdownSaveOptions(),
                _ => throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844168196)),
            };
        }

        /// <summary>
        /// Paragraphs are processed before any output is produced. Formats that can stream are
        /// written through a FileStream created with FileMode.Create, and the rest are passed the
        /// file name for exporter-based saving.
        /// </summary>
        public void Save(string outputFileName, SaveOptions options)
        {
            ThrowIfDisposed();
            ProcessParagraphs();
            if (SupportsStreamSave(options))
            {
                using FileStream outputStream = new FileStream(outputFileName, FileMode.Create);
                Save(outputStream, options);
            }
            else
            {
                SaveByFormatExporter(outputFileName, options);
            }
        }

        /// <summary>
        /// Handles the four formats that SupportsStreamSave rejects. Each export is followed by the
        /// cleanup of temporary files tied to the output name and by one consumption unit
        /// registered with the license manager, though the order of those two steps differs by
        /// format. Any other format falls to the default branch and writes nothing.
        /// </summary>
        private void SaveByFormatExporter(string outputFileName, SaveOptions options)
        {
            switch (options.SaveFormat)
            {
                case SaveFormat.Html:
                    HtmlDocumentSaver.Save(this, outputFileName, null, options as HtmlSaveOptions);
                    LicenseManager.GetInstance().RegisterConsumption(1L);
                    TempFileCleaner2.Cleanup(outputFileName);
                    break;
                case SaveFormat.MobiXml:
                    MobiXmlExporter.Export(this, outputFileName, options as MobiXmlSaveOptions);
                    TempFileCleaner2.Cleanup(outputFileName);
                    LicenseManager.GetInstance().RegisterConsumption(1L);
                    break;
                case SaveFormat.Svg:
                    SvgExporter2.Export(this, outputFileName, null, options as SvgSaveOptions);
                    TempFileCleaner2.Cleanup(outputFileName);
                    LicenseManager.GetInstance().RegisterConsumption(1L);
                    break;
                case SaveFormat.Markdown:
                    MarkdownExporter.Export(this, outputFileName, options as MarkdownSaveOptions);
                    LicenseManager.GetInstance().RegisterConsumption(1L);
                    TempFileCleaner2.Cleanup(outputFileName);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Checks if save options are memory-oriented
        /// </summary>
        /// <param name="saveOptions">Save options to pass.</param>
        private bool SupportsStreamSave(SaveOptions saveOptions)
        {
            if (saveOptions.SaveFormat == SaveFormat.Html || saveOptions.SaveFormat == SaveFormat.MobiXml || saveOptions.SaveFormat == SaveFormat.Svg || saveOptions.SaveFormat == SaveFormat.Markdown)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For XFA forms, each XFA field name is mapped to its widget annotation. Otherwise the
        /// regular form fields are walked. The method returns true at the first field or widget
        /// that carries a signature mark, and false if none does.
        /// </summary>
        internal bool HasActiveFormFields()
        {
            if (Form.HasXfa)
            {
                foreach (string fieldName in Form.XFA.FieldNames)
                {
                    WidgetAnnotation widgetAnnotation = Form.GetWidgetAnnotation(fieldName);
                    if (widgetAnnotation != null && widgetAnnotation.HasSignatureMark())
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (Field item in Form)
                {
                    if (item != null && item.HasSignatureMark())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        ///     Saves updates made to a PDF document to a stream in a format.
        ///     </summary>
        /// <param name="outputStream">Stream to save the result.</param>
        /// <param name="options">Save options.</param>
        public void Save(Stream outputStream, SaveOptions options)
        {
            SaveToStreamWithOptions(outputStream, options);
            if (RequiresSecuritySave() && options.SaveFormat == SaveFormat.Pdf)
            {
                SetRepairOnLoad(false);
                FreeMemory();
                outputStream.Seek(0L, SeekOrigin.Begin);
                OpenFromStream(outputStream, encryptionPassword, CustomSecurityHandler, certificateEncryption);
            }
        }

        /// <summary>
        /// TeX output written to a FileStream gets its output name from the file's path. PDF is
        /// written straight to the caller's stream, while other formats are written into the
        /// PdfStreamWriter that WriteFormatOutput returns, and that wrapper is what gets finalized.
        /// </summary>
        private void SaveToStreamWithOptions(Stream outputStream, SaveOptions options)
        {
            ThrowIfDisposed();
            if (options.SaveFormat == SaveFormat.TeX && outputStream is FileStream)
            {
                ((TeXSaveOptions)options).SetOutputName(((FileStream)outputStream).Name);
            }

            if (options.SaveFormat == SaveFormat.Pdf)
            {
                SaveToStream(outputStream, options);
            }
            else
            {
                outputStream = WriteFormatOutput(outputStream, options);
            }

            FinalizeOutput(outputStream, options);
        }

        /// <summary>
        /// Completes the stream only if it is a PdfStreamWriter. For PDF saves that happens only
        /// when the caller passed one in. One consumption unit is registered for every non-PDF
        /// save.
        /// </summary>
        private void FinalizeOutput(Stream outputStream, SaveOptions options)
        {
            if (outputStream is PdfStreamWriter)
            {
                (outputStream as PdfStreamWriter).Complete();
            }

            if (options.SaveFormat != SaveFormat.Pdf)
            {
                LicenseManager.GetInstance().RegisterConsumption(1L);
            }
        }

        private Stream WriteFormatOutput(Stream outputStream, SaveOptions options)
        {
            // The offset starts at zero and is taken from the document's original stream only when
            // that stream is itself a PdfStreamWriter.
            long offset = 0L;
            if (coreDocument.GetPersistence().GetInit().GetOriginalStream() is PdfStreamWriter)
            {
                offset = (coreDocument.GetPersistence().GetInit().GetOriginalStream() as PdfStreamWriter).GetOffset();
            }

            PdfStreamWriter streamWriter = new PdfStreamWriter(outputStream, offset);
            // Each format has its own exporter writing into the wrapper. DocX, and any format
            // without a case, throws ArgumentOutOfRangeException.
            switch (options.SaveFormat)
            {
                case SaveFormat.Doc:
                    {
                        DocExporter.Export(this, streamWriter, options as DocSaveOptions);
                        return streamWriter;
                    }
                case SaveFormat.Xps:
                    XpsExporter.Export(this, streamWriter, options as XpsSaveOptions);
                    break;
                case SaveFormat.Ps:
                case SaveFormat.Eps:
                    PsExporter.Export(this, streamWriter, options as PsSaveOptions);
                    break;
                case SaveFormat.TeX:
                    TeXExporter.Export(this, streamWriter, options as TeXSaveOptions);
                    break;
                case SaveFormat.Xml:
                    XmlExporter2.Export(this, streamWriter, options as XmlSaveOptions);
                    break;
                case SaveFormat.Pptx:
                    PptxExporter.Save(this, streamWriter, options as PptxSaveOptions);
                    break;
                case SaveFormat.Svg:
                    // When streaming, an Svg export with a custom strategy for saving embedded
                    // images is rejected with ArgumentException before anything is written.
                    if (((SvgSaveOptions)options).CustomStrategyOfEmbeddedImagesSaving != null)
                    {
                        throw new ArgumentException(StringTable5.Lookup(-844168302));
                    }

                    SvgExporter2.Export(this, null, streamWriter, options as SvgSaveOptions);
                    break;
                case SaveFormat.MobiXml:
                    MobiXmlExporter.Export(this, streamWriter, options as MobiXmlSaveOptions);
                    break;
                case SaveFormat.Excel:
                    ExcelExporter.Export(this, streamWriter, options as ExcelSaveOptions);
                    break;
                case SaveFormat.Html:
                    HtmlDocumentSaver.Save(this, null, streamWriter, options as HtmlSaveOptions);
                    break;
                case SaveFormat.Garmenix:
                    GarmenixExporter.Export(this, streamWriter, options as GarmenixSaveOptions);
                    break;
                case SaveFormat.PdfXml:
                    PdfXmlExporter3.Export(this, streamWriter, options as PdfXmlSaveOptions);
                    break;
                case SaveFormat.Epub:
                    EpubExporter.Export(this, streamWriter, options as EpubSaveOptions);
                    break;
                case SaveFormat.Markdown:
                    MarkdownExporter.Export(this, streamWriter, options as MarkdownSaveOptions);
                    break;
                case SaveFormat.DocX:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return streamWriter;
        }

        /// <summary>
        /// Clears the response, then adds a disposition header for Inline or Attachment with the
        /// file name appended, and sets a content type for Pdf, Doc, Html, Xps or Svg. Any other
        /// disposition or format throws before the body is written. The whole output is buffered in
        /// memory, written as binary, and the response is ended only when CloseResponse is set.
        /// </summary>
        public void Save(HttpResponse response, string outputFileName, ContentDisposition disposition, SaveOptions options)
        {
            ThrowIfDisposed();
            response.Clear();
            response.ClearContent();
            response.ClearHeaders();
            switch (disposition)
            {
                default:
                    throw new PdfException(StringTable5.Lookup(-844166105));
                case ContentDisposition.Inline:
                    response.AddHeader(StringTable5.Lookup(-845092627), StringTable5.Lookup(-844166129) + outputFileName);
                    break;
                case ContentDisposition.Attachment:
                    response.AddHeader(StringTable5.Lookup(-845092627), StringTable5.Lookup(-844166037) + outputFileName);
                    break;
            }

            switch (options.SaveFormat)
            {
                case SaveFormat.Pdf:
                    response.ContentType = StringTable5.Lookup(-845115972);
                    break;
                case SaveFormat.Doc:
                    response.ContentType = StringTable5.Lookup(-845122882);
                    break;
                case SaveFormat.Html:
                    response.ContentType = StringTable5.Lookup(-844941496);
                    break;
                case SaveFormat.Xps:
                    response.ContentType = StringTable5.Lookup(-844165941);
                    break;
                case SaveFormat.Svg:
                    response.ContentType = StringTable5.Lookup(-844740542);
                    break;
                default:
                    throw new PdfException(StringTable5.Lookup(-844165898));
            }

            using MemoryStream memoryStream = new MemoryStream();
            Save(memoryStream, options);
            response.BinaryWrite(memoryStream.ToArray());
            if (options.CloseResponse)
            {
                response.End();
            }

            memoryStream.Dispose();
        }


        /// <summary>
        /// Returns null when the core document has no id. Otherwise each read builds a new Id
        /// wrapper around the core id.
        /// </summary>
        public Id Id
        {
            get
            {
                ThrowIfDisposed();
                if (coreDocument.GetId() != null)
                {
                    return new Id(coreDocument.GetId());
                }

                return null;
            }
        }

        /// <summary>
        /// Returns null when the catalog has no attributes. Otherwise it returns the package writer
        /// taken from those attributes.
        /// </summary>
        internal IPackageWriter GetCatalogOutlines()
        {
            ThrowIfDisposed();
            if (coreDocument.GetRoot().Attributes() == null)
            {
                return null;
            }

            return coreDocument.GetRoot().Attributes().GetPackageWriter();
        }

        /// <summary>
        /// The core document must be a DocumentWriter for its pages to be reloaded. A new
        /// PageCollection then replaces the old one, so earlier Page wrappers are not reused.
        /// </summary>
        internal void ReinitializePages()
        {
            ThrowIfDisposed();
            (coreDocument as DocumentWriter).LoadPages();
            pageStore = new PageCollection(this);
        }

        /// <summary>
        /// Suppresses content updates and resource modifications on every page. It is meant to be
        /// paired with ResumeAllContentUpdates, which reverses both for every page.
        /// </summary>
        internal void SuppressAllContentUpdates()
        {
            ThrowIfDisposed();
            foreach (Page item in Pages)
            {
                item.Contents.SuppressUpdate();
                item.GetPageResources().SuppressModifications();
            }
        }

        internal void ResumeAllContentUpdates()
        {
            ThrowIfDisposed();
            foreach (Page item in Pages)
            {
                item.Contents.ResumeUpdate();
                item.GetPageResources().ResumeModifications();
            }
        }

        /// <summary>
        /// The resource cache is indexed by the page node's GetDepth value, so two nodes with the
        /// same depth share one slot.
        /// </summary>
        internal Resources GetResourcesFor(IFlowNode page)
        {
            ThrowIfDisposed();
            return resourceCache[page.GetDepth()];
        }

        internal void RemoveResourcesFor(IFlowNode page)
        {
            ThrowIfDisposed();
            resourceCache[page.GetDepth()] = null;
        }

        /// <summary>
        /// Stores the resources under the page's depth and links them back to the page. They are
        /// marked shared when the form's default-resources entry, or the form node itself, has the
        /// same depth as the page. For example, form resources at depth 12 and a page at depth 12
        /// give a shared result.
        /// </summary>
        internal void SetResourcesFor(IFlowNode page, Resources resources)
        {
            ThrowIfDisposed();
            resourceCache[page.GetDepth()] = resources;
            resources.SetPageReference(page);
            INamedNodeCollection acroForm = coreDocument.GetRoot().AsNamedCollection()[StringTable5.Lookup(-844731467)].AsNamedCollection();
            IFlowNode acroFormNode = coreDocument.GetRoot().AsNamedCollection()[StringTable5.Lookup(-844731467)].AsNode();
            if (acroForm != null && acroForm.Contains(StringTable5.Lookup(-845047438)))
            {
                IFlowNode defaultResources = acroForm[StringTable5.Lookup(-845047438)].AsNode();
                if (defaultResources != null && defaultResources.GetDepth() == page.GetDepth())
                {
                    resources.SetShared(true);
                    return;
                }

                if (acroFormNode != null && acroFormNode.GetDepth() == page.GetDepth())
                {
                    resources.SetShared(true);
                }
            }
        }

        /// <summary>
        ///     Releases all resources used by the Document object.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                hdoo = null;
                if (coreDocument != null)
                {
                    coreDocument.Dispose();
                    coreDocument = null;
                    Pages.ReleaseAll();
                    hdok = null;
                    hdol = null;
                    outlineItems = null;
                    resourceCache = null;
                    pageStore = null;
                    hdom = null;
                    hdop = null;
                    destinationCollection = null;
                    embeddedFileList = null;
                    cachedObjects = new Dictionary<string, CachedForm>();
                }

                isDisposed = true;
            }
        }

        /// <summary>
        /// Reading throws when there are no pages, and also when any page's background differs from
        /// page 1, since pages are indexed from 1. Writing assigns the value to every page.
        /// </summary>
        public Color Background
        {
            get
            {
                ThrowIfDisposed();
                if (Pages.Count == 0)
                {
                    throw new PdfException(StringTable5.Lookup(-844165978));
                }

                Color background = Pages[1].Background;
                foreach (Page page in Pages)
                {
                    if (background != page.Background)
                    {
                        throw new PdfException(StringTable5.Lookup(-844165819));
                    }
                }

                return background;
            }
            set
            {
                foreach (Page page in Pages)
                {
                    page.Background = value;
                }
            }
        }

        /// <summary>
        /// The ObjectCopier is created on first use with unused-object removal turned on, then
        /// cached in hdop and returned on every later call until Dispose clears it.
        /// </summary>
        internal ObjectCopier GetResourceOptimizer()
        {
            ThrowIfDisposed();
            if (hdop == null)
            {
                hdop = new ObjectCopier(coreDocument.GetRoot());
                hdop.SetRemoveUnused(true);
            }

            return hdop;
        }

        /// <summary>
        /// Builds the optimization map through GetOptimizationMap and keeps nothing from the call.
        /// </summary>
        public void OptimizeResources()
        {
            Dictionary<int, int> dictionary = GetOptimizationMap();
        }

        /// <summary>
        /// Runs a PdfOptimizer for this document with the given strategy, which returns a map from
        /// int to int.
        /// </summary>
        public void OptimizeResources(OptimizationOptions strategy)
        {
            PdfOptimizer optimizer = new PdfOptimizer(this);
            Dictionary<int, int> dictionary = optimizer.Optimize(strategy);
        }
    }
}
