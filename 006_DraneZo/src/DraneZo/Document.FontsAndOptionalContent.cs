/*
 * Part of the Document class that opens a document from a stream or a file, sets up its
 * collections, exposes catalog and viewer-preference settings, and prepares data used when saving.
 * Opening first installs the security handler and builds the core PdfDocumentAccess, then calls
 * InitializeDocument, which creates the collection wrappers that the public properties hand out.
 * Link annotations are scanned into destinationBounds, keyed by target page. Page layers are
 * turned into optional content groups that are registered in the cross-reference table and the
 * catalog. A font pass rewrites page text whose italic font has no italic outline. Most public
 * properties call ThrowIfDisposed first, and the viewer-preference setters ask for that dictionary
 * with true before writing.
 */
namespace DraneZo
{
    public sealed partial class Document : System.IDisposable, IMemoryReleaser, ISettingsHolder
    {
        /// <summary>
        /// Rewrites a page's text so that italic fonts without an italic outline are drawn with a
        /// synthesized slant. A first pass only decides whether any work is needed. A page font
        /// qualifies when it is fixed-pitch or serif, italic, and has no italic outline; a form
        /// font qualifies when it is fixed-pitch, italic, and has no italic outline. If nothing
        /// qualifies, the method returns before any content is extracted. Otherwise the page's own
        /// content segments are rewritten using the page-font test.
        /// </summary>
        private static void EmbedFontsOnPages(DraneZo.Page page)
        {
            // A page without resources or fonts is left untouched, and its forms are not inspected
            // either.
            if (page == null || page.Resources == null || page.Resources.Fonts == null)
                return;
            EmbeddableFont fontProgram;
            System.Boolean flag = false;
            foreach (DraneZo.Text.Font font in page.Resources.Fonts)
            {
                // Fonts with no active program are skipped before the cast, so the test below only
                // sees fonts that have a program.
                if (font.GetActiveProgram() == null)
                    continue;
                EmbeddableFont candidate = font.GetActiveProgram() as EmbeddableFont;
                if (candidate.IsFixedPitch() || candidate.IsSerif())
                {
                    if (candidate.IsItalic() && !candidate.HasItalicOutline())
                    {
                        // The break only leaves the font loop. The form scan below still runs, but
                        // it can only set the flag, never clear it.
                        flag = true;
                        break;
                    }
                }
            }
                // Form XObjects are scanned too, so a qualifying font used only inside a form also
                // triggers a rewrite of the page content.
                foreach (XForm xform in page.Resources.Forms)
                {
                    if (xform.Resources == null || xform.Resources.Fonts == null)
                        continue;
                    foreach (DraneZo.Text.Font formFont in xform.Resources.Fonts)
                    {
                        EmbeddableFont formProgram = formFont.GetActiveProgram() as EmbeddableFont;
                        // The "as" cast yields null for programs that are not EmbeddableFont, and
                        // those fonts are ignored.
                        if (formProgram == null)
                            continue;
                        if (formProgram.IsFixedPitch() && formProgram.IsItalic() && !formProgram.HasItalicOutline())
                        {
                            flag = true;
                            break;
                        }
                    }
                }

            // No qualifying font was found on the page or in its forms, so nothing is rewritten.
            if (!flag)
            {
                return;
            }

            OperatorCollection contents = page.Contents;
            ContentFontProcessor processor = new ContentFontProcessor(page, page.Resources, contents);
            // A missing or empty content stream has nothing to rewrite, so the extraction and the
            // update bracket are skipped.
            if (contents != null && contents.Count > 0)
            {
                BlockHolder[] holders = processor.ExtractBlocks(string.Empty, false);
                try
                {
                    // BeginUpdate and EndUpdate bracket every ApplyFont call. The finally block
                    // makes EndUpdate run even if a segment throws, so the context is not left in
                    // update mode.
                    processor.GetContext().BeginUpdate();
                    foreach (BlockHolder holder in holders)
                    {
                        foreach (TextSegmentItem segment in holder.blocks)
                        {
                            fontProgram = segment.GetTextState().GetFontProgram() as EmbeddableFont;
                            // This is the same fixed-pitch-or-serif, italic, no-italic-outline
                            // test as the first pass, so only segments whose font matched are
                            // changed.
                            if (fontProgram.IsFixedPitch() || fontProgram.IsSerif())
                            {
                                if (fontProgram.IsItalic() && !fontProgram.HasItalicOutline())
                                {
                                    // A matrix supplied by the font program is used as is.
                                    // Otherwise the font matrix is skewed by the italic angle read
                                    // from the loaded font, which gives the slant for the
                                    // synthesized style.
                                    IPdfElement matrix = fontProgram.Matrix() != null ? fontProgram.Matrix() : PdfObjectFactory.CreateSkewedMatrix(fontProgram.GetFontMatrix(), FontLoader.Load(fontProgram).GetItalicAngle());
                                    // The size comes from the segment's graphics state, so the
                                    // text keeps its size while the render mode switches to
                                    // Synthesized.
                                    segment.ApplyFont(matrix, fontProgram.IsItalic(), fontProgram.IsEmbedded(), segment.GetGraphicsState().GetFontSize(), FontRenderMode.Synthesized, fontProgram, null);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    processor.GetContext().EndUpdate();
                }
            }
        }
        /// <summary>
        /// Builds the per-document state from coreDocument, which is why each open method assigns
        /// coreDocument before calling this. The library state check and the export tracking run
        /// before anything touches the core document.
        /// </summary>
        void InitializeDocument()
        {
            LibraryState.EnsureInitialized();
            ExportTracker.Instance().Track(1L);

            (coreDocument.GetDocumentNode().XrefTable() as IPdfDocumentReader).SetDocument(this);

            // Each collection wrapper is constructed on this document instance and reaches the PDF
            // data through it.
            pageCollection=new DraneZo.PageCollection(this);

            embeddedFiles=new DraneZo.Collection(this);

            outlineCollection=new DraneZo.OutlineCollection(this);

            actionCollection=new DraneZo.Annotations.DocumentActionCollection(this);

            form=new DraneZo.Forms.Form(this);

            documentInfo=new DraneZo.DocumentInfo(this);

            destinationCollection=new DraneZo.DestinationCollection(this);

            isInitialized=false;

            // SetTopTraversal is called on the BaseParagraph type rather than on this document.
            DraneZo.BaseParagraph.SetTopTraversal(false);
            EmbedStandardFonts=false;

            // The font mapper is created here, after EmbedStandardFonts has been set to false.
            configuration=CreateFontMapper();

            documentSnapshot=new Snapshot();

            handler=new EntryStore();

            // A new Guid on each initialization gives every opened document its own instanceId.
            instanceId=System.Guid.NewGuid();

        }
        /// <summary>
        /// Scans every link annotation and records a small marker rectangle in destinationBounds
        /// for each explicit destination it targets. Named destinations are resolved through a
        /// DestinationCollection. When the save options list explicit pages, links on pages outside
        /// that list are skipped if their target is a named destination; explicit destinations on
        /// those pages are still recorded.
        /// </summary>
        internal void CollectLinkDestinations(UnifiedSaveOptions options)
        {
            IPageSetOptions pageSetOptions = options as IPageSetOptions;
            System.Collections.Generic.List<System.Int32> savedPages = null;

            // Without IPageSetOptions or an explicit list, savedPages stays null and no page is
            // excluded.
            if (pageSetOptions != null && pageSetOptions.ExplicitListOfSavedPages != null)
            {
                savedPages = new System.Collections.Generic.List<System.Int32>(pageSetOptions.ExplicitListOfSavedPages);
            }

            DraneZo.DestinationCollection destinations = null;
            // pageIndex starts at 1 and is compared with the saved page list, so that list is read
            // as 1-based page numbers.
            System.Int32 pageIndex = 1;

            foreach (DraneZo.Page pageItem in pageCollection)
            {
                // A null page still advances pageIndex, so later pages keep their position
                // numbers.
                if (pageItem == null)
                {
                    pageIndex++;
                    continue;
                }

                foreach (DraneZo.Annotations.Annotation annotation in pageItem.Annotations)
                {
                    if (annotation is DraneZo.Annotations.LinkAnnotation)
                    {
                        DraneZo.Annotations.LinkAnnotation link = (DraneZo.Annotations.LinkAnnotation)annotation;
                        DraneZo.Annotations.IAppointment destination = link.Destination;
                        DraneZo.Annotations.PdfAction action = link.Action;
                        // For example, with saved pages {1, 3}, a link on page 2 whose target is a
                        // named destination is skipped here, while a link on page 2 going to an
                        // XYZ destination is still recorded below.
                        if (savedPages != null && !savedPages.Contains(pageIndex))
                        {
                            if (action is DraneZo.Annotations.GoToAction gta1 && gta1.Destination is DraneZo.Annotations.NamedDestination || (action == null && destination is DraneZo.Annotations.NamedDestination))
                            {
                                //skip pages which removed
                                continue;
                            }
                        }

                        // The branches are tried in order and at most one fires per link: a direct
                        // XYZ destination, then GoTo with XYZ, GoTo with FitR, GoTo with a named
                        // destination, and finally a direct named destination. Any other action or
                        // destination type records nothing.
                        if (action == null && destination is DraneZo.Annotations.XYZExplicitDestination exd)
                        {
                            AddDestinationBounds(exd);
                        }
                        else
                        if (action is DraneZo.Annotations.GoToAction gta && gta.Destination is DraneZo.Annotations.XYZExplicitDestination exd1)
                        {
                            AddDestinationBounds(exd1);
                        }
                        else
                        if (action is DraneZo.Annotations.GoToAction gta2 && gta2.Destination is DraneZo.Annotations.FitRExplicitDestination exd2)
                        {
                            AddDestinationBounds(exd2);
                        }
                        else
                        if (action is DraneZo.Annotations.GoToAction gta3 && gta3.Destination is DraneZo.Annotations.NamedDestination namedDestination)
                        {

                            // The collection used to resolve names is created once, on the first
                            // named destination, and reused for later links.
                            if (destinations == null)
                            {
                                destinations = new DraneZo.DestinationCollection(this);
                            }

                            // The resolved destination is kept only when it is an XYZ destination.
                            // Any other kind, or a name that does not resolve, adds nothing.
                            DraneZo.Annotations.XYZExplicitDestination exd3 = destinations.GetExplicitDestination(namedDestination.Name, true) as DraneZo.Annotations.XYZExplicitDestination;

                            if (exd3 != null)
                            {
                                AddDestinationBounds(exd3);
                            }
                        }
                        else
                        if (action == null && destination is DraneZo.Annotations.NamedDestination linkDestination)
                        {

                            if (destinations == null)
                            {
                                destinations = new DraneZo.DestinationCollection(this);
                            }

                            DraneZo.Annotations.XYZExplicitDestination exd4 = destinations.GetExplicitDestination(linkDestination.Name, true) as DraneZo.Annotations.XYZExplicitDestination;

                            if (exd4 != null)
                            {
                                AddDestinationBounds(exd4);
                            }
                        }
                    }
                }

                pageIndex++;
            }

        }
        /// <summary>
        /// Records the point of an XYZ destination as a 10 by 10 rectangle in the list for its
        /// target page, creating that list on first use. For example, Left 72 and Top 700 on page 3
        /// add RectangleF(72, 700, 10, 10) to destinationBounds[3]. A second link to the same point
        /// leaves the list unchanged because RectangleF compares by value.
        /// </summary>
        private void AddDestinationBounds(DraneZo.Annotations.XYZExplicitDestination destination)
        {

            System.Collections.Generic.List<System.Drawing.RectangleF>
            bounds=null;
            if(!destinationBounds.TryGetValue(destination.PageNumber,out bounds))
            {
            bounds=new System.Collections.Generic.List<System.Drawing.RectangleF>();
            destinationBounds.Add(destination.PageNumber
            ,bounds);
            }

            // Left and Top are cast to float before the rectangle is built, and the size is always
            // 10 by 10.
            System.Drawing.RectangleF
            rect=new System.Drawing.RectangleF((System.Single)destination.Left,(System.Single)
            destination.Top,10,10);

            if(!bounds.Contains(rect))
            bounds.Add(rect);
        }
        /// <summary>
        /// Records a FitR destination the same way as the XYZ overload: only its Left and Top are
        /// used, and the size is the same fixed 10 by 10.
        /// </summary>
        private void AddDestinationBounds(DraneZo.Annotations.FitRExplicitDestination destination)
        {
            System.Collections.Generic.List<System.Drawing.RectangleF>
            bounds=null;
            if(!destinationBounds.TryGetValue(destination.PageNumber,out bounds))
            {
            bounds=new System.Collections.Generic.List<System.Drawing.RectangleF>();
            destinationBounds.Add(destination.PageNumber
            ,bounds);
            }

            System.Drawing.RectangleF
            rect=new System.Drawing.RectangleF((System.Single)destination.Left,(System.Single)
            destination.Top,10,10);

            if(!bounds.Contains(rect))
            bounds.Add(rect);
        }
        /// <summary>
        /// Opens a document from a stream. It keeps the password as savedOwnerPassword and installs
        /// the security handler before the core document is parsed. Parsing starts at offset 0, and
        /// a seekable stream is then put back where the caller left it. For example, a stream at
        /// position 512 is read from 0 and returned at 512.
        /// </summary>
        void OpenStream(System.IO.Stream
         stream, System.String password,DraneZo.Security.ICustomSecurityHandler
          securityHandler)
        {
            savedOwnerPassword=password;

            SetSecurityHandler(securityHandler);
            System.Int64 position= 0;
            if(stream.CanSeek)
            {

            position=stream.Position;
            stream.Seek(0,System.IO.SeekOrigin.Begin);
            }
            else
            {
            // A non-seekable stream is replaced by an in-memory copy. Position stays 0, so the
            // later Seek rewinds the copy and the caller's original stream is not repositioned.
            BufferStream(ref stream);
            }

            // A null password selects the constructor that takes neither a password nor a security
            // handler.
            if(password!=null)
            {
            coreDocument=new PdfDocumentAccess(stream,password,securityHandler);
            }
            else
            {
            coreDocument=new PdfDocumentAccess(stream);
            }
            stream.Seek(position, System.IO.SeekOrigin.Begin);

            // InitializeDocument needs coreDocument, so it runs last.
            InitializeDocument();

        }
        /// <summary>
        /// Copies the stream into a MemoryStream and swaps it into the caller's variable through
        /// ref. The rest of the open path then reads the seekable copy, rewound to 0.
        /// </summary>
        void BufferStream(ref System.IO.Stream stream)
        {

            System.IO.MemoryStream buffer=new System.IO.MemoryStream();

            AnnotationFactory.CopyStream(stream,buffer);

            stream=buffer;

            stream.Seek(0,System.IO.SeekOrigin.Begin);
        }
        /// <summary>
        /// Opens from a path in the same order as the stream overloads: security handler first,
        /// then the core document, then InitializeDocument. No stream position is involved.
        /// </summary>
        void OpenFile(System.String path, System.String password,DraneZo.Security.ICustomSecurityHandler
         securityHandler)
        {

            SetSecurityHandler(securityHandler);
            if(password!=null)
            {
            coreDocument=new PdfDocumentAccess(path,password,securityHandler);
            }
            else
            {
            coreDocument=new PdfDocumentAccess(path);
            }
            InitializeDocument();
        }
        /// <summary>
        /// Stream variant that also passes unethicalreading to the core document. Apart from that
        /// flag and the guarded rewind, it follows the same steps as OpenStream.
        /// </summary>
        void OpenStreamWithOptions(System.IO.Stream stream,System.String password,System.Boolean unethicalreading,DraneZo.Security.ICustomSecurityHandler securityHandler)
        {

            savedOwnerPassword=password;

            SetSecurityHandler(securityHandler);
            System.Int64 stpos=0;
            if(stream.CanSeek)
            {
            stpos=stream.Position;
            stream.Seek(0,System.IO.SeekOrigin.Begin);
            }
            else
            {
            BufferStream( ref stream);
            }
            if (password != null)
            {
                coreDocument = new PdfDocumentAccess(stream, password, unethicalreading, securityHandler);
            }
            else
            {
                coreDocument = new PdfDocumentAccess(stream, unethicalreading);
            }
            // Seek on an already disposed stream throws ObjectDisposedException. That is tolerated
            // only when unethicalreading is true; otherwise the bare throw rethrows it with its
            // original stack.
            try
            {
            stream.Seek(stpos, System.IO.SeekOrigin.Begin);
            }
            catch(System.ObjectDisposedException)
            {
            if(!unethicalreading)
            {
            throw;
            }
            }

            InitializeDocument();
        }
        /// <summary>
        /// Only queues the metadata on metadataItems; nothing is attached to the core document
        /// here.
        /// </summary>
        internal void AddMetadata(Metadata mdt)
        {
            this.metadataItems.Add(mdt);
        }
        /// <summary>
        /// Attaches metadata only when it has at least one item, so null or empty metadata leaves
        /// the document unchanged. The flag passed is true when the access is not incremental.
        /// </summary>
        internal static void ApplyMetadata(PdfDocumentAccess access, Metadata mdt)
        {
            if (mdt != null && mdt.GetItems().GetCount() > 0)
            {
                access.GetDocumentNode().AttachMetadata(mdt.GetItems(), !access.IsIncremental());
            }
        }
        /// <summary>
        /// Writes the title to both the Info dictionary and the XMP metadata root, so the two
        /// stores carry the same title.
        /// </summary>
        public void SetTitle(System.String title)
        {
            TitleWriter.SetInfoTitle(title, this, null);
            TitleWriter.SetXmpTitle(title, coreDocument.GetXmpMetadata().GetRoot());
        }
        public DraneZo.Collection Collection
        {
            get
            {
                // Returns embeddedFiles only while the core document node has a collection;
                // otherwise it returns null, even though the wrapper exists.
                ThrowIfDisposed();
                if (coreDocument.GetDocumentNode().GetCollection() == null)
                {
                    return null;
                }
                return embeddedFiles;
            }
            set
            {
                ThrowIfDisposed();
                // Setting removes the core collection and then adds a blank page if the document
                // has none, so at least one page remains.
                coreDocument.RemoveCollection();
                if (Pages.Count == 0)
                {
                    Pages.Add();
                }
            }
        }
        internal System.Boolean IsModified()
        {
            return isLocked;
        }
        internal System.Boolean IsDirty()
        {
            return isDirty;
        }
        internal void SetDirty(System.Boolean value)
        {
            isDirty = value;
        }
        public System.String Version
        {
            get
            {
                ThrowIfDisposed();
                // The version is formatted with a decoded format string under the invariant
                // culture, so the result does not depend on the current thread culture.
                return coreDocument.GetVersion().ToString(StringDecoder.Decode(-1297259251), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        public DraneZo.Annotations.IAppointment OpenAction
        {
            get
            {
                ThrowIfDisposed();

                // A catalog without the open-action entry yields null instead of converting a
                // missing value.
                if (!coreDocument.GetDocumentNode().GetParent().ContainsKey(StringDecoder.Decode(-1297994826)))
                {
                    return null;
                }

                return ActionConverter.Convert(coreDocument.GetDocumentNode().GetParent()[StringDecoder.Decode(-1297994826)].GetParent());
            }
            set
            {
                ThrowIfDisposed();
                // Assigning null calls SetParentDocument(null) and returns without storing
                // anything.
                if (value == null)
                {
                    coreDocument.GetDocumentNode().SetParentDocument(null);
                    return;
                }

                // The converted object, and each of its values whose IsVisibleOnScreen is false,
                // get SetColorSpace with the document node before the object is stored in the
                // catalog.
                IPdfObject ipn = ActionConverter.Convert(coreDocument.GetDocumentNode(), value);
                ipn.SetColorSpace(coreDocument.GetDocumentNode());

                foreach (IPdfObject item in ipn.GetParent().GetValues())
                {
                    if (!item.IsVisibleOnScreen())
                    {
                        item.SetColorSpace(coreDocument.GetDocumentNode());
                    }
                }

                coreDocument.GetDocumentNode().GetParent().SetItem(StringDecoder.Decode(-1297994826), ipn);
            }
        }
        /// <summary>
        ///  Specifies whether to hide the viewer application's tool bars when the document is active
        /// /HideToolBar = true or false
        /// If true, hide the viewer application's tool bars when the document is active.
        /// If false (the default), do not hide the viewer application's tool bars
        /// </summary>
        public System.Boolean HideToolBar
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                // The getter returns false when the viewer preferences dictionary comes back null
                // or lacks the entry. The setter asks for the dictionary with true before writing.
                return pl != null && AnnotationFactory.GetBoolean(pl, StringDecoder.Decode(-1297989873), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297989873), new BooleanObject(value));
            }
        }
        /// <summary>
        ///  Specifies whether to hide the viewer application's menu bar when the document is active 
        /// /HideMenubar = true or false
        /// If true, hide the viewer application's menu bar when the document is active. 
        /// If false (the default), do not hide the viewer application's menu bar.
        /// </summary>
        public System.Boolean HideMenubar
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                return pl != null && AnnotationFactory.GetBoolean(pl, StringDecoder.Decode(-1297989859), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297989859), new BooleanObject(value));
            }
        }
        /// <summary>
        ///  Specifies whether to hide user interface elements in the document's window (such as scroll bars and navigation controls), leaving only the document's contents displayed.  
        /// 
        /// /HideWindowUI = true or false
        /// If true, hide the viewer application's tool bars, menu bars, and other user interface elements when the document is active, leaving only the document's contents displayed on the screen.
        /// If false (the default), do not hide any user interface elements.
        /// </summary>
        public System.Boolean HideWindowUI
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                return pl != null && AnnotationFactory.GetBoolean(pl, StringDecoder.Decode(-1297991437), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297991437), new BooleanObject(value));
            }
        }
        public System.Boolean FitWindow
        {
            get
            {
                // Read like the other viewer-preference flags: false when there is no preferences
                // dictionary or no entry.
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                return pl != null && AnnotationFactory.GetBoolean(pl, StringDecoder.Decode(-1297991482), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297991482), new BooleanObject(value));
            }
        }
        public System.Boolean CenterWindow
        {
            get
            {
                // False is reported unless the preferences dictionary exists and holds a true
                // entry.
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                return pl != null && AnnotationFactory.GetBoolean(pl, StringDecoder.Decode(-1297991466), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297991466), new BooleanObject(value));
            }
        }
        public System.Boolean DisplayDocTitle
        {
            get
            {
                // Same pattern as the other flags: a missing dictionary or entry reads as false.
                ThrowIfDisposed();
                IDictionaryNode pl1 = GetViewerPreferences(false);
                return pl1 != null && AnnotationFactory.GetBoolean(pl1, StringDecoder.Decode(-1297259237), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297259237), new BooleanObject(value));
            }
        }
        public DraneZo.PageCollection Pages
        {
            get
            {
                // The collection wrappers are created in InitializeDocument; these getters only
                // add the disposal check before returning them.
                ThrowIfDisposed();
                return pageCollection;
            }
        }
        public DraneZo.OutlineCollection Outlines
        {
            get
            {
                ThrowIfDisposed();
                return outlineCollection;
            }
        }
        public DraneZo.Annotations.DocumentActionCollection Actions
        {
            get
            {
                ThrowIfDisposed();
                return actionCollection;
            }
        }
        public DraneZo.Forms.Form Form
        {
            get
            {
                ThrowIfDisposed();
                return form;
            }
        }
        public DraneZo.EmbeddedFileCollection EmbeddedFiles
        {
            get
            {
                ThrowIfDisposed();
                return embeddedFiles;
            }
        }
        public DraneZo.Direction Direction
        {
            //Gets the direction for default reading order.
            get
            {
                ThrowIfDisposed();

                // With no viewer preferences, the default L2R is returned; otherwise the stored
                // value goes through DirectionConverter.FromValue.
                IDictionaryNode pl = GetViewerPreferences(false);
                if (pl != null)
                {
                    return DirectionConverter.FromValue(AnnotationFactory.GetInteger(pl, StringDecoder.Decode(-1297991551)));
                }

                return DraneZo.Direction.L2R;
            }
            set
            {
                ThrowIfDisposed();

                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297991551), new NameObject2(DirectionConverter.ToName(value)));
            }
        }
        public DraneZo.PageMode PageMode
        {
            // Get/Set page mode(bookmarks, thumbnails etc) which should be applied when document is loaded in viewer
            get
            {
                ThrowIfDisposed();
                // Page mode is kept in the catalog itself rather than in viewer preferences, so it
                // is read from the document node's parent.
                return PageModeConverter.FromValue(AnnotationFactory.GetInteger(coreDocument.GetDocumentNode().GetParent(), StringDecoder.Decode(-1297994795)));
            }
            set
            {
                ThrowIfDisposed();

                coreDocument.GetDocumentNode().GetParent().SetItem(StringDecoder.Decode(-1297994795), new NameObject2(PageModeConverter.ToName(value)));
            }
        }
        public DraneZo.PageMode NonFullScreenPageMode
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                if (pl != null)
                {
                    return PageModeConverter.FromValue(AnnotationFactory.GetInteger(pl, StringDecoder.Decode(-1297991515)));

                }

                // UseNone is returned when no viewer preferences exist.
                return DraneZo.PageMode.UseNone;

            }
            set
            {
                ThrowIfDisposed();

                // FullScreen and UseAttachments are rejected before viewer preferences are
                // requested, so a rejected value leaves the document unchanged.
                if (value == DraneZo.PageMode.FullScreen || value ==  DraneZo.PageMode.UseAttachments)  throw new System.ArgumentException(StringDecoder.Decode(-1297258771));

                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297991515), new NameObject2(PageModeConverter.ToName(value)));
            }
        }
        public DraneZo.PageLayout PageLayout
        {
            //get/Set the layout that should be used when the document is loaded in viewer
            get
            {
                ThrowIfDisposed();
                return PageLayoutConverter.FromValue(AnnotationFactory.GetInteger(coreDocument.GetDocumentNode().GetParent(), StringDecoder.Decode(-1297994812)));
            }
            set
            {
                ThrowIfDisposed();
                // Default is stored by removing the catalog entry rather than by writing a name.
                if (value == DraneZo.PageLayout.Default)
                {
                    coreDocument.GetDocumentNode().GetParent().Remove(StringDecoder.Decode(-1297994812));
                }
                else 
                {
                    coreDocument.GetDocumentNode().GetParent().SetItem(StringDecoder.Decode(-1297994812), new NameObject2(
                        PageLayoutConverter.ToName(value)));
                }
            }
        }
        public DraneZo.PrintDuplex Duplex
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl = GetViewerPreferences(false);
                if (pl != null)
                {
                    return DuplexConverter.FromValue(AnnotationFactory.GetInteger(pl, StringDecoder.Decode(-1297258821)));
                }

                // Simplex is reported when no viewer preferences dictionary exists.
                return PrintDuplex.Simplex;
            }
            set
            {
                ThrowIfDisposed();

                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297258821), new NameObject2(DuplexConverter.ToName(value)));
            }
        }
        public DraneZo.PrintScaling PrintScaling
        {
            get
            {
                ThrowIfDisposed();

                IDictionaryNode pl = GetViewerPreferences(false);
                // AppDefault is returned when there is no viewer preferences dictionary.
                if (pl == null) { return DraneZo.PrintScaling.AppDefault; }

                return PrintScalingConverter.FromValue(
                AnnotationFactory.GetInteger(pl, StringDecoder.Decode(-1297258876)));
            }
            set
            {
                ThrowIfDisposed();

                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297258876), 
                PdfObjectFactory.CreateName(PrintScalingConverter.ToName(value)));
            }
        }

        //
        // Summary:
        //     Gets or sets whether PDF file or document contains instructions for print with
        //     printer selection copies or document pages opened on specific paper tray.
        //     
        // /PickTrayByPDFSize boolean value
        // (Optional;
        // PDF 1.7) A flag indicating whether the PDF page size 
        // should be used to select a paper input tray.
        // If PickTrayByPDFSize is true, the check box in 
        // the Print dialog associated with input tray selection is
        // checked
        // Default value: false.
        public System.Boolean PickTrayByPdfSize
        {
            get
            {
                ThrowIfDisposed();
                IDictionaryNode pl1 = GetViewerPreferences(false);
                return pl1 != null && AnnotationFactory.GetBoolean(pl1, StringDecoder.Decode(-1297258853), false);
            }
            set
            {
                ThrowIfDisposed();
                GetViewerPreferences(true).SetItem(StringDecoder.Decode(-1297258853), PdfObjectFactory.CreateBoolean(value));
            }
        }
        public System.String FileName
        {
            get
            {
                ThrowIfDisposed();
                return fileName;
            }
        }
        public DraneZo.DocumentInfo Info
        {
            get
            {
                ThrowIfDisposed();
                return documentInfo;
            }
        }
        public DraneZo.Metadata Metadata
        {
            get
            {
                ThrowIfDisposed();
                // Built on first access from the security object and the document node, then
                // cached for later calls.
                if (metadata == null)
                {
                    metadata = new DraneZo.Metadata(coreDocument.GetDocumentNode().GetSecurity(), coreDocument.GetDocumentNode());
                }
                return metadata;
            }
        }
        /// <summary>
        /// Refreshes structParentOffset from the structure root's entry when a renderer exists and
        /// the entry is present. With a renderer but no entry, the previously cached value is
        /// returned; without a renderer, the field is reset to 0.
        /// </summary>
        internal System.Int32 GetStructParentOffset()
        {
            if (coreDocument.GetDocumentNode().GetRenderer() != null)
            {
                if (coreDocument.GetDocumentNode().GetRenderer().GetParent()[StringDecoder.Decode(-1297258893)] != null)
                    structParentOffset = coreDocument.GetDocumentNode().GetRenderer().GetParent()[StringDecoder.Decode(-1297258893)].GetFilter().GetInt();
            }
            else structParentOffset = 0;
            return structParentOffset;
        }
        /// <summary>
        /// Writes the offset as a number only when a structure renderer exists; otherwise the call
        /// has no effect and the cached field is not touched.
        /// </summary>
        internal void SetStructParentOffset(System.Int32 offset)
        {
            if (coreDocument.GetDocumentNode().GetRenderer() != null)
                coreDocument.GetDocumentNode().GetRenderer().GetParent().SetItem(StringDecoder.Decode(-1297258893), new NumberValue((System.Double)offset));
        }
        /// <summary>
        /// Retrieves logical structure for this document
        /// </summary>
        public DraneZo.Structure.RootElement LogicalStructure
        {
            get
            {
                ThrowIfDisposed();
                // A missing structure root, or one without a parent dictionary, gives null.
                // Otherwise the root element is created once and cached.
                if (coreDocument.GetDocumentNode().GetRenderer()==null || coreDocument.GetDocumentNode().GetRenderer().GetParent()==null) return null;
                if (logicalRoot == null)
                {
                    logicalRoot = (DraneZo.Structure.RootElement)ElementFactory.CreateElement(coreDocument.GetDocumentNode().GetRenderer(), null);
                }
                return logicalRoot;
            }
        }
        internal void ApplyOptionalContent()
        {
            // Optional content groups are built only when HasLayers reports layers.
            if (HasLayers())
            {
                BuildOptionalContentGroups();
            }
        }
        /// <summary>
        /// Turns each page's unapplied layers into optional content group objects and wraps their
        /// contents in marked content. The document-level containers are fetched or created once
        /// before the loop, so every page appends to the same group list and order list. For
        /// example, page 2 with two unapplied layers adds two indirect objects to both lists and
        /// two entries, keyed by the layers' Ids, to that page's properties.
        /// </summary>
        internal void BuildOptionalContentGroups()
        {
            DraneZo.Page pga;
            IDocumentNode4 doc = coreDocument.GetDocumentNode();
            DraneZo.Layer layer;
            System.Int32 j;
            System.Int32 k;
            IListNode reference;
            IDictionaryNode ocProperties = GetDefaultViewConfig();
            IDictionaryNode ocgDictionary;
            IObjectList ocgs = GetOcgList();
            IDictionaryNode defaultConfig = GetAlternateConfig();
            IObjectList order = GetAlternateList();
            //for each pages
            for (j = 1; j <= Pages.Count ; j++)
            {
                // Pages is indexed from 1 to Count here.
                pga = Pages[j];
                if (pga.Layers == null || pga.Layers.Count == 0)
                {
                    continue;
                }

                // The interrupt check runs once for each page that has layers, before any object
                // is created for that page.
                DraneZo.Multithreading.InterruptMonitor.ThrowIfInterrupted();

                IDictionaryNode properties = GetPageOcProperties(pga);
                for (k = 0; k <= pga.Layers.Count - 1; k++)
                {
                    layer = pga.Layers[k];
                    // Layers already applied are skipped and get no new group.
                    if (layer.IsApplied())
                        continue;
                    // Each group dictionary is wrapped in an indirect object that takes the next
                    // object number with generation 0. It is registered in the cross-reference
                    // table, and the lists below refer to it by that reference.
                    ocgDictionary = new ContentStream(doc);
                    reference = PdfObjectFactory.CreateIndirectObject(doc, doc.XrefTable().GetNextObjectNumber(), 0, ocgDictionary);
                    doc.XrefTable().Register(reference);
                    ocgDictionary.AddByName(StringDecoder.Decode(-1297759484),
                    new NameObject2(StringDecoder.Decode(-1297258933)));

                    ocgDictionary.AddByName(StringDecoder.Decode(-1297759322),
                    new PdfString(doc, layer.Name));
                    ocgs.Add(reference);
                    order.Add(reference);
                    // The same layer.Id is used as the BDC operand below, which ties the marked
                    // content to this properties entry.
                    properties.AddByName(layer.Id, reference);
                    // A layer with no contents still gets a group, but it adds no marked content
                    // to the page.
                    if (layer.Contents.Count != 0)
                    {
                        pga.Contents.Add(new DraneZo.Operators.BDC(StringDecoder.Decode(-1297272704), new NameObject2(layer.Id)));
                        pga.Contents.Add(layer.Contents);
                        pga.Contents.Add(new DraneZo.Operators.EMC());
                    }
                }
                // The page's properties go into its resources. The shared group list, order list
                // and configuration are then written into the catalog after each page, so later
                // pages store the same instances again.
                pga.Resources.PropertyDictionary.SetItem(StringDecoder.Decode(-1297751074),
                properties);
                ocProperties.SetItem(StringDecoder.Decode(-1297258927), ocgs);
                defaultConfig.SetItem(StringDecoder.Decode(-1297991350), order);
                ocProperties.SetItem(StringDecoder.Decode(-1297744552), defaultConfig);
                doc.GetParent().SetItem(StringDecoder.Decode(-1297258916),
                ocProperties);
            }
        }
        /// <summary>
        /// Each of these helpers returns the existing object from the core optional content, or
        /// else a new empty one that is not yet attached. BuildOptionalContentGroups attaches
        /// whatever they return.
        /// </summary>
        private IDictionaryNode GetDefaultViewConfig()
        {
            IDictionaryNode a1 = coreDocument.GetDocumentNode().GetOptionalContent().GetDefaultConfig();
            if (a1 != null) return a1;

            return PdfObjectFactory.CreateDictionary(coreDocument.GetDocumentNode(), default(System.Nullable<System.Boolean>));
        }
        private IObjectList GetOcgList()
        {
            IObjectList a1 = coreDocument.GetDocumentNode().GetOptionalContent().GetOcgs();
            if (a1 != null) return a1;

            return PdfObjectFactory.CreateArray(coreDocument.GetDocumentNode());
        }
        private IDictionaryNode GetAlternateConfig()
        {
            IDictionaryNode a1 = coreDocument.GetDocumentNode().GetOptionalContent().GetAlternateConfig();
            if (a1 != null) return a1;

            return PdfObjectFactory.CreateDictionary(coreDocument.GetDocumentNode(), default(System.Nullable<System.Boolean>));
        }
        private IObjectList GetAlternateList()
        {
            IObjectList a1 = coreDocument.GetDocumentNode().GetOptionalContent().GetAlternateOcgs();
            if (a1 != null) return a1;

            return PdfObjectFactory.CreateArray(coreDocument.GetDocumentNode());
        }
        private IDictionaryNode GetPageOcProperties(DraneZo.Page page)
        {
            // Returns the page's own properties dictionary when present; otherwise it returns a
            // new empty one, which the caller stores in the page resources.
            IDictionaryNode a1 = page.GetPropertiesDictionary();
            if (a1 != null) return a1;

            return PdfObjectFactory.CreateDictionary(coreDocument.GetDocumentNode(), default(System.Nullable<System.Boolean>));
        }
    }
}
