/*
 * Renders a paged element model onto a graphics canvas and hands each element's rendered result to
 * an output sink. Run admits a limited number of callers and calls InitializeState, which copies
 * the context's id map and walks the whole document through IndexDocument, filling the link,
 * anchor and marker tables. Run then walks the document again: BeginPass prepares each page, each
 * element is visited with this renderer and its result is delivered, EndPass closes the page, and
 * Finish closes the run. The Begin/End and Draw overrides share canvasStack and opacityStack, so
 * every push must be matched by a pop in the paired method. When the canvas is pmi, EmitLink,
 * EmitGroupMarkers and EmitNamedMarkers read the tables built during indexing.
 */
using Aspose.Page.XPS;
using Aspose.Page.XPS.XpsModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class XpsCanvasRenderer : StepPipeline, IPageSink<hmx>, IPageSource<hmx>
{
    /// <summary>
    /// Run calls fxky on this sink to check for a stop, ackn to deliver each element, fxku on an
    /// exception and fxla at the end. Run dereferences it without a null check, so SetOutput must
    /// be called before Run.
    /// </summary>
    private wbn<hmx> output;
    /// <summary>
    /// Number of runs admitted and not yet finished. It is incremented in TryEnterRun and
    /// decremented in Run's finally block, both under syncRoot.
    /// </summary>
    private int runCount;
    private readonly object syncRoot;
    /// <summary>
    /// The current drawing target. PushCanvas replaces it with a canvas derived by acgm, and
    /// PopCanvas restores the saved one.
    /// </summary>
    private IGraphicsContext canvas;
    private readonly IRenderOptions options;
    /// <summary>
    /// Turns a brush or resource plus a bounding rectangle into what the canvas takes as a brush
    /// (akwa). It is configured once from options.fohg().
    /// </summary>
    private readonly TransformCache transforms;
    /// <summary>
    /// Outer canvases saved by PushCanvas, innermost on top.
    /// </summary>
    private readonly Stack<IGraphicsContext> canvasStack;
    /// <summary>
    /// Opacity values saved before an element changes opacity. Each Begin or Draw push is undone by
    /// the matching End method.
    /// </summary>
    private readonly Stack<float> opacityStack;
    /// <summary>
    /// Link targets of the open containers. EmitLink falls back to the top entry when an element
    /// has no target of its own.
    /// </summary>
    private readonly Stack<IBookmarkTarget> targetStack;
    /// <summary>
    /// Counts groups that reached a gph canvas. Neither InitializeState nor ResetPageState resets
    /// it. EmitGroupMarkers uses it as the key into pendingByGroup.
    /// </summary>
    private int groupIndex;
    /// <summary>
    /// Groups counted on the current page only. ResetPageState sets it to 0.
    /// </summary>
    private int pageGroupIndex;
    /// <summary>
    /// For each context key (fefx().Value), maps an id to its assigned id. A null value means no id
    /// has been assigned yet. AssignIds fills such entries with NewId.
    /// </summary>
    private readonly IDictionary<FontKey, IDictionary<string, string>> idMap;
    /// <summary>
    /// Cleared on every page by ResetPageState and by ResetAll.
    /// </summary>
    private readonly Dictionary<ElementKey, string> elementNames;
    /// <summary>
    /// For each context key, maps a resolved anchor id to the zero-based running element index
    /// where it first appeared. EmitLink emits this number.
    /// </summary>
    private readonly Dictionary<FontKey, Dictionary<string /*id*/, int>> anchorGroups;
    /// <summary>
    /// Same keys as anchorGroups, but each maps to the element's zero-based index within its page.
    /// </summary>
    private readonly Dictionary<FontKey, Dictionary<string /*id*/, int>> anchorElements;
    /// <summary>
    /// Maps one-based running element number to one-based element index within the page.
    /// Dictionary.Add throws on a repeated key, so MapPage may run only once per number;
    /// InitializeState clears this table before indexing.
    /// </summary>
    private readonly Dictionary<int, int> groupElements;
    /// <summary>
    /// Placeholders whose target is jsg, keyed by that target's cmhf() value. IndexPageMarkers
    /// fills it, and EmitGroupMarkers reads it by groupIndex.
    /// </summary>
    private readonly Dictionary<int, List<PlaceholderExpression>> pendingByGroup;
    /// <summary>
    /// Placeholders for the current page, keyed by target id. CollectPendingLinks fills it, and
    /// EmitNamedMarkers reads it.
    /// </summary>
    private readonly Dictionary<string, List<PlaceholderExpression>> pendingById;
    /// <summary>
    /// Every distinct result seen during indexing, grouped by kind. IsKnownTarget checks explicit
    /// anchors against the Anchor list.
    /// </summary>
    private readonly IDictionary<ResourceKind, IList<EvalResult>> resourcesByKind;

    /// <summary>
    /// ctor
    /// </summary>
    public XpsCanvasRenderer(IRenderSource source, IGraphicsContext canvas, IRenderOptions options)
        : base(source)
    {
        this.syncRoot = new object();

        this.canvasStack = new Stack<IGraphicsContext>();

        this.opacityStack = new Stack<float>();

        this.targetStack = new Stack<IBookmarkTarget>();

        this.idMap = new Dictionary<FontKey, IDictionary<string, string>>();
        this.elementNames = new Dictionary<ElementKey, string>();
        this.anchorGroups = new Dictionary<FontKey, Dictionary<string /*id*/, int>>();
        this.anchorElements = new Dictionary<FontKey, Dictionary<string /*id*/, int>>();
        this.groupElements = new Dictionary<int, int>();

        this.pendingByGroup = new Dictionary<int, List<PlaceholderExpression>>();
        this.pendingById = new Dictionary<string, List<PlaceholderExpression>>();
        this.resourcesByKind = new Dictionary<ResourceKind, IList<EvalResult>>();

        this.canvas = canvas;
        this.options = options;
        // The canvas receives the options before the transform cache is built and before the
        // source is given the canvas.
        this.canvas.avrs(this.options);

        this.transforms = new TransformCache();
        this.transforms.akvz(this.options.fohg());

        source.ebbb(this.canvas);
    }

    /// <summary>
    /// Callback.
    /// </summary>
    public wbn<hmx> Output()
    {
        return this.output;
    }

    /// <summary>
    /// Callback.
    /// </summary>
    public void SetOutput(wbn<hmx> value)
    {
        this.output = value;
    }

    /// <summary>
    /// threads cnt
    /// </summary>
    public int Limit()
    {
        // Limit is fixed at 1, so TryEnterRun compares runCount against 1.
        return 1;
    }

    /// <summary>
    /// The value is ignored, so Limit() keeps returning 1.
    /// </summary>
    public void SetLimit(int value)
    {
        return;
    }

    /// <summary>
    /// Execute task.
    /// </summary>
    public void Run()
    {
        // A refused caller only logs and returns. Output is not notified, and runCount is not
        // changed.
        if (!TryEnterRun())
        {
            fnu.boen("output", this);
            return;
        }

        try
        {
            fnu.boen("start", this);
            // When feer() is true, progress is also logged with timestamps.
            if (base.CurrentContext().feer())
            {
                fnu.boen(DateTime.Now + StringTable.ypf(1421979972), this);
            }

            // The whole document is indexed before any page is drawn, so links on early pages can
            // reach anchors defined on later pages.
            this.InitializeState();

            // IndexDocument has already walked the context with fefb/fefc and closed it with fefd,
            // so the walk is started again here.
            base.CurrentContext().fefb();
            // One-based running element number across all pages. It is wrapped in twb and shown in
            // brackets in the label.
            int count = 1;

            // The canvas must be mqu. If it is not, the cast throws, and the catch block passes
            // the exception to output.fxku.
            var svgLists = ((mqu)this.canvas).ddmq();
            int lP = 0;
            // ebbh gives the page count. lP is zero-based, while ebas takes a one-based page
            // number.
            while (lP < giuv.ebbh())
            {
                // A stop request is checked before each page and each element. Breaking here still
                // runs Finish after the loop.
                if (output.fxky())
                {
                    break;
                }

                giuv.ebas(lP + 1);
                this.BeginPass();

                // From the second page on, the last entry of svgLists is removed before elements
                // are drawn. The first page keeps every entry.
                if (lP > 0) svgLists.RemoveAt(svgLists.Count - 1);

                for (int pP = 0; pP < giuv.ebbj(); pP++)
                {
                    if (output.fxky())
                    {
                        break;
                    }

                    giuv.ebat(pP + 1);

                    // Hands this renderer to the current element through awwv. This fills svgLists
                    // with that element's result.
                    base.CurrentContext().fefz().Value.awwv(this);
                    // Delivers svgLists[0][0]; an empty list throws, and the catch reports it. For
                    // lP 1, pP 2 and count 7 the label is "page 2 element 3 [7]".
                    this.output.ackn(new twb(count), svgLists[0][0], String.Format("page {0} element {1} [{2}]", lP + 1, pP + 1, count), this);
                    // Cleared after delivery, so the next element's result lands at index 0 again.
                    svgLists[0].Clear();

                    // This log uses the zero-based lP and pP, unlike the label above.
                    if (base.CurrentContext().feer())
                        fnu.boen(DateTime.Now + "\t\t page " + lP + " element " + pP, this);

                    count++;

                    // fefc advances the context. Once fefa() reports true, the element loop breaks
                    // here and the page loop breaks below.
                    base.CurrentContext().fefc();
                    if (base.CurrentContext().fefa())
                    {
                        break;
                    }
                }

                // EndPass runs even when the element loop ended early.
                this.EndPass();

                if (base.CurrentContext().fefa())
                {
                    break;
                }
                lP++;
            }

            this.Finish();
        }
        catch (Exception e)
        {
            // Exceptions are passed to the sink instead of being rethrown. The finally block still
            // runs.
            output.fxku(e);
        }
        finally
        {
            // fegb and fegc run on every admitted run, including failed or stopped ones.
            base.CurrentContext().fegb();
            base.CurrentContext().fegc();

            if (base.CurrentContext().feer())
                fnu.boen(DateTime.Now + "\t Awaited strat !", this);

            // fxla is called on the sink after success, stop or failure alike.
            output.fxla();

            fnu.boen("output", this);

            lock (this.syncRoot)
            {
                // Pairs with the increment in TryEnterRun, so a finished run frees its slot.
                this.runCount--;
            }
        }
    }

    /// <summary>
    /// Admits a caller only while runCount is not above Limit(). The count is checked once without
    /// the lock and again under syncRoot. A ThreadInterruptedException while taking the lock
    /// retries the whole attempt. Run decreases runCount when an admitted run ends.
    /// </summary>
    private bool TryEnterRun()
    {
        if (this.runCount > this.Limit())
        {
            return false;
        }

        while (true)
        {
            try
            {
                object lockObject = this.syncRoot;
                Monitor.Enter(lockObject);
                try
                {
                    // With Limit() at 1, runCount values 0 and 1 pass this test, and 2 is refused.
                    if (this.runCount > this.Limit())
                    {
                        return false;
                    }

                    this.runCount++;
                    return true;
                }
                finally
                {
                    Monitor.Exit(lockObject);
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// Convert.
    /// </summary>
    internal override void InitializeState()
    {
        // An efe canvas is prepared with bean before any state is rebuilt.
        if (this.canvas is efe)
        {
            ((efe)this.canvas).bean();
        }

        this.idMap.Clear();
        foreach (var key in base.CurrentContext().fegi())
        {
            if (this.idMap.ContainsKey(key.Key))
            {
                continue;
            }

            // Each inner map is copied into a new Dictionary. AssignIds can then fill null entries
            // without changing the context's own map from fegi.
            this.idMap.Add(key.Key, new Dictionary<string, string>(base.CurrentContext().fegi()[key.Key]));
        }

        // These tables are rebuilt from scratch on each run. pendingById is per page and is
        // cleared in ResetPageState instead.
        this.anchorGroups.Clear();
        this.anchorElements.Clear();
        this.groupElements.Clear();

        this.pendingByGroup.Clear();

        this.targetStack.Clear();
        this.resourcesByKind.Clear();

        // Fills idMap assignments, anchorGroups, anchorElements, groupElements, pendingByGroup and
        // resourcesByKind.
        this.IndexDocument();

        // avta runs after indexing and before the first page is drawn.
        this.canvas.avta();
    }

    internal override void Finish()
    {
        this.canvas.aqng();

        tyr.flnf().flnk();
    }

    internal override void BeginPass()
    {
        if (this.canvas is efe)
        {
            ((efe)this.canvas).bfql();
        }

        // The reset must come first, because CollectPendingLinks fills pendingById, which
        // ResetPageState clears.
        this.ResetPageState();
        this.CollectPendingLinks();
    }

    private void ResetPageState()
    {
        this.pageGroupIndex = 0;

        elementNames.Clear();
        pendingById.Clear();
    }

    private void CollectPendingLinks()
    {
        // Just prepare link dictionaries
        if (!(this.canvas is pmi))
            return;

        // feft maps each context key to its placeholders. This page's list is looked up by the
        // current key.
        var id2 = this.CurrentContext().feft();
        var id = this.CurrentContext().fefx();

        IList<PlaceholderExpression> lTelements2;
        if (!id2.TryGetValue(id.Value, out lTelements2))
            return;

        foreach (var lE in lTelements2)
        {
            IDestinationTarget wpk2 = lE.cjtd() as IDestinationTarget;
            if (wpk2 == null)
                continue;

            // An explicit target (gahk) supplies its own name. Otherwise the name from gahm is
            // mapped through idMap. An unresolved or empty id skips the placeholder.
            string id3 = (wpk2.gahk() != null) ? wpk2.gahk().bdxn : ResolveId(wpk2.gahm());
            if (string.IsNullOrEmpty(id3))
                continue;

            // Placeholders with the same target id are grouped into one list.
            List<PlaceholderExpression> lMissing = null;
            if (!pendingById.TryGetValue(id3, out lMissing))
                pendingById.Add(id3, (lMissing = new List<PlaceholderExpression>()));
            lMissing.Add(lE);
        }
    }

    internal override void EndPass()
    {
        // Only an efe canvas has a page end step (bfqm).
        if (!(this.canvas is efe))
        {
            return;
        }
        ((efe)this.canvas).bfqm();
    }

    private void IndexDocument()
    {
        // One-based running element number. MapPage receives count - 1, so its b is zero-based,
        // and eCount is the zero-based element index on the page.
        int count = 1;
        this.CurrentContext().fefb();
        for (var pCount = 0; pCount < giuv.ebbh(); pCount++)
        {
            giuv.ebas(pCount + 1);

            // The page's group markers are collected before its elements are mapped.
            this.IndexPageMarkers();

            for (var eCount = 0; eCount < giuv.ebbj(); eCount++)
            {
                giuv.ebat(eCount + 1);
                this.MapPage(eCount, count - 1);
                count++;

                CurrentContext().fefc();
                if (CurrentContext().fefa())
                {
                    break;
                }
            }

            if (CurrentContext().fefa())
            {
                break;
            }
        }

        // fefd closes this walk, so Run starts its own walk with fefb.
        CurrentContext().fefd();

        // A full collection, a wait for finalizers, and a second collection reclaim objects
        // released by those finalizers before drawing starts.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    internal void IndexPageMarkers()
    {
        if (!(this.canvas is pmi))
            return;

        var id2 = this.CurrentContext().feft();
        var id = this.CurrentContext().fefx();

        IList<PlaceholderExpression> lTelements2;
        if (!id2.TryGetValue(id.Value, out lTelements2))
            return;

        foreach (var lE in lTelements2)
            if (lE.cjtd() is jsg)
            {
                // The placeholder is filed under the jsg target's cmhf() value, which
                // EmitGroupMarkers later compares with groupIndex.
                int id3 = ((jsg)lE.cjtd()).cmhf();
                List<PlaceholderExpression> lMissing = null;
                if (!pendingByGroup.TryGetValue(id3, out lMissing))
                    pendingByGroup.Add(id3, (lMissing = new List<PlaceholderExpression>()));
                // Contains prevents the same placeholder from being listed twice under one key.
                if (!lMissing.Contains(lE))
                    lMissing.Add(lE);
            }
    }

    internal void MapPage(int a, int b)
    {
        // Ids are assigned, Link first and then Anchor, before RegisterResources runs.
        // RegisterResources resolves anchor names and needs each anchor to have a non-empty bdxn.
        AssignIds(ResourceKind.Link);
        AssignIds(ResourceKind.Anchor);

        // The arguments are crossed: RegisterResources receives the running index as its a and the
        // page element index as its b.
        RegisterResources(b, a);

        if (this.canvas is pmi)
        {
            // fefq and cjdq take the one-based running number. Both conditions can hold, so cjdq
            // may be called twice for one element.
            if (this.CurrentContext().fefq((b + 1)))
                ((pmi)this.canvas).cjdq((b + 1), new RectangleF(0, 0, 10, 10));

            if (this.CurrentContext().fefz().Value.awxd().akxc().ContainsKey(ResourceKind.Anchor))
                ((pmi)this.canvas).cjdq((b + 1), new RectangleF(0, 0, 10, 10));
        }

        // One-based on both sides. Example: the third element of page 2, when page 1 had 4
        // elements, gives b 6 and a 2, so the entry is 7 → 3.
        this.groupElements.Add(b + 1, a + 1);
    }

    private void AssignIds(ResourceKind type)
    {
        // An element with no results of this kind leaves ids unchanged.
        if (!this.CurrentContext().fefz().Value.awxd().akxc().ContainsKey(type))
            return;

        foreach (var description in this.CurrentContext().fefz().Value.awxd().akxc()[type])
        {
            switch (type)
            {
                case ResourceKind.Link:
                    {
                        var iwpk = ((XpsElement)description).cjtd() as IDestinationTarget;
                        if (iwpk == null)
                            continue;

                        // A link without an explicit target gets a fresh id only when its gahm
                        // name is present in idMap with a null value. An explicit target with an
                        // empty name is named directly.
                        if (iwpk.gahk() == null && this.idMap.ContainsKey(this.CurrentContext().fefx().Value) && this.idMap[this.CurrentContext().fefx().Value].ContainsKey(iwpk.gahm()) && this.idMap[this.CurrentContext().fefx().Value][iwpk.gahm()] == null)
                            this.idMap[this.CurrentContext().fefx().Value][iwpk.gahm()] = this.NewId();
                        else if (iwpk.gahk() != null && string.IsNullOrEmpty(iwpk.gahk().bdxn))
                            iwpk.gahk().bdxn = this.NewId();

                        continue;
                    }

                case ResourceKind.Anchor:
                    {
                        // A named anchor whose idMap entry is null gets a fresh mapped id. An
                        // unnamed anchor is given a fresh name of its own.
                        if (!string.IsNullOrEmpty(description.bdxn) && this.idMap.ContainsKey(this.CurrentContext().fefx().Value) && this.idMap[this.CurrentContext().fefx().Value].ContainsKey(description.bdxn) && this.idMap[this.CurrentContext().fefx().Value][description.bdxn] == null)
                            this.idMap[this.CurrentContext().fefx().Value][description.bdxn] = this.NewId();
                        else if (string.IsNullOrEmpty(description.bdxn))
                            description.bdxn = this.NewId();
                        continue;
                    }
            }
        }
    }

    private string NewId()
    {
        string newId;
        while (true)
        {
            // The candidate joins a fixed prefix with the result of fegl for that prefix. The loop
            // repeats until the candidate is not already a key in the current context's map.
            newId = string.Concat(StringTable.ypf(1422198727), giuv.ebbg().fegl(StringTable.ypf(1422198727)));

            // With no map for the current key, the first candidate is accepted.
            if (!this.idMap.ContainsKey(giuv.ebbg().fefx().Value))
                break;

            if (!this.idMap[giuv.ebbg().fefx().Value].ContainsKey(newId))
                break;
        }

        return newId;
    }

    private void RegisterResources(int a, int b)
    {
        foreach (var type in this.CurrentContext().fefz().Value.awxd().akxc().Keys)
        {
            IList<EvalResult> lElements = null;
            // Results of each kind are collected across the whole document. List.Contains keeps
            // entries distinct but scans linearly.
            if (!this.resourcesByKind.TryGetValue(type, out lElements))
                this.resourcesByKind.Add(type, (lElements = new List<EvalResult>()));

            foreach (var description in this.CurrentContext().fefz().Value.awxd().akxc()[type])
            {
                if (!lElements.Contains(description))
                    lElements.Add(description);

                if (type != ResourceKind.Anchor)
                    continue;

                // The mapped id is preferred, and the anchor's own name is the fallback. This
                // matches the id EmitLink computes for an anchor target.
                var id = this.ResolveId(description.bdxn) ?? description.bdxn;
                var id2 = this.CurrentContext().fefx().Value;
                Dictionary<string, int> dict = null;

                if (!this.anchorGroups.TryGetValue(id2, out dict))
                    this.anchorGroups.Add(id2, dict = new Dictionary<string, int>());
                // The first element an anchor appears on wins. Later repeats keep the earlier
                // index.
                if (!dict.ContainsKey(id))
                    dict.Add(id, a);

                if (!this.anchorElements.TryGetValue(id2, out dict))
                    this.anchorElements.Add(id2, dict = new Dictionary<string, int>());
                if (!dict.ContainsKey(id))
                    dict.Add(id, b);
            }
        }

        return;
    }

    private string ResolveId(string id)
    {
        // Null is returned when the key has no map, the name is absent, or the stored id is still
        // null. Callers fall back with ??.
        if (!this.idMap.ContainsKey(giuv.ebbg().fefx().Value))
            return null;

        if (!this.idMap[giuv.ebbg().fefx().Value].ContainsKey(id))
            return null;

        return this.idMap[giuv.ebbg().fefx().Value][id];
    }

    private void PushCanvas()
    {
        this.canvasStack.Push(this.canvas);
        // acgm derives the new current canvas from the saved one.
        this.canvas = this.canvas.acgm();
    }

    private void PopCanvas()
    {
        // The derived canvas is closed with acxa before the saved one is restored. Pop throws on
        // an empty stack, so every PopCanvas needs an earlier PushCanvas.
        this.canvas.acxa();
        this.canvas = this.canvasStack.Pop();
    }

    /// <summary>
    /// Convert Element.
    /// </summary>
    internal override bool BeginGroup(nxh lFloatingTag)
    {
        // A non-gph canvas declines the group without counting it.
        if (!(this.canvas is gph))
            return false;

        // Both counters advance before beao, so a group that beao rejects still uses up an index.
        this.groupIndex++;
        this.pageGroupIndex++;

        if (!((gph)this.canvas).beao(lFloatingTag.dkyr(), lFloatingTag.dkyp()))
            return false;

        // Markers are emitted on the outer canvas, before the derived canvas is pushed.
        this.EmitGroupMarkers();
        this.EmitNamedMarkers(lFloatingTag.bdxn);

        this.opacityStack.Push(this.canvas.aewl());
        this.PushCanvas();

        return true;
    }

    /// <summary>
    /// Convert Element.
    /// </summary>
    internal override void EndGroup(nxh lFloatingTag)
    {
        // Only an efe canvas closes the group and pops the canvas and opacity pushed by
        // BeginGroup.
        if (!(this.canvas is efe))
            return;

        ((efe)this.canvas).beaq();
        this.PopCanvas();

        this.canvas.avsk(this.opacityStack.Pop());
    }

    /// <summary>
    /// Convert element.
    /// </summary>
    internal override void BeginContainer(EdgeModeElement lgraph)
    {
        // The transform and clip are set on the current canvas before the push. A canvas is pushed
        // only when at least one of them exists, and EndContainer tests the same condition to
        // decide whether to pop.
        if (lgraph.cpew() != null)
            this.canvas.avin(ain.ahoz(lgraph.cpew().ggfi()));

        if (lgraph.cpey() != null)
        {
            using (var lgp = new ree(false, true))
            {
                lgraph.cpey().Accept(lgp);
                this.canvas.avsy(lgp.eruf()); //SetClip
            }
        }

        this.opacityStack.Push(this.canvas.aewl());
        if (lgraph.cpew() != null || lgraph.cpey() != null)
            this.PushCanvas();

        // Opacities multiply down the nesting. A saved 0.8 and an element value of 0.5 give 0.4.
        this.canvas.avsk(this.opacityStack.Peek() * lgraph.cpfa());
        // Nested elements without a target of their own link to this one through EmitLink's
        // fallback.
        if (lgraph.cjtd() != null)
            this.targetStack.Push(lgraph.cjtd());
    }

    /// <summary>
    /// Convert element.
    /// </summary>
    internal override void EndContainer(EdgeModeElement lgraph)
    {
        // The container's own target is popped before EmitLink. A null cjtd() therefore falls back
        // to the enclosing container's target.
        if (lgraph.cjtd() != null)
            this.targetStack.Pop();

        this.EmitLink(lgraph.cjtd());
        this.EmitNamedMarkers(lgraph.bdxn);

        if (lgraph.cpew() != null || lgraph.cpey() != null)
            this.PopCanvas();

        this.canvas.avsk(this.opacityStack.Pop());
    }

    /// <summary>
    /// Convert element.
    /// </summary>
    internal override bool DrawPath(StrokeStyle pathElement)
    {
        // Without a pattern nothing is drawn or pushed, and false is returned.
        if (pathElement.GetPattern() == null)
        {
            return false;
        }

        Matrix owner_transform = pathElement.cpew() == null ? null : ain.ahoz(pathElement.cpew().ggfi());
        GraphicsPath owner_path = null;
        if (pathElement.cpey() != null)
        {
            using (var path_provider = new ree(false, true))
            {
                pathElement.cpey().Accept(path_provider);
                // Cloned because the ree that owns the path is disposed at the end of the using
                // block.
                owner_path = (GraphicsPath)path_provider.eruf().Clone();
            }
        }

        using (var pathData = new ree(false, true))
        {
            pathElement.GetPattern().Accept(pathData);

            // The geometry's own transform is appended to the element transform. A new identity
            // Matrix is created when the element has none.
            if (pathData.eruh() != null && !pathData.eruh().IsIdentity)
            {
                var lm = owner_transform ?? new Matrix();
                owner_transform = lm;
                lm.Multiply(pathData.eruh());
            }

            // Popped in EndPath, so every call that returns true must be followed by EndPath.
            this.opacityStack.Push(this.canvas.aewl());
            this.canvas.avsk(this.opacityStack.Peek() * pathElement.cpfa());

            // cap
            if (pathElement.GetOutline() != null)
            {
                // Caps are converted by enum member name. Enum.Parse throws ArgumentException if a
                // name has no match in the target enum.
                this.canvas.aevo().StartCap = (LineCap)Enum.Parse(typeof(LineCap), pathElement.GetEndCap().ToString());
                this.canvas.aevo().EndCap = (LineCap)Enum.Parse(typeof(LineCap), pathElement.GetStartCap().ToString());
                // A Square dash cap becomes Flat, and the dash offset gains 0.5 instead.
                this.canvas.aevo().DashCap = pathElement.GetDashCap() == XpsDashCap.Square ? DashCap.Flat : (DashCap)Enum.Parse(typeof(DashCap), pathElement.GetDashCap().ToString());

                this.canvas.aevo().DashOffset = pathElement.GetDashOffset() + (pathElement.GetDashCap() == XpsDashCap.Square ? 0.5F : 0);
                this.canvas.aevo().LineJoin = (LineJoin)Enum.Parse(typeof(LineJoin), pathElement.GetLineJoin().ToString());
                this.canvas.aevo().MiterLimit = pathElement.GetMiterLimit();

                // A null pattern resets the pen to solid with zero offset and a flat cap.
                var dashPattern = ToDashPattern(pathElement.GetDashArray(), pathElement.GetDashCap());
                if (dashPattern != null)
                    this.canvas.aevo().DashPattern = dashPattern;
                else
                {
                    this.canvas.aevo().DashStyle = DashStyle.Solid;
                    this.canvas.aevo().DashOffset = (float)0.0;
                    this.canvas.aevo().DashCap = DashCap.Flat;
                }
            }

            // erug is used when present, otherwise eruf. The fill below always uses eruf.
            var path = pathData.erug() == null ? pathData.eruf() : pathData.erug();

            //Fill
            this.canvas.aevo().Width = pathElement.GetOutline() == null ? 0f : pathElement.GetOpacity();
            // Bounds are measured with the pen, so the brush rectangles passed to akwa include the
            // stroke width.
            RectangleF pathBounds = path.GetBounds(pathData.eruh(), this.canvas.aevo());

            this.canvas.avsp(pathElement.cpfc() == null ? null : this.transforms.akwa(pathElement.cpfc(), pathBounds));

            if (pathElement.GetFill() != null)
            {
                this.canvas.avsn(this.transforms.akwa(pathElement.GetFill(), pathBounds));
                this.canvas.adhi(pathData.eruf());

                // avsw runs after the fill and again after the stroke, each time with the element
                // transform and clip.
                this.canvas.avsw(owner_transform, owner_path);
            }

            // A zero or negative width skips the stroke.
            if (pathElement.GetOutline() != null && pathElement.GetOpacity() > 0)
            {
                this.canvas.avsn(this.transforms.akwa(pathElement.GetOutline(), pathBounds));
                this.canvas.aevo().Width = pathElement.GetOpacity();
                this.canvas.acjv(path);

                this.canvas.avsw(owner_transform, owner_path);
            }

            // Links and named markers are emitted after drawing, on the current canvas.
            EmitLink(pathElement.cjtd());
            this.EmitNamedMarkers(pathElement.bdxn);
        }

        return true;
    }

    /// <summary>
    /// Convert element.
    /// </summary>
    internal override void EndPath(StrokeStyle pathElement)
    {
        this.canvas.avsk(this.opacityStack.Pop());
    }

    /// <summary>
    /// Convert element.
    /// </summary>
    internal override void DrawGlyphs(StyledPath glyphElement)
    {
        GraphicsPath path = null;
        if (glyphElement.cpey() != null)
        {
            using (var gp = new ree(false, true))
            {
                glyphElement.cpey().Accept(gp);
                path = (GraphicsPath)gp.eruf().Clone();
            }
        }

        // An odd GetOrder() value sets lK, which is passed to the line layout and to avsz.
        bool lK = glyphElement.GetOrder() % 2 == 1;

        string content = glyphElement.GetUri();
        // A leading "&#" is stripped, and a string that is exactly "&#" becomes empty.
        if (content.StartsWith("&#"))
            content = content.Length == 2 ? string.Empty : content.Substring(2);
        content = XmlHelper.atoy(content);

        var fontStyle = FontStyle.Regular;
        switch (glyphElement.GetStyleSimulations()) // XpsStyleSimulations
        {
            case XpsStyleSimulations.ItalicSimulation:
                fontStyle = FontStyle.Italic;
                break;
            case XpsStyleSimulations.BoldSimulation:
                fontStyle = FontStyle.Bold;
                break;
            case XpsStyleSimulations.BoldItalicSimulation:
                fontStyle = FontStyle.Bold | FontStyle.Italic;
                break;
            default:
                break;
        }

        // The combination of a visible element and an odd order throws before anything is pushed.
        if (glyphElement.GetVisible() && lK)
        {
            throw new ArgumentException("Text cannot be optionalHypenSetted yet.");
        }

        var glyphFont = new gxb(glyphElement.GetWidth(), fontStyle, glyphElement.GetContents().akva());
        canvas.advu(new bsl(glyphFont));

        var lLines = new fnx(content, glyphElement.GetStyles(), new PointF(glyphElement.GetTop(), glyphElement.GetLeft()), glyphFont, glyphElement.GetVisible(), lK);
        // bofa lays out the lines. With no lines the method returns before any push, so no link or
        // marker is emitted.
        lLines.bofa();

        var lMl = lLines.boez();
        if (lMl.Count == 0)
            return;

        if (!glyphElement.GetVisible())
        {
            this.opacityStack.Push(this.canvas.aewl());
            this.PushCanvas();

            this.canvas.avsk(this.opacityStack.Peek() * glyphElement.cpfa());

            for (var count = 0; count < lMl.Count; count++)
            {
                Matrix lm = null;
                if (glyphElement.cpew() != null)
                    lm = ain.ahoz(glyphElement.cpew().ggfi());

                var lLine = lMl[count];

                // Each line gets its own brush rectangle, whose height is the sum of the line's
                // bvxb and bvxc.
                var r2 = new RectangleF(glyphElement.GetTop(), glyphElement.GetLeft() - lLine.aqfl().bvxb(), lLine.aqgd(), lLine.aqfl().bvxb() + lLine.aqfl().bvxc());
                this.canvas.avsn(this.transforms.akwa(glyphElement.GetResource(), r2));

                // Each line is drawn at its own position, and avsw applies the element transform
                // and clip.
                this.canvas.avsz(lLine.aqfk() ?? string.Empty, lLine.aqfv().X, lLine.aqfv().Y, lLine.aqgd(), (jne)lLine.aqge(), lK);
                this.canvas.avsw(lm, path);
            }

            this.PopCanvas();

            this.canvas.avsk(this.opacityStack.Pop());

            this.EmitLink(glyphElement.cjtd());
            this.EmitNamedMarkers(glyphElement.bdxn);
        }
        else
        {
            var lm = glyphElement.cpew() == null ? new Matrix() : ain.ahoz(glyphElement.cpew().ggfi());
            lm.Translate(glyphElement.GetTop(), glyphElement.GetLeft());
            this.canvas.avin(lm);

            // The clip path is shifted by the negative of the translation added above, so it lines
            // up once the translated transform is applied.
            path?.Transform(new Matrix(1f, 0f, 0f, 1f, -glyphElement.GetTop(), -glyphElement.GetLeft()));
            this.canvas.avsy(path);
            this.opacityStack.Push(this.canvas.aewl());

            this.PushCanvas();

            this.canvas.avsk(this.opacityStack.Peek() * glyphElement.cpfa());

            for (var count = 0; count < lMl.Count; count++)
            {
                var lLine = lMl[count];
                this.canvas.avsn(this.transforms.akwa(glyphElement.GetResource(), new RectangleF(glyphElement.GetTop(), glyphElement.GetLeft() - glyphElement.GetWidth(), lLine.aqgd(), lLine.aqfl().bvxb() + lLine.aqfl().bvxc())));
                this.canvas.avsz(lLine.aqfk() ?? string.Empty, 0, 0, lLine.aqgd(), (jne)lLine.aqge(), false);

                // The matrix (0, -1, 1, 0) turns (x, y) into (y, -x) and then adds the line
                // position. The text drawn at the origin is rotated a quarter turn, so (10, 0)
                // lands at (X, Y - 10).
                var lm2 = new Matrix(0.0f, -1, 1, 0, lLine.aqfv().X, lLine.aqfv().Y);
                this.canvas.avsw(lm2, null);
            }

            this.PopCanvas();
            this.canvas.avsk(this.opacityStack.Pop());

            this.EmitLink(glyphElement.cjtd());
            this.EmitNamedMarkers(glyphElement.bdxn);
        }
    }

    internal override void EndGlyphs(StyledPath glyphElement) { }
    /// <summary>
    /// Images are not drawn, and false is returned.
    /// </summary>
    internal override bool DrawImage(cdz brushElement) { return false; }
    internal override void EndImage(cdz brushElement) { }

    private bool IsKnownTarget(IDestinationTarget element)
    {
        // An explicit target counts only if it is one of the Anchor results registered during
        // indexing. An implicit target counts when its name maps to a non-null id.
        if (element.gahk() != null && resourcesByKind.ContainsKey(ResourceKind.Anchor) && resourcesByKind[ResourceKind.Anchor].Contains(element.gahk()))
            return true;

        if (element.gahk() == null && this.ResolveId(element.gahm()) != null)
            return true;

        return false;
    }

    private void EmitLink(IBookmarkTarget lb = null)
    {
        // An explicit argument wins. Otherwise the innermost open container's target is used, and
        // with none nothing is emitted.
        var le = lb != null ? lb : (this.targetStack.Count > 0) ? this.targetStack.Peek() : null;
        if (le == null || !(this.canvas is pmi))
            return;

        if (le is ubv)
        {
            ((pmi)this.canvas).cjdo(((ubv)le).fmfd());
            return;
        }

        if (le is jsg)
        {
            ((pmi)this.canvas).cjdo(((jsg)le).cmhf() - 1);
            return;
        }

        var target = le as IDestinationTarget;
        if (!this.IsKnownTarget(target))
            return;

        Dictionary<string, int> dict = null;
        // Anchor targets emit the running index stored by RegisterResources for the current
        // context key.
        if (!this.anchorGroups.TryGetValue(this.CurrentContext().fefx().Value, out dict))
            return;

        var id = target.gahk() != null ? target.gahk().bdxn : this.ResolveId(target.gahm());
        if (!string.IsNullOrEmpty(id) && dict.ContainsKey(id))
            ((pmi)this.canvas).cjdo(dict[id]);
    }

    private void EmitGroupMarkers()
    {
        if (!(this.canvas is pmi))
            return;

        List<PlaceholderExpression> lMissing = null;
        // Placeholders are matched by groupIndex, the one-based count of groups begun on a gph
        // canvas.
        if (!this.pendingByGroup.TryGetValue(this.groupIndex, out lMissing))
            return;

        foreach (var lM in lMissing)
            ((pmi)this.canvas).cjdp(PointF.Empty, lM.GetOrdinal(), lM.GetLabel());
    }

    private void EmitNamedMarkers(string id)
    {
        if (!(this.canvas is pmi) || string.IsNullOrEmpty(id))
            return;

        List<PlaceholderExpression> lMissing = null;
        // The id is resolved the same way CollectPendingLinks did: the mapped id first, then the
        // raw id.
        if (!this.pendingById.TryGetValue(this.ResolveId(id) ?? id, out lMissing))
            return;

        foreach (var lM in lMissing)
            ((pmi)this.canvas).cjdp(lM.GetOrdinal(), lM.GetLabel());
    }

    private static float[] ToDashPattern(float[] pattern, XpsDashCap cap)
    {
        if (pattern == null)
            return null;

        // A cap value of 0 leaves lengths unchanged. Any other cap lengthens each dash by 1 and
        // shortens each gap by 1, so [3, 2] becomes [4, 1].
        var lOwn = (int)cap == 0 ? 0f : 1f;
        var list = new List<float>();
        // Pairs with a zero dash or zero gap are dropped. If every pair is dropped, null is
        // returned and the caller draws solid.
        for (int le = 0; le < pattern.Length; le += 2)
            if (!pattern[le].Equals(0f) && !pattern[le + 1].Equals(0f))
            {
                list.Add(pattern[le] + lOwn);
                list.Add(pattern[le + 1] - lOwn);
            }

        if (list.Count == 0)
            return null;

        return list.ToArray();
    }

    internal void ResetAll()
    {
        // Pushed canvases are discarded without PopCanvas, so the current canvas is left as it is.
        // groupIndex, pageGroupIndex and runCount are not reset.
        this.canvasStack.Clear();
        this.opacityStack.Clear();
        this.targetStack.Clear();

        // Inner collections are cleared before their outer tables. The idMap inner maps are the
        // copies made in InitializeState.
        foreach (var v in this.idMap.Values) v.Clear();
        this.idMap.Clear();

        this.elementNames.Clear();

        foreach (var v in this.anchorGroups.Values) v.Clear();
        this.anchorGroups.Clear();

        foreach (var v in this.anchorElements.Values) v.Clear();
        this.anchorElements.Clear();

        this.groupElements.Clear();

        foreach (var v in this.pendingByGroup.Values) v.Clear();
        this.pendingByGroup.Clear();

        foreach (var v in this.pendingById.Values) v.Clear();
        this.pendingById.Clear();

        foreach (var v in this.resourcesByKind.Values) v.Clear();
        this.resourcesByKind.Clear();
    }
}
