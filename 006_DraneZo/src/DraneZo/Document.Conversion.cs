/*
 * Gathers the document's conversion, validation, OCR text-layer, fixup and loading entry points,
 * plus helpers that repair page resources and walk form fields. Format conversion and validation
 * go through RunConversion, which sets isConverting and normalizes page and annotation resources
 * before a compliance handler for the target format runs, then clears the flag in a finally block.
 * Loading goes from LoadFrom to LoadFromStream, which dispatches on LoadFormat. Some formats
 * become a PDF stream passed to InitializeFromStream; the others are laid out into this document,
 * after an optional placeholder PDF round trip. The static Convert overloads swap in flags built
 * by BuildConversionFlags on the caller's load options for the duration of one load-and-save, and
 * restore the original flags afterwards.
 */
using DraneZo.Annotations;
using DraneZo.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// represents PDF document. Main class of DraneZo.
    /// </summary>
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        /// <summary>
        /// Renders the given page to a PNG image held in a memory stream.
        /// </summary>
        public MemoryStream ConvertPageToPNGMemoryStream(Page page)
        {
            // A new converter bound to this document is created on each call, and the stream it
            // produces is handed straight back to the caller.
            DraneZo.Facades.PdfConverter converter = new DraneZo.Facades.PdfConverter(this);
            return converter.GetPagePngStream(page);
        }

        /// <summary>
        /// Validates the document against the given format and writes the log to the stream.
        /// </summary>
        public bool Validate(Stream outputLogStream, PdfFormat format)
        {
            // The disposal check comes first, so a disposed document fails with
            // ObjectDisposedException before anything is written to the caller's log stream.
            ThrowIfDisposed();
            // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
            // out. The writer is not disposed here, so this method does not close the caller's
            // stream.
            XmlTextWriter writer = new XmlTextWriter(outputLogStream, null);
            // Passing onlyValidation as true with ConvertErrorAction.None asks the compliance
            // handler to check and log, without an action for fixing errors.
            return RunConversion(writer, format, true, ConvertErrorAction.None);
        }

        /// <summary>
        /// Validates the document using the given conversion options.
        /// </summary>
        public bool Validate(PdfFormatConversionOptions options)
        {
            ThrowIfDisposed();
            // The options object carries the target format, the log writer and the settings; only
            // the validation flag is added here.
            return RunConversion(options, true);
        }

        /// <summary>
        /// Adds a text layer to the document using hOCR supplied per page by the callback.
        /// </summary>
        public bool Convert(CallBackGetHocrWithPage callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            // Both hOCR overloads share this path and differ only in the callback type, with or
            // without the page. ApplyOverlay does the work and supplies the result.
            HocrConverter converter = new HocrConverter(callback);
            return converter.ApplyOverlay(this, flattenImages);
        }

        /// <summary>
        /// Adds a text layer to the document using hOCR supplied by the callback.
        /// </summary>
        public bool Convert(CallBackGetHocr callback, bool flattenImages = false)
        {
            ThrowIfDisposed();
            HocrConverter converter = new HocrConverter(callback);
            return converter.ApplyOverlay(this, flattenImages);
        }

        /// <summary>
        /// Converts the document to the given format and writes the log to the stream.
        /// </summary>
        public bool Convert(Stream outputLogStream, PdfFormat format, ConvertErrorAction action)
        {
            ThrowIfDisposed();
            // Automatic form restoring is switched off before the conversion starts. This method
            // does not switch it back on.
            Form.AutoRestoreForm = false;
            XmlTextWriter writer = new XmlTextWriter(outputLogStream, null);
            // onlyValidation is false here, so the handler may change the document according to
            // the chosen ConvertErrorAction.
            bool result = RunConversion(writer, format, false, action);
            // OnConverted runs after RunConversion has already cleared isConverting, and it runs
            // for a false result too. It is skipped when RunConversion throws.
            OnConverted(result, format);
            return result;
        }

        /// <summary>
        /// Makes the document searchable using default OCR options.
        /// </summary>
        public bool ConvertToSearchablePdf()
        {
            // Uses a fresh default options object, so the OCR language and image flattening come
            // from its defaults.
            return ConvertToSearchablePdf(new DraneZo.Ocr.OcrSearchablePdfOptions());
        }

        /// <summary>
        /// Makes the document searchable using the given OCR options.
        /// </summary>
        public bool ConvertToSearchablePdf(DraneZo.Ocr.OcrSearchablePdfOptions options)
        {
            // The null check comes before any OCR session is created, so nothing has started when
            // the exception is thrown.
            if (options == null)
            {
                throw new ArgumentNullException(StringDecoder2.GetString(1581156812));
            }

            // The session is disposed when the using block ends, after Convert has returned. The
            // hOCR callback is used only while the session is alive, because Convert runs inside
            // the block.
            using (OcrSession session = new OcrSession(options.Language, IsLicensed))
            {
                // Method-group delegate bound to this session instance; HocrConverter calls it to
                // get hOCR text.
                CallBackGetHocr callback = new CallBackGetHocr(session.GetHocr);
                // FlattenImages from the OCR options is forwarded as the flattenImages argument of
                // the overlay.
                return this.Convert(callback, options.FlattenImages);
            }
        }

        /// <summary>
        /// Copies one entry from a nested forms-level dictionary onto every page dictionary that
        /// lacks it, sharing one object between them. If the entry's GetWav result is null, the
        /// first page that needs it wraps the entry in a new indirect LazyPdfObject, and that one
        /// object is attached to the forms dictionary and to every later page. Example: pages 1 and
        /// 3 lack the key; page 1 creates object N, and page 3 receives the same N.
        /// </summary>
        internal void NormalizePageResources()
        {
            IStreamObject sharedProperties;
            INamedValueMap pageDictionary;
            IStreamObject propertiesEntry = null;
            sharedProperties = null;

            // Proceeds only when the nested dictionary under the first key contains the second
            // key. When it does not, propertiesEntry stays null and the method does nothing.
            if (rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580717382)].GetDictionary().ContainsKey(StringDecoder2.GetString(1580206073)))
            {
                propertiesEntry = rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580717382)].GetDictionary()[StringDecoder2.GetString(1580206073)];
                // sharedProperties may still be null after this line, which is what triggers the
                // wrapping below.
                sharedProperties = propertiesEntry.GetWav();
            }

            if (propertiesEntry != null)
            {
                foreach (Page page in Pages)
                {
                    pageDictionary = page.PageObject.GetDictionary();
                    // Pages that already carry their own entry under this key are left untouched.
                    if (!pageDictionary.ContainsKey(StringDecoder2.GetString(1580206073)))
                    {
                        // The object is created once, for the first page that needs it, and reused
                        // for the rest of the loop.
                        if (sharedProperties == null)
                        {
                            Resources.EnsureResources(page);
                            // Takes a freshly allocated object number with generation 0 and wraps
                            // the forms-level entry. The explicit cast to DocumentContext throws
                            // InvalidCastException if the page dictionary is not one.
                            sharedProperties = new LazyPdfObject((DocumentContext)pageDictionary, pageDictionary.GetRegistrar().AllocateObjectNumber(), 0, propertiesEntry);
                            // The new object is added to the top-level forms dictionary, not to
                            // the nested dictionary it was read from, so both that dictionary and
                            // the page refer to one object.
                            rawDocument.GetForms().GetDictionary().AddChild(StringDecoder2.GetString(1580206073), sharedProperties);
                            pageDictionary.AddChild(StringDecoder2.GetString(1580206073), sharedProperties);
                        }
                        else
                        {
                            // Later pages receive the same instance, so all such pages share one
                            // indirect object.
                            pageDictionary.AddChild(StringDecoder2.GetString(1580206073), sharedProperties);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each page that already has the resource key, gives every matching XObject under it
        /// that lacks its own entry a reference to the page's entry. A matching XObject is one
        /// whose name-valued key equals a fixed name. When the page's entry has no GetWav result,
        /// it is wrapped once per page in a new indirect LazyPdfObject, and that object is shared
        /// by the page and all of its matching XObjects.
        /// </summary>
        internal void NormalizeAnnotationResources()
        {
            foreach (Page page in this.Pages)
            {
                IChannelState pageResources = null;
                IStreamObject resources = null;

                // The resources object is captured before EnsureResources runs. A page that had no
                // entry here keeps resources as null and is skipped below, even if EnsureResources
                // adds one.
                if (page.PageObject.GetDictionary().ContainsKey(StringDecoder2.GetString(1580206073)))
                {
                    resources = page.PageObject.GetDictionary()[StringDecoder2.GetString(1580206073)];
                    pageResources = resources.GetWav();
                }

                // Runs for every page, whether or not it had the key.
                Resources.EnsureResources(page);

                if (resources != null)
                {
                    INamedValueMap xobjectsLocal = resources.GetDictionary();
                    // A resources object without a dictionary, or without the XObject-collection
                    // key, contributes nothing.
                    if (xobjectsLocal != null && xobjectsLocal.ContainsKey(StringDecoder2.GetString(1580250535)))
                    {
                        foreach (IStreamObject xo in xobjectsLocal[StringDecoder2.GetString(1580250535)].GetDictionary().GetValues())
                        {
                            INamedValueMap xol = xo.GetDictionary();
                            // Requires all four conditions: the XObject has a dictionary, it has
                            // the name key, the name equals the fixed value (ordinary string
                            // equality), and it has no entry of its own yet.
                            if (xol != null && xol.ContainsKey(StringDecoder2.GetString(1580230355)) && (xol[StringDecoder2.GetString(1580230355)].GetYuv().GetName() == StringDecoder2.GetString(1581228805)) && !xol.ContainsKey(StringDecoder2.GetString(1580206073)))
                            {
                                // pageResources is reset for each page, so each page creates at
                                // most one wrapper, on its first matching XObject.
                                if (pageResources == null)
                                {
                                    Resources.EnsureResources(page);
                                    // Allocates a new object number with generation 0 from the
                                    // registrar of the page's existing resources object, and wraps
                                    // that object.
                                    pageResources = new LazyPdfObject(resources as DocumentContext, (resources as DocumentContext).GetRegistrar().AllocateObjectNumber(), 0, resources);
                                    // The wrapper is stored on the page under the same key, so the
                                    // page and its XObjects refer to one indirect object.
                                    page.PageObject.GetDictionary().AddChild(StringDecoder2.GetString(1580206073), (IStreamObject)pageResources);
                                    // The value is discarded; the Resources getter is called only
                                    // for what it does on access, after the page entry has
                                    // changed.
                                    _ = page.Resources;
                                }
                                // Every matching XObject on the page receives the same
                                // pageResources instance.
                                xol.AddChild(StringDecoder2.GetString(1580206073), (IStreamObject)pageResources);
                            }
                        }
                    }
                }
            }
        }

        internal bool RunConversion(XmlTextWriter log, PdfFormat format, bool onlyValidation, ConvertErrorAction action, ConvertTransparencyAction transparencyAction)
        {
            // Normalization happens before the handler is created, so the handler sees pages that
            // already carry the shared resource entries.
            PrepareForConversion();
            try
            {
                // get a converter specific for the target format and let it do the conversion
                return PdfObjectFactory.CreateComplianceHandler(format, null).Initialize(log, format, this, onlyValidation, action);
            }
            finally
            {
                // Clears isConverting whether the handler returns or throws.
                FinishConversion();
            }
        }

        internal bool RunConversion(XmlTextWriter log, PdfFormat format, bool onlyValidation, ConvertErrorAction action)
        {
            // A handler for the format is created on each call, with no auto-tagging settings. It
            // receives the log, format, document, mode and action directly instead of an options
            // object.
            PrepareForConversion();
            try
            {
                // get a converter specific for the target format and let it do the conversion
                return PdfObjectFactory.CreateComplianceHandler(format, null).Initialize(log, format, this, onlyValidation, action);
            }
            finally
            {
                // Same cleanup as the other overload: the flag is cleared in finally.
                FinishConversion();
            }
        }

        internal bool RunConversion(PdfFormatConversionOptions options, bool onlyValidation)
        {
            // This overload checks disposal itself, so it is guarded even when called without the
            // public wrappers.
            ThrowIfDisposed();
            // Attach binds the log writer, this document and the mode to the options before the
            // handler reads them in Initialize.
            options.Attach(options.GetLogWriter(), this, onlyValidation);
            PrepareForConversion();
            try
            {
                // get a converter specific for the target format and let it do the conversion
                IFormatConverter converter = PdfObjectFactory.CreateComplianceHandler(options.Format, options.AutoTaggingSettings);
                // The low-memory and info-transfer settings are copied into document fields before
                // Initialize, so the conversion can read them. They are not reset in the finally
                // block.
                lowMemoryMode = options.IsLowMemoryMode;
                isTransferInfo = options.IsTransferInfo;
                return converter.Initialize(options);
            }
            finally
            {
                FinishConversion();
            }
        }

        /// <summary>
        /// Converts a PDF in accordance with the given fixup (stream variant).
        /// </summary>
        /// <param name="fixup">Fixup to perform.</param>
        /// <param name="outputLog">Output log stream.</param>
        /// <param name="onlyValidation">true if only validation is required, otherwise false.</param>
        /// <param name="parameters">parameters as an array.</param>
        /// <returns>Returns the conversion result.</returns>
        public bool Convert(Fixup fixup, System.IO.Stream outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            // Indented output makes the fixup log readable. The writer is not disposed, so the
            // caller's stream stays open.
            XmlTextWriter writer = new XmlTextWriter(outputLog, null) { Formatting = System.Xml.Formatting.Indented };
            return RunConversion(fixup, writer, onlyValidation, parameters);
        }

        /// <summary>
        /// Converts a PDF in accordance with the given fixup (file path variant).
        /// </summary>
        /// <param name="fixup">Fixup to perform.</param>
        /// <param name="outputLog">Output log file path.</param>
        /// <param name="onlyValidation">true if only validation is required, otherwise false.</param>
        /// <param name="parameters">parameters as an array.</param>
        /// <returns>Returns the conversion result.</returns>
        public bool Convert(Fixup fixup, string outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            // XmlTextWriter creates or overwrites the file at this path. The using block closes it
            // once RunConversion returns or throws.
            using (XmlTextWriter writer = new XmlTextWriter(outputLog, null) { Formatting = System.Xml.Formatting.Indented })
            {
                return RunConversion(fixup, writer, onlyValidation, parameters);
            }
        }

        internal bool RunConversion(Fixup fixup, XmlTextWriter writer, bool onlyValidation, object[] parameters)
        {
            // The handler is bound to this document, the writer and the optional parameters, which
            // may be null when the default is used.
            IDocumentHolder converter = PdfObjectFactory.CreateFixupHandler(fixup, this, writer, parameters);
            // The fixup path does not call PrepareForConversion or FinishConversion, so resources
            // are not normalized and isConverting is not changed.
            if (onlyValidation)
            {
                return converter.Validate();
            }
            else
            {
                return converter.Fix();
            }
        }

        /// <summary>
        /// The order matters: the flag is set first, then page resources are normalized. Annotation
        /// resources come next because they read the page entries the previous step may have added.
        /// Paragraphs are processed last.
        /// </summary>
        private void PrepareForConversion()
        {
            this.isConverting = true;
            NormalizePageResources();
            NormalizeAnnotationResources();
            ProcessParagraphs();
        }

        private void FinishConversion()
        {
            this.isConverting = false;
        }

        private void ThrowIfDisposed()
        {
            // Throws ObjectDisposedException once isDisposed is set; every public entry point that
            // calls this fails before touching the document.
            if (this.isDisposed)
            {
                throw new ObjectDisposedException(StringDecoder2.GetString(1580460022));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether changes to a signed document are checked.
        /// </summary>
        public bool HandleSignatureChange
        {
            // Plain accessor pair over signatureChangeHandled, with no checks.
            get
            {
                return signatureChangeHandled;
            }
            set
            {
                signatureChangeHandled = value;
            }
        }

        /// <summary>
        /// Throws only when the check is switched on and at least one signature field holds a
        /// signature. With the flag off, signed documents pass.
        /// </summary>
        private void ValidateSignatureState()
        {
            if (HandleSignatureChange && HasSignedSignatureField())
            {
                throw new PdfException(StringDecoder2.GetString(1581156801));
            }
        }

        /// <summary>
        /// Returns true at the first SignatureField whose Signature is non-null. A form with no
        /// widgets, or only unsigned fields, gives false.
        /// </summary>
        internal bool HasSignedSignatureField()
        {
            foreach (WidgetAnnotation widget in Form)
            {
                if (widget is SignatureField signatureField && signatureField.Signature != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads an empty document from the given file using the given load options.
        /// </summary>
        public void LoadFrom(string filename, LoadOptions options)
        {
            // Loading is allowed only into a document that has no pages yet.
            if (Pages.Count != 0)
            {
                throw new PdfException(StringDecoder2.GetString(1581156795));
            }

            // The default LoadFormat value, PDFXML and PS are rejected here, with the format name
            // put into the message, even though LoadFromStream has branches for PDFXML and PS.
            if (options.LoadFormat == default(LoadFormat) || options.LoadFormat == LoadFormat.PDFXML || options.LoadFormat == LoadFormat.PS)
            {
                throw new PdfException(string.Format(StringDecoder2.GetString(1581156437), options.LoadFormat.ToString()));
            }

            // BeginLoad is called here and again inside LoadFromStream. Each has its own EndLoad
            // in a finally block, so the calls stay paired.
            BeginLoad();
            // Load flags are applied before the file check, so they are set even when
            // FileNotFoundException follows.
            ApplyLoadOptions(options);
            try
            {
                // A missing file skips the using block and reaches the FileNotFoundException,
                // which carries the file name.
                if (File.Exists(filename))
                {
                    using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        // createPlaceholder is false on this path, so no placeholder PDF round
                        // trip happens before the format-specific loader.
                        LoadFromStream(stream, options, false);
                        // The return inside using and try first disposes the file stream, then
                        // runs EndLoad.
                        return;
                    }
                }
                throw new FileNotFoundException(string.Format(StringDecoder2.GetString(1581156377), filename), filename);
            }
            finally
            {
                EndLoad();
            }
        }

        private void LoadFromStream(Stream stream, LoadOptions options, bool createPlaceholder)
        {
            BeginLoad();
            // The font licence setting is copied before the try block, so it is in place for every
            // format branch.
            DisableFontLicenseVerifications = options.DisableFontLicenseVerifications;
            try
            {
                // Set on every call, including when LoadFrom opened the stream from a file.
                isLoadedFromStream = true;
                // A null stream is tolerated only for TEX; any other format throws here, inside
                // try, so EndLoad still runs.
                if (stream == null && options.LoadFormat != LoadFormat.TEX)
                {
                    throw new PdfException(StringDecoder2.GetString(1581156404));
                }

                // Formats in this switch return before the placeholder step below. Most are turned
                // into a PDF stream and loaded with InitializeFromStream. CGM without UseProducer
                // is the exception: it handles the placeholder itself and imports directly.
                switch (options.LoadFormat)
                {
                    case LoadFormat.CGM:
                        // Direct casts like this throw InvalidCastException when the options
                        // object is not the matching subclass. The as-casts used for other formats
                        // pass null on instead.
                        CgmLoadOptions cgmOptions = (CgmLoadOptions)options;
                        if (cgmOptions.UseProducer)
                        {
                            MemoryStream pdfStream = new MemoryStream();
                            CgmImportOptions importOptions = new CgmImportOptions();
                            // The producer gets a page size only when one is set; an empty size
                            // leaves the import default.
                            if (!cgmOptions.PageSize.IsEmpty)
                            {
                                importOptions.PageSize = cgmOptions.PageSize;
                            }
                            DraneZo.Facades.PdfProducer.Produce(stream, importOptions, pdfStream);
                            InitializeFromStream(pdfStream, (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                            return;
                        }
                        // The direct CGM import applies the placeholder itself, because it returns
                        // before the shared placeholder step.
                        if (createPlaceholder)
                        {
                            RoundTripThroughPdf();
                        }
                        // Unlike the producer path, the direct import copies the page size into
                        // PageInfo even when it is empty.
                        PageInfo.Height = cgmOptions.PageSize.Height;
                        PageInfo.Width = cgmOptions.PageSize.Width;
                        CgmImporter.LoadCgm(stream, this, cgmOptions);
                        return;
                    case LoadFormat.EPUB:
                        EpubLoadOptions epubOptions = (EpubLoadOptions)options;
                        // The EPUB page size and all four margins are copied into PageInfo before
                        // the book is rendered into a PDF stream.
                        PageInfo.Height = epubOptions.PageSize.Height;
                        PageInfo.Width = epubOptions.PageSize.Width;
                        PageInfo.Margin.Bottom = epubOptions.Margin.Bottom;
                        PageInfo.Margin.Left = epubOptions.Margin.Left;
                        PageInfo.Margin.Right = epubOptions.Margin.Right;
                        PageInfo.Margin.Top = epubOptions.Margin.Top;
                        InitializeFromStream(EpubConverter.RenderEpubStream(stream, epubOptions), (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                        return;
                    case LoadFormat.PDFXML:
                        MemoryStream xmlPdfStream = new MemoryStream();
                        // The XML is converted into a PDF written to the memory stream, and that
                        // PDF then initializes the document.
                        PdfXmlConverter.LoadFromXml(stream, xmlPdfStream, options as PdfXmlLoadOptions);
                        InitializeFromStream(xmlPdfStream, (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                        return;
                    case LoadFormat.PS:
                        PsLoadOptions psOptions = (PsLoadOptions)options;
                        InitializeFromStream(PostScriptConverter.ReadPostScriptStream(this, stream, psOptions), (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                        return;
                    case LoadFormat.DJVU:
                        Stream djvuPdfStream = DjvuToPdfConverter.ConvertToPdf(stream, (DjvuLoadOptions)options);
                        InitializeFromStream(djvuPdfStream, (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                        return;
                    case LoadFormat.CDR:
                        Stream cdrPdfStream = CdrConverter.ConvertToPdf(stream, (CdrLoadOptions)options);
                        InitializeFromStream(cdrPdfStream, (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
                        return;
                }

                // The remaining formats lay content into this document instead of replacing it
                // from a PDF stream. When requested, the placeholder gives them a freshly
                // initialized PDF to start from.
                if (createPlaceholder)
                {
                    RoundTripThroughPdf();
                }

                switch (options.LoadFormat)
                {
                    case LoadFormat.MHT:
                        MhtLoadOptions mhtOptions = (MhtLoadOptions)options;
                        // The document gets a Clone of the options' PageInfo, not the same
                        // instance.
                        this.PageInfo = (PageInfo)mhtOptions.PageInfo.Clone();
                        // For MHT and HTML the caller's stream is disposed here. The other
                        // branches leave it open.
                        using (stream)
                        {
                            HtmlConversionHelper.LoadMht(stream, this, mhtOptions);
                            return;
                        }
                    case LoadFormat.MD:
                    // Markdown and plain text share one loader, which receives the generic options
                    // object.
                    case LoadFormat.TXT:
                        MarkdownLoader.LoadInto(stream, this, options);
                        return;
                    case LoadFormat.HTML:
                        HtmlLoadOptions htmlOptions = (HtmlLoadOptions)options;
                        this.PageInfo = (PageInfo)htmlOptions.PageInfo.Clone();
                        using (stream)
                        {
                            HtmlLayoutHelper.LayoutHtml(stream, this, htmlOptions);
                            return;
                        }
                    case LoadFormat.PCL:
                        PclLoadOptions pclOptions = (PclLoadOptions)options;
                        PclLoader.LoadPcl(stream, this, pclOptions);
                        return;
                    case LoadFormat.XSLFO:
                        XslFoLoadOptions xslFoOptions = options as XslFoLoadOptions;
                        DocumentLoader.LoadXslFo(this, stream, xslFoOptions);
                        return;
                    case LoadFormat.TEX:
                        TeXLoader.LoadFromStream(stream, this, options as TeXLoadOptions);
                        return;
                    case LoadFormat.SVG:
                        SvgLoadOptions svgOptions = (SvgLoadOptions)options;
                        SvgExporter.ImportSvgIntoDocument(stream, this, svgOptions);
                        return;
                    case LoadFormat.XPS:
                        // The last argument tells the XPS loader whether the document's password
                        // field holds a non-empty value.
                        XpsConverter.LoadFromStream(stream, this, options as XpsLoadOptions, !string.IsNullOrEmpty(password));
                        return;
                    case LoadFormat.GARMENIX:
                        DocumentXmlSerializer.LoadDocument(stream, this, options as GarmenixLoadOptions);
                        return;
                    case LoadFormat.OFD:
                        OfdLoadOptions ofdOptions = options as OfdLoadOptions;
                        OfdReader.Load(this, stream, ofdOptions);
                        return;
                    case LoadFormat.RTF:
                        RtfLoadOptions rtfOptions = options as RtfLoadOptions;
                        RtfDocumentLoader.LoadRtf(this, stream, rtfOptions);
                        return;
                    default:
                        // Any LoadFormat value handled by neither switch ends here; EndLoad still
                        // runs through finally.
                        throw new PdfException(StringDecoder2.GetString(1581156569));
                }
            }
            finally
            {
                EndLoad();
            }
        }

        internal void LoadFromStream(Stream stream, LoadOptions options)
        {
            // The internal entry point requests the placeholder round trip, unlike LoadFrom.
            LoadFromStream(stream, options, true);
        }

        private void RoundTripThroughPdf()
        {
            // Builds a PDF 1.7 document with the same decoded string for all three text arguments,
            // then calls Add(1) on its outlines.
            IPdfDocument placeholder = PdfDocumentFactory.Create(PdfVersion.v_1_7, StringDecoder2.GetString(1580717323), StringDecoder2.GetString(1580717323), StringDecoder2.GetString(1580717323));
            placeholder.GetOutlines().Add(1);
            MemoryStream buffer = new MemoryStream();
            // The placeholder is saved with default PDF options into memory, and that buffer
            // becomes this document's base.
            placeholder.SaveAs(buffer, new PdfSaveOptions());
            InitializeFromStream(buffer, (string)null, (DraneZo.Security.ICustomSecurityHandler)null, (DraneZo.Security.CertificateEncryptionOptions)null);
        }

        private void ApplyLoadOptions(LoadOptions options)
        {
            // The caller's flags are copied first. If HasFlagBit8 reports a set bit, XOR toggles
            // the DefaultLoadOptions bits: bits that were set are cleared and clear ones are set.
            loadSaveFlags = options.LoadSaveFlags;
            if (PdfConversionHelper.HasFlagBit8(loadSaveFlags))
            {
                loadSaveFlags ^= DocumentFlags.DefaultLoadOptions;
            }
        }

        internal DocumentFlags GetLoadSaveFlags()
        {
            return loadSaveFlags;
        }

        /// <summary>
        /// Starts from IgnoreOriginalPdfProcessing and adds IsPdfSaveOptions for PDF output.
        /// UncompressedOpenSave is added only when both the load options and the save options are
        /// supported. Example: supported PdfSaveOptions with supported load options gives all three
        /// flags; SVG-style non-PDF options with unsupported load options give only the first.
        /// </summary>
        private static DocumentFlags BuildConversionFlags(LoadOptions loadOptions, SaveOptions saveOptions)
        {
            DocumentFlags flags = DocumentFlags.IgnoreOriginalPdfProcessing;
            if (saveOptions is PdfSaveOptions)
            {
                flags |= DocumentFlags.IsPdfSaveOptions;
            }
            if (PdfConversionHelper.IsLoadOptionsSupported(loadOptions) && PdfConversionHelper.IsSaveOptionsSupported(saveOptions))
            {
                flags |= DocumentFlags.UncompressedOpenSave;
            }
            return flags;
        }

        /// <summary>
        /// Converts document from one supported format to another. Supported formats are present in the SaveFormat enumeration.
        /// Note: only PDF format can be converted to MHTML, TEX and SVG formats.
        /// </summary>
        public static void Convert(string srcFileName, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            // A null saveOptions means PDF output with default settings.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            // Remembers the caller's flags so the finally block can put them back on the shared
            // options object.
            DocumentFlags lOpt = DocumentFlags.Default;
            if (loadOptions != null)
            {
                lOpt = loadOptions.LoadSaveFlags;
            }

            DocumentFlags opt = BuildConversionFlags(loadOptions, saveOptions);

            if (loadOptions != null)
            {
                // The caller's options object is changed for the length of the load. This is
                // visible to any other code that holds the same instance.
                loadOptions.LoadSaveFlags = opt;
            }

            try
            {
                // Without load options, the format is left to the constructor that takes only the
                // source.
                using (var document = ((loadOptions == null) ? new Document(srcFileName) : new Document(srcFileName, loadOptions)))
                {
                    if (loadOptions == null)
                    {
                        // Without load options, the conversion flags plus DefaultLoadOptions are
                        // set on the document after the constructor returns, just before Save.
                        document.loadSaveFlags = opt | DocumentFlags.DefaultLoadOptions;
                    }
                    document.Save(dstFileName, saveOptions);
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    // Restores the original flags whether loading or saving succeeded or threw.
                    loadOptions.LoadSaveFlags = lOpt;
                }
            }
        }

        /// <summary>
        /// Converts document from one supported format to another. Supported formats are present in the SaveFormat enumeration.
        /// Note: only PDF format can be converted to MHTML, TEX and SVG formats.
        /// </summary>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            // Same flag swap and restore as the file overload; only the source is a stream.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            DocumentFlags lOpt = DocumentFlags.Default;
            if (loadOptions != null)
            {
                lOpt = loadOptions.LoadSaveFlags;
            }

            DocumentFlags opt = BuildConversionFlags(loadOptions, saveOptions);

            if (loadOptions != null)
            {
                loadOptions.LoadSaveFlags = opt;
            }

            try
            {
                // The document is disposed when the block ends. This method neither closes nor
                // rewinds the source stream.
                using (var document = ((loadOptions == null) ? new Document(srcStream) : new Document(srcStream, loadOptions)))
                {
                    if (loadOptions == null)
                    {
                        document.loadSaveFlags = opt | DocumentFlags.DefaultLoadOptions;
                    }
                    document.Save(dstFileName, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.LoadSaveFlags = lOpt;
                }
            }
        }

        /// <summary>
        /// Converts document from one supported format to another. Supported formats are present in the SaveFormat enumeration.
        /// Note: only PDF format can be converted to MHTML, TEX and SVG formats.
        /// </summary>
        public static void Convert(string srcFileName, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            // Same flag handling, with output written to the caller's stream.
            saveOptions = saveOptions ?? new PdfSaveOptions();

            DocumentFlags lOpt = DocumentFlags.Default;
            if (loadOptions != null)
            {
                lOpt = loadOptions.LoadSaveFlags;
            }

            DocumentFlags opt = BuildConversionFlags(loadOptions, saveOptions);

            if (loadOptions != null)
            {
                loadOptions.LoadSaveFlags = opt;
            }

            try
            {
                using (var document = ((loadOptions == null) ? new Document(srcFileName) : new Document(srcFileName, loadOptions)))
                {
                    if (loadOptions == null)
                    {
                        document.loadSaveFlags = opt | DocumentFlags.DefaultLoadOptions;
                    }
                    // Save writes to the caller's stream, which this method does not close.
                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());	
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.LoadSaveFlags = lOpt;
                }
            }
        }

        /// <summary>
        /// Converts document from one supported format to another. Supported formats are present in the SaveFormat enumeration.
        /// Note: only PDF format can be converted to MHTML, TEX and SVG formats.
        /// </summary>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            // Stream-to-stream variant with the same temporary flag swap on the load options.
            saveOptions = saveOptions ?? new PdfSaveOptions();

            DocumentFlags lOpt = DocumentFlags.Default;
            if (loadOptions != null)
            {
                lOpt = loadOptions.LoadSaveFlags;
            }

            DocumentFlags opt = BuildConversionFlags(loadOptions, saveOptions);

            if (loadOptions != null)
            {
                loadOptions.LoadSaveFlags = opt;
            }

            try
            {
                using (var document = ((loadOptions == null) ? new Document(srcStream) : new Document(srcStream, loadOptions)))
                {
                    if (loadOptions == null)
                    {
                        document.loadSaveFlags = opt | DocumentFlags.DefaultLoadOptions;
                    }
                    // The document is disposed after saving; the destination stream is left open.
                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.LoadSaveFlags = lOpt;
                }
            }
        }

        /// <summary>
        /// Walks an array under one key of the page dictionary. Each item whose GetWav result is
        /// null is turned into a new indirect LazyPdfObject, provided the item is a DocumentContext
        /// with a registrar. The method returns early when the page object, its dictionary, the key
        /// or the array is missing. Items that fail the type or registrar test keep their slot
        /// unchanged.
        /// </summary>
        private void EnsureAnnotationAppearances(Page page)
        {
            var resources = page.PageObject;
            if (resources == null)
                return;
            var dictionary = resources.GetDictionary();
            if (dictionary == null)
                return;
            if (!dictionary.ContainsKey(StringDecoder2.GetString(1580232083)))
                return;
            var array = dictionary[StringDecoder2.GetString(1580232083)].GetSdl();
            if (array == null)
                return;
            for (int i = 0; i < array.GetCount(); i++)
            {
                IStreamObject item = array[i];
                if (item.GetWav() == null)
                {
                    if (item is DocumentContext d && d.GetRegistrar() != null)
                    {
                        item = new LazyPdfObject(d, d.GetRegistrar().AllocateObjectNumber(), 0, item);
                        // The wrapper replaces the original item in the same array slot, so the
                        // indices of later items do not move.
                        array[i] = item;
                    }
                }
            }
        }

        private void RunFieldJavascriptActions(string name)
        {
            // A name that does not resolve to a Field gives null, and neither action runs.
            var field = Form[name] as Field;
            if (field is not null && field.Actions.OnFormat is JavascriptAction javaScript)
            {
                // The format action and the lost-focus action are checked separately, so a field
                // may have ChangeName run for none, one or both of them.
                javaScript.ChangeName(this, field);
            }
            if (field is not null && field.Actions.OnLostFocus is JavascriptAction)
            {
                (field.Actions.OnLostFocus as JavascriptAction).ChangeName(this, field);
            }
        }

        /// <summary>
        /// Recursively walks a field dictionary and its kids, building a fully qualified name by
        /// joining the parent name, a separator string and the field's own name. Example: parent
        /// "a" and child "b" give "a", then the separator, then "b". A node with no own name passes
        /// null as the parent, so its kids are named without a prefix. Field actions run only for
        /// named nodes whose action dictionary contains the wanted key.
        /// </summary>
        private void CollectFieldJavascript(string parent, INamedValueMap fieldValues)
        {
            // Kids that have no dictionary are skipped quietly.
            if (fieldValues == null)
            {
                return;
            }

            string fieldName = null;
            if (fieldValues.ContainsKey(StringDecoder2.GetString(1580565898)))
            {
                if (fieldValues[StringDecoder2.GetString(1580565898)].GetEpg() != null)
                {
                    fieldName = fieldValues[StringDecoder2.GetString(1580565898)].GetEpg().GetString();
                }
            }

            if (fieldName != null && parent != null)
            {
                fieldName = parent + StringDecoder2.GetString(1580704052) + fieldName;
            }

            // Runs the field's JavaScript actions only when the node has a name and a dictionary
            // under the action key that contains the wanted trigger key.
            if (fieldName != null && fieldValues.ContainsKey(StringDecoder2.GetString(1580446593)) && fieldValues[StringDecoder2.GetString(1580446593)].GetDictionary() != null && fieldValues[StringDecoder2.GetString(1580446593)].GetDictionary().ContainsKey(StringDecoder2.GetString(1580565794)))
            {
                RunFieldJavascriptActions(fieldName);
            }

            // Recursion goes through the kids array; a missing or non-array entry ends that
            // branch.
            if (fieldValues.ContainsKey(StringDecoder2.GetString(1580231742)) && (fieldValues[StringDecoder2.GetString(1580231742)].GetSdl() != null))
            {
                foreach (IStreamObject fld in fieldValues[StringDecoder2.GetString(1580231742)].GetSdl())
                {
                    CollectFieldJavascript(fieldName, fld.GetDictionary());
                }
            }
        }

        /// <summary>
        /// Starts the recursive walk from each top-level entry of the form dictionary's field
        /// array, with no parent name. Nothing happens when the form dictionary, its dictionary
        /// value or the array is missing.
        /// </summary>
        private void CollectAcroFormJavascript()
        {
            if (rawDocument.GetForms().GetDictionary().ContainsKey(StringDecoder2.GetString(1580230631)))
            {
                INamedValueMap acroForm = rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580230631)].GetDictionary();
                if (acroForm != null)
                {
                    if (acroForm.ContainsKey(StringDecoder2.GetString(1581156606)))
                    {
                        IMutableNodeList kids = acroForm[StringDecoder2.GetString(1581156606)].GetSdl();
                        if (kids != null)
                        {
                            foreach (IStreamObject fieldValues in kids)
                            {
                                CollectFieldJavascript(null, fieldValues.GetDictionary());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Apply all the changes that have been made on the form (set a field's value and so on) to the PDF and convert the form to a static part of the PDF.
        /// </summary>
        public void Flatten()
        {
            // Uses default FlattenSettings for the overload that takes settings.
            Flatten(new DraneZo.Forms.Form.FlattenSettings());
        }

        /// <summary>
        /// Flattens depth-first: each Field first recurses into the widgets it enumerates, then
        /// flattens itself, so children are flattened before their parent. Widgets that are not
        /// Field instances are skipped.
        /// </summary>
        private void FlattenWidgets(System.Collections.Generic.IEnumerable<DraneZo.Annotations.WidgetAnnotation> fields)
        {
            foreach (DraneZo.Annotations.WidgetAnnotation formField in fields)
            {
                Field field = null;
                if (formField is Field fieldFormField)
                {
                    field = fieldFormField as Field;
                    FlattenWidgets(field);
                    field.Flatten();
                }
            }
        }

        private void RedactMarkedAnnotations()
        {
            // Pages and annotations are read with 1-based indices, up to and including Count.
            for (int i = 1; i <= Pages.Count; i++)
            {
                DraneZo.Page pdfPage = Pages.GetPageAt(i);
                // Null pages are skipped rather than treated as an error.
                if (pdfPage != null)
                {
                    System.Collections.Generic.List<DraneZo.Annotations.RedactionAnnotation> redactions = new System.Collections.Generic.List<DraneZo.Annotations.RedactionAnnotation>();
                    // All redaction annotations on the page are collected before any is applied.
                    // The index loop therefore finishes reading the collection before any Redact
                    // call runs, and cannot be thrown off by changes Redact makes.
                    for (int j = 1; j <= pdfPage.Annotations.Count; j++)
                    {
                        DraneZo.Annotations.Annotation annotation = pdfPage.Annotations.GetAnnotationAt(j);
                        if (annotation is DraneZo.Annotations.RedactionAnnotation redactionAnnotation)
                        {
                            redactions.Add(redactionAnnotation);
                        }
                    }
                    foreach (DraneZo.Annotations.RedactionAnnotation redaction in redactions)
                        redaction.Redact();
                }
            }
        }
    }
}
