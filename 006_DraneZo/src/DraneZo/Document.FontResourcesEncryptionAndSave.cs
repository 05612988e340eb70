/*
 * Groups the document-level work on security, saving and cached state. Encryption runs inside a
 * BeginUpdate/EndUpdate bracket. It encrypts and replaces embedded PDF attachments first, then
 * encrypts the core document, then registers each cross-reference object again. Saving branches by
 * format: PDF goes straight to the core writer, most other formats go through a converter that
 * writes into a PdfWriter wrapping the caller's stream, and Html, MobiXml, Svg and Markdown have
 * their own file-name writers. After a PDF save of a linearized, PDF/A or PDF/UA document, the
 * instance reopens itself from the output it just wrote. Page resources and optimization settings
 * are cached on the instance and cleared on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace DraneZo
{
    using DraneZo.Security;

    /// <summary>
    /// Represents PDF document.
    /// </summary>
    public sealed partial class Document : IDisposable, IMemoryReleaser, ISettingsHolder
    {
        /// <summary>
        /// For each entry in the font resource dictionary, takes the parent dictionary of that
        /// entry and builds field appearances from it. When there is no font dictionary, nothing
        /// happens.
        /// </summary>
        private static void ProcessFontResources(IResourceDictionary resources)
        {
            if (resources.GetFonts() == null)
            {
                return;
            }
            // GetFonts is called again on each pass rather than held in a local, so every lookup
            // goes through the resource dictionary.
            foreach (string key in resources.GetFonts().GetKeys())
            {
                IDictionaryNode font = resources.GetFonts()[key].GetParent();
                // Entries whose parent cannot be resolved are skipped, so one bad font entry does
                // not stop the others.
                if (font == null)
                {
                    continue;
                }
                new FieldAppearanceBuilder(font).Build();
            }
        }

        /// <summary>
        /// Encryption algorithm.
        /// </summary>
        public CryptoAlgorithm? CryptoAlgorithm
        {
            // Returns null for an unencrypted document, so callers can tell "not encrypted" apart
            // from any algorithm value.
            get
            {
                CryptoAlgorithm? alg = null;
                if (IsEncrypted)
                {
                    alg = this.coreDocument.GetTrailer().EncryptionInfo().GetAlgorithm();
                }
                return alg;
            }
        }

        /// <summary>
        /// Encrypts Pdf document.
        /// </summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="privileges">User access permissions.</param>
        /// <param name="customHandler">Add the ability to specify that the security or security of the PDF or FDF file should be determined by a custom security handler, not with standard ones.(Can be user defined. Cannot be null).</param>
        public void Encrypt(string userPassword, string ownerPassword, Facades.DocumentPrivilege privileges, ICustomSecurityHandler customHandler)
        {
            // Custom-handler overloads always use CryptoAlgorithm.Custom and pass usePdf20 as
            // false, whatever the document version. The privilege object is turned into
            // Permissions through its raw integer value.
            Encrypt(userPassword, ownerPassword, (Permissions)privileges.GetValue(), DraneZo.CryptoAlgorithm.Custom, false, customHandler);
        }

        /// <summary>
        /// Encrypts Pdf document.
        /// </summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="permissions">User access permissions.</param>
        /// <param name="customHandler">Add the ability to specify that the security or security of the PDF or FDF file should be determined by a custom security handler, not with standard ones.(Can be user defined. Cannot be null).</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, ICustomSecurityHandler customHandler)
        {
            Encrypt(userPassword, ownerPassword, permissions, DraneZo.CryptoAlgorithm.Custom, false, customHandler);
        }

        /// <summary>
        /// Encrypts Pdf document.
        /// </summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="privileges">User access permissions.</param>
        /// <param name="cryptoAlgorithm">Indicates the encryption algorithm.</param>
        /// <param name="usePdf20">Use PDF version 2.0 for security.</param>
        public void Encrypt(string userPassword, string ownerPassword, Facades.DocumentPrivilege privileges, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            Encrypt(userPassword, ownerPassword, (Permissions)privileges.GetValue(), cryptoAlgorithm, usePdf20, null);
        }

        /// <summary>
        /// Encrypts Pdf document.
        /// </summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="permissions">User access permissions.</param>
        /// <param name="cryptoAlgorithm">Indicates the encryption algorithm.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm)
        {
            // The PDF 2.0 security flag comes from the document's own version. A version 1.7 file
            // gives false and a 2.0 file gives true.
            var usePdf20 = AnnotationFactory.IsVersionAtLeast(coreDocument.GetVersion(), 2d);
            Encrypt(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null);
        }

        /// <summary>
        /// Encrypts Pdf document.
        /// </summary>
        /// <param name="userPassword">User password.</param>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="permissions">User access permissions.</param>
        /// <param name="cryptoAlgorithm">Indicates the encryption algorithm.</param>
        /// <param name="usePdf20">Use PDF version 2.0 for security.</param>
        public void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20)
        {
            Encrypt(userPassword, ownerPassword, permissions, cryptoAlgorithm, usePdf20, null);
        }

        /// <summary>
        /// Every public Encrypt overload ends here. The algorithm, the version flag and the
        /// optional custom handler are all fixed by the time this method runs.
        /// </summary>
        private void Encrypt(string userPassword, string ownerPassword, Permissions permissions, CryptoAlgorithm cryptoAlgorithm, bool usePdf20, ICustomSecurityHandler customHandler)
        {
            try
            {
                // The disposal check and BeginUpdate sit inside the try, so EndUpdate in the
                // finally runs even when the document is already disposed or a later step throws.
                ThrowIfDisposed();
                BeginUpdate();
                // The security handler is applied before any object is encrypted, so the embedded
                // files and the core document below both see it.
                ApplySecurityHandler(customHandler);
                IListNode rootNode = coreDocument.GetTrailer().GetRootNode();
                ResetAnnotationFlag(rootNode);
                // Embedded PDF attachments are encrypted with the same passwords, permissions and
                // algorithm as the host. Each one is opened from its contents, encrypted, saved to
                // a memory stream and swapped back into the embedded-files name tree.
                foreach (FileSpecification item in EmbeddedFiles)
                {
                    // The extension match is an exact string comparison, so "report.pdf" is
                    // processed while "report.PDF" is left as it is.
                    if (System.IO.Path.GetExtension(item.Name) == ".pdf")
                    {
                        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                        PdfDocumentAccess document = new PdfDocumentAccess(item.Contents);
                        try
                        {
                            document.Encrypt(userPassword, ownerPassword, (PdfPermission)permissions, cryptoAlgorithm, usePdf20, customHandler);
                            document.Save(memoryStream, new PdfSaveOptions());
                        }
                        finally
                        {
                            // The attachment's document object is disposed in the finally even if
                            // encrypting or saving it fails. In that case the exception leaves the
                            // loop, and the ReplaceEmbeddedFile call below never runs for that
                            // file.
                            document.Dispose();
                        }
                        // The replacement happens only after the memory stream holds the fully
                        // saved, encrypted attachment.
                        AnnotationFactory.ReplaceEmbeddedFile(coreDocument.GetTrailer().GetNames().GetEmbeddedFiles(), item.Name, memoryStream, coreDocument.GetTrailer());
                    }
                }
                // The core document is encrypted only after all attachments have been replaced, so
                // the rewritten attachment streams belong to the document being encrypted.
                coreDocument.Encrypt(userPassword, ownerPassword, (PdfPermission)permissions, cryptoAlgorithm, usePdf20, customHandler);
                // After encryption, each cross-reference entry is loaded, and any object that has
                // a dictionary or a non-null string form is registered with the table again, with
                // the flag set to true.
                foreach (ObjectEntry key in coreDocument.GetTrailer().XrefTable().GetEntries())
                {
                    try
                    {
                        IListNode itemObject = coreDocument.GetTrailer().XrefTable().GetObject(key);
                        if (itemObject != null)
                        {
                            // An object that loads but has neither a dictionary nor a string form
                            // is left as it is.
                            if (itemObject.GetDictionary() != null || ((IPdfObject)itemObject).ToString() != null)
                            {
                                coreDocument.GetTrailer().XrefTable().Register(itemObject, true);
                            }
                        }
                    }
                    catch (ObjectReferenceCorruptedException)
                    {
                    }
                    catch (InvalidObjectException)
                    {
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is rethrown unless it wraps a PdfException. Even
                        // then it is rethrown unless that inner message matches one decoded text
                        // exactly, and only that case is swallowed.
                        if (ex.InnerException == null || !(ex.InnerException is PdfException))
                        {
                            throw;
                        }
                        if (((PdfException)ex.InnerException).Message != StringDecoder.Decode(-1297260445))
                        {
                            throw;
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Changes passwords on document.
        /// </summary>
        /// <param name="ownerPassword">Current owner password.</param>
        /// <param name="newUserPassword">New user password.</param>
        /// <param name="newOwnerPassword">New owner password.</param>
        public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword)
        {
            // Password changes go straight to the core document. Checking the current owner
            // password is left to the core.
            ThrowIfDisposed();
            coreDocument.ChangePasswords(ownerPassword, newUserPassword, newOwnerPassword);
        }

        /// <summary>
        /// Document may be internally organized in a manner that enables it to be read serially,
        /// rather than randomly accessed. A document that is optimized for serial access is
        /// called a linearized PDF file, sometimes also referred to as optimized PDF files.
        /// </summary>
        public bool IsLinearized
        {
            // Both accessors go to the core document, so the value reflects its current
            // linearization setting rather than a copy held here.
            get
            {
                ThrowIfDisposed();
                return this.coreDocument.IsLinearized();
            }

            set
            {
                ThrowIfDisposed();
                this.coreDocument.SetIsLinearized(value);
            }
        }

        /// <summary>
        /// Decrypts Pdf document.
        /// </summary>
        public void Decrypt()
        {
            ThrowIfDisposed();
            // Decryption is handled entirely by the core document.
            coreDocument.Decrypt();
        }

        /// <summary>
        /// Gets the document permissions.
        /// </summary>
        public int Permissions
        {
            get
            {
                ThrowIfDisposed();
                // For an encrypted file, the permission bits stored in the encryption info are
                // returned as an int.
                if (IsEncrypted)
                {
                    return (int)this.coreDocument.GetTrailer().EncryptionInfo().GetPermissions().GetValue();
                }
                // An unencrypted document reports the integer value of DocumentPrivilege.AllowAll,
                // so callers always get a usable permission mask.
                return Facades.DocumentPrivilege.AllowAll.GetValue();
            }
        }

        /// <summary>
        /// Gets a value indicating whether document has encrypted.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                ThrowIfDisposed();
                // Reads the encryption state live from the trailer's encryption info on every
                // call.
                return this.coreDocument.GetTrailer().EncryptionInfo().IsEncrypted();
            }
        }

        /// <summary>
        /// Optimizes PDF file.
        /// </summary>
        public void Optimize()
        {
            ThrowIfDisposed();
            // Has the same effect as setting IsLinearized to true. The linearized layout is
            // produced by the core when it saves.
            this.coreDocument.SetIsLinearized(true);
        }

        /// <summary>
        /// Saves changes to document.
        /// </summary>
        public void Save()
        {
            // Passes null options through to the core save, so that path decides what defaults
            // apply.
            Save((SaveOptions)null);
        }

        /// <summary>
        /// Saves document with specified options. 
        /// </summary>
        /// <param name="options">The options.</param>
        public void Save(SaveOptions options)
        {
            ThrowIfDisposed();
            // The signature state is validated before anything is written.
            ValidateSignatureState();
            // Before the core document is written, the page collection is passed to a method
            // called through the resource loader.
            ResourceLoader2.GetInstance().Invoke(ResourceLoader2.OpenResourceStream(), "`PTI,a2Z*q", new object[] { Pages, null });
            coreDocument.Save(options);
        }

        public void Save(string outputFileName, SaveFormat format)
        {
            // Format-based file saving is kept in a private helper, which the matching stream
            // overload mirrors.
            SaveDocument(outputFileName, format);
        }

        private void SaveDocument(string outputFileName, SaveFormat format)
        {
            ThrowIfDisposed();

            // Html, MobiXml and Markdown cannot be built from the plain SaveFormat path. Their
            // default options are created here and sent to the SaveOptions overload, which writes
            // them through their own file-name writers.
            if (format == SaveFormat.Html || format == SaveFormat.MobiXml || format == SaveFormat.Markdown)
            {
                switch (format)
                {
                    case SaveFormat.Html:
                        this.Save(outputFileName, new HtmlSaveOptions());
                        break;
                    case SaveFormat.Markdown:
                        this.Save(outputFileName, new MarkdownSaveOptions());
                        break;
                    case SaveFormat.MobiXml:
                        this.Save(outputFileName, new MobiXmlSaveOptions());
                        break;
                }
            }
            else
            {
                // FileMode.Create overwrites any existing file with this name. The stream is
                // closed when the using block ends, even if saving throws.
                using (System.IO.FileStream outputStream = new System.IO.FileStream(outputFileName, System.IO.FileMode.Create))
                {
                    this.Save(outputStream, format);
                }
            }
        }

        public void Save(System.IO.Stream outputStream, SaveFormat format)
        {
            SaveDocument(outputStream, format);
        }

        private void SaveDocument(System.IO.Stream outputStream, SaveFormat format)
        {
            ThrowIfDisposed();
            // Html has no stream conversion through this path, so Save(stream, SaveFormat.Html)
            // throws an ArgumentException from ToSaveOptions. Ps and Eps are not mapped at all and
            // throw ArgumentOutOfRangeException.
            SaveOptions options = ToSaveOptions(format);
            SaveDocument(outputStream, options);

            // This post-save step is the same as the one in Save(Stream, SaveOptions). For a PDF
            // it saves form state, rewinds the output and reopens this document from it, so the
            // output stream must support seeking and reading.
            if (this.IsRestrictToBasicFeatures())
            {
                switch (format)
                {
                    case SaveFormat.Pdf:
                        SaveForm(false);
                        outputStream.Seek(0, SeekOrigin.Begin);
                        // The document is reopened with the saved owner password and the custom
                        // handler, so an encrypted output can be read back with the same
                        // credentials.
                        OpenStream(outputStream, this.savedOwnerPassword, this.CustomSecurityHandler);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// True when the document is linearized (both the internal flag and the property must be
        /// set) or claims PDF/A or PDF/UA compliance. Only then does a PDF save trigger the reload.
        /// </summary>
        private bool IsRestrictToBasicFeatures()
        {
            return (this.linearizedFlag && this.IsLinearized) ||
                    this.IsPdfaCompliant ||
                    this.IsPdfUaCompliant;
        }

        /// <summary>
        /// Maps a format to a fresh options object with default settings. DocX reuses
        /// DocSaveOptions and only switches its Format.
        /// </summary>
        private SaveOptions ToSaveOptions(SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Pdf: return new PdfSaveOptions();
                case SaveFormat.Doc: return new DocSaveOptions();
                case SaveFormat.DocX:
                    var docSaveOptions = new DocSaveOptions();
                    docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    return docSaveOptions;
                case SaveFormat.Xps: return new XpsSaveOptions();
                case SaveFormat.TeX: return new TeXSaveOptions();
                // Html is refused here because this mapping only feeds the stream path. Html file
                // output is routed elsewhere before this method is reached.
                case SaveFormat.Html: throw new ArgumentException(StringDecoder.Decode(-1297260475));
                case SaveFormat.Xml: return new XmlSaveOptions();
                case SaveFormat.Svg: return new SvgSaveOptions();
                case SaveFormat.MobiXml: return new MobiXmlSaveOptions();
                case SaveFormat.Excel: return new ExcelSaveOptions();
                case SaveFormat.Epub: return new EpubSaveOptions();
                case SaveFormat.Pptx: return new PptxSaveOptions();
                case SaveFormat.Garmenix: return new GarmenixSaveOptions();
                case SaveFormat.PdfXml: return new PdfXmlSaveOptions();
                case SaveFormat.Markdown: return new MarkdownSaveOptions();
                default:
                    {
                        // Any format without a case, such as Ps or Eps, ends here.
                        throw new ArgumentOutOfRangeException(StringDecoder.Decode(-1297260144));
                    }
            }
        }

        public void Save(string outputFileName, SaveOptions options)
        {
            ThrowIfDisposed();
            // Paragraphs are processed before choosing how to write, so every output format sees
            // the laid-out content.
            this.ProcessParagraphs();

            // Formats that produce file sets or need a target path (Html, MobiXml, Svg, Markdown)
            // are written by their writers directly to the file name. All others go through a
            // FileStream and the stream overload.
            if (SaveToFileStream(options))
            {
                using (System.IO.FileStream outputStream = new System.IO.FileStream(outputFileName, System.IO.FileMode.Create))
                {
                    this.Save(outputStream, options);
                }
            }
            else
            {
                // Any format not listed below writes nothing here, because SaveToFileStream
                // already sent it down the stream branch.
                SaveFormat saveFormat = options.SaveFormat;
                switch (saveFormat)
                {
                    case SaveFormat.Svg:
                        // These writers bypass SaveDocument, so each case finalizes the output
                        // file and increments the export counter itself.
                        SvgWriter.Write(this, outputFileName, null, options as SvgSaveOptions);
                        FileFinalizer.Complete(outputFileName);
                        ExportTracker.GetInstance().Increment(1L);
                        break;
                    case SaveFormat.Html:
                        HtmlWriter.Write(this, outputFileName, null, options as HtmlSaveOptions);
                        ExportTracker.GetInstance().Increment(1L);
                        FileFinalizer.Complete(outputFileName);
                        break;
                    case SaveFormat.MobiXml:
                        MobiXmlWriter.Write(this, outputFileName, options as MobiXmlSaveOptions);
                        FileFinalizer.Complete(outputFileName);
                        ExportTracker.GetInstance().Increment(1L);
                        break;
                    case SaveFormat.Markdown:
                        MarkdownWriter.Write(this, outputFileName, options as MarkdownSaveOptions);
                        ExportTracker.GetInstance().Increment(1L);
                        FileFinalizer.Complete(outputFileName);
                        break;
                }
            }
        }

        //Return true if document will be saved to file stream
        private bool SaveToFileStream(SaveOptions options)
        {
            if (options.SaveFormat == SaveFormat.Html) return false;
            if (options.SaveFormat == SaveFormat.MobiXml) return false;
            if (options.SaveFormat == SaveFormat.Svg) return false;
            if (options.SaveFormat == SaveFormat.Markdown) return false;
            return true;
        }

        /// <summary>
        /// Although named as a test, this method clears data: it calls RemoveDataIfExists on
        /// widgets (for XFA forms) or on fields (otherwise). It stops at the first one that reports
        /// true, so any later fields are not visited.
        /// </summary>
        internal bool IsFormExists()
        {
            if (this.Form.HasXfa)
            {
                // For XFA forms, the field names come from the XFA data, and each name is resolved
                // to its widget annotation. Names without a widget are skipped.
                foreach (string fildName in this.Form.XFA.FieldNames)
                {
                    DraneZo.Annotations.WidgetAnnotation annotation = this.Form.GetWidgetAnnotation(fildName);
                    if (annotation != null)
                    {
                        if (annotation.RemoveDataIfExists())
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                foreach (DraneZo.Forms.Field field in this.Form)
                {
                    if (field != null)
                    {
                        if (field.RemoveDataIfExists())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The output is written first, and then for a restricted-feature PDF the instance reloads
        /// from what it just wrote. Formats other than Pdf skip the reload.
        /// </summary>
        public void Save(System.IO.Stream outputStream, SaveOptions options)
        {
            SaveDocument(outputStream, options);
            if (this.IsRestrictToBasicFeatures())
            {
                switch (options.SaveFormat)
                {
                    case SaveFormat.Pdf:
                        SaveForm(false);
                        outputStream.Seek(0, SeekOrigin.Begin);
                        OpenStream(outputStream, this.savedOwnerPassword, this.CustomSecurityHandler);
                        break;
                    default:
                        break;
                }
            }
        }

        private void SaveDocument(System.IO.Stream outputStream, SaveOptions options)
        {
            ThrowIfDisposed();
            // TeX output needs a file name for its companion files, so it is taken from the stream
            // only when the caller passed a FileStream. With other streams the options are left
            // unchanged.
            if (options.SaveFormat == SaveFormat.TeX)
            {
                if (outputStream is System.IO.FileStream)
                {
                    ((TeXSaveOptions)options).SetOutputFilename(((System.IO.FileStream)outputStream).Name);
                }
            }
            // For non-PDF formats the local variable is replaced by the PdfWriter that the
            // converter wrote into, so the flush below reaches that wrapper and not the raw
            // stream.
            if (options.SaveFormat != SaveFormat.Pdf)
            {
                outputStream = ConvertAndSaveDocument(outputStream, options);
            }
            else
            {
                this.SaveToStream(outputStream, options);
            }

            // When the caller passes a PdfWriter for a PDF save, it is flushed here as well.
            if (outputStream is PdfWriter)
            {
                ((PdfWriter)outputStream).Flush();
            }

            // Only conversions to other formats count as exports. A plain PDF save does not touch
            // the counter.
            if (options.SaveFormat != SaveFormat.Pdf)
            {
                ExportTracker.GetInstance().Increment(1L);
            }
        }

        private System.IO.Stream ConvertAndSaveDocument(System.IO.Stream outputStream, SaveOptions options)
        {
            // When the document was loaded from a PdfWriter, its length is passed to the new
            // writer. Otherwise the writer starts with a length of 0.
            long streamLength = 0;
            if (coreDocument.GetParser().GetReader().GetStream() is PdfWriter)
            {
                streamLength = ((PdfWriter)coreDocument.GetParser().GetReader().GetStream()).GetLength();
            }

            // Every converter writes into this wrapper around the caller's stream rather than into
            // the stream itself. The wrapper is returned so the caller can flush it.
            PdfWriter saveStream = new PdfWriter(outputStream, streamLength);
            //Convert to specified format
            switch (options.SaveFormat)
            {
                // Only the Doc case is listed, so DocX output relies on options.SaveFormat
                // reporting Doc for the DocSaveOptions created with the DocX format.
                case SaveFormat.Doc:
                    WordConverter.Convert(this, saveStream, options as DocSaveOptions);
                    break;
                case SaveFormat.Xps:
                    XpsConverter.Convert(this, saveStream, options as XpsSaveOptions);
                    break;
                case SaveFormat.Ps:
                case SaveFormat.Eps:
                    PsConverter.SavePs(this, saveStream, options as PsSaveOptions);
                    break;
                case SaveFormat.TeX:
                    TeXConverter.Convert(this, saveStream, options as TeXSaveOptions);
                    break;
                case SaveFormat.Xml:
                    XmlConverter.Convert(this, saveStream, options as XmlSaveOptions);
                    break;
                case SaveFormat.Pptx:
                    PptxConverter.Convert(this, saveStream, options as PptxSaveOptions);
                    break;
                case SaveFormat.Svg:
                    // On the stream path, SVG cannot use a custom strategy for saving embedded
                    // images and throws if one is set. The file-name path calls SvgWriter without
                    // this check.
                    if (((SvgSaveOptions)options).CustomStrategyOfEmbeddedImagesSaving != null)
                    {
                        throw new ArgumentException(StringDecoder.Decode(-1297260178));
                    }
                    // The file-name argument is null, so the writer sends all SVG output into the
                    // stream.
                    SvgWriter.Write(this, null, saveStream, options as SvgSaveOptions);
                    break;
                case SaveFormat.MobiXml:
                    MobiXmlWriter.Write(this, saveStream, options as MobiXmlSaveOptions);
                    break;
                case SaveFormat.Excel:
                    XlsConverter.Convert(this, saveStream, options as ExcelSaveOptions);
                    break;
                case SaveFormat.Html:
                    // Html can be reached here through Save(Stream, SaveOptions) with
                    // HtmlSaveOptions, even though the SaveFormat-based stream path rejects it.
                    HtmlWriter.Write(this, null, saveStream, options as HtmlSaveOptions);
                    break;
                case SaveFormat.Garmenix:
                    GarmenixConverter.Convert(this, saveStream, options as GarmenixSaveOptions);
                    break;
                case SaveFormat.PdfXml:
                    PdfXmlConverter.Convert(this, saveStream, options as PdfXmlSaveOptions);
                    break;
                case SaveFormat.Epub:
                    EpubConverter.Convert(this, saveStream, options as EpubSaveOptions);
                    break;
                case SaveFormat.Markdown:
                    MarkdownWriter.Write(this, saveStream, options as MarkdownSaveOptions);
                    break;
                default:
                    // Formats without a converter, including Pdf if it were ever routed here, end
                    // in this exception.
                    throw new ArgumentOutOfRangeException();
            }

            return saveStream;
        }

        public void Save(HttpResponse response, string outputFileName, ContentDisposition disposition, SaveOptions options)
        {
            ThrowIfDisposed();
            // The response is fully cleared before any headers are added, so nothing written
            // earlier is mixed into the file.
            response.Clear();
            response.ClearContent();
            response.ClearHeaders();

            // The disposition picks the header prefix, and any value other than Inline or
            // Attachment throws before any content is produced.
            if (disposition == ContentDisposition.Inline)
            {
                response.AddHeader("Content-Disposition", "inline; filename=" + outputFileName);
            }
            else if (disposition == ContentDisposition.Attachment)
            {
                response.AddHeader("Content-Disposition", "attachment; filename=" + outputFileName);
            }
            else
            {
                throw new PdfException("Non-supported Content Disposition");
            }

            // Only Pdf, Doc, Html, Xps and Svg have a content type. DocX, Xml, TeX and every other
            // format throw before the document is saved.
            switch (options.SaveFormat)
            {
                case SaveFormat.Pdf:
                    response.ContentType = "application/pdf";
                    break;
                case SaveFormat.Doc:
                    response.ContentType = "application/octet-stream";
                    break;
                case SaveFormat.Html:
                    response.ContentType = "text/html";
                    break;
                case SaveFormat.Xps:
                    response.ContentType = "application/oxps";
                    break;
                case SaveFormat.Svg:
                    response.ContentType = "image/svg+xml";
                    break;
                case SaveFormat.DocX:
                case SaveFormat.Xml:
                case SaveFormat.TeX:
                default:
                    {
                        throw new PdfException("Format is not supported");
                    }
            }

            // The document is saved to memory first and then sent as one byte array, so the
            // response body is written only after a complete save.
            MemoryStream saveStream = new MemoryStream();
            this.Save(saveStream, options);
            response.BinaryWrite(saveStream.ToArray());

            // The response is ended only when the options ask for it. Otherwise the caller can
            // keep writing to it.
            if (options.CloseResponse)
            {
                response.End();
            }

            saveStream.Dispose();
        }

        /// <summary>
        /// Gets a document ID.
        /// </summary>
        public Id Id
        {
            get
            {
                ThrowIfDisposed();
                // Returns null when the core document has no ID. Otherwise a new Id wrapper is
                // created on each call.
                if (this.coreDocument.GetId() != null)
                {
                    return new Id(this.coreDocument.GetId());
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a document root form.
        /// </summary>
        internal IStreamArchive GetDocumentRootForm()
        {
            ThrowIfDisposed();
            // A document without a root dictionary has no root form, so null is returned.
            if (this.coreDocument.GetTrailer().GetRootDictionary() == null)
            {
                return null;
            }
            return this.coreDocument.GetTrailer().GetRootDictionary().GetForm();
        }

        /// <summary>
        /// Discards merged pages.
        /// </summary>
        internal void GetRidOfMergedPages()
        {
            ThrowIfDisposed();
            (this.coreDocument as PdfDocumentAccess).ClearMergedPages();
            this.pageCollection = new PageCollection(this);
        }

        /// <summary>
        /// Suppresses updates of document pages.
        /// </summary>
        internal void SuppressUpdates()
        {
            ThrowIfDisposed();
            // Both page content and the content parser are suspended. ResumeUpdates undoes both
            // steps in the same order, so the two calls must be used in pairs.
            foreach (Page page in Pages)
            {
                page.Contents.SuppressUpdate();
                page.GetContentParser().BeginUpdate();
            }
        }

        /// <summary>
        /// Resumes updates of document pages.
        /// </summary>
        internal void ResumeUpdates()
        {
            ThrowIfDisposed();
            foreach (Page page in Pages)
            {
                page.Contents.ResumeUpdate();
                page.GetContentParser().EndUpdate();
            }
        }

        /// <summary>
        /// Gets a resources attached to page.
        /// </summary>
        /// <param name="pageNode">A page to get resources to.</param>
        /// <returns>Returns the resource attached to given  page.</returns>
        internal Resources GetAttachedResources(IListNode pageNode)
        {
            ThrowIfDisposed();
            // Resources are cached per page, keyed by the start index of the page node.
            return this.resourceCache[pageNode.GetStartIndex()];
        }

        /// <summary>
        /// Removes attached resources to page.
        /// </summary>
        /// <param name="pageNode">The page.</param>
        internal void RemoveAttachedResources(IListNode pageNode)
        {
            ThrowIfDisposed();
            // The slot is set to null rather than removed, so a later GetAttachedResources returns
            // null for this page.
            this.resourceCache[pageNode.GetStartIndex()] = null;
        }

        /// <summary>
        /// Attachs resource to page.
        /// </summary>
        /// <param name="pageNode">The page.</param>
        /// <param name="res">The resource.</param>
        internal void SetAttachedResources(IListNode pageNode, Resources res)
        {
            ThrowIfDisposed();
            // The resources are cached and linked to the page node before the first/last check, so
            // that early return cannot skip these steps.
            this.resourceCache[pageNode.GetStartIndex()] = res;
            res.SetParent(pageNode);
            // pagesNode is the parent of a catalog entry, and lastNode is that same entry's
            // default color space node. Both are compared with the page by start index.
            IDictionaryNode pagesNode = this.coreDocument.GetTrailer().GetCatalog()[StringDecoder.Decode(-1297751245)].GetParent();
            IListNode lastNode = this.coreDocument.GetTrailer().GetCatalog()[StringDecoder.Decode(-1297751245)].GetDefaultColorSpace();
            if (pagesNode != null)
            {
                if (pagesNode.HasKey(StringDecoder.Decode(-1298003160)))
                {
                    IListNode firstNode = pagesNode[StringDecoder.Decode(-1298003160)].GetDefaultColorSpace();
                    // When the page matches the node stored under the pages node's key, its
                    // resources get the flag and the method returns at once.
                    if (firstNode != null && firstNode.GetStartIndex() == pageNode.GetStartIndex())
                    {
                        res.SetShadowAproximatlyPage(true);
                        return;
                    }
                    // A page that matches lastNode gets the same flag. For example, in a document
                    // where only those two nodes match, the middle pages are left unflagged.
                    if (lastNode != null && lastNode.GetStartIndex() == pageNode.GetStartIndex())
                    {
                        res.SetShadowAproximatlyPage(true);
                    }
                }
            }
        }

        /// <summary>
        /// Dispose implementation.
        /// </summary>
        public void Dispose()
        {
            // The disposed flag makes repeated calls do nothing.
            if (!disposed)
            {
                this.metadata = null;
                if (this.coreDocument != null)
                {
                    // The core document is disposed and nulled before the page collection is
                    // released. The other cached wrappers are then dropped so nothing holds the
                    // released core.
                    this.coreDocument.Dispose();
                    this.coreDocument = null;
                    this.Pages.Release();
                    this.actionCollection = null;
                    this.form = null;
                    this.outlineCollection = null;
                    this.resourceCache = null;
                    this.pageCollection = null;
                    this.documentInfo = null;
                    this.optimizationSettings = null;
                    this.destinationCollection = null;
                    this.embeddedFiles = null;
                    // The entry cache is replaced with an empty dictionary rather than set to
                    // null.
                    this.cachedEntries = new Dictionary<string, CachedEntry>();
                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// Gets default document background.
        /// </summary>
        /// <value>The background.</value>
        public Color Background
        {
            get
            {
                ThrowIfDisposed();
                // An empty document has no default background, so the getter throws instead of
                // returning a color.
                if (Pages.Count == 0)
                {
                    throw new PdfException(StringDecoder.Decode(-1297259952));
                }
                // Page 1's background is the reference, and every page, including page 1, must
                // match it. Any difference throws, because no single document background exists in
                // that case.
                Color color1 = Pages[1].Background;
                // Other pages should have the same color
                foreach (Page page in Pages)
                {
                    if (color1 != page.Background)
                    {
                        throw new PdfException(StringDecoder.Decode(-1297259983));
                    }
                }
                return color1;
            }
            set
            {
                // The setter simply assigns the color to each page in turn.
                foreach (Page page in Pages)
                {
                    page.Background = value;
                }
            }
        }

        internal OptimizationSettings GetOptimizationSettings()
        {
            ThrowIfDisposed();
            // Settings are created on first use from the trailer and enabled straight away. Every
            // optimization property shares this one instance until Dispose clears it.
            if (this.optimizationSettings == null)
            {
                this.optimizationSettings = new OptimizationSettings(this.coreDocument.GetTrailer());
                this.optimizationSettings.SetEnabled(true);
            }
            return this.optimizationSettings;
        }

        /// <summary>
        /// Advanced manipulations with document pages, allows to decrease size of document without any damage to visual quality of it.
        /// </summary>
        public void OptimizeResources()
        {
            // Runs the default optimization, which uses OptimizationOptions.All().
            Dictionary<int, int> old2NewPageNumbers = OptimizeResources2();
        }

        /// <summary>
        /// Advanced manipulations with document pages, allows to decrease size of document without any damage to visual quality of it. 
        /// More flexible than method without args. Allows to enable/disable such options as Image Compression, Removing of Unused Objects, Strengthening compression, etc
        /// </summary>
        /// <param name="strategy">OptimizationOptions - a value that specifies strategy of optimizing document size</param>
        public void OptimizeResources(Optimization.OptimizationOptions strategy)
        {
            // A new optimizer is created for each call, so no optimizer state carries over between
            // calls.
            ResourceOptimizer ro = new ResourceOptimizer(this);
            Dictionary<int, int> old2NewPageNumbers = ro.OptimizeResources(strategy);
        }

        internal Dictionary<int, int> OptimizeResources2(Optimization.OptimizationOptions strategy)
        {
            ResourceOptimizer ro = new ResourceOptimizer(this);
            // The returned map pairs old page numbers with new ones, for callers that need to fix
            // references after pages are merged or removed.
            Dictionary<int, int> old2NewPageNumbers = ro.OptimizeResources(strategy);
            return old2NewPageNumbers;
        }

        // Optimizes resources with default setting - OptimizationOptions.All()
        internal Dictionary<int, int> OptimizeResources2()
        {
            ResourceOptimizer ro = new ResourceOptimizer(this);
            var old2NewPageNumbers = ro.OptimizeResources(Optimization.OptimizationOptions.All());
            return old2NewPageNumbers;
        }

        /// <summary>
        /// Indicates if need to optimize size while file saving or swapping.
        /// </summary>
        public bool OptimizeSize
        {
            get
            {
                // Reading or writing this property creates the optimization settings if they do
                // not exist yet. The same is true for the two properties below.
                return GetOptimizationSettings().GetOptimizeSize();
            }
            set
            {
                GetOptimizationSettings().SetOptimizeSize(value);
            }
        }

        /// <summary>
        /// Indicates that page content reusing is allowed.
        /// </summary>
        /// <remarks>
        /// Note. In such case contents of non-cloned pages (added or inserted from another documents) may be fully removed on swapping in file.
        /// </remarks>
        public bool AllowReusePageContent
        {
            get
            {
                return GetOptimizationSettings().GetAllowReusePageContent();
            }
            set
            {
                GetOptimizationSettings().SetAllowReusePageContent(value);
            }
        }

        /// <summary>
        /// Indicates if corrupted objects can be ignored.
        /// </summary>
        public bool IgnoreCorruptedObjects
        {
            get
            {
                return GetOptimizationSettings().GetIgnoreCorruptedObjects();
            }
            set
            {
                GetOptimizationSettings().SetIgnoreCorruptedObjects(value);
            }
        }

        /// <summary>
        /// Gets the value registered in the document catalog dictionary
        /// </summary>
        /// <param name="key">The key in the catalog dictionary. E.g. OCProperties, Path, PageMode etc.</param>
        /// <returns>The value for the key or "null" if there's no any.</returns>
        public object GetCatalogValue(string key)
        {
            // Null is returned, never an exception, for an empty key or a missing trailer, catalog
            // or key.
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            if (coreDocument.GetTrailer() == null)
            {
                return null;
            }
            IDictionaryNode catalog = coreDocument.GetTrailer().GetCatalog();
            if (catalog == null)
            {
                return null;
            }
            if (!catalog.HasKey(key))
            {
                return null;
            }
            IPdfObject value = catalog[key];
            // Stream values return their content, and name, string, comment and boolean values
            // return their text form. Numbers return their precise value. Any other type, such as
            // an array or dictionary, gives null.
            if (value is ContentStream)
            {
                return ((ContentStream)value).GetValue();
            }
            if (value is PdfString || value is NameObject2 || value is PdfComment || value is PdfBoolean)
            {
                return value.ToString();
            }
            if (value is NumberValue)
            {
                return value.GetFilter().GetPrecise();
            }
            return null;
        }

        private static void SubstituteFonts(Document document, string fontName)
        {
            // A missing font, or one without a name, leaves the document unchanged.
            FontFile2 font = FontRegistry.GetInstance().FindFont(fontName, false, true);
            if (font == null || string.IsNullOrEmpty(font.GetFontName()))
            {
                return;
            }
            INamedValue name = PdfObjectFactory.CreateName(font.GetFontName());
            // Only font programs that have no widths and are embeddable are replaced. Each of them
            // is swapped for the found font under that font's name.
            foreach (IFontProgram program in PageTreeAccess.GetAccess(document).GetFonts())
            {
                if (program != null && !program.HasWidths())
                {
                    EmbeddableFont embeddable = program as EmbeddableFont;
                    if (embeddable != null)
                    {
                        embeddable.Replace(font, name);
                    }
                }
            }
        }

        private static void BuildPageLabels(PageCollection pages)
        {
            // Labels are built for the document that owns the given page collection.
            PageLabelBuilder builder = new PageLabelBuilder(pages.Owner);
            builder.Build();
        }

        public PageLabelCollection PageLabels
        {
            get
            {
                // The collection is created from the catalog on first access and reused after
                // that.
                if (this.pageLabels == null)
                {
                    this.pageLabels = new PageLabelCollection(this.coreDocument.GetTrailer().GetCatalog());
                }
                return this.pageLabels;
            }
        }
    }
}
