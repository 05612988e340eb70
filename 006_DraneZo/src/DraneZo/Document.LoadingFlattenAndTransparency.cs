/*
 * Loads documents from many input formats, converts them to other formats, and flattens form
 * fields, redactions and transparency. Loading goes through LoadFromStreamInternal. Some formats
 * are first turned into a PDF stream and opened, while others are imported straight into this
 * document, on a one-page blank base when one is requested. The static Convert overloads put
 * conversion flags on the caller's LoadOptions only while the Document is built and saved, and
 * restore them afterwards. Flatten runs its optional steps in a fixed order, then calls
 * FinalizeFlattening. Conversion methods bracket their work with BeginConversion and
 * EndConversion, which toggle the shared isConverting state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Security;

namespace DraneZo
{
    public sealed partial class Document : IDisposable, IDocumentCore, IDocumentExtensions
    {
        #region Methods
        /// <summary>
        /// Runs a conversion with a handler built for the format and no auto-tagging settings. The
        /// transparencyAction argument is not passed on, so this behaves like the four-argument
        /// overload. EndConversion runs in finally, so isConverting is cleared even if Convert
        /// throws.
        /// </summary>
        internal bool WriteXml(XmlTextWriter writer, PdfFormat format, bool validateOnly, ConvertErrorAction errorAction, ConvertTransparencyAction transparencyAction)
        {
            BeginConversion();
            try
            {
                return PdfObjectFactory.CreateConversionHandler(format, null).Convert(writer, format, this, validateOnly, errorAction);
            }
            finally
            {
                this.EndConversion();
            }
        }

        /// <summary>
        /// Same path as the overload above: BeginConversion prepares shared resources and
        /// paragraphs, the handler writes its report to writer, and finally resets isConverting.
        /// </summary>
        internal bool WriteXml(XmlTextWriter writer, PdfFormat format, bool validateOnly, ConvertErrorAction errorAction)
        {
            BeginConversion();
            try
            {
                return PdfObjectFactory.CreateConversionHandler(format, null).Convert(writer, format, this, validateOnly, errorAction);
            }
            finally
            {
                this.EndConversion();
            }
        }

        /// <summary>
        /// Prepare runs before BeginConversion, so the options are set up against the document
        /// before resources are shared. The low-memory and metadata-transfer fields are copied into
        /// the document before handler.Convert reads the document. EndConversion does not reset
        /// them, so they keep their values after the call.
        /// </summary>
        internal bool WriteXmlWithOptions(PdfFormatConversionOptions options, bool validateOnly)
        {
            ThrowIfDisposed();
            options.Prepare(options.GetLogOutput(), this, validateOnly);
            BeginConversion();
            try
            {
                IConversionHandler handler = PdfObjectFactory.CreateConversionHandler(options.Format, options.AutoTaggingSettings);
                // Copies these options onto document state before Convert runs.
                isLowMemoryMode = options.IsLowMemoryMode;
                syncMetadata = options.IsTransferInfo;
                bool result = handler.Convert(options);
                return result;
            }
            finally
            {
                EndConversion();
            }
        }

        /// <summary>
        /// Wraps the caller's stream in an indented XmlTextWriter. The writer is not closed here,
        /// so the caller keeps the stream open and must close it.
        /// </summary>
        public bool Convert(Fixup fixup, Stream outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            XmlTextWriter writer = new XmlTextWriter(outputLog, null)
            {Formatting = Formatting.Indented};
            return WriteXmlWithFixup(fixup, writer, onlyValidation, parameters);
        }

        /// <summary>
        /// Opens the log file by path. The writer is closed in finally, which also releases the
        /// file even when validation or fixup throws.
        /// </summary>
        public bool Convert(Fixup fixup, string outputLog, bool onlyValidation = false, object[] parameters = null)
        {
            XmlTextWriter writer = new XmlTextWriter(outputLog, null)
            {Formatting = Formatting.Indented};
            try
            {
                return WriteXmlWithFixup(fixup, writer, onlyValidation, parameters);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// The store is created for the given fixup and writes its log through writer. With
        /// onlyValidation it only runs Validate; otherwise it returns the result of IsLoaded.
        /// </summary>
        internal bool WriteXmlWithFixup(Fixup fixup, XmlTextWriter writer, bool onlyValidation, object[] parameters)
        {
            IDocumentStore store = PdfObjectFactory.CreateFixupStore(fixup, this, writer, parameters);
            return onlyValidation ? store.Validate() : store.IsLoaded();
        }

        /// <summary>
        /// Order matters: the converting flag is set first, then shared resources and XObject
        /// resources are prepared, then paragraphs are processed, so the handler sees a fully
        /// laid-out document.
        /// </summary>
        private void BeginConversion()
        {
            isConverting = true;
            EnsureSharedResources();
            ShareXObjectResources();
            this.ProcessParagraphs();
        }

        private void EndConversion()
        {
            isConverting = false;
        }

        /// <summary>
        /// Called at the start of public operations, so a disposed document fails with
        /// ObjectDisposedException instead of touching released state.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (disposed)
            {
                throw new System.ObjectDisposedException("document");
            }
        }
        #endregion
        #region Properties

        public bool HandleSignatureChange
        {
            get => handleSignatureChange;

            set
            {
                handleSignatureChange = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Throws when HandleSignatureChange is set and HasSignedField finds at least one signature
        /// field that carries a signature.
        /// </summary>
        private void ValidateSignatureState()
        {
            if (HandleSignatureChange && HasSignedField())
            {
                throw new PdfException("Document PdfDocument contains only loaded signed Sig dictionaries. Set the HandleSignatureChange property to True to modify the document.");
            }
        }

        /// <summary>
        /// Walks every widget in Form and returns true on the first SignatureField whose Signature
        /// is non-null. It returns false for an empty form or one with only unsigned signature
        /// fields.
        /// </summary>
        internal bool HasSignedField()
        {
            WidgetAnnotation widget = null;
            foreach (WidgetAnnotation item in Form)
            {
                widget = item;
                if (((object)widget) is SignatureField)
                {
                    if (null != (widget as SignatureField).Signature)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads non-PDF input into a document that has no pages yet. LoadFrom does not create a
        /// blank base page (createEmpty is false), and LoadFromStreamInternal opens its own nested
        /// operation inside this one.
        /// </summary>
        public void LoadFrom(string filename, LoadOptions options)
        {
            // Loading is only allowed into an empty document, so imported content is never
            // appended onto existing pages.
            if (Pages.Count != 0)
            {
                throw new PdfException("Method can be executed only on empty document.");
            }

            // The default format, PDFXML and PS are rejected here. For PS the message becomes
            // "LoadFormat.PS is not supported by this method.". These formats can still reach
            // LoadFromStreamInternal through LoadFromStream.
            if (options.LoadFormat == default(LoadFormat) || options.LoadFormat == LoadFormat.PDFXML || options.LoadFormat == LoadFormat.PS)
            {
                string message = "LoadFormat.{0} is not supported by this method.";
                LoadFormat format = options.LoadFormat;
                throw new PdfException(string.Format(message, format.ToString()));
            }

            BeginOperation();
            // Load flags are applied after BeginOperation and before reading, so importers see the
            // conversion flags from these options.
            ApplyLoadFlags(options);
            try
            {
                if (File.Exists(filename))
                {
                    // The file is opened read-only, and the using block disposes it after loading,
                    // whether the import succeeds or throws.
                    var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    using (var inputStream = (Stream)fileStream)
                        LoadFromStreamInternal(inputStream, options, false);
                }
                else
                    throw new FileNotFoundException(string.Format("File {0} does not exist.", filename), filename);
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Dispatches on options.LoadFormat. The first switch handles formats converted to a PDF
        /// stream and opened with OpenStream, and these never build a blank base document. Every
        /// other format falls to the default branch, which optionally creates a one-page base and
        /// imports straight into this document. When createEmpty is false, the importer works on
        /// the document as it already is.
        /// </summary>
        private void LoadFromStreamInternal(Stream input, LoadOptions options, bool createEmpty)
        {
            LoadFormat format;
            Stream ownedStream;
            BeginOperation();
            // Set before any importer runs, so font embedding during import follows this option.
            DisableFontLicenseVerifications = options.DisableFontLicenseVerifications;
            try
            {
                loadedFromStream = true;
                // A null input is accepted only for TEX; every other format throws before the
                // switch.
                if (input == null && options.LoadFormat != LoadFormat.TEX)
                {
                    throw new PdfException("Input stream cannot be empty.");
                }

                format = options.LoadFormat;
                switch (format)
                {
                    case LoadFormat.CGM:
                        // The options object is cast to the format's options type. A mismatched
                        // type throws InvalidCastException here.
                        var cgmOptions = (CgmLoadOptions)(object)options;
                        // With UseProducer the CGM data is rendered to an in-memory PDF and
                        // opened. Otherwise PageInfo is set from the requested size and the
                        // importer draws into this document.
                        if (cgmOptions.UseProducer)
                        {
                            var producedStream = new MemoryStream();
                            var importOptions = new CgmImportOptions();
                            var requestedSize = cgmOptions.PageSize;
                            // An empty requested size leaves the import options at their default
                            // page size.
                            if (!requestedSize.IsEmpty)
                            {
                                importOptions.PageSize = cgmOptions.PageSize;
                            }

                            Facades.PdfProducer.Produce(input, importOptions, producedStream);
                            OpenStream(producedStream, null, null);
                        }
                        else
                        {
                            if (createEmpty)
                                InitializeEmptyDocument();
                            PageInfo.Height = cgmOptions.PageSize.Height;
                            PageInfo.Width = cgmOptions.PageSize.Width;
                            CgmImporter.Import(input, this, cgmOptions);
                        }

                        return;
                    case LoadFormat.EPUB:
                        var epubOptions = (EpubLoadOptions)(object)options;
                        // Page size and all four margins are copied into PageInfo before
                        // conversion, so the EPUB converter lays out content on these dimensions.
                        PageInfo.Height = epubOptions.PageSize.Height;
                        PageInfo.Width = epubOptions.PageSize.Width;
                        PageInfo.Margin.Bottom = epubOptions.Margin.Bottom;
                        PageInfo.Margin.Left = epubOptions.Margin.Left;
                        PageInfo.Margin.Right = epubOptions.Margin.Right;
                        PageInfo.Margin.Top = epubOptions.Margin.Top;
                        OpenStream(EpubConverter.ConvertToPdfStream(input, epubOptions), null, null);
                        return;
                    case LoadFormat.PDFXML:
                        MemoryStream pdfXmlStream = new MemoryStream();
                        PdfXmlConverter.Convert(input, pdfXmlStream, (object)options as PdfXmlLoadOptions);
                        OpenStream(pdfXmlStream, null, null);
                        return;
                    case LoadFormat.PS:
                        var psOptions = (PsLoadOptions)(object)options;
                        OpenStream(PsConverter.LoadPsAsStream(this, input, psOptions), null, null);
                        return;
                    case LoadFormat.DJVU:
                        var djvuStream = DjvuConverter.ConvertToPdfStream(input, (DjvuLoadOptions)(object)options);
                        OpenStream(djvuStream, null, null);
                        return;
                    case LoadFormat.CDR:
                        var cdrStream = CdrConverter.ConvertToPdfStream(input, (CdrLoadOptions)(object)options);
                        OpenStream(cdrStream, null, null);
                        return;
                    default:
                        // Formats in this branch import into the existing document, so the blank
                        // one-page base is created first when createEmpty is set.
                        if (createEmpty)
                            InitializeEmptyDocument();
                        format = options.LoadFormat;
                        switch (format)
                        {
                            case LoadFormat.MHT:
                                var mhtOptions = (MhtLoadOptions)(object)options;
                                // PageInfo is replaced by a clone, so later changes to the
                                // options' PageInfo do not affect this document.
                                PageInfo = (PageInfo)mhtOptions.PageInfo.Clone();
                                // The MHT import disposes the input stream in finally, so the
                                // caller's stream is closed after this call even on failure. The
                                // HTML case below does the same; the other cases leave the stream
                                // open.
                                ownedStream = input;
                                try
                                {
                                    MhtImporter.Import(input, this, mhtOptions);
                                    return;
                                }
                                finally
                                {
                                    if (ownedStream != null)
                                    {
                                        ((IDisposable)ownedStream).Dispose();
                                    }
                                }
                            case LoadFormat.MD:
                            case LoadFormat.TXT:
                                TextImporter.Import(input, this, options);
                                return;
                            case LoadFormat.HTML:
                                var htmlOptions = (HtmlLoadOptions)(object)options;
                                PageInfo = (PageInfo)htmlOptions.PageInfo.Clone();
                                ownedStream = input;
                                try
                                {
                                    HtmlImporter.Import(input, this, htmlOptions);
                                    return;
                                }
                                finally
                                {
                                    if (ownedStream != null)
                                    {
                                        ((IDisposable)ownedStream).Dispose();
                                    }
                                }
                            case LoadFormat.PCL:
                                var pclOptions = (PclLoadOptions)(object)options;
                                PclImporter.Import(input, this, pclOptions);
                                return;
                            case LoadFormat.XSLFO:
                                var xslFoOptions = (options as XslFoLoadOptions);
                                XslFoImporter.Import(this, input, xslFoOptions);
                                return;
                            case LoadFormat.TEX:
                                TexImporter.Import(input, this, options as TeXLoadOptions);
                                return;
                            case LoadFormat.SVG:
                                var svgOptions = (SvgLoadOptions)(object)options;
                                SvgWriter.ReadSvg(input, this, svgOptions);
                                return;
                            case LoadFormat.XPS:
                                // The last argument is true only when the document has a non-empty
                                // file name.
                                XpsImporter.Import(input, this, options as XpsLoadOptions, !string.IsNullOrEmpty(fileName));
                                return;
                            case LoadFormat.GARMENIX:
                                GarmenixImporter.Import(input, this, options as GarmenixLoadOptions);
                                return;
                            case LoadFormat.OFD:
                                var ofdOptions = options as OfdLoadOptions;
                                OfdImporter.Import(this, input, ofdOptions);
                                return;
                            // Any format not matched in either switch ends here with an exception.
                            default:
                                throw new PdfException("Unexpected file type");
                        }
                }
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// Stream entry point. Unlike LoadFrom, it always requests the blank base page for formats
        /// that import directly.
        /// </summary>
        internal void LoadFromStream(Stream input, LoadOptions options)
        {
            LoadFromStreamInternal(input, options, true);
        }

        /// <summary>
        /// Builds a one-page PDF 1.7 document in memory, saves it and reopens it as this document.
        /// This gives importers a real page tree to add content to.
        /// </summary>
        private void InitializeEmptyDocument()
        {
            IDocumentSession session = DocumentFactory.CreateSession(PdfVersion.v_1_7, "Aspose.Page", "Aspose.Page", "Aspose.Page");
            session.GetPages().AddPages(1);
            MemoryStream output = new MemoryStream();
            session.Save(output, new PdfSaveOptions());
            OpenStream(output, null, null);
        }

        /// <summary>
        /// Copies the caller's internal flags. If DefaultLoadOptions is among them, the XOR removes
        /// just that bit; for example, Conversion|DefaultLoadOptions becomes Conversion.
        /// </summary>
        private void ApplyLoadFlags(LoadOptions options)
        {
            conversionFlags = options.InternalFlags;
            if (ConversionFlagsHelper.IsDefaultLoadOptionsSet(conversionFlags))
            {
                conversionFlags ^= ConversionFlags.DefaultLoadOptions;
            }
        }

        internal ConversionFlags GetConversionFlags()
        {
            return conversionFlags;
        }

        /// <summary>
        /// Conversion is always set. PdfOutput is added only for PdfSaveOptions, and
        /// CompatibleOptions only when both option objects pass IsCompatible. For example,
        /// compatible load options with PdfSaveOptions give Conversion|PdfOutput|CompatibleOptions.
        /// </summary>
        private static ConversionFlags BuildConversionFlags(LoadOptions loadOptions, SaveOptions saveOptions)
        {
            ConversionFlags flags = ConversionFlags.Conversion;
            if (saveOptions is PdfSaveOptions)
            {
                flags |= ConversionFlags.PdfOutput;
            }

            if (ConversionFlagsHelper.IsCompatible(loadOptions) && ConversionFlagsHelper.IsCompatible(saveOptions))
            {
                flags |= ConversionFlags.CompatibleOptions;
            }

            return flags;
        }

        /// <summary>
        /// Converts a file to a file. Null saveOptions means PDF output. The built flags are stored
        /// in loadOptions only while the document is constructed and saved, and the finally block
        /// restores the caller's original flags.
        /// </summary>
        public static void Convert(string srcFileName, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            saveOptions = saveOptions ?? new PdfSaveOptions();
            ConversionFlags previousFlags = ConversionFlags.None;
            if (loadOptions != null)
            {
                previousFlags = loadOptions.InternalFlags;
            }

            ConversionFlags flags = BuildConversionFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.InternalFlags = flags;
            }

            try
            {
                // The using block disposes the temporary document after saving, including when
                // Save throws.
                using (Document document = (loadOptions == null) ? new Document(srcFileName) : new Document(srcFileName, loadOptions))
                {
                    // Without load options there is nowhere to pass the flags, so they are written
                    // onto the document after construction, with DefaultLoadOptions added to mark
                    // that default loading was used.
                    if (loadOptions == null)
                    {
                        document.conversionFlags = (flags | ConversionFlags.DefaultLoadOptions);
                    }

                    document.Save(dstFileName, saveOptions);
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.InternalFlags = previousFlags;
                }
            }
        }

        /// <summary>
        /// Stream-to-file variant of the same flag handling: save, restore, and defaults when
        /// loadOptions is null.
        /// </summary>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, string dstFileName, SaveOptions saveOptions)
        {
            saveOptions = saveOptions ?? new PdfSaveOptions();
            ConversionFlags previousFlags = ConversionFlags.None;
            if (loadOptions != null)
            {
                previousFlags = loadOptions.InternalFlags;
            }

            ConversionFlags flags = BuildConversionFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.InternalFlags = flags;
            }

            try
            {
                using (Document document = (loadOptions == null) ? new Document(srcStream) : new Document(srcStream, loadOptions))
                {
                    if (loadOptions == null)
                    {
                        document.conversionFlags = (flags | ConversionFlags.DefaultLoadOptions);
                    }

                    document.Save(dstFileName, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.InternalFlags = previousFlags;
                }
            }
        }

        /// <summary>
        /// File-to-stream variant. dstStream is written by Save but not closed here; it stays with
        /// the caller.
        /// </summary>
        public static void Convert(string srcFileName, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            saveOptions = saveOptions ?? new PdfSaveOptions();
            ConversionFlags previousFlags = ConversionFlags.None;
            if (loadOptions != null)
            {
                previousFlags = loadOptions.InternalFlags;
            }

            ConversionFlags flags = BuildConversionFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.InternalFlags = flags;
            }

            try
            {
                using (Document document = (loadOptions == null) ? new Document(srcFileName) : new Document(srcFileName, loadOptions))
                {
                    if (loadOptions == null)
                    {
                        document.conversionFlags = (flags | ConversionFlags.DefaultLoadOptions);
                    }

                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.InternalFlags = previousFlags;
                }
            }
        }

        /// <summary>
        /// Stream-to-stream variant. Neither stream is closed by this method, and
        /// loadOptions.InternalFlags is restored in finally.
        /// </summary>
        public static void Convert(Stream srcStream, LoadOptions loadOptions, Stream dstStream, SaveOptions saveOptions)
        {
            saveOptions = saveOptions ?? new PdfSaveOptions();
            ConversionFlags previousFlags = ConversionFlags.None;
            if (loadOptions != null)
            {
                previousFlags = loadOptions.InternalFlags;
            }

            ConversionFlags flags = BuildConversionFlags(loadOptions, saveOptions);
            if (loadOptions != null)
            {
                loadOptions.InternalFlags = flags;
            }

            try
            {
                using (Document document = (loadOptions == null) ? new Document(srcStream) : new Document(srcStream, loadOptions))
                {
                    if (loadOptions == null)
                    {
                        document.conversionFlags = (flags | ConversionFlags.DefaultLoadOptions);
                    }

                    document.Save(dstStream, saveOptions ?? new PdfSaveOptions());
                }
            }
            finally
            {
                if (loadOptions != null)
                {
                    loadOptions.InternalFlags = previousFlags;
                }
            }
        }

        /// <summary>
        /// Rewrites the page's Annots array in place. It stops quietly if the page object, its
        /// dictionary, the Annots key or the array is missing.
        /// </summary>
        private void WrapWidgetAnnotations(Page page)
        {
            IPdfObject pageObject = page.PageObject;
            if (pageObject == null)
            {
                return;
            }

            IDictionaryNode pageDictionary = pageObject.GetParent();
            if (pageDictionary == null)
            {
                return;
            }

            if (!pageDictionary.ContainsKey("Annots"))
            {
                return;
            }

            IObjectList annotations = pageDictionary["Annots"].GetRect();
            if (annotations == null)
            {
                return;
            }

            for (int i = 0; i < annotations.GetCount(); i++)
            {
                IPdfObject annotation = annotations[i];
                // Entries for which GetDefaultColorSpace returns null are replaced, when they
                // carry an xref table, by an indirect reference with a freshly allocated object
                // number and generation 0 that wraps the original object.
                if (annotation.GetDefaultColorSpace() == null)
                {
                    var nodeInfo = annotation as INodeInfo;
                    if (nodeInfo != null && nodeInfo.XrefTable() != null)
                    {
                        annotation = new PdfIndirectReference(nodeInfo, nodeInfo.XrefTable().AllocateObjectNumber(), 0, annotation);
                        annotations[i] = annotation;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the field by its full dotted name and runs its format JavaScript first, then
        /// its lost-focus JavaScript. Each runs only when that action is a JavascriptAction.
        /// </summary>
        private void RunFieldJavascript(string fieldName)
        {
            Field field = Form[fieldName] as Field;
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
        /// Walks a field tree recursively, building each node's full name from its parent's name.
        /// For example, a parent "address" with T "city" gives "address.city". When a node has no
        /// T, its kids receive a null parent name and are named without a prefix.
        /// </summary>
        private void RunFieldActions(string parentName, IDictionaryNode fieldDictionary)
        {
            if (fieldDictionary == null)
            {
                return;
            }

            string text = null;
            if (fieldDictionary.ContainsKey("T"))
            {
                if (fieldDictionary["T"].AsStringObject() != null)
                {
                    text = fieldDictionary["T"].AsStringObject().GetValue();
                }
            }

            if (text != null && parentName != null)
            {
                text = parentName + "." + text;
            }

            // Scripts run only for named nodes whose P entry resolves to a dictionary containing
            // T.
            if (text != null && fieldDictionary.ContainsKey("P") && fieldDictionary["P"].GetParent() != null && fieldDictionary["P"].GetParent().ContainsKey("T"))
            {
                RunFieldJavascript(text);
            }

            if (fieldDictionary.ContainsKey("Kids") && fieldDictionary["Kids"].GetRect() != null)
            {
                foreach (IPdfObject item in fieldDictionary["Kids"].GetRect())
                {
                    RunFieldActions(text, item.GetParent());
                }
            }
        }

        /// <summary>
        /// Starts from the catalog's AA dictionary and its DP array, returning early when any link
        /// is missing. Each DP entry is passed as a root to RunFieldActions with no parent name.
        /// </summary>
        private void RunDocumentActions()
        {
            if (!coreDocument.GetRoot().GetParent().ContainsKey("AA"))
            {
                return;
            }

            var actions = coreDocument.GetRoot().GetParent()["AA"].GetParent();
            if (actions == null)
            {
                return;
            }

            if (!actions.ContainsKey("DP"))
            {
                return;
            }

            var fields = actions["DP"].GetRect();
            if (fields == null)
            {
                return;
            }

            foreach (IPdfObject field in fields)
            {
                RunFieldActions(null, field.GetParent());
            }
        }

        public void Flatten()
        {
            Flatten(new Form.FlattenSettings());
        }

        /// <summary>
        /// Non-Field widgets are skipped. For each Field, RefreshWidgetAppearances is called with
        /// the field first, and then its own appearance is regenerated.
        /// </summary>
        private void RefreshWidgetAppearances(IEnumerable<WidgetAnnotation> widgets)
        {
            WidgetAnnotation widget = null;
            foreach (var item in widgets)
            {
                widget = item;
                if (!(((object)widget) is Field))
                {
                    continue;
                }

                var field = widget as Field;
                RefreshWidgetAppearances(field);
                field.UpdateAppearance();
            }
        }

        /// <summary>
        /// Pages and annotations are indexed from 1, and null entries from the IfExists getters are
        /// skipped. Redaction annotations are collected before Redact is called, so redacting
        /// cannot disturb the index walk over page.Annotations.
        /// </summary>
        private void ApplyRedactions()
        {
            for (int i = 1; i <= Pages.Count; i++)
            {
                Page page = Pages.GetPageIfExists(i);
                if (page != null)
                {
                    List<RedactionAnnotation> list = new List<RedactionAnnotation>();
                    for (int j = 1; j <= page.Annotations.Count; j++)
                    {
                        Annotation annotation = page.Annotations.GetAnnotationIfExists(j);
                        if (annotation is RedactionAnnotation)
                        {
                            list.Add(annotation as RedactionAnnotation);
                        }
                    }

                    foreach (RedactionAnnotation item in list)
                    {
                        item.Redact();
                    }
                }
            }
        }

        /// <summary>
        /// Steps run in a fixed order, each switched by the settings: document actions, appearance
        /// updates, redactions, button removal, and dynamic XFA flattening. FinalizeFlattening
        /// always runs last, inside one operation whose EndOperation is in finally.
        /// </summary>
        public void Flatten(Form.FlattenSettings flattenSettings)
        {
            BeginOperation();
            try
            {
                ThrowIfDisposed();
                if (flattenSettings.CallEvents)
                {
                    RunDocumentActions();
                }

                if (flattenSettings.UpdateAppearances)
                {
                    // Appearances are regenerated before flattening, so the flattened content
                    // shows current field values.
                    RefreshWidgetAppearances(Form);
                }

                if (flattenSettings.ApplyRedactions)
                {
                    ApplyRedactions();
                }

                if (flattenSettings.HideButtons)
                {
                    // Buttons are gathered into a list first and then deleted, because Form.Delete
                    // would change the collection that is being enumerated.
                    var toTheClear = new List<Field>();
                    foreach (WidgetAnnotation formField in Form)
                    {
                        if (formField is ButtonField)
                        {
                            toTheClear.Add(formField as Field);
                        }
                    }

                    foreach (var item in toTheClear)
                    {
                        Form.Delete(item);
                    }
                }

                // Only dynamic XFA is flattened here. Static XFA forms skip this step.
                if (Form.XFA != null && !Form.XFA.IsStatic())
                {
                    Form.FlattenXfa(flattenSettings);
                }

                FinalizeFlattening();
            }
            finally
            {
                EndOperation();
            }
        }

        /// <summary>
        /// For each page it wraps widget annotations, flattens them and drops unused resources.
        /// Then the flattened fields are removed from the form. If the catalog has an AA
        /// dictionary, its DP entry is replaced with a change record built from the root.
        /// </summary>
        internal void FinalizeFlattening()
        {
            Page page = null;
            ThrowIfDisposed();
            // GetPagesSnapshot may repair the document first when a page cannot be read, and null
            // pages are skipped.
            foreach (var item in GetPagesSnapshot())
            {
                page = item;
                if (page == null)
                {
                    continue;
                }

                WrapWidgetAnnotations(page);
                page.FlattenWidgets(false);
                page.Resources.ReleaseUnused();
            }

            Form.RemoveFlattenedFields();
            if (coreDocument.GetRoot().GetParent().ContainsKey("AA"))
            {
                var actions = coreDocument.GetRoot().GetParent()["AA"].GetParent();
                if (actions != null)
                {
                    actions.SetItem("DP", new AnnotationChangeRecord((INodeInfo)coreDocument.GetRoot()));
                }
            }
        }

        /// <summary>
        /// Returns a list copy of Pages when every page enumerates as non-null. On the first null
        /// page it clears the list, calls Repair, and returns the live Pages collection instead of
        /// a copy.
        /// </summary>
        private IEnumerable<Page> GetPagesSnapshot()
        {
            IList<Page> list = new List<Page>();
            IEnumerable<Page> enumerable = list;
            bool flag = true;
            foreach (Page page in Pages)
            {
                if (page == null)
                {
                    flag = false;
                    break;
                }

                list.Add(page);
            }

            if (!flag)
            {
                list.Clear();
                Repair(null);
                enumerable = Pages;
            }

            return enumerable;
        }

        /// <summary>
        /// Fields are copied to a list before flattening, because Field.Flatten may change
        /// Form.Fields while it is being enumerated.
        /// </summary>
        internal void FlattenFields()
        {
            ThrowIfDisposed();
            var listTobeFlatten = new List<Field>();
            var fields = Form.Fields;
            foreach (Field item in fields)
            {
                listTobeFlatten.Add(item);
            }

            foreach (var field in listTobeFlatten)
            {
                field.Flatten();
            }
        }

        /// <summary>
        /// Works in two passes. The first pass goes page by page: it scans color usage and collects
        /// the object numbers the scanner reports as modified, flattens transparent content, strips
        /// transparency from the page resources and flattens see-through markup annotations. The
        /// second pass walks the xref table, removes the collected objects and strips transparency
        /// from axial/radial-style shading patterns.
        /// </summary>
        public void FlattenTransparency()
        {
            BeginOperation();
            try
            {
                ThrowIfDisposed();
                var pageArr = GetPagesSnapshot();
                var setOfModified = new HashSet<int>();
                foreach (Page pageObj in pageArr)
                {
                    // Each page gets a fresh modified-object set. Its numbers are merged into
                    // setOfModified, so the object numbers from every page are known before the
                    // xref pass.
                    var colorUsageScanner = new ColorUsageScanner(pageObj, new TransparencyNotifier());
                    colorUsageScanner.SetModifiedObjects(new HashSet<int>());
                    colorUsageScanner.Scan();
                    foreach (int num in colorUsageScanner.GetModifiedObjects())
                    {
                        setOfModified.Add(num);
                    }

                    pageObj.FlattenTransparentContent();
                    RemoveTransparency(pageObj.Resources.GetResourceNode());
                    // Counts down from the last annotation, so if flattening removes an
                    // annotation, the indexes still to be visited stay valid.
                    for (int i = pageObj.Annotations.Count; i >= 1; i--)
                    {
                        // Only markup annotations whose opacity differs from 1.0, as judged by
                        // AreEqual, are flattened; fully opaque ones stay as annotations.
                        if (pageObj.Annotations[i] is MarkupAnnotation markupAnnotation && !AnnotationFactory.AreEqual(markupAnnotation.Opacity, 1.0))
                        {
                            markupAnnotation.Flatten();
                        }
                    }
                }

                foreach (ObjectEntry entry in coreDocument.GetRoot().XrefTable().GetEntries())
                {
                    // Objects reported as modified by any page scan are removed from the xref
                    // table and not examined further.
                    if (setOfModified.Contains(entry.GetObjectNumber()))
                    {
                        coreDocument.GetRoot().XrefTable().Remove(entry);
                        continue;
                    }

                    IDictionaryNode dictionary = coreDocument.GetRoot().XrefTable().GetObject(entry)?.GetParent();
                    if (dictionary == null)
                    {
                        continue;
                    }

                    // Matches Pattern dictionaries with PatternType 2 that have a Shading entry.
                    // Their shading loses its transparency, and the pattern's ColorSpace key is
                    // removed.
                    if (dictionary.ContainsKey("Type") && dictionary["Type"].ToString() == "Pattern" && dictionary.ContainsKey("PatternType") && dictionary["PatternType"].ToString() == "2" && dictionary.ContainsKey("Shading"))
                    {
                        IDictionaryNode shading = dictionary["Shading"].GetParent();
                        if (shading != null)
                        {
                            RemoveTransparency(new ShadingResource(shading));
                            dictionary.RemoveKey("ColorSpace");
                        }
                    }
                }
            }
            finally
            {
                EndOperation();
            }
        }
        #endregion
    }
}
