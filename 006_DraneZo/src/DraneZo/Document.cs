using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Multithreading;
using DraneZo.Security;
using Font = DraneZo.Text.Font;
using RectangleF = System.Drawing.RectangleF;

namespace DraneZo
{
    /// <summary>
    /// Represents any PDF document which is presented with Pages and
    /// have as minimum a root object with additional
    /// <see cref="Pages">pages</see>, <see cref="Info">info</see> objects etc.
    /// </summary>
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        /// <summary>
        /// Remove PDF/A compliance plugin, which set before PDF saving.
        /// </summary>
        public void RemovePdfaCompliance()
        {
            hfnt(MessageLookup.GetString(1581158342), MessageLookup.GetString(1580465573));
            hfnt(MessageLookup.GetString(1581158342), MessageLookup.GetString(1581158375));
            hfnt(MessageLookup.GetString(1581158342), MessageLookup.GetString(1581158357));
        }

        /// <summary>
        /// Remove PDF/UA compliance plugin, which set before PDF saving.
        /// </summary>
        public void RemovePdfUaCompliance()
        {
            // Nothing changes when __nab203143249edcec4f15023d() returns null.
            if (this.rawDocument.GetForms().__nab203143249edcec4f15023d() != null)
            {
                this.rawDocument.GetForms().__nab203143249edcec4f15023d().bgeh(MessageLookup.GetString(1581158192), MessageLookup.GetString(1580465573));
                this.rawDocument.GetForms().__nab203143249edcec4f15023d().bgeh(MessageLookup.GetString(1581158192), MessageLookup.GetString(1581158375));
                this.rawDocument.GetForms().__nab203143249edcec4f15023d().bgeh(MessageLookup.GetString(1581158192), MessageLookup.GetString(1581158393));
            }
        }

        /// <summary>
        /// The page tree is rebuilt once, after all pages have been processed.
        /// </summary>
        private static void EmbedAllPageFonts(PageCollection pages)
        {
            foreach (Page page in pages)
            {
                EmbedPageFonts(page);
            }
            RebuildPageTree(pages);
        }

