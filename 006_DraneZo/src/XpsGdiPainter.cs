/*
 * Renders an XPS document page by page through a drawing canvas, producing one frame per page and
 * shape pair and handing each recorded frame to an IFrameSink. Reset first runs an indexing pass
 * through ResetState and PrepareIndexes, which assigns generated ids and records where anchors and
 * destinations fall. It then walks the same pages and shapes again. On that second walk the
 * current state's visual tree calls back into BeginVisual, BeginElement, DrawPath and DrawGlyphs
 * and their End counterparts. Each Begin pushes a canvas scale, and sometimes a duplicated canvas,
 * that the matching End pops, so the callbacks must stay balanced. When the canvas is also an
 * ITextDrawer, link and destination annotations are written next to the drawing using the
 * dictionaries filled in the indexing pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Page.XPS.XpsModel;

/// <summary>
/// Holds per-run state in many fields, and Reset rebuilds that state on every run, so at most
/// GetCount() runs may use one instance at a time.
/// </summary>
internal sealed class XpsGdiPainter : RendererBase, IGenericProvider<ResizableBox>, IBoundedCounter<ResizableBox> {
    /// <summary>
    /// Receives frames, errors and the completion signal; Reset dereferences it, so Target must be
    /// set before a run.
    /// </summary>
    private IFrameSink<ResizableBox> frameSink;
    /// <summary>
    /// Number of Reset runs in progress; it is changed only under syncRoot and checked against
    /// GetCount().
    /// </summary>
    private int activeCount;
    private object syncRoot;
    private DrawingElement canvas;
    /// <summary>
    /// Canvas state given at construction; it supplies the active and highlighted flags used by
    /// glyph layout and is passed to the script check in BeginVisual.
    /// </summary>
    private CanvasState source;
    private BrushFactory3 colorConverter;
    private Stack<DrawingElement> canvasStack;
    /// <summary>
    /// Each Begin callback pushes the canvas scale here and its matching End pops it, so an
    /// unbalanced call shifts every later restore.
    /// </summary>
    private Stack<float> scaleStack;
    /// <summary>
    /// Stack of link targets of open containers; EmitLink falls back to the top entry when a drawn
    /// item has no target of its own.
    /// </summary>
    private Stack<BindingFactory> linkStack;
    /// <summary>
    /// One-based index of the current page, set by AdvancePage; the page-level resource lookups use
    /// it.
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// Counts visuals drawn since ResetState; EmitPageDestinations uses it as a one-based page
    /// number.
    /// </summary>
    private int visualIndex;
    /// <summary>
    /// Position of the current visual within the page; AdvancePage resets it to 0 and BeginVisual
    /// increments it before lookups.
    /// </summary>
    private int elementIndex;
    /// <summary>
    /// Items found on the selected item, keyed by name only; ResetState does not clear it, so an
    /// entry serves every page and run.
    /// </summary>
    private Dictionary<string, ConfigItemBase> resourceCache;
    /// <summary>
    /// Page resources keyed first by name and then by pageIndex; lookups that find nothing add no
    /// entry.
    /// </summary>
    private Dictionary<string, Dictionary<int, ConfigItemBase>> pageResourceCache;
    /// <summary>
    /// Per-scope copy of the context's name map; null values are replaced by generated ids during
    /// indexing.
    /// </summary>
    private Dictionary<PackageManifest2, IDictionary<string, string>> resolvedNames;
    /// <summary>
    /// Per scope, maps an anchor name to the zero-based frame where it was first registered;
    /// EmitLink writes this number.
    /// </summary>
    private Dictionary<PackageManifest2, Dictionary<string, int>> nameFirstValues;
    /// <summary>
    /// Per scope, maps an anchor name to the zero-based shape index where it was first registered.
    /// </summary>
    private Dictionary<PackageManifest2, Dictionary<string, int>> nameSecondValues;
    /// <summary>
    /// Maps a one-based frame number to its one-based shape number; Add throws on a repeated frame,
    /// so ResetState must clear it before indexing.
    /// </summary>
    private Dictionary<int, int> pageNumbers;
    /// <summary>
    /// Destination annotations grouped by the page number they point to.
    /// </summary>
    private Dictionary<int, List<Annotation7>> elementsByKey;
    /// <summary>
    /// Named link annotations of the current page only, grouped by link id or resolved name;
    /// rebuilt on each AdvancePage.
    /// </summary>
    private Dictionary<string, List<Annotation7>> linkElementsByName;
    /// <summary>
    /// Every build item seen during indexing, grouped by kind; IsKnownLink checks the Anchor
    /// bucket.
    /// </summary>
    private Dictionary<ItemKind4, IList<BuildItem>> bucketsByKind;

    /// <summary>
    /// Sets the clip from the state before the document's PrepareSave runs. A ShapeSettings2 state
    /// also turns the brush factory's cache on or off from its dirty flag.
    /// </summary>
    public XpsGdiPainter(Document6 document, DrawingElement drawing, CanvasState state)
        : base(document) {
        syncRoot = new();
        canvasStack = new();
        scaleStack = new();
        linkStack = new();
        resourceCache = new();
        pageResourceCache = new();
        resolvedNames = new();
        nameFirstValues = new();
        nameSecondValues = new();
        pageNumbers = new();
        elementsByKey = new();
        linkElementsByName = new();
        bucketsByKind = new();
        canvas = drawing;
        source = state;
        canvas.SetClip(source);
        colorConverter = new BrushFactory3();
        if (state is ShapeSettings2) {
            colorConverter.SetCacheEnabled(((ShapeSettings2)state).GetDirty());
        }

        document.PrepareSave(canvas, state);
    }

    public IFrameSink<ResizableBox> Target {
        get => frameSink;
        set => frameSink = value;
    }

    /// <summary>
    /// Always 1, so TryAcquire allows a single concurrent Reset; SetCount ignores its argument.
    /// </summary>
    public int GetCount() => 1;
    public void SetCount(int count) {
    }

    /// <summary>
    /// Frame numbers count up across the whole document: with 2 pages of 3 shapes, page 1 produces
    /// frames 1 to 3 and page 2 produces frames 4 to 6. Every shape consumes a number even when it
    /// records nothing, which keeps frames aligned with the numbering in PrepareIndexes.
    /// </summary>
    public void Reset() {
        int frameNumber;
        List<List<ResizableBox>> pages;
        DateTime now;
        // A rejected call logs and returns without calling Complete or changing activeCount,
        // because it never incremented it.
        if (!TryAcquire()) {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            if (GetContext().GetLoaded())
            {
                now = DateTime.Now;
                TraceLog.Write(now.ToString() + StringTable5.Lookup(-844223773), this);
            }
            // The indexing pass runs here, before drawing, so that links on early pages can
            // already point at anchors on later pages.
            ResetState();
            GetContext().ResetDepth();
            frameNumber = 1;
            // Needs the canvas to be a GraphicsRecorder2; otherwise the cast throws and the catch
            // below reports the error to the sink.
            pages = ((GraphicsRecorder2)canvas).GetPages();
            for (int page = 0; page < Document.GetPageCount(); page++)
            {
                if (frameSink.IsCancelled())
                    break;
                Document.SetCurrentPage(page + 1);
                AdvancePage();
                // Drops the previous page's recorded list, so pages[0] is always the list of the
                // page being drawn.
                if (page > 0)
                    pages.RemoveAt(0);

                for (int shape = 0; shape < Document.GetCurrentShapeCount(); shape++)
                {
                    if (frameSink.IsCancelled())
                        break;
                    Document.SelectShape(shape + 1);
                    // Walking the current visual tree drives the Begin, Draw and End callbacks
                    // below, which record onto pages[0].
                    GetContext().GetCurrentState().Value.Accept(this);
                    // Only the first recorded entry is sent as the frame; it is cleared afterwards
                    // so the next shape starts empty.
                    if (pages[0].Count > 0)
                        frameSink.WriteFrame(new IntPair(frameNumber),
                        pages[0][0],
                        string.Format(StringTable5.Lookup(-844223849), page + 1, shape + 1, frameNumber),
                        this);

                    pages[0].Clear();
                    if (GetContext().GetLoaded())
                    {
                        now = DateTime.Now;
                        TraceLog.Write(now.ToString() + StringTable5.Lookup(-844222017) + page.ToString() + StringTable5.Lookup(-844221874) + shape.ToString(), this);
                    }
                    frameNumber++;
                    // The depth counter and IsTooDeep limit match those in PrepareIndexes, so both
                    // passes stop at the same frame.
                    GetContext().IncrementDepth();
                    if (GetContext().IsTooDeep())
                        break;
                }
                FinishPage();
                if (GetContext().IsTooDeep())
                    break;
            }
            FinishRendering();
        }
        catch (Exception error) {
            frameSink.ReportError(error);
        }
        finally {
            // Reached only after TryAcquire succeeded, so Complete is called once per accepted run
            // and activeCount is decremented under the same lock that raised it.
            GetContext().InheritThreadState();
            GetContext().ReleaseThreadState();
            if (GetContext().GetLoaded())
            {
                now = DateTime.Now;
                TraceLog.Write(now.ToString() + StringTable5.Lookup(-844223637), this);
            }
            frameSink.Complete();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            lock (syncRoot) activeCount--;
        }
    }

    /// <summary>
    /// The unlocked check gives a fast refusal, and the check is repeated under the lock because
    /// another thread may have taken the slot in between. The lock is held only while the counter
    /// changes, not during rendering. An interrupt while waiting for the monitor retries the loop.
    /// Because lockTaken is passed by ref, Exit runs only when Enter actually took the lock.
    /// </summary>
    private bool TryAcquire() {
        object lockObject = null;
        bool lockTaken = default;
        if (activeCount >= GetCount())
            return false;

        while (true) {
            try {
                object current = syncRoot;
                lockObject = current;
                lockTaken = false;
                System.Threading.Monitor.Enter(current, ref lockTaken);
                if (activeCount >= GetCount())
                    return false;
                activeCount++;
                return true;
            }
            catch (System.Threading.ThreadInterruptedException) {
            }
            finally {
                if (lockTaken)
                    System.Threading.Monitor.Exit(lockObject);
            }
        }
    }

    /// <summary>
    /// Rebuilds the per-run indexes. The two resource caches and the canvas and scale stacks are
    /// left as they are.
    /// </summary>
    internal override void ResetState() {
        if (canvas is IPlayable)
            ((IPlayable)canvas).Finish();

        resolvedNames.Clear();
        // Each scope's names are copied into a new dictionary, so the generated ids written later
        // in AssignAutoIds go into these copies.
        foreach (KeyValuePair<PackageManifest2, IDictionary<string, string>> scope in GetContext().GetScopeValues()) {
            if (!resolvedNames.ContainsKey(scope.Key))
                resolvedNames.Add(scope.Key, new Dictionary<string, string>(GetContext().GetScopeValues()[scope.Key]));
        }

        nameFirstValues.Clear();
        nameSecondValues.Clear();
        pageNumbers.Clear();
        elementsByKey.Clear();
        linkStack.Clear();
        pageIndex = 0;
        visualIndex = 0;
        bucketsByKind.Clear();
        // The indexing pass over all pages runs before BeginDocument is called on the canvas.
        PrepareIndexes();
        canvas.BeginDocument();
    }

    internal override void FinishRendering() {
        canvas.EndDocument();
        // Clears the caches of the shared GlyphSubsetCache instance, which is process-wide rather
        // than owned by this painter.
        GlyphSubsetCache.GetInstance().ClearCaches();
    }

    internal override void AdvancePage() {
        if (canvas is IPlayable)
            ((IPlayable)canvas).Rewind();
        // Runs before any visual on the page, so the first page is looked up with pageIndex 1.
        pageIndex++;
        ClearPageLinks();
        CollectPageLinks();
    }

    private void ClearPageLinks() {
        elementIndex = 0;
        linkElementsByName.Clear();
    }

    /// <summary>
    /// Groups the current scope's annotations that target an ItemNode2 under the node's link id, or
    /// else under its resolved name. Annotations that end up with an empty or null name are
    /// skipped. EmitNamedTargets reads the result.
    /// </summary>
    private void CollectPageLinks() {
        if (!(canvas is ITextDrawer))
            return;

        IList<Annotation7> annotations;
        if (!GetContext().GetScopeBindings().TryGetValue(GetContext().GetCurrentScope().Value, out annotations))
            return;

        foreach (Annotation7 annotation in annotations) {
            ItemNode2 node = annotation.GetTarget() as ItemNode2;
            if (node == null)
                continue;

            string name = node.GetLink() != null ? node.GetLink().Id : ResolveName(node.GetName());
            if (!string.IsNullOrEmpty(name)) {
                List<Annotation7> list;
                if (!linkElementsByName.TryGetValue(name, out list)) {
                    linkElementsByName.Add(name, list = new List<Annotation7>());
                }

                list.Add(annotation);
            }
        }
    }

    internal override void FinishPage() {
        if (canvas is IPlayable)
            ((IPlayable)canvas).Advance();
    }

    /// <summary>
    /// Repeats Reset's page and shape walk and depth cap. frame counts from 1, and EmitPageAnchors
    /// receives the zero-based frame - 1.
    /// </summary>
    private void PrepareIndexes() {
        int frame = 1;

        GetContext().ResetDepth();
        for (int page = 0; page < Document.GetPageCount(); page++) {
            Document.SetCurrentPage(page + 1);
            IndexPageElements();
            for (int shape = 0; shape < Document.GetCurrentShapeCount(); shape++) {
                Document.SelectShape(shape + 1);
                EmitPageAnchors(shape, frame - 1);
                frame++;
                GetContext().IncrementDepth();
                if (GetContext().IsTooDeep())
                    break;
            }
            if (GetContext().IsTooDeep())
                break;
        }
        // After the pass, the context source is disposed and the garbage collector is forced twice
        // around a finalizer wait, so objects freed by finalizers are reclaimed as well.
        GetContext().DisposeSource();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    /// <summary>
    /// Groups destination annotations by their target page number. The Contains check keeps an
    /// annotation from being listed twice when it is seen again. EmitPageDestinations later reads
    /// the list whose key equals visualIndex.
    /// </summary>
    internal void IndexPageElements() {
        if (!(canvas is ITextDrawer))
            return;

        IList<Annotation7> annotations;
        if (!GetContext().GetScopeBindings().TryGetValue(GetContext().GetCurrentScope().Value, out annotations))
            return;

        foreach (Annotation7 annotation in annotations) {
            if (!(annotation.GetTarget() is DestinationAnnotation))
                continue;
            int pageNumber = ((DestinationAnnotation)annotation.GetTarget()).GetPageNumber();
            List<Annotation7> list;
            if (!elementsByKey.TryGetValue(pageNumber, out list)) {
                elementsByKey.Add(pageNumber, list = new List<Annotation7>());
            }

            if (!list.Contains(annotation)) {
                list.Add(annotation);
            }

        }
    }

    /// <summary>
    /// Ids are assigned before RegisterPageItems so it records final names. Example: frame 0 for
    /// shape 2 may draw text at 1 and sets pageNumbers[1] = 3.
    /// </summary>
    internal void EmitPageAnchors(int shape, int frame) {
        AssignAutoIds(ItemKind4.Link);
        AssignAutoIds(ItemKind4.Anchor);
        RegisterPageItems(frame, shape);
        if (canvas is ITextDrawer) {
            if (GetContext().HasReference(frame + 1))
                ((ITextDrawer)canvas).DrawTextInRect(frame + 1, new RectangleF(0, 0, 10, 10));

            // The marker is drawn a second time when the current state has anchor items, so a
            // frame with both conditions gets two calls.
            if (GetContext().GetCurrentState().Value.GetResources().GetItemsByKind().ContainsKey(ItemKind4.Anchor))
                ((ITextDrawer)canvas).DrawTextInRect(frame + 1, new RectangleF(0, 0, 10, 10));
        }

        pageNumbers.Add(frame + 1, shape + 1);
    }

    /// <summary>
    /// Links without an explicit Link object take a generated id only when their name is already
    /// mapped to null in the current scope; links with an explicit Link get one only when its Id is
    /// empty. Anchors follow the same rule on their own Id. Names that already hold a value are
    /// never replaced.
    /// </summary>
    private void AssignAutoIds(ItemKind4 kind) {
        if (!GetContext().GetCurrentState().Value.GetResources().GetItemsByKind().ContainsKey(kind))
            return;

        foreach (BuildItem item in GetContext().GetCurrentState().Value.GetResources().GetItemsByKind()[kind])
        {
            switch (kind)
            {
                case ItemKind4.Link:
                    {
                        ItemNode2 node = ((BoundElement)item).GetTarget() as ItemNode2;
                        if (node == null)
                            continue;

                        if (node.GetLink() == null)
                        {
                            // A name that is mapped but already has a value ends the handling of
                            // this item; unmapped names fall through to the explicit Link check
                            // below.
                            if (resolvedNames.ContainsKey(GetContext().GetCurrentScope().Value))
                            {
                                if (resolvedNames[GetContext().GetCurrentScope().Value].ContainsKey(node.GetName()))
                                {
                                    if (!(resolvedNames[GetContext().GetCurrentScope().Value][node.GetName()] != null))
                                        resolvedNames[GetContext().GetCurrentScope().Value][node.GetName()] = NextAutoId();
                                    continue;
                                }
                            }
                        }

                        if (node.GetLink() != null && string.IsNullOrEmpty(node.GetLink().Id))
                        {
                            node.GetLink().Id = NextAutoId();
                        }
                    }
                    continue;
                case ItemKind4.Anchor:
                    if (!string.IsNullOrEmpty(item.Id))
                    {
                        if (resolvedNames.ContainsKey(GetContext().GetCurrentScope().Value))
                        {
                            if (resolvedNames[GetContext().GetCurrentScope().Value].ContainsKey(item.Id))
                            {
                                if (!(resolvedNames[GetContext().GetCurrentScope().Value][item.Id] != null))
                                    resolvedNames[GetContext().GetCurrentScope().Value][item.Id] = NextAutoId();
                                continue;
                            }
                        }
                    }
                    // Reached when the Id is empty, or when it is set but not mapped in the
                    // current scope; only the empty case gets a new id.
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        item.Id = NextAutoId();
                        continue;
                    }

                    continue;
                default:
                    continue;
            }
        }
    }

    /// <summary>
    /// Builds prefix plus the context's next sequence number for that prefix. Candidates that
    /// already appear as a key in the current scope's map are skipped, and the loop runs until it
    /// finds a free one.
    /// </summary>
    private string NextAutoId() {
        while (true)
        {
            string id = StringTable5.Lookup(-844883899) + GetContext().NextSequence(StringTable5.Lookup(-844883899));
            if ((resolvedNames.ContainsKey(GetContext().GetCurrentScope().Value)) && (resolvedNames[GetContext().GetCurrentScope().Value].ContainsKey(id)))
                continue;
            return id;
        }
    }

    /// <summary>
    /// Every item of every kind goes into bucketsByKind once. Anchors also record their name,
    /// resolved when mapped and otherwise the raw Id. The first registration wins: an anchor seen
    /// at frame 0 and again at frame 4 keeps frame 0.
    /// </summary>
    private void RegisterPageItems(int frame, int shape) {
        Dictionary<string, int> values;
        foreach (ItemKind4 kind in GetContext().GetCurrentState().Value.GetResources().GetItemsByKind().Keys) {
            IList<BuildItem> bucket;
            if (!bucketsByKind.TryGetValue(kind, out bucket)) {
                bucketsByKind.Add(kind, bucket = new List<BuildItem>());
            }

            foreach (BuildItem item in GetContext().GetCurrentState().Value.GetResources().GetItemsByKind()[kind]) {
                if (!bucket.Contains(item))
                    bucket.Add(item);
                if (kind == ItemKind4.Anchor) {
                    string name = ResolveName(item.Id) ?? item.Id;

                    PackageManifest2 scope = GetContext().GetCurrentScope().Value;
                    if (!nameFirstValues.TryGetValue(scope, out values)) {
                        nameFirstValues.Add(scope, values = new Dictionary<string, int>());
                    }

                    if (!values.ContainsKey(name))
                        values.Add(name, frame);
                    if (!nameSecondValues.TryGetValue(scope, out values)) {
                        nameSecondValues.Add(scope, values = new Dictionary<string, int>());
                    }

                    if (!values.ContainsKey(name))
                        values.Add(name, shape);
                }
            }
        }
    }

    /// <summary>
    /// Returns null both for an unknown name and for a name mapped to null; callers treat either as
    /// unresolved.
    /// </summary>
    private string ResolveName(string name) {
        if (!resolvedNames.ContainsKey(GetContext().GetCurrentScope().Value))
            return null;
        if (!resolvedNames[GetContext().GetCurrentScope().Value].ContainsKey(name))
            return null;
        return resolvedNames[GetContext().GetCurrentScope().Value][name];
    }

    /// <summary>
    /// Saves the current canvas and continues on a duplicate, so matrices and clips applied
    /// afterwards stay on the duplicate until PopCanvas.
    /// </summary>
    private void PushCanvas() {
        canvasStack.Push(canvas);
        canvas = canvas.Duplicate();
    }

    /// <summary>
    /// Calls BeginClip on the duplicate before discarding it and restoring the canvas saved by the
    /// matching PushCanvas.
    /// </summary>
    private void PopCanvas() {
        canvas.BeginClip();
        canvas = canvasStack.Pop();
    }

    /// <summary>
    /// Returns false when the canvas is not an IBorderSettings or StartRun refuses the size, and in
    /// both cases nothing has been pushed yet.
    /// </summary>
    internal override bool BeginVisual(PageContext4 page) {
        IBorderSettings border = canvas as IBorderSettings;
        if (border == null)
            return false;

        DocumentContext4 holder = Document.GetStateHolder();
        CanvasState state = source;
        object[] args = new object[2];
        args[0] = holder;
        args[1] = state;
        // Calls a script engine with the state holder and source state; a false result calls
        // Document.OnCheckFailed and rendering still continues.
        if (!(bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args)) {
            Document.OnCheckFailed();
        }
        // Both indexes advance before the lookups below, so the first visual on a page uses
        // elementIndex 1 and destinations keyed by page 1.
        visualIndex++;
        elementIndex++;
        float width = page.GetWidth();
        float height = page.GetHeight();
        Size paper = GetPaperSize(page);
        // Paper sizes are in micrometres and 25400 micrometres make 72 points. Example: 215900 x
        // 279400 gives 612 x 792 points, so a 816 x 1056 page gets scale 0.75 on both axes.
        double paperWidth = paper.Width * 72d / 25400d;
        double paperHeight = paper.Height * 72d / 25400d;
        double scaleX = paperWidth / width;
        double scaleY = paperHeight / height;
        // The smaller factor keeps the aspect ratio, so the whole page fits the paper.
        double scale = Math.Min(scaleX, scaleY);
        width = (float)(page.GetWidth() * scale);
        height = (float)(page.GetHeight() * scale);
        if (!border.StartRun(width, height))
            return false;

        canvas.LineTo(scale, scale);
        EmitPageDestinations();
        EmitNamedTargets(page.Id);
        // The scale is pushed and the canvas duplicated last, so EndVisual can undo them in
        // reverse order.
        scaleStack.Push(canvas.GetScale());
        PushCanvas();
        return true;
    }

    /// <summary>
    /// Lookups in the nested element are not cached, because elementIndex changes with each visual.
    /// </summary>
    private ConfigItemBase FindInElement(string name) {
        XmlConfigCollection items = Document.GetNestedElementAt(pageIndex, elementIndex);
        if (items == null)
            return null;
        return items.FindItem(name);
    }

    private ChainBase FindChainInElement(string name) {
        ChainBase chain = FindInElement(name) as ChainBase;
        if (chain == null || chain.ChildCount() == 0)
            return null;
        return chain;
    }

    /// <summary>
    /// A two-level cache keyed by name and then by pageIndex; only hits are stored.
    /// </summary>
    private ConfigItemBase FindInPage(string name) {
        Dictionary<int, ConfigItemBase> byPage;
        bool cached = pageResourceCache.TryGetValue(name, out byPage);
        ConfigItemBase item;
        if (cached) {
            if (byPage.TryGetValue(pageIndex, out item))
                return item;
        }

        XmlConfigCollection items = Document.GetElementAt(pageIndex);
        if (items == null)
            return null;
        item = items.FindItem(name);
        if (item == null)
            return null;
        if (!cached) {
            byPage = new Dictionary<int, ConfigItemBase>();
            pageResourceCache.Add(name, byPage);
        }

        byPage.Add(pageIndex, item);
        return item;
    }

    private ChainBase FindChainInPage(string name) {
        ChainBase chain = FindInPage(name) as ChainBase;
        if (chain == null || chain.ChildCount() == 0)
            return null;
        return chain;
    }

    /// <summary>
    /// Cached by name alone, because the selected item does not depend on the page.
    /// </summary>
    private ConfigItemBase FindInSelected(string name) {
        ConfigItemBase item;
        if (resourceCache.TryGetValue(name, out item))
            return item;

        XmlConfigCollection items = Document.GetSelectedItem();
        if (items == null)
            return null;
        item = items.FindItem(name);
        if (item == null)
            return null;
        resourceCache.Add(name, item);
        return items.FindItem(name);
    }

    private ChainBase FindChainInSelected(string name) {
        ChainBase chain = FindInSelected(name) as ChainBase;
        if (chain == null || chain.ChildCount() == 0)
            return null;
        return chain;
    }

    /// <summary>
    /// The paper chain is searched in the element, then the page, then the selected item. A found
    /// chain without a usable rule falls back to the standard size closest to the page. The result
    /// is swapped to match the page's orientation.
    /// </summary>
    private Size GetPaperSize(PageContext4 page) {
        ChainBase chain = FindChainInElement(StringTable5.Lookup(-845075892));
        if (chain == null) {
            chain = FindChainInPage(StringTable5.Lookup(-845075892));
            if (chain == null)
                chain = FindChainInSelected(StringTable5.Lookup(-845075892));
        }

        // The page size in points (0.75 times the page units), converted to micrometres like the
        // paper sizes, so both FindClosest and the custom size get micrometres.
        int width = (int)UnitConverter2.Round(page.GetWidth() * 0.75f * 25400f / 72f);
        int height = (int)UnitConverter2.Round(page.GetHeight() * 0.75f * 25400f / 72f);
        XmlElementRule rule = chain != null ? FindRule(chain) : null;
        if (rule == null || rule.ChildCount() == 0) {
            // Example: a 816 x 1056 page becomes 215900 x 279400 micrometres before the search for
            // the closest standard size.
            rule = PaperSizes.PaperSize2.FindClosest(new Size(width, height));
        }

        if (ReferenceEquals(rule, PaperSizes.PaperSize2.Custom)) {
            // Swaps width and height unless the page and the chosen size lean the same way. A 1056
            // x 816 page with a 210000 x 297000 size gives a negative product, so it returns
            // 297000 x 210000; a product of 0, as with a square page, also swaps.
            if (!((page.GetWidth() - page.GetHeight()) * (width - height) > 0f))
                return new Size(height, width);
            return new Size(width, height);
        }

        // A zero from either read counts as missing, and the size is then looked up by the chain's
        // name.
        width = ReadDimension(rule, StringTable5.Lookup(-845075868));
        height = ReadDimension(rule, StringTable5.Lookup(-845075959));
        if (width != 0 && height != 0) {
            if (!((page.GetWidth() - page.GetHeight()) * (width - height) > 0f))
                return new Size(height, width);
            return new Size(width, height);
        }

        rule = PaperSizes.PaperSize2.FindByName(chain.GetName());
        // A name with no match falls back to the 210000 x 297000 size.
        if (rule == null)
            rule = PaperSizes.PaperSize2.PaperSize210000x297000;
        width = ReadDimension(rule, StringTable5.Lookup(-845075868));
        height = ReadDimension(rule, StringTable5.Lookup(-845075959));
        if (!((page.GetWidth() - page.GetHeight()) * (width - height) > 0f))
            return new Size(height, width);
        return new Size(width, height);
    }

    /// <summary>
    /// Accepts an integer literal, or a reference to an ItemLoaderB holding an integer that is
    /// looked up in element, page and selected scope in that order. Any other form returns 0.
    /// </summary>
    private int ReadDimension(XmlElementRule rule, string name) {
        NodeGroup group = rule.FindChild(name) as NodeGroup;
        if (group == null || group.ChildCount() == 0)
            return 0;

        XmlValueNode value = group[0] as XmlValueNode;
        if (value != null) {
            if (value.GetKind() != ContentKind.Integer)
                return 0;
            return int.Parse(value.GetContent());
        }

        XmlElementItem reference = group[0] as XmlElementItem;
        if (reference == null)
            return 0;

        ItemLoaderB loader = FindInElement(reference.GetName()) as ItemLoaderB;
        if (loader == null) {
            loader = FindInPage(reference.GetName()) as ItemLoaderB;
            if (loader == null)
                loader = FindInSelected(reference.GetName()) as ItemLoaderB;
        }

        if (loader == null)
            return 0;
        if (loader.GetValue().GetKind() != ContentKind.Integer)
            return 0;
        return int.Parse(loader.GetValue().GetContent());
    }

    /// <summary>
    /// Returns the first child that is an XmlElementRule, or null.
    /// </summary>
    private XmlElementRule FindRule(ChainBase chain) {
        for (int i = 0; i < chain.ChildCount(); i++) {
            if (chain[i] is XmlElementRule)
                return (XmlElementRule)chain[i];
        }

        return null;
    }

    /// <summary>
    /// Undoes BeginVisual in reverse order: finishes the line, drops the duplicate canvas, then
    /// restores the saved scale.
    /// </summary>
    internal override void EndVisual(PageContext4 page) {
        if (!(canvas is IBorderSettings))
            return;

        ((IBorderSettings)canvas).FinishLine();
        PopCanvas();
        canvas.SetScale(scaleStack.Pop());
    }

    /// <summary>
    /// Transform and clip are applied to the current canvas before the scale is saved. A duplicate
    /// canvas is pushed only when either one exists, and EndElement repeats that test to stay
    /// balanced.
    /// </summary>
    internal override void BeginElement(Container element) {
        if (element.GetRenderTransform() != null) {
            canvas.ApplyMatrix(MatrixConverter.ToMatrix(element.GetRenderTransform().GetMatrixValues()));
        }

        if (element.GetClip() != null) {
            using (PathGeometryBuilder builder = new PathGeometryBuilder()) {
                element.GetClip().Accept(builder);
                if (builder.GetTransform() != null && !builder.GetTransform().IsIdentity) {
                    builder.GetFillPath().Transform(builder.GetTransform());
                }

                canvas.AddPath(builder.GetFillPath());
            }
        }

        scaleStack.Push(canvas.GetScale());
        if (element.GetRenderTransform() != null || element.GetClip() != null) {
            PushCanvas();
        }

        // Opacity multiplies with the parent's value: a parent at 0.5 and an element at 0.4 give
        // 0.2.
        canvas.SetScale(scaleStack.Peek() * element.GetOpacity());
        // Pushing the target lets children without their own link inherit it through EmitLink.
        if (element.GetTarget() != null) {
            linkStack.Push(element.GetTarget());
        }
    }

    internal override void EndElement(Container element) {
        if (element.GetTarget() != null) {
            // The element's own target is popped before EmitLink, so an element without a target
            // emits its parent's link from the stack.
            linkStack.Pop();
        }

        EmitLink(element.GetTarget());
        EmitNamedTargets(element.Id);
        if (element.GetRenderTransform() != null || element.GetClip() != null) {
            PopCanvas();
        }

        canvas.SetScale(scaleStack.Pop());
    }

    /// <summary>
    /// Returns false with nothing pushed when there is no geometry. A true result leaves a pushed
    /// scale that EndPath must pop.
    /// </summary>
    internal override bool DrawPath(BrushedShape shape) {
        if (shape.GetData() == null)
            return false;

        GraphicsPath clip = null;
        if (shape.GetClip() != null) {
            using (PathGeometryBuilder clipBuilder = new PathGeometryBuilder()) {
                shape.GetClip().Accept(clipBuilder);
                if (clipBuilder.GetTransform() != null && !clipBuilder.GetTransform().IsIdentity) {
                    clipBuilder.GetFillPath().Transform(clipBuilder.GetTransform());
                }

                // The clip path is cloned because the builder that owns the original is disposed
                // at the end of the using block.
                clip = (GraphicsPath)clipBuilder.GetFillPath().Clone();
            }
        }

        PathGeometryBuilder builder = new PathGeometryBuilder(false, shape.GetDashArray() != null && shape.GetDashArray().Length != 0);
        try {
            shape.GetData().Accept(builder);
            if (builder.GetTransform() != null && !builder.GetTransform().IsIdentity) {
                builder.GetFillPath().Transform(builder.GetTransform());
                if (builder.GetStrokePath() != null)
                    builder.GetStrokePath().Transform(builder.GetTransform());
            }

            scaleStack.Push(canvas.GetScale());
            canvas.SetScale(scaleStack.Peek() * shape.GetOpacity());
            if (shape.GetStroke() != null) {
                // XPS cap and join names are mapped to GDI+ members by name through Enum.Parse, so
                // a name missing on the GDI+ side throws.
                canvas.GetOutlinePen().StartCap = (LineCap)Enum.Parse(typeof(LineCap), shape.GetStartLineCap().ToString());
                canvas.GetOutlinePen().EndCap = (LineCap)Enum.Parse(typeof(LineCap), shape.GetEndLineCap().ToString());
                // GDI+ DashCap has no Square member, so square dash caps use Flat and shift the
                // dash offset by half a unit.
                canvas.GetOutlinePen().DashCap = shape.GetDashCap() == XpsDashCap.Square
                    ? DashCap.Flat
                    : (DashCap)Enum.Parse(typeof(DashCap), shape.GetDashCap().ToString());
                canvas.GetOutlinePen().DashOffset = shape.GetDashOffset() + (shape.GetDashCap() == XpsDashCap.Square ? 0.5f : 0f);
                canvas.GetOutlinePen().LineJoin = (LineJoin)Enum.Parse(typeof(LineJoin), shape.GetLineJoin().ToString());
                canvas.GetOutlinePen().MiterLimit = shape.GetMiterLimit();
                // A null pattern means no usable dashes, so the pen is reset to a solid line with
                // zero offset and a flat cap.
                float[] dashPattern = BuildDashPattern(shape.GetDashArray(), shape.GetDashCap());
                if (dashPattern != null) {
                    canvas.GetOutlinePen().DashPattern = dashPattern;
                } else {
                    canvas.GetOutlinePen().DashStyle = DashStyle.Solid;
                    canvas.GetOutlinePen().DashOffset = 0f;
                    canvas.GetOutlinePen().DashCap = DashCap.Flat;
                }
            }

            // The pen width is included in the bounds and is 0 when there is no stroke; the fill,
            // stroke and mask brushes are all sized to these bounds.
            GraphicsPath outline = builder.GetStrokePath() == null ? builder.GetFillPath() : builder.GetStrokePath();
            canvas.GetOutlinePen().Width = shape.GetStroke() != null ? shape.GetStrokeThickness() : 0f;
            RectangleF bounds = outline.GetBounds(null, canvas.GetOutlinePen());
            // A null opacity mask clears any background left on the canvas by an earlier shape.
            canvas.SetBackground(shape.GetOpacityMask() == null ? null : colorConverter.CreateBrush(shape.GetOpacityMask(), bounds));
            if (shape.GetFill() != null) {
                canvas.SetFill(colorConverter.CreateBrush(shape.GetFill(), bounds));
                canvas.FillPath(builder.GetFillPath());
                canvas.ApplyPath(shape.GetRenderTransform() == null ? null : MatrixConverter.ToMatrix(shape.GetRenderTransform().GetMatrixValues()), clip);
            }

            // A stroke with zero or negative thickness is skipped even when its brush is set.
            if (shape.GetStroke() != null && shape.GetStrokeThickness() > 0f) {
                canvas.SetFill(colorConverter.CreateBrush(shape.GetStroke(), bounds));
                canvas.GetOutlinePen().Width = shape.GetStrokeThickness();
                canvas.DrawPath(outline);
                canvas.ApplyPath(shape.GetRenderTransform() == null ? null : MatrixConverter.ToMatrix(shape.GetRenderTransform().GetMatrixValues()), clip);
            }

            EmitLink(shape.GetTarget());
            EmitNamedTargets(shape.Id);
        } finally {
            if (builder != null)
                ((IDisposable)builder).Dispose();
        }

        return true;
    }

    internal override void EndPath(BrushedShape shape) {
        canvas.SetScale(scaleStack.Pop());
    }

    /// <summary>
    /// An odd bidi level means right to left, so level 1 is right to left and level 2 is left to
    /// right.
    /// </summary>
    internal override void DrawGlyphs(GlyphElement glyphs) {
        GraphicsPath clip = null;
        if (glyphs.GetClip() != null) {
            using (PathGeometryBuilder clipBuilder = new PathGeometryBuilder()) {
                glyphs.GetClip().Accept(clipBuilder);
                if (clipBuilder.GetTransform() != null && !clipBuilder.GetTransform().IsIdentity) {
                    clipBuilder.GetFillPath().Transform(clipBuilder.GetTransform());
                }

                clip = (GraphicsPath)clipBuilder.GetFillPath().Clone();
            }
        }

        bool rightToLeft = glyphs.GetBidiLevel() % 2 == 1;
        string text = glyphs.GetUnicodeString();
        // When the text starts with the prefix from the string table, its first two characters are
        // dropped; text of exactly two characters becomes empty.
        if (text.StartsWith(StringTable5.Lookup(-844223716))) {
            text = text.Length == 2 ? string.Empty : text.Substring(2);
        }

        text = XpsParsingHelpers.NormalizePathData(text);
        FontStyle style = FontStyle.Regular;
        // Style simulations other than the three listed keep the regular style.
        switch (glyphs.GetStyleSimulations()) {
            case XpsStyleSimulations.ItalicSimulation:
                style = FontStyle.Italic;
                break;
            case XpsStyleSimulations.BoldSimulation:
                style = FontStyle.Bold;
                break;
            case XpsStyleSimulations.BoldItalicSimulation:
                style = FontStyle.Bold | FontStyle.Italic;
                break;
        }

        // Sideways text combined with right-to-left text is rejected with an exception.
        if (glyphs.IsSideways() & rightToLeft)
            throw new ArgumentException(StringTable5.Lookup(-844223709));

        StyledFont font = new StyledFont(glyphs.GetFontRenderingEmSize(), style, glyphs.GetFont().GetFontData());
        canvas.SetEffect(new FontWrapper2(font));
        bool highlighted = source is IToggleFlag ? ((IToggleFlag)source).GetHighlighted() : false;
        TextLayout layout = new TextLayout(text, glyphs.GetIndices(), new PointF(glyphs.GetOriginX(), glyphs.GetOriginY()), font, glyphs.IsSideways(), rightToLeft, source.GetActive(), highlighted);
        layout.Layout();
        IList<TextRun> runs = layout.GetRuns();
        // Returns before anything is pushed, so a layout with no runs changes no canvas state and
        // emits no links.
        if (runs.Count == 0)
            return;

        if (!glyphs.IsSideways()) {
            scaleStack.Push(canvas.GetScale());
            PushCanvas();
            canvas.SetScale(scaleStack.Peek() * glyphs.GetOpacity());
            for (int i = 0; i < runs.Count; i++) {
                Matrix transform = null;
                if (glyphs.GetRenderTransform() != null)
                    transform = MatrixConverter.ToMatrix(glyphs.GetRenderTransform().GetMatrixValues());

                TextRun run = runs[i];
                RectangleF bounds = new RectangleF(glyphs.GetOriginX(), glyphs.GetOriginY() - run.GetFont().Ascent(), run.GetWidth(), run.GetFont().Ascent() + run.GetFont().Descent());
                canvas.SetFill(colorConverter.CreateBrush(glyphs.GetFill(), bounds));
                // A mesh is requested with true only when the source is neither highlighted nor
                // active.
                canvas.DrawText(run.GetText() ?? string.Empty, run.GetOrigin().X, run.GetOrigin().Y, run.GetWidth(), (MeshData)run.GetMesh(!highlighted && !source.GetActive()), rightToLeft);
                canvas.ApplyPath(transform, clip);
            }

            PopCanvas();
            canvas.SetScale(scaleStack.Pop());
            EmitLink(glyphs.GetTarget());
            EmitNamedTargets(glyphs.Id);
            return;
        }

        // Sideways glyphs are placed by the render transform followed by a move to the glyph
        // origin. The clip is shifted back by that origin so it stays where it was: with origin
        // (100, 50), a clip point at (100, 50) becomes (0, 0).
        Matrix placement = glyphs.GetRenderTransform() == null ? new Matrix() : MatrixConverter.ToMatrix(glyphs.GetRenderTransform().GetMatrixValues());
        placement.Translate(glyphs.GetOriginX(), glyphs.GetOriginY());
        canvas.ApplyMatrix(placement);
        if (clip != null)
            clip.Transform(new Matrix(1f, 0f, 0f, 1f, -glyphs.GetOriginX(), -glyphs.GetOriginY()));

        canvas.AddPath(clip);
        scaleStack.Push(canvas.GetScale());
        PushCanvas();
        canvas.SetScale(scaleStack.Peek() * glyphs.GetOpacity());
        for (int i = 0; i < runs.Count; i++) {
            TextRun run = runs[i];
            // This matrix maps (x, y) to (y + dx, dy - x), so each run's advance along x goes up
            // the page from the run origin, and the text is drawn at 0, 0.
            Matrix rotation = new Matrix(0f, -1f, 1f, 0f, run.GetOrigin().X, run.GetOrigin().Y);
            // Unlike the horizontal case, the brush bounds here start one em size above the origin
            // rather than one ascent above it.
            RectangleF bounds = new RectangleF(glyphs.GetOriginX(), glyphs.GetOriginY() - glyphs.GetFontRenderingEmSize(), run.GetWidth(), run.GetFont().Ascent() + run.GetFont().Descent());
            canvas.SetFill(colorConverter.CreateBrush(glyphs.GetFill(), bounds));
            canvas.DrawText(run.GetText() ?? string.Empty, 0d, 0d, run.GetWidth(), (MeshData)run.GetMesh(false), false);
            canvas.ApplyPath(rotation, null);
        }

        PopCanvas();
        canvas.SetScale(scaleStack.Pop());
        EmitLink(glyphs.GetTarget());
        EmitNamedTargets(glyphs.Id);
    }

    /// <summary>
    /// Skipped glyphs draw nothing, and images are neither accepted nor drawn by this painter.
    /// </summary>
    internal override void SkipGlyphs(GlyphElement glyphs) {
    }

    internal override bool TryDrawImage(INameProvider image) {
        return false;
    }

    internal override void DrawImage(INameProvider image) {
    }

    /// <summary>
    /// A node without an explicit Link is known when its name resolves to a non-null value; one
    /// with a Link is known only if that Link was registered as an anchor item.
    /// </summary>
    private bool IsKnownLink(ItemNode2 node) {
        if (node.GetLink() == null)
            return ResolveName(node.GetName()) != null;
        if (!bucketsByKind.ContainsKey(ItemKind4.Anchor))
            return false;
        return bucketsByKind[ItemKind4.Anchor].Contains(node.GetLink());
    }

    private void EmitLink(BindingFactory binding) {
        // Falls back to the innermost container's target when the drawn item has none.
        BindingFactory target = binding == null && linkStack.Count > 0 ? linkStack.Peek() : binding;
        if (target == null || !(canvas is ITextDrawer))
            return;

        if (target is NameProvider3) {
            ((ITextDrawer)canvas).DrawText(((NameProvider3)target).GetText());
            return;
        }

        if (target is DestinationAnnotation) {
            ((ITextDrawer)canvas).DrawText(((DestinationAnnotation)target).GetPageNumber() - 1);
            return;
        }

        ItemNode2 node = target as ItemNode2;
        if (!IsKnownLink(node))
            return;

        Dictionary<string, int> values;
        if (!nameFirstValues.TryGetValue(GetContext().GetCurrentScope().Value, out values))
            return;

        // A named link writes the zero-based frame where its anchor was first registered in the
        // current scope.
        string name = node.GetLink() != null ? node.GetLink().Id : ResolveName(node.GetName());
        if (!string.IsNullOrEmpty(name) && values.ContainsKey(name)) {
            ((ITextDrawer)canvas).DrawText(values[name]);
        }
    }

    /// <summary>
    /// Writes the destinations whose target page equals the number of visuals drawn so far.
    /// </summary>
    private void EmitPageDestinations() {
        if (!(canvas is ITextDrawer))
            return;

        List<Annotation7> annotations;
        if (!elementsByKey.TryGetValue(visualIndex, out annotations))
            return;

        foreach (Annotation7 annotation in annotations) {
            ((ITextDrawer)canvas).DrawTextAt(PointF.Empty, annotation.GetIndex(), annotation.GetLabel());
        }
    }

    /// <summary>
    /// The name is resolved first, and the raw name is used when it has no mapping.
    /// </summary>
    private void EmitNamedTargets(string name) {
        if (!(canvas is ITextDrawer) || string.IsNullOrEmpty(name))
            return;

        List<Annotation7> annotations;
        if (!linkElementsByName.TryGetValue(ResolveName(name) ?? name, out annotations))
            return;

        foreach (Annotation7 annotation in annotations) {
            ((ITextDrawer)canvas).DrawTextAt(annotation.GetIndex(), annotation.GetLabel());
        }
    }

    /// <summary>
    /// Reads dash and gap pairs and drops any pair with a zero value, as well as a trailing odd
    /// entry. Caps other than Flat lengthen each dash by almost one unit and shorten the gap,
    /// keeping at least 0.0001: [2, 1] with round caps becomes [2.9999, 0.0001], while flat caps
    /// keep [3, 2] as it is. If no pair survives, the result is null.
    /// </summary>
    private static float[] BuildDashPattern(float[] dashes, XpsDashCap dashCap) {
        if (dashes == null)
            return null;

        float capExtent = dashCap == XpsDashCap.Flat ? 0f : 0.9999f;
        List<float> pattern = new List<float>();
        for (int i = 0; i + 1 < dashes.Length; i += 2) {
            if (!dashes[i].Equals(0f) && !dashes[i + 1].Equals(0f)) {
                pattern.Add(dashes[i] + capExtent);
                pattern.Add(Math.Max(dashes[i + 1] - capExtent, 0.0001f));
            }
        }

        if (pattern.Count == 0)
            return null;
        return pattern.ToArray();
    }

    /// <summary>
    /// Clears the inner dictionaries and lists before their outer collections, and also clears the
    /// canvas, scale and link stacks; the two resource caches are not touched.
    /// </summary>
    internal void ReleaseState() {
        canvasStack.Clear();
        scaleStack.Clear();
        linkStack.Clear();
        foreach (IDictionary<string, string> names in resolvedNames.Values) {
            names.Clear();
        }
        resolvedNames.Clear();
        foreach (Dictionary<string, int> values in nameFirstValues.Values) {
            values.Clear();
        }
        nameFirstValues.Clear();
        foreach (Dictionary<string, int> values in nameSecondValues.Values) {
            values.Clear();
        }
        nameSecondValues.Clear();
        pageNumbers.Clear();
        foreach (List<Annotation7> list in elementsByKey.Values) {
            list.Clear();
        }
        elementsByKey.Clear();
        foreach (List<Annotation7> list in linkElementsByName.Values) {
            list.Clear();
        }
        linkElementsByName.Clear();
        foreach (IList<BuildItem> bucket in bucketsByKind.Values) {
            bucket.Clear();
        }
        bucketsByKind.Clear();
    }
}
