/*
 * Opens a PDF from a file or stream, builds the document's wrapper objects, and exposes
 * catalog-backed settings such as viewer preferences, page mode, page layout, open action,
 * metadata and logical structure. Every open path first creates coreDocument and only then calls
 * Initialize, because Initialize and nearly every property read the catalog through coreDocument.
 * Most public members call ThrowIfDisposed before touching that shared state.
 * CollectLinkDestinations walks link annotations and records small marker rectangles per target
 * page in pageDestinationRects. SubstitutePageFonts swaps fonts on italic text. ApplyLayers turns
 * page layers into optional content groups and writes them back into the catalog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Multithreading;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Security;
using DraneZo.Structure;

namespace DraneZo
{
    /// <summary>
    /// Class represents PDF document.
    /// </summary>
    public sealed partial class Document : IDisposable, IFormContainer, IOwnerHolder
    {
        /// <summary>
        /// Returns at once when the page, its resources or its font list is null. It first looks
        /// for a qualifying italic font program among page fonts and form fonts, and only if one
        /// exists does it walk the text content and replace fonts element by element.
        /// </summary>
        private static void SubstitutePageFonts(Page page)
        {
            if (page == null || page.Resources == null || page.Resources.Fonts == null)
            {
                return;
            }

            // Either scan below can set this flag and neither clears it, so one match anywhere is
            // enough to start the content pass.
            bool hasItalicFonts = false;
            foreach (Font font in page.Resources.Fonts)
            {
                // Fonts without an active program are skipped, because the italic test needs the
                // program's flags.
                if (font.GetActiveProgram() == null)
                {
                    continue;
                }

                AnnotationItem fontProgram = font.GetActiveProgram() as AnnotationItem;
                if ((fontProgram.IsEmbedded() || fontProgram.IsSubset()) && fontProgram.IsItalic() && !fontProgram.HasItalicOutlines())
                {
                    hasItalicFonts = true;
                    // This break leaves only the page-font loop; the form scan below still runs,
                    // but it can only set the flag again.
                    break;
                }
            }

            // The form scan is narrower than the page scan: it needs an embedded program, so
            // subset-only programs do not count, and programs that do not cast are skipped.
            foreach (XForm form in page.Resources.Forms)
            {
                if (form.Resources == null || form.Resources.Fonts == null)
                {
                    continue;
                }

                foreach (Font formFont in form.Resources.Fonts)
                {
                    AnnotationItem formProgram = formFont.GetActiveProgram() as AnnotationItem;
                    if (formProgram != null && formProgram.IsEmbedded() && formProgram.IsItalic() && !formProgram.HasItalicOutlines())
                    {
                        hasItalicFonts = true;
                        // This break ends only the inner loop for the current form; the remaining
                        // forms are still scanned.
                        break;
                    }
                }
            }

            // With no candidate font the page content is left exactly as it was.
            if (!hasItalicFonts)
            {
                return;
            }

            OperatorCollection contents = page.Contents;
            // The processor is built even for empty contents, but it is used only when contents
            // exist and are not empty.
            ContentProcessor3 processor = new ContentProcessor3(page, page.Resources, contents);
            if (contents != null && !contents.IsContentEmpty())
            {
                // Slots are extracted once, before the update scope opens, so the replacements
                // below work on that fixed snapshot.
                LayoutSlot[] slots = processor.ExtractSlots(string.Empty, false);
                try
                {
                    // BeginUpdate and EndUpdate bracket all replacements, and the finally block
                    // makes sure EndUpdate runs even if a replacement throws.
                    processor.GetState().BeginUpdate();
                    foreach (LayoutSlot slot in slots)
                    {
                        foreach (TextElement2 element in slot.Elements)
                        {
                            AnnotationItem textProgram = element.GetTextState().GetFontProgram() as AnnotationItem;
                            // Each element is tested again against its own font program, so only
                            // matching elements change, even when the flag came from a different
                            // font.
                            if ((textProgram.IsEmbedded() || textProgram.IsSubset()) && textProgram.IsItalic() && !textProgram.HasItalicOutlines())
                            {
                                // The program's own descriptor is preferred; if it has none, a
                                // descriptor is created from the name of the substitute font found
                                // for that program.
                                IFontDescriptor descriptor = textProgram.GetDescriptor() != null
                                    ? textProgram.GetDescriptor()
                                    : PdfObjectFactory.CreateFontDescriptor(textProgram.GetOwner(), FontLookup2.FindSubstitute(textProgram).GetFontName());
                                // Keeps the element's current font size and italic and symbolic
                                // state, passes the FixedPitch flag and the original program, and
                                // supplies no Font object.
                                element.ReplaceFont(descriptor, textProgram.IsItalic(), textProgram.IsSymbolic(), element.GetTextInfo().GetFontSize(), FontFlags.FixedPitch, textProgram, (Font)null);
                            }
                        }
                    }
                }
                finally
                {
                    processor.GetState().EndUpdate();
                }
            }
        }

        /// <summary>
        /// Must run after coreDocument is assigned, because it reads the catalog and hands this
        /// instance to every wrapper collection it creates.
        /// </summary>
        private void Initialize()
        {
            // License verification comes first; if it throws, none of the wrappers below are
            // created. Each successful open counts one usage.
            LicenseHelper.Verify();
            LicenseManager.GetInstance().AddUsage(1L);
            (coreDocument.GetCatalog().GetStyle() as DocumentRegistry).Register(this);
            pageStore = new PageCollection(this);
            embeddedFileList = new Collection(this);
            outlineItems = new OutlineCollection(this);
            hdok = new DocumentActionCollection(this);
            hdol = new Forms.Form(this);
            hdom = new DocumentInfo(this);
            destinationCollection = new DestinationCollection(this);
            isUpdated = false;
            // This is a static call, so it resets layout state that is shared beyond this
            // instance.
            BaseParagraph.ResetLayoutState(false);
            EmbedStandardFonts = false;
            resourceManager = CreateResourceManager();
            sessionState = new DocumentSession();
            runtimeState = new ServiceRegistry();
            // Each initialization assigns a fresh GUID, so two opens of the same file get
            // different identifiers.
            documentGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Walks the pages in order with a 1-based counter and, for each link annotation, stores a
        /// marker rectangle on the page its destination points to. When the options carry an
        /// explicit list of saved pages, links on pages outside the list drop their named
        /// destinations, but explicit ones are still recorded.
        /// </summary>
        internal void CollectLinkDestinations(UnifiedSaveOptions options)
        {
            List<int> savedPages = null;
            IPageSetOptions pageSetOptions = options as IPageSetOptions;
            if (pageSetOptions != null && pageSetOptions.ExplicitListOfSavedPages != null)
            {
                // The list is copied so later membership checks use a stable set of page numbers.
                savedPages = new List<int>(pageSetOptions.ExplicitListOfSavedPages);
            }

            // Created lazily, only when the first named destination needs resolving, and then
            // reused for the rest of the walk.
            DestinationCollection destinations = null;
            int pageNumber = 1;
            foreach (Page page in pageStore)
            {
                // Null pages still advance the counter, so page numbers stay aligned with
                // positions in the collection.
                if (page == null)
                {
                    pageNumber++;
                    continue;
                }

                foreach (Annotation annotation in page.Annotations)
                {
                    LinkAnnotation link = annotation as LinkAnnotation;
                    if (link == null)
                    {
                        continue;
                    }

                    IAppointment destination = link.Destination;
                    PdfAction action = link.Action;
                    GoToAction goToAction = action as GoToAction;
                    // Only GoTo actions give a target. A link with any other action and no usable
                    // direct destination matches none of the branches below and records nothing.
                    IAppointment target = goToAction != null ? goToAction.Destination : null;

                    // Example: with saved pages {1, 3}, a link on page 2 that points to a named
                    // destination is skipped, while a link there with an XYZ destination is still
                    // recorded.
                    if (savedPages != null && !savedPages.Contains(pageNumber))
                    {
                        if (target is NamedDestination || action == null && destination is NamedDestination)
                        {
                            continue;
                        }
                    }

                    // The direct destination is used only when the link has no action; otherwise
                    // the GoTo target decides which branch runs.
                    if (action == null && destination is XYZExplicitDestination)
                    {
                        AddDestinationRect((XYZExplicitDestination)destination);
                    }
                    else if (target is XYZExplicitDestination)
                    {
                        AddDestinationRect((XYZExplicitDestination)target);
                    }
                    else if (target is FitRExplicitDestination)
                    {
                        AddFitRDestinationRect((FitRExplicitDestination)target);
                    }
                    else if (target is NamedDestination)
                    {
                        if (destinations == null)
                        {
                            destinations = new DestinationCollection(this);
                        }

                        NamedDestination namedDestination = (NamedDestination)target;
                        // The name is resolved to an explicit destination, and only XYZ results
                        // are recorded; other explicit kinds fail the cast and are dropped.
                        XYZExplicitDestination explicitDestination = destinations.GetExplicitDestination(namedDestination.Name, true) as XYZExplicitDestination;
                        if (explicitDestination != null)
                        {
                            AddDestinationRect(explicitDestination);
                        }
                    }
                    else if (action == null && destination is NamedDestination)
                    {
                        if (destinations == null)
                        {
                            destinations = new DestinationCollection(this);
                        }

                        XYZExplicitDestination explicitDestination = destinations.GetExplicitDestination(((NamedDestination)destination).Name, true) as XYZExplicitDestination;
                        if (explicitDestination != null)
                        {
                            AddDestinationRect(explicitDestination);
                        }
                    }
                }

                // The counter advances once per non-null page, after all of its annotations are
                // handled.
                pageNumber++;
            }
        }

        /// <summary>
        /// Groups rectangles by destination page number and creates each page's list on first use.
        /// Each rectangle is a fixed 10 by 10 box at Left, Top; for example Left 72.5 and Top 700
        /// give (72.5, 700, 10, 10). A second link to exactly the same point is not added again,
        /// because RectangleF equality compares the float values exactly.
        /// </summary>
        private void AddDestinationRect(XYZExplicitDestination destination)
        {
            List<System.Drawing.RectangleF> rects;
            if (!pageDestinationRects.TryGetValue(destination.PageNumber, out rects))
            {
                rects = new List<System.Drawing.RectangleF>();
                pageDestinationRects.Add(destination.PageNumber, rects);
            }

            System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f);
            if (!rects.Contains(rect))
            {
                rects.Add(rect);
            }
        }

        /// <summary>
        /// Works the same way for FitR destinations: only Left and Top are read, so the stored
        /// rectangle is the same fixed 10 by 10 box and the FitR extent does not affect it.
        /// </summary>
        private void AddFitRDestinationRect(FitRExplicitDestination destination)
        {
            List<System.Drawing.RectangleF> rects;
            if (!pageDestinationRects.TryGetValue(destination.PageNumber, out rects))
            {
                rects = new List<System.Drawing.RectangleF>();
                pageDestinationRects.Add(destination.PageNumber, rects);
            }

            System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float)destination.Left, (float)destination.Top, 10f, 10f);
            if (!rects.Contains(rect))
            {
                rects.Add(rect);
            }
        }

        /// <summary>
        /// Stores the password, security handler and encryption options, then builds the writer
        /// from the stream and initializes. A seekable stream is parsed from offset 0 and
        /// afterwards put back at the caller's position; a non-seekable stream is first copied into
        /// memory.
        /// </summary>
        private void OpenFromStream(Stream input, string password, ICustomSecurityHandler securityHandler, CertificateEncryptionOptions encryptionOptions)
        {
            encryptionPassword = password;
            SetCustomSecurityHandler(securityHandler);
            certificateEncryption = encryptionOptions;
            // Stays 0 when the input is buffered, so the later seek simply rewinds the memory
            // copy.
            long position = 0L;
            if (input.CanSeek)
            {
                position = input.Position;
                input.Seek(0L, SeekOrigin.Begin);
            }
            else
            {
                BufferStream(ref input);
            }

            // The password takes precedence; when both are given, the encryption options are
            // stored in the field but not passed to the writer.
            if (password != null)
            {
                coreDocument = new DocumentWriter(input, password, securityHandler);
            }
            else if (encryptionOptions != null)
            {
                coreDocument = new DocumentWriter(input, encryptionOptions);
            }
            else
            {
                coreDocument = new DocumentWriter(input);
            }

            // Restores the caller's original position after the writer has read the stream.
            input.Seek(position, SeekOrigin.Begin);
            // Called last, because Initialize needs coreDocument to exist.
            Initialize();
        }

        /// <summary>
        /// Replaces the caller's reference with a memory buffer rewound to the start. The original
        /// stream is not closed here.
        /// </summary>
        private void BufferStream(ref Stream input)
        {
            MemoryStream buffer = new MemoryStream();
            PdfUtilities.CopyStream(input, buffer);
            input = buffer;
            input.Seek(0L, SeekOrigin.Begin);
        }

        /// <summary>
        /// Needs a non-empty file name. Stores the full path for FileName, then builds the writer
        /// using the same precedence as the stream path: password first, then encryption options,
        /// then neither.
        /// </summary>
        private void OpenFromFile(string fileName, string password, ICustomSecurityHandler securityHandler, CertificateEncryptionOptions encryptionOptions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                // A null or empty name throws ArgumentException before any state is changed.
                throw new ArgumentException(StringTable5.Lookup(-844167194), StringTable5.Lookup(-844167282));
            }

            // GetFullPath resolves a relative name against the current directory, so FileName
            // later returns an absolute path; an invalid path throws here, before the writer is
            // built.
            hdon = Path.GetFullPath(fileName);
            SetCustomSecurityHandler(securityHandler);
            certificateEncryption = encryptionOptions;
            if (password != null)
            {
                coreDocument = new DocumentWriter(fileName, password, securityHandler);
            }
            else if (encryptionOptions != null)
            {
                coreDocument = new DocumentWriter(fileName, encryptionOptions);
            }
            else
            {
                coreDocument = new DocumentWriter(fileName);
            }

            Initialize();
        }

        /// <summary>
        /// Follows OpenFromStream but passes ownsStream on to the writer, which may then dispose
        /// the stream it reads.
        /// </summary>
        private void OpenFromStreamLenient(Stream input, string password, bool ownsStream, ICustomSecurityHandler securityHandler, CertificateEncryptionOptions encryptionOptions)
        {
            encryptionPassword = password;
            SetCustomSecurityHandler(securityHandler);
            certificateEncryption = encryptionOptions;
            long position = 0L;
            if (input.CanSeek)
            {
                position = input.Position;
                input.Seek(0L, SeekOrigin.Begin);
            }
            else
            {
                BufferStream(ref input);
            }

            if (password != null)
            {
                coreDocument = new DocumentWriter(input, password, ownsStream, securityHandler);
            }
            else if (encryptionOptions != null)
            {
                coreDocument = new DocumentWriter(input, ownsStream, encryptionOptions);
            }
            else
            {
                coreDocument = new DocumentWriter(input, ownsStream);
            }

            // Restoring the position can fail when the writer has already disposed an owned
            // stream.
            try
            {
                input.Seek(position, SeekOrigin.Begin);
            }
            catch (ObjectDisposedException)
            {
                // A disposed stream is tolerated only when ownership was handed over; if the
                // caller still owns it, the exception is rethrown.
                if (!ownsStream)
                {
                    throw;
                }
            }

            Initialize();
        }

        /// <summary>
        /// Appends without checking for duplicates or null.
        /// </summary>
        internal void AddMetadata(Metadata metadata)
        {
            metadataItems.Add(metadata);
        }

        /// <summary>
        /// Writes nothing for a null metadata object or one whose XMP data has no entries;
        /// otherwise it sets the catalog metadata, passing the negation of the writer's encryption
        /// state as the flag.
        /// </summary>
        internal static void WriteMetadata(DocumentWriter writer, Metadata metadata)
        {
            if (metadata == null)
            {
                return;
            }

            if (metadata.GetXmpData().GetCount() <= 0)
            {
                return;
            }

            writer.GetCatalog().SetMetadata(metadata.GetXmpData(), !writer.IsEncrypted());
        }

        /// <summary>
        /// Writes the title to the info dictionary and also to the XMP metadata of the info object,
        /// so both places carry the same value.
        /// </summary>
        public void SetTitle(string title)
        {
            TitleWriter.WriteInfoTitle(title, this, null);
            TitleWriter.WriteXmpTitle(title, coreDocument.GetInfoObject().GetXmpMetadata());
        }

        /// <summary>
        /// The getter returns null until the catalog has a collection, even though the wrapper
        /// already exists. The setter ignores the assigned value: it creates the collection and
        /// then makes sure the document has at least one page.
        /// </summary>
        public Collection Collection
        {
            get
            {
                ThrowIfDisposed();
                if (coreDocument.GetCatalog().GetCollection() == null)
                {
                    return null;
                }

                return embeddedFileList;
            }
            set
            {
                ThrowIfDisposed();
                coreDocument.CreateCollection();
                // An empty document gets one blank page added.
                if (Pages.Count == 0)
                {
                    Pages.Add();
                }
            }
        }

        internal bool IsPrepared() { return isPrepared; }
        internal bool IsModified() { return hdow; }
        internal void SetModified(bool a) { hdow = a; }

        /// <summary>
        /// Formats the version with invariant culture, so the result does not change with the
        /// current locale.
        /// </summary>
        public string Version
        {
            get
            {
                ThrowIfDisposed();
                return coreDocument.GetVersion().ToString(StringTable5.Lookup(-844169111), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The getter returns null when the catalog has no open-action entry; otherwise it converts
        /// that entry's dictionary.
        /// </summary>
        public IAppointment OpenAction
        {
            get
            {
                ThrowIfDisposed();
                if (!coreDocument.GetCatalog().AsDictionary().Contains(StringTable5.Lookup(-845039273)))
                {
                    return null;
                }

                return ActionFactory.Convert((PdfObject)coreDocument.GetCatalog().AsDictionary()[StringTable5.Lookup(-845039273)].AsDictionary());
            }
            set
            {
                ThrowIfDisposed();
                // Null clears the open action through the catalog instead of storing a value.
                if (value == null)
                {
                    coreDocument.GetCatalog().SetOpenAction(null);
                    return;
                }

                PdfObject actionObject = ActionFactory.Convert(coreDocument.GetCatalog(), value);
                actionObject.SetParent(coreDocument.GetCatalog());
                // Direct values inside the converted action are reparented to the catalog;
                // indirect ones are left as they are.
                foreach (PdfObject item in actionObject.AsDictionary().Values())
                {
                    if (!item.IsIndirect())
                    {
                        item.SetParent(coreDocument.GetCatalog());
                    }
                }

                coreDocument.GetCatalog().AsDictionary().Set(StringTable5.Lookup(-845039273), actionObject);
            }
        }

        /// <summary>
        /// Same pattern for each viewer-preference flag below: the getter reads without creating
        /// the preferences dictionary and reports false when the dictionary or the key is missing,
        /// while the setter creates the dictionary if needed and writes a boolean.
        /// </summary>
        public bool HideToolBar
        {
            get
            {
                ThrowIfDisposed();
                // Passing false means a plain read never adds a viewer-preferences dictionary to
                // the file.
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-845034002), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845034002), new PdfBoolean(value));
            }
        }

        public bool HideMenubar
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-845033988), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845033988), new PdfBoolean(value));
            }
        }

        public bool HideWindowUI
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-845034102), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845034102), new PdfBoolean(value));
            }
        }

        public bool FitWindow
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-845034073), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845034073), new PdfBoolean(value));
            }
        }

        public bool CenterWindow
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-845034057), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845034057), new PdfBoolean(value));
            }
        }

        public bool DisplayDocTitle
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-844169089), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-844169089), new PdfBoolean(value));
            }
        }

        public PageCollection Pages
        {
            get
            {
                ThrowIfDisposed();
                return pageStore;
            }
        }

        public OutlineCollection Outlines
        {
            get
            {
                ThrowIfDisposed();
                return outlineItems;
            }
        }

        public DocumentActionCollection Actions
        {
            get
            {
                ThrowIfDisposed();
                return hdok;
            }
        }

        public Forms.Form Form
        {
            get
            {
                ThrowIfDisposed();
                return hdol;
            }
        }

        public EmbeddedFileCollection EmbeddedFiles
        {
            get
            {
                ThrowIfDisposed();
                return embeddedFileList;
            }
        }

        /// <summary>
        /// Returns L2R when there are no viewer preferences; when the dictionary exists, the parser
        /// decides what a missing key means.
        /// </summary>
        public Direction Direction
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                if (preferences != null)
                {
                    return DirectionConverter.ParseDirection(PdfUtilities.ReadTextItem(preferences, StringTable5.Lookup(-845033896)));
                }

                return Direction.L2R;
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-845033896), new PdfName(DirectionConverter.GetDirectionName(value)));
            }
        }

        /// <summary>
        /// Unlike most settings here, page mode is read from and written to the catalog itself, not
        /// the viewer preferences.
        /// </summary>
        public PageMode PageMode
        {
            get
            {
                ThrowIfDisposed();
                return PageModeConverter.Parse(PdfUtilities.ReadTextItem(coreDocument.GetCatalog().AsDictionary(), StringTable5.Lookup(-845039436)));
            }
            set
            {
                ThrowIfDisposed();
                coreDocument.GetCatalog().AsDictionary().Set(StringTable5.Lookup(-845039436), new PdfName(PageModeConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Defaults to UseNone when there are no viewer preferences. The setter rejects FullScreen
        /// and UseAttachments with ArgumentException before writing anything.
        /// </summary>
        public PageMode NonFullScreenPageMode
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                if (preferences != null)
                {
                    return PageModeConverter.Parse(PdfUtilities.ReadTextItem(preferences, StringTable5.Lookup(-845033916)));
                }

                return PageMode.UseNone;
            }
            set
            {
                ThrowIfDisposed();
                if (value == PageMode.FullScreen || value == PageMode.UseAttachments)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844169207));
                }

                GetViewerPreferences(true).Set(StringTable5.Lookup(-845033916), new PdfName(PageModeConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Setting Default removes the key from the catalog instead of writing a name for it.
        /// </summary>
        public PageLayout PageLayout
        {
            get
            {
                ThrowIfDisposed();
                return PageLayoutConverter.Parse(PdfUtilities.ReadTextItem(coreDocument.GetCatalog().AsDictionary(), StringTable5.Lookup(-845039451)));
            }
            set
            {
                ThrowIfDisposed();
                if (value == PageLayout.Default)
                {
                    coreDocument.GetCatalog().AsDictionary().Remove(StringTable5.Lookup(-845039451));
                    return;
                }

                coreDocument.GetCatalog().AsDictionary().Set(StringTable5.Lookup(-845039451), new PdfName(PageLayoutConverter.ToName(value)));
            }
        }

        /// <summary>
        /// Defaults to Simplex when there are no viewer preferences.
        /// </summary>
        public PrintDuplex Duplex
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                if (preferences != null)
                {
                    return PrintDuplexConverter.ParseDuplex(PdfUtilities.ReadTextItem(preferences, StringTable5.Lookup(-844168993)));
                }

                return PrintDuplex.Simplex;
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-844168993), new PdfName(PrintDuplexConverter.ToDuplexString(value)));
            }
        }

        /// <summary>
        /// Defaults to AppDefault when there are no viewer preferences; otherwise the stored name
        /// is parsed.
        /// </summary>
        public PrintScaling PrintScaling
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                if (preferences == null)
                {
                    return PrintScaling.AppDefault;
                }

                return PrintScalingConverter.Parse(PdfUtilities.ReadTextItem(preferences, StringTable5.Lookup(-844168990)));
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-844168990), PdfObjectFactory.CreateName(PrintScalingConverter.ToName(value)));
            }
        }

        public bool PickTrayByPdfSize
        {
            get
            {
                ThrowIfDisposed();
                INamedNodeCollection preferences = GetViewerPreferences(false);
                return preferences != null && PdfUtilities.ReadBoolItem(preferences, StringTable5.Lookup(-844168961), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).Set(StringTable5.Lookup(-844168961), PdfObjectFactory.CreateBoolean(value));
            }
        }

        /// <summary>
        /// In this file only OpenFromFile assigns this field, so documents opened from a stream
        /// return whatever it held before.
        /// </summary>
        public string FileName
        {
            get
            {
                ThrowIfDisposed();
                return hdon;
            }
        }

        public DocumentInfo Info
        {
            get
            {
                ThrowIfDisposed();
                return hdom;
            }
        }

        /// <summary>
        /// Built once on first access from the catalog's metadata stream, then cached in hdoo for
        /// later calls.
        /// </summary>
        public Metadata Metadata
        {
            get
            {
                ThrowIfDisposed();
                if (hdoo == null)
                {
                    hdoo = new Metadata(coreDocument.GetCatalog().GetMetadataStream(), coreDocument.GetCatalog());
                }

                return hdoo;
            }
        }

        /// <summary>
        /// Without a structure tree root it resets the field to 0. With a root but no entry, it
        /// keeps and returns the previous field value. Otherwise it reads the stored number as an
        /// integer.
        /// </summary>
        internal int ReadHighestObjectNumber()
        {
            if (coreDocument.GetCatalog().GetStructTreeRoot() != null)
            {
                if (coreDocument.GetCatalog().GetStructTreeRoot().AsDictionary()[StringTable5.Lookup(-844169065)] != null)
                {
                    highestObjectNumber = coreDocument.GetCatalog().GetStructTreeRoot().AsDictionary()[StringTable5.Lookup(-844169065)].AsNumber().ToInt32();
                }
            }
            else
            {
                highestObjectNumber = 0;
            }

            return highestObjectNumber;
        }

        /// <summary>
        /// Does nothing when there is no structure tree root; the value is stored as a PdfNumber
        /// built from a double.
        /// </summary>
        internal void SetHighestObjectNumber(int value)
        {
            if (coreDocument.GetCatalog().GetStructTreeRoot() == null)
            {
                return;
            }

            INamedNodeCollection structTree = coreDocument.GetCatalog().GetStructTreeRoot().AsDictionary();
            structTree.Set(StringTable5.Lookup(-844169065), new PdfNumber((double)value));
        }

        /// <summary>
        /// Returns null when there is no structure tree. Otherwise the root element is created on
        /// first access and then cached.
        /// </summary>
        public RootElement LogicalStructure
        {
            get
            {
                ThrowIfDisposed();
                if ((coreDocument.GetCatalog().GetStructTreeRoot() != null ? coreDocument.GetCatalog().GetStructTreeRoot().AsDictionary() : null) == null)
                {
                    return null;
                }

                if (logicalRoot == null)
                {
                    logicalRoot = (RootElement)ElementFactory8.CreateElement(coreDocument.GetCatalog().GetStructTreeRoot(), (Element)null);
                }

                return logicalRoot;
            }
        }

        /// <summary>
        /// Skips all layer work when the document reports no layers.
        /// </summary>
        internal void ApplyLayersIfNeeded()
        {
            if (!HasLayers())
            {
                return;
            }

            ApplyLayers();
        }

        /// <summary>
        /// Reuses the existing optional-content dictionaries and arrays, or creates empty ones. For
        /// each layer not yet applied on each page, it adds a new group object to those arrays and
        /// to the page's properties and wraps the layer's operators in marked content. It then
        /// writes everything back into the catalog.
        /// </summary>
        internal void ApplyLayers()
        {
            CatalogObject catalog = coreDocument.GetCatalog();
            INamedNodeCollection ocProperties = GetOcPropertiesArray();
            IItemList3 ocGroups = GetOcGroupArray();
            INamedNodeCollection viewConfig = GetOcViewConfig();
            IItemList3 order = GetOcOrderList();
            IItemList3 onList = GetOcUsageOnList(viewConfig);
            IItemList3 offList = GetOcUsageOffList(viewConfig);
            IItemList3 orderList = GetOcUsageOrderList(viewConfig);
            // Pages are indexed from 1 here, while layers below are indexed from 0.
            for (int pageIndex = 1; pageIndex <= Pages.Count; pageIndex++)
            {
                Page page = Pages[pageIndex];
                if (page.Layers == null || page.Layers.Count == 0)
                {
                    continue;
                }

                // Checks for interruption once for each page that has layers, before any of that
                // page's changes.
                InterruptMonitor.ThrowIfInterrupted();
                INamedNodeCollection pageProperties = GetPageDictionary(page);
                for (int layerIndex = 0; layerIndex <= page.Layers.Count - 1; layerIndex++)
                {
                    Layer layer = page.Layers[layerIndex];
                    // Layers that report IsApplied are skipped and get no new group.
                    if (layer.IsApplied())
                    {
                        continue;
                    }

                    INamedNodeCollection groupDictionary = new PdfDictionary(catalog);
                    // The group gets the next object number and is registered as an indirect
                    // object before its reference is appended to any array.
                    IFlowNode groupReference = PdfObjectFactory.CreateReference(catalog, catalog.GetStyle().GetNextObjectNumber(), 0, (PdfObject)groupDictionary);
                    catalog.GetStyle().AddObject(groupReference);
                    groupDictionary.Add(StringTable5.Lookup(-844737472), new PdfName(StringTable5.Lookup(-844169041)));
                    groupDictionary.Add(StringTable5.Lookup(-844739806), new PdfString(catalog, layer.Name));
                    ocGroups.Append((PdfObject)groupReference);
                    order.Append((PdfObject)groupReference);
                    // A locked layer also goes into onList. Each layer then goes into exactly one
                    // of orderList (visible) or offList (hidden).
                    if (layer.IsLocked())
                    {
                        onList.Append((PdfObject)groupReference);
                    }

                    if (layer.IsVisible())
                    {
                        orderList.Append((PdfObject)groupReference);
                    }
                    else
                    {
                        offList.Append((PdfObject)groupReference);
                    }

                    // The layer Id maps to the group in the page properties, and the BDC operand
                    // below uses the same Id, which ties the marked content to this group.
                    pageProperties.Add(layer.Id, (PdfObject)groupReference);
                    // A layer with no operators still gets a group but adds no marked content to
                    // the page.
                    if (layer.Contents.Count != 0)
                    {
                        ((BaseOperatorCollection)page.Contents).Add(new BDC(StringTable5.Lookup(-844180741), new OperandValue(layer.Id)));
                        page.Contents.Add((ICollection<Operator>)layer.Contents);
                        ((BaseOperatorCollection)page.Contents).Add(new EMC());
                    }
                }

                // These writes run inside the page loop, once for each page with layers, and set
                // the same shared objects each time, so the catalog holds the final state after
                // the last page.
                page.Resources.ResourceDictionary.Set(StringTable5.Lookup(-844731622), (PdfObject)pageProperties);
                ocProperties.Set(StringTable5.Lookup(-844169035), (PdfObject)ocGroups);
                viewConfig.Set(StringTable5.Lookup(-845033693), (PdfObject)order);
                viewConfig.Set(StringTable5.Lookup(-844188979), (PdfObject)onList);
                viewConfig.Set(StringTable5.Lookup(-845108020), (PdfObject)offList);
                viewConfig.Set(StringTable5.Lookup(-844169030), (PdfObject)orderList);
                ocProperties.Set(StringTable5.Lookup(-844728932), (PdfObject)viewConfig);
                catalog.AsDictionary().Set(StringTable5.Lookup(-844168896), (PdfObject)ocProperties);
            }
        }

        /// <summary>
        /// Returns the catalog's existing optional-content properties or a fresh empty dictionary;
        /// a fresh one becomes part of the catalog only when ApplyLayers stores it.
        /// </summary>
        private INamedNodeCollection GetOcPropertiesArray()
        {
            INamedNodeCollection properties = coreDocument.GetCatalog().GetOptionalContent().GetProperties();
            if (properties != null)
            {
                return properties;
            }

            return PdfObjectFactory.CreateDictionary(coreDocument.GetCatalog(), default(bool?));
        }

        /// <summary>
        /// Returns the existing group array or a new empty one that is not yet attached to the
        /// catalog.
        /// </summary>
        private IItemList3 GetOcGroupArray()
        {
            IItemList3 groups = coreDocument.GetCatalog().GetOptionalContent().GetGroups();
            if (groups != null)
            {
                return groups;
            }

            return PdfObjectFactory.CreateArray(coreDocument.GetCatalog());
        }

        /// <summary>
        /// Returns the existing default configuration or a new empty dictionary that is not yet
        /// attached to the catalog.
        /// </summary>
        private INamedNodeCollection GetOcViewConfig()
        {
            INamedNodeCollection config = coreDocument.GetCatalog().GetOptionalContent().GetDefaultConfig();
            if (config != null)
            {
                return config;
            }

            return PdfObjectFactory.CreateDictionary(coreDocument.GetCatalog(), default(bool?));
        }

        /// <summary>
        /// Returns the existing order array or a new empty one that ApplyLayers later attaches.
        /// </summary>
        private IItemList3 GetOcOrderList()
        {
            IItemList3 order = coreDocument.GetCatalog().GetOptionalContent().GetOrder();
            if (order != null)
            {
                return order;
            }

            return PdfObjectFactory.CreateArray(coreDocument.GetCatalog());
        }

        /// <summary>
        /// Looks the entry up in the given view configuration and falls back to a new empty array;
        /// the two methods below do the same for their own keys.
        /// </summary>
        private IItemList3 GetOcUsageOnList(INamedNodeCollection viewConfig)
        {
            IItemList3 list = StreamPatternSearch.FindEntry(viewConfig, StringTable5.Lookup(-844188979));
            if (list != null)
            {
                return list;
            }

            return PdfObjectFactory.CreateArray(coreDocument.GetCatalog());
        }

        private IItemList3 GetOcUsageOffList(INamedNodeCollection viewConfig)
        {
            IItemList3 list = StreamPatternSearch.FindEntry(viewConfig, StringTable5.Lookup(-845108020));
            if (list != null)
            {
                return list;
            }

            return PdfObjectFactory.CreateArray(coreDocument.GetCatalog());
        }

        private IItemList3 GetOcUsageOrderList(INamedNodeCollection viewConfig)
        {
            IItemList3 list = StreamPatternSearch.FindEntry(viewConfig, StringTable5.Lookup(-844169030));
            if (list != null)
            {
                return list;
            }

            return PdfObjectFactory.CreateArray(coreDocument.GetCatalog());
        }
    }
}
