/*
 * Loads documents from many source formats, converts them to PDF standards, offers static
 * load-and-save conversion, and flattens interactive forms. Loading branches on
 * LoadOptions.LoadFormat: some formats are first turned into a PDF stream that OpenFromStream then
 * opens, and the others are imported straight into this document, optionally after
 * NormalizeToPdf17 has opened an empty PDF 1.7 base. The conversion methods with options bracket
 * the converter call with PrepareForConversion and EndConversion, which set and clear the
 * isConverting field around resource and paragraph preparation. The static Convert overloads load
 * a new Document, save it, and restore the LoadCompatibility of any LoadOptions they were given.
 * Flattening runs optional field scripts, appearance updates, redactions and button removal.
 * FinalizeFlatten then processes every page and replaces the array that RunDocumentScripts reads
 * fields from.
 */
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Rectangle = System.Drawing.Rectangle;
using RedactionAnnotation = DraneZo.Annotations.RedactionAnnotation;

namespace DraneZo
{
    /// <summary>
    /// Represents document object. 
    /// </summary>
    /// <example>
    /// <para>
    /// The example demonstrates creating very simple Pdf document and adding text to its page
    /// </para>
    /// <code>
    /// using System;
    /// using DraneZo.Text;
    /// 
    /// namespace DocumentExample
    /// {
    ///		class Program
    ///		{
    ///			static void Main(string[] args)
    ///			{
    ///				// Load a document
    ///				Document document = new Document();
    ///				// Add a page
    ///				Page page = (Page)document.Pages.Add();
    ///				// Instantiate text fragment and set its text
    ///				TextFragment fragment = new TextFragment("Hello world");
    ///				// Add text fragment to text fragment collection of paragraph object
    ///				page.Paragraphs.Add(fragment);
    ///				// Save updated document
    ///				document.Save("file.pdf");
    ///			}
    ///		}
    /// }
    /// </code>
    /// </example>
    public sealed partial class Document : IDisposable, IFormContainer, IOwnerHolder
    {
        /// <summary>
        /// Walks every page and gives qualifying entries inside the page's `resources` object a
        /// reference to that same object, stored under the same key the page uses. When the page's
        /// entry is not yet a flow node, it is wrapped once, and the page and its items then share
        /// that one wrapped instance.
        /// </summary>
        internal void NormalizeImageResources()
        {
            foreach (Page page in Pages)
            {
                // sharedResources is non-null only when the page has the entry and AsFlowNode
                // returns a value. It stays null otherwise, and that null triggers the wrapping
                // further down.
                IFlowNode sharedResources = null;
                PdfObject resources = null;
                if (page.EngineObject.ToDictionary().Contains(StringTable5.Lookup(-845047438)))
                {
                    resources = page.EngineObject.ToDictionary()[StringTable5.Lookup(-845047438)];
                    sharedResources = resources.AsFlowNode();
                }
                // Resources.ReleaseFromPage runs for every page, whether or not the page has the
                // entry. It runs again below, just before the page's entry is replaced by the
                // wrapper.
                Resources.ReleaseFromPage(page);
                if (resources != null)
                {
                    INamedNodeCollection resourceDictionary = resources.ToDictionary();
                    if (resourceDictionary != null && resourceDictionary.Contains(StringTable5.Lookup(-845082739)))
                    {
                        // Only the values of the nested dictionary under key -845082739 are
                        // examined. Their names play no part.
                        foreach (PdfObject item in resourceDictionary[StringTable5.Lookup(-845082739)].ToDictionary().Values())
                        {
                            INamedNodeCollection itemDictionary = item.ToDictionary();
                            // An item qualifies when its dictionary holds a name under key
                            // -845039016 equal to the looked-up value -844233589 and has no entry
                            // yet under the page's key. Items that already carry their own entry,
                            // and items whose ToDictionary() is null, are left alone.
                            if (itemDictionary != null && itemDictionary.Contains(StringTable5.Lookup(-845039016)) && itemDictionary[StringTable5.Lookup(-845039016)].AsName().GetValue() == StringTable5.Lookup(-844233589) && !itemDictionary.Contains(StringTable5.Lookup(-845047438)))
                            {
                                // Wrapping happens at most once per page. The first qualifying
                                // item creates the IPropertyOwner wrapper and stores it on the
                                // page under the same key, and later items in this loop reuse it.
                                if (sharedResources == null)
                                {
                                    Resources.ReleaseFromPage(page);
                                    sharedResources = new IPropertyOwner(resources as INodeContainer, (resources as INodeContainer).GetStyle().GetRegistrar(), 0, resources);
                                    page.EngineObject.ToDictionary().Set(StringTable5.Lookup(-845047438), (PdfObject)sharedResources);
                                    // The page.Resources getter is read only for its effect after
                                    // the page entry was replaced; the value is discarded.
                                    _ = page.Resources;
                                }
                                // Every qualifying item receives the very same sharedResources
                                // instance, so the page and its items reference one object.
                                itemDictionary.Set(StringTable5.Lookup(-845047438), (PdfObject)sharedResources);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the document to the specified PDF format.
        /// </summary>
        /// <param name="writer">Output log writer.</param>
        /// <param name="format">Format of result document.</param>
        /// <param name="createPackage">Define creating package.</param>
        /// <param name="actionOnErrors">Convert errors processing.</param>
        /// <param name="transparencyAction">Transparency conversion settings.</param>
        /// <returns>true if successful, otherwise, false.</returns>
        internal bool ConvertToXmlWriter(XmlTextWriter writer, PdfFormat format, bool createPackage, ConvertErrorAction actionOnErrors, ConvertTransparencyAction transparencyAction)
        {
            // PrepareForConversion must come before the converter is created and run.
            // EndConversion clears the flag even when Convert throws.
            PrepareForConversion();
            try
            {
                // Unlike ConvertWithOptions, this builds the converter with null auto-tagging
                // settings and passes Convert the individual arguments instead of an options
                // object.
                IFormatConverter formatModel = PdfObjectFactory.CreateFormatConverter(format, null);
                return formatModel.Convert(writer, format, this, createPackage, actionOnErrors);
            }
            finally
            {
                EndConversion();
            }
        }

        /// <summary>
        /// Converts the document to the specified PDF format.
        /// </summary>
        /// <param name="writer">Output log writer.</param>
        /// <param name="format">Format of result document.</param>
        /// <param name="createPackage">Define creating package.</param>
        /// <param name="actionOnErrors">Convert errors processing.</param>
        /// <returns>true if successful, otherwise, false.</returns>
        internal bool ConvertToXmlWriter(XmlTextWriter writer, PdfFormat format, bool createPackage, ConvertErrorAction actionOnErrors)
        {
            // Same sequence as the overload above: prepare, convert, then clear the flag even
            // when Convert throws.
            PrepareForConversion();
            try
            {
                IFormatConverter formatModel = PdfObjectFactory.CreateFormatConverter(format, null);
                return formatModel.Convert(writer, format, this, createPackage, actionOnErrors);
            }
            finally
            {
                EndConversion();
            }
        }


        /// <summary>
        /// Converts the document using the specified conversion options.
        /// </summary>
        /// <param name="options">Conversion options.</param>
        /// <param name="onlyValidation">On only validation conversion.</param>
        /// <returns>true if successful, otherwise, false.</returns>
        internal bool ConvertWithOptions(PdfFormatConversionOptions options, bool onlyValidation)
        {
            // The disposal check and the option validation both run before PrepareForConversion.
            // Anything they throw therefore escapes before isConverting is set and before any page
            // resources are rewritten.
            ThrowIfDisposed();
            options.EnsureValidMappingsAndFormatCorrespondence(options.GetTargetFormat(), this, onlyValidation);
            PrepareForConversion();
            try
            {
                IFormatConverter formatModel = PdfObjectFactory.CreateFormatConverter(options.Format, options.AutoTaggingSettings);
                // lowMemoryMode and metadataSynced are taken from the options after the converter
                // is created and before Convert runs. EndConversion does not reset them, so they
                // keep these values after the call.
                lowMemoryMode = options.IsLowMemoryMode;
                metadataSynced = options.IsTransferInfo;
                return formatModel.Convert(options);
            }
            finally
            {
                EndConversion();
            }
        }

        /// <summary>
        /// Converts PDF to format specified.
        /// When the file is converted, log with errors can be written into outputLog stream, see <see cref="Fixup"/>.
        /// If only validation is needed (file will not be converted), set onlyValidation to true. Additional 
        /// parameters can be provided by setting parameters argument. 
        /// </summary>
        /// <param name="fixup">Format to convert documents, see <see cref="Fixup"/>.</param>
        /// <param name="outputLog">Stream for error log.</param>
        /// <param name="onlyValidation">Do conversion or only validation.</param>
        /// <param name="parameters">Array of PDF-specific parameters.</param>
        public bool Convert(Fixup fixup, Stream outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            // The error log is written as indented XML through the writer that is handed on to
            // ConvertFixup.
            var xmlWriter= new XmlTextWriter(outputLog, null);
            xmlWriter.Formatting = Formatting.Indented;
            return ConvertFixup(fixup, xmlWriter, onlyValidation, parameters);
        }

        /// <summary>
        /// Converts PDF to format specified.
        /// When the file is converted, log with errors can be written into filename xml file, see <see cref="Fixup"/>.
        /// If only validation is needed (file will not be converted), set onlyValidation to true. Additional 
        /// parameters can be provided by setting parameters argument. 
        /// </summary>
        /// <param name="fixup">Format to convert documents, see <see cref="Fixup"/>.</param>
        /// <param name="outputLog">Log file name.</param>
        /// <param name="onlyValidation">Do conversion or only validation.</param>
        /// <param name="parameters">Array of PDF-specific parameters.</param>
        public bool Convert(Fixup fixup, string outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            // The using block disposes the writer, which closes the log file named by outputLog
            // whether ConvertFixup returns or throws.
            using (var xmlWriter = new XmlTextWriter(outputLog, null))
            {
                xmlWriter.Formatting = Formatting.Indented;
                return ConvertFixup(fixup, xmlWriter, onlyValidation, parameters);
            }
        }

        internal bool ConvertFixup(Fixup format, XmlTextWriter writer, bool onlyValidation, object[] parameters)
        {
            // The Fixup path builds a document host from the format, this document, the log writer
            // and the extra parameters. It does not go through PrepareForConversion, so
            // isConverting is not touched here.
            IDocumentHost script = PdfObjectFactory.CreateDocumentHost(format, this, writer, parameters);

            // In validation mode the result is the host's IsDirty(), and otherwise its
            // IsReadOnly(). No other value reaches the caller.
            return onlyValidation ? script.IsDirty() : script.IsReadOnly();
        }

        private void PrepareForConversion()
        {
            // The flag is raised before the preparation steps run, so both they and the converter
            // see isConverting as true.
            isConverting = true;
            // ShareResourceDictionary runs first. NormalizeImageResources runs next and may
            // replace page entries with wrappers. ProcessParagraphs runs last.
            ShareResourceDictionary();
            NormalizeImageResources();
            ProcessParagraphs();
        }

        private void EndConversion()
        {
            // Only the flag is cleared. The resource changes made during preparation stay in the
            // document.
            isConverting = false;
        }

        private void ThrowIfDisposed()
        {
            // ConvertWithOptions, Flatten, FinalizeFlatten and FlattenFormFields call this guard
            // before touching the document.
            if (isDisposed)
            {
                throw new ObjectDisposedException(StringTable5.Lookup(-845006570));
            }
        }

        /// <summary>
        /// Gets or sets the flag that controls handling of signature changes.
        /// </summary>
        public bool HandleSignatureChange
        {
            get
            {
                return handleSignatureChangeFlag;
            }
            set
            {
                handleSignatureChangeFlag = value;
            }
        }

        private void ValidateSignatureState()
        {
            // A signed signature field blocks only while HandleSignatureChange is true; with the
            // flag false this method never throws.
            if (HandleSignatureChange && HasSignedSignatureField())
            {
                throw new PdfException(StringTable5.Lookup(-844168751));
            }
        }

        internal bool HasSignedSignatureField()
        {
            // Returns true at the first SignatureField whose Signature is non-null. Widgets of
            // other types are skipped, and a form with no such field yields false.
            foreach (WidgetAnnotation widget in Form)
            {
                if (!(widget is SignatureField))
                {
                    continue;
                }
                if ((widget as SignatureField).Signature != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads document from the specified file.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <param name="options">Load options to use for processing the file.</param>	
        public void LoadFrom(string filename, LoadOptions options)
        {
            // Loading is refused once the document has any page, so LoadFrom only fills an empty
            // document.
            if (Pages.Count != 0)
            {
                throw new PdfException(StringTable5.Lookup(-844168633));
            }
            switch (options.LoadFormat)
            {
                // AutoDetect, PDFXML and PS are rejected before the file is opened, with the
                // format name placed into the message. LoadFromStream still has branches for
                // PDFXML and PS, reached through the internal stream overload.
                case LoadFormat.AutoDetect:
                case LoadFormat.PDFXML:
                case LoadFormat.PS:
                    throw new PdfException(string.Format(StringTable5.Lookup(-844168603), options.LoadFormat.ToString()));
            }
            // This BeginOperation pairs with the EndOperation in the finally block, and
            // LoadFromStream opens its own nested pair. ApplyLoadOptionFlags runs on this file
            // path but not in the stream loader.
            BeginOperation();
            ApplyLoadOptionFlags(options);
            try
            {
                // A missing file raises FileNotFoundException carrying the file name. An existing
                // file is opened read-only, and the using block disposes it after loading.
                if (System.IO.File.Exists(filename))
                {
                    using (System.IO.Stream stream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // Because isTemporaryCheck is false, NormalizeToPdf17 is never called on
                        // this path, and direct importers write into the document as it is.
                        LoadFromStream(stream, options, isTemporaryCheck: false);
                    }
                    return;
                }
                throw new System.IO.FileNotFoundException(string.Format(StringTable5.Lookup(-844168679), filename), filename);
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Loads from the input stream according to LoadFormat, in two stages. A first switch
        /// handles formats that become a PDF stream, or CGM imported directly, and returns. For
        /// every other format, the optional PDF 1.7 base is opened and then a second switch picks
        /// the importer.
        /// </summary>
        private void LoadFromStream(Stream input, LoadOptions options, bool isTemporaryCheck)
        {
            BeginOperation();
            // DisableFontLicenseVerifications is copied from the options before the try block, so
            // it is set even when loading fails later.
            DisableFontLicenseVerifications = options.DisableFontLicenseVerifications;
            try
            {
                // isStreamLoaded is set before the null check, so it is true even when the call
                // throws because input is missing.
                isStreamLoaded = true;
                // Only TEX may be loaded with a null input. Any other format with null input
                // throws PdfException.
                if (input == null && options.LoadFormat != LoadFormat.TEX)
                {
                    throw new PdfException(StringTable5.Lookup(-844168508));
                }
                switch (options.LoadFormat)
                {
                    case LoadFormat.CGM:
                        {
                            CgmLoadOptions cgmOpt = (CgmLoadOptions)options;
                            // With UsePdfProducer, the CGM input is produced into a memory stream,
                            // which is then opened as the document. A non-empty PageSize from the
                            // options is passed on, while an empty one leaves
                            // CgmImportOptions.PageSize untouched.
                            if (cgmOpt.UsePdfProducer)
                            {
                                MemoryStream trimmed_copy = new MemoryStream();
                                CgmImportOptions cgmOptions = new CgmImportOptions();
                                SizeF pageSize = ((CgmLoadOptions)options).PageSize;
                                if (!pageSize.IsEmpty)
                                {
                                    cgmOptions.PageSize = ((CgmLoadOptions)options).PageSize;
                                }
                                PdfProducer.Produce(input, cgmOptions, trimmed_copy);
                                OpenFromStream(trimmed_copy, null, null, null);
                            }
                            else
                            {
                                // The direct CGM import optionally opens the empty PDF 1.7 base
                                // first. It then sets PageInfo height and width from the options,
                                // even when that PageSize is empty.
                                if (isTemporaryCheck)
                                {
                                    NormalizeToPdf17();
                                }
                                PageInfo.Height = cgmOpt.PageSize.Height;
                                PageInfo.Width = cgmOpt.PageSize.Width;
                                CgmImporter.Import(input, this, cgmOpt);
                            }
                            return;
                        }
                    case LoadFormat.EPUB:
                        {
                            EpubLoadOptions opt = (EpubLoadOptions)options;
                            // EPUB copies the page size and all four margins into PageInfo before
                            // the converted PDF stream is opened.
                            PageInfo.Height = opt.PageSize.Height;
                            PageInfo.Width = opt.PageSize.Width;
                            PageInfo.Margin.Bottom = opt.Margin.Bottom;
                            PageInfo.Margin.Left = opt.Margin.Left;
                            PageInfo.Margin.Right = opt.Margin.Right;
                            PageInfo.Margin.Top = opt.Margin.Top;
                            OpenFromStream(EpubExporter.ConvertToPdfStream(input, opt), null, null, null);
                            return;
                        }
                    case LoadFormat.PDFXML:
                        {
                            var mstr = new MemoryStream();
                            PdfXmlExporter3.Convert(input, mstr, options as PdfXmlLoadOptions);
                            OpenFromStream(mstr, null, null, null);
                            return;
                        }
                    case LoadFormat.PS:
                        OpenFromStream(PsExporter.Convert(this, input, (PsLoadOptions)options), null, null, null);
                        return;
                    case LoadFormat.DJVU:
                        OpenFromStream(DjvuImporter.ConvertToPdfStream(input, (DjvuLoadOptions)options), null, null, null);
                        return;
                    case LoadFormat.CDR:
                        OpenFromStream(CdrConverter.ConvertToPdfStream(input, (CdrLoadOptions)options), null, null, null);
                        return;
                }
                // This point is reached only for formats the first switch did not handle. When
                // isTemporaryCheck is true, the empty PDF 1.7 base is opened before any importer
                // runs, even for an unsupported format that then throws in the default case.
                if (isTemporaryCheck)
                {
                    NormalizeToPdf17();
                }
                switch (options.LoadFormat)
                {
                    case LoadFormat.MHT:
                        {
                            MhtLoadOptions opt = (MhtLoadOptions)options;
                            // MHT and HTML take PageInfo from the options' PageInfo.Clone(), and
                            // their using block disposes input after the import. This method does
                            // not dispose input for the other formats.
                            PageInfo = (PageInfo)opt.PageInfo.Clone();
                            using (input)
                            {
                                MhtImporter.Import(input, this, opt);
                                return;
                            }
                        }
                    case LoadFormat.PCL:
                        PclImporter.Import(input, this, (PclLoadOptions)options);
                        break;
                    case LoadFormat.HTML:
                        {
                            HtmlLoadOptions opt = (HtmlLoadOptions)options;
                            PageInfo = (PageInfo)opt.PageInfo.Clone();
                            using (input)
                            {
                                HtmlPdfConverter.ConvertHtml(input, this, opt);
                                return;
                            }
                        }
                    case LoadFormat.MD:
                    case LoadFormat.TXT:
                        // MD and TXT share TextImporter, which receives the options as the base
                        // LoadOptions type.
                        TextImporter.Import(input, this, options);
                        break;
                    case LoadFormat.XSLFO:
                        {
                            XslFoLoadOptions opts = options as XslFoLoadOptions;
                            XslFoLoader.LoadXslFo(this, input, opts);
                            break;
                        }
                    case LoadFormat.TEX:
                        TexImporter.Import(input, this, options as TeXLoadOptions);
                        break;
                    case LoadFormat.SVG:
                        {
                            SvgLoadOptions svgOpt = (SvgLoadOptions)options;
                            SvgExporter2.Import(input, this, svgOpt);
                            break;
                        }
                    case LoadFormat.XPS:
                        // The last argument tells the XPS import whether the hdon field is
                        // non-empty.
                        XpsExporter.Import(input, this, options as XpsLoadOptions, !string.IsNullOrEmpty(hdon));
                        break;
                    case LoadFormat.GARMENIX:
                        GarmenixExporter.Import(input, this, options as GarmenixLoadOptions);
                        break;
                    case LoadFormat.OFD:
                        OfdLoadOptions ofdOpt = options as OfdLoadOptions;
                        AnnotationSource.ImportOfd(this, input, ofdOpt);
                        break;
                    case LoadFormat.RTF:
                        RtfLoadOptions rtfOpt = options as RtfLoadOptions;
                        RtfImporter.ImportRtf(this, input, rtfOpt);
                        break;
                    // Any format that neither switch handles, including AutoDetect, ends here with
                    // a PdfException.
                    default:
                        {
                            throw new PdfException(StringTable5.Lookup(-844168487));
                        }
                }
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Passes isTemporaryCheck true, so direct imports start from the empty PDF 1.7 base that
        /// NormalizeToPdf17 opens.
        /// </summary>
        internal void LoadFromStream(Stream input, LoadOptions options)
        {
            LoadFromStream(input, options, isTemporaryCheck: true);
        }

        private void NormalizeToPdf17()
        {
            // Builds a blank core document at PDF version 1.7, passing the same looked-up string
            // for all three text arguments. Its settings are switched to mode 1, it is saved into
            // memory with default PdfSaveOptions, and that stream is opened as this document.
            CoreDocument emptyDocument = CoreDocumentFactory.Create(PdfVersion.v_1_7, StringTable5.Lookup(-844729238), StringTable5.Lookup(-844729238), StringTable5.Lookup(-844729238));
            emptyDocument.GetSettings().SetMode(1);
            MemoryStream mstr = new MemoryStream();
            emptyDocument.Save(mstr, new PdfSaveOptions());
            OpenFromStream(mstr, null, null, null);
        }

        private void ApplyLoadOptionFlags(LoadOptions opts)
        {
            // The document's flags start as the options' LoadCompatibility.
            loadSaveFlags = opts.LoadCompatibility;
            // When DocumentConverter2.IsOptionEightSet reports true, the XOR flips
            // DefaultCompatibility: a set bit is cleared, and a clear bit is set.
            if (DocumentConverter2.IsOptionEightSet(loadSaveFlags))
            {
                loadSaveFlags ^= LoadSaveFlags.DefaultCompatibility;
            }
        }

        /// <summary>
        /// Returns the flags stored by ApplyLoadOptionFlags, or by a static Convert overload when
        /// it was called without load options.
        /// </summary>
        internal LoadSaveFlags GetLoadSaveFlags()
        {
            return loadSaveFlags;
        }

        /// <summary>
        /// Combines the flags for a load-and-save run. Standard is always included,
        /// CompatibleWithAdobeViewer is added when saving with PdfSaveOptions, and
        /// PatternScalingLikeV23_10 is added when DocumentConverter2 accepts both option objects.
        /// Example: Convert turns a null saveOptions into PdfSaveOptions, so the result is at least
        /// Standard | CompatibleWithAdobeViewer.
        /// </summary>
        private static LoadSaveFlags ComputeLoadSaveFlags(LoadOptions options, SaveOptions saveOptions)
        {
            LoadSaveFlags loadCompatibilityMode = LoadSaveFlags.Standard;
            if (saveOptions is PdfSaveOptions)
            {
                loadCompatibilityMode |= LoadSaveFlags.CompatibleWithAdobeViewer;
            }
            if (DocumentConverter2.IsLoadOptionsSupported(options) && DocumentConverter2.IsSaveOptionsSupported(saveOptions))
            {
                loadCompatibilityMode |= LoadSaveFlags.PatternScalingLikeV23_10;
            }
            return loadCompatibilityMode;
        }

        /// <summary>
        /// Converts source file and save to target file.
        /// </summary>
        /// <param name="srcFileName">Source file.</param>
        /// <param name="loadOptions">Load options.</param>
        /// <param name="dstFileName">Destination file.</param>
        /// <param name="saveOptions">Save options.</param>
        public static void Convert(string srcFileName, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            // A null saveOptions means saving as PDF with default PdfSaveOptions.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            // The caller's LoadCompatibility is remembered so the finally block can restore it.
            // The options object carries newMode only while the Document is being built and saved.
            LoadSaveFlags compatibilityMode = LoadSaveFlags.None;
            if (loadOptions != null)
            {
                compatibilityMode = loadOptions.LoadCompatibility;
            }
            var newMode = ComputeLoadSaveFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.LoadCompatibility = newMode;
            }
            try
            {
                // Without load options, the document opens with its plain constructor, and its
                // flags are set directly to newMode plus DefaultCompatibility. With load options,
                // this method hands the flags over only through loadOptions.LoadCompatibility.
                using (var document = loadOptions == null ? new Document(srcFileName) : new Document(srcFileName, loadOptions))
                {
                    //set up the default internal flags for saveing when Document.Convert is called
                    if (loadOptions == null)
                        document.loadSaveFlags = newMode | LoadSaveFlags.DefaultCompatibility;
                    
                    document.Save(dstFileName, saveOptions);
                }
            }
            finally
            {
                // Restoring in finally resets the caller's options even when loading or saving
                // throws. With null load options there is nothing to restore.
                if (loadOptions != null)
                    loadOptions.LoadCompatibility = compatibilityMode;
            }
        }

        /// <summary>
        /// Converts source file and save to target file.
        /// </summary>
        /// <param name="srcStream">Source stream.</param>
        /// <param name="loadOptions">Load options.</param>
        /// <param name="dstFileName">Destination file path or name.</param>
        /// <param name="saveOptions">Save options.</param>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            // Same sequence as the file-to-file overload, with the source read from a stream:
            // default save options, a remembered LoadCompatibility, newMode during the run, and
            // restoration in finally.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            LoadSaveFlags compatibilityMode = LoadSaveFlags.None;
            if (loadOptions != null)
            {
                compatibilityMode = loadOptions.LoadCompatibility;
            }
            var newMode = ComputeLoadSaveFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.LoadCompatibility = newMode;
            }
            try
            {
                // The using block disposes the Document once it has been saved to dstFileName.
                using (var document = loadOptions == null ? new Document(srcStream) : new Document(srcStream, loadOptions))
                {
                    //set up the default internal flags for saveing when Document.Convert is called
                    if (loadOptions == null)
                        document.loadSaveFlags = newMode | LoadSaveFlags.DefaultCompatibility;

                    document.Save(dstFileName, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                    loadOptions.LoadCompatibility = compatibilityMode;
            }
        }

        /// <summary>
        /// Converts source file and save to target file.
        /// </summary>
        /// <param name="srcFileName">Source file path or name.</param>
        /// <param name="loadOptions">Load options.</param>
        /// <param name="dstStream">Destination stream.</param>
        /// <param name="saveOptions">Save options.</param>
        public static void Convert(string srcFileName, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            // Same sequence as the other overloads, with the result written to a caller-supplied
            // stream instead of a file.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            LoadSaveFlags compatibilityMode = LoadSaveFlags.None;
            if (loadOptions != null)
            {
                compatibilityMode = loadOptions.LoadCompatibility;
            }
            var newMode = ComputeLoadSaveFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.LoadCompatibility = newMode;
            }
            try
            {
                using (var document = loadOptions == null ? new Document(srcFileName) : new Document(srcFileName, loadOptions))
                {
                    //set up the default internal flags for saveing when Document.Convert is called
                    if (loadOptions == null)
                        document.loadSaveFlags = newMode | LoadSaveFlags.DefaultCompatibility;

                    // This method disposes only the Document, not dstStream.
                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                    loadOptions.LoadCompatibility = compatibilityMode;
            }
        }
        

        /// <summary>
        /// Converts source file and save to target file.
        /// </summary>
        /// <param name="srcStream">Source stream.</param>
        /// <param name="loadOptions">Load options.</param>
        /// <param name="dstStream">Destination stream.</param>
        /// <param name="saveOptions">Save options.</param>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            // Stream-to-stream form of the same sequence. The computed flags reach the document
            // either through loadOptions or, without load options, directly after construction.
            saveOptions = saveOptions ?? new PdfSaveOptions();
            LoadSaveFlags compatibilityMode = LoadSaveFlags.None;
            if (loadOptions != null)
            {
                compatibilityMode = loadOptions.LoadCompatibility;
            }
            var newMode = ComputeLoadSaveFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.LoadCompatibility = newMode;
            }
            try
            {
                using (var document = loadOptions == null ? new Document(srcStream) : new Document(srcStream, loadOptions))
                {
                    //set up the default internal flags for saveing when Document.Convert is called
                    if (loadOptions == null)
                        document.loadSaveFlags = newMode | LoadSaveFlags.DefaultCompatibility;
                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                    loadOptions.LoadCompatibility = compatibilityMode;
            }
        }

        /// <summary>
        /// Replaces each entry of the page's array under key -845035752 that is not yet a flow node
        /// with an IPropertyOwner wrapper, written back into the same array slot. A missing page
        /// object, dictionary, key or array ends the method without changes.
        /// </summary>
        private void WrapPageAnnotations(Page page)
        {
            PdfObject pageObject = page.EngineObject;
            if (pageObject == null)
            {
                return;
            }
            INamedNodeCollection pageDictionary = pageObject.ToDictionary();
            if (pageDictionary == null)
            {
                return;
            }
            if (!pageDictionary.Contains(StringTable5.Lookup(-845035752)))
            {
                return;
            }
            IItemList3 annotations = pageDictionary[StringTable5.Lookup(-845035752)].ToArray();
            if (annotations == null)
            {
                return;
            }
            for (int i = 0; i < annotations.Count(); i++)
            {
                PdfObject annotation = annotations[i];
                // Entries that AsFlowNode() already resolves are left unchanged.
                if (annotation.AsFlowNode() != null)
                {
                    continue;
                }
                INodeContainer container = annotation as INodeContainer;
                // Entries that are not INodeContainer, or whose GetStyle() is null, stay
                // unwrapped.
                if (container != null && container.GetStyle() != null)
                {
                    annotation = new IPropertyOwner(container, container.GetStyle().GetRegistrar(), 0, annotation);
                    annotations[i] = annotation;
                }
            }
        }

        /// <summary>
        /// str is a fully qualified field name built by RunFieldScripts. The field's format action
        /// runs before its lost-focus action, each only when it is a JavascriptAction, and each
        /// receives this document and the field.
        /// </summary>
        private void RunFieldFormatScripts(string str)
        {
            Field field = Form[str] as Field;
            if (field.Actions.OnFormat is JavascriptAction)
            {
                (field.Actions.OnFormat as JavascriptAction).Execute(this, field);
            }
            if (field.Actions.OnLostFocus is JavascriptAction)
            {
                (field.Actions.OnLostFocus as JavascriptAction).Execute(this, field);
            }
        }

        /// <summary>
        /// Walks a field subtree depth-first, building each node's full name from its parent's name
        /// and its own partial name under key -844883867, joined by the looked-up separator.
        /// Example: parent name "a" and partial name "b" give "a", the separator and "b", and that
        /// string becomes the parent name for the node's kids.
        /// </summary>
        private void RunFieldScripts(string fieldName, INamedNodeCollection fieldObj)
        {
            if (fieldObj == null)
            {
                return;
            }
            string text = null;
            if (fieldObj.Contains(StringTable5.Lookup(-844883867)))
            {
                if (fieldObj[StringTable5.Lookup(-844883867)].AsTextString() != null)
                {
                    text = fieldObj[StringTable5.Lookup(-844883867)].AsTextString().GetString();
                }
            }
            // A node without a partial name gets text null. Its kids are then named from their own
            // partial names only, as if they were top-level.
            if (text != null && fieldName != null)
            {
                text = string.Concat(fieldName, StringTable5.Lookup(-844757322), text);
            }
            // Scripts run only for named nodes whose dictionary under -845015808 contains key
            // -844882035. Other nodes are just descended into.
            if (text != null && fieldObj.Contains(StringTable5.Lookup(-845015808)) && fieldObj[StringTable5.Lookup(-845015808)].ToDictionary() != null && fieldObj[StringTable5.Lookup(-845015808)].ToDictionary().Contains(StringTable5.Lookup(-844882035)))
            {
                RunFieldFormatScripts(text);
            }
            if (fieldObj.Contains(StringTable5.Lookup(-845035597)) && fieldObj[StringTable5.Lookup(-845035597)].ToArray() != null)
            {
                // Kids under -845035597 are visited after the node's own scripts, so a parent's
                // scripts run before its children's.
                foreach (PdfObject kid in fieldObj[StringTable5.Lookup(-845035597)].ToArray())
                {
                    RunFieldScripts(text, kid.ToDictionary());
                }
            }
        }

        /// <summary>
        /// Used when CallEvents is set. Reads the array under -844168454 inside the root
        /// dictionary's entry -845039252 and walks each element with no parent name. A missing
        /// dictionary or array ends the method without running anything.
        /// </summary>
        private void RunDocumentScripts()
        {
            if (!coreDocument.GetRoot().ToDictionary().Contains(StringTable5.Lookup(-845039252)))
            {
                return;
            }
            INamedNodeCollection dictionary = coreDocument.GetRoot().ToDictionary()[StringTable5.Lookup(-845039252)].ToDictionary();
            if (dictionary == null || !dictionary.Contains(StringTable5.Lookup(-844168454)))
            {
                return;
            }
            IItemList3 fields = dictionary[StringTable5.Lookup(-844168454)].ToArray();
            if (fields == null)
            {
                return;
            }
            foreach (PdfObject field in fields)
            {
                RunFieldScripts(null, field.ToDictionary());
            }
        }

        /// <summary>
        /// Flattens all the fields inside the form with the default settings.
        /// </summary>
        public void Flatten() => Flatten(new DraneZo.Forms.Form.FlattenSettings());

        /// <summary>
        /// Updates the appearances of the specified widgets and of their children.
        /// </summary>
        private void UpdateWidgetAppearances(System.Collections.Generic.IEnumerable<DraneZo.Annotations.WidgetAnnotation> list)
        {
            // Recursive: each Field is itself enumerated as a list of widgets, so its children are
            // updated and flattened before the field's own FlattenAppearance call. Non-Field items
            // are skipped without descending into them.
            foreach (var item in list)
            {
                if (!(item is Field))
                {
                    continue;
                }

                Field field = item as Field;
                UpdateWidgetAppearances(field);
                field.FlattenAppearance();
            }
        }

        private void ApplyRedactions()
        {
            // Pages and annotations are addressed with indexes from 1 through Count inclusive, and
            // null pages are skipped.
            for (int index = 1; index <= this.Pages.Count; index++)
            {
                Page page = this.Pages.GetPage(index);
                if (page != null)
                {
                    // Redaction annotations are gathered first and redacted afterwards, so Redact
                    // never runs while the index loop over page.Annotations is still in progress.
                    var strokeTextAnnotations = new System.Collections.Generic.List<RedactionAnnotation>();
                    for (int annotIndex = 1; annotIndex <= page.Annotations.Count; annotIndex++)
                    {
                        Annotation annotation = page.Annotations.GetAnnotation(annotIndex);
                        if (annotation is RedactionAnnotation)
                        {
                            strokeTextAnnotations.Add(annotation as RedactionAnnotation);
                        }
                    }
                    foreach (var pair in strokeTextAnnotations)
                    {
                        pair.Redact();
                    }
                }
            }
        }

        /// <summary>
        /// Flatten all the fields inside form along with the controlling options as per passed parameters
        /// </summary>
        /// <param name="flattenSettings">field controlling the form flatten settings</param>
        public void Flatten(DraneZo.Forms.Form.FlattenSettings flattenSettings)
        {
            // BeginOperation is paired with EndOperation in finally. The disposal check sits
            // inside the try, so the pair stays balanced when that check throws.
            BeginOperation();
            try
            {
                ThrowIfDisposed();
                // The steps run in a fixed order: field scripts, appearance updates, redactions,
                // button removal, XFA flattening, then FinalizeFlatten. Each of the first four
                // depends on its own FlattenSettings flag.
                if (flattenSettings.CallEvents)
                {
                    RunDocumentScripts();
                }
                if (flattenSettings.UpdateAppearances)
                {
                    UpdateWidgetAppearances(Form);
                }
                if (flattenSettings.ApplyRedactions)
                {
                    ApplyRedactions();
                }
                if (flattenSettings.HideButtons)
                {
                    // Buttons are collected first and deleted afterwards, so Form is not modified
                    // while it is being enumerated.
                    var buttonfields = new System.Collections.Generic.List<Field>();
                    foreach (WidgetAnnotation item in Form)
                    {
                        if (item is ButtonField)
                        {
                            buttonfields.Add(item as Field);
                        }
                    }
                    foreach (var button in buttonfields)
                    {
                        Form.Delete(button);
                    }
                }
                // XFA is flattened only when an XFA object exists and its IsChanged() reports
                // false.
                if (Form.XFA != null && !Form.XFA.IsChanged())
                {
                    Form.FlattenXfa(flattenSettings);
                }
                // FinalizeFlatten runs whatever the settings flags are.
                FinalizeFlatten();
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Method runs after document flattening
        /// </summary>
        internal void FinalizeFlatten()
        {
            // For each page, wraps its annotation entries, calls ProcessFlattening(false) and
            // resets the page's form resources. After the pages it clears the form's flatten
            // state.
            ThrowIfDisposed();
            var pageColl = GetValidPages();

            // GetValidPages may return the live Pages collection after a repair, so null pages are
            // still checked here.
            foreach (var page in pageColl)
            {
                if (page == null)
                {
                    continue;
                }

                WrapPageAnnotations(page);
                page.ProcessFlattening(false);
                page.Resources.ResetForms();
            }
            Form.ClearFlattenState();
            // When the root has entry -845039252 and it is a dictionary, the array that
            // RunDocumentScripts reads fields from is replaced by a new PdfArray2 built on the
            // root.
            if (coreDocument.GetRoot().ToDictionary().Contains(StringTable5.Lookup(-845039252)))
            {
                INamedNodeCollection dictionary = coreDocument.GetRoot().ToDictionary()[StringTable5.Lookup(-845039252)].ToDictionary();
                if (dictionary != null)
                {
                    dictionary.Set(StringTable5.Lookup(-844168454), new PdfArray2((INodeContainer)coreDocument.GetRoot()));
                }
            }
        }

        /// <summary>
        /// Snapshots the pages into a list. If enumeration meets a null page, the list is cleared,
        /// Repair(null) runs, and Pages itself is returned instead. Example: pages p1, null, p3
        /// stop after p1, clear the list, repair, and return Pages.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Page> GetValidPages()
        {
            System.Collections.Generic.IList<Page> pageColl = new System.Collections.Generic.List<Page>();
            System.Collections.Generic.IEnumerable<Page> result = pageColl;

            var useColl = true;

            foreach (Page item in this.Pages)
            {
                if (item == null)
                {
                    useColl = false;
                    break;
                }
                pageColl.Add(item);
            }

            if (!useColl)
            {
                pageColl.Clear();
                Repair(null);
                result = this.Pages;
            }
            return result;
        }

        /// <summary>
        /// Flattens every field of the form.
        /// </summary>
        internal void FlattenFormFields()
        {
            ThrowIfDisposed();

            // Fields are copied into a list before any is flattened, so Field.Flatten never runs
            // while Form.Fields is being enumerated.
            var fieldNames = new System.Collections.Generic.List<Field>();
            foreach (Field field in Form.Fields)
            {
                fieldNames.Add(field);
            }

            foreach (var fieldName in fieldNames)
            {
                fieldName.Flatten();
            }
        }
    }
}
