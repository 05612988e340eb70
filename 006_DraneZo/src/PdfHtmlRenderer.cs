/*
 * Visits a tree of layout nodes and writes what it meets onto pages of a DraneZo document: page
 * boxes, vector paths, text runs, images, links, bookmarks and form fields. Refresh takes items
 * from a queue and lets each accept this visitor; EnterEos opens a page and counts the sized items
 * nested in it, and LeaveEos writes the collected operators into the page once that count falls
 * back to zero. Effects and named groups send output into a separate object by pushing the current
 * content, path renderer and transform layer, and popping them when the group ends. Text is drawn
 * after font lookup, run splitting and per-run placement, while input elements become fields in
 * the document form. Bookmarks stay pending until AddPendingBookmarks moves them into the
 * outlines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Render document to PDF format as it is without reflow.
/// </summary>
internal partial class PdfHtmlRenderer : NodeVisitor8, ICollectionHolder<SizedItem>, IBufferPool<SizedItem>, IDisposable
{
    /// <summary>
    /// Active PDF page.
    /// </summary>
    protected DraneZo.Page CurrentPage;
    /// <summary>
    /// Active PDF document.
    /// </summary>
    protected DraneZo.Document Document;
    /// <summary>
    /// Renderer of path segments.
    /// </summary>
    private PathRenderer pathRenderer;
    /// <summary>
    /// Facade object for drawing text.
    /// </summary>
    protected DraneZo.Text.TextBuilder TextWriter;
    /// <summary>
    /// Bookmarks builder.
    /// </summary>
    private DraneZo.Facades.Bookmarks bookmarks;
    /// <summary>
    /// Operators collected for the active page.
    /// </summary>
    private OperatorList operators;
    /// <summary>
    /// Flag representing rotated output.
    /// </summary>
    protected bool IsRotated;
    /// <summary>
    /// Flag whether to draw borders of form fields.
    /// </summary>
    private bool drawBorders;
    /// <summary>
    /// Horizontal shift accumulated by bold text.
    /// </summary>
    private double boldOffset;
    /// <summary>
    /// Release scope of the active page.
    /// </summary>
    private ReleaseScope releaseScope;
    /// <summary>
    /// Layout of the target page, when rendering into an existing page.
    /// </summary>
    private PageLayout6 pageLayout;
    /// <summary>
    /// Flag, indicating that a page is currently open.
    /// </summary>
    private bool pageOpen;
    /// <summary>
    /// Number of elements to be rendered.
    /// </summary>
    protected int pendingElements;
    /// <summary>
    /// When true, VisitVem calls SetNoToggleToOff(false) on a radio group each time one of its
    /// options is marked as selected.
    /// </summary>
    private bool radioPending;
    /// <summary>
    /// Read through the virtual IsFormsEnabled; when it is true, VisitVem also applies the mark
    /// kind and box style attributes of an element to its radio group.
    /// </summary>
    public bool FormsEnabled;
    /// <summary>
    /// When set, VisitMzu passes each text field value through NormalizeFieldValue, which replaces
    /// one fixed substring and removes another; when clear, the display text is used unchanged.
    /// </summary>
    internal bool normalizeFieldValues;
    /// <summary>
    /// Semaphore for finishing rendering.
    /// </summary>
    private volatile int activeRenders;
    /// <summary>
    /// Queue of items to be rendered.
    /// </summary>
    private QueuedPool<SizedItem> queue;
    /// <summary>
    /// Progress handler.
    /// </summary>
    private BoundedCache<SizedItem> entries;
    /// <summary>
    /// Current content node.
    /// </summary>
    public INode2 Content;
    /// <summary>
    /// Options used to load the source.
    /// </summary>
    internal DraneZo.LoadOptions loadOptions;

    /// <summary>
    /// Operators handed to this tracker are added to the page content builder and applied to the
    /// page resources in LeaveEos, then cleared; VisitZkg also adds them to the page builder after
    /// every text block. The protected copy constructor shares this same instance.
    /// </summary>
    protected ContentOperatorList ResourceTracker = new ContentOperatorList();
    /// <summary>
    /// Current graphics state of transform matrix.
    /// </summary>
    private Stack<Stack<TransformMatrix4>> transformStack = new Stack<Stack<TransformMatrix4>>();
    /// <summary>
    /// Fonts cache for detected faces.
    /// </summary>
    private Dictionary<string, OpenTypeFont> fontCache = new Dictionary<string, OpenTypeFont>();
    /// <summary>
    /// Guards activeRenders: the increment in TryBeginRender and the decrement at the end of
    /// Refresh both take this lock.
    /// </summary>
    private object renderLock = new object();
    /// <summary>
    /// Holds the outer Content while a group is open. BeginGroup pushes here and EndGroup or
    /// EndGroupAsResource pops, so its depth always equals that of rendererStack.
    /// </summary>
    private Stack<INode2> contentStack = new Stack<INode2>();
    /// <summary>
    /// Holds the outer path renderer while a group is open, pushed and popped together with
    /// contentStack.
    /// </summary>
    private Stack<PathRenderer> rendererStack = new Stack<PathRenderer>();
    /// <summary>
    /// Maps an element name to the resource name made the first time a group of that name was
    /// rendered, so later elements with the same name reuse the resource instead of drawing their
    /// children again.
    /// </summary>
    private Dictionary<string, string> groupResources = new Dictionary<string, string>();

    /// <summary>
    /// Default color.
    /// </summary>
    private DraneZo.Color linkColor = DraneZo.Color.DarkBlue;

    /// <summary>
    /// Fonts registered in the form resources.
    /// </summary>
    private Dictionary<string, DraneZo.Text.Font> formFonts = new Dictionary<string, DraneZo.Text.Font>();

    /// <summary>
    /// Page number to group name to radio field. Options with the same group name on one page join
    /// a single field, while the same name on another page starts a new field.
    /// </summary>
    private readonly Dictionary<int, Dictionary<string, DraneZo.Forms.RadioButtonField>> radioGroups =
        new Dictionary<int, Dictionary<string, DraneZo.Forms.RadioButtonField>>();

    #region Constructors

    /// <summary>
    /// Builds a one-page placeholder PDF in memory so that Document is usable right after
    /// construction; pathRenderer, operators and TextWriter stay unset until BeginPage opens a
    /// page.
    /// </summary>
    public PdfHtmlRenderer()
    {
        // At least some dummy document should be created
        IPdfDocument emptyPdf = PdfDocumentFactory.Create(DraneZo.PdfVersion.v_1_7, StringDecoder2.GetString(1580717323), StringDecoder2.GetString(1580717323), StringDecoder2.GetString(1580717323));
        emptyPdf.GetOutlines().AddPages(1);

        // The placeholder is saved into a memory stream and read back through the Document
        // constructor, so Document is a DraneZo.Document rather than the factory object.
        MemoryStream out_ = new MemoryStream();
        emptyPdf.SaveAs(out_, new DraneZo.PdfSaveOptions());
        Document = new DraneZo.Document(out_);
    }

    /// <summary>
    /// Constructor with content node.
    /// </summary>
    /// <param name="content">Content node.</param>
    public PdfHtmlRenderer(INode2 content)
    {
        // Drawing goes to the builder of the given content node; Document is not set by this
        // constructor.
        Content = content;
        pathRenderer = new PathRenderer(content.GetBuilder().CreateC());
        operators = new OperatorList();
    }

    /// <summary>
    /// Constructor with document.
    /// </summary>
    /// <param name="doc">Target document.</param>
    public PdfHtmlRenderer(DraneZo.Document doc)
    {
        // Pages are added to this document by BeginPage when no page layout is given.
        Document = doc;
    }

    /// <summary>
    /// Constructor with page layout.
    /// </summary>
    /// <param name="layout">Target page layout.</param>
    public PdfHtmlRenderer(PageLayout6 layout)
    {
        // With a layout, BeginPage takes the layout's work page and its owner document instead of
        // adding a page, and GetFont uses the static shared font cache.
        pageLayout = layout;
    }

    /// <summary>
    /// Protected constructor.
    /// </summary>
    /// <param name="other">Instance to be copied.</param>
    protected PdfHtmlRenderer(PdfHtmlRenderer other)
    {
        // The copy shares, rather than duplicates, the transform stack, font cache, operator list,
        // resource tracker and bookmarks, so anything added through the copy is seen by the
        // original. Queue, entries, group stacks, group resources, form fonts, radio groups, link
        // color and radioPending are not copied and start fresh.
        SetPageOpen(other.IsPageOpen());
        CurrentPage = other.CurrentPage;
        // A new builder node is made from the other instance's current page, so other.CurrentPage
        // must be set before copying.
        Content = other.CurrentPage.InternalNode.CreateA();
        Document = other.Document;
        pathRenderer = other.pathRenderer;
        TextWriter = other.TextWriter;
        ResourceTracker = other.ResourceTracker;
        bookmarks = other.bookmarks;
        transformStack = other.transformStack;
        operators = other.operators;
        IsRotated = other.IsRotated;
        drawBorders = other.drawBorders;
        fontCache = other.fontCache;
        boldOffset = other.boldOffset;
        releaseScope = other.releaseScope;
        pageLayout = other.pageLayout;
        pageOpen = other.IsPageOpen();
        pendingElements = other.pendingElements;
        EnableForms(other.IsFormsEnabled());
        normalizeFieldValues = other.normalizeFieldValues;
        loadOptions = other.loadOptions;
    }
    #endregion

    #region Fields

    /// <summary>
    /// Static, so it is shared by every renderer instance; GetFont uses it only when a page layout
    /// is present, always under sharedFontsLock, and ClearSharedFonts empties it.
    /// </summary>
    private static Dictionary<string, DraneZo.Text.Font> sharedFonts = new Dictionary<string, DraneZo.Text.Font>();
    private static readonly object sharedFontsLock = new object();

    #endregion

    #region Properties

    /// <summary>
    /// Virtual so derived renderers can supply the flag; the copy constructor reads and writes it
    /// through these two methods.
    /// </summary>
    public virtual bool IsFormsEnabled() { return FormsEnabled; }

    public virtual void EnableForms(bool value) { FormsEnabled = value; }

    /// <summary>
    /// Get PDF document.
    /// </summary>
    /// <returns>PDF document.</returns>
    public DraneZo.Document GetDocument() { return Document; }

    public bool GetRotated() { return IsRotated; }

    public void SetRotated(bool value) { IsRotated = value; }

    /// <summary>
    /// When true, form fields get inflated rectangles and a one-unit border; when false, borders
    /// have width zero.
    /// </summary>
    public bool GetDrawBorders() { return drawBorders; }

    public void SetDrawBorders(bool value) { drawBorders = value; }

    /// <summary>The default color of anchors. </summary>
    /// <returns>Default color</returns>
    public DraneZo.Color GetLinkColor() { return linkColor; }

    /// <summary>
    /// The default color of anchors.
    /// </summary>
    /// <param name="value">Default color.</param>
    public void SetLinkColor(DraneZo.Color value) { linkColor = value; }

    /// <summary>
    /// Determine whether output goes into an existing page layout.
    /// </summary>
    private bool HasPageLayout()
    {
        return pageLayout != null;
    }

    private bool IsPageOpen()
    {
        return pageOpen;
    }

    private void SetPageOpen(bool value)
    {
        pageOpen = value;
    }

    internal bool IsRadioPending() { return radioPending; }

    internal void SetRadioPending(bool value) { radioPending = value; }

    /// <summary>
    /// Queue from which Refresh takes items; it must be set before Refresh runs.
    /// </summary>
    public QueuedPool<SizedItem> GetCollection() { return queue; }

    public void SetCollection(QueuedPool<SizedItem> value) { queue = value; }

    /// <summary>
    /// Receives any exception thrown while rendering and is closed at the end of every Refresh that
    /// starts.
    /// </summary>
    public BoundedCache<SizedItem> GetEntries() { return entries; }

    public void SetEntries(BoundedCache<SizedItem> value) { entries = value; }

    /// <summary>
    /// Used by TryBeginRender as the limit: a start is refused only when activeRenders is greater
    /// than 1. Traced: the first call sees 0 and raises it to 1, a second sees 1 and raises it to
    /// 2, a third sees 2 and is refused.
    /// </summary>
    public int Order()
    {
        return 1;
    }

    public void OnPageSaved(int pageNumber)
    {
    }

    #endregion

    #region Methods
    /// <summary>
    /// This method performs rendering.
    /// </summary>
    public void Refresh()
    {
        // Both the queue and the entries must be set; otherwise an ArgumentException is thrown
        // before the counter is touched.
        if (queue == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581224717));
        }
        if (entries == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581224749));
        }
        // A refused start logs and returns; the try block is never entered, so the finally does
        // not decrement a counter that was not raised.
        if (!TryBeginRender())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }
        try
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            KeyValuePair<int, SizedItem> item;
            // The loop stops on the first item whose key is -1 or whose value is null.
            while ((item = queue.TakeNext()).Key != -1 && item.Value != null)
            {
                // Each item drives the visitor callbacks of this class, such as EnterEos, VisitZkg
                // and LeaveEos.
                item.Value.Accept(this);
                int key = item.Key;
                TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1580695584), key.ToString()), this);
            }
        }
        catch (Exception e)
        {
            // An exception from any item ends the loop and goes to entries instead of being
            // rethrown; the finally block still runs.
            entries.OnError(e);
        }
        finally
        {
            // Bookmarks are added to the outlines on every exit path and then cleared, so
            // SaveDocument does not add them again.
            AddPendingBookmarks();
            // Entries are closed on every path that got past TryBeginRender, after pending
            // bookmarks are added.
            entries.Close();
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            // Pairs with the increment made under the same lock in TryBeginRender.
            lock (renderLock)
            {
                activeRenders--;
            }
        }
    }

    private bool TryBeginRender()
    {
        // Fast refusal without the lock; the same test is repeated under the lock because another
        // thread may change the count in between.
        if (activeRenders > Order())
        {
            return false;
        }
        bool result;
        // The loop repeats only when ThreadInterruptedException is thrown while the lock is taken;
        // every other path breaks out after one attempt.
        while (true)
        {
            try
            {
                object syncObj = renderLock;
                bool lockTaken = false;
                try
                {
                    // lockTaken tells the finally block whether Monitor.Exit is due, so the lock
                    // is released only when it was acquired.
                    Monitor.Enter(syncObj, ref lockTaken);
                    if (activeRenders > Order())
                    {
                        result = false;
                        break;
                    }
                    // Refresh decreases the count again when it ends.
                    activeRenders++;
                    // The counter has been raised, and Refresh lowers it again in its finally
                    // block.
                    result = true;
                    break;
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(syncObj);
                }
            }
            catch (ThreadInterruptedException) { }
        }
        return result;
    }

    public void AcceptRenderable(Node5 node)
    {
        node.Accept(this);
    }

    /// <summary>
    /// Determines the number of nested elements to be rendered.
    /// </summary>
    private void CountNestedItems(CompositeNode4 nodes)
    {
        // Walks the children depth first; a child that is not a CompositeNode4 is skipped together
        // with everything below it.
        for (int i = 0; i < nodes.GetChildCount(); i++)
        {
            CompositeNode4 child = nodes[i] as CompositeNode4;
            if (child == null)
            {
                continue;
            }

            // Every SizedItem among the composite descendants adds one. Example: a page with two
            // sized children, one of which holds another sized child, adds 3 here, and BeginPage
            // adds 1 for the page, so LeaveEos must run four times before the page is finished.
            if (child is SizedItem)
            {
                pendingElements++;
            }

            CountNestedItems(child);
        }
    }

    /// <summary>
    /// Creates PDF page.
    /// </summary>
    /// <param name="node">Node that is represented by page.</param>
    private void BeginPage(SizedItem node)
    {
        // A nested sized item calls EnterEos while the page is already open; it returns here
        // because it was counted when the outer page opened.
        if (IsPageOpen())
        {
            return;
        }
        // One for the page node itself, then one for each nested sized item.
        pendingElements++;

        CountNestedItems(node);

        // With a layout, the work page and its owner document become the targets; when the layout
        // does not use its source page, SyncOutlines(false) is called here and SyncOutlines(true)
        // in LeaveEos.
        if (HasPageLayout())
        {
            CurrentPage = pageLayout.GetWorkPage();
            Document = CurrentPage.OwnerDocument;
            if (!pageLayout.GetUseSourcePage())
            {
                pageLayout.SyncOutlines(false);
            }
        }
        else
        {
            // Without a layout, a new page is added and sized from the node's width and height.
            CurrentPage = Document.Pages.Add();
            CurrentPage.SetPageSize(node.GetWidth(), node.GetHeight());
        }

        // The release scope is entered for the page's resolved settings and left again in
        // LeaveEos.
        releaseScope = ReleaseScope.Attach(CurrentPage.InternalNode.GetResolvedSettings());
        releaseScope.Enter();
        // Path segments of the page go through this renderer, which is given the page height.
        pathRenderer = new PathRenderer(CurrentPage.InternalNode.CreateA().GetBuilder().CreateC(), (float)CurrentPage.PageInfo.Height);
        // With a layout, operators start empty; otherwise the list is built over the page's
        // existing contents.
        operators = HasPageLayout() ? new OperatorList() : new OperatorList(CurrentPage.Contents);
        TextWriter = new DraneZo.Text.TextBuilder(CurrentPage, operators);
        // This saved graphics state is restored in LeaveEos just before the operators are written
        // to the page.
        TextWriter.GetContext().GetWriter().SaveGraphicsState();
        SetPageOpen(true);
        // Content is a fresh builder node of the page and becomes the target of groups, images and
        // clip operators.
        Content = CurrentPage.InternalNode.CreateA();
    }

    /// <summary>
    /// Creates bookmarks in the document outlines.
    /// </summary>
    public void AddPendingBookmarks()
    {
        // Nothing to do when no bookmark was ever added.
        if (bookmarks == null)
        {
            return;
        }
        for (int i = 0; i < bookmarks.Count; i++)
        {
            // Each pending bookmark becomes an outline item of Document, in the order the
            // bookmarks were added.
            Document.Outlines.Add(bookmarks[i].ToOutlineItem(Document));
        }
        // Clearing makes a second call, such as SaveDocument after Refresh, add nothing twice.
        bookmarks.Clear();
    }

    /// <summary>
    /// User saver.
    /// </summary>
    /// <param name="fileName">Output file name.</param>
    public void SaveDocument(string fileName)
    {
        // Pending bookmarks are flushed first so they are in the saved file.
        AddPendingBookmarks();
        Document.Save(fileName);
    }

    /// <summary>
    /// Creates PDF page.
    /// </summary>
    /// <param name="node">Node that is represented by page.</param>
    public override void EnterEos(SizedItem node) { BeginPage(node); }

    /// <summary>
    /// Finishes the page when all its elements are rendered.
    /// </summary>
    /// <param name="node">Node that is represented by page.</param>
    public override void LeaveEos(SizedItem node)
    {
        // Decrease number of elements to be processed.
        pendingElements = pendingElements - 1;
        // The page stays open until every counted sized item has left; only the last call writes
        // the page.
        if (pendingElements != 0)
        {
            return;
        }

        if (HasPageLayout())
        {
            // The layout branch writes only when the page's builder node is a
            // ContentStreamBuilder; otherwise no operators are written, but the release scope is
            // still left and the page is marked closed.
            ContentStreamBuilder builder = CurrentPage.InternalNode.CreateA() as ContentStreamBuilder;
            if (builder != null)
            {
                TextWriter.GetContext().GetWriter().RestoreGraphicsState();

                // The page's existing operators are copied before the collected ones are appended,
                // because the content is rebuilt below.
                List<DraneZo.Operator> oldOperators = new List<DraneZo.Operator>();
                foreach (DraneZo.Operator oItem in CurrentPage.Contents.GetOperators())
                {
                    oldOperators.Add(oItem);
                }

                // The operators gathered since BeginPage are appended, and then the tracker's
                // operators go to the builder and resources before it is cleared.
                CurrentPage.Contents.Add(operators);

                ResourceTracker.AddOperatorsTo(builder);
                ResourceTracker.ApplyToResources(CurrentPage.InternalNode);
                ResourceTracker.ClearOperators();

                // After UpdateContents, the builder cursor is set to -1 and the copied original
                // operators are inserted at index 1 of the updated content list.
                CurrentPage.UpdateContents();

                builder.SetCursor(-1);

                CurrentPage.Contents.Insert(1, oldOperators);

                // When the layout does not use its source page, every resulting operator is
                // forwarded in order to the layout's handler, and SyncOutlines(true) pairs with
                // the SyncOutlines(false) in BeginPage.
                if (!pageLayout.GetUseSourcePage())
                {
                    int i = 0;
                    while (i < CurrentPage.Contents.GetOperators().Count)
                    {
                        pageLayout.GetHandler().Add(CurrentPage.Contents.GetOperators()[i]);
                        i++;
                    }
                    pageLayout.SyncOutlines(true);
                }
            }
        }
        else
        {
            // Without a layout, the saved state is restored and the operators appended directly;
            // the tracker then writes into the page builder and resources and is cleared for the
            // next page.
            TextWriter.GetContext().GetWriter().RestoreGraphicsState();

            CurrentPage.Contents.Add(operators);

            ResourceTracker.AddOperatorsTo(CurrentPage.InternalNode.CreateA() as ContentStreamBuilder);
            ResourceTracker.ApplyToResources(CurrentPage.InternalNode);
            ResourceTracker.ClearOperators();
        }
        // The scope from BeginPage is left once and dropped, so a second close cannot leave it
        // again.
        if (releaseScope != null)
        {
            releaseScope.Leave();
            releaseScope = null;
        }
        // The next EnterEos opens a new page.
        SetPageOpen(false);
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        // An element whose fill value is set gets a link annotation over that value's bounds.
        if (element.GetFill() != null)
        {
            AddLink(element.GetFill(), element.GetFill().GetBounds());
        }

        // Drops this element's transform from the current layer; an empty layer is left alone
        // instead of throwing.
        if (transformStack.Peek().Count > 0)
        {
            transformStack.Peek().Pop();
        }

        // Closes a group for the element's effect attributes, drawing it over the full page
        // bounds.
        EndEffect(element);

        // The builder state is restored for elements without content and for every element when
        // output goes into a page layout.
        if (ValidityChecks.HasNoContent(element) || HasPageLayout())
        {
            Content.GetBuilder().RestoreState();
        }
    }

    public override bool ShouldVisitUrh(ElementNode6 element)
    {
        // Only group-kind elements are treated specially; every other kind is always visited.
        if (element.GetSpacing() == NodeKind.Group)
        {
            string resourceName;
            // A name seen before is drawn by naming the stored resource, and false tells the
            // visitor to skip the children.
            if (groupResources.TryGetValue(element.GetName(), out resourceName))
            {
                Content.GetBuilder().SetNamedResource(resourceName);
                return false;
            }
            // The first element with a name opens a group, so its children are drawn into a
            // separate object.
            BeginGroup();
        }
        return true;
    }

    public override void LeaveUrh(ElementNode6 element)
    {
        if (element.GetSpacing() == NodeKind.Group)
        {
            string resourceName;
            // Only a name without a stored resource closes a group here; if LeaveUrh runs for a
            // skipped, reused element, this test keeps it from popping a group that was never
            // opened for it.
            if (!groupResources.TryGetValue(element.GetName(), out resourceName))
            {
                // The group becomes a named resource with full page bounds and is referenced in
                // the outer content right away.
                RectangleF bounds = new RectangleF(0f, 0f, (float)CurrentPage.PageInfo.Width, (float)CurrentPage.PageInfo.Height);
                resourceName = EndGroupAsResource(bounds, string.Empty, false);
                groupResources.Add(element.GetName(), resourceName);
                Content.GetBuilder().SetNamedResource(resourceName);
            }
        }
    }

    private bool TryGetEffect(HeaderCollection2 attributes, out string effect, out bool requiresGroup)
    {
        // Returns true when either attribute is present. effect holds the first attribute's value,
        // or empty, and requiresGroup is true only when the second attribute equals one fixed
        // value; for example, only the second attribute with that value gives true, an empty
        // effect and requiresGroup true.
        effect = string.Empty;
        requiresGroup = false;
        bool found = false;
        if (attributes.Contains(StringDecoder2.GetString(1581165139)))
        {
            effect = attributes[StringDecoder2.GetString(1581165139)];
            found = true;
        }
        if (attributes.Contains(StringDecoder2.GetString(1581165182)) && attributes[StringDecoder2.GetString(1581165182)] == StringDecoder2.GetString(1580410114))
        {
            requiresGroup = true;
            found = true;
        }
        return found;
    }

    private void BeginEffect(StyledElement3 element)
    {
        string effect;
        bool requiresGroup;
        // For styled elements any effect attribute opens a group, whatever requiresGroup says;
        // EndEffect(StyledElement3) closes it under the same test.
        if (TryGetEffect(element.GetResources(), out effect, out requiresGroup))
        {
            BeginGroup();
        }
    }

    private void BeginEffect(GraphicsPath2 path)
    {
        string effect;
        bool requiresGroup;
        if (TryGetEffect(path.GetResources(), out effect, out requiresGroup))
        {
            // For paths a group is opened only when required; otherwise the effect is applied
            // straight to the current content and no group is left to close.
            if (requiresGroup)
            {
                BeginGroup();
                return;
            }
            BrushConverter.ApplyEffect(effect, Content);
        }
    }

    private void EndEffect(GraphicsPath2 path)
    {
        string effect;
        bool requiresGroup;
        if (TryGetEffect(path.GetResources(), out effect, out requiresGroup))
        {
            // Closes only when requiresGroup holds, matching the branch in
            // BeginEffect(GraphicsPath2), and uses the path's own bounds.
            if (requiresGroup)
            {
                RectangleF bounds = BrushConverter.GetPathBounds(path);
                EndGroup(bounds, effect, requiresGroup);
            }
        }
    }

    private void EndEffect(StyledElement3 element)
    {
        string effect;
        bool requiresGroup;
        // Closes whenever an effect attribute is found, with bounds covering the whole page.
        if (TryGetEffect(element.GetResources(), out effect, out requiresGroup))
        {
            RectangleF bounds = new RectangleF(0f, 0f, (float)CurrentPage.PageInfo.Width, (float)CurrentPage.PageInfo.Height);
            EndGroup(bounds, effect, requiresGroup);
        }
    }

    /// <summary>
    /// Redirects the output into a new group object.
    /// </summary>
    private void BeginGroup()
    {
        // An empty stream with its own resource cache becomes a new object that receives all
        // output until the group ends.
        PdfStream stream = PdfObjectFactory.CreateStreamFromBytesWithSave((DocumentContext)Content.GetStyle(), ObjectKind3.None, new byte[0], false);
        ResourceCache3 cache = new ResourceCache3((DocumentContext)Content.GetStyle());
        INode2 group = PdfObjectFactory.CreateXObject(stream, cache);
        PathRenderer renderer = new PathRenderer(group as IPathBuilder2, (float)CurrentPage.PageInfo.Height);
        // Content and pathRenderer are pushed before being replaced; EndGroup and
        // EndGroupAsResource pop both in the same pairing.
        contentStack.Push(Content);
        rendererStack.Push(pathRenderer);
        Content = group;
        pathRenderer = renderer;
        // A fresh transform layer starts the group at the identity, since GetCurrentTransform
        // reads only the top layer.
        transformStack.Push(new Stack<TransformMatrix4>());
    }

    private void EndGroup(RectangleF bounds, string effect, bool requiresGroup)
    {
        // The group is drawn using the last resource map of the page.
        INamedValueMap resources = CurrentPage.Resources.GetNodeMap().GetLast();
        // The outer content is peeked before the pop so the group is drawn into it.
        BrushConverter.DrawGroup(Content, contentStack.Peek(), bounds, effect, requiresGroup, resources);
        Content = contentStack.Pop();
        pathRenderer = rendererStack.Pop();
        transformStack.Pop();
    }

    private string EndGroupAsResource(RectangleF bounds, string effect, bool requiresGroup)
    {
        INamedValueMap resources = CurrentPage.Resources.GetNodeMap().GetLast();
        // Instead of drawing, the group is stored as a resource whose name is returned for later
        // references.
        string resourceName = BrushConverter.CreateGroupResource(Content, contentStack.Peek(), bounds, requiresGroup, resources);
        Content = contentStack.Pop();
        pathRenderer = rendererStack.Pop();
        transformStack.Pop();
        return resourceName;
    }

    /// <summary>
    /// Combines the transforms of the current graphics state.
    /// </summary>
    private TransformMatrix4 GetCurrentTransform()
    {
        // Starts from the identity, returned as is when there is no layer or the top layer is
        // null.
        TransformMatrix4 result = new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f);
        if (transformStack == null || transformStack.Count == 0)
        {
            return result;
        }
        // Only the top layer counts, so transforms pushed outside the current group do not affect
        // drawing inside it.
        Stack<TransformMatrix4> current = transformStack.Peek();
        if (current == null)
        {
            return result;
        }
        // Stack enumeration runs from the latest push to the earliest, so matrices are appended in
        // that order; null entries are skipped.
        foreach (TransformMatrix4 matrix in current)
        {
            if (matrix != null)
            {
                result.Multiply(matrix, MatrixOrder.Append);
            }
        }
        return result;
    }

    private string GetFontKey(TextFont font)
    {
        // The key joins family name, style name and the source version text, leaving out null or
        // empty names. For example, family Sans and style Bold give SansBold followed by the
        // version text.
        StringBuilder key = new StringBuilder();
        if (font.GetFont().GetFamilyName() != null)
        {
            if (font.GetFont().GetFamilyName() != string.Empty)
            {
                key.Append(font.GetFont().GetFamilyName());
            }
        }
        if (font.GetFont().GetStyleName() != null && font.GetFont().GetStyleName() != string.Empty)
        {
            key.Append(font.GetFont().GetStyleName());
        }
        key.Append(font.GetFont().GetSource().GetVersion());
        return key.ToString();
    }

    /// <summary>
    /// Draws text as outlines when the face lacks the requested style, then adds an invisible copy of the text.
    /// </summary>
    private void RenderTextAsPath(TextBlock2 text)
    {
        // Simulation is needed when Italic (bit 2 of FontStyle) is requested but the face's style
        // flags lack bit 2, or Bold (bit 1) is requested and the flags lack bit 1.
        bool simulate = ((int)text.GetFont().GetStyle() & 2) == 2 && ((int)text.GetFont().GetFont().GetStyleFlags() & 2) != 2
            || ((int)text.GetFont().GetStyle() & 1) == 1 && !(((int)text.GetFont().GetFont().GetStyleFlags() & 1) == 1);
        // The text becomes an outline path, with the missing style simulated when needed.
        GraphicsPath2 frame = text.CreateFrame(simulate);
        // The clip node is deep-copied so the frame's changes leave the text block's node
        // untouched.
        frame.SetNode(text.GetNode() == null ? null : text.GetNode().DeepCopy());
        // A non-identity text matrix is baked into the frame's coordinates, so the frame itself
        // carries no matrix afterwards.
        if (text.GetTree() != null && !text.GetTree().IsIdentity())
        {
            frame.ApplyMatrix(text.GetTree());
            if (frame.GetNode() != null)
            {
                GraphicsPath2 node = frame.GetNode();
                // The clip node's matrix is taken or created, has the text matrix appended, is
                // applied to its points, and is then cleared so the node is not transformed twice.
                TransformMatrix4 nodeMatrix = frame.GetNode().GetTree() ?? new TransformMatrix4();
                node.SetMatrix(nodeMatrix);
                nodeMatrix.Multiply(text.GetTree(), MatrixOrder.Append);
                frame.GetNode().ApplyMatrix(frame.GetNode().GetTree());
                frame.GetNode().SetMatrix(null);
            }
            // Brush transforms are changed in place by appending the text matrix, so brush fills
            // follow the moved outlines.
            if (text.GetStyleSource() is WrappedBrush)
            {
                WrappedBrush brush = (WrappedBrush)text.GetStyleSource();
                TransformMatrix4 brushMatrix = brush.GetTransform() ?? new TransformMatrix4();
                brush.SetTransform(brushMatrix);
                brushMatrix.Multiply(text.GetTree(), MatrixOrder.Append);
            }
            if (text.GetTextRun() != null && text.GetTextRun().Brush() is WrappedBrush)
            {
                WrappedBrush brush = (WrappedBrush)text.GetTextRun().Brush();
                TransformMatrix4 brushMatrix = brush.GetTransform() ?? new TransformMatrix4();
                brush.SetTransform(brushMatrix);
                brushMatrix.Multiply(text.GetTree(), MatrixOrder.Append);
            }
        }
        // The frame keeps the text's clip path and name, then goes through EnterAajf and LeaveAajf
        // like any other path.
        frame.SetClipPath(text.GetBorder());
        frame.SetName(text.GetName());
        frame.Accept(this);

        // A second text block with a transparent brush carries the same characters, font, position
        // and clipping, so the page holds the text as text as well as outlines.
        TextBlock2 invisible = new TextBlock2(text.GetFont(), new SolidFillBrush(ColorValue9.Transparent), null, text.GetLocation(), text.GetText(), text.GetSize(), text.GetTolerance());
        invisible.SetOrder(text.GetOrder());
        invisible.SetFrame(text.GetNode() == null ? null : text.GetNode().DeepCopy());
        invisible.SetBorder(text.GetBorder());
        invisible.SetPadding(text.GetPadding());
        invisible.SetName(text.GetName());
        // Without a text matrix, the invisible copy gets a translation of 0.1 in y.
        invisible.SetAnnotation(text.GetTree() == null ? new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0.1f) : text.GetTree().Clone());
        invisible.SetLeading(text.GetLeading());
        invisible.Accept(this);
    }

    /// <summary>
    /// Draws text to PDF page.
    /// </summary>
    /// <param name="text">Data for text output.</param>
    public override void VisitZkg(TextBlock2 text)
    {
        // Empty text is skipped unless it carries a resource.
        if (text.GetText() == string.Empty && !text.HasResource())
        {
            return;
        }
        // When NeedsOutlineRendering holds, the block is drawn as outlines plus a transparent copy
        // instead of the steps below.
        if (NeedsOutlineRendering(text))
        {
            RenderTextAsPath(text);
            return;
        }
        // A block starting at x 0 resets the bold shift, so only blocks after it inherit the shift
        // gathered by bold runs.
        if (text.GetLocation().X == 0f)
        {
            boldOffset = 0d;
        }

        TextFont font = text.GetFont();
        // U+FFFF characters are removed from the drawn text, while glyph and advance data keep
        // entries for them.
        string content = RemoveNonCharacters(text.GetText());
        uint[] glyphs;
        // Glyph ids are used only with a resource and when every entry can be read; otherwise
        // glyphs is null and the PDF font maps the characters.
        if (text.GetResource() == null || !TryGetGlyphIds(text, out glyphs))
        {
            glyphs = null;
        }
        DraneZo.Text.Font pdfFont = GetFont(font);
        float[] advances;
        if (text.GetResource() != null)
        {
            ReadAdvances(text, out advances);
            // Advances are kept only when their count equals the original text length, U+FFFF
            // included. Example: "ab" plus one U+FFFF needs three advances.
            if (text.GetText().Length != advances.Length)
            {
                advances = null;
            }
        }
        else
        {
            advances = null;
        }

        NamedBuffer[] runs;
        // The encoding check runs only when load options are set and the format is not SVG.
        bool checkEncoding = loadOptions != null && !(loadOptions.LoadFormat == DraneZo.LoadFormat.SVG);
        // The non-short-circuit & evaluates CanEncodeText even when the check is off; when the
        // font cannot encode the text and the check is on, each character becomes its own run.
        if (!FontResolver8.CanEncodeText(pdfFont.GetFontNode(), content) & checkEncoding)
        {
            runs = SplitByCharacter(content, glyphs, advances);
        }
        else
        {
            // Normal caps give one run; other caps modes split the text into case runs so
            // ApplyCaps can treat each run as a whole.
            runs = font.GetCaps() == CapsMode.Normal ? new NamedBuffer[] { new NamedBuffer(content, glyphs, advances) } : SplitByCase(content, glyphs, advances);
        }

        // Each run starts where the previous one ended, as returned by WriteRun.
        PointF position = text.GetLocation();
        foreach (NamedBuffer run in runs)
        {
            position = WriteRun(run, font, pdfFont, text, position);
        }

        // Operators held by the tracker are added to the page builder after every text block.
        ResourceTracker.AddOperatorsTo(CurrentPage.InternalNode.CreateA() as ContentStreamBuilder);

        // A clip node limits the text to the bounding box of the recorded clip path, transformed
        // by the text matrix when there is one.
        if (text.GetNode() != null)
        {
            PathRecorder3 recorder = new PathRecorder3();
            text.GetNode().Accept(recorder);
            RectangleF clip = recorder.GetPath().GetBounds();
            if (text.GetTree() != null)
            {
                clip = text.GetTree().TransformRect(clip);
            }
            // Save state, rectangle, clip and end-path come first; then the writer's trailing
            // operators; then a restore, so the clip applies only to this text.
            List<IContentWriter2> clipOperators = new List<IContentWriter2>();
            clipOperators.Add(new SaveStateOperatorHandler());
            clipOperators.Add(new RectangleOperation(clip.X, clip.Y, clip.Width, clip.Height));
            clipOperators.Add(new ClipOperatorFactory());
            clipOperators.Add(new PathOperatorFactory());
            Content.GetChildren().AddRange(clipOperators);
            TextWriter.GetContext().GetWriter().CollectTrailingOperators(Content.GetChildren());
            Content.GetChildren().Add(new GRestoreOperation());
            return;
        }
        // Without a clip node, the writer's trailing operators go straight into the content.
        TextWriter.GetContext().GetWriter().CollectTrailingOperators(Content.GetChildren());
    }

    /// <summary>
    /// Splits text into runs of lower-case and other characters.
    /// </summary>
    private static NamedBuffer[] SplitByCase(string text, uint[] glyphs, float[] advances)
    {
        // Expects at least one character, since the starting case comes from index 0.
        bool lower = char.IsLower(text, 0);
        List<NamedBuffer> runs = new List<NamedBuffer>();
        StringBuilder current = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            // In a non-lowercase run, a lowercase letter starts a new run; in a lowercase run, an
            // upper-case letter or a non-letter does. Example: "ABcd1" gives "AB", "cd" and "1".
            if (!lower && char.IsLower(ch) || lower && (char.IsUpper(ch) || !char.IsLetter(ch)))
            {
                // The offset i minus current.Length is where the finished run began in the text,
                // used to pick its glyphs and advances.
                runs.Add(CreateRun(current.ToString(), glyphs, advances, i - current.Length));
                current.Clear();
                lower = !lower;
            }
            current.Append(ch);
        }
        // The last run is added after the loop, as no later character closes it.
        if (current.Length > 0)
        {
            runs.Add(CreateRun(current.ToString(), glyphs, advances, text.Length - current.Length));
        }
        return runs.ToArray();
    }

    /// <summary>
    /// Splits text into runs of single characters.
    /// </summary>
    private static NamedBuffer[] SplitByCharacter(string text, uint[] glyphs, float[] advances)
    {
        // Every character becomes a run with its own index as offset, used when the font cannot
        // encode the whole string.
        List<NamedBuffer> runs = new List<NamedBuffer>();
        int i = 0;
        while (i < text.Length)
        {
            char ch = text[i];
            runs.Add(CreateRun(ch.ToString(), glyphs, advances, i));
            i++;
        }
        return runs.ToArray();
    }

    private static T[] Slice<T>(T[] source, int start, int length)
    {
        // Null stays null, so runs without glyph or advance data keep it absent; Array.Copy throws
        // when start plus length goes past the end of the source.
        if (source == null)
        {
            return null;
        }
        T[] result = new T[length];
        Array.Copy(source, start, result, 0, length);
        return result;
    }

    /// <summary>
    /// Draws a run of text and returns the position after it.
    /// </summary>
    private PointF WriteRun(NamedBuffer run, TextFont font, DraneZo.Text.Font pdfFont, TextBlock2 text, PointF position)
    {
        // The steps run in a fixed order: the font and size come first because ApplyAdvances
        // measures with them, and the position is set before bold is applied so the bold width
        // change is measured on the placed fragment.
        string content = run.Key;
        DraneZo.Text.TextFragment row = new DraneZo.Text.TextFragment(content);
        SetFont(pdfFont, row, content, font.GetSize(), run.GlyphIds);
        double scale;
        // Advances apply only when present, scaled by the horizontal factor of the text matrix.
        if (run.Advances != null)
        {
            scale = GetHorizontalScale(text.GetTree());
            ApplyAdvances(content, row, scale, run.Advances);
        }
        SetPosition(position, row, font.GetDescent(), text.GetTree());
        // Small caps may uppercase the run and scale it after the position and matrix are set.
        ApplyCaps(content, row, font.GetCaps(), font.GetSmallCapsScale());
        ApplyFontStyle(row, font.GetStyle());
        ApplyColors(row, text.GetTransform(), text.GetOutline());
        // The fragment is written through the text builder into the page's operator list.
        TextWriter.AppendText(row);
        AddTextLink(row, text.GetBorder());
        // The next run starts this run's width further right. Example: x 10 and a width of 25 put
        // the next run at x 35 with the same y.
        double width = row.Rectangle.Width;
        // With a rotation within one degree of 270, the fragment's height is the advance.
        if (Math.Abs(row.TextState.Rotation - 270d) < 1d)
        {
            width = row.Rectangle.Height;
        }
        return new PointF((float)(position.X + width), position.Y);
    }

    private static void SetFont(DraneZo.Text.Font font, DraneZo.Text.TextFragment row, string text, float size, uint[] glyphs)
    {
        // The size is always set; glyph ids, when present, are set through SetGlyphs in place of
        // the plain font.
        row.TextState.FontSize = size;
        if (glyphs != null)
        {
            row.SetGlyphs(font, text, glyphs);
            return;
        }
        row.TextState.Font = font;
    }

    private double GetHorizontalScale(TransformMatrix4 matrix)
    {
        // No matrix gives 1; otherwise M11 is the factor.
        double scale = 1d;
        if (matrix == null)
        {
            return scale;
        }
        scale *= matrix.GetM11();
        // For rotated output where M11 is zero within 0.0001, M12 is used instead. Example: a 90
        // degree matrix with M11 0 and M12 1 gives 1.
        if (IsRotated)
        {
            if (PdfUtility.AreEqualWithinTolerance(scale, 0d, 0.0001))
            {
                scale = matrix.GetM12();
            }
        }
        return scale;
    }

    private static void ApplyAdvances(string text, DraneZo.Text.TextFragment row, double scale, float[] advances)
    {
        Dictionary<int, double> spacings = new Dictionary<int, double>();
        int index = 0;
        // The last advance is not used, since spacing is set before the character that follows
        // each advance.
        for (int i = 0; i < advances.Length - 1; i++)
        {
            // index counts only kept characters, so it follows the text with U+FFFF removed.
            if (text[i] != '\uffff')
            {
                double width = row.TextState.Font.MeasureString(text.Substring(index, 1), row.TextState.FontSize);
                if (advances[i] > 0f)
                {
                    // Positive advances become extra spacing before the next character. Example:
                    // advance 7, measured width 6, scale 1 gives spacing 1 before index 1.
                    spacings[index + 1] = (advances[i] - width) * scale;
                }
                index++;
            }
            else
            {
                // A U+FFFF character has no glyph, so its advance is added to the spacing at the
                // current index.
                if (!spacings.ContainsKey(index))
                {
                    spacings[index] = 0d;
                }
                spacings[index] += advances[i] * scale;
            }
        }
        row.TextState.SetCharacterSpacings(spacings);
    }

    private void SetPosition(PointF position, DraneZo.Text.TextFragment row, float descent, TransformMatrix4 matrix)
    {
        // The descent is added for rotated output and subtracted otherwise.
        float offset = IsRotated ? descent : -descent;
        if (matrix != null)
        {
            // With a matrix, the shifted point is transformed and the bold shift added to its x.
            PointF point = matrix.TransformPoint(new PointF(position.X, position.Y + offset));
            row.Position = new DraneZo.Text.Position(point.X + boldOffset, point.Y);
            // The text matrix copies the transform, with M21 and M22 negated for rotated output.
            row.TextState.SetMatrix(IsRotated
                ? new DraneZo.Matrix(matrix.GetM11(), matrix.GetM12(), -matrix.GetM21(), -matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY())
                : new DraneZo.Matrix(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY()));
            return;
        }
        // Without a matrix, the bold shift is not added to the position.
        row.Position = new DraneZo.Text.Position(position.X, position.Y + offset);
        // Rotated output without a matrix gets a y flip.
        if (IsRotated)
        {
            row.TextState.SetMatrix(new DraneZo.Matrix(1d, 0d, 0d, -1d, 0d, 0d));
        }
    }

    /// <summary>
    /// Draw text in upper-case when the text is in the SmallCaps style.
    /// </summary>
    private static void ApplyCaps(string text, DraneZo.Text.TextFragment row, CapsMode caps, float scale)
    {
        // Only small caps are changed here.
        if (caps != CapsMode.SmallCaps)
        {
            return;
        }
        // A run starting with a lowercase letter is uppercased and scaled; runs from SplitByCase
        // share one case, so the first character stands for the run.
        if (!char.IsLower(text, 0))
        {
            return;
        }
        row.Text = row.Text.ToUpperInvariant();
        // Scaled on both axes before the existing matrix. Example: a scale of 0.8 makes the
        // uppercased letters 80 percent size.
        row.TextState.SetMatrix(DraneZo.Matrix.CreateScale(scale, scale).Multiply(row.TextState.GetMatrix()));
    }

    private static void ApplyColors(DraneZo.Text.TextFragment row, ColorValue9 fill, ColorValue9 stroke)
    {
        // A fill counts as absent when it is transparent or has alpha 0.
        bool noFill = fill == ColorValue9.Transparent || fill.GetAlpha() == 0;
        // A stroke counts as absent when transparent, fully clear or black. Example: red fill with
        // a black outline draws a fill only.
        bool noStroke = stroke == ColorValue9.Transparent || stroke.GetAlpha() == 0 || stroke == ColorValue9.Black;
        // With neither fill nor stroke the text is invisible, and no foreground color is set.
        if (noFill & noStroke)
        {
            row.TextState.RenderingMode = DraneZo.Text.TextRenderingMode.Invisible;
        }
        else
        {
            row.TextState.ForegroundColor = DraneZo.Color.FromRgb(fill.ToDrawingColor());
        }
        // A stroke alone strokes the text; fill and stroke together fill first, then stroke.
        if (!noStroke)
        {
            row.TextState.StrokingColor = DraneZo.Color.FromRgb(stroke.ToDrawingColor());
            row.TextState.RenderingMode = noFill ? DraneZo.Text.TextRenderingMode.StrokeText : DraneZo.Text.TextRenderingMode.FillThenStrokeText;
        }
    }

    private void AddTextLink(DraneZo.Text.TextFragment row, ElementKey link)
    {
        if (link != null)
        {
            AddLink(link, row.Rectangle.ToRect());
        }
    }

    private void ApplyFontStyle(DraneZo.Text.TextFragment row, FontStyle style)
    {
        // The growth of the fragment's right edge caused by bold is added to boldOffset, which
        // SetPosition adds to the x of later runs that have a matrix.
        if ((style & FontStyle.Bold) == FontStyle.Bold)
        {
            double before = row.Rectangle.URX;
            row.TextState.FontStyle |= DraneZo.Text.FontStyles.Bold;
            double after = row.Rectangle.URX;
            boldOffset += after - before;
        }
        // Italic, underline and strikeout set their text state flags and do not shift later runs.
        if ((style & FontStyle.Italic) == FontStyle.Italic)
        {
            row.TextState.FontStyle |= DraneZo.Text.FontStyles.Italic;
        }
        if ((style & FontStyle.Underline) == FontStyle.Underline)
        {
            row.TextState.Underline = true;
        }
        if ((style & FontStyle.Strikeout) == FontStyle.Strikeout)
        {
            row.TextState.StrikeOut = true;
        }
    }

    private static string RemoveNonCharacters(string text)
    {
        // Empty input returns empty; otherwise every char except U+FFFF is copied in order.
        if (text.Length == 0)
        {
            return string.Empty;
        }
        StringBuilder result = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != '\uffff')
            {
                result.Append(text[i]);
            }
        }
        return result.ToString();
    }

    private static void ReadAdvances(TextBlock2 text, out float[] advances)
    {
        // Each advance is the first value of a channel entry; the count comes from the index and
        // may differ from the text length, which VisitZkg checks.
        ChannelData.ChannelIndex index = new ChannelData.ChannelIndex(text.GetResource(), text.GetText().Length, null);
        int count = index.GetCount();
        advances = new float[count];
        for (int i = 0; i < count; i++)
        {
            advances[i] = index.GetFirstValue(i);
        }
    }

    private static List<float> GetAdvances(TextBlock2 text)
    {
        ChannelData.ChannelIndex index = new ChannelData.ChannelIndex(text.GetResource(), text.GetText().Length, null);
        int count = index.GetCount();
        List<float> advances = new List<float>();
        for (int i = 0; i < count; i++)
        {
            advances.Add(index.GetFirstValue(i));
        }
        return advances;
    }

    private static bool TryGetGlyphIds(TextBlock2 text, out uint[] glyphs)
    {
        // Each glyph id is the third value of a channel entry.
        ChannelData.ChannelIndex index = new ChannelData.ChannelIndex(text.GetResource(), text.GetText().Length, null);
        int count = index.GetCount();
        glyphs = new uint[count];
        for (int i = 0; i < count; i++)
        {
            ChannelData.ChannelEntry entry = index.GetEntry(i);
            // A missing entry stops the read with false; VisitZkg then drops the partial array.
            if (entry == null)
            {
                return false;
            }
            glyphs[i] = (uint)entry.GetThird();
        }
        return true;
    }

    internal static void ClearSharedFonts()
    {
        // A quick check without the lock, repeated under the lock before clearing.
        if (sharedFonts.Count == 0)
        {
            return;
        }
        lock (sharedFontsLock)
        {
            if (sharedFonts.Count != 0)
            {
                sharedFonts.Clear();
            }
        }
    }

    protected DraneZo.Text.Font GetFont(TextFont font)
    {
        try
        {
            DraneZo.Text.Font result = null;
            string key = GetFontKey(font);
            // With a layout, fonts come from the static cache under its lock, so one Font object
            // is shared by every renderer instance using that key.
            if (pageLayout != null)
            {
                lock (sharedFontsLock)
                {
                    if (sharedFonts.TryGetValue(key, out result))
                    {
                        return result;
                    }
                    result = new DraneZo.Text.Font(LoadFont(font, key), true);
                    sharedFonts[key] = result;
                    return result;
                }
            }
            // Without a layout, only the loaded face is cached per instance, and each call wraps
            // it in a new Font object.
            OpenTypeFont face = null;
            if (!fontCache.TryGetValue(key, out face))
            {
                face = LoadFont(font, key);
                // An empty key is never cached, so such a face is loaded again on each call.
                if (key != string.Empty)
                {
                    fontCache[key] = face;
                }
            }
            return new DraneZo.Text.Font(face, true);
        }
        catch (Exception e)
        {
            // Any exception while keying or loading is swallowed, and a font found by a fixed name
            // in the repository is returned.
            CommonHelpers.IgnoreException(e);
        }
        return DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1580727311));
    }

    private OpenTypeFont LoadFont(TextFont font, string key)
    {
        byte[] data = null;
        // Font bytes are read whole from a byte-array source or a file source; any other source
        // type leaves the data null.
        if (font.GetFont().GetSource() is ByteArrayStream)
        {
            using (MemoryStream stream = font.GetFont().GetSource().OpenStream() as MemoryStream)
            {
                data = stream.ToArray();
            }
        }
        else if (font.GetFont().GetSource() is FileStreamSource2)
        {
            using (FileStream stream = font.GetFont().GetSource().OpenStream() as FileStream)
            {
                data = new byte[stream.Length];
                stream.Seek(0L, SeekOrigin.Begin);
                stream.Read(data, 0, data.Length);
            }
        }
        // The bytes are loaded as a TrueType font file and cast to an OpenTypeFont.
        return (OpenTypeFont)PdfElement.FromSource(new FontFile2(FontFormat.TrueType, new ByteArrayStream2(data)));
    }

    /// <summary>
    /// Adds a link annotation over the given area.
    /// </summary>
    private void AddLink(ElementKey link, RectangleF bounds)
    {
        // Bounds go through the current group transform and are converted to an integer rectangle,
        // whose left, top, width and height build the annotation rectangle.
        Rectangle rect = ToPdfRectangle(GetCurrentTransform().TransformRect(bounds)).ToRect();
        DraneZo.Annotations.LinkAnnotation annotation = new DraneZo.Annotations.LinkAnnotation(CurrentPage,
            new DraneZo.Rectangle(rect.Left, rect.Top, rect.Left + rect.Width, rect.Top + rect.Height, true));
        DraneZo.Annotations.Border border = new DraneZo.Annotations.Border(annotation);
        // A zero-width border keeps the link area unmarked on the page.
        border.Width = 0;
        annotation.Border = border;
        // A named destination acts only when its name parses as an integer; other names leave the
        // annotation without an action.
        if (link.IsNamedDestination())
        {
            int pageNumber;
            if (!string.IsNullOrEmpty(link.GetDestinationName()) && int.TryParse(link.GetDestinationName(), out pageNumber))
            {
                // The parsed number is raised by one for the GoTo target. Example: "0" links to
                // page 1.
                pageNumber++;
                annotation.Action = new DraneZo.Annotations.GoToAction(pageNumber);
            }
        }
        else
        {
            // Any other link opens the destination name as a URI.
            annotation.Action = new DraneZo.Annotations.GoToURIAction(link.GetDestinationName());
        }
        // The color comes from linkColor, which SetLinkColor can change.
        annotation.Color = DraneZo.Color.FromRgb(linkColor.ToRgb());
        CurrentPage.Annotations.Add(annotation);
    }

    public override void EnterAajf(GraphicsPath2 path)
    {
        // The paint matrix is the current group transform multiplied by the path's own matrix when
        // it has one.
        TransformMatrix4 matrix = GetCurrentTransform();
        if (path.GetTree() != null)
        {
            matrix.Multiply(path.GetTree());
        }
        // The path is prepared into the current content through the active path renderer, which
        // BeginGroup swaps for groups.
        BrushConverter.PreparePath(path, Content, pathRenderer, ValidityChecks.IsBound(path));
        BeginEffect(path);
        // Effects start before paints are set, so a required group receives the paint and path
        // operators.
        if (BrushConverter.IsPaintable(path.GetStrokePaint()))
        {
            BrushConverter.ApplyPaint(path.GetStrokePaint(), false, Content, matrix, path);
        }
        if (path.GetPen() != null)
        {
            BrushConverter.ApplyPen(path.GetPen(), Content, matrix, path);
        }
    }

    public override void LeaveAajf(GraphicsPath2 path)
    {
        // The painting operator is chosen from which of paint and pen are set.
        IPathBuilder2 builder = Content.GetBuilder().CreateC();
        // With both set, the closed flag and fill rule choose one of four builder calls, Alternate
        // picking RotateMatrix or TransformMatrix.
        if (path.GetStrokePaint() != null && path.GetPen() != null)
        {
            if (path.IsClosed())
            {
                if (path.GetFillRule() == FillMode.Alternate)
                {
                    builder.RotateMatrix();
                }
                else
                {
                    builder.ScaleMatrix();
                }
            }
            else
            {
                if (path.GetFillRule() == FillMode.Alternate)
                {
                    builder.TransformMatrix();
                }
                else
                {
                    builder.Restore();
                }
            }
        }
        else if (path.GetStrokePaint() != null)
        {
            // With only the paint set, the Alternate fill rule picks ClipPathEvenOdd and any other
            // rule ClipPath.
            if (path.GetFillRule() == FillMode.Alternate)
            {
                builder.ClipPathEvenOdd();
            }
            else
            {
                builder.ClipPath();
            }
        }
        else if (path.GetPen() != null)
        {
            // With only the pen set, closed paths call FillPath and open ones StrokePath; with
            // neither set, no painting operator is written.
            if (path.IsClosed())
            {
                builder.FillPath();
            }
            else
            {
                builder.StrokePath();
            }
        }

        // A clip path value on the path also yields a link annotation over its bounds.
        if (path.GetClipPath() != null)
        {
            AddLink(path.GetClipPath(), path.GetClipPath().GetBounds());
        }
        EndEffect(path);
        // The builder state is restored for bound paths and paths without content.
        if (ValidityChecks.IsBound(path) || ValidityChecks.HasNoContent(path))
        {
            builder.GetBuilder().RestoreState();
        }
    }

    /// <summary>
    /// Segment callbacks go to the current path renderer, so inside a group they reach the group's
    /// object.
    /// </summary>
    public override void EnterDwp(ClosedPath path) { pathRenderer.EnterDwp(path); }

    public override void LeaveDwp(ClosedPath path) { pathRenderer.LeaveDwp(path); }

    public override void VisitUby(PointPath path) { pathRenderer.VisitUby(path); }

    public override void VisitWzo(PathShape3 shape) { pathRenderer.VisitWzo(shape); }

    /// <summary>
    /// Creates instance of stream for image.
    /// </summary>
    /// <param name="image">Source image.</param>
    /// <returns>The instance of memory stream.</returns>
    private MemoryStream CreateImageStream(EditableImage image)
    {
        if (image.GetFormatKind() != ImageKind2.Gif)
        {
            return new MemoryStream(image.GetBytes());
        }

        using (Bitmap source = new Bitmap(new MemoryStream(image.GetBytes())))
        {
            if (BrushConverter.IsOpaque(source))
            {
                return new MemoryStream(image.GetBytes());
            }

            using (Bitmap flattened = new Bitmap(source.Width, source.Height))
            using (Graphics graphics = Graphics.FromImage(flattened))
            {
                graphics.Clear(Color.White);
                graphics.DrawImageUnscaled(source, 0, 0);
                MemoryStream result = new MemoryStream();
                flattened.Save(result, ImageFormat.Jpeg);
                result.Position = 0;
                return result;
            }
        }
    }

    /// <summary>
    /// Draws image to PDF page.
    /// </summary>
    /// <param name="image">Image to be drawn.</param>
    public override void VisitHk(EditableImage image)
    {
        // Without a current page, resources come from the owner of the content's style.
        DraneZo.Resources resources = CurrentPage != null
            ? CurrentPage.Resources
            : DraneZo.Resources.Create(Content.GetStyle().GetOwner().GetResourcesNode(), Content.GetStyle());

        ImageExportSettings settings = new ImageExportSettings();
        settings.SetSourceImage(image.GetImage());

        // The image is added to the resources from export settings holding the source image.
        resources.Images.AddFromSettings(settings);

        // The entry read is the one at the index equal to the collection's count after the add.
        DraneZo.XImage savedImage = resources.Images[resources.Images.Count];

        // The first matrix scales the unit square to the image size at its location; the second
        // maps y to 1 minus y, flipping the image inside that square. Example: unit point (0, 0)
        // maps to (0, 1).
        Content.GetBuilder().SaveState()
            .ConcatMatrix(image.GetSize().Width, 0d, 0d, image.GetSize().Height, image.GetLocation().X, image.GetLocation().Y)
            .ConcatMatrix(1d, 0d, 0d, -1d, 0d, 1d)
            .CreateF().WithName(savedImage.Name).GetBuilder().RestoreState();
    }

    /// <summary>
    /// Add bookmark in outline collection.
    /// </summary>
    /// <param name="point">Instance of bookmarked node.</param>
    public override void VisitPty(LabeledPoint point) { AddBookmark(point.GetPrefix(), point.GetPosition()); }

    /// <summary>
    /// Add bookmark in outline collection.
    /// </summary>
    /// <param name="title">Bookmark title.</param>
    /// <param name="point">Bookmark position.</param>
    public void AddBookmark(string title, PointF point)
    {
        // The bookmark list is made on first use and emptied by AddPendingBookmarks.
        if (bookmarks == null)
        {
            bookmarks = new DraneZo.Facades.Bookmarks();
        }

        DraneZo.Facades.Bookmark bookmark = new DraneZo.Facades.Bookmark();
        bookmark.Title = title;
        // Every bookmark gets the same fixed destination string.
        bookmark.Destination = StringDecoder2.GetString(1581204788);
        // Coordinates are truncated to whole numbers. Example: 12.9 becomes 12.
        bookmark.PageDisplay_Left = (int)point.X;
        bookmark.PageDisplay_Top = (int)point.Y;
        // The page number is the page count of Document when the bookmark is made, that is the
        // last page at that moment.
        bookmark.PageNumber = Document.Pages.Count;
        bookmarks.Add(bookmark);
    }

    /// <summary>
    /// Add bookmark in outline collection.
    /// </summary>
    /// <param name="label">Instance of bookmarked node.</param>
    public override void VisitVqw(PositionedLabel label) { AddBookmark(label.GetLabel(), label.GetLocation()); }

    /// <summary>
    /// Create text field.
    /// </summary>
    /// <param name="element">Element with node.</param>
    /// <param name="value">Rectangle for field.</param>
    /// <returns>Created field.</returns>
    protected virtual DraneZo.Forms.TextBoxField CreateTextBox(TextBlock element, DraneZo.Rectangle value)
    {
        return new DraneZo.Forms.TextBoxField(CurrentPage, value);
    }

    /// <summary>
    /// Draws input element.
    /// </summary>
    /// <param name="element">Input element.</param>
    public override void VisitMzu(TextBlock element)
    {
        TransformMatrix4 transform = GetCurrentTransform();
        // With borders the bounds grow by 0.75 above and below, adding 1.5 to the height, before
        // the current transform is applied.
        DraneZo.Rectangle rect = ToPdfRectangle(GetDrawBorders()
            ? transform.TransformRect(RectangleF.Inflate(element.GetBounds(), 0f, 0.75f))
            : transform.TransformRect(element.GetBounds()));
        // The element's scale value is cast to an int and converted to a page rotation.
        DraneZo.Rotation rotation = DraneZo.Page.IntToRotation((int)element.GetScale());
        // For 90 or 270 degrees, width and height are swapped before the field is made.
        SwapForRotation(rect, rotation);

        // This is assigned on the Field type, not on the new field.
        DraneZo.Forms.Field.FitIntoRectangle = false;
        DraneZo.Forms.TextBoxField field = CreateTextBox(element, rect);
        field.PartialName = element.GetLabel();
        if (rotation != DraneZo.Rotation.None)
        {
            field.Characteristics.Rotate = rotation;
        }

        // An element with an image attribute gets the base64-decoded image and is added to the
        // form; value, border, font and alignment steps are skipped.
        if (element.GetResources().Contains(StringDecoder2.GetString(1580717580)))
        {
            Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(element.GetResources()[StringDecoder2.GetString(1580717580)])));
            field.AddImage(image);

            AddFieldToForm(Document.Form, field, CurrentPage.Number, element);
            return;
        }

        // The value is the element's display text, normalized only when normalizeFieldValues is
        // set.
        if (normalizeFieldValues)
            field.Value = NormalizeFieldValue(element.GetDisplayText());
        else
            field.Value = element.GetDisplayText();

        // Elements that are not visible become read-only.
        field.ReadOnly = !element.IsVisible();
        // Multiline when the element is highlighted or IsMultiline holds.
        field.Multiline = element.GetIsHighlighted() || IsMultiline(element);
        field.Border = new DraneZo.Annotations.Border(field);
        // The border width is 1 with borders and 0 without; with borders, the style is solid and
        // the color black.
        field.Border.Width = GetDrawBorders() ? 1 : 0;
        if (GetDrawBorders())
        {
            field.Border.Style = DraneZo.Annotations.BorderStyle.Solid;
            field.Characteristics.Border = Color.Black;
        }

        // The field is added to the form before its font and appearance are set.
        AddFieldToForm(Document.Form, field, CurrentPage.Number, element);

        // The form font is registered in the form's default resources on first use of its name.
        DraneZo.Text.Font font1 = GetFormFont(element.GetFont());
        if (!string.IsNullOrEmpty(field.Value))
        {
            if (font1 != null)
            {
                if (font1.GetFontContainer() != null)
                {
                    font1.GetFontContainer().FontSet().MeasureWidth(field.Value, element.GetFont().GetSize());
                }
                else if (font1.GetTrueTypeFont() != null)
                {
                    font1.GetTrueTypeFont().MeasureWidth(field.Value, element.GetFont().GetSize());
                }
            }
            else if (Document.Form.DefaultResources.Fonts.Contains(StringDecoder2.GetString(1580498330)))
            {
                DraneZo.Text.Font fallback = Document.Form.DefaultResources.Fonts[StringDecoder2.GetString(1580498330)];
                if (fallback != null)
                {
                    if (fallback.GetTrueTypeFont() != null)
                    {
                        fallback.GetTrueTypeFont().MeasureWidth(field.Value, element.GetFont().GetSize());
                    }
                }
            }
        }
        // The horizontal attribute is lowercased and matched against six fixed values; an
        // unmatched value leaves the default alignment.
        if (element.GetResources().Contains(StringDecoder2.GetString(1581165070)))
        {
            string align = element.GetResources()[StringDecoder2.GetString(1581165070)].ToLower();
            if (align == StringDecoder2.GetString(1580725851))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
            else if (align == StringDecoder2.GetString(1580718322))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            else if (align == StringDecoder2.GetString(1580700866))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Justify;
            else if (align == StringDecoder2.GetString(1581165084))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.FullJustify;
            else if (align == StringDecoder2.GetString(1581165103))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.None;
            else if (align == StringDecoder2.GetString(1580719903))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
        }
        // The vertical attribute is matched the same way, with three values.
        if (element.GetResources().Contains(StringDecoder2.GetString(1581165091)))
        {
            string align = element.GetResources()[StringDecoder2.GetString(1581165091)].ToLower();
            if (align == StringDecoder2.GetString(1580697898))
                field.VerticalAlignment = DraneZo.VerticalAlignment.Top;
            else if (align == StringDecoder2.GetString(1580719880))
                field.VerticalAlignment = DraneZo.VerticalAlignment.Bottom;
            else if (align == StringDecoder2.GetString(1580691475))
                field.VerticalAlignment = DraneZo.VerticalAlignment.Center;
        }

        // The default appearance uses the form font, the element's font size and the element's
        // alignment value converted to a drawing color.
        field.DefaultAppearance = CreateDefaultAppearance(font1, element.GetFont().GetSize(), element.GetAlignment().ToDrawingColor());
    }

    private static void SwapForRotation(DraneZo.Rectangle rect, DraneZo.Rotation rotation)
    {
        // The lower-left corner stays put while width and height swap. Example: a 100 by 20 field
        // at (10, 10) turned 90 degrees gets URX 30 and URY 110.
        if (rotation == DraneZo.Rotation.on90 ||
          rotation == DraneZo.Rotation.on270)
        {
            double width = rect.Height;
            double height = rect.Width;
            rect.URX = rect.LLX + width;
            rect.URY = rect.LLY + height;
        }
    }

    /// <summary>
    /// Method enables inherited types modify construction of default appearance.
    /// </summary>
    /// <param name="font">The font.</param>
    /// <param name="fontSize">Size of the font.</param>
    /// <param name="color">The color.</param>
    /// <returns>Default appearance.</returns>
    protected virtual DraneZo.Annotations.DefaultAppearance CreateDefaultAppearance(DraneZo.Text.Font font, float fontSize, Color color)
    {
        return new DraneZo.Annotations.DefaultAppearance(font, fontSize, color);
    }

    private string NormalizeFieldValue(string input)
    {
        // Null passes through unchanged.
        if (input == null)
        {
            return input;
        }
        // The first fixed substring is replaced by a second, then a third is removed.
        return input.Replace(StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030)).Replace(StringDecoder2.GetString(1580709212), string.Empty);
    }

    private bool IsMultiline(TextBlock element)
    {
        // Taller than three font sizes is multiline. Example: font size 10 and height 31 give
        // true.
        if (element.GetSize().Height > element.GetFont().GetSize() * 3f)
            return true;

        if (string.IsNullOrEmpty(element.GetText()))
            return false;

        // Otherwise multiline only when the text contains one fixed substring.
        if (element.GetText().Contains(StringDecoder2.GetString(1580706482)))
            return true;

        return false;
    }

    /// <summary>
    /// Method encapsulate creation of Font object.
    /// </summary>
    /// <param name="value">Font of the element.</param>
    /// <returns>Font for appearance generation.</returns>
    protected virtual DraneZo.Text.Font GetFormFont(TextFont value)
    {
        // The first call creates the form's default resources and adds a fixed-named font to them.
        if (Document.Form.DefaultResources == null)
        {
            Document.Form.CreateDefaultResources();
            Document.Form.DefaultResources.Fonts.AddFont(StringDecoder2.GetString(1580498330), StringDecoder2.GetString(1580463081));
        }

        // Fonts are cached by font name alone, so later elements with that name get the font first
        // made for it.
        if (formFonts.ContainsKey(value.GetFontName()))
        {
            return formFonts[value.GetFontName()];
        }

        // A new font comes from GetFont, is added to the default resources and is cached.
        DraneZo.Text.Font font = GetFont(value);
        Document.Form.DefaultResources.Fonts.AddFont(font);

        formFonts[value.GetFontName()] = font;

        return font;
    }

    /// <summary>
    /// Create combobox field.
    /// </summary>
    /// <param name="element">Element with node.</param>
    /// <param name="value">Rectangle for field.</param>
    /// <param name="font">Font for combo box</param>
    /// <returns>Created field.</returns>
    protected virtual DraneZo.Forms.ComboBoxField CreateComboBox(MultiLineLabel element, DraneZo.Rectangle value, TextFont font)
    {
        return new DraneZo.Forms.ComboBoxField(CurrentPage, value);
    }

    /// <summary>
    /// Draws select element.
    /// </summary>
    /// <param name="element">Select element.</param>
    public override void VisitXhb(MultiLineLabel element)
    {
        // The box shrinks by 0.25 on each side horizontally; vertically it grows by 1 with borders
        // and shrinks by 0.25 without.
        DraneZo.Rectangle rect = ToPdfRectangle(GetCurrentTransform().TransformRect(
            RectangleF.Inflate(element.GetBounds(), -0.25f, GetDrawBorders() ? 1f : -0.25f)));

        DraneZo.Forms.ComboBoxField field = CreateComboBox(element, rect, element.GetFont());
        // ConfigureWidget runs before the name is set and the field is added to the form.
        ConfigureWidget(element, field);
        field.PartialName = element.GetLabel();
        AddFieldToForm(Document.Form, field, CurrentPage.Number, element);
        DraneZo.Text.Font font = GetFormFont(element.GetFont());
        field.DefaultAppearance = CreateDefaultAppearance(font,
            element.GetFont().GetSize(),
            element.IsVisible() ? Color.Black : Color.Gainsboro);

        // Each line becomes an option in order.
        foreach (string item in element.GetLines())
        {
            field.AddOption(item);
        }

        // The selection is the element's alignment value plus one, so 0 selects the first option;
        // negative values leave nothing selected.
        if (element.GetAlignment() > -1)
            field.Selected = element.GetAlignment() + 1;

        // With borders, the border is one unit wide, black for visible elements and Gainsboro
        // otherwise.
        if (GetDrawBorders())
        {
            field.Border = new DraneZo.Annotations.Border(field);
            field.Border.Width = 1;
            field.Characteristics.Border = element.IsVisible() ? Color.Black : Color.Gainsboro;
        }

        // Only two fixed values are matched, giving center or right alignment.
        if (element.GetResources().Contains(StringDecoder2.GetString(1581165070)))
        {
            string align = element.GetResources()[StringDecoder2.GetString(1581165070)].ToLower();
            if (align == StringDecoder2.GetString(1580718322))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            else if (align == StringDecoder2.GetString(1580719903))
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
        }
    }

    /// <summary>
    /// Convert rectangle.
    /// </summary>
    /// <param name="value">Rectangle to be converted.</param>
    /// <returns>Converted rectangle.</returns>
    private static DraneZo.Rectangle ToPdfRectangle(RectangleF value)
    {
        // X and Y become the lower-left corner and Right and Bottom the upper-right.
        return new DraneZo.Rectangle(value.X, value.Y, value.Right, value.Bottom, true);
    }

    /// <summary>
    /// Adds field to the form.
    /// </summary>
    /// <param name="form">Target form.</param>
    /// <param name="field">Field to be added.</param>
    /// <param name="pageNumber">Page number.</param>
    /// <param name="element">Source element.</param>
    protected virtual void AddFieldToForm(DraneZo.Forms.Form form, DraneZo.Forms.Field field, int pageNumber, Element2 element)
    {
        // Overridable hook; the base adds the field to the form on the given page.
        form.Add(field, pageNumber);
    }

    /// <summary>
    /// Correct widget settings.
    /// </summary>
    /// <param name="element">Source element.</param>
    /// <param name="widget">Widget to be corrected.</param>
    protected virtual void ConfigureWidget(Element2 element, DraneZo.Annotations.WidgetAnnotation widget) { }

    /// <summary>
    /// Create checkbox field.
    /// </summary>
    /// <param name="element">Element with node.</param>
    /// <param name="value">Rectangle for field.</param>
    /// <returns>Created field.</returns>
    protected virtual DraneZo.Forms.CheckboxField CreateCheckbox(TextLabel element, DraneZo.Rectangle value)
    {
        return new DraneZo.Forms.CheckboxField(CurrentPage, value);
    }

    /// <summary>
    /// Draws checkbox element.
    /// </summary>
    /// <param name="element">Element to be rendered.</param>
    public override void VisitWfc(TextLabel element)
    {
        TransformMatrix4 transform = GetCurrentTransform();
        // The checkbox is one unit smaller than the element on every side.
        DraneZo.Forms.CheckboxField checkbox = CreateCheckbox(element,
            ToPdfRectangle(transform.TransformRect(RectangleF.Inflate(element.GetBounds(), -1f, -1f))));
        checkbox.PartialName = element.GetLabel();
        ConfigureWidget(element, checkbox);

        // A style attribute is parsed by GetBoxStyle, with Check as the fallback for an empty
        // value.
        if (element.GetResources().Contains(StringDecoder2.GetString(1580375662)))
        {
            checkbox.Style = GetBoxStyle(element.GetResources()[StringDecoder2.GetString(1580375662)]);
        }

        AddFieldToForm(Document.Form, checkbox, CurrentPage.Number, element);

        // The checked state is set after the field is added to the form.
        checkbox.Checked = element.GetVisible3();
    }

    protected virtual void ConfigureRadioOption(DraneZo.Forms.RadioButtonOptionField option)
    {
    }

    /// <summary>
    /// Overridable; the default groups radio options by the element's label.
    /// </summary>
    protected virtual string GetRadioGroupName(VisitorAcceptor2 element)
    {
        return element.GetLabel();
    }

    /// <summary>
    /// Draws radio button.
    /// </summary>
    /// <param name="element">Radio button element.</param>
    public override void VisitVem(VisitorAcceptor2 element)
    {
        DraneZo.Rectangle rect = ToPdfRectangle(GetCurrentTransform().TransformRect(element.GetBounds()));
        DraneZo.Forms.RadioButtonField radioField = null;

        // Groups are looked up per page; an existing group gets this option and
        // SetPage(CurrentPage) is called on it.
        if (radioGroups.ContainsKey(CurrentPage.Number))
        {
            Dictionary<string, DraneZo.Forms.RadioButtonField> radioFieldForOnePage = radioGroups[CurrentPage.Number];
            if (radioFieldForOnePage.ContainsKey(GetRadioGroupName(element)))
            {
                radioField = radioFieldForOnePage[GetRadioGroupName(element)];
            }
            else
            {
                radioField = CreateRadioField(rect, element);
                radioFieldForOnePage.Add(GetRadioGroupName(element), radioField);
            }
            radioField.SetPage(CurrentPage);
        }
        else
        {
            // The first radio group on a page creates that page's dictionary.
            radioField = CreateRadioField(rect, element);
            // The key for the first group on a page is also taken from GetRadioGroupName.
            var tempDictionary = new Dictionary<string, DraneZo.Forms.RadioButtonField> { { GetRadioGroupName(element), radioField } };
            radioGroups.Add(CurrentPage.Number, tempDictionary);
        }

        if (radioField != null)
            ConfigureWidget(element, radioField);

        DraneZo.Page page = CurrentPage;
        // With a layout that does not use its source page, the option is placed on the source
        // page.
        if (HasPageLayout() && !pageLayout.GetUseSourcePage())
        {
            page = pageLayout.GetSourcePage();
        }

        var option = new DraneZo.Forms.RadioButtonOptionField(page, rect);
        // The option name is a fixed prefix and the option count before adding, so the first
        // option ends in 0.
        option.OptionName = StringDecoder2.GetString(1581165105) + radioField.Options.Count.ToString();
        ConfigureRadioOption(option);
        radioField.Add(option);
        // A selected element sets Selected to the count after adding, its one-based position; a
        // later selected option in the group overrides it.
        if (element.GetVisible3())
        {
            if (IsRadioPending())
            {
                radioField.SetNoToggleToOff(false);
            }
            radioField.Selected = radioField.Options.Count;
        }

        // Mark kind and box style are applied only when forms are enabled; radios fall back to
        // Circle.
        if (IsFormsEnabled())
        {
            if (element.GetResources().Contains(StringDecoder2.GetString(1580671371)))
                radioField.SetMarkKind(ParseMarkKind(element.GetResources()[StringDecoder2.GetString(1580671371)]));
            if (element.GetResources().Contains(StringDecoder2.GetString(1580375662)))
            {
                string style = element.GetResources()[StringDecoder2.GetString(1580375662)];
                radioField.Style = GetBoxStyle(radioField.GetMarkKind(), style, DraneZo.Forms.BoxStyle.Circle);
            }
        }
    }

    private DraneZo.Forms.BoxStyle GetBoxStyle(string value)
    {
        return GetBoxStyle(MarkKind.None, value, DraneZo.Forms.BoxStyle.Check);
    }

    private DraneZo.Forms.BoxStyle GetBoxStyle(MarkKind kind, string value, DraneZo.Forms.BoxStyle fallback)
    {
        // An empty value gives Cross for the Cross mark kind and the fallback otherwise.
        if (string.IsNullOrEmpty(value))
        {
            if (kind == MarkKind.Cross)
            {
                return DraneZo.Forms.BoxStyle.Cross;
            }

            return fallback;
        }

        DraneZo.Forms.BoxStyle valueType;
        // A non-empty value is parsed as a BoxStyle name with case-sensitive TryParse; failure
        // gives Circle.
        return !Enum.TryParse(value, out valueType) ? DraneZo.Forms.BoxStyle.Circle : valueType;
    }

    private MarkKind ParseMarkKind(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return MarkKind.Default;
        }

        // Only one fixed value, compared after lowercasing, gives Cross; everything else,
        // including empty, gives Default.
        if (value.ToLower() == StringDecoder2.GetString(1580454560))
        {
            return MarkKind.Cross;
        }

        return MarkKind.Default;
    }

    private DraneZo.Forms.RadioButtonField CreateRadioField(DraneZo.Rectangle rect, VisitorAcceptor2 element)
    {
        // A new group has a transparent background and a fixed partial name.
        var radioField = new DraneZo.Forms.RadioButtonField(CurrentPage, rect);
        radioField.Characteristics.Background = Color.Transparent;
        radioField.PartialName = StringDecoder2.GetString(1580448946);

        // The group goes to the form of the current page's document, of the layout's source page
        // with its number, or of Document, matching where VisitVem places the options.
        if (HasPageLayout())
        {
            if (pageLayout.GetUseSourcePage())
            {
                AddFieldToForm(CurrentPage.OwnerDocument.Form, radioField, CurrentPage.Number, element);
            }
            else
            {
                AddFieldToForm(pageLayout.GetSourcePage().OwnerDocument.Form,
                  radioField, pageLayout.GetSourcePage().Number, element);
            }
        }
        else
        {
            AddFieldToForm(Document.Form, radioField, CurrentPage.Number, element);
        }

        return radioField;
    }

    /// <summary>
    /// Draws button.
    /// </summary>
    /// <param name="element">Button element.</param>
    public override void VisitYt(LabelShape2 element)
    {
        TransformMatrix4 transform = GetCurrentTransform();

        // A button with a container and no text has the container visited through an
        // OffsetTransform over this renderer.
        if (element.GetContainer() != null && string.IsNullOrEmpty(element.GetText()))
        {
            element.GetContainer().Accept(new OffsetTransform(this, element));
        }
        // Transform bounds into widget rectangle.
        RectangleF widgetBounds = GetDrawBorders()
            ? RectangleF.Inflate(element.GetBounds(), 2f, 1.5f)
            : element.GetBounds();
        // With borders, the bounds grow by 2 horizontally and 1.5 vertically before the transform.
        DraneZo.Rectangle widgetRect = ToPdfRectangle(transform.TransformRect(widgetBounds));

        // Create field.
        var field = new PushButtonField(CurrentPage, widgetRect);
        // A background attribute gives the button a one-unit border, its colors, its text value
        // and a refreshed appearance.
        if (element.GetResources().Contains(StringDecoder2.GetString(1581165258)))
        {
            field.Border = new DraneZo.Annotations.Border(field);
            field.Border.Width = 1;
            string[] colors;
            // A border color attribute needs exactly three comma-separated parts; int.Parse throws
            // on a non-numeric part.
            if (element.GetResources().Contains(StringDecoder2.GetString(1581165265)))
            {
                colors = element.GetResources()[StringDecoder2.GetString(1581165265)].Split(',', StringSplitOptions.None);
                if (colors.Length == 3)
                    field.Characteristics.Border = Color.FromArgb(int.Parse(colors[0]), int.Parse(colors[1]), int.Parse(colors[2]));
            }
            else
                field.Characteristics.Border = element.IsVisible() ? Color.Black : Color.Gainsboro;
            // The background attribute is split the same way; a value without three parts leaves
            // the background unset.
            colors = element.GetResources()[StringDecoder2.GetString(1581165258)].Split(',', StringSplitOptions.None);
            if (colors.Length == 3)
                field.Characteristics.Background = Color.FromArgb(int.Parse(colors[0]), int.Parse(colors[1]), int.Parse(colors[2]));
            field.Value = element.GetText();
            field.RefreshAppearance();
        }

        // An image button gets the decoded image, is added to the form and made read-only, and
        // returns before ConfigureWidget and the border step.
        if (element.GetResources().Contains(StringDecoder2.GetString(1580717580)))
        {
            Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(element.GetResources()[StringDecoder2.GetString(1580717580)])));
            field.AddImage(image);
            AddFieldToForm(Document.Form, field, CurrentPage.Number, element);
            field.ReadOnly = true;
            return;
        }

        ConfigureWidget(element, field);
        if (GetDrawBorders())
        {
            field.Border = new DraneZo.Annotations.Border(field);
            field.Border.Width = 1;
            field.Characteristics.Border = element.IsVisible() ? Color.Black : Color.Gainsboro;
        }

        // The text becomes the value only for buttons without a container.
        if (element.GetContainer() == null && !string.IsNullOrEmpty(element.GetText()))
        {
            field.Value = element.GetText();
        }

        // Add data to field.
        AddFieldToForm(Document.Form, field, CurrentPage.Number, element);

        // The appearance is rebuilt after the field is in the form.
        field.RefreshAppearance();
    }
    #endregion

    internal sealed partial class PushButtonField : DraneZo.Forms.ButtonField
    {
        #region Properties

        /// <summary>
        /// Overrides Value only to pass it through to the base.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks this field as a push-type button.
        /// </summary>
        internal override bool IsButtonPushType() { return true; }

        /// <summary>
        /// Set appearance for button.
        /// </summary>
        /// <param name="annotation">Annotation for appearance.</param>
        internal override void UpdateAppearance(DraneZo.Annotations.Annotation annotation)
        {
            // Appearance changes are bracketed by BeginUpdate and EndUpdate, and the finally block
            // ends the update even on failure.
            DraneZo.Document.BeginUpdate();
            try
            {
                base.UpdateAppearance(annotation);
                DraneZo.Annotations.AppearanceDictionary appearance = annotation.Appearance;
                // The appearance form under a fixed key is created and stored when missing.
                DraneZo.XForm form = appearance[StringDecoder2.GetString(1580717241)];

                if (form == null)
                {
                    form = DraneZo.XForm.CreateNew((DocumentContext)GetDocumentContext());
                    appearance[StringDecoder2.GetString(1580717241)] = form;
                }

                // A fixed-named font is added to the form's resources; BuildAppearanceOperators
                // selects a font by that same name.
                form.GetResources().Fonts.AddFont(StringDecoder2.GetString(1580498330), StringDecoder2.GetString(1580463081));

                // The box matches the widget size and the matrix is reset before the contents are
                // replaced.
                form.BBox = new DraneZo.Rectangle(0d, 0d, Rect.Width, Rect.Height, true);
                form.Matrix = new DraneZo.Matrix();
                form.Contents.Clear();

                form.Contents.Add(
                    BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceKey(StringDecoder2.GetString(1580717241)), annotation));
            }
            finally
            {
                DraneZo.Document.EndUpdate();
            }
        }

        /// <summary>
        /// Override base method to setup /MK dictionary need drawn button by flags.
        /// </summary>
        /// <param name="context">Document context.</param>
        internal override void ApplyResourceDefaults(DocumentContext context)
        {
            // After the base defaults, four entries with fixed keys are set in the field
            // dictionary.
            base.ApplyResourceDefaults(context);
            GetDictionary().SetChild(StringDecoder2.GetString(1581196324), new PathReference(StringDecoder2.GetString(1581216402)));
            GetDictionary().SetChild(StringDecoder2.GetString(1581219054), new NumericValue4(65536d));
            GetDictionary().SetChild(StringDecoder2.GetString(1580565794), new NumericValue4(4d));
            GetDictionary().SetChild(StringDecoder2.GetString(1580565810), new PathReference(StringDecoder2.GetString(1580727666)));
        }

        /// <summary>
        /// Each color channel is scaled and alpha kept. Example: (200, 100, 50) at 0.5 becomes
        /// (100, 50, 25).
        /// </summary>
        private Color AdjustBrightness(Color color, double light)
        {
            return Color.FromArgb(color.A, (int)(color.R * light), (int)(color.G * light), (int)(color.B * light));
        }

        /// <summary>
        /// Builds the operators of one appearance state: background, border, then the centered or
        /// aligned text, all inside one saved and restored graphics state.
        /// </summary>
        internal override List<DraneZo.Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceKey key, DraneZo.Annotations.Annotation annotation)
        {
            List<DraneZo.Operator> result = new List<DraneZo.Operator>();
            result.Add(new DraneZo.Operators.GSave());

            // Fill in region: 
            if (Characteristics.Background.A != 0)
            {
                // A background with non-zero alpha fills the whole widget box.
                result.Add(new DraneZo.Operators.SetRGBColor(Characteristics.Background));
                result.Add(new DraneZo.Operators.Re(0d, 0d, Rect.Width, Rect.Height));
                result.Add(new DraneZo.Operators.Fill());
            }

            // Set border color: 
            Color borderColor = Color.Empty;
            // The border is drawn at half the brightness of the border color.
            if (Characteristics.Border.A != 0)
            {
                Color sourceColor = Characteristics.Border;
                borderColor = AdjustBrightness(sourceColor, 0.5);
            }

            // Draw bound: 
            if (borderColor.A != 0)
            {
                result.Add(new DraneZo.Operators.SetRGBColorStroke(borderColor));
                result.Add(new DraneZo.Operators.Re(0d, 0d, Rect.Width, Rect.Height));
                result.Add(new DraneZo.Operators.ClosePathStroke());
            }

            // Without a value, only the box and border are drawn.
            if (Value == null)
            {
                // Restore graphics state
                result.Add(new DraneZo.Operators.GRestore());

                return result;
            }

            // Draw glyph: 
            DraneZo.Text.Font font = null;
            float size = 14f;
            // The font comes from the state's resources; the form's default resources are tried
            // only when the state has no font collection at all.
            if (States != null)
            {
                if (States[key.Key].GetResources().Fonts != null)
                {
                    if (States[key.Key].GetResources().Fonts.Contains(StringDecoder2.GetString(1580498330)))
                        font = States[key.Key].GetResources().Fonts[StringDecoder2.GetString(1580498330)];
                }
                else if (DocumentSource2.Form.DefaultResources.Fonts != null
                    && DocumentSource2.Form.DefaultResources.Fonts.Contains(StringDecoder2.GetString(1580498330)))
                    font = DocumentSource2.Form.DefaultResources.Fonts[StringDecoder2.GetString(1580498330)];
            }

            // No text is drawn when no font is found.
            if (font != null)
            {
                double w = Rect.Width - Rect.Height;
                // The size drops by 0.5 from 14 until the text is narrower than the box. Example:
                // widths 70, 62 and 58 at 14, 13.5 and 13 in a 60-wide box give size 13; if
                // nothing fits, the loop ends at 4.5 with the width measured at 5.
                for (; size >= 5f; size -= 0.5f)
                {
                    w = font.GetTrueTypeFont() != null
                        ? font.GetTrueTypeFont().MeasureWidth(Value, (double)size)
                        : font.GetFontContainer().FontSet().MeasureWidth(Value, size);
                    if (w < Rect.Width)
                        break;
                }

                // Find origin
                double y = 1d + (1d + Rect.Height - size) / 2d;
                // The y origin above centers the size in the height. Example: height 20 and size
                // 13 give y 5.
                double x = 1d;
                double borderWidth = Border != null ? Border.Width : 0;
                var align = DraneZo.HorizontalAlignment.Center;
                // Center is used unless the dictionary holds a fixed key, in which case the
                // field's own alignment applies.
                if (GetDictionary().ContainsKey(StringDecoder2.GetString(1580566010)))
                    align = TextHorizontalAlignment;

                // Left starts after twice the border width plus 1, center splits the spare width,
                // and right ends one unit inside the border; other alignments keep x at 1.
                switch (align)
                {
                    case DraneZo.HorizontalAlignment.Left:
                        x = borderWidth * 2d + 1d;
                        break;
                    case DraneZo.HorizontalAlignment.Center:
                        x = 1d + (Rect.Width - w - 2d) / 2d;
                        break;
                    case DraneZo.HorizontalAlignment.Right:
                        x = Rect.Width - borderWidth - w - 1d;
                        break;
                }

                // For the fixed appearance key, the text moves one unit right and one down.
                if (key.Key == StringDecoder2.GetString(1580717241))
                {
                    x += 1;
                    y -= 1;
                }

                // The text is drawn in black with the fixed-named font at the chosen size.
                result.Add(new DraneZo.Operators.BT());
                result.Add(new DraneZo.Operators.SetRGBColor(Color.Black));
                result.Add(new DraneZo.Operators.SelectFont(StringDecoder2.GetString(1580498330), size));
                result.Add(new DraneZo.Operators.MoveTextPosition(x, y));
                result.Add(new DraneZo.Operators.ShowText(Value));
                result.Add(new DraneZo.Operators.ET());
            }

            result.Add(new DraneZo.Operators.GRestore());

            return result;
        }
        #endregion
    }
}