        /// <summary>
        /// Only pages with resources and a font collection are examined. Text is re-bound to an
        /// embedded font only if a restricted subset font is found.
        /// </summary>
        private static void EmbedPageFonts(Page page)
        {
            if (page == null
                || page.Resources == null
                || page.Resources.Fonts == null)
            {
                return;
            }

            FontResource fontResource;
            var hasUnknownFonts = false;
            foreach (Font currentFont in page.Resources.Fonts)
            {
                if (currentFont.GetFontResource() == null)
                {
                    continue;
                }

                FontResource currentResource = currentFont.GetFontResource() as FontResource;
                // A page font counts when it is vertical or __n4af14cada2af18c4597b9268() is true,
                // and it is also a subset whose license flag is false. The first such font ends
                // the page-font scan.
                if (currentResource.IsVerticalLayout()
                    || currentResource.__n4af14cada2af18c4597b9268())
                {
                    if (currentResource.IsSubset()
                        && !currentResource.GetLicenseAllowed())
                    {
                        hasUnknownFonts = true;
                        break;
                    }
                }
            }

            // Every form is scanned once, whatever the page fonts are.
            foreach (XForm innerForm in page.Resources.Forms)
            {
                if (innerForm.Resources == null || innerForm.Resources.Fonts == null)
                {
                    continue;
                }

                foreach (Font innerFont in innerForm.Resources.Fonts)
                {
                    FontResource innerResource = innerFont.GetFontResource() as FontResource;
                    // Inside forms, a font counts only if it is vertical, a subset and not
                    // licensed. The break leaves the current form's font loop only.
                    if (innerResource != null
                        && innerResource.IsVerticalLayout()
                        && innerResource.IsSubset()
                        && !innerResource.GetLicenseAllowed())
                    {
                        hasUnknownFonts = true;
                        break;
                    }
                }
            }
            if (!hasUnknownFonts)
            {
                return;
            }
            OperatorCollection contents = page.Contents;
            var textExtractor = new TextExtractor(page, page.Resources, (BaseOperatorCollection)contents);
            // Replacement needs existing contents with no pending update. Otherwise the page is
            // left as it is even when a restricted font was found.
            if (contents != null && !contents.HasPendingUpdate())
            {
                QueryState[] queryStates = textExtractor.SearchText(string.Empty, false);
                try
                {
                    // bxky() is always paired with bxkz() in the finally block, even if replacing
                    // a segment throws.
                    textExtractor.GetEngine().bxky();
                    foreach (QueryState queryState in queryStates)
                    {
                        foreach (TextSegment3 segment in queryState.Items)
                        {
                            fontResource = segment.GetGraphicsState().gdtx() as FontResource;
                            if (fontResource.IsVerticalLayout() || fontResource.__n4af14cada2af18c4597b9268())
                            {
                                if (fontResource.IsSubset() && !fontResource.GetLicenseAllowed())
                                {
                                    // Font metrics are used when present. Otherwise a font is
                                    // built from the substitution the resolver picks for this
                                    // resource.
                                    IDocumentNode3 fontContent = fontResource.GetMetrics() != null
                                        ? fontResource.GetMetrics()
                                        : PdfObjectFactory.docn(fontResource.__nc5825a50a02961b3892fcc36(), FontResolver8.GetSubstitutionForFont(fontResource).hlgb());

                                    // The segment keeps its subset and symbolic flags but is
                                    // marked as embedded.
                                    segment.blxa(fontContent, fontResource.IsSubset(), fontResource.IsSymbolic(), segment.GetCharacters().fvdt(), FontFlags3.Embedded, (IFontHost)fontResource, (Font)null);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    textExtractor.GetEngine().bxkz();
                }
            }
        }

        private void Initialize()
        {
            ResourceInitializer.InitializeSecondary();
            MemoryMonitor.GetInstance().SetLong(1L);
            (rawDocument.GetForms().__nbf4de1c10f1baece75e16c6f() as XrefTable).SetDocument(this);

            pageCollection = new PageCollection(this);
            objectCollection = new Collection(this);
            outlineCollection = new OutlineCollection(this);
            documentActions = new DocumentActionCollection(this);
            acroForm = new Form(this);
            infoEntries = new DocumentInfo(this);
            hfle = new DestinationCollection(this);
            isInitialized = false;
            BaseParagraph.hewe(false);
            EmbedStandardFonts = false;
            catalogHandle = hfny();
            viewerPreferenceState = new Document.FontSettingsAdapter();
            resourceManager = new RegistryCache();
            // Each initialization gives the document a new identifier, including when it is
            // reopened.
            documentGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Collects a target area for every internal link that resolves to an explicit XYZ or FitR
        /// destination. The areas are grouped by the destination's page number.
        /// </summary>
        internal void ApplyExistingDestinations(UnifiedSaveOptions saveOptions)
        {
            IPageSetOptions pageSetOptions = saveOptions as IPageSetOptions;
            // The list is copied, so later changes to the options do not affect this pass.
            List<int> explicitPageList =
                pageSetOptions != null && pageSetOptions.ExplicitListOfSavedPages != null
                    ? new List<int>(pageSetOptions.ExplicitListOfSavedPages)
                    : null;

            DestinationCollection lazyDestinationCollection = null;
            int pageNumber = 1;
            // pageNumber also advances for null pages, so it always matches the 1-based position
            // in pageCollection and can be compared with the explicit list.
            foreach (Page page in pageCollection)
            {
                if (page == null)
                {
                    pageNumber++;
                    continue;
                }

                foreach (Annotation annotation in page.Annotations)
                {
                    if (!(annotation is LinkAnnotation))
                    {
                        continue;
                    }

                    var linkAnnotation = (LinkAnnotation)annotation;
                    var linkDestination = linkAnnotation.Destination;
                    var linkAction = linkAnnotation.Action;

                    // On pages excluded from the save, only named destinations are skipped.
                    // Explicit destinations on those pages are still recorded.
                    if (explicitPageList != null && !explicitPageList.Contains(pageNumber))
                    {
                        if ((linkAction is GoToAction && ((GoToAction)linkAction).Destination is NamedDestination)
                            ||
                            (linkAction == null && (linkDestination is NamedDestination)))
                        {
                            continue;
                        }
                    }

                    // A link's own destination is used only when it has no action. When a
                    // GoToAction is present, its destination wins.
                    if (linkAction == null && linkDestination is XYZExplicitDestination)
                    {
                        var explicitDestination = linkDestination as XYZExplicitDestination;
                        ProcessXYZExplicitDestination(explicitDestination);
                    }
                    else if (linkAction is GoToAction && ((GoToAction) linkAction).Destination is XYZExplicitDestination)
                    {
                        var explicitDestination = (XYZExplicitDestination) ((GoToAction) linkAction).Destination;
                        ProcessXYZExplicitDestination(explicitDestination);
                    }
                    else if (linkAction is GoToAction && ((GoToAction) linkAction).Destination is FitRExplicitDestination)
                    {
                        var explicitDestination = (FitRExplicitDestination)((GoToAction)linkAction).Destination;
                        ProcessFitRExplicitDestination(explicitDestination);
                    }
                    else
                    {
                        XYZExplicitDestination explicitDestination;
                        if (linkAction is GoToAction && ((GoToAction) linkAction).Destination is NamedDestination)
                        {
                            // The named destination collection is built only on the first named
                            // link and then reused for all later pages.
                            if (lazyDestinationCollection == null)
                            {
                                lazyDestinationCollection = new DestinationCollection(this);
                            }

                            var namedDestination = ((GoToAction) linkAction).Destination as NamedDestination;
                            // A name that does not resolve, or resolves to anything other than an
                            // XYZ destination, is ignored without error.
                            explicitDestination =
                                lazyDestinationCollection.GetExplicitDestination(namedDestination.Name, true) as
                                    XYZExplicitDestination;
                            if (explicitDestination != null)
                            {
                                ProcessXYZExplicitDestination(explicitDestination);
                            }
                        }
                        else if (linkAction == null && linkDestination is NamedDestination)
                        {
                            if (lazyDestinationCollection == null)
                            {
                                lazyDestinationCollection = new DestinationCollection(this);
                            }

                            explicitDestination =
                                lazyDestinationCollection.GetExplicitDestination(
                                    ((NamedDestination) linkDestination).Name, true) as XYZExplicitDestination;
                            if (explicitDestination != null)
                            {
                                ProcessXYZExplicitDestination(explicitDestination);
                            }
                        }
                    }
                }
                pageNumber++;
            }
        }

        /// <summary>
        /// Records a 10 by 10 area at the destination's Left/Top, keyed by its page number. A
        /// rectangle equal to one already stored for that page is not added again.
        /// </summary>
        private void ProcessXYZExplicitDestination(XYZExplicitDestination explicitDestination)
        {
            List<RectangleF> areaCounter;
            if (!destinationRects.TryGetValue(explicitDestination.PageNumber, out areaCounter))
            {
                destinationRects.Add(explicitDestination.PageNumber, new List<RectangleF>());
                areaCounter = destinationRects[explicitDestination.PageNumber];
            }

            var rect = new RectangleF((float)explicitDestination.Left, (float)explicitDestination.Top, 10f, 10f);
            if (!areaCounter.Contains(rect))
            {
                areaCounter.Add(rect);
            }
        }

        /// <summary>
        /// Uses the same Left/Top origin and fixed 10 by 10 size as the XYZ case, with the same
        /// per-page duplicate check.
        /// </summary>
        private void ProcessFitRExplicitDestination(FitRExplicitDestination explicitDestination)
        {
            List<RectangleF> areaCounter;
            if (!destinationRects.TryGetValue(explicitDestination.PageNumber, out areaCounter))
            {
                destinationRects.Add(explicitDestination.PageNumber, new List<RectangleF>());
                areaCounter = destinationRects[explicitDestination.PageNumber];
            }

            var rect = new RectangleF((float)explicitDestination.Left, (float)explicitDestination.Top, 10f, 10f);
            if (!areaCounter.Contains(rect))
            {
                areaCounter.Add(rect);
            }
        }

        private void Initialize(Stream stream, string password, ICustomSecurityHandler customSecurityHandler, CertificateEncryptionOptions securityOptions)
        {
            encryptionPassword = password;
            hfmv(customSecurityHandler);
            encryptionOptions = securityOptions;

            long origPosition = 0;
            if (stream.CanSeek)
            {
                origPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
            }
            else
            {
                // A non-seekable stream is copied into memory, so origPosition stays 0 and the
                // later seek rewinds the copy. The caller's own stream is read to its end and is
                // not repositioned.
                ConvertNonSeekableStream(ref stream);
            }
            // A password takes precedence over certificate options when both are given. With
            // neither, the document is opened without decryption input.
            if (password != null)
            {
                rawDocument = new SecuredPdfDocument(stream, password, customSecurityHandler);
            }
            else if (securityOptions != null)
            {
                rawDocument = new SecuredPdfDocument(stream, securityOptions);
            }
            else
            {
                rawDocument = new SecuredPdfDocument(stream);
            }
            // Puts a seekable caller stream back where it was before opening, because the raw
            // document reads from offset 0.
            stream.Seek(origPosition, SeekOrigin.Begin);

            Initialize();
        }

        /// <summary>
        /// The whole remaining content of the source is buffered, so memory use grows with the
        /// stream length. The copy is rewound to 0 so the raw document reads from the start.
        /// </summary>
        private void ConvertNonSeekableStream(ref Stream stream)
        {
            MemoryStream newStream = new MemoryStream();
            CommonHelpers.CopyStream(stream, newStream);
            stream = newStream;
            stream.Seek(0, SeekOrigin.Begin);
        }

        private void Initialize(string fileName, string password, ICustomSecurityHandler customSecurityHandler, CertificateEncryptionOptions securityOptions)
        {
            // A null or empty file name is rejected before any security handler or options are
            // stored.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(MessageLookup.GetString(1581158386), MessageLookup.GetString(1581158314));
            }
            // The field named password holds the full path of the opened file, and FileName
            // returns it. A relative name is resolved against the current directory at this
            // moment.
            this.password = System.IO.Path.GetFullPath(fileName);

            hfmv(customSecurityHandler);
            encryptionOptions = securityOptions;

            if (password != null)
            {
                rawDocument = new SecuredPdfDocument(fileName, password, customSecurityHandler);
            }
            else if (securityOptions != null)
            {
                rawDocument = new SecuredPdfDocument(fileName, securityOptions);
            }
            else
            {
                rawDocument = new SecuredPdfDocument(fileName);
            }
            Initialize();
        }

        /// <summary>
        /// With autoDisposeStream set, the raw document may close the stream while opening it. The
        /// ObjectDisposedException from restoring the position is then swallowed; without that flag
        /// it is rethrown.
        /// </summary>
        private void Initialize(Stream stream, string password, bool autoDisposeStream, ICustomSecurityHandler customSecurityHandler, CertificateEncryptionOptions securityOptions)
        {
            encryptionPassword = password;
            hfmv(customSecurityHandler);
            encryptionOptions = securityOptions;

            long origPosition = 0;
            if (stream.CanSeek)
            {
                origPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
            }
            else
            {
                ConvertNonSeekableStream(ref stream);
            }

            if (password != null)
            {
                rawDocument = new SecuredPdfDocument(stream, password, autoDisposeStream, customSecurityHandler);
            }
            else if (securityOptions != null)
            {
                rawDocument = new SecuredPdfDocument(stream, autoDisposeStream, securityOptions);
            }
            else
            {
                rawDocument = new SecuredPdfDocument(stream, autoDisposeStream);
            }

            try
            {
                stream.Seek(origPosition, SeekOrigin.Begin);
            }
            catch (System.ObjectDisposedException)
            {
                // Only a stream the raw document was allowed to dispose may be found closed here.
                // Any other disposal is a caller error and propagates.
                if (!autoDisposeStream)
                {
                    throw;
                }
            }
            Initialize();
        }

        internal void RemoveDuplicateMetadata(Metadata metadata)
        {
            // Only appends to metadataList.
            metadataList.Add(metadata);
        }

        internal static void SaveMetadata(SecuredPdfDocument source, Metadata metadata)
        {
            if (metadata != null)
            {
                // Nothing is written when the metadata is null or when hjji().bgeb() is not
                // positive. The second argument is true only for sources that are not encrypted.
                if (metadata.hjji().bgeb() > 0)
                {
                    source.GetForms().Paint(metadata.hjji(), !source.IsEncrypted());
                }
            }
        }

        /// <summary>
        /// Document title.
        /// </summary>
        /// <param name="title">new title to be set</param>
        public void SetTitle(string title)
        {
            // The title is written to both the XMP metadata and a second store, so both carry the
            // same value.
            XmpMetadataHelper.WriteXmpElement(title, this, null);
            XmpMetadataHelper.SetTitle(title, rawDocument.GetAnnotations().__n0cc8d59cfc24865b943fd857());
        }

        /// <summary>
        /// The collection of embedded files (attachments) of the document.
        /// </summary>
        /// 
        /// <example>
        /// <para>Adding a collection of embedded files to the PDF document.</para>
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     pdfDocument.Collection = new Collection();
        ///     pdfDocument.Collection.Add(@"d:\files\1.jpg");
        /// }
        /// </code>
        /// </example>
        /// 
        public Collection Collection
        {
            get
            {
                ThrowIfDisposed();

                // Returns null when GetTag() is null. Otherwise it returns the same instance that
                // EmbeddedFiles exposes.
                if (this.rawDocument.GetForms().GetTag() == null)
                {
                    return null;
                }
                return this.objectCollection;
            }
            set
            {
                ThrowIfDisposed();

                this.rawDocument.__ndeeeee728940f1b31b8838fa();
                // After this setter runs, the document always has at least one page.
                if (this.Pages.Count == 0)
                {
                    this.Pages.Add();
                }
            }
        }
        internal bool IsFullScreen()
        {
            return hfla;
        }

        internal bool IsVisible()
        {
            return hasFlagTwo;
        }

        internal void SetVisible(bool value)
        {
            hasFlagTwo = value;
        }

        /// <summary>
        /// Gets the PDF document Version. Defines a version header in PDF document.
        /// </summary>
        /// <example>
        /// <para>Reads PDF document  version. </para>
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document(params[0]))
        /// {
        ///     System.Console.WriteLine("PDF File Version:{0}", pdfDocument.Version);
        /// }
        /// </code>
        /// </example>
        ///
        public string Version
        {
            get
            {
                ThrowIfDisposed();
                // Uses the invariant culture so that the version text does not depend on the
                // current culture.
                return rawDocument.GetVersion().ToString(MessageLookup.GetString(1581157889), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// OpenAction property allows developer to set an action that is performed when the PDF document is initially opened. 
        /// For example, the developer can specify a page number and magnification level to which the document should 
        /// be displayed when it is initially opened
        /// </summary>
        /// <example>
        /// <para>Reads PDF document open action. </para>
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document(params[0]))
        /// {
        ///     System.Console.WriteLine("PDF File Open Action:{0}", pdfDocument.OpenAction);
        /// }
        /// </code>
        /// <para>Adding Open action to the PDF document.</para>
        /// <code lang="csharp">
        /// JavaScript actionToOpen = new JavaScript("this.pageNum=1");
        /// using (Document pdfDocument = new Document())
        /// {
        ///     pdfDocument.OpenAction = actionToOpen;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public IAppointment OpenAction
        {
            get
            {
                ThrowIfDisposed();
                // Returns null when the open action key is absent.
                if (!rawDocument.GetForms().__na9da9eac0c02df734c1add76().ContainsKey(MessageLookup.GetString(1580230594)))
                {
                    return null;
                }
                return DestinationConverter.ToAppointment(
                    (IStreamObject)rawDocument.GetForms().__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1580230594)].__na9da9eac0c02df734c1add76());
            }
            set
            {
                ThrowIfDisposed();
                // Assigning null clears the value through SetValue(null) instead of writing an
                // entry.
                if (value == null)
                {
                    rawDocument.GetForms().SetValue(null);
                    return;
                }
                IStreamObject action = DestinationConverter.ToDestination((DocumentContext)rawDocument.GetForms(), value);
                action.SetStyle(rawDocument.GetForms());
                // Children of the converted action get the style only when HasWav() is false.
                foreach (IStreamObject f in action.__na9da9eac0c02df734c1add76().__n7535d0428b4be4b2f722cfea())
                {
                    if (!f.HasWav())
                    {
                        f.SetStyle(rawDocument.GetForms());
                    }
                }
                rawDocument.GetForms().__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580230594), action);
            }
        }

        /// <summary>
        /// HideToolBar - defines whether hide tool bar, when document open in Viewer application.
        /// </summary>
        /// <example>
        /// <para>Adding open action to the hide PDF document’s viewer’s tool bar.</para>
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document(YOUR_DOCUMENT_DIRECTORY + "input.pdf"))
        /// {
        ///     pdfDocument.HideToolBar = true;
        ///     pdfDocument.Save(YOUR_DOCUMENT_DIRECTORY + "output.pdf"));
        /// }
        /// </code>
        /// </example>
        public bool HideToolBar
        {
            get
            {
                ThrowIfDisposed();
                // hfmx(false) may return null, in which case the getter reports false. The setter
                // calls hfmx(true) and writes into the map it returns.
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1580231269), false);
            }
            set
            {
                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231269), (IStreamObject)new PdfBoolean(value));
            }
        }
        /// <summary>
        /// HideMenubar - defines whether hide menu bar, when document open in Viewer application.
        /// </summary>
        public bool HideMenubar
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1580231287), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231287), (IStreamObject)new PdfBoolean(value));
            }
        }
        /// <summary>
        /// HideWindowUI - defines whether hide window UI (scroll bars and navigation controls), when document open in Viewer application.
        /// </summary>
        /// <example>
        /// <para>Setting flag for not showing window UI.</para>
        /// <code lang="csharp">
        /// using(Document pdfDocument = new Document())
        /// {
        ///     // add the Page to the PDF file
        ///     pdfDocument.Pages.Add();
        /// 
        ///     // hide the window UI
        ///     pdfDocument.HideWindowUI = true;
        ///     
        ///     // save the PDF file
        ///     pdfDocument.Save(@"..\..\hidewindow.pdf");
        ///     System.Diagnostics.Trace.WriteLine("Completed . . .");
        /// }
        /// </code>
        /// </example>
        public bool HideWindowUI
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1580231169), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231169), (IStreamObject)new PdfBoolean(value));
            }
        }

        /// <summary>
        /// FitWindow - defines whether resize document's window to fit the size of first displayed page, 
        /// when document open in Viewer application.
        /// </summary>
        /// <example>
        /// <para>Setting flag for adapting the window size according to page size.</para>
        /// <code lang="csharp">
        /// using(Document pdfDocument = new Document())
        /// {
        ///     // add the Page to the PDF file
        ///     pdfDocument.Pages.Add();
        /// 
        ///     // fit the document according to the page size
        ///     pdfDocument.FitWindow = true;
        ///     
        ///     // save the PDF file
        ///     pdfDocument.Save(@"..\..\fitwindow.pdf");
        ///     System.Diagnostics.Trace.WriteLine("Completed . . .");
        /// }
        /// </code>
        /// </example>
        public bool FitWindow
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1580231186), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231186), (IStreamObject)new PdfBoolean(value));
            }
        }

        /// <summary>
        /// CenterWindow - defines whether position document's window in center of the screen, when document open in Viewer application.
        /// </summary>
        /// <example>
        /// <para>Setting flag for positioning the window in the center of the screen.</para>
        /// <code lang="csharp">
        /// using(Document pdfDocument = new Document())
        /// {
        ///     // add the Page to the PDF file
        ///     pdfDocument.Pages.Add();
        /// 
        ///     // place the document in the middle of the screen
        ///     pdfDocument.CenterWindow = true;
        ///     
        ///     // save the PDF file
        ///     pdfDocument.Save(@"..\..\centerwindow.pdf");
        ///     System.Diagnostics.Trace.WriteLine("Completed . . .");
        /// }
        /// </code>
        /// </example>
        public bool CenterWindow
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1580231202), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231202), (IStreamObject)new PdfBoolean(value));
            }
        }

        /// <summary>
        /// DisplayDocTitle - defines whether to display the document's Title in the window's title bar 
        /// in open in Viewer Application.
        /// </summary>
        /// <example>
        /// <para>Setting flag for displaying the title of the document in the title bar of the window when the document is opened.</para>
        /// <code lang="csharp">
        /// using(Document pdfDocument = new Document())
        /// {
        ///     // add the Page to the PDF file
        ///     pdfDocument.Pages.Add();
        /// 
        ///     // place the document in the middle of the screen
        ///     pdfDocument.DisplayDocTitle = true;
        ///     
        ///     // save the PDF file
        ///     pdfDocument.Save(@"..\..\displaydocumenttitle.pdf");
        ///     System.Diagnostics.Trace.WriteLine("Completed . . .");
        /// }
        /// </code>
        /// </example>
        public bool DisplayDocTitle
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1581157915), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1581157915), (IStreamObject)new PdfBoolean(value));
            }
        }

        /// <summary>
        /// Gets the collection of pages of the current Document.
        /// </summary>
        public PageCollection Pages
        {
            get
            {
                ThrowIfDisposed();
                return pageCollection;
            }
        }

        /// <summary>
        /// Gets a collection of outlines.
        /// </summary>
        public OutlineCollection Outlines
        {
            get
            {
                ThrowIfDisposed();
                return outlineCollection;
            }
        }

        /// <summary>
        /// Gets the document actions.
        /// </summary>
        /// <value>The document actions.</value>
        public DocumentActionCollection Actions
        {
            get
            {
                ThrowIfDisposed();
                return documentActions;
            }
        }

        /// <summary>
        /// Gets the document interactive form (AcroForm).
        /// </summary>
        public Form Form
        {
            get
            {
                ThrowIfDisposed();
                return acroForm;
            }
        }

        /// <summary>
        /// Gets attachments' collection.
        /// </summary>
        public EmbeddedFileCollection EmbeddedFiles
        {
            get
            {
                ThrowIfDisposed();
                return objectCollection;
            }
        }

        /// <summary>
        /// Gets or sets the direction of text and navigational order of tab in documen
        /// </summary>
        /// <example>
        /// The following example shows how to set the <see cref="Direction">Direction</see> property.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // set the reading direction to Right-To-Left order
        ///     pdfDocument.Direction= Direction.R2L;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public Direction Direction
        {
            get
            {
                ThrowIfDisposed();
                // When there is no preferences map, left-to-right is reported.
                INamedValueMap vd = hfmx(false);
                if (vd != null)
                {
                    return DirectionMapper.ParseDirection(CommonHelpers.GetTextEntry(vd, MessageLookup.GetString(1580231379)));
                }
                return Direction.L2R;
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1580231379), (IStreamObject)new PathReference(DirectionMapper.GetDirectionName(value)));
            }
        }

        /// <summary>
        /// Gets or sets PageMode of Document
        /// </summary>
        /// <example>
        /// The following example shows how to set <see cref="PageMode">PageMode</see> of the document.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // set PageMode to hide all bookmarks
        ///     pdfDocument.PageMode = PageMode.UseNone;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public PageMode PageMode
        {
            get
            {
                ThrowIfDisposed();
                return PageModeConverter.FromName(CommonHelpers.GetTextEntry(rawDocument.GetForms().__na9da9eac0c02df734c1add76(), MessageLookup.GetString(1580230463)));
            }
            set
            {

                ThrowIfDisposed();
                rawDocument.GetForms().__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580230463), (IStreamObject)new PathReference(PageModeConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Gets or sets NonFullScreenPageMode of Document
        /// </summary>
        /// <example>
        /// The following example shows how to set <see cref="NonFullScreenPageMode">NonFullScreenPageMode</see> 
        /// of the document when it's open in full screen mode.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // set NonFullScreenPageMode to hide all bookmarks 
        ///     // when document's open in full screen mode
        ///     pdfDocument.NonFullScreenPageMode = PageMode.UseNone;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public PageMode NonFullScreenPageMode
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                if (vd != null)
                {
                    return PageModeConverter.FromName(CommonHelpers.GetTextEntry(vd, MessageLookup.GetString(1580231375)));
                }
                // When there is no preferences map, UseNone is reported.
                return PageMode.UseNone;
            }
            set
            {

                ThrowIfDisposed();
                // FullScreen and UseAttachments are rejected for this entry and throw
                // ArgumentException.
                if (value == PageMode.FullScreen || value == PageMode.UseAttachments)
                {
                    throw new ArgumentException(MessageLookup.GetString(1581157921));
                }
                hfmx(true).AddChild(MessageLookup.GetString(1580231375), (IStreamObject)new PathReference(PageModeConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Gets or sets PageLayout of Document.
        /// </summary>
        /// <example>
        /// The following example shows how to set <see cref="PageLayout">PageLayout</see> of the document.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // set PageLayout to default
        ///     pdfDocument.PageLayout = PageLayout.Default;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public PageLayout PageLayout
        {
            get
            {
                ThrowIfDisposed();
                return PageLayoutConverter.FromName(CommonHelpers.GetTextEntry(rawDocument.GetForms().__na9da9eac0c02df734c1add76(), MessageLookup.GetString(1580230444)));
            }
            set
            {

                ThrowIfDisposed();
                // Default is stored by removing the entry, not by writing a name.
                if (value == PageLayout.Default)
                {
                    rawDocument.GetForms().__na9da9eac0c02df734c1add76().RemoveChild(MessageLookup.GetString(1580230444));
                    return;
                }
                rawDocument.GetForms().__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1580230444), (IStreamObject)new PathReference(PageLayoutConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Gets or sets Duplex of Document.
        /// Controls the input and output format of a document, or how a document is printed.
        /// </summary>
        /// <example>
        /// The following example shows how to set <see cref="Duplex">Duplex</see> of the document.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // enables two-sided printing using a long edge binding
        ///     pdfDocument.Duplex = PrintDuplex.DuplexFlipLongEdge;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public PrintDuplex Duplex
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                if (vd != null)
                {
                    return DuplexConverter.ParseDuplex(CommonHelpers.GetTextEntry(vd, MessageLookup.GetString(1581158139)));
                }
                // When there is no preferences map, Simplex is reported.
                return PrintDuplex.Simplex;
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1581158139), (IStreamObject)new PathReference(DuplexConverter.ToDuplexName(value)));
            }
        }

        /// <summary>
        /// Gets or sets the default value of the document’s page scaling option in print dialog. 
        /// </summary>
        /// <example>
        /// The following example shows how to set <see cref="PrintScaling">PrintScaling</see> of the document.
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document())
        /// {
        ///     // enables two-sided printing using a long edge binding
        ///     pdfDocument.PrintScaling = PrintScaling.None;
        ///     pdfDocument.Save(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"test2.pdf")));
        /// }
        /// </code>
        /// </example>
        public PrintScaling PrintScaling
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                // When there is no preferences map, AppDefault is reported.
                if (vd == null)
                {
                    return PrintScaling.AppDefault;
                }
                return PrintScalingConverter.ParseScaling(CommonHelpers.GetTextEntry(vd, MessageLookup.GetString(1581158030)));
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1581158030), (IStreamObject)PdfObjectFactory.CreateName(PrintScalingConverter.ToSettingString(value)));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is an intention to use different paper of each page in the viewer print dialog.
        /// </summary>
        /// <value><c>true</c> if pick tray by PDF size; otherwise, <c>false</c></value>
        public bool PickTrayByPdfSize
        {
            get
            {
                ThrowIfDisposed();
                INamedValueMap vd = hfmx(false);
                return vd != null && CommonHelpers.GetBoolEntry(vd, MessageLookup.GetString(1581158043), false);
            }
            set
            {

                ThrowIfDisposed();
                hfmx(true).AddChild(MessageLookup.GetString(1581158043), (IStreamObject)PdfObjectFactory.CreateBoolean(value));
            }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        /// <value>The file name.</value>
        public string FileName
        {
            get
            {
                ThrowIfDisposed();
                return password;
            }
        }

        /// <summary>
        /// This property provides access to the Info dictionary of  document.
        /// This dictionary contains document summary information, such as the title of the document.
        /// Xmp Metadata may be accessed using <see cref="Metadata"/> property.
        /// </summary>
        /// <example>
        /// <para>Sets the info of the document.</para>
        /// <code lang="csharp">
        /// using (Document pdfDocument = new Document(YOUR_DOCUMENT_DIRECTORY + "input.pdf"))
        /// {
        ///     pdfDocument.Info.Title = "the text of the title for the document";
        ///     pdfDocument.Save(YOUR_DOCUMENT_DIRECTORY + "output.pdf"));
        /// }
        /// </code>
        /// </example>
        public DocumentInfo Info
        {
            get
            {
                ThrowIfDisposed();
                return infoEntries;
            }
        }

        /// <summary>
        /// Gets the metadata of the document.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                ThrowIfDisposed();
                // Metadata is created on the first read and the same instance is returned
                // afterwards.
                if (documentMetadata == null)
                {
                    documentMetadata = new Metadata(rawDocument.GetForms().__nab203143249edcec4f15023d(), (IChannelState)rawDocument.GetForms());
                }
                return documentMetadata;
            }
        }

        /// <summary>
        /// If the selection exists but has no entry, the previously cached pageRotation is returned
        /// unchanged. A missing selection resets it to 0.
        /// </summary>
        internal int GetVersionCatalog()
        {
            if (rawDocument.GetForms().GetSelection() != null)
            {
                if (rawDocument.GetForms().GetSelection().__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1581158051)] != null)
                {
                    pageRotation = rawDocument.GetForms().GetSelection().__na9da9eac0c02df734c1add76()[MessageLookup.GetString(1581158051)].GetSm().IntValue();
                }
            }
            else
            {
                pageRotation = 0;
            }
            return pageRotation;
        }

        internal void SetVersionCatalog(int value)
        {
            // Does nothing when there is no selection. Otherwise the value is stored as a number.
            if (rawDocument.GetForms().GetSelection() != null)
            {
                rawDocument.GetForms().GetSelection().__na9da9eac0c02df734c1add76().AddChild(MessageLookup.GetString(1581158051), (IStreamObject)new NumericValue4((double)value));
            }
        }

        /// <summary>
        /// Gets logical structure of <see cref="Document"/>, use <see cref="DraneZo.Structure.RootElement"/> for logical structure manipulation.
        /// </summary>
        public DraneZo.Structure.RootElement LogicalStructure
        {
            get
            {
                ThrowIfDisposed();

                // Returns null when the selection or its map is missing. Otherwise the root
                // element is created once and cached.
                if ((rawDocument.GetForms().GetSelection() != null ? rawDocument.GetForms().GetSelection().__na9da9eac0c02df734c1add76() : null) == null)
                {
                    return null;
                }
                
                if (logicalStructureRoot == null)
                {
                    logicalStructureRoot = (DraneZo.Structure.RootElement)StructureElementFactory.CreateElement(rawDocument.GetForms().GetSelection(), (DraneZo.Structure.Element)null);
                }
                return logicalStructureRoot;
            }
        }

        /// <summary>
        /// Layers are written only when hfnk() is true; otherwise the pages stay unchanged.
        /// </summary>
        internal void AddLayerToPagesContentRendered()
        {
            if (!hfnk())
            {
                return;
            }

            AddLayerToPageContent();
        }

        /// <summary>
        /// Writes every page layer as an optional content group. Pages are visited in order from 1
        /// through Pages.Count. Layers for which hinw() is true are skipped. If no page has layers,
        /// nothing is written to the document.
        /// </summary>
        internal void AddLayerToPageContent()
        {
            Page page;
            INamedValueMap configuration;
            Layer layer;
            IChannelState groupReference;
            IDocumentNode context = rawDocument.GetForms();
            int pageCount, layerIndex;
            INamedValueMap properties = GetOrCreateOptionalContentProperties();
            INamedValueMap group;
            IMutableNodeList allGroups = GetOrCreateOptionalContentGroups();
            configuration = GetCatalog();
            IMutableNodeList order = GetPageTree();
            IMutableNodeList entriesOne = GetEntryNodeOne(configuration);
            IMutableNodeList entriesTwo = GetEntryNodeTwo(configuration);
            IMutableNodeList entriesThree = GetEntryNodeThree(configuration);

            for (pageCount = 1; pageCount <= Pages.Count; pageCount++)
            {
                page = Pages[pageCount];
                if (page.Layers != null && page.Layers.Count != 0)
                {
                    // The interrupt check runs once per page that has layers, not once per layer.
                    InterruptMonitor.ThrowIfInterrupted();
                    INamedValueMap pageProperties = GetPageDictionary(page);
                    for (layerIndex = 0; layerIndex <= page.Layers.Count - 1; layerIndex++)
                    {
                        layer = page.Layers[layerIndex];
                        // Each accepted layer gets its own new group object. That object is
                        // inserted into the table and its reference is kept, so the lists below
                        // and the page's properties all point to the same object.
                        if (!layer.hinw())
                        {
                            group = new DictionaryNode((DocumentContext)context);
                            groupReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)context, context.__nbf4de1c10f1baece75e16c6f().GetStart(), 0, (IStreamObject)group);
                            context.__nbf4de1c10f1baece75e16c6f().Insert(groupReference);
                            group.SetChild(MessageLookup.GetString(1580725613), (IStreamObject)new PathReference(MessageLookup.GetString(1581156683)));
                            group.SetChild(MessageLookup.GetString(1580722739), (IStreamObject)new EncodedText2((DocumentContext)context, layer.Name));
                            // Every group goes into both allGroups and order. It also goes into
                            // exactly one of entriesTwo or entriesThree, depending on hioh(), and
                            // additionally into entriesOne when hiof() is true.
                            allGroups.Add((IStreamObject)groupReference);
                            order.Add((IStreamObject)groupReference);
                            if (layer.hiof())
                            {
                                entriesOne.Add((IStreamObject)groupReference);
                            }
                            if (layer.hioh())
                            {
                                entriesThree.Add((IStreamObject)groupReference);
                            }
                            else
                            {
                                entriesTwo.Add((IStreamObject)groupReference);
                            }
                            // layer.Id is the key that the BDC operator below names. The marked
                            // content and the group stay linked only while these two values match.
                            pageProperties.SetChild(layer.Id, (IStreamObject)groupReference);
                            // A layer with no operators still registers its group but adds nothing
                            // to the page stream. Non-empty content is appended after the existing
                            // page content, wrapped in a BDC/EMC pair.
                            if (layer.Contents.Count != 0)
                            {
                                ((BaseOperatorCollection)page.Contents).Add(new DraneZo.Operators.BDC(MessageLookup.GetString(1581209693), new PdfValue(layer.Id)));
                                page.Contents.Add((ICollection<Operator>)layer.Contents);
                                ((BaseOperatorCollection)page.Contents).Add(new DraneZo.Operators.EMC());
                            }
                        }
                    }
                    // These assignments repeat for every page that has layers. They store the same
                    // list and map objects each time, so the final catalog state does not depend
                    // on how many pages have layers.
                    page.Resources.hknu.SetChild(MessageLookup.GetString(1580714555), (IStreamObject)pageProperties);
                    properties.SetChild(MessageLookup.GetString(1581156701), (IStreamObject)allGroups);
                    configuration.SetChild(MessageLookup.GetString(1580234158), (IStreamObject)order);
                    configuration.SetChild(MessageLookup.GetString(1581219577), (IStreamObject)entriesOne);
                    configuration.SetChild(MessageLookup.GetString(1580271869), (IStreamObject)entriesTwo);
                    configuration.SetChild(MessageLookup.GetString(1581156694), (IStreamObject)entriesThree);
                    properties.SetChild(MessageLookup.GetString(1580717241), (IStreamObject)configuration);
                    context.__na9da9eac0c02df734c1add76().SetChild(MessageLookup.GetString(1581156712), (IStreamObject)properties);
                }
            }
        }

        /// <summary>
        /// Returns the existing optional content properties if present. Otherwise it returns a new
        /// map, which becomes part of the catalog only when AddLayerToPageContent sets it.
        /// </summary>
        private INamedValueMap GetOrCreateOptionalContentProperties()
        {
            INamedValueMap properties = rawDocument.GetForms().__n4d0b0a5ff71ff5ddedb03382().clkr();
            if (properties != null)
            {
                return properties;
            }
            return PdfObjectFactory.CreateStreamDictionary((DocumentContext)rawDocument.GetForms(), (bool?)null);
        }

        /// <summary>
        /// Returns the existing group list if present. Otherwise it returns a new empty array,
        /// which is attached only by AddLayerToPageContent.
        /// </summary>
        private IMutableNodeList GetOrCreateOptionalContentGroups()
        {
            IMutableNodeList groups = rawDocument.GetForms().__n4d0b0a5ff71ff5ddedb03382().clks();
            if (groups != null)
            {
                return groups;
            }
            return PdfObjectFactory.CreateArray((DocumentContext)rawDocument.GetForms());
        }
    }
}
