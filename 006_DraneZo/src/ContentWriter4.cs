internal partial class ContentWriter4 : ElementVisitor, IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>, System.IDisposable {
    /// <summary>
    /// The page currently receiving output. StartPage sets it, either to the render context's
    /// target page or to a newly added page. Links, forms, masks and images read it.
    /// </summary>
    protected DraneZo.Page CurrentPage;
    protected DraneZo.Document document;
    /// <summary>
    /// Path-level painter bound to the active content stream. It is swapped out and restored
    /// together with currentContext while a mask context is open.
    /// </summary>
    private PaintContext paintContext;
    protected DraneZo.Text.TextBuilder textBuilder;
    private DraneZo.Facades.Bookmarks bookmarks;
    /// <summary>
    /// Collects the text operators for the page; EndPage appends them to the page contents.
    /// </summary>
    private PdfOperatorList operators;
    protected bool rotatedText;
    private bool drawBorders;
    /// <summary>
    /// Running horizontal shift built up from synthetic bold widening. SetPosition adds it to later
    /// fragments on the transformed path, and VisitTextRun resets it when a run starts at X equal
    /// to zero.
    /// </summary>
    private double boldOffset;
    /// <summary>
    /// StartPage enters this scope on the page owner; EndPage exits it once and then clears it.
    /// </summary>
    private DisposalScope disposalScope;
    private PageRenderContext renderContext;
    /// <summary>
    /// Makes sure only the outermost page box sets up a page. EndPage clears it once nesting
    /// returns to zero.
    /// </summary>
    private bool pageStarted;
    /// <summary>
    /// Counts open page boxes, including nested ones that CountNestedPages counts ahead of time.
    /// EndPage only finalises the page when this falls back to zero.
    /// </summary>
    protected int nestingDepth;
    private bool resetRadio;
    public bool formsEnabled;
    internal bool encodeFieldValues;
    /// <summary>
    /// Number of Reset runs currently inside the dequeue loop. It is only changed under runLock.
    /// </summary>
    private volatile int activeRuns;
    private IndexedPageQueue<ResizableBox> store;
    private IFrameSink<ResizableBox> frameSink;
    public ContentStream2 currentContext;
    internal DraneZo.LoadOptions loadOptions;
    /// <summary>
    /// Operations queued during rendering. EndPage hands them to the content stream's change
    /// tracker and the engine page, then clears them.
    /// </summary>
    protected PendingOperations pendingOperations = new PendingOperations();
    /// <summary>
    /// Holds one inner stack of transforms per drawing context. The bottom inner stack serves the
    /// page, and each mask context pushes a fresh inner stack so its contents start from identity.
    /// </summary>
    private System.Collections.Generic.Stack<System.Collections.Generic.Stack<TransformMatrix2>> transformStack = new System.Collections.Generic.Stack<System.Collections.Generic.Stack<TransformMatrix2>>();
    /// <summary>
    /// Maps a key from GetFontKey to loaded font data; used when no render context is present.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, FontFile2> localFontCache = new System.Collections.Generic.Dictionary<string, FontFile2>();
    private object runLock = new object();
    /// <summary>
    /// Saved content streams and paint contexts of outer levels while a mask context is active.
    /// Both stacks are pushed and popped together.
    /// </summary>
    private System.Collections.Generic.Stack<ContentStream2> contextStack = new System.Collections.Generic.Stack<ContentStream2>();
    private System.Collections.Generic.Stack<PaintContext> paintContextStack = new System.Collections.Generic.Stack<PaintContext>();
    /// <summary>
    /// Maps an anchor node id to the name of the soft mask group drawn for it, so later visits
    /// repaint the stored object instead of drawing it again.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> softMaskNames = new System.Collections.Generic.Dictionary<string, string>();
    private DraneZo.Color linkColor = DraneZo.Color.DarkBlue;
    private System.Collections.Generic.Dictionary<string, DraneZo.Text.Font> formFonts = new System.Collections.Generic.Dictionary<string, DraneZo.Text.Font>();
    /// <summary>
    /// Radio groups keyed by page number and then by group name, so options with the same name on
    /// the same page join one group.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, DraneZo.Forms.RadioButtonField>> radioGroups = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, DraneZo.Forms.RadioButtonField>>();
    /// <summary>
    /// Builds a blank one-page document in memory and wraps it. Pages, contexts and text state are
    /// left for StartPage to set up.
    /// </summary>
    public ContentWriter4() {
        CoreDocument coreDocument = CoreDocumentFactory.Create(DraneZo.PdfVersion.v_1_7, StringTable5.Lookup(-844729238), StringTable5.Lookup(-844729238), StringTable5.Lookup(-844729238));
        coreDocument.GetPages().AddPages(1);
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        coreDocument.Save((System.IO.Stream)stream, (DraneZo.SaveOptions)new DraneZo.PdfSaveOptions());
        document = new DraneZo.Document((System.IO.Stream)stream);
    }
    /// <summary>
    /// Writes into an existing content stream, with its own paint context and operator list. The
    /// document and CurrentPage stay unset.
    /// </summary>
    public ContentWriter4(ContentStream2 context) {
        currentContext = context;
        paintContext = new PaintContext(context.Writer().Path());
        operators = new PdfOperatorList();
    }
    public ContentWriter4(DraneZo.Document targetDocument) {
        document = targetDocument;
    }
    /// <summary>
    /// With a render context, StartPage takes the target page from it instead of adding a page, and
    /// ResolveFont goes through the shared cache.
    /// </summary>
    public ContentWriter4(PageRenderContext context) {
        renderContext = context;
    }
    /// <summary>
    /// Continues from another writer on its current page. The stacks, dictionaries and transform
    /// stack are the same instances as in source, so changes made through either writer show up in
    /// both.
    /// </summary>
    protected ContentWriter4(ContentWriter4 source) {
        SetPageStarted(source.IsPageStarted());
        CurrentPage = source.CurrentPage;
        // Reads source.CurrentPage directly, so the source must already have started a page.
        currentContext = source.CurrentPage.EnginePage.GetContentStream();
        document = source.document;
        paintContext = source.paintContext;
        textBuilder = source.textBuilder;
        pendingOperations = source.pendingOperations;
        bookmarks = source.bookmarks;
        transformStack = source.transformStack;
        operators = source.operators;
        rotatedText = source.rotatedText;
        drawBorders = source.drawBorders;
        localFontCache = source.localFontCache;
        boldOffset = source.boldOffset;
        disposalScope = source.disposalScope;
        renderContext = source.renderContext;
        pageStarted = source.IsPageStarted();
        nestingDepth = source.nestingDepth;
        SetFormsEnabled(source.IsFormsEnabled());
        encodeFieldValues = source.encodeFieldValues;
        loadOptions = source.loadOptions;
    }
    /// <summary>
    /// Process-wide font cache, used only when a render context is present. Apart from the quick
    /// count checks in ClearSharedFontCache, all access happens under sharedFontLock.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, DraneZo.Text.Font> sharedFontCache = new System.Collections.Generic.Dictionary<string, DraneZo.Text.Font>();
    private static readonly object sharedFontLock = new object();
    public virtual bool IsFormsEnabled() {
        return formsEnabled;
    }
    public virtual void SetFormsEnabled(bool value) {
        formsEnabled = value;
    }
    public DraneZo.Document GetDocument() {
        return document;
    }
    public bool IsRotatedText() {
        return rotatedText;
    }
    public void SetRotatedText(bool value) {
        rotatedText = value;
    }
    public bool HasBorders() {
        return drawBorders;
    }
    public void SetBorders(bool value) {
        drawBorders = value;
    }
    public DraneZo.Color GetLinkColor() {
        return linkColor;
    }
    public void SetLinkColor(DraneZo.Color value) {
        linkColor = value;
    }
    private bool HasRenderContext() {
        return renderContext != null;
    }
    private bool IsPageStarted() {
        return pageStarted;
    }
    private void SetPageStarted(bool value) {
        pageStarted = value;
    }
    internal bool ShouldResetRadio() {
        return resetRadio;
    }
    internal void SetResetRadio(bool value) {
        resetRadio = value;
    }
    public IndexedPageQueue<ResizableBox> GetStore() {
        return store;
    }
    public void SetStore(IndexedPageQueue<ResizableBox> value) {
        store = value;
    }
    public IFrameSink<ResizableBox> GetCache() {
        return frameSink;
    }
    public void SetCache(IFrameSink<ResizableBox> value) {
        frameSink = value;
    }
    /// <summary>
    /// Fixed at 1 and used by TryEnterRun as its limit; SetCount ignores its argument.
    /// </summary>
    public int GetCount() {
        return 1;
    }
    public void SetCount(int value) {
    }
    /// <summary>
    /// Drains the page queue, visiting each box in turn, and reports any error and completion to
    /// the frame sink.
    /// </summary>
    public void Reset() {
        if (store == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221309));
        }
        if (frameSink == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221277));
        }
        // A refused entry returns before the try block, so the finally that decrements activeRuns
        // does not run for it.
        if (!TryEnterRun()) {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }
        try {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            System.Collections.Generic.KeyValuePair<int, ResizableBox> entry = store.Dequeue();
            // A key of -1 or a null box ends the loop. An exception thrown while visiting goes to
            // OnError instead of the caller.
            while (entry.Key != -1 && entry.Value != null) {
                entry.Value.Accept((ElementVisitor)this);
                TraceLog.Write(string.Format(StringTable5.Lookup(-844750573), entry.Key), this);
                entry = store.Dequeue();
            }
        } catch (System.Exception error) {
            frameSink.OnError(error);
        } finally {
            FlushBookmarks();
            frameSink.OnCompleted();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            lock (runLock) {
                activeRuns--;
            }
        }
    }
    /// <summary>
    /// Increments activeRuns unless it already exceeds GetCount. With GetCount returning 1, entry
    /// succeeds while activeRuns is 0 or 1, so a third concurrent entry is refused.
    /// </summary>
    private bool TryEnterRun() {
        // This unlocked pre-check skips locking once the limit is reached. The same test is
        // repeated under the lock because another thread may have entered in between.
        if (activeRuns > GetCount()) {
            return false;
        }
        while (true) {
            // An interrupt while waiting for the lock leads to a retry rather than a refusal.
            try {
                lock (runLock) {
                    if (activeRuns > GetCount()) {
                        return false;
                    }
                    activeRuns++;
                    return true;
                }
            } catch (System.Threading.ThreadInterruptedException) {
            }
        }
    }
    public void Render(Element4 element) {
        element.Accept((ElementVisitor)this);
    }
    /// <summary>
    /// Wraps an element in a page box the size of bounds and renders it, converting from top-left,
    /// y-down coordinates.
    /// </summary>
    internal void Render(Element4 element, System.Drawing.RectangleF bounds) {
        ResizableBox box = new ResizableBox(bounds.Width, bounds.Height);
        GroupElement2 group = new GroupElement2();
        TransformMatrix2 transform = new TransformMatrix2();
        // The translation moves the element to bounds.X, bounds.Y, then the flip matrix maps y to
        // Height minus y. With Height 100, a point at y 10 lands at y 90.
        transform.Translate(bounds.X, bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Prepend);
        transform.Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, bounds.Height));
        group.SetTransform(transform);
        // A clip rectangle from the origin to Width by Height is added only when the render
        // context asks for clipping.
        if (HasRenderContext() && renderContext.ClipToBounds()) {
            PathElement clip = new PathElement();
            TransformMatrix2 clipTransform = new TransformMatrix2();
            PathBuilder7 path = new PathBuilder7();
            path.AddRectangle(new System.Drawing.RectangleF(0f, 0f, bounds.Width, bounds.Height));
            clip.AddChild(path);
            clip.SetTransform(clipTransform);
            group.SetClip(clip);
        }
        group.AddChild(element);
        box.AddChild(group);
        StartPage(box);
        Render((Element4)box);
    }
    /// <summary>
    /// Adds one to nestingDepth for each ResizableBox found at any depth, recursing through every
    /// child container.
    /// </summary>
    private void CountNestedPages(Container3 container) {
        for (int index = 0; index < container.GetChildCount(); index++) {
            Container3 child = container[index] as Container3;
            if (child == null) {
                continue;
            }
            if (child is ResizableBox) {
                nestingDepth++;
            }
            CountNestedPages(child);
        }
    }
    /// <summary>
    /// Only the first call before EndPage does any work. Nested page boxes return early because the
    /// outer call has already counted them.
    /// </summary>
    private void StartPage(ResizableBox box) {
        if (IsPageStarted()) {
            return;
        }
        // For a box with one nested box, depth becomes 2 here. The inner EndPage then leaves 1,
        // and only the outer EndPage finalises the page.
        nestingDepth++;
        CountNestedPages(box);
        if (HasRenderContext()) {
            CurrentPage = renderContext.GetTargetPage();
            document = CurrentPage.OwnerDocument;
            if (!renderContext.IsCaptured()) {
                renderContext.SetCaptured(false);
            }
        } else {
            // Without a render context, a new page is appended and sized to the box.
            CurrentPage = document.Pages.Add();
            CurrentPage.SetPageSize(box.GetWidth(), box.GetHeight());
        }
        disposalScope = DisposalScope.Attach(CurrentPage.EnginePage.GetOwner());
        disposalScope.Enter();
        // The page height goes to the paint context; PushMaskContext passes the same height for
        // mask streams.
        paintContext = new PaintContext(CurrentPage.EnginePage.GetContentStream().Writer().Path(), (float)CurrentPage.PageInfo.Height);
        // With a render context the operators go into a detached list; otherwise the list is bound
        // to the page contents.
        operators = HasRenderContext() ? new PdfOperatorList() : new PdfOperatorList(CurrentPage.Contents);
        textBuilder = new DraneZo.Text.TextBuilder(CurrentPage, (DraneZo.BaseOperatorCollection)operators);
        // Opens a text batch that EndPage ends. VisitTextRun flushes the batch into the current
        // content stream.
        textBuilder.GetTextContext().Batch().Begin();
        SetPageStarted(true);
        currentContext = CurrentPage.EnginePage.GetContentStream();
    }
    /// <summary>
    /// Turns accumulated bookmarks into document outlines and empties the list, so a second call
    /// does not add them twice.
    /// </summary>
    public void FlushBookmarks() {
        if (bookmarks == null) {
            return;
        }
        for (int index = 0; index < bookmarks.Count; index++) {
            document.Outlines.Add(bookmarks[index].ToOutline(document));
        }
        bookmarks.Clear();
    }
    public void Save(string path) {
        FlushBookmarks();
        document.Save(path);
    }
    public override void VisitPage(ResizableBox box) {
        StartPage(box);
    }
    /// <summary>
    /// Finalises the page only when the last open page box closes.
    /// </summary>
    public override void EndPage(ResizableBox box) {
        nestingDepth--;
        if (nestingDepth != 0) {
            return;
        }
        if (HasRenderContext()) {
            // If the content stream is not a change tracker, the render-context branch only
            // releases the scope and clears pageStarted.
            ChangeTracker tracker = CurrentPage.EnginePage.GetContentStream() as ChangeTracker;
            if (tracker != null) {
                textBuilder.GetTextContext().Batch().End();
                // The current operators are copied before the new ones are appended. After the
                // revision reset they are reinserted at position 1, so the earlier content follows
                // the first operator.
                System.Collections.Generic.List<DraneZo.Operator> existing = new System.Collections.Generic.List<DraneZo.Operator>();
                foreach (DraneZo.Operator op in CurrentPage.Contents.GetOperators()) {
                    existing.Add(op);
                }
                CurrentPage.Contents.Add((System.Collections.Generic.ICollection<DraneZo.Operator>)operators);
                pendingOperations.AddOperationsTo(tracker);
                pendingOperations.ApplyOperationsTo(CurrentPage.EnginePage);
                pendingOperations.Clear();
                CurrentPage.Invalidate();
                tracker.SetRevision(-1);
                CurrentPage.Contents.Insert(1, (System.Collections.Generic.IList<DraneZo.Operator>)existing);
                // The finished operator list is copied into the render context only once; after
                // that, IsCaptured stays true.
                if (!renderContext.IsCaptured()) {
                    for (int index = 0; index < CurrentPage.Contents.GetOperators().Count; index++) {
                        renderContext.CapturedOperators().Add(CurrentPage.Contents.GetOperators()[index]);
                    }
                    renderContext.SetCaptured(true);
                }
            }
        } else {
            textBuilder.GetTextContext().Batch().End();
            CurrentPage.Contents.Add((System.Collections.Generic.ICollection<DraneZo.Operator>)operators);
            pendingOperations.AddOperationsTo(CurrentPage.EnginePage.GetContentStream() as ChangeTracker);
            pendingOperations.ApplyOperationsTo(CurrentPage.EnginePage);
            pendingOperations.Clear();
        }
        if (disposalScope != null) {
            disposalScope.Exit();
            disposalScope = null;
        }
        SetPageStarted(false);
    }
    /// <summary>
    /// Applies the group's brush transform, opens a mask context if the group has mask attributes,
    /// and records its transform on the current inner stack.
    /// </summary>
    public override void BeginContainer(GroupElement2 group) {
        BrushConverter.ApplyBrushTransform(group, currentContext, paintContext, HasRenderContext());
        BeginMask(group);
        // The first container creates the bottom inner stack for the page.
        if (transformStack.Count == 0)
        {
            transformStack.Push(new System.Collections.Generic.Stack<TransformMatrix2>());
        }
        transformStack.Peek().Push(group.GetTransform());
    }
    /// <summary>
    /// Mirrors BeginContainer. The link is placed while the stack still holds this group's
    /// transform; the transform is then popped before the mask context closes.
    /// </summary>
    public override void EndContainer(GroupElement2 group) {
        if (group.GetLink() != null) {
            AddLink(group.GetLink(), group.GetLink().GetBounds());
        }
        // Popping is skipped when the inner stack is empty.
        if (transformStack.Peek().Count > 0) {
            transformStack.Peek().Pop();
        }
        EndMask(group);
        // Graphics state is restored for groups with content, or whenever a render context is
        // active.
        if (FontChecks.HasContent(group) || HasRenderContext()) {
            currentContext.Writer().RestoreState();
        }
    }
    /// <summary>
    /// For default-kind anchors that already have a soft mask group, repaints it and returns false.
    /// Otherwise opens a mask context for a first drawing and returns true.
    /// </summary>
    public override bool TryEmitAnchor(AncestorNode node) {
        System.Nullable<Alignment3> kind = node.GetGroupKind();
        if (kind == Alignment3.Default) {
            string name;
            if (softMaskNames.TryGetValue(node.GetId(), out name)) {
                currentContext.Writer().PaintXObject(name);
                return false;
            }
            PushMaskContext();
        }
        return true;
    }
    /// <summary>
    /// The first time a default-kind anchor ends, its drawing is closed into a page-sized soft mask
    /// group. The group's name is stored by node id and painted.
    /// </summary>
    public override void EndAnchor(AncestorNode node) {
        System.Nullable<Alignment3> kind = node.GetGroupKind();
        if (kind == Alignment3.Default) {
            string name;
            if (!softMaskNames.TryGetValue(node.GetId(), out name)) {
                System.Drawing.RectangleF pageBounds = default(System.Drawing.RectangleF);
                pageBounds.X = 0f;
                pageBounds.Y = 0f;
                pageBounds.Width = (float)CurrentPage.PageInfo.Width;
                pageBounds.Height = (float)CurrentPage.PageInfo.Height;
                name = PopSoftMaskContext(pageBounds, string.Empty, false);
                softMaskNames.Add(node.GetId(), name);
                currentContext.Writer().PaintXObject(name);
            }
        }
    }
    /// <summary>
    /// Reports whether either mask attribute is present. maskName takes the first attribute's
    /// value, and isSoftMask is true only when the second attribute has one specific value.
    /// </summary>
    private bool TryGetMaskAttributes(AttributeSet2 attributes, out string maskName, out bool isSoftMask) {
        maskName = string.Empty;
        isSoftMask = false;
        bool found = false;
        if (attributes.ContainsKey(StringTable5.Lookup(-844174088))) {
            maskName = attributes[StringTable5.Lookup(-844174088)];
            found = true;
        }
        if (attributes.ContainsKey(StringTable5.Lookup(-844174189)) && attributes[StringTable5.Lookup(-844174189)] == StringTable5.Lookup(-844988577)) {
            isSoftMask = true;
            found = true;
        }
        return found;
    }
    /// <summary>
    /// Any mask attribute on a group opens a mask context; EndMask for groups closes it with page
    /// bounds.
    /// </summary>
    private void BeginMask(GroupElement2 group) {
        string maskName;
        bool isSoftMask;
        if (TryGetMaskAttributes(group.GetAttributes(), out maskName, out isSoftMask)) {
            PushMaskContext();
        }
    }
    /// <summary>
    /// For paths only soft masks open a context. Other masks register a graphics state by name on
    /// the current stream.
    /// </summary>
    private void BeginMask(PathElement path) {
        string maskName;
        bool isSoftMask;
        if (TryGetMaskAttributes(path.GetAttributes(), out maskName, out isSoftMask)) {
            if (isSoftMask) {
                PushMaskContext();
                return;
            }
            BrushConverter.RegisterGraphicsState(maskName, currentContext);
        }
    }
    /// <summary>
    /// Closes only soft mask contexts, matching BeginMask for paths, and uses the path's brush
    /// bounds.
    /// </summary>
    private void EndMask(PathElement path) {
        string maskName;
        bool isSoftMask;
        if (TryGetMaskAttributes(path.GetAttributes(), out maskName, out isSoftMask)) {
            if (isSoftMask) {
                System.Drawing.RectangleF bounds = BrushConverter.GetBrushBounds(path);
                PopMaskContext(bounds, maskName, isSoftMask);
            }
        }
    }
    /// <summary>
    /// Every group with mask attributes got a context in BeginMask, so this pops one, sized to the
    /// full page.
    /// </summary>
    private void EndMask(GroupElement2 group) {
        string maskName;
        bool isSoftMask;
        if (TryGetMaskAttributes(group.GetAttributes(), out maskName, out isSoftMask)) {
            System.Drawing.RectangleF pageBounds = default(System.Drawing.RectangleF);
            pageBounds.X = 0f;
            pageBounds.Y = 0f;
            pageBounds.Width = (float)CurrentPage.PageInfo.Width;
            pageBounds.Height = (float)CurrentPage.PageInfo.Height;
            PopMaskContext(pageBounds, maskName, isSoftMask);
        }
    }
    /// <summary>
    /// Opens an empty stream with its own resource record as the new drawing target, saving the
    /// outer stream and paint context. Each call must be matched by PopMaskContext or
    /// PopSoftMaskContext.
    /// </summary>
    private void PushMaskContext() {
        Appearance appearance = PdfObjectFactory.CreateStream((INodeContainer)currentContext.GetNode(), FilterKind.None, new byte[0], false);
        ResourceChangeRecord record = new ResourceChangeRecord((INodeContainer)currentContext.GetNode());
        ContentStream2 maskContext = PdfObjectFactory.CreateContent(appearance, (IDictionaryMap)record);
        PaintContext maskPaintContext = new PaintContext(maskContext as IPathBuilder6, (float)CurrentPage.PageInfo.Height);
        contextStack.Push(currentContext);
        paintContextStack.Push(paintContext);
        currentContext = maskContext;
        paintContext = maskPaintContext;
        // A fresh inner transform stack makes GetCurrentTransform return identity inside the mask
        // until groups push transforms.
        transformStack.Push(new System.Collections.Generic.Stack<TransformMatrix2>());
    }
    /// <summary>
    /// Writes the mask content into the outer stream using the page resources. Then restores the
    /// outer stream, paint context and transform stack.
    /// </summary>
    private void PopMaskContext(System.Drawing.RectangleF bounds, string maskName, bool isSoftMask) {
        INamedNodeCollection resources = CurrentPage.Resources.GetResourceHandle().GetDictionary();
        // Peek rather than Pop, because the outer stream is needed as the write target before it
        // is restored below.
        BrushConverter.WriteSoftMaskGroup(currentContext, contextStack.Peek(), bounds, maskName, isSoftMask, resources);
        currentContext = contextStack.Pop();
        paintContext = paintContextStack.Pop();
        transformStack.Pop();
    }
    /// <summary>
    /// Restores like PopMaskContext, but creates a named group and returns its name so anchors can
    /// reuse it.
    /// </summary>
    private string PopSoftMaskContext(System.Drawing.RectangleF bounds, string maskName, bool isSoftMask) {
        INamedNodeCollection resources = CurrentPage.Resources.GetResourceHandle().GetDictionary();
        string groupName = BrushConverter.CreateSoftMaskGroup(currentContext, contextStack.Peek(), bounds, isSoftMask, resources);
        currentContext = contextStack.Pop();
        paintContext = paintContextStack.Pop();
        transformStack.Pop();
        return groupName;
    }
    /// <summary>
    /// Combines the transforms of the current inner stack. Stack enumeration starts at the most
    /// recently pushed entry and each is appended, so the innermost transform applies first and the
    /// outermost last. With no stack the result is identity.
    /// </summary>
    private TransformMatrix2 GetCurrentTransform() {
        TransformMatrix2 result = new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f);
        if (transformStack == null || transformStack.Count == 0) {
            return result;
        }
        System.Collections.Generic.Stack<TransformMatrix2> transforms = transformStack.Peek();
        if (transforms == null) {
            return result;
        }
        foreach (TransformMatrix2 transform in transforms) {
            if (transform != null) {
                result.Multiply(transform, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
        }
        return result;
    }
    /// <summary>
    /// Concatenates family, style name and source key without separators, skipping null or empty
    /// names. For example, family F, style S and key K give FSK.
    /// </summary>
    private string GetFontKey(StyledFont font) {
        System.Text.StringBuilder key = new System.Text.StringBuilder();
        if (font.Font().GetFamily() != null) {
            if (font.Font().GetFamily() != string.Empty) {
                key.Append(font.Font().GetFamily());
            }
        }
        if (font.Font().GetStyleName() != null && font.Font().GetStyleName() != string.Empty) {
            key.Append(font.Font().GetStyleName());
        }
        key.Append(font.Font().GetSource().GetKey());
        return key.ToString();
    }
    /// <summary>
    /// Decides whether text must be drawn as outlines rather than as a fragment. Checks run in
    /// order: a fill or pen source with non-zero target; then, for glyph text only, empty text,
    /// vertical text, a clip, a missing transform, any negative transform part or origin
    /// coordinate, a character missing from the char map, missing or negative widths; finally, any
    /// ancestor group not directly under a page box with a non-zero transform part.
    /// </summary>
    private bool RequiresPathRendering(TextElement text) {
        if (text.GetFill() != null && text.GetFill().GetTarget() != 0) {
            return true;
        }
        if (text.GetPen() != null && text.GetPen().GetSource() != null && text.GetPen().GetSource().GetTarget() != 0) {
            return true;
        }
        // Text without glyphs stops here and stays on the fragment path.
        if (!text.HasGlyphs()) {
            return false;
        }
        if (text.GetText() == string.Empty) {
            return true;
        }
        if (text.IsVertical()) {
            return true;
        }
        if (text.GetClip() != null) {
            return true;
        }
        if (text.GetTransform() == null) {
            return true;
        }
        if (text.GetTransform() != null) {
            if (text.GetTransform().M11() < 0f || text.GetTransform().M12() < 0f || text.GetTransform().M21() < 0f || text.GetTransform().M22() < 0f || text.GetTransform().OffsetX() < 0f || text.GetTransform().OffsetY() < 0f) {
                return true;
            }
        }
        System.Drawing.PointF origin = text.GetOrigin();
        if (origin.X < 0f || origin.Y < 0f) {
            return true;
        }
        // The char map indexer throws for a character the font cannot map, and one such character
        // sends the whole run to outlines.
        for (int index = 0; index < text.GetText().Length; index++) {
            try {
                _ = text.GetFont().Font().GetCharMap().GetGlyphs()[text.GetText()[index]];
            } catch (System.Collections.Generic.KeyNotFoundException) {
                return true;
            }
        }
        if (text.GetGlyphData() != null) {
            float[] widths;
            GetGlyphWidths(text, out widths);
            if (widths == null) {
                return true;
            }
            for (int index = 0; index < widths.Length; index++) {
                if (widths[index] < 0f) {
                    return true;
                }
            }
        }
        for (Element4 parent = text.GetParent(); parent != null; parent = parent.GetParent()) {
            GroupElement2 group = parent as GroupElement2;
            if (group != null && !(group.GetParent() is ResizableBox) && group.GetTransform() != null) {
                if (group.GetTransform().M11() != 0f || group.GetTransform().M12() != 0f || group.GetTransform().M21() != 0f || group.GetTransform().M22() != 0f || group.GetTransform().OffsetX() != 0f || group.GetTransform().OffsetY() != 0f) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Draws the text as a path, then emits a matching invisible text element at the same place.
    /// </summary>
    private void RenderAsPath(TextElement text) {
        TransformMatrix2 transform;
        // Styling is synthesised when italic or bold is requested but the font file itself lacks
        // that style.
        bool synthesize = (text.GetFont().Style() & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic && (text.GetFont().Font().GetStyle() & System.Drawing.FontStyle.Italic) != System.Drawing.FontStyle.Italic || (text.GetFont().Style() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold && !((text.GetFont().Font().GetStyle() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold);
        PathElement path = text.ToPath(synthesize);
        path.SetClip(text.GetClip() == null ? null : text.GetClip().Clone());
        // The text transform is baked into the path coordinates. The clip and any gradient brushes
        // get the same transform appended so they stay aligned with the moved geometry.
        if (text.GetTransform() != null && !text.GetTransform().IsIdentity()) {
            path.ApplyTransform(text.GetTransform());
            if (path.GetClip() != null) {
                PathElement clip = path.GetClip();
                transform = path.GetClip().GetTransform() ?? new TransformMatrix2();
                clip.SetTransform(transform);
                transform.Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
                // The clip's own transform, now combined with the text transform, is applied to
                // its geometry and then cleared so it is not applied twice.
                path.GetClip().ApplyTransform(path.GetClip().GetTransform());
                path.GetClip().SetTransform(null);
            }
            GradientWrapper fillGradient = text.GetFill() as GradientWrapper;
            if (fillGradient != null) {
                transform = fillGradient.Handler() ?? new TransformMatrix2();
                fillGradient.SetHandler(transform);
                transform.Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            if (text.GetPen() != null) {
                GradientWrapper strokeGradient = text.GetPen().GetSource() as GradientWrapper;
                if (strokeGradient != null) {
                    transform = strokeGradient.Handler() ?? new TransformMatrix2();
                    strokeGradient.SetHandler(transform);
                    transform.Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
                }
            }
        }
        path.SetLink(text.GetLink());
        path.SetId(text.GetId());
        path.Accept((ElementVisitor)this);
        // The copy has an empty fill colour and no pen, so ApplyColors makes it invisible.
        TextElement invisibleText = new TextElement(text.GetFont(), (BrushBase3)new ContextBinding(ColorValue6.Empty), (PenSettings)null, text.GetOrigin(), text.GetText(), text.GetSize(), text.GetSpacing());
        invisibleText.SetFlags(text.GetFlags());
        invisibleText.SetClip(text.GetClip() == null ? null : text.GetClip().Clone());
        invisibleText.SetLink(text.GetLink());
        invisibleText.SetHint(text.GetHint());
        invisibleText.SetId(text.GetId());
        // A transform is set in both cases, so the copy avoids the missing-transform branch of
        // RequiresPathRendering. Without an original transform, a 0.1 vertical offset is used.
        invisibleText.SetTransform(text.GetTransform() == null ? new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0.1f) : text.GetTransform().Clone());
        invisibleText.SetAnchor(text.GetAnchor());
        invisibleText.Accept((ElementVisitor)this);
    }
    /// <summary>
    /// Renders a text element as one or more fragments. It splits the text into runs by
    /// encodability or letter case and advances the position after each run.
    /// </summary>
    public override void VisitTextRun(TextElement text) {
        if (text.GetText() == string.Empty && !text.HasGlyphs()) {
            return;
        }
        if (RequiresPathRendering(text)) {
            RenderAsPath(text);
            return;
        }
        // A run starting at x 0 discards the accumulated synthetic bold shift.
        if (text.GetOrigin().X == 0f) {
            boldOffset = 0d;
        }
        float[] widths;
        System.Collections.Generic.List<IOperatorSink> clipOperators;
        StyledFont font = text.GetFont();
        // Code units 65535 are removed before the text is written.
        string cleanText = RemoveFillerChars(text.GetText());
        uint[] glyphIndices;
        // Glyph indices are used only when glyph data exists and every entry yields a triple.
        // Otherwise the font maps the characters itself.
        if (text.GetGlyphData() == null || !TryGetGlyphIndices(text, out glyphIndices)) {
            glyphIndices = null;
        }
        ColorMap3[] runs;
        DraneZo.Text.Font pdfFont = ResolveFont(font);
        if (text.GetGlyphData() != null) {
            GetGlyphWidths(text, out widths);
            // Widths are dropped when their count differs from the original text length.
            if (text.GetText().Length != widths.Length) {
                widths = null;
            }
        } else {
            widths = null;
        }
        System.Drawing.PointF position;
        // Per-character splitting is off for SVG loads and when no load options are set.
        bool splitUnencodable = loadOptions != null && !(loadOptions.LoadFormat == DraneZo.LoadFormat.SVG);
        // The non-short-circuit & evaluates CanEncode even when splitting is off. For encodable
        // text, normal caps give one run; other caps split where the letter case changes.
        if (!FontLookup2.CanEncode(pdfFont.GetSource(), cleanText) & splitUnencodable) {
            runs = SplitByCharacter(cleanText, glyphIndices, widths);
        } else if (font.Caps() == FontVariant.Normal) {
            runs = new ColorMap3[] { new ColorMap3(cleanText, glyphIndices, widths) };
        } else {
            runs = SplitByCase(cleanText, glyphIndices, widths);
        }
        position = text.GetOrigin();
        foreach (ColorMap3 run in runs) {
            position = WriteRun(run, font, pdfFont, text, position);
        }
        // Queued operations are handed to the change tracker before the batch is flushed.
        pendingOperations.AddOperationsTo(CurrentPage.EnginePage.GetContentStream() as ChangeTracker);
        // A clip is reduced to its bounding rectangle and transformed by the text transform. The
        // flushed text is then wrapped in save, rectangle clip, end path and restore operators.
        if (text.GetClip() != null) {
            BoundsCalculator3 calculator = new BoundsCalculator3();
            text.GetClip().Accept((ElementVisitor)calculator);
            System.Drawing.RectangleF clipBounds = calculator.GetPath().GetBounds();
            if (text.GetTransform() != null) {
                clipBounds = text.GetTransform().TransformRect(clipBounds);
            }
            clipOperators = new System.Collections.Generic.List<IOperatorSink>();
            clipOperators.Add((IOperatorSink)new SaveGraphicsStateOperator());
            clipOperators.Add((IOperatorSink)new RectangleOperator((double)clipBounds.X, (double)clipBounds.Y, (double)clipBounds.Width, (double)clipBounds.Height));
            clipOperators.Add((IOperatorSink)new ClipOperator());
            clipOperators.Add((IOperatorSink)new EndPathOperatorWriter());
            currentContext.Operators().AddRange(clipOperators);
            textBuilder.GetTextContext().Batch().FlushTo(currentContext.Operators());
            currentContext.Operators().Add((IOperatorSink)new RestoreGraphicsStateOperator());
            return;
        }
        textBuilder.GetTextContext().Batch().FlushTo(currentContext.Operators());
    }
    /// <summary>
    /// Splits text where it switches between lower case and other characters. For "abCD", lower
    /// starts true; C closes "ab" at offset 0 and flips the mode, and "CD" is added at offset 2. In
    /// lower mode a digit or space also starts a new run; in upper mode only a lower-case letter
    /// does. Empty text throws at the first-character check.
    /// </summary>
    private static ColorMap3[] SplitByCase(string text, uint[] glyphIndices, float[] widths) {
        bool lower = char.IsLower(text, 0);
        System.Collections.Generic.List<ColorMap3> runs = new System.Collections.Generic.List<ColorMap3>();
        System.Text.StringBuilder current = new System.Text.StringBuilder();
        for (int index = 0; index < text.Length; index++) {
            char ch = text[index];
            if (!lower && char.IsLower(ch) || lower && (char.IsUpper(ch) || !char.IsLetter(ch))) {
                // The index minus the buffer length is the position in text where the closed run
                // began.
                runs.Add(CreateRun(current.ToString(), glyphIndices, widths, index - current.Length));
                current.Clear();
                lower = !lower;
            }
            current.Append(ch);
        }
        if (current.Length > 0) {
            runs.Add(CreateRun(current.ToString(), glyphIndices, widths, text.Length - current.Length));
        }
        return runs.ToArray();
    }
    /// <summary>
    /// Makes one single-character run per character, each carrying its own offset into the shared
    /// index and width arrays.
    /// </summary>
    private static ColorMap3[] SplitByCharacter(string text, uint[] glyphIndices, float[] widths) {
        System.Collections.Generic.List<ColorMap3> runs = new System.Collections.Generic.List<ColorMap3>();
        for (int index = 0; index < text.Length; index++) {
            char ch = text[index];
            runs.Add(CreateRun(ch.ToString(), glyphIndices, widths, index));
        }
        return runs.ToArray();
    }
    /// <summary>
    /// Returns null for a null source. Otherwise returns a copy of length elements starting at
    /// start; out-of-range arguments make Array.Copy throw.
    /// </summary>
    private static T[] Slice<T>(T[] source, int start, int length) {
        if (source == null) {
            return null;
        }
        T[] result = new T[length];
        System.Array.Copy((System.Array)source, start, (System.Array)result, 0, length);
        return result;
    }
    /// <summary>
    /// Builds, styles and appends one fragment, then returns the position for the next run, moved
    /// right by the fragment's extent.
    /// </summary>
    private System.Drawing.PointF WriteRun(ColorMap3 run, StyledFont font, DraneZo.Text.Font pdfFont, TextElement text, System.Drawing.PointF position) {
        string runText = run.Name;
        DraneZo.Text.TextFragment fragment = new DraneZo.Text.TextFragment(runText);
        SetFont(pdfFont, fragment, runText, font.Size(), run.Indices);
        if (run.Weights != null) {
            // Width adjustments are scaled by the horizontal scale of the text transform.
            double scale = GetHorizontalScale(text.GetTransform());
            ApplyGlyphWidths(runText, fragment, scale, run.Weights);
        }
        SetPosition(position, fragment, font.Descent(), text.GetTransform());
        ApplySmallCaps(runText, fragment, font.Caps(), font.SmallCapsScale());
        ApplyFontStyle(fragment, font.Style());
        ApplyColors(fragment, text.GetFillColor(), text.GetStrokeColor());
        textBuilder.AppendText(fragment);
        AddTextLink(fragment, text.GetLink());
        double advance = fragment.Rectangle.Width;
        // When the fragment's rotation is within one degree of 270, its height is used as the
        // advance instead of its width.
        if (System.Math.Abs(fragment.TextState.Rotation - 270d) < 1d) {
            advance = fragment.Rectangle.Height;
        }
        return new System.Drawing.PointF((float)(position.X + advance), position.Y);
    }
    /// <summary>
    /// Glyph indices, when present, are applied together with the font. Otherwise only the font is
    /// set, and the library maps the characters.
    /// </summary>
    private static void SetFont(DraneZo.Text.Font font, DraneZo.Text.TextFragment fragment, string text, float size, uint[] glyphIndices) {
        fragment.TextState.FontSize = size;
        if (glyphIndices != null) {
            fragment.ApplyFont(font, text, glyphIndices);
            return;
        }
        fragment.TextState.Font = font;
    }
    /// <summary>
    /// Returns M11 of the transform, or 1 when there is none. For rotated text, an M11 within
    /// 0.0001 of zero is replaced by M12, as happens under a 90-degree rotation.
    /// </summary>
    private double GetHorizontalScale(TransformMatrix2 transform) {
        double scale = 1d;
        if (transform == null) {
            return scale;
        }
        scale *= transform.M11();
        if (rotatedText) {
            if (MathHelper.AreClose(scale, 0d, 0.0001)) {
                scale = transform.M12();
            }
        }
        return scale;
    }
    /// <summary>
    /// Builds a map from character index to extra spacing. For each real character, the gap between
    /// the supplied and measured widths is stored, scaled, at the next index: width 6, measured 5
    /// and scale 2 give 2 at index 1. Filler widths add to the current index. The last width is not
    /// read.
    /// </summary>
    private static void ApplyGlyphWidths(string text, DraneZo.Text.TextFragment fragment, double scale, float[] widths) {
        System.Collections.Generic.Dictionary<int, double> adjustments = new System.Collections.Generic.Dictionary<int, double>();
        int charIndex = 0;
        for (int index = 0; index < widths.Length - 1; index++) {
            if (text[index] != 65535) {
                double measured = fragment.TextState.Font.MeasureString(text.Substring(charIndex, 1), fragment.TextState.FontSize);
                if (widths[index] > 0f) {
                    adjustments[charIndex + 1] = (widths[index] - measured) * scale;
                }
                charIndex++;
            } else {
                // Several fillers in a row add up at the same index.
                if (!adjustments.ContainsKey(charIndex)) {
                    adjustments[charIndex] = 0d;
                }
                adjustments[charIndex] += widths[index] * scale;
            }
        }
        fragment.TextState.SetWidthAdjustmentMap(adjustments);
    }
    /// <summary>
    /// Places the fragment at its origin, shifted by the font descent: downward normally, the other
    /// way when rotatedText is set. Also sets a text matrix from the transform.
    /// </summary>
    private void SetPosition(System.Drawing.PointF origin, DraneZo.Text.TextFragment fragment, float descent, TransformMatrix2 transform) {
        float offset = rotatedText ? descent : -descent;
        if (transform != null) {
            System.Drawing.PointF point = transform.TransformPoint(new System.Drawing.PointF(origin.X, origin.Y + offset));
            // The synthetic bold shift is applied only on this transformed path.
            fragment.Position = new DraneZo.Text.Position(point.X + boldOffset, point.Y);
            // For rotated text the second column of the matrix is negated, mirroring the text
            // vertically.
            fragment.TextState.SetTextMatrixValue(rotatedText ? new DraneZo.Matrix((double)transform.M11(), (double)transform.M12(), (double)(-transform.M21()), (double)(-transform.M22()), (double)transform.OffsetX(), (double)transform.OffsetY()) : new DraneZo.Matrix((double)transform.M11(), (double)transform.M12(), (double)transform.M21(), (double)transform.M22(), (double)transform.OffsetX(), (double)transform.OffsetY()));
            return;
        }
        fragment.Position = new DraneZo.Text.Position(origin.X, origin.Y + offset);
        // Without a transform, rotated text still gets a vertical flip matrix.
        if (rotatedText) {
            fragment.TextState.SetTextMatrixValue(new DraneZo.Matrix(1d, 0d, 0d, -1d, 0d, 0d));
        }
    }
    /// <summary>
    /// Applies only to small caps runs that start with a lower-case letter: the text becomes upper
    /// case and the matrix is scaled down by the small caps factor. Runs from SplitByCase that
    /// start lower case hold only lower-case letters.
    /// </summary>
    private static void ApplySmallCaps(string text, DraneZo.Text.TextFragment fragment, FontVariant caps, float scale) {
        if (caps != FontVariant.SmallCaps) {
            return;
        }
        if (!char.IsLower(text, 0)) {
            return;
        }
        fragment.Text = fragment.Text.ToUpperInvariant();
        fragment.TextState.SetTextMatrixValue(DraneZo.Matrix.CreateScale(scale, scale).Multiply(fragment.TextState.GetTextMatrixValue()));
    }
    /// <summary>
    /// A colour counts as missing when it is empty or fully transparent; the stroke also counts as
    /// missing when it equals Transparent. No fill and no stroke gives invisible text; a stroke
    /// gives stroke-only or fill-then-stroke mode.
    /// </summary>
    private static void ApplyColors(DraneZo.Text.TextFragment fragment, ColorValue6 fillColor, ColorValue6 strokeColor) {
        bool noFill = fillColor == ColorValue6.Empty || fillColor.GetAlpha() == 0;
        bool noStroke = strokeColor == ColorValue6.Empty || strokeColor.GetAlpha() == 0 || strokeColor == ColorValue6.Transparent;
        if (noFill & noStroke) {
            fragment.TextState.RenderingMode = DraneZo.Text.TextRenderingMode.Invisible;
        } else {
            fragment.TextState.ForegroundColor = DraneZo.Color.FromRgb(fillColor.ToColor());
        }
        if (!noStroke) {
            fragment.TextState.StrokingColor = DraneZo.Color.FromRgb(strokeColor.ToColor());
            fragment.TextState.RenderingMode = noFill ? DraneZo.Text.TextRenderingMode.StrokeText : DraneZo.Text.TextRenderingMode.FillThenStrokeText;
        }
    }
    private void AddTextLink(DraneZo.Text.TextFragment fragment, ActionReader link) {
        if (link != null) {
            AddLink(link, (System.Drawing.RectangleF)fragment.Rectangle.ToRect());
        }
    }
    /// <summary>
    /// Bold widening is measured as the growth of the fragment's right edge and added to
    /// boldOffset.
    /// </summary>
    private void ApplyFontStyle(DraneZo.Text.TextFragment fragment, System.Drawing.FontStyle style) {
        if ((style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) {
            double before = fragment.Rectangle.UpperRightX;
            fragment.TextState.FontStyle |= DraneZo.Text.FontStyles.Bold;
            double after = fragment.Rectangle.UpperRightX;
            boldOffset += after - before;
        }
        if ((style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic) {
            fragment.TextState.FontStyle |= DraneZo.Text.FontStyles.Italic;
        }
        if ((style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline) {
            fragment.TextState.Underline = true;
        }
        if ((style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout) {
            fragment.TextState.StrikeOut = true;
        }
    }
    /// <summary>
    /// Removes every code unit 65535; empty input returns empty.
    /// </summary>
    private static string RemoveFillerChars(string text) {
        if (text.Length == 0) {
            return string.Empty;
        }
        System.Text.StringBuilder result = new System.Text.StringBuilder(text.Length);
        for (int index = 0; index < text.Length; index++) {
            if (text[index] != 65535) {
                result.Append(text[index]);
            }
        }
        return result.ToString();
    }
    /// <summary>
    /// Reads one width per entry of a map built from the glyph data and the text length.
    /// </summary>
    private static void GetGlyphWidths(TextElement text, out float[] widths) {
        MeshData.MeshChannelMap map = new MeshData.MeshChannelMap(text.GetGlyphData(), text.GetText().Length, null);
        int count = map.Count();
        widths = new float[count];
        for (int index = 0; index < count; index++) {
            widths[index] = map.GetWeight(index);
        }
    }
    private static System.Collections.Generic.List<float> GetGlyphWidthList(TextElement text) {
        MeshData.MeshChannelMap map = new MeshData.MeshChannelMap(text.GetGlyphData(), text.GetText().Length, null);
        int count = map.Count();
        System.Collections.Generic.List<float> widths = new System.Collections.Generic.List<float>();
        for (int index = 0; index < count; index++) {
            widths.Add(map.GetWeight(index));
        }
        return widths;
    }
    /// <summary>
    /// Returns false at the first entry without a triple, leaving glyphIndices partly filled;
    /// VisitTextRun then sets it to null.
    /// </summary>
    private static bool TryGetGlyphIndices(TextElement text, out uint[] glyphIndices) {
        MeshData.MeshChannelMap map = new MeshData.MeshChannelMap(text.GetGlyphData(), text.GetText().Length, null);
        int count = map.Count();
        glyphIndices = new uint[count];
        for (int index = 0; index < count; index++) {
            MeshData.IndexTriple triple = map.GetTriple(index);
            if (triple == null) {
                return false;
            }
            glyphIndices[index] = (uint)triple.GetThird();
        }
        return true;
    }
    /// <summary>
    /// The unlocked count check skips locking when the cache is already empty; the check is
    /// repeated under the lock.
    /// </summary>
    internal static void ClearSharedFontCache() {
        if (sharedFontCache.Count == 0) {
            return;
        }
        lock (sharedFontLock) {
            if (sharedFontCache.Count != 0) {
                sharedFontCache.Clear();
            }
        }
    }
    /// <summary>
    /// Uses the shared cache under a lock when a render context exists, and the local font-data
    /// cache otherwise. Any exception falls back to a font found by name in the repository.
    /// </summary>
    protected DraneZo.Text.Font ResolveFont(StyledFont font) {
        try {
            string key = GetFontKey(font);
            DraneZo.Text.Font cached;
            if (renderContext != null) {
                lock (sharedFontLock) {
                    if (sharedFontCache.TryGetValue(key, out cached)) {
                        return cached;
                    }
                    // Loading and storing inside the lock means concurrent callers load a given
                    // key only once.
                    cached = new DraneZo.Text.Font((IFontDescriptor)LoadFontFile(font, key), true);
                    sharedFontCache[key] = cached;
                    return cached;
                }
            }
            FontFile2 fontFile = null;
            if (!localFontCache.TryGetValue(key, out fontFile)) {
                fontFile = LoadFontFile(font, key);
                // An empty key is not cached.
                if (key != string.Empty) {
                    localFontCache[key] = fontFile;
                }
            }
            // This path makes a new font object on every call, while the loaded data is reused.
            return new DraneZo.Text.Font((IFontDescriptor)fontFile, true);
        } catch (System.Exception error) {
            PdfUtilities.IgnoreError(error);
        }
        return DraneZo.Text.FontRepository.FindFont(StringTable5.Lookup(-844735122));
    }
    /// <summary>
    /// Reads the whole font source into bytes for memory-backed and file-backed sources and wraps
    /// them as TTF data. Other source types leave the data null.
    /// </summary>
    private FontFile2 LoadFontFile(StyledFont font, string key) {
        byte[] data = null;
        if (font.Font().GetSource() is ByteArraySource) {
            // The using block disposes the source's stream after copying.
            using (System.IO.MemoryStream memory = font.Font().GetSource().GetStream() as System.IO.MemoryStream) {
                data = memory.ToArray();
            }
        } else if (font.Font().GetSource() is FileSource2) {
            using (System.IO.FileStream file = font.Font().GetSource().GetStream() as System.IO.FileStream) {
                data = new byte[file.Length];
                file.Seek(0L, System.IO.SeekOrigin.Begin);
                file.Read(data, 0, data.Length);
            }
        }
        return (FontFile2)(object)ElementBase5.Create(new FontFile3(FontFormat2.TTF, (IDataSource2)new ByteArraySource2(data)));
    }
    /// <summary>
    /// Adds a borderless link annotation in linkColor over bounds mapped through the current
    /// transform.
    /// </summary>
    private void AddLink(ActionReader link, System.Drawing.RectangleF bounds) {
        System.Drawing.Rectangle area = ToPdfRectangle(GetCurrentTransform().TransformRect(bounds)).ToRect();
        DraneZo.Annotations.LinkAnnotation annotation = new DraneZo.Annotations.LinkAnnotation(CurrentPage, new DraneZo.Rectangle((double)area.Left, (double)area.Top, (double)(area.Left + area.Width), (double)(area.Top + area.Height), true));
        DraneZo.Annotations.Border border = new DraneZo.Annotations.Border((DraneZo.Annotations.Annotation)annotation);
        border.Width = 0;
        annotation.Border = border;
        if (link.IsInternal()) {
            int pageNumber;
            // Internal targets must parse as an integer, which is then increased by one: target
            // "2" gives page 3. Non-numeric internal targets get no action.
            if (!string.IsNullOrEmpty(link.GetTarget()) && int.TryParse(link.GetTarget(), out pageNumber)) {
                pageNumber++;
                annotation.Action = new DraneZo.Annotations.GoToAction(pageNumber);
            }
        } else {
            annotation.Action = new DraneZo.Annotations.GoToURIAction(link.GetTarget());
        }
        annotation.Color = DraneZo.Color.FromRgb(linkColor.ToRgb());
        CurrentPage.Annotations.Add((DraneZo.Annotations.Annotation)annotation);
    }
    /// <summary>
    /// Sets up brush transform, mask and fill or stroke state for a path. VisitGroupEnd paints the
    /// path and closes what was opened here.
    /// </summary>
    public override void VisitGroup(PathElement path) {
        // The path's own transform is combined with the accumulated container transforms for brush
        // placement.
        TransformMatrix2 transform = GetCurrentTransform();
        if (path.GetTransform() != null) {
            transform.Multiply(path.GetTransform());
        }
        BrushConverter.ApplyBrushTransform(path, currentContext, paintContext, FontChecks.HasValue(path));
        BeginMask(path);
        // Fill is applied only for brushes that BrushConverter reports as renderable.
        if (BrushConverter.IsRenderableBrush(path.GetFill())) {
            BrushConverter.ApplyFillBrush(path.GetFill(), false, currentContext, transform, path);
        }
        if (path.GetPen() != null) {
            BrushConverter.ApplyStrokeStyle(path.GetPen(), currentContext, transform, path);
        }
    }
    /// <summary>
    /// Chooses the painting call from fill, pen, closure and fill mode; fill mode 0 takes the first
    /// branch of each pair.
    /// </summary>
    public override void VisitGroupEnd(PathElement path) {
        IPathBuilder6 builder = currentContext.Writer().Path();
        // With fill and pen, closed paths use a closing fill-and-stroke. Open paths use a
        // fill-and-stroke or Widen, depending on fill mode.
        if (path.GetFill() != null && path.GetPen() != null)
        {
            if (path.IsClosed())
            {
                if (path.GetFillMode() == 0)
                {
                    builder.CloseFillStroke();
                }
                else
                {
                    builder.CloseFillStrokeEvenOdd();
                }
            }
            else if (path.GetFillMode() == 0)
            {
                builder.FillStroke();
            }
            else
            {
                builder.Widen();
            }
        }
        else if (path.GetFill() != null)
        {
            // With fill only, fill mode picks Flatten or Reverse.
            if (path.GetFillMode() == 0)
            {
                builder.Flatten();
            }
            else
            {
                builder.Reverse();
            }
        }
        else if (path.GetPen() != null)
        {
            // With pen only, closed paths use ClosePath and open ones StartFigure.
            if (path.IsClosed())
            {
                builder.ClosePath();
            }
            else
            {
                builder.StartFigure();
            }
        }
        // Added before EndMask, so GetCurrentTransform still reads the mask's inner stack when a
        // soft mask context is open.
        if (path.GetLink() != null) {
            AddLink(path.GetLink(), path.GetLink().GetBounds());
        }
        EndMask(path);
        // State is restored only when FontChecks reports a value or content for the path.
        if (FontChecks.HasValue(path) || FontChecks.HasContent(path)) {
            builder.Writer().RestoreState();
        }
    }
    /// <summary>
    /// Shape visits go to the paint context, which writes into whichever stream is current,
    /// including a mask stream.
    /// </summary>
    public override void VisitRectangle(PathBuilder7 path) {
        paintContext.VisitRectangle(path);
    }
    public override void VisitClipRectangle(PathBuilder7 path) {
        paintContext.VisitClipRectangle(path);
    }
    public override void VisitCurve(BitmapElement curve) {
        paintContext.VisitCurve(curve);
    }
    public override void VisitTransform(QuadShape shape) {
        paintContext.VisitTransform(shape);
    }
    /// <summary>
    /// Returns non-PNG bytes as they are, and PNGs with transparent pixels too. Opaque PNGs are
    /// drawn onto white, re-encoded as JPEG and rewound for reading.
    /// </summary>
    private System.IO.MemoryStream GetImageStream(ImageElement5 image)
    {
        if (image.GetImageInfo() != ImageKind.Png)
        {
            return new System.IO.MemoryStream(image.GetBytes());
        }
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((System.IO.Stream)new System.IO.MemoryStream(image.GetBytes())))
        {
            if (BrushConverter.HasTransparentPixels(bitmap))
            {
                return new System.IO.MemoryStream(image.GetBytes());
            }
            using (System.Drawing.Image flattened = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(flattened))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    graphics.DrawImageUnscaled((System.Drawing.Image)bitmap, 0, 0);
                    System.IO.MemoryStream result = new System.IO.MemoryStream();
                    {
                        flattened.Save((System.IO.Stream)result, System.Drawing.Imaging.ImageFormat.Jpeg);
                        result.Position = 0;
                        return result;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Registers the image in the page resources, or in resources made for the current node when no
    /// page exists. Then draws it scaled to its size at its location.
    /// </summary>
    public override void VisitImage(ImageElement5 image) {
        DraneZo.Resources resources = CurrentPage != null ? CurrentPage.Resources : DraneZo.Resources.Create(currentContext.GetNode().GetStyle().GetDocument(), currentContext.GetNode());
        ImageSource3 source = new ImageSource3();
        source.Image(image.GetImage());
        resources.Images.AddSource(source);
        // The entry at position Count is taken as the image just added.
        DraneZo.XImage added = resources.Images[resources.Images.Count];
        // The image is drawn into the unit square scaled to width and height. The second matrix
        // flips it within that square, mapping y to 1 minus y.
        currentContext.Writer().SaveState().Concat(image.GetSize().Width, 0d, 0d, image.GetSize().Height, image.GetLocation().X, image.GetLocation().Y).Concat(1d, 0d, 0d, -1d, 0d, 1d).Objects().Draw(added.Name).Writer().RestoreState();
    }
    public override void VisitBookmark(AttributeElement bookmark) {
        AddBookmark(bookmark.GetTitle(), bookmark.GetPosition());
    }
    /// <summary>
    /// Bookmarks are held until FlushBookmarks. Each points at the page count at the time of the
    /// call, which is the last page.
    /// </summary>
    public void AddBookmark(string title, System.Drawing.PointF position) {
        if (bookmarks == null) {
            bookmarks = new DraneZo.Facades.Bookmarks();
        }
        DraneZo.Facades.Bookmark bookmark = new DraneZo.Facades.Bookmark();
        bookmark.Title = title;
        bookmark.Destination = StringTable5.Lookup(-844185964);
        // Coordinates are truncated to whole numbers, so 12.9 becomes 12.
        bookmark.PageDisplay_Left = (int)position.X;
        bookmark.PageDisplay_Top = (int)position.Y;
        bookmark.PageNumber = document.Pages.Count;
        bookmarks.Add(bookmark);
    }
    public override void VisitNamedBookmark(BlendMode3 bookmark) {
        AddBookmark(bookmark.GetTitle(), bookmark.GetPosition());
    }
    protected virtual DraneZo.Forms.TextBoxField CreateTextBox(AnnotationElement element, DraneZo.Rectangle rectangle) {
        return new DraneZo.Forms.TextBoxField(CurrentPage, rectangle);
    }
    /// <summary>
    /// Creates a text box field over the transformed element bounds. Fills in value, flags, border
    /// and alignment from the element and its attributes, then sets the default appearance.
    /// </summary>
    public override void VisitTextField(AnnotationElement element) {
        DraneZo.Forms.TextBoxField field;
        string alignment;
        DraneZo.Text.Font font, defaultFont;
        TransformMatrix2 transform = GetCurrentTransform();
        // With borders, the bounds grow by 0.75 above and below before transformation, so a height
        // of 20 becomes 21.5.
        DraneZo.Rectangle rectangle = ToPdfRectangle(HasBorders() ? transform.TransformRect(System.Drawing.RectangleF.Inflate(element.GetBounds(), 0f, 0.75f)) : transform.TransformRect(element.GetBounds()));
        // This setting is assigned through the type, so it holds for every field created
        // afterwards.
        DraneZo.Forms.Field.FitIntoRectangle = false;
        field = CreateTextBox(element, rectangle);
        field.PartialName = element.GetCaption();
        // An image attribute holds base64 image data. Such a field gets the image and is added
        // without value, border or font.
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844728465))) {
            System.Drawing.Image image = System.Drawing.Image.FromStream((System.IO.Stream)new System.IO.MemoryStream(System.Convert.FromBase64String(element.GetAttributes()[StringTable5.Lookup(-844728465)])));
            field.AddImage(image);
            AddFieldToForm(document.Form, field, CurrentPage.Number, element);
            return;
        }
        if (encodeFieldValues) {
            field.Value = EncodeValue(element.GetValue());
        } else {
            field.Value = element.GetValue();
        }
        // Invisible elements become read-only fields.
        field.ReadOnly = !element.IsVisible();
        field.Multiline = element.IsMultiline() || NeedsMultiline(element);
        field.Border = new DraneZo.Annotations.Border((DraneZo.Annotations.Annotation)field);
        field.Border.Width = HasBorders() ? 1 : 0;
        if (HasBorders()) {
            field.Border.Style = DraneZo.Annotations.BorderStyle.Solid;
            field.Characteristics.Border = System.Drawing.Color.Black;
        }
        AddFieldToForm(document.Form, field, CurrentPage.Number, element);
        // GetFormFont registers the font on the form and reuses one font per font name.
        font = GetFormFont(element.GetFont());
        if (!string.IsNullOrEmpty(field.Value)) {
            if (font != null) {
                if (font.ResolveSource() != null) {
                    font.ResolveSource().GetFormat().MeasureString(field.Value, element.GetFont().Size());
                } else if (font.GetActiveProgram() != null) {
                    font.GetActiveProgram().MeasureString(field.Value, (double)element.GetFont().Size());
                }
            } else if (document.Form.DefaultResources.Fonts.Contains(StringTable5.Lookup(-844769447))) {
                defaultFont = document.Form.DefaultResources.Fonts[StringTable5.Lookup(-844769447)];
                if (defaultFont != null) {
                    if (defaultFont.GetActiveProgram() != null) {
                        defaultFont.GetActiveProgram().MeasureString(field.Value, (double)element.GetFont().Size());
                    }
                }
            }
        }
        // Alignment values are compared in lower case; unrecognised values leave the field's
        // alignment unchanged.
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844174173))) {
            alignment = element.GetAttributes()[StringTable5.Lookup(-844174173)].ToLower();
            if (alignment == StringTable5.Lookup(-844736838)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
            } else if (alignment == StringTable5.Lookup(-844727839)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            } else if (alignment == StringTable5.Lookup(-844745423)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Justify;
            } else if (alignment == StringTable5.Lookup(-844174155)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.FullJustify;
            } else if (alignment == StringTable5.Lookup(-844174012)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.None;
            } else if (alignment == StringTable5.Lookup(-844726658)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
            }
        }
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844174008))) {
            alignment = element.GetAttributes()[StringTable5.Lookup(-844174008)].ToLower();
            if (alignment == StringTable5.Lookup(-844748791)) {
                field.VerticalAlignment = DraneZo.VerticalAlignment.Top;
            } else if (alignment == StringTable5.Lookup(-844726677)) {
                field.VerticalAlignment = DraneZo.VerticalAlignment.Bottom;
            } else if (alignment == StringTable5.Lookup(-844704514)) {
                field.VerticalAlignment = DraneZo.VerticalAlignment.Center;
            }
        }
        field.DefaultAppearance = CreateDefaultAppearance(font, element.GetFont().Size(), element.GetTextColor().ToColor());
    }
    protected virtual DraneZo.Annotations.DefaultAppearance CreateDefaultAppearance(DraneZo.Text.Font font, float size, System.Drawing.Color color) {
        return new DraneZo.Annotations.DefaultAppearance(font, (double)size, color);
    }
    /// <summary>
    /// Returns null unchanged. Otherwise replaces one looked-up string and removes another.
    /// </summary>
    private string EncodeValue(string value) {
        if (value == null) {
            return value;
        }
        return value.Replace(StringTable5.Lookup(-844711639), StringTable5.Lookup(-844755696)).Replace(StringTable5.Lookup(-844753803), string.Empty);
    }
    /// <summary>
    /// Chooses multiline when the area is taller than three font sizes (for example size 10 and
    /// height 31), or when the raw text contains one looked-up substring.
    /// </summary>
    private bool NeedsMultiline(AnnotationElement element) {
        if (element.GetArea().Height > element.GetFont().Size() * 3f) {
            return true;
        }
        if (string.IsNullOrEmpty(element.GetRawText())) {
            return false;
        }
        if (element.GetRawText().Contains(StringTable5.Lookup(-844753817))) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// On first use, creates the form's default resources with one named font. Then registers and
    /// caches each resolved font by font name.
    /// </summary>
    protected virtual DraneZo.Text.Font GetFormFont(StyledFont font)
    {
        if (document.Form.DefaultResources == null) {
            document.Form.CreateDefaultResources();
            document.Form.DefaultResources.Fonts.Register(StringTable5.Lookup(-844769447), StringTable5.Lookup(-844999423));
        }
        if (formFonts.ContainsKey(font.FontName())) {
            return formFonts[font.FontName()];
        }
        DraneZo.Text.Font resolved = ResolveFont(font);
        document.Form.DefaultResources.Fonts.Register(resolved);
        formFonts[font.FontName()] = resolved;
        return resolved;
    }
    protected virtual DraneZo.Forms.ComboBoxField CreateComboBox(LabelShape element, DraneZo.Rectangle rectangle, StyledFont font) {
        return new DraneZo.Forms.ComboBoxField(CurrentPage, rectangle);
    }
    /// <summary>
    /// Before transformation, shrinks the bounds by 0.25 on each side horizontally. Vertically it
    /// grows them by 1 with borders, or shrinks them by 0.25 without.
    /// </summary>
    public override void VisitComboBox(LabelShape element) {
        DraneZo.Rectangle rectangle = ToPdfRectangle(GetCurrentTransform().TransformRect(System.Drawing.RectangleF.Inflate(element.GetBounds(), -0.25f, HasBorders() ? 1f : -0.25f)));
        DraneZo.Forms.ComboBoxField field = CreateComboBox(element, rectangle, element.GetFont());
        ConfigureWidget(element, field);
        field.PartialName = element.GetCaption();
        AddFieldToForm(document.Form, field, CurrentPage.Number, element);
        DraneZo.Text.Font font = GetFormFont(element.GetFont());
        field.DefaultAppearance = CreateDefaultAppearance(font, element.GetFont().Size(), element.IsVisible() ? System.Drawing.Color.Black : System.Drawing.Color.Gainsboro);
        foreach (string option in element.GetLines()) {
            field.AddOption(option);
        }
        // The tab stop is read as a zero-based choice and stored one-based: 0 selects the first
        // option, and -1 leaves no selection.
        if (element.GetTabStop() > -1) {
            field.Selected = element.GetTabStop() + 1;
        }
        if (HasBorders()) {
            field.Border = new DraneZo.Annotations.Border((DraneZo.Annotations.Annotation)field);
            field.Border.Width = 1;
            field.Characteristics.Border = element.IsVisible() ? System.Drawing.Color.Black : System.Drawing.Color.Gainsboro;
        }
        // Only centre and right are handled here; other values keep the default alignment.
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844174173))) {
            string alignment = element.GetAttributes()[StringTable5.Lookup(-844174173)].ToLower();
            if (alignment == StringTable5.Lookup(-844727839)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            } else if (alignment == StringTable5.Lookup(-844726658)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
            }
        }
    }
    /// <summary>
    /// Builds the library rectangle from X, Y, Right and Bottom.
    /// </summary>
    private static DraneZo.Rectangle ToPdfRectangle(System.Drawing.RectangleF bounds) {
        return new DraneZo.Rectangle((double)bounds.X, (double)bounds.Y, (double)bounds.Right, (double)bounds.Bottom, true);
    }
    /// <summary>
    /// Subclasses can redirect where fields are registered. The base version adds the field to the
    /// form on the given page.
    /// </summary>
    protected virtual void AddFieldToForm(DraneZo.Forms.Form form, DraneZo.Forms.Field field, int pageNumber, SceneElement element) {
        form.Add(field, pageNumber);
    }
    protected virtual void ConfigureWidget(SceneElement element, DraneZo.Annotations.WidgetAnnotation widget) {
    }
    protected virtual DraneZo.Forms.CheckboxField CreateCheckbox(CheckboxState element, DraneZo.Rectangle rectangle) {
        return new DraneZo.Forms.CheckboxField(CurrentPage, rectangle);
    }
    /// <summary>
    /// Shrinks the bounds by 1 on every side, so a 12 by 12 box becomes 10 by 10.
    /// </summary>
    public override void VisitCheckbox(CheckboxState element) {
        TransformMatrix2 transform = GetCurrentTransform();
        DraneZo.Forms.CheckboxField field = CreateCheckbox(element, ToPdfRectangle(transform.TransformRect(System.Drawing.RectangleF.Inflate(element.GetBounds(), -1f, -1f))));
        field.PartialName = element.GetCaption();
        ConfigureWidget(element, field);
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844942933))) {
            field.Style = GetBoxStyle(element.GetAttributes()[StringTable5.Lookup(-844942933)]);
        }
        AddFieldToForm(document.Form, field, CurrentPage.Number, element);
        // Checked is set after the field has been added to the form.
        field.Checked = element.IsChecked();
    }
    protected virtual void ConfigureRadioOption(DraneZo.Forms.RadioButtonOptionField option)
    {
    }
    protected virtual string GetRadioGroupName(VisitableNode2 element) {
        return element.GetCaption();
    }
    /// <summary>
    /// Adds an option to the radio group for this element on the current page, creating and
    /// registering the group on first use. Selects the option when the element is checked.
    /// </summary>
    public override void VisitRadioButton(VisitableNode2 element) {
        DraneZo.Forms.RadioButtonField group;
        DraneZo.Rectangle rectangle = ToPdfRectangle(GetCurrentTransform().TransformRect(element.GetBounds()));
        group = null;
        System.Collections.Generic.Dictionary<string, DraneZo.Forms.RadioButtonField> pageGroups;
        DraneZo.Forms.RadioButtonOptionField option;
        System.Collections.Generic.Dictionary<string, DraneZo.Forms.RadioButtonField> newGroups;
        if (radioGroups.ContainsKey(CurrentPage.Number)) {
            pageGroups = radioGroups[CurrentPage.Number];
            if (pageGroups.ContainsKey(GetRadioGroupName(element))) {
                group = pageGroups[GetRadioGroupName(element)];
            } else {
                group = CreateRadioGroup(rectangle, element);
                pageGroups.Add(GetRadioGroupName(element), group);
            }
            // An existing group is attached to the page again before another option is added.
            group.AttachToPage(CurrentPage);
        } else {
            group = CreateRadioGroup(rectangle, element);
            // A page's first group is stored under the element caption.
            newGroups = new System.Collections.Generic.Dictionary<string, DraneZo.Forms.RadioButtonField>();
            newGroups.Add(element.GetCaption(), group);
            radioGroups.Add(CurrentPage.Number, newGroups);
        }
        if (group != null) {
            ConfigureWidget(element, group);
        }
        DraneZo.Page page = CurrentPage;
        // While the render context has not yet captured its operators, the option goes onto the
        // context's form page.
        if (HasRenderContext() && !renderContext.IsCaptured()) {
            page = renderContext.GetFormPage();
        }
        option = new DraneZo.Forms.RadioButtonOptionField(page, rectangle);
        // Option names are a fixed prefix plus the count before adding, so the first option gets
        // suffix 0.
        option.OptionName = StringTable5.Lookup(-844173990) + group.Options.Count.ToString();
        ConfigureRadioOption(option);
        group.Add(option);
        if (element.IsChecked()) {
            if (ShouldResetRadio()) {
                group.SetClearOthersOnSelect(false);
            }
            // After adding, Count is the one-based position of this option, which becomes the
            // selection.
            group.Selected = group.Options.Count;
        }
        string style;
        // Appearance and style attributes are applied only when forms are enabled; the style falls
        // back to Circle.
        if (IsFormsEnabled()) {
            if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844726038))) {
                group.ApplyToOptionFields(ParseAppearance(element.GetAttributes()[StringTable5.Lookup(-844726038)]));
            }
            if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844942933))) {
                style = element.GetAttributes()[StringTable5.Lookup(-844942933)];
                group.Style = GetBoxStyle(group.GetFirstOptionField(), style, DraneZo.Forms.BoxStyle.Circle);
            }
        }
    }
    /// <summary>
    /// Parses a checkbox style, with Check as the fallback for empty input.
    /// </summary>
    private DraneZo.Forms.BoxStyle GetBoxStyle(string style) {
        return GetBoxStyle(WidgetAppearance.Default, style, DraneZo.Forms.BoxStyle.Check);
    }
    /// <summary>
    /// An empty style returns Cross for a Cross appearance and the fallback otherwise. A non-empty
    /// style that is not an enum name returns Circle.
    /// </summary>
    private DraneZo.Forms.BoxStyle GetBoxStyle(WidgetAppearance appearance, string style, DraneZo.Forms.BoxStyle fallback) {
        if (string.IsNullOrEmpty(style)) {
            if (appearance == WidgetAppearance.Cross) {
                return DraneZo.Forms.BoxStyle.Cross;
            }
            return fallback;
        }
        DraneZo.Forms.BoxStyle parsed;
        if (!System.Enum.TryParse<DraneZo.Forms.BoxStyle>(style, out parsed)) {
            return DraneZo.Forms.BoxStyle.Circle;
        }
        return parsed;
    }
    /// <summary>
    /// Only one looked-up value, compared in lower case, gives Cross. Anything else, including
    /// empty input, gives Standard.
    /// </summary>
    private WidgetAppearance ParseAppearance(string value) {
        if (string.IsNullOrEmpty(value)) {
            return WidgetAppearance.Standard;
        }
        if (value.ToLower() == StringTable5.Lookup(-844990735)) {
            return WidgetAppearance.Cross;
        }
        return WidgetAppearance.Standard;
    }
    /// <summary>
    /// Makes a group with a transparent background and a fixed partial name, then adds it to a
    /// form. That is the current document's form without a render context or once it has captured;
    /// otherwise it is the form of the render context's form page.
    /// </summary>
    private DraneZo.Forms.RadioButtonField CreateRadioGroup(DraneZo.Rectangle rectangle, VisitableNode2 element) {
        DraneZo.Forms.RadioButtonField group = new DraneZo.Forms.RadioButtonField(CurrentPage, rectangle);
        group.Characteristics.Background = System.Drawing.Color.Transparent;
        group.PartialName = StringTable5.Lookup(-845016893);
        if (HasRenderContext()) {
            if (renderContext.IsCaptured()) {
                AddFieldToForm(CurrentPage.OwnerDocument.Form, group, CurrentPage.Number, element);
            } else {
                AddFieldToForm(renderContext.GetFormPage().OwnerDocument.Form, group, renderContext.GetFormPage().Number, element);
            }
        } else {
            AddFieldToForm(document.Form, group, CurrentPage.Number, element);
        }
        return group;
    }
    /// <summary>
    /// Creates a push button over the element bounds, styles it from colour attributes or an image,
    /// and adds it to the form.
    /// </summary>
    public override void VisitTextAnnotation(TextElement3 element) {
        TransformMatrix2 transform = GetCurrentTransform();
        // An element with an owner and no text first has its owner drawn through an
        // OffsetTransform visitor tied to this writer.
        if (element.GetOwner() != null && string.IsNullOrEmpty(element.GetText())) {
            element.GetOwner().Accept((ElementVisitor)new OffsetTransform(this, element));
        }
        // With borders, the bounds grow by 2 on each side horizontally and by 1.5 vertically.
        System.Drawing.RectangleF bounds = HasBorders() ? System.Drawing.RectangleF.Inflate(element.GetBounds(), 2f, 1.5f) : element.GetBounds();
        DraneZo.Rectangle rectangle = ToPdfRectangle(transform.TransformRect(bounds));
        ContentWriter4.PushButtonField button = new ContentWriter4.PushButtonField(CurrentPage, rectangle);
        // The background and border colour attributes hold "r,g,b" triplets. Other part counts are
        // ignored, and non-numeric parts make int.Parse throw.
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844173969))) {
            button.Border = new DraneZo.Annotations.Border((DraneZo.Annotations.Annotation)button);
            button.Border.Width = 1;
            string[] parts;
            if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844173958))) {
                parts = element.GetAttributes()[StringTable5.Lookup(-844173958)].Split(new char[] { ',' });
                if (parts.Length == 3) {
                    button.Characteristics.Border = System.Drawing.Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
                }
            } else {
                button.Characteristics.Border = element.IsVisible() ? System.Drawing.Color.Black : System.Drawing.Color.Gainsboro;
            }
            parts = element.GetAttributes()[StringTable5.Lookup(-844173969)].Split(new char[] { ',' });
            if (parts.Length == 3) {
                button.Characteristics.Background = System.Drawing.Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            }
            button.Value = element.GetText();
            button.RefreshAppearance();
        }
        // An image attribute makes an image button that is added and marked read-only, skipping
        // the rest of the setup.
        if (element.GetAttributes().ContainsKey(StringTable5.Lookup(-844728465))) {
            System.Drawing.Image image = System.Drawing.Image.FromStream(
            (System.IO.Stream)new System.IO.MemoryStream(System.Convert.FromBase64String(element.GetAttributes()[StringTable5.Lookup(-844728465)])));
            button.AddImage(image);
            AddFieldToForm(document.Form, button, CurrentPage.Number, element);
            button.ReadOnly = true;
            return;
        }
        ConfigureWidget(element, button);
        if (HasBorders()) {
            button.Border = new DraneZo.Annotations.Border((DraneZo.Annotations.Annotation)button);
            button.Border.Width = 1;
            button.Characteristics.Border = element.IsVisible() ? System.Drawing.Color.Black : System.Drawing.Color.Gainsboro;
        }
        // The text becomes the value only for elements without an owner.
        if (element.GetOwner() == null && !string.IsNullOrEmpty(element.GetText())) {
            button.Value = element.GetText();
        }
        AddFieldToForm(document.Form, button, CurrentPage.Number, element);
        button.RefreshAppearance();
    }
    internal sealed partial class PushButtonField : DraneZo.Forms.ButtonField {
        public override string Value {
            get {
                return base.Value;
            }
            set {
                base.Value = value;
            }
        }
        internal override bool IsPushButton() {
            return true;
        }
        /// <summary>
        /// Rebuilds the appearance for one looked-up state name. The update bracket is closed in
        /// finally even if building fails.
        /// </summary>
        internal override void RefreshAppearance(DraneZo.Annotations.Annotation annotation) {
            DraneZo.Document.BeginUpdate();
            try {
                base.RefreshAppearance(annotation);
                DraneZo.Annotations.AppearanceDictionary appearance = annotation.Appearance;
                // If the appearance form is missing, it is created and stored. Its bounding box is
                // then set to the field size and its content replaced.
                DraneZo.XForm form = appearance[StringTable5.Lookup(-844728932)];
                if (form == null) {
                    form = DraneZo.XForm.CreateNew((INodeContainer)GetEngineDocument());
                    appearance[StringTable5.Lookup(-844728932)] = form;
                }
                form.GetResources().Fonts.Register(StringTable5.Lookup(-844769447), StringTable5.Lookup(-844999423));
                form.BBox = new DraneZo.Rectangle(0d, 0d, Rect.Width, Rect.Height, true);
                form.Matrix = new DraneZo.Matrix();
                form.Contents.Clear();
                form.Contents.Add((System.Collections.Generic.ICollection<DraneZo.Operator>)BuildAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceContext(StringTable5.Lookup(-844728932)), annotation));
            } finally {
                DraneZo.Document.EndUpdate();
            }
        }
        /// <summary>
        /// After the base defaults, adds four fixed entries to the field's dictionary.
        /// </summary>
        internal override void SetDefaultValues(INodeContainer container) {
            base.SetDefaultValues(container);
            EngineDict().Add(StringTable5.Lookup(-844202076), (PdfObject)new PdfName(StringTable5.Lookup(-844187835)));
            EngineDict().Add(StringTable5.Lookup(-844189567), (PdfObject)new PdfNumber(65536d));
            EngineDict().Add(StringTable5.Lookup(-844882035), (PdfObject)new PdfNumber(4d));
            EngineDict().Add(StringTable5.Lookup(-844882019), (PdfObject)new PdfName(StringTable5.Lookup(-844735391)));
        }
        /// <summary>
        /// Scales each colour channel and keeps alpha: (200, 100, 50) with factor 0.5 gives (100,
        /// 50, 25).
        /// </summary>
        private System.Drawing.Color Darken(System.Drawing.Color color, double factor)
        {
            return System.Drawing.Color.FromArgb((int)color.A, (int)(color.R * factor), (int)(color.G * factor), (int)(color.B * factor));
        }
        /// <summary>
        /// Produces a save, an optional background fill, an optional border stroke, optional text,
        /// and then a restore.
        /// </summary>
        internal override System.Collections.Generic.List<DraneZo.Operator> BuildAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceContext context, DraneZo.Annotations.Annotation annotation) {
            System.Collections.Generic.List<DraneZo.Operator> result = new System.Collections.Generic.List<DraneZo.Operator>();
            result.Add((DraneZo.Operator)new DraneZo.Operators.GSave());
            if (Characteristics.Background.A != 0)
            {
            result.Add((DraneZo.Operator)new DraneZo.Operators.SetRGBColor(Characteristics.Background));
            result.Add((DraneZo.Operator)new DraneZo.Operators.Re(0, 0, Rect.Width, Rect.Height));
            result.Add((DraneZo.Operator)new DraneZo.Operators.Fill());
            }
            float fontSize;
            DraneZo.Text.Font font;
            double x, textWidth, y;
            System.Drawing.Color borderColor = System.Drawing.Color.Empty;
            double borderWidth;
            DraneZo.HorizontalAlignment alignment;
            // The border is stroked at half the brightness of the border colour, and only when
            // that colour has non-zero alpha.
            if (Characteristics.Border.A != 0) {
                System.Drawing.Color border = Characteristics.Border;
                borderColor = Darken(border, 0.5);
            }
            if (borderColor.A != 0) {
                result.Add((DraneZo.Operator)new DraneZo.Operators.SetRGBColorStroke(borderColor));
                result.Add((DraneZo.Operator)new DraneZo.Operators.Re(0, 0, Rect.Width, Rect.Height));
                result.Add((DraneZo.Operator)new DraneZo.Operators.ClosePathStroke());
            }
            // With no value, only the background and border are drawn.
            if (Value == null) {
                result.Add((DraneZo.Operator)new DraneZo.Operators.GRestore());
                return result;
            }
            font = null;
            fontSize = 14f;
            // The font comes from the state's resources by a fixed name, or from the form's
            // default resources when the state has no font collection. It stays null when States
            // is null or neither source has the name, and then no text is drawn.
            if (States != null) {
                if (States[context.StateName].GetResources().Fonts != null) {
                    if (States[context.StateName].GetResources().Fonts.Contains(StringTable5.Lookup(-844769447))) {
                        font = States[context.StateName].GetResources().Fonts[StringTable5.Lookup(-844769447)];
                    }
                } else if (OwnerDocument.Form.DefaultResources.Fonts != null && OwnerDocument.Form.DefaultResources.Fonts.Contains(StringTable5.Lookup(-844769447))) {
                    font = OwnerDocument.Form.DefaultResources.Fonts[StringTable5.Lookup(-844769447)];
                }
            }
            if (font != null) {
                textWidth = Rect.Width - Rect.Height;
                // Tries sizes from 14 down in steps of 0.5 until the measured width is below the
                // field width. If none fits, the loop ends with fontSize at 4.5 while textWidth
                // holds the width measured at 5.
                for (; fontSize >= 5f; fontSize -= 0.5f) {
                    textWidth = font.GetActiveProgram() != null ? font.GetActiveProgram().MeasureString(Value, (double)fontSize) : font.ResolveSource().GetFormat().MeasureString(Value, fontSize);
                    if (textWidth < Rect.Width) {
                        break;
                    }
                }
                // Centres vertically: height 20 and size 14 give y = 1 + (21 - 14) / 2 = 4.5.
                y = 1d + (1d + Rect.Height - fontSize) / 2d;
                x = 1d;
                borderWidth = Border != null ? Border.Width : 0;
                // Centre is the default; the field's own alignment is used only when one specific
                // dictionary entry exists. Justify and other values keep x at 1.
                alignment = DraneZo.HorizontalAlignment.Center;
                if (EngineDict().Contains(StringTable5.Lookup(-844883883))) {
                    alignment = TextHorizontalAlignment;
                }
                switch (alignment) {
                    case DraneZo.HorizontalAlignment.Left: x = borderWidth * 2 + 1d; break;
                    // For width 100 and text width 40, centring gives x = 1 + 58 / 2 = 30.
                    case DraneZo.HorizontalAlignment.Center: x = 1d + (Rect.Width - textWidth - 2d) / 2; break;
                    case DraneZo.HorizontalAlignment.Right: x = Rect.Width - borderWidth - textWidth - 1d; break;
                }
                // For one particular state name, the text moves 1 right and 1 down.
                if (context.StateName == StringTable5.Lookup(-844728932)) {
                    x++; y--;
                }
                result.Add((DraneZo.Operator)new DraneZo.Operators.BT());
                result.Add((DraneZo.Operator)new DraneZo.Operators.SetRGBColor(System.Drawing.Color.Black));
                result.Add((DraneZo.Operator)new DraneZo.Operators.SelectFont(StringTable5.Lookup(-844769447), (double)fontSize));
                result.Add((DraneZo.Operator)new DraneZo.Operators.MoveTextPosition(x, y));
                result.Add((DraneZo.Operator)new DraneZo.Operators.ShowText(Value));
                result.Add((DraneZo.Operator)new DraneZo.Operators.ET());
            }
            result.Add((DraneZo.Operator)new DraneZo.Operators.GRestore());
            return result;
        }
    }
}
