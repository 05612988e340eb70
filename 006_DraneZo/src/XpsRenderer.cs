/*
 * Renders a paged document into a RenderTarget in two passes and attaches link and annotation data
 * when the target supports it. PrepareResources starts the first pass through IndexAllPages. That
 * pass walks every page and item, assigns generated link ids and records where each anchor name
 * sits. RenderDocument then walks the same pages and items again to draw them and report progress.
 * The drawing overrides (groups, paths, anchors, glyphs) push the current target and its float
 * value onto stacks, so each begin call needs its matching end call. Only one render runs at a
 * time, counted by activeCount under lockObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using Aspose.Page.XPS.XpsModel;

internal sealed class XpsRenderer : RenderContextBase, IRenderSink<RenderItem>, IRenderable<RenderItem>
{
    /// <summary>
    /// Guards activeCount in TryAcquireRender and in RenderDocument's finally block.
    /// </summary>
    private readonly object lockObject;
    private int activeCount;
    /// <summary>
    /// Holds the targets replaced by PushTarget. PopTarget restores them in reverse order, so every
    /// push in BeginGroup, BeginAnchor or DrawGlyphs needs a matching pop.
    /// </summary>
    private readonly Stack<RenderTarget> targetStack;
    /// <summary>
    /// Saves the target's float value (read via __n3a87178a0e71ac643f7cb16d) before a group, path,
    /// anchor or glyph run multiplies or replaces it. The matching end call pops the value and
    /// writes it back.
    /// </summary>
    private readonly Stack<float> scaleStack;
    /// <summary>
    /// Elements of enclosing groups whose cjxd() is non-null. MarkElement falls back to the top
    /// entry when a shape has no element of its own.
    /// </summary>
    private readonly Stack<RenderElement> elementStack;
    /// <summary>
    /// Per-page copies of aibp().cuyb() that map a name to a link id. A null value means no id has
    /// been assigned yet, and AssignLinkIds fills it in.
    /// </summary>
    private readonly IDictionary<PageKey, IDictionary<string, string>> namesByPage;
    private readonly IDictionary<LinkKey, string> linkUris;
    /// <summary>
    /// For each page key, maps an anchor name to its zero-based global item number. The first
    /// registration wins, and MarkElement reads the result.
    /// </summary>
    private readonly IDictionary<PageKey, Dictionary<string, int>> pageNameIndex;
    /// <summary>
    /// Uses the same keys as pageNameIndex but stores the item's position within its page.
    /// </summary>
    private readonly IDictionary<PageKey, Dictionary<string, int>> pageNameOffsets;
    /// <summary>
    /// Maps each one-based global item number to its one-based position in its page. It is filled
    /// once per item during indexing.
    /// </summary>
    private readonly IDictionary<int, int> pageNumberMap;
    /// <summary>
    /// Records keyed by IndexedElement.ehhx(), gathered across all pages. AddIndexedLinks reads
    /// them using linkDepth as the key.
    /// </summary>
    private readonly IDictionary<int, List<ElementRecord>> elementsByIndex;
    /// <summary>
    /// Records of the current page keyed by resolved name. ResetPageState rebuilds this map for
    /// each page.
    /// </summary>
    private readonly IDictionary<string, List<ElementRecord>> elementsByName;
    /// <summary>
    /// Every ElementItem seen during indexing, grouped by kind without duplicates. IsLinkTarget
    /// checks the Anchor items here.
    /// </summary>
    private readonly IDictionary<CallType, IList<ElementItem>> itemsByKind;

    private ProgressSink<RenderItem> progressSink;
    private RenderTarget target;
    private readonly SourceDocument source;
    private readonly CoordinateTransformer transformer;
    /// <summary>
    /// Incremented on every BeginAnchor call against an ILinkTarget and never lowered or reset in
    /// this class. It therefore counts anchors over the renderer's whole lifetime.
    /// </summary>
    private int linkDepth;
    /// <summary>
    /// Incremented in BeginAnchor and reset to 0 for each page by ClearPageLinks.
    /// </summary>
    private int elementIndex;

    public XpsRenderer(PageDocument document, RenderTarget renderTarget, SourceDocument sourceDocument) : base(document)
    {
        this.lockObject = new object();
        this.targetStack = new Stack<RenderTarget>();
        this.scaleStack = new Stack<float>();
        this.elementStack = new Stack<RenderElement>();
        this.namesByPage = new Dictionary<PageKey, IDictionary<string, string>>();
        this.linkUris = new Dictionary<LinkKey, string>();
        this.pageNameIndex = new Dictionary<PageKey, Dictionary<string, int>>();
        this.pageNameOffsets = new Dictionary<PageKey, Dictionary<string, int>>();
        this.pageNumberMap = new Dictionary<int, int>();
        this.elementsByIndex = new Dictionary<int, List<ElementRecord>>();
        this.elementsByName = new Dictionary<string, List<ElementRecord>>();
        this.itemsByKind = new Dictionary<CallType, IList<ElementItem>>();
        this.target = renderTarget;
        this.source = sourceDocument;
        // The target receives the source document before the transformer is configured and before
        // document.PrepareSave runs with the same target.
        this.target.__ncb7285baa656024f7833ff35(this.source);
        this.transformer = new CoordinateTransformer();
        // Only hcy sources pass caog() to the transformer, while every source passes dxii().
        if (sourceDocument is hcy)
        {
            this.transformer.etxq(((hcy) sourceDocument).caog());
        }

        this.transformer.etxs(this.source.dxii());
        document.PrepareSave(this.target);
    }

    /// <summary>
    /// Must be assigned before RenderDocument runs, because the loops, the catch block and the
    /// finally block all call it without a null check.
    /// </summary>
    public ProgressSink<RenderItem> Progress
    {
        get { return this.progressSink; }
        set { this.progressSink = value; }
    }

    /// <summary>
    /// Fixed at 1, so TryAcquireRender admits a single render at a time.
    /// </summary>
    public int MaxActiveRenders
    {
        get { return 1; }
    }

    public void OnPageChanged(int pageIndex)
    {
    }

    /// <summary>
    /// The drawing pass. PrepareResources first runs the full indexing pass, then each page and
    /// item is selected again and drawn. The progress number runs across pages: with 3 items on
    /// page 1 and 2 on page 2, the items are reported as Number 1 to 5.
    /// </summary>
    public void RenderDocument()
    {
        // A refused call logs and returns before the try block. The finally block therefore never
        // lowers activeCount for a render that was not counted.
        if (!this.TryAcquireRender())
        {
            say.elfb("Render -", this);
            return;
        }

        try
        {
            say.elfb("Render", this);
            if (this.aibp().cuwk())
            {
                say.elfb(DateTime.Now + " Extraction", this);
            }

            // Must come before the drawing loop. It clears and refills the name, anchor and
            // element maps that MarkElement, AddIndexedLinks and AddNamedLinks read while drawing.
            this.PrepareResources();
            this.aibp().cuwu();
            int number = 1;
            // The target must be an ElementGroups, or this cast throws.
            List<List<RenderItem>> list = ((ElementGroups) this.target).eqbu();
            for (int i = 0; i < this.dlnw.PageCount(); i++)
            {
                // When progressSink.fiie() returns true, the page loop ends and FinishRendering
                // still runs afterwards.
                if (this.progressSink.fiie())
                {
                    break;
                }

                // Page and item selection is one-based, while i and j are zero-based.
                this.dlnw.SelectPage(i + 1);
                this.ResetPageState();
                // From the second page on, the last group in list is removed before that page's
                // items are rendered.
                if (i > 0)
                {
                    list.RemoveAt(list.Count - 1);
                }

                for (int j = 0; j < this.dlnw.ItemCount(); j++)
                {
                    if (this.progressSink.fiie())
                    {
                        break;
                    }

                    this.dlnw.SelectItem(j + 1);

                    this.aibp().cuxs().Value.bzgv(this);
                    // Reads list[0][0], so list[0] must hold at least one entry at this point. It
                    // is cleared right after the report.
                    this.progressSink.__n0fe9eb2fe156ad2c2dd67767(new ryn(number), list[0][0],
                        string.Format("Page rendering. Sequence: {0}, Page: {1}, Number: {2}.", i + 1, j + 1, number),
                        this);
                    list[0].Clear();
                    if (this.aibp().cuwk())
                    {
                        say.elfb(
                            DateTime.Now + " Render page - Sequence:" + i + ", Page:" +
                            j,
                            this);
                    }

                    number++;
                    this.aibp().cuwv();
                    // Once aibp().cuwt() is true after cuwv(), the item loop stops. The same check
                    // after CommitPage then ends the page loop, so the current page is still
                    // committed.
                    if (this.aibp().cuwt())
                    {
                        break;
                    }
                }

                this.CommitPage();
                if (this.aibp().cuwt())
                {
                    break;
                }
            }

            // Runs only when the loops end without an exception.
            this.FinishRendering();
        }
        catch (Exception ex)
        {
            // Exceptions go to the progress sink and do not propagate to the caller.
            this.progressSink.fiia(ex);
        }
        finally
        {
            // These cleanup calls and progressSink.fiig() run whether the render succeeds, breaks
            // early or throws.
            this.aibp().cuxu();
            this.aibp().cuxv();
            if (this.aibp().cuwk())
            {
                say.elfb(DateTime.Now + " Render page - Last - ", this);
            }

            this.progressSink.fiig();
            say.elfb("Render -", this);
            // Releases the slot taken by TryAcquireRender.
            lock (this.lockObject)
            {
                this.activeCount--;
            }
        }
    }

    /// <summary>
    /// Admits at most MaxActiveRenders concurrent renders. Each successful acquire increments
    /// activeCount, and RenderDocument lowers it again when it ends.
    /// </summary>
    private bool TryAcquireRender()
    {
        // This test runs without the lock. The locked block below repeats it before incrementing.
        if (this.activeCount >= this.MaxActiveRenders)
        {
            return false;
        }

        while (true)
        {
            // The try wraps the lock so that a ThreadInterruptedException raised while waiting
            // restarts the attempt and does not escape.
            try
            {
                lock (this.lockObject)
                {
                    if (this.activeCount < this.MaxActiveRenders)
                    {
                        this.activeCount++;
                        return true;
                    }

                    return false;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// Clears the per-document maps and then runs the whole first pass. elementsByName and linkUris
    /// are not cleared here, because ResetPageState clears them for each page.
    /// </summary>
    internal override void PrepareResources()
    {
        if (this.target is IPageHooks)
        {
            ((IPageHooks) this.target).__n665e7c74625be8a4cd53791a();
        }

        this.namesByPage.Clear();
        // Copies each inner dictionary. Link ids assigned later then go into the copies and leave
        // the dictionaries from aibp().cuyb() unchanged.
        foreach (KeyValuePair<PageKey, IDictionary<string, string>> keyValuePair in this.aibp().cuyb())
        {
            if (!this.namesByPage.ContainsKey(keyValuePair.Key))
            {
                this.namesByPage.Add(keyValuePair.Key, new Dictionary<string, string>(this.aibp().cuyb()[keyValuePair.Key]));
            }
        }

        this.pageNameIndex.Clear();
        this.pageNameOffsets.Clear();
        this.pageNumberMap.Clear();
        this.elementsByIndex.Clear();
        this.elementStack.Clear();
        this.itemsByKind.Clear();
        // pageNumberMap was just cleared, which RenderPage relies on, since its Add throws on a
        // repeated item number.
        this.IndexAllPages();
        this.target.__nd25c03bdf4a777fec08ea8d9();
    }

    /// <summary>
    /// Called once, after the page loop in RenderDocument completes without an exception.
    /// </summary>
    internal override void FinishRendering()
    {
        this.target.__nf2ad65afb82bdcb6dccdcec9();
        lef.cvjr().cvjw();
    }

    /// <summary>
    /// Called for each page before its items are drawn. It must run after SelectPage because it
    /// rebuilds elementsByName for the selected page.
    /// </summary>
    internal override void ResetPageState()
    {
        if (this.target is IPageHooks)
        {
            ((IPageHooks) this.target).__nf2a304a42a4189f3f413e463();
        }

        this.ClearPageLinks();
        this.IndexNamedElements();
    }

    private void ClearPageLinks()
    {
        this.elementIndex = 0;
        this.linkUris.Clear();
        this.elementsByName.Clear();
    }

    /// <summary>
    /// Groups the current page's records by name. A NamedElement with an efoh() item uses that
    /// item's eyve, and otherwise its efoj() is mapped through namesByPage. Records whose name
    /// resolves to null or empty are skipped, and records with the same name share one list.
    /// Targets that are not IAnnotationTarget get no index.
    /// </summary>
    private void IndexNamedElements()
    {
        IList<ElementRecord> records = null;
        if (!(this.target is IAnnotationTarget))
        {
            return;
        }

        Dictionary<PageKey, IList<ElementRecord>> dictionary = this.aibp().cuxm();
        // The Value of aibp().cuxq() is the key of the current page. A page without records leaves
        // the index empty.
        KeyValuePair<int, PageKey> keyValuePair = this.aibp().cuxq();
        if (!dictionary.TryGetValue(keyValuePair.Value, out records))
        {
            return;
        }

        foreach (ElementRecord record in records)
        {
            NamedElement named = record.cjxd() as NamedElement;
            if (named != null)
            {
                string text = (named.efoh() != null) ? named.efoh().eyve : this.LookupName(named.efoj());
                if (!string.IsNullOrEmpty(text))
                {
                    List<ElementRecord> list;
                    if (this.elementsByName.TryGetValue(text, out list) == false)
                    {
                        this.elementsByName.Add(text, list = new List<ElementRecord>());
                    }

                    list.Add(record);
                }
            }
        }
    }

    /// <summary>
    /// Runs after every page, including when the item loop stopped early.
    /// </summary>
    internal override void CommitPage()
    {
        if (!(this.target is IPageHooks))
        {
            return;
        }

        ((IPageHooks) this.target).__n4f7325789cb9b473e4ee7b0b();
    }

    /// <summary>
    /// First pass. Walks pages and items in the same order as RenderDocument, assigning link ids
    /// and recording anchor positions without drawing. num counts items over all pages, so
    /// RenderPage receives j as the in-page index and num - 1 as the zero-based global index. With
    /// 3 items on page 1, page 2's first item gets (0, 3).
    /// </summary>
    private void IndexAllPages()
    {
        int num = 1;
        this.aibp().cuwu();
        for (int i = 0; i < this.dlnw.PageCount(); i++)
        {
            this.dlnw.SelectPage(i + 1);
            // Runs once per page, before that page's items.
            this.IndexPageElements();
            for (int j = 0; j < this.dlnw.ItemCount(); j++)
            {
                this.dlnw.SelectItem(j + 1);
                this.RenderPage(j, num - 1);
                num++;
                this.aibp().cuwv();
                if (this.aibp().cuwt())
                {
                    break;
                }
            }

            if (this.aibp().cuwt())
            {
                break;
            }
        }

        this.aibp().cuww();
        // Forces a full collection, waits for pending finalizers, then collects again so objects
        // freed by those finalizers are reclaimed.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    /// <summary>
    /// Adds the current page's IndexedElement records to elementsByIndex under their ehhx() key.
    /// The Contains check keeps a record from being listed twice if a page is indexed again. Unlike
    /// elementsByName, this map is kept for the whole document.
    /// </summary>
    internal void IndexPageElements()
    {
        IList<ElementRecord> records = null;
        if (!(this.target is IAnnotationTarget))
        {
            return;
        }

        Dictionary<PageKey, IList<ElementRecord>> dictionary = this.aibp().cuxm();
        KeyValuePair<int, PageKey> keyValuePair = this.aibp().cuxq();
        if (!dictionary.TryGetValue(keyValuePair.Value, out records))
        {
            return;
        }

        foreach (ElementRecord record in records)
        {
            if (record.cjxd() is IndexedElement)
            {
                int key = ((IndexedElement) record.cjxd()).ehhx();
                List<ElementRecord> list2 = null;
                if (this.elementsByIndex.TryGetValue(key, out list2) == false)
                {
                    this.elementsByIndex.Add(key, list2 = new List<ElementRecord>());
                }

                if (!list2.Contains(record))
                {
                    list2.Add(record);
                }
            }
        }
    }

    /// <summary>
    /// a is the item index within its page and b is the zero-based global item number. Reference
    /// ids are assigned before Anchor ids, and both before RegisterLinkTargets reads the anchor
    /// names. RegisterLinkTargets receives them as (b, a), so pageNameIndex stores the global
    /// number and pageNameOffsets the in-page index.
    /// </summary>
    internal void RenderPage(int a, int b)
    {
        this.AssignLinkIds(CallType.Reference);
        this.AssignLinkIds(CallType.Anchor);
        this.RegisterLinkTargets(b, a);
        if (this.target is IAnnotationTarget)
        {
            // Both checks use the one-based item number b + 1 and a fixed 10 by 10 rectangle at
            // the origin. An item that matches both checks gets the call twice.
            if (this.aibp().cuxj(b + 1))
            {
                ((IAnnotationTarget) this.target).__ne7a4e74a84e2bd7ed513362a(b + 1, new RectangleF(0f, 0f, 10f, 10f));
            }

            if (this.aibp().cuxs().Value.bzgy().dvhi().ContainsKey(CallType.Anchor))
            {
                ((IAnnotationTarget) this.target).__ne7a4e74a84e2bd7ed513362a(b + 1, new RectangleF(0f, 0f, 10f, 10f));
            }
        }

        // For example, b = 3 and a = 0 map item 4 to position 1 of its page.
        this.pageNumberMap.Add(b + 1, a + 1);
    }

    /// <summary>
    /// Gives generated ids to the current item's links that lack one. The id is written either into
    /// the page's namesByPage copy or onto the ElementItem itself.
    /// </summary>
    private void AssignLinkIds(CallType kind)
    {
        if (!this.aibp().cuxs().Value.bzgy().dvhi().ContainsKey(kind))
        {
            return;
        }

        foreach (ElementItem item in this.aibp().cuxs().Value.bzgy().dvhi()[kind])
        {
            switch (kind)
            {
                case CallType.Reference:
                    // Reference case: a NamedElement without efoh() gets an id only when its
                    // efoj() name is already a key of the page map with a null value. Names
                    // missing from the map stay unassigned.
                    NamedElement named = ((jcc) item).cjxd() as NamedElement;
                    if (named == null)
                    {
                        continue;
                    }

                    if (named.efoh() == null)
                    {
                        if (this.namesByPage.ContainsKey(this.aibp().cuxq().Value) &&
                            this.namesByPage[this.aibp().cuxq().Value].ContainsKey(named.efoj()) &&
                            this.namesByPage[this.aibp().cuxq().Value][named.efoj()] == null)
                        {
                            this.namesByPage[this.aibp().cuxq().Value][named.efoj()] = this.CreateLinkId();
                        }

                        continue;
                    }

                    // When efoh() is present, its eyve is filled only if empty, so existing ids
                    // are kept.
                    if (string.IsNullOrEmpty(named.efoh().eyve))
                    {
                        named.efoh().eyve = this.CreateLinkId();
                    }

                    continue;
                case CallType.Anchor:
                    // Anchor case: if eyve is a key of the page map, a null map value is filled
                    // and eyve itself is kept. A non-empty eyve that is not in the map is left as
                    // it is. Only an empty eyve gets a new id written onto the item.
                    if (!string.IsNullOrEmpty(item.eyve) &&
                        this.namesByPage.ContainsKey(this.aibp().cuxq().Value) &&
                        this.namesByPage[this.aibp().cuxq().Value].ContainsKey(item.eyve))
                    {
                        if (this.namesByPage[this.aibp().cuxq().Value][item.eyve] == null)
                        {
                            this.namesByPage[this.aibp().cuxq().Value][item.eyve] = this.CreateLinkId();
                        }

                        continue;
                    }

                    if (string.IsNullOrEmpty(item.eyve))
                    {
                        item.eyve = this.CreateLinkId();
                    }

                    continue;
            }
        }
    }

    /// <summary>
    /// Builds "LinkId_" plus the cursor's cuye("LinkId_") result and repeats while the current page
    /// map already has that string as a key. If the current page has no map entry, the first
    /// candidate is returned without checking.
    /// </summary>
    private string CreateLinkId()
    {
        string text;
        do
        {
            text = "LinkId_" + this.dlnw.GetCursor().cuye("LinkId_");
            if (this.namesByPage.ContainsKey(this.dlnw.GetCursor().cuxq().Value) == false)
            {
                break;
            }
        } while (this.namesByPage[this.dlnw.GetCursor().cuxq().Value].ContainsKey(text));

        return text;
    }

    /// <summary>
    /// Collects every item of the current node into itemsByKind without duplicates. For Anchor
    /// items it also records a in pageNameIndex and b in pageNameOffsets under the anchor's name.
    /// The name is the namesByPage mapping of eyve when one exists, and eyve itself otherwise. An
    /// anchor name seen again on the same page keeps its first numbers.
    /// </summary>
    private void RegisterLinkTargets(int a, int b)
    {
        KeyValuePair<int, AssemblyNode> entry = this.aibp().cuxs();
        foreach (CallType kind in entry.Value.bzgy().dvhi().Keys)
        {
            IList<ElementItem> list;
            if (this.itemsByKind.TryGetValue(kind, out list) == false)
            {
                this.itemsByKind.Add(kind, list = new List<ElementItem>());
            }

            foreach (ElementItem item in this.aibp().cuxs().Value.bzgy().dvhi()[kind])
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                }

                if (kind == CallType.Anchor)
                {
                    string key = this.LookupName(item.eyve) ?? item.eyve;
                    PageKey key2 = this.aibp().cuxq().Value;
                    Dictionary<string, int> dictionary = null;
                    if (this.pageNameIndex.TryGetValue(key2, out dictionary) == false)
                    {
                        this.pageNameIndex.Add(key2, dictionary = new Dictionary<string, int>());
                    }

                    if (dictionary.ContainsKey(key) == false)
                    {
                        dictionary.Add(key, a);
                    }

                    if (this.pageNameOffsets.TryGetValue(key2, out dictionary) == false)
                    {
                        this.pageNameOffsets.Add(key2, dictionary = new Dictionary<string, int>());
                    }

                    if (dictionary.ContainsKey(key) == false)
                    {
                        dictionary.Add(key, b);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the current page's link id for a name. It returns null when the page has no map, the
    /// name is absent or the id is still unassigned, and callers use ?? to fall back to the raw
    /// name.
    /// </summary>
    private string LookupName(string a)
    {
        if (this.namesByPage.ContainsKey(this.dlnw.GetCursor().cuxq().Value) == false)
        {
            return null;
        }

        if (this.namesByPage[this.dlnw.GetCursor().cuxq().Value].ContainsKey(a) == false)
        {
            return null;
        }

        string result = this.namesByPage[this.dlnw.GetCursor().cuxq().Value][a];
        return result;
    }

    /// <summary>
    /// Replaces the current target with the one returned by __n3fa13edff7282a9021d2292a and keeps
    /// the old target on targetStack.
    /// </summary>
    private void PushTarget()
    {
        this.targetStack.Push(this.target);
        this.target = this.target.__n3fa13edff7282a9021d2292a();
    }

    /// <summary>
    /// The nested target gets its closing call before the previous target is restored.
    /// </summary>
    private void PopTarget()
    {
        this.target.__n52f51a0c898f0dff88483ca4();
        this.target = this.targetStack.Pop();
    }

    /// <summary>
    /// Both counters rise before the target is asked to accept the item's height and width, so a
    /// refused anchor still uses up a linkDepth value. On acceptance, indexed and named links are
    /// attached to the current target, then its value is saved and a nested target is pushed.
    /// </summary>
    internal override bool BeginAnchor(LocalizedLayoutItem item)
    {
        if (this.target is ILinkTarget == false)
        {
            return false;
        }

        this.linkDepth++;
        this.elementIndex++;
        if (((ILinkTarget) this.target).__n50c8e06ed658b1b9f3a7f5a6(item.GetHeight(), item.GetWidth()) == false)
        {
            return false;
        }

        this.AddIndexedLinks();
        this.AddNamedLinks(item.eyve);
        this.scaleStack.Push(this.target.__n3a87178a0e71ac643f7cb16d());
        this.PushTarget();
        return true;
    }

    /// <summary>
    /// Reverses BeginAnchor's last two steps. It closes the link on the nested target, restores the
    /// outer target, then writes back the saved value.
    /// </summary>
    internal override void EndAnchor(LocalizedLayoutItem item)
    {
        if (this.target is ILinkTarget == false)
        {
            return;
        }

        ((ILinkTarget) this.target).__n58c0599386ba454794446915();
        this.PopTarget();
        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Pop());
    }

    /// <summary>
    /// The transform (fhzd) and clip (fhzf) are applied to the current target before nesting. A
    /// nested target is pushed only when at least one of them exists, and EndGroup tests the same
    /// condition to decide whether to pop.
    /// </summary>
    internal override void BeginGroup(EdgeModeShape group)
    {
        if (group.fhzd() != null)
        {
            this.target.__n2575c44ecb30f46a0cc9bdf8(pqg.dxcq(group.fhzd().bcif()));
        }

        if (group.fhzf() != null)
        {
            PathBuilder builder = new PathBuilder(false, true);
            try
            {
                group.fhzf().__nc10220cf06dca48dad3c49cf(builder);
                this.target.__n2b9355993259bef32d2648ae(builder.ccsl());
            }
            finally
            {
                ((IDisposable) builder).Dispose();
            }
        }

        this.scaleStack.Push(this.target.__n3a87178a0e71ac643f7cb16d());
        if (group.fhzd() != null || group.fhzf() != null)
        {
            this.PushTarget();
        }

        // The group's fhzh() multiplies the saved value. For example, a saved 0.5 with 0.8 on the
        // group gives 0.4 inside, and EndGroup writes 0.5 back.
        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Peek() * group.fhzh());
        // Only groups that have an element push it, and EndGroup pops under the same test, which
        // keeps elementStack balanced.
        if (group.cjxd() != null)
        {
            this.elementStack.Push(group.cjxd());
        }
    }

    internal override void EndGroup(EdgeModeShape group)
    {
        // Popping first means that a group without its own element falls back to its enclosing
        // group's element in MarkElement.
        if (group.cjxd() != null)
        {
            this.elementStack.Pop();
        }

        this.MarkElement(group.cjxd());
        this.AddNamedLinks(group.eyve);
        if (group.fhzd() != null || group.fhzf() != null)
        {
            this.PopTarget();
        }

        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Pop());
    }

    /// <summary>
    /// Returns false without touching any stack when evps() is null. On success the target's value
    /// is pushed here but popped only in EndPath, so every DrawPath that returns true needs exactly
    /// one EndPath.
    /// </summary>
    internal override bool DrawPath(StrokeStyledShape shape)
    {
        if (shape.evps() == null)
        {
            return false;
        }

        Matrix matrix = (shape.fhzd() == null) ? null : pqg.dxcq(shape.fhzd().bcif());

        GraphicsPath graphicsPath = null;
        if (shape.fhzf() != null)
        {
            PathBuilder builder = new PathBuilder(false, true);
            try
            {
                shape.fhzf().__nc10220cf06dca48dad3c49cf(builder);
                // Cloned so the clip path outlives the builder that is disposed below.
                graphicsPath = (GraphicsPath) builder.ccsl().Clone();
            }
            finally
            {
                ((IDisposable) builder).Dispose();
            }
        }

        PathBuilder builder2 = new PathBuilder(false, true);
        try
        {
            shape.evps().__nc10220cf06dca48dad3c49cf(builder2);
            // A non-identity matrix from the path data is multiplied onto the shape's transform,
            // starting from identity if the shape has none. matrix stays null only when neither
            // exists.
            if (builder2.ccsn() != null && !builder2.ccsn().IsIdentity)
            {
                matrix = matrix ?? new Matrix();
                matrix.Multiply(builder2.ccsn());
            }

            this.scaleStack.Push(this.target.__n3a87178a0e71ac643f7cb16d());
            this.target.__n9b01ef8176c878a409014979(this.scaleStack.Peek() * shape.fhzh());
            if (shape.evpu() != null)
            {
                Pen pen = this.target.__n027b308ad5be4dbc1a01642a();
                XpsLineCap startCap = shape.GetStartCap();
                // XPS cap, join and dash-cap values are converted to GDI+ by member name through
                // Enum.Parse, which throws for a name with no GDI+ member.
                pen.StartCap = (LineCap) Enum.Parse(typeof(LineCap), startCap.ToString());
                this.target.__n027b308ad5be4dbc1a01642a().EndCap =
                    (LineCap) Enum.Parse(typeof(LineCap), shape.GetEndCap().ToString());

                // Square dash caps are drawn as Flat caps, with the dash offset moved by 0.5.
                this.target.__n027b308ad5be4dbc1a01642a().DashCap = ((shape.GetDashCap() == XpsDashCap.Square) ?
                    DashCap.Flat :
                    ((DashCap) Enum.Parse(typeof(DashCap), shape.GetDashCap().ToString())));

                this.target.__n027b308ad5be4dbc1a01642a().DashOffset = shape.GetDashOffset() +
                    (shape.GetDashCap() == XpsDashCap.Square ? 0.5f : 0f);
                this.target.__n027b308ad5be4dbc1a01642a().LineJoin =
                    (LineJoin) Enum.Parse(typeof(LineJoin), shape.GetLineJoin().ToString());
                this.target.__n027b308ad5be4dbc1a01642a().MiterLimit = shape.GetMiterLimit();
                float[] array =
                    XpsRenderer.BuildDashPattern(shape.GetDashArray(), shape.GetDashCap());
                // A null pattern (no dash array, or only zero-length pairs) resets the pen to a
                // solid line with offset 0 and flat dash caps.
                if (array != null)
                {
                    this.target.__n027b308ad5be4dbc1a01642a().DashPattern = array;
                }
                else
                {
                    this.target.__n027b308ad5be4dbc1a01642a().DashStyle = DashStyle.Solid;
                    this.target.__n027b308ad5be4dbc1a01642a().DashOffset = 0f;
                    this.target.__n027b308ad5be4dbc1a01642a().DashCap = DashCap.Flat;
                }
            }

            // The path from ccsm() is used for stroking and bounds when present. Filling always
            // uses ccsl().
            GraphicsPath graphicsPath4 =
                (!(builder2.ccsm() == null)) ? builder2.ccsm() : builder2.ccsl();

            // The width is set before GetBounds, so stroked shapes get bounds that include the pen
            // and unstroked shapes use width 0.
            this.target.__n027b308ad5be4dbc1a01642a()
                .Width = ((shape.evpu() != null) ? shape.GetThickness() : 0f);

            RectangleF bounds =
                graphicsPath4.GetBounds(builder2.ccsn(), this.target.__n027b308ad5be4dbc1a01642a());
            // Brushes are built against these bounds. When fhzj() is null, the target receives
            // null.
            this.target.__nd2f42e827d5e4900c5c9c9d6(
                (shape.fhzj() == null) ? null : this.transformer.etxt(shape.fhzj(), bounds));
            if (shape.evpq() != null)
            {
                this.target.__nb161e77515bd32e894bb49c2(
                    this.transformer.etxt(shape.evpq(), bounds));
                this.target.__n271b45742e6f551fbce02b69(builder2.ccsl());
                this.target.__n67a3b1a13e6a1e1af91a3dc6(matrix, graphicsPath);
            }

            // Stroking needs both a stroke brush and a positive thickness. A thickness of 0 skips
            // it even when evpu() is set.
            if (shape.evpu() != null && shape.GetThickness() > 0f)
            {
                this.target.__nb161e77515bd32e894bb49c2(this.transformer.etxt(shape.evpu(), bounds));
                this.target.__n027b308ad5be4dbc1a01642a().Width = shape.GetThickness();
                this.target.__ne535fcc8c19ccc798e1e9299(graphicsPath4);
                this.target.__n67a3b1a13e6a1e1af91a3dc6(matrix, graphicsPath);
            }

            // Runs for every drawn path, whether it was filled, stroked or neither.
            this.MarkElement(shape.cjxd());
            this.AddNamedLinks(shape.eyve);
        }
        finally
        {
            ((IDisposable) builder2).Dispose();
        }

        return true;
    }

    /// <summary>
    /// Restores the value pushed by DrawPath.
    /// </summary>
    internal override void EndPath(StrokeStyledShape shape)
    {
        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Pop());
    }

    internal override void DrawGlyphs(FieldNode glyphs)
    {
        GraphicsPath graphicsPath = null;
        if (glyphs.fhzf() != null)
        {
            PathBuilder builder = new PathBuilder(false, true);
            try
            {
                glyphs.fhzf().__nc10220cf06dca48dad3c49cf(builder);
                graphicsPath = (GraphicsPath) builder.ccsl().Clone();
            }
            finally
            {
                ((IDisposable) builder).Dispose();
            }
        }

        // An odd bhms() selects right-to-left. The C# remainder keeps the sign, so a negative odd
        // value gives -1 and leaves the flag false.
        bool flag = (glyphs.bhms() % 2 == 1);
        string text = glyphs.bhni();
        // Strips the three-character prefix from the glyph text. A bare prefix of exactly three
        // characters becomes the empty string.
        if (text.StartsWith("*$i"))
        {
            text = ((text.Length == 3) ? string.Empty : text.Substring(3));
        }

        text = FillRuleParser.fjbt(text);
        FontStyle fontStyle = FontStyle.Regular;
        XpsStyleSimulations xpsStyleSimulations = glyphs.bhno();
        // Any simulation other than the three listed keeps FontStyle.Regular.
        switch (xpsStyleSimulations)
        {
            case XpsStyleSimulations.ItalicSimulation:
                fontStyle = FontStyle.Italic;
                break;
            case XpsStyleSimulations.BoldSimulation:
                fontStyle = FontStyle.Bold;
                break;
            case XpsStyleSimulations.BoldItalicSimulation:
                fontStyle = (FontStyle.Bold | FontStyle.Italic);
                break;
        }

        // Sideways text (bhng() true) combined with right-to-left throws before anything is
        // pushed.
        if (glyphs.bhng() && flag)
        {
            throw new ArgumentException("Sideways text drawing doesn't support right-to-left text direction.");
        }

        FontSpec font = new FontSpec(glyphs.bhmy(), fontStyle, glyphs.bhmw().apig());

        this.target.__ne4b7359b752dc7e9606c1f92(new FontResourceRef(font));
        TextLayout layout = new TextLayout(text, glyphs.bhnk(), new PointF(glyphs.bhnc(), glyphs.bhne()), font, glyphs.bhng(), flag);
        layout.fjdl();

        IList<qyz> list = layout.fjdk();

        // With no runs the method returns before pushing anything, so this element is not marked
        // and gets no named links.
        if (list.Count == 0)
        {
            return;
        }

        // Horizontal text. Each run is drawn on a nested target, with the element transform and
        // clip passed separately for each run.
        if (glyphs.bhng() == false)
        {
            this.scaleStack.Push(this.target.__n3a87178a0e71ac643f7cb16d());
            this.PushTarget();
            this.target.__n9b01ef8176c878a409014979(this.scaleStack.Peek() * glyphs.fhzh());
            for (int i = 0; i < list.Count; i++)
            {
                Matrix matrix2 = null;
                if (glyphs.fhzd() != null)
                {
                    matrix2 = pqg.dxcq(glyphs.fhzd().bcif());
                }

                qyz run = list[i];
                // Brush bounds for each run: left at the origin x, top at origin y minus
                // run.eezb().agxo(), height agxo + agxp, width eezt(). With origin y 100, agxo 8
                // and agxp 2, the box spans y 92 to 102.
                RectangleF rectangleF = new RectangleF(glyphs.bhnc(),
                    glyphs.bhne() - run.eezb().agxo(), run.eezt(),
                    run.eezb().agxo() + run.eezb().agxp());
                this.target.__nb161e77515bd32e894bb49c2(this.transformer.etxt(glyphs.bhmu(), rectangleF));
                // A null run text is drawn as an empty string.
                this.target.__n3bd205477ef8640574e283ba(run.eeza() ?? string.Empty,
                    run.eezl().X,
                    run.eezl().Y, run.eezt(), run.eezu(), flag);
                this.target.__n67a3b1a13e6a1e1af91a3dc6(matrix2, graphicsPath);
            }

            this.PopTarget();
            this.target.__n9b01ef8176c878a409014979(this.scaleStack.Pop());
            this.MarkElement(glyphs.cjxd());
            this.AddNamedLinks(glyphs.eyve);
            return;
        }

        // Sideways text. The transform, translated to the glyph origin, and the clip are both set
        // on the outer target before nesting.
        Matrix matrix =
            ((glyphs.fhzd() == null)
                ? new Matrix()
                : pqg.dxcq(glyphs.fhzd().bcif()));

        matrix.Translate(glyphs.bhnc(), glyphs.bhne());
        this.target.__n2575c44ecb30f46a0cc9bdf8(matrix);
        // The clip was built in untranslated coordinates, so it is shifted by minus the origin to
        // stay in place under the translated transform.
        if (graphicsPath != null)
        {
            graphicsPath.Transform(new Matrix(1f, 0f, 0f, 1f, -glyphs.bhnc(),
                -glyphs.bhne()));
        }

        this.target.__n2b9355993259bef32d2648ae(graphicsPath);
        this.scaleStack.Push(this.target.__n3a87178a0e71ac643f7cb16d());
        this.PushTarget();
        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Peek() * glyphs.fhzh());
        for (int j = 0; j < list.Count; j++)
        {
            qyz run = list[j];
            // Each run is drawn at 0,0 and placed by a matrix that maps (x, y) to (y + X, -x + Y),
            // a quarter turn plus the run's position. Right-to-left is passed as false.
            Matrix matrix3 = new Matrix(0f, -1f, 1f, 0f, run.eezl().X, run.eezl().Y);
            // The top of the box uses glyphs.bhmy() in place of the run's agxo.
            RectangleF rectangleF2 = new RectangleF(glyphs.bhnc(), glyphs.bhne() - glyphs.bhmy(),
                run.eezt(), run.eezb().agxo() + run.eezb().agxp());
            this.target.__nb161e77515bd32e894bb49c2(this.transformer.etxt(glyphs.bhmu(), rectangleF2));
            this.target.__n3bd205477ef8640574e283ba(run.eeza() ?? string.Empty, 0.0, 0.0, run.eezt(),
                run.eezu(), false);
            this.target.__n67a3b1a13e6a1e1af91a3dc6(matrix3, null);
        }

        this.PopTarget();
        this.target.__n9b01ef8176c878a409014979(this.scaleStack.Pop());
        this.MarkElement(glyphs.cjxd());
        this.AddNamedLinks(glyphs.eyve);
    }

    internal override void EndGlyphRun(FieldNode glyphs)
    {
    }

    /// <summary>
    /// Always returns false, so images are not drawn by this renderer.
    /// </summary>
    internal override bool TryDrawImage(IdentifierNode image)
    {
        return false;
    }

    internal override void EndImage(IdentifierNode image)
    {
    }

    /// <summary>
    /// An element with an efoh() item counts only when that item was collected under Anchor in
    /// itemsByKind during indexing. Otherwise its efoj() name must have an assigned id on the
    /// current page.
    /// </summary>
    private bool IsLinkTarget(NamedElement a)
    {
        NamedElement named = a;
        if (named.efoh() != null)
        {
            if (this.itemsByKind.ContainsKey(CallType.Anchor))
            {
                return this.itemsByKind[CallType.Anchor].Contains(a.efoh());
            }

            return false;
        }

        return this.LookupName(named.efoj()) != null;
    }

    /// <summary>
    /// Resolves the element, falling back to the top of elementStack when it is null, and reports
    /// one number to the annotation target. An ImageElement reports eqty(), and an IndexedElement
    /// reports ehhx() - 1, so ehhx 3 reports 2. A NamedElement that is a link target reports its
    /// zero-based global item number from pageNameIndex. The type checks run in that order.
    /// </summary>
    private void MarkElement(RenderElement element)
    {
        RenderElement element2 = (element == null && this.elementStack.Count > 0) ? this.elementStack.Peek() : element;

        if (element2 == null || this.target is IAnnotationTarget == false)
        {
            return;
        }

        if (element2 is ImageElement)
        {
            ((IAnnotationTarget) this.target).__n2aeb9c22ba76193246331c7f(((ImageElement) element2).eqty());
            return;
        }

        if (element2 is IndexedElement)
        {
            ((IAnnotationTarget) this.target).__n2aeb9c22ba76193246331c7f(((IndexedElement) element2).ehhx() - 1);
            return;
        }

        NamedElement named = element2 as NamedElement;
        if (!this.IsLinkTarget(named))
        {
            return;
        }

        Dictionary<string, int> dictionary = null;
        if (this.pageNameIndex.TryGetValue(this.aibp().cuxq().Value, out dictionary) == false)
        {
            return;
        }

        string text = ((named.efoh() != null) ? named.efoh().eyve : this.LookupName(named.efoj()));

        // Names that are missing from the current page's index report nothing.
        if (!string.IsNullOrEmpty(text) && dictionary.ContainsKey(text))
        {
            ((IAnnotationTarget) this.target).__n2aeb9c22ba76193246331c7f(dictionary[text]);
        }
    }

    /// <summary>
    /// Attaches every record stored under the current linkDepth to the current target, each with an
    /// empty point. No records under that number means no links.
    /// </summary>
    private void AddIndexedLinks()
    {
        if (this.target is IAnnotationTarget == false)
        {
            return;
        }

        List<ElementRecord> list = null;
        if (this.elementsByIndex.TryGetValue(this.linkDepth, out list) == false)
        {
            return;
        }

        foreach (ElementRecord record in list)
        {
            ((IAnnotationTarget) this.target).__n859392cd68b8d20aedc2aad3(PointF.Empty, record.fvtw(),
                record.fvtx());
        }
    }

    /// <summary>
    /// Looks the name up through namesByPage first and falls back to the raw name, the same way
    /// IndexNamedElements keyed elementsByName. Null or empty names add nothing.
    /// </summary>
    private void AddNamedLinks(string a)
    {
        if (this.target is IAnnotationTarget == false || string.IsNullOrEmpty(a))
        {
            return;
        }

        List<ElementRecord> list = null;
        if (this.elementsByName.TryGetValue(this.LookupName(a) ?? a, out list) == false)
        {
            return;
        }

        foreach (ElementRecord record in list)
        {
            ((IAnnotationTarget) this.target).__n859392cd68b8d20aedc2aad3(record.fvtw(), record.fvtx());
        }
    }

    /// <summary>
    /// Turns an XPS dash array into a GDI+ pattern. With non-flat caps each dash grows by 0.9999
    /// and each gap shrinks by the same amount, down to a floor of 0.0001. So [3, 2] becomes
    /// [3.9999, 1.0001] and [2, 0.5] becomes [2.9999, 0.0001]. Flat caps keep the values as they
    /// are.
    /// </summary>
    private static float[] BuildDashPattern(float[] a, XpsDashCap b)
    {
        if (a == null)
        {
            return null;
        }

        float num = (b == XpsDashCap.Flat) ? 0f : 0.9999f;

        List<float> list = new List<float>();
        // Reads a[i + 1] for every even i, so an odd-length array leaves its last value unread.
        for (int i = 0; i + 1 < a.Length; i += 2)
        {
            // A pair with a zero dash or a zero gap is dropped entirely.
            if (!a[i].Equals(0f) && !a[i + 1].Equals(0f))
            {
                list.Add(a[i] + num);
                list.Add(Math.Max(a[i + 1] - num, 0.0001f));
            }
        }

        // Returns null when no pair is left, and DrawPath then draws a solid line.
        if (list.Count == 0)
        {
            return null;
        }

        return list.ToArray();
    }

    /// <summary>
    /// Empties the inner collections before their outer maps, resetting every stack and map. The
    /// counters activeCount, linkDepth and elementIndex keep their values. The inner namesByPage
    /// maps are the copies made in PrepareResources, so clearing them leaves aibp().cuyb()
    /// untouched.
    /// </summary>
    internal void ClearAllState()
    {
        this.targetStack.Clear();
        this.scaleStack.Clear();
        this.elementStack.Clear();
        foreach (IDictionary<string, string> dictionary in this.namesByPage.Values)
        {
            dictionary.Clear();
        }

        this.namesByPage.Clear();
        this.linkUris.Clear();
        foreach (Dictionary<string, int> dictionary2 in this.pageNameIndex.Values)
        {
            dictionary2.Clear();
        }

        this.pageNameIndex.Clear();
        foreach (Dictionary<string, int> dictionary3 in this.pageNameOffsets.Values)
        {
            dictionary3.Clear();
        }

        this.pageNameOffsets.Clear();
        this.pageNumberMap.Clear();
        foreach (List<ElementRecord> list in this.elementsByIndex.Values)
        {
            list.Clear();
        }

        this.elementsByIndex.Clear();
        foreach (List<ElementRecord> list2 in this.elementsByName.Values)
        {
            list2.Clear();
        }

        this.elementsByName.Clear();
        foreach (IList<ElementItem> list3 in this.itemsByKind.Values)
        {
            list3.Clear();
        }

        this.itemsByKind.Clear();
    }
}
