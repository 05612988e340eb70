/*
 * Turns drawing callbacks into a tree of containers for each page, then reorders that tree when
 * output finishes. BeginPage adds a page element, clears containerStack and pushes a root
 * container into the page at index nestingLevel. After that, each drawing call (paths, borders,
 * text runs, rules, images) appends its shapes to the container on top of containerStack, so
 * BeginPage must come before any of them. BeginSection, EndSection and AttachToContainer track
 * nested named sections and stamp elements with the innermost name. Link areas are queued in
 * pendingRegions and become an overlay container on the page being begun. FinishOutput rebuilds
 * each page through RenderTreeBuilder, sorts its top-level containers by layer and can fit the
 * content to the page bounds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable 0108
internal partial class PageRenderer : stw
{
    /// <summary>
    /// Sets up every stack and list the drawing methods rely on. The caching flag keeps its default
    /// unless the document's dictionary holds an entry under stateKey.
    /// </summary>
    public PageRenderer (loe document, List < exs > pages, bool fitContent):base (document) 
    {
        this.scale = 1d;
        this.items = new List < ezh > ();
        this.isVisible = true;
        this.isEnabled = true;
        this.currentPoint = PointF.Empty;
        this.elements = new List < exs > ();
        this.ownsElements = true;
        this.containerStack = new Stack < htt > ();
        this.nameStack = new Stack < string > ();
        this.pageBounds = RectangleF.Empty;
        this.sectionStack = new Stack < spg > ();
        this.pendingRegions = new List < eqq > ();
        this.resourceMapper = new foe ();
        this.curveBuilder = new liw ();
        // One slot per border side, used by DrawBorders as 0 top, 1 right, 2 bottom and 3 left. A
        // slot stays null until AddLineStroke stores strokes for that side while borderRadii is
        // set.
        this.borderStrokes = new ime [4] [];
        this.elementFlags = new Dictionary < lbs, bool > ();
        // When the caller supplies a page list, new pages are appended to that list instead of a
        // private one, and ownsElements records that the list came from outside.
        if (pages != null)
        {
            this.elements = pages;
            this.ownsElements = false;
        }
        this.autoFit = fitContent;
        // The renderer registers itself with the document before the caching flag is read from the
        // document's dictionary.
        document.dauc (this);
        if (document.dauu ().ContainsKey (PageRenderer.stateKey))
        {
            this.useCaching = document.dauu () [PageRenderer.stateKey];
        }
    }
    /// <summary>
    /// Both keys are read from the shared string table once, the first time the type is used.
    /// </summary>
    static PageRenderer ()
    {
        PageRenderer.stateKey = StringTable.xlq (-320222570);
        PageRenderer.typeName = StringTable.xlq (-320222540);
    }
    /// <summary>
    /// Composes the matrix of the current container with the matrices of all its ancestors, reached
    /// through cxyx. Because each ancestor is appended, the innermost transform is applied first
    /// and the outermost last.
    /// </summary>
    private krg GetAbsoluteTransform ()
    {
        // With no open container there is nothing to compose, and a new krg is returned.
        if (this.containerStack.Count == 0)
        {
            return new krg ();
        }
        krg transform = this.CurrentContainer ().__na27215ed361d5c3148a3238c () != null ? this.CurrentContainer ().__na27215ed361d5c3148a3238c ().cwck () : new krg ();
        htt container = this.CurrentContainer ().cxyx () as htt;
        while (container != null)
        {
            if (container.__na27215ed361d5c3148a3238c () != null)
            {
                transform.cwbz (container.__na27215ed361d5c3148a3238c ().cwck (), MatrixOrder.Append);
            }
            container = container.cxyx () as htt;
        }
        // Later pages are shifted down by the height of the first page times their index. For
        // example, three pages of height 800 give an offset of 1600, so coordinates land in one
        // vertical strip across the whole document.
        float offset = (this.elements.Count - 1) * this.elements [0].bdub ();
        if (offset > 0)
        {
            transform.cwbz (new krg (1, 0, 0, 1, 0, offset), MatrixOrder.Append);
        }
        return transform;
    }
    /// <summary>
    /// Appends the matrices of the given containers in enumeration order, which for a Stack runs
    /// from top to bottom, and skips containers without a matrix.
    /// </summary>
    protected override mer __n12f5c6b0472008cfee3fc01b (Stack < htt > containers)
    {
        krg transform = new krg ();
        foreach (htt container in containers)
        {
            if (container.__na27215ed361d5c3148a3238c () == null)
            {
                continue;
            }
            transform.cwbz (container.__na27215ed361d5c3148a3238c (), MatrixOrder.Append);
        }
        // Translation parts are multiplied by 1000 while the other four parts are kept. A
        // translation of 2.5 becomes 2500, which ToMatrix divides back by 1000.
        return new mer (transform.cwcm (), transform.cwcn (), transform.cwco (), transform.cwcp (), transform.cwcq () * 1000, transform.cwcr () * 1000);
    }
    /// <summary>
    /// Opens a section nested in the current one. It must be paired with EndSection, which pops the
    /// same stacks.
    /// </summary>
    protected void BeginSection (string name, RectangleF bounds)
    {
        spg section = new spg ();
        section.cxyw (name);
        // The name stack is pushed only for non-empty names, and EndSection pops it under the same
        // test, so the two stacks stay balanced.
        if (section.cxyv ().Length > 0)
        {
            this.nameStack.Push (name);
        }
        if (this.fiuz.datn != null && name.Length > 0)
        {
            // The rectangle is mapped through GetAbsoluteTransform, which includes the page
            // offset, so the stored bounds are in whole-document coordinates under the section's
            // name.
            this.fiuz.datn [section.cxyv ()] = this.GetAbsoluteTransform ().cwbw (bounds);
        }
        // The counter starts at zero. AttachToContainer raises it for each element attached while
        // this section is on top.
        section.emam (0);
        if (this.sectionStack.Count > 0)
        {
            // Nesting in the enclosing section happens before the push, so the new section becomes
            // a child of whichever section was on top.
            this.sectionStack.Peek ().eqmf (section);
        }
        this.sectionStack.Push (section);
    }
    /// <summary>
    /// Pops the section opened last. It throws InvalidOperationException if no section is open,
    /// because Stack.Pop does.
    /// </summary>
    protected spg EndSection ()
    {
        spg section = this.sectionStack.Pop ();
        if (section.cxyv ().Length > 0)
        {
            this.nameStack.Pop ();
        }
        // A section that had no elements attached and has no children is added to the current
        // container as an element of its own. Sections that counted elements are not added here.
        if (section != null && (int) section.emal () + section.eqml () == 0)
        {
            this.CurrentContainer ().eqmf (section);
        }
        return section;
    }
    /// <summary>
    /// Stack.Peek throws InvalidOperationException when no container is open, so callers need
    /// BeginPage to have pushed a root first.
    /// </summary>
    internal htt CurrentContainer ()
    {
        return this.containerStack.Peek ();
    }
    /// <summary>
    /// Hands the pending style to the new container and resets currentStyle to wpd.fivf, so a style
    /// set once applies only to the next container pushed.
    /// </summary>
    private void PushContainer (htt container)
    {
        container.bueh (this.currentStyle);
        this.currentStyle = wpd.fivf;
        // Every pushed container gets a matrix, because ApplyMatrix and ApplyTransform compose
        // onto the current container's matrix without checking it.
        if (container.__na27215ed361d5c3148a3238c () == null)
        {
            container.ceqb (new krg ());
        }
        if (this.containerStack.Count > 0)
        {
            this.CurrentContainer ().eqmf (container);
        }
        else
        {
            // With no open container, the new one becomes a top-level child of the page at index
            // nestingLevel. BeginPage pushes the root before it raises nestingLevel, so the first
            // page uses index 0, the second index 1, and so on.
            this.elements [this.nestingLevel].eqmf (container);
        }
        this.containerStack.Push (container);
    }
    private void PopContainer ()
    {
        this.containerStack.Pop ();
    }
    /// <summary>
    /// Returns string.Empty when the attribute is absent, so callers can test Length instead of
    /// checking for null.
    /// </summary>
    protected string GetNameAttribute (una element)
    {
        if (element.exwz (ttt.etbu))
        {
            return (string) element.exwy (ttt.etbu);
        }
        return string.Empty;
    }
    /// <summary>
    /// Falls back to the name attribute when the element has no etdk attribute.
    /// </summary>
    protected string GetIdAttribute (una element)
    {
        if (element.exwz (ttt.etdk))
        {
            return (string) element.exwy (ttt.etdk);
        }
        string name = this.GetNameAttribute (element);
        return name;
    }
    /// <summary>
    /// Draws a block. It computes its box, pushes a transform container when the block lists
    /// transform steps, opens a section named after the block, and registers its links.
    /// </summary>
    protected override void __n1fca5dedc998fce79b59421e (dre block)
    {
        krg transform = null;
        // Position comes from the running originX and metrics.dsqs, size from the block. All four
        // values are divided by 1000.
        RectangleF bounds = new RectangleF (this.originX / 1000f, this.metrics.dsqs () / 1000f, block.exvz () / 1000f, block.__n18abe8779386321acd85ce8a () / 1000f);
        string name = this.GetNameAttribute (block);
        transform = new krg ();
        float offsetY = block.bqul () / 1000f;
        float offsetX = block.bqui () / 1000f;
        // The bqui and bqul offsets are divided by 1000, while exwn is applied as it stands. Both
        // translations go into the same transform before the box is mapped.
        float shift = block.exwn ();
        transform.cwby (offsetX, offsetY);
        transform.cwby (0f, shift);
        bounds = transform.cwbw (bounds);
        oao transforms = (oao) block.exwy (ttt.etdl);
        if (transforms != null)
        {
            if (transforms.dpei () != null && transforms.dpei ().Count != 0)
            {
                htt container = new htt ();
                ndk origin = (ndk) block.exwy (ttt.etdm);
                float originX;
                // An origin length that fails its flag test is resolved against the box width
                // through an sso context with axis code 17. Otherwise its raw value is divided by
                // 1000, the same pattern ResolveLength uses.
                if (!origin.djqp ().__ne3b0c44298fc1c149afbf4c8 ())
                {
                    sso widthBase = new sso (null, 17, (int) bounds.Width);
                    originX = origin.djqp ().__ncba9b30d48006d3ce3ded48d (widthBase);
                }
                else
                {
                    originX = origin.djqp ().__ncba9b30d48006d3ce3ded48d () / 1000f;
                }
                float originY;
                if (!origin.djqr ().__ne3b0c44298fc1c149afbf4c8 ())
                {
                    sso heightBase = new sso (null, 18, (int) bounds.Height);
                    originY = origin.djqr ().__ncba9b30d48006d3ce3ded48d (heightBase);
                }
                else
                {
                    originY = origin.djqr ().__ncba9b30d48006d3ce3ded48d () / 1000f;
                }
                // The pivot is the box's top-left corner plus the origin offsets. For example, box
                // (10, 20, 100, 50) with origin (50, 25) gives a pivot of (60, 45).
                PointF pivot = new PointF (bounds.X + originX, bounds.Y + originY);
                // Steps are applied in list order, and the bounds are remapped after each one, so
                // later steps resolve their lengths against the box already changed by earlier
                // steps.
                foreach (alr step in transforms.dpei ())
                {
                    rmi kind = step.aewl ();
                    switch (kind)
                    {
                        // After cwcb applies the step value, the bounds are remapped. Unless the
                        // pivot is (0, 0), a translation is appended that moves the new box centre
                        // onto the pivot; a centre at (55, 40) with pivot (60, 45) appends (5, 5).
                        case rmi.aezj:
                            transform.cwcb (step.aewj ());
                            bounds = transform.cwbw (bounds);
                            if (pivot.X != 0 || pivot.Y != 0)
                            {
                                PointF center = new PointF (bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                                transform.cwby (pivot.X - center.X, pivot.Y - center.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                            }
                            break;
                        case rmi.aezk:
                            // The x factor is resolved by ResolveLength against the current width
                            // with axis code 15. The y cases below use axis code 16 and the
                            // height.
                            float scaleX = this.ResolveLength (step.aewh (), 15, (int) bounds.Width);
                            transform.cwbx (scaleX, 1);
                            bounds = transform.cwbw (bounds);
                            break;
                        case rmi.aezl:
                            float scaleY = this.ResolveLength (step.aewh (), 16, (int) bounds.Height);
                            transform.cwbx (1, scaleY);
                            bounds = transform.cwbw (bounds);
                            break;
                        // Unlike the cwcb case, the two cwca cases always append the recentring
                        // translation, even when the pivot is (0, 0).
                        case rmi.aezn:
                            transform.cwca (step.aewj (), 0d);
                            bounds = transform.cwbw (bounds);
                            PointF skewXCenter = new PointF (bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                            transform.cwby (pivot.X - skewXCenter.X, pivot.Y - skewXCenter.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                            break;
                        case rmi.aezo:
                            transform.cwca (0d, step.aewj ());
                            bounds = transform.cwbw (bounds);
                            PointF skewYCenter = new PointF (bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                            transform.cwby (pivot.X - skewYCenter.X, pivot.Y - skewYCenter.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                            break;
                        // Translation steps are resolved the same way as the scale steps and shift
                        // the box directly, with no recentring.
                        case rmi.aezp:
                            float translateX = this.ResolveLength (step.aewh (), 15, (int) bounds.Width);
                            transform.cwby (translateX, 0);
                            bounds = transform.cwbw (bounds);
                            break;
                        case rmi.aezq:
                            float translateY = this.ResolveLength (step.aewh (), 16, (int) bounds.Height);
                            transform.cwby (0, translateY);
                            bounds = transform.cwbw (bounds);
                            break;
                    }
                }
                // The combined transform is stored on a new container. Pushing it makes the
                // container current for everything the base class draws for this block.
                container.ceqb (transform);
                this.PushContainer (container);
            }
        }
        // The section is opened after the push, so GetAbsoluteTransform inside BeginSection
        // already sees the new container.
        this.BeginSection (name, bounds);
        // Link regions use the bounds mapped through every open container's matrix, as
        // TransformBounds composes them.
        bounds = this.TransformBounds (bounds);
        // The finally block closes the section and pops the container even if drawing throws, so
        // both stacks stay balanced for the following blocks.
        try
        {
            base.__n1fca5dedc998fce79b59421e (block);
            this.RegisterLinks (block, bounds);
        }
        finally
        {
            this.EndSection ();
            // This repeats the exact test that decided the push, so a container is popped only
            // when one was pushed.
            if (transforms != null && transforms.dpei () != null && transforms.dpei ().Count != 0)
            {
                this.PopContainer ();
            }
        }
    }
    /// <summary>
    /// Turns a transform length into a number. A length that fails its flag test is resolved
    /// through an sso context with the given axis and reference size. Otherwise the raw value is
    /// divided by 1000, so a raw 1500 gives 1.5.
    /// </summary>
    private float ResolveLength (jph length, int axis, int reference)
    {
        float value = 0;
        // A flagged length whose raw value is within 0.001 of zero leaves value at 0.
        if (!length.__ne3b0c44298fc1c149afbf4c8 () || Math.Abs ((float) length.__ncba9b30d48006d3ce3ded48d ()) > 0.001)
        {
            if (!length.__ne3b0c44298fc1c149afbf4c8 ())
            {
                sso context = new sso (null, axis, reference);
                value = length.__ncba9b30d48006d3ce3ded48d (context);
            }
            else
            {
                value = length.__ncba9b30d48006d3ce3ded48d () / 1000f;
            }
        }
        return value;
    }
    public override loe GetDocument ()
    {
        return this.fiuz;
    }
    public override string GetTypeName ()
    {
        return PageRenderer.typeName;
    }
    /// <summary>
    /// Keeps the target, whose font table RenderTextRun reads later. It also builds a single tru
    /// resource from the document and passes it in a one-element array to dutv, together with
    /// eink().
    /// </summary>
    public override void BindRenderTarget (rcq target)
    {
        this.renderTarget = target;
        tru resource = new tru (this.fiuz.datz ().cxxd ().dutl ());
        resource.esiy (this.fiuz.datp ());
        ozq [] resources = {resource};
        this.fiuz.datz ().cxxd ().dutv (this.eink (), resources);
    }
    public void SetScale (double value)
    {
        this.scale = value;
    }
    public double GetScale ()
    {
        return this.scale;
    }
    /// <summary>
    /// Keeps the stream and hands it to the base class through fivj.
    /// </summary>
    public override void BeginOutput (Stream stream)
    {
        this.outputStream = stream;
        base.fivj (stream);
    }
    /// <summary>
    /// Rebuilds each page in place: RenderTreeBuilder walks the page and collects a new page
    /// object, SortByDepth reorders that object's top-level containers, and it replaces the old
    /// entry in elements.
    /// </summary>
    public override void FinishOutput ()
    {
        for (int index = 0; index < this.elements.Count; index++)
        {
            PageRenderer.RenderTreeBuilder builder = new PageRenderer.RenderTreeBuilder ();
            this.elements [index].__n29c3e435d437ab91ce207319 (builder);
            PageRenderer.SortByDepth (builder.GetResult ());
            this.elements [index] = builder.GetResult ();
        }
        if (this.autoFit)
        {
            mjp fitter = new mjp (this.elementFlags);
            // Fitting uses the page bounds captured in BeginPage, or the first page's size when
            // none were found. For example, with no layout and a first page of 595 by 842, the
            // area is (0, 0, 595, 842).
            RectangleF bounds = !this.pageBounds.IsEmpty ? this.pageBounds : new RectangleF (0, 0, this.elements [0].bdua (), this.elements [0].bdub ());
            fitter.dgce (this.elements, bounds);
        }
        // hasOverlays is set by BeginPage whenever link regions were turned into overlay paths.
        // Only then does each page get a pass of the srw visitor.
        if (this.hasOverlays)
        {
            srw visitor = new srw ();
            foreach (exs page in this.elements)
            {
                page.__n29c3e435d437ab91ce207319 (visitor);
            }
        }
        // isFinished is set before the nestingLevel check, so IsFinished reports true even when no
        // page was begun.
        this.isFinished = true;
        {
            int pageCount = this.nestingLevel;
            if (pageCount == 0)
            {
                new tev (StringTable.xlq (-320222594));
            }
        }
    }
    public bool IsFinished ()
    {
        return this.isFinished;
    }
    public int GetNestingLevel ()
    {
        return this.nestingLevel;
    }
    public void SetNestingLevel (int value)
    {
        this.nestingLevel = value;
    }
    public int GetItemCount ()
    {
        return this.items.Count;
    }
    /// <summary>
    /// Also resets nestingLevel to 0, so the next root container pushed on an empty stack goes into
    /// page index 0 again.
    /// </summary>
    public void ClearItems ()
    {
        this.items.Clear ();
        this.SetNestingLevel (0);
    }
    /// <summary>
    /// Adds a page element and its root container, lets the base class draw the page, then turns
    /// the link regions collected so far into an overlay container on this page.
    /// </summary>
    public override void BeginPage (ezh page)
    {
        // The layout area is captured only once, from the first page that has a layout, and is
        // divided by 1000 like the other coordinates.
        if (this.pageBounds.IsEmpty)
        {
            opx layout = page.begn ();
            if (layout != null)
            {
                RectangleF area = layout.fjhv ().dpvp ();
                this.pageBounds = new RectangleF (area.X / 1000f, area.Y / 1000f, area.Width / 1000f, area.Height / 1000f);
            }
        }
        // Width and height are read from two separate befs calls, each divided by 1000.
        RectangleF widthArea = page.befs ();
        float pageWidth = widthArea.Width / 1000f;
        RectangleF heightArea = page.befs ();
        SizeF size = new SizeF (pageWidth, heightArea.Height / 1000f);
        exs pageElement = new exs (size.Width, size.Height);
        this.elements.Add (pageElement);
        htt root = new htt ();
        // Only when the list holds exactly one page does a root section get pushed and
        // rootContainer get set. No code in this file pops that section, so sections opened on any
        // page nest under it.
        if (this.elements.Count == 1)
        {
            spg section = new spg ();
            section.emam (0);
            section.cxyw (StringTable.xlq (-319927643));
            this.sectionStack.Push (section);
            this.rootContainer = root;
        }
        // Clearing drops any containers left open on the previous page, so the new root becomes a
        // top-level child of this page through PushContainer.
        this.containerStack.Clear ();
        this.PushContainer (root);
        base.BeginPage (page);
        htt overlay = new htt ();
        // The overlay container's style comes from due.axml applied to jts.cfcz with code 9 and a
        // string table entry.
        overlay.bueh (due.axml (jts.cfcz (9, StringTable.xlq (-320339393))));
        if (this.pendingRegions.Count > 0)
        {
            this.hasOverlays = true;
            // Regions that lie inside a later region are swapped behind it, so enclosing regions
            // are appended first and the regions inside them are appended after.
            PageRenderer.OverlapSorter.SortByContainment (this.pendingRegions);
            foreach (eqq region in this.pendingRegions)
            {
                // Only regions whose link is a whp become overlay paths. The list is cleared
                // afterwards in every case, so other regions are discarded.
                whp link = region.bcep () as whp;
                if (link != null)
                {
                    // Each overlay path carries an akf built from the region rectangle and the
                    // link's fhis value, plus a closed rectangle shape covering the same area.
                    blc path = new blc (new ime (hpd.btcs));
                    path.aknh (new akf (region.bceq (), link.fhis ()));
                    oas shape = new oas ();
                    shape.dpfg (region.bceq ());
                    shape.dpez (true);
                    path.eqmf (shape);
                    overlay.eqmf (path);
                }
            }
            this.pendingRegions.Clear ();
            // The overlay is attached only when it received at least one path, so pages without
            // links get no empty container.
            if (overlay.eqml () > 0)
            {
                pageElement.eqmf (overlay);
            }
        }
        // Raised last, so nestingLevel counts the pages begun since the last ClearItems and
        // indexes the next page to be created.
        this.nestingLevel++;
    }
    protected void AddItem (ezh item)
    {
        this.items.Add (item);
    }
    /// <summary>
    /// Throws a tev whose message includes the requested index and the current count when the index
    /// is outside 0..Count-1.
    /// </summary>
    public ezh GetItem (int index)
    {
        if (index < 0 || index >= this.items.Count)
        {
            throw new tev (StringTable.xlq (-320735029) + index + StringTable.xlq (-320734979) + this.items.Count + StringTable.xlq (-320735089));
        }
        return this.items [index];
    }
    /// <summary>
    /// Reorders the page's top-level children by layer. It wraps each child with its original
    /// index, nests them into a tree by their buei level, empties the page and re-adds them in tree
    /// order.
    /// </summary>
    private static void SortByDepth (exs page)
    {
        if (page == null)
        {
            return;
        }
        List < PageRenderer.LayerNode > nodes = new List < PageRenderer.LayerNode > ();
        for (int index = 0; index < page.eqml (); index++)
        {
            nodes.Add (new PageRenderer.LayerNode (page [index], index));
        }
        nodes = PageRenderer.BuildTree (nodes, 0, 0);
        page.eqmj ();
        PageRenderer.FlattenTree (nodes, page);
    }
    /// <summary>
    /// Collects the nodes at the given level, starting at start, and attaches runs of deeper nodes
    /// as children of the node added just before them. A deeper node must follow a node at this
    /// level, since it becomes that node's child. Each call removes from nodes exactly the entries
    /// it returns, and deeper calls remove theirs first, so the current level's entries stay
    /// contiguous from start.
    /// </summary>
    private static List < PageRenderer.LayerNode > BuildTree (List < PageRenderer.LayerNode > nodes, int start, int level)
    {
        List < PageRenderer.LayerNode > result = new List < PageRenderer.LayerNode > ();
        for (int index = start; index < nodes.Count; index++)
        {
            if (((htt) nodes [index].GetElement ()).buei () != level)
            {
                if (((htt) nodes [index].GetElement ()).buei () <= level)
                {
                    // A shallower level ends this run, and the caller takes over from the same
                    // index.
                    break;
                }
                // The recursive call removes the nodes it consumed, so nodes[index] is now the
                // first unprocessed node.
                result [result.Count - 1].SetChildren (PageRenderer.BuildTree (nodes, index, ((htt) nodes [index].GetElement ()).buei ()));
                if (index == nodes.Count || ((htt) nodes [index].GetElement ()).buei () != level)
                {
                    break;
                }
                // Stepping back cancels the loop increment, so the node that moved into index is
                // examined next. Levels 0,1,1,0 give A with children B and C, followed by D.
                index--;
            }
            else
            {
                result.Add (nodes [index]);
            }
        }
        // Siblings are ordered by DepthComparer before the removal. Only the count is used by
        // RemoveRange, so the sort does not affect which entries are removed.
        result.Sort (new PageRenderer.DepthComparer ());
        nodes.RemoveRange (start, result.Count);
        return result;
    }
    private static void FlattenTree (List < PageRenderer.LayerNode > nodes, exs page)
    {
        // Pre-order: each node is appended before its children, so the page lists every layer
        // followed by the layers nested under it, all as direct children of the page.
        foreach (PageRenderer.LayerNode node in nodes)
        {
            htt container = (htt) node.GetElement ();
            // Every container is re-added directly, with its drawn content; nested layer nodes come
            // from the recursion below. Every element must be an htt, or the cast throws.
            page.eqmf (node.GetElement ());
            if (node.GetChildren ().Count != 0)
            {
                PageRenderer.FlattenTree (node.GetChildren (), page);
            }
        }
    }
    protected override void BeginContainer ()
    {
        this.PushContainer (new htt ());
    }
    protected override void EndContainer ()
    {
        this.PopContainer ();
    }
    /// <summary>
    /// Composes onto the current container's matrix, which exists because PushContainer always
    /// assigns one.
    /// </summary>
    protected override void ApplyMatrix (System.Drawing.Drawing2D.Matrix matrix)
    {
        this.CurrentContainer ().__na27215ed361d5c3148a3238c ().cwbz (rfn.eflx (matrix));
    }
    /// <summary>
    /// Throws NullReferenceException with a message for a null matrix. The last two values are
    /// divided by 1000, which reverses the ×1000 applied in the method that combines container
    /// matrices.
    /// </summary>
    public static System.Drawing.Drawing2D.Matrix ToMatrix (mer matrix)
    {
        if (matrix == null)
        {
            throw new System.NullReferenceException (StringTable.xlq (-320222690));
        }
        double [] values = matrix.dfbr ();
        return new System.Drawing.Drawing2D.Matrix ((float) values [0], (float) values [1], (float) values [2], (float) values [3], (float) values [4] / 1000f, (float) values [5] / 1000f);
    }
    /// <summary>
    /// Opens a new container and leaves it open; ResetState is the call that pops it. The clip is
    /// divided by 1000 before it is set.
    /// </summary>
    protected override void ApplyTransform (mer matrix, RectangleF clip)
    {
        this.BeginContainer ();
        if (clip.IsEmpty == false)
        {
            this.__ne73774ddc120d6391effe8b7 (clip.X / 1000, clip.Y / 1000, clip.Width / 1000, clip.Height / 1000);
        }
        this.CurrentContainer ().__na27215ed361d5c3148a3238c ().cwbz (rfn.eflx (PageRenderer.ToMatrix (matrix)));
    }
    protected override void ResetState ()
    {
        this.EndContainer ();
    }
    protected override System.Collections.Generic.Stack<htt> GetContainerStack ()
    {
        return this.containerStack;
    }
    protected override void __n88ccdadeac562a498876eb23 (System.Collections.Generic.Stack<htt> stack)
    {
        this.containerStack = stack;
    }
    /// <summary>
    /// Stroke colours go to buel and fill colours to buen on the current container.
    /// </summary>
    protected override void ApplyColor (System.Drawing.Color color, bool stroke)
    {
        if (stroke)
        {
            this.CurrentContainer ().buel (color);
            return ;
        }
        this.CurrentContainer ().buen (color);
    }
    /// <summary>
    /// Throws InvalidOperationException with a message when no path is open. Otherwise it hands the
    /// path to the current container and clears currentPath, so the next MoveTo or LineTo starts a
    /// new blc.
    /// </summary>
    protected override void AddCurrentPath ()
    {
        if (this.currentPath == null)
        {
            throw new System.InvalidOperationException (StringTable.xlq (-320222672));
        }
        this.CurrentContainer ().ceqc (this.currentPath);
        this.currentPath = null;
    }
    /// <summary>
    /// currentPath must be open. The last subpath is marked closed only when the path has a subpath
    /// and that subpath has at least one segment.
    /// </summary>
    protected override void CloseSubpath ()
    {
        if (this.currentPath.eqml () == 0)
        {
            return ;
        }
        if (((oas) this.currentPath [this.currentPath.eqml () - 1]).eqml () == 0)
        {
            return ;
        }
        ((oas) this.currentPath [this.currentPath.eqml () - 1]).dpez (true);
    }
    /// <summary>
    /// Creates the path on first use and moves the current point. A new subpath is started only
    /// when the last one already has segments, so repeated moves add no empty subpaths.
    /// </summary>
    protected override void MoveTo (float x, float y)
    {
        if (this.currentPath == null)
        {
            this.currentPath = new blc ();
            this.AttachToContainer (this.currentPath);
        }
        this.currentPoint = new PointF (x, y);
        if (this.currentPath.eqml () != 0)
        {
            if (((oas) this.currentPath [this.currentPath.eqml () - 1]).eqml () != 0)
            {
                oas subpath = new oas ();
                this.AttachToContainer (subpath);
                this.currentPath.eqmf (subpath);
            }
        }
    }
    /// <summary>
    /// Adds a segment from the current point to (x, y), in one of three ways depending on the state
    /// of the path.
    /// </summary>
    protected override void LineTo (float x, float y)
    {
        if (this.currentPath == null)
        {
            this.currentPath = new blc ();
            this.AttachToContainer (this.currentPath);
        }
        PointF start = this.currentPoint;
        this.currentPoint = new PointF (x, y);
        // With an empty path, the first subpath and its first rnx, from the previous current point
        // to the new one, are created together.
        if (this.currentPath.eqml () == 0)
        {
            oas subpath = new oas ();
            this.AttachToContainer (subpath);
            this.currentPath.eqmf (subpath);
            rnx firstLine = new rnx (start, this.currentPoint);
            this.AttachToContainer (firstLine);
            ((oas) this.currentPath [this.currentPath.eqml () - 1]).eqmf (firstLine);
            return ;
        }
        oas last = (oas) this.currentPath [this.currentPath.eqml () - 1];
        // An empty last subpath, such as one added by MoveTo, gets a new rnx starting at the
        // moved-to point.
        if (last.eqml () == 0)
        {
            rnx line = new rnx (start, this.currentPoint);
            this.AttachToContainer (line);
            last.eqmf (line);
            return ;
        }
        // Otherwise the last segment is extended. It must be an rnx: after MoveTo(0,0),
        // LineTo(10,0) and LineTo(10,10), the point (10,10) is added to the point list of the rnx
        // created from (0,0) to (10,0).
        rnx polyline = last [last.eqml () - 1] as rnx;
        polyline.egwp ().Add (this.currentPoint);
    }
    /// <summary>
    /// Adds a closed rectangle in a path of its own, handed to the container through ceqc the same
    /// way AddCurrentPath does, without touching currentPath.
    /// </summary>
    protected override void AddRectangleShape (float x, float y, float width, float height)
    {
        oas shape = new oas ();
        this.AttachToContainer (shape);
        blc path = new blc ();
        this.AttachToContainer (path);
        shape.dpfg (new RectangleF (x, y, width, height));
        shape.dpez (true);
        path.eqmf (shape);
        this.CurrentContainer ().ceqc (path);
    }
    protected override void DrawBorder (float x, float y, float width, float height, eob top, eob bottom, eob left, eob right)
    {
        if (this.CurrentContainer () != null)
        {
            // A fill is built only when the container's buek colour is set. Otherwise null is
            // passed, and the border is drawn without a fill.
            fzx fill = this.CurrentContainer ().buek () != Color.Empty ? new fzx (blx.akpf (this.CurrentContainer ().buek ())) : null;
            this.__nb3fceed72ebb431027db67cf (x, y, width, height, top, bottom, left, right, fill);
        }
    }
    protected override void DrawBorderWithStyle (float x, float y, float width, float height, eob top, eob bottom, eob left, eob right, pxm style)
    {
        if (this.CurrentContainer () != null)
        {
            oas segment = default (oas);
            // The rounded outline is used only when all four sides carry radii in bbps. If any
            // side lacks them, a plain closed rectangle is drawn instead.
            if (top != null && top.bbps != null && bottom != null && bottom.bbps != null && left != null && left.bbps != null && right != null && right.bbps != null)
            {
                blc rounded = new blc ();
                if (this.CurrentContainer ().buem () != Color.Empty)
                {
                    rounded.akmy (new ime (blx.akpf (this.CurrentContainer ().buem ())));
                }
                if (style != null) {
                    rounded.akna (style);
                }
                RectangleF bounds = new RectangleF (x, y, width, height);
                oas outline = new oas ();
                // Each curve uses two points from its own side's radii. The right edge starts from
                // eslz/esma, the same fields that end the top edge, so when the sides share radii
                // the four segments meet into one outline.
                segment = this.curveBuilder.czlv (bounds, new PointF (top.bbps.eslx, top.bbps.esly), new PointF (top.bbps.eslz, top.bbps.esma));
                for (int index = 0; index < segment.eqml (); index++)
                {
                    outline.eqmf (segment [index]);
                }
                segment = this.curveBuilder.czlw (bounds, new PointF (right.bbps.eslz, right.bbps.esma), new PointF (right.bbps.esmb, right.bbps.esmc));
                for (int index = 0; index < segment.eqml (); index++)
                {
                    outline.eqmf (segment [index]);
                }
                segment = this.curveBuilder.czlx (bounds, new PointF (bottom.bbps.esmb, bottom.bbps.esmc), new PointF (bottom.bbps.esmd, bottom.bbps.esme));
                for (int index = 0; index < segment.eqml (); index++)
                {
                    outline.eqmf (segment [index]);
                }
                segment = this.curveBuilder.czly (bounds, new PointF (left.bbps.esmd, left.bbps.esme), new PointF (left.bbps.eslx, left.bbps.esly));
                for (int index = 0; index < segment.eqml (); index++)
                {
                    outline.eqmf (segment [index]);
                }
                outline.dpez (true);
                rounded.eqmf (outline);
                // The rounded outline is filled with the winding rule, while the plain rectangle
                // below uses alternate.
                rounded.akne (System.Drawing.Drawing2D.FillMode.Winding);
                this.CurrentContainer ().eqmf (rounded);
                return ;
            }
            blc path = new blc ();
            this.AttachToContainer (path);
            if (this.CurrentContainer ().buem () != Color.Empty)
            {
                path.akmy (new ime (blx.akpf (this.CurrentContainer ().buem ())));
            }
            if (style != null) {
                path.akna (style);
            }
            oas shape = new oas ();
            this.AttachToContainer (shape);
            shape.dpfg (new RectangleF (x, y, width, height));
            shape.dpez (true);
            path.eqmf (shape);
            path.akne (System.Drawing.Drawing2D.FillMode.Alternate);
            this.CurrentContainer ().eqmf (path);
        }
    }
    protected void OnPathData (double [] [] points, int [] types)
    {
    }
    /// <summary>
    /// Keeps the radii of the first side that has them, checked in the order top, right, bottom,
    /// left. If no side has radii, the previous value stays until DrawBorders clears it.
    /// </summary>
    protected override void SetBorderRadii (eob top, eob right, eob bottom, eob left)
    {
        if (top != null && top.bbps != null)
        {
            this.borderRadii = top.bbps;
            return ;
        }
        if (right != null && right.bbps != null)
        {
            this.borderRadii = right.bbps;
            return ;
        }
        if (bottom != null && bottom.bbps != null)
        {
            this.borderRadii = bottom.bbps;
            return ;
        }
        if (left != null && left.bbps != null)
        {
            this.borderRadii = left.bbps;
            return ;
        }
    }
    /// <summary>
    /// Wraps the points in a closed shape inside its own blc and attaches it to the path through
    /// aknb.
    /// </summary>
    private static void AddClipPolygon (blc path, System.Drawing.PointF [] points)
    {
        blc clip = new blc ();
        oas shape = new oas ();
        shape.dpfe (points);
        shape.dpez (true);
        clip.eqmf (shape);
        path.aknb (clip);
    }
    /// <summary>
    /// Draws the strokes that AddLineStroke held back while radii were set, one curve per side,
    /// each limited to that side's area by a polygon. It does nothing when no radii are set.
    /// </summary>
    protected override void DrawBorders (RectangleF bounds)
    {
        RectangleF outer = bounds;
        if (this.borderRadii != null)
        {
            // Each present side moves bounds inward by half its first stroke's width and moves
            // outer outward by the same amount. A top stroke 4 wide gives bounds.Y +2 and Height
            // −2, and outer.Y −2 and Height +2.
            if (this.borderStrokes [0] != null)
            {
                float half = this.borderStrokes [0] [0].bybw () / 2f;
                bounds.Y += half;
                bounds.Height -= half;
                outer.Y -= half;
                outer.Height += half;
            }
            if (this.borderStrokes [1] != null)
            {
                float half = this.borderStrokes [1] [0].bybw () / 2f;
                bounds.Width -= half;
                outer.Width += half;
            }
            if (this.borderStrokes [2] != null)
            {
                float half = this.borderStrokes [2] [0].bybw () / 2f;
                bounds.Height -= half;
                outer.Height += half;
            }
            if (this.borderStrokes [3] != null)
            {
                float half = this.borderStrokes [3] [0].bybw () / 2f;
                bounds.X += half;
                bounds.Width -= half;
                outer.X -= half;
                outer.Width += half;
            }
            // Both centres sit half the height in from their ends. Bounds (0, 0, 200, 40) give
            // (20, 20) and (180, 20), the inner corners of the top and bottom trapezoids and the
            // tips of the side triangles.
            PointF leftCenter = new PointF (bounds.X + bounds.Height / 2f, bounds.Y + bounds.Height / 2f);
            PointF rightCenter = new PointF (bounds.Right - bounds.Height / 2f, bounds.Y + bounds.Height / 2f);
            if (this.borderStrokes [0] != null)
            {
                // Only the first stroke of each side is used, as the pen of that side's path.
                blc top = new blc (this.borderStrokes [0] [0]);
                top.eqmf (this.curveBuilder.czlv (bounds, new PointF (this.borderRadii.eslx, this.borderRadii.esly), new PointF (this.borderRadii.eslz, this.borderRadii.esma)));
                PageRenderer.AddClipPolygon (top, new PointF [] { leftCenter, new PointF (outer.Left, outer.Top), new PointF (outer.Right, outer.Top), rightCenter });
                this.CurrentContainer ().eqmf (top);
            }
            if (this.borderStrokes [1] != null)
            {
                blc right = new blc (this.borderStrokes [1] [0]);
                right.eqmf (this.curveBuilder.czlw (bounds, new PointF (this.borderRadii.eslz, this.borderRadii.esma), new PointF (this.borderRadii.esmb, this.borderRadii.esmc)));
                PageRenderer.AddClipPolygon (right, new PointF [] { rightCenter, new PointF (outer.Right, outer.Top), new PointF (outer.Right, outer.Bottom) });
                this.CurrentContainer ().eqmf (right);
            }
            if (this.borderStrokes [2] != null)
            {
                blc bottom = new blc (this.borderStrokes [2] [0]);
                bottom.eqmf (this.curveBuilder.czlx (bounds, new PointF (this.borderRadii.esmb, this.borderRadii.esmc), new PointF (this.borderRadii.esmd, this.borderRadii.esme)));
                PageRenderer.AddClipPolygon (bottom, new PointF [] { rightCenter, new PointF (outer.Right, outer.Bottom), new PointF (outer.Left, outer.Bottom), leftCenter });
                this.CurrentContainer ().eqmf (bottom);
            }
            if (this.borderStrokes [3] != null)
            {
                blc left = new blc (this.borderStrokes [3] [0]);
                left.eqmf (this.curveBuilder.czly (bounds, new PointF (this.borderRadii.esmd, this.borderRadii.esme), new PointF (this.borderRadii.eslx, this.borderRadii.esly)));
                PageRenderer.AddClipPolygon (left, new PointF [] { leftCenter, new PointF (outer.Left, outer.Bottom), new PointF (outer.Left, outer.Top) });
                this.CurrentContainer ().eqmf (left);
            }
            // Both fields are reset after drawing, so the next border starts with no held strokes
            // and no radii.
            this.borderStrokes = new ime [4] [];
            this.borderRadii = null;
        }
    }
    /// <summary>
    /// Builds the side's strokes. Without radii, CreateLineStrokes draws the line itself. With
    /// radii set, the strokes are kept in borderStrokes for DrawBorders, and the path
    /// CreateLineStrokes adds for a single-pen style stays empty.
    /// </summary>
    protected override void AddLineStroke (float left, float top, float right, float bottom, bool horizontal, bool lighter, int style, System.Drawing.Color color, int side)
    {
        ime [] strokes = this.CreateLineStrokes (new RectangleF (left, top, right - left, bottom - top), horizontal, lighter, style, color);
        if (this.borderRadii != null)
        {
            this.borderStrokes [side] = strokes;
        }
    }
    /// <summary>
    /// Maps a round line cap to a round dash cap and every other cap to a flat one.
    /// </summary>
    internal static System.Drawing.Drawing2D.DashCap ToDashCap (System.Drawing.Drawing2D.LineCap cap)
    {
        if (cap == System.Drawing.Drawing2D.LineCap.Round)
        {
            return System.Drawing.Drawing2D.DashCap.Round;
        }
        return System.Drawing.Drawing2D.DashCap.Flat;
    }
    private void AddLineSegment (blc path, ime pen, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        path.akmy (pen);
        oas shape = new oas ();
        this.AttachToContainer (shape);
        shape.dpff (start, end);
        path.eqmf (shape);
    }
    /// <summary>
    /// The same cap value is passed to both bybz and bycb. A dash pattern and its matching dash cap
    /// are set only when a pattern is given.
    /// </summary>
    private static ime CreatePen (System.Drawing.Color color, float width, System.Drawing.Drawing2D.LineCap cap, System.Drawing.Drawing2D.LineJoin join, float miterLimit, float [] dashPattern)
    {
        ime pen = new ime (blx.akpf (color));
        pen.bybx (width);
        pen.bybz (cap);
        pen.bycb (cap);
        pen.bycd (join);
        pen.bych (miterLimit);
        if (dashPattern != null)
        {
            pen.bycp (dashPattern);
            pen.bycl (PageRenderer.ToDashCap (cap));
        }
        return pen;
    }
    /// <summary>
    /// Builds the pens for one border side, or for a line, in the given style, and draws them into
    /// a new path on the current container unless borderRadii holds them back. A negative width or
    /// height returns an empty array before any path is created.
    /// </summary>
    public ime [] CreateLineStrokes (System.Drawing.RectangleF bounds, bool horizontal, bool lighter, int style, System.Drawing.Color color)
    {
        blc path;
        ime [] strokes;
        float width;
        float height;
        float left = bounds.X;
        float top = bounds.Y;
        float right = left + bounds.Width;
        float bottom = top + bounds.Height;
        width = bounds.Width;
        height = bounds.Height;
        strokes = new ime [0];
        if (width < 0 || height < 0)
        {
            return strokes;
        }
        path = new blc ();
        this.AttachToContainer (path);
        switch ((mw) style)
        {
            case mw.FO_SCALING_VALUE_CITATION:
            case mw.PR_FONT_FAMILY:
            {
                // The shade is 0.4 when style is 101 and −0.4 otherwise. lighter flips its sign,
                // and the colour is adjusted once through byr.anlg.
                float shade = style == 101 ? 0.4f : -0.4f;
                if (horizontal)
                {
                    color = byr.anlg (color, (lighter ? 1 : -1) * shade);
                    // One pen as thick as the box runs through its middle. For top 10 and height
                    // 4, the line lies at y = 12.
                    float y = top + height / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, height, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (left, y), new System.Drawing.PointF (right, y));
                    }
                }
                else
                {
                    color = byr.anlg (color, (lighter ? 1 : -1) * shade);
                    float x = left + width / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, width, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (x, top), new System.Drawing.PointF (x, bottom));
                    }
                }
            }
            break;
            case mw.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR:
            {
                if (horizontal)
                {
                    float y = top + height / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, height, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineJoin.Miter, 10, new float [] {3, 2})
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (left, y), new System.Drawing.PointF (right, y));
                    }
                }
                else
                {
                    float x = left + width / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, width, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineJoin.Miter, 10, new float [] {3, 2})
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (x, top), new System.Drawing.PointF (x, bottom));
                    }
                }
            }
            break;
            case mw.FO_INLINE_CONTAINER:
            {
                if (horizontal)
                {
                    float y = top + height / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, height, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineJoin.Miter, 10, new float [] {0, 2})
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (left, y), new System.Drawing.PointF (right, y));
                    }
                }
                else
                {
                    float x = left + width / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, width, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineJoin.Miter, 10, new float [] {0, 2})
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (x, top), new System.Drawing.PointF (x, bottom));
                    }
                }
            }
            break;
            case mw.FO_INSTREAM_FOREIGN_OBJECT:
            {
                if (horizontal)
                {
                    // Two lines, each a third of the thickness, with a third left between them.
                    // For height 9, they are 3 wide at top + 1.5 and top + 7.5. They are drawn
                    // even when borderRadii is set, and the returned array stays empty.
                    float lineWidth = height / 3;
                    float firstY = top + lineWidth / 2;
                    float secondY = firstY + lineWidth + lineWidth;
                    ime [] pens = new ime []
                    {
                    PageRenderer.CreatePen (color, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (left, firstY), new System.Drawing.PointF (right, firstY));
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (left, secondY), new System.Drawing.PointF (right, secondY));
                }
                else
                {
                    float lineWidth = width / 3;
                    float firstX = left + lineWidth / 2;
                    float secondX = firstX + lineWidth + lineWidth;
                    ime [] pens = new ime []
                    {
                    PageRenderer.CreatePen (color, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (firstX, top), new System.Drawing.PointF (firstX, bottom));
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (secondX, top), new System.Drawing.PointF (secondX, bottom));
                }
            }
            break;
            case mw.FO_PAGE_SEQUENCE_WRAPPER:
            case mw.PR_HYPHENATION_LADDER_COUNT:
            {
                // The shade is 0.4 when style is 55 and −0.4 otherwise. The first line uses −shade
                // and the third uses +shade, with the original colour in the middle.
                float shade = style == 55 ? 0.4f : -0.4f;
                if (horizontal)
                {
                    System.Drawing.Color darker = byr.anlg (color, -shade);
                    System.Drawing.Color brighter = byr.anlg (color, shade);
                    float lineWidth = height / 3;
                    // Three adjacent bands fill the thickness. For height 9, they are centred at
                    // top + 1.5, 4.5 and 7.5. As in the two-line case, they are always drawn, and
                    // the returned array stays empty.
                    float y = top + lineWidth / 2;
                    ime [] pens = new ime []
                    {
                    PageRenderer.CreatePen (darker, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null), PageRenderer.CreatePen (color, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null), PageRenderer.CreatePen (brighter, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (left, y), new System.Drawing.PointF (right, y));
                    this.AddLineSegment (path, pens [1], new System.Drawing.PointF (left, y + lineWidth), new System.Drawing.PointF (right, y + lineWidth));
                    this.AddLineSegment (path, pens [2], new System.Drawing.PointF (left, y + lineWidth + lineWidth), new System.Drawing.PointF (right, y + lineWidth + lineWidth));
                }
                else
                {
                    System.Drawing.Color darker = byr.anlg (color, -shade);
                    System.Drawing.Color brighter = byr.anlg (color, shade);
                    float lineWidth = width / 3;
                    float x = left + lineWidth / 2;
                    ime [] pens = new ime []
                    {
                    PageRenderer.CreatePen (darker, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null), PageRenderer.CreatePen (color, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null), PageRenderer.CreatePen (brighter, lineWidth, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    this.AddLineSegment (path, pens [0], new System.Drawing.PointF (x, top), new System.Drawing.PointF (x, bottom));
                    this.AddLineSegment (path, pens [1], new System.Drawing.PointF (x + lineWidth, top), new System.Drawing.PointF (x + lineWidth, bottom));
                    this.AddLineSegment (path, pens [2], new System.Drawing.PointF (x + lineWidth + lineWidth, top), new System.Drawing.PointF (x + lineWidth + lineWidth, bottom));
                }
            }
            break;
            // This style draws nothing and returns an empty array. An empty path is still added
            // below.
            case mw.FO_REGION_BEFORE:
            break;
            default:
            {
                if (horizontal)
                {
                    float y = top + height / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, height, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (left, y), new System.Drawing.PointF (right, y));
                    }
                }
                else
                {
                    float x = left + width / 2;
                    strokes = new ime []
                    {
                    PageRenderer.CreatePen (color, width, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null)
                    };
                    if (this.borderRadii == null)
                    {
                        this.AddLineSegment (path, strokes [0], new System.Drawing.PointF (x, top), new System.Drawing.PointF (x, bottom));
                    }
                }
            }
            break;
        }
        // Reached by every case that did not return early, so one path per call is added, even
        // when it is empty.
        this.CurrentContainer ().eqmf (path);
        return strokes;
    }
    /// <summary>
    /// Draws a text run. Whether or not the run is drawn, originX ends at the run start plus exwb.
    /// From 5000 with exwb 12000, it becomes 17000, so hidden runs still use their space.
    /// </summary>
    protected override void RenderTextRun (vpx run)
    {
        int x;
        int y;
        lqj fontInfo;
        krg transform;
        RectangleF bounds;
        int startX = this.originX;
        if (PageRenderer.IsVisibleElement (run))
        {
            this.__n74445cc79e629296a9a004a6 (run);
            // x and y stay in thousandths until the translation divides them by 1000.
            x = this.originX + run.exwl ();
            y = this.metrics.dsqs () + run.bhxn () + run.bgls ();
            fontInfo = this.eing (run);
            // The glyphs are laid out inside a temporary container that is closed again before the
            // font call.
            this.BeginContainer ();
            transform = new krg ();
            transform.cwby (x / 1000f, y / 1000f);
            this.LayoutTextRun (run, transform, fontInfo);
            this.EndContainer ();
            // The font is looked up in the target's table by fontInfo.dbkd, so BindRenderTarget
            // must have been called first.
            ufl font = this.renderTarget.eewy () [fontInfo.dbkd ()];
            int fontSize = run.exxb (ttt.etbs);
            this.emvk (font, fontSize, run, y, x);
            bounds = new RectangleF (this.originX / 1000f, this.metrics.dsqs () / 1000f, run.exvz () / 1000f, run.__n18abe8779386321acd85ce8a () / 1000f);
            bounds = this.TransformBounds (bounds);
            this.RegisterLinks (run, bounds);
        }
        this.originX = startX + run.exwb ();
    }
    /// <summary>
    /// Walks up the exws chain to the nearest element with a nonzero exwr. The run is visible
    /// unless that value is 57, and an element with no such value anywhere above it counts as
    /// visible.
    /// </summary>
    private static bool IsVisibleElement (una element)
    {
        while (true)
        {
            if (element.exwr () != 0)
            {
                return element.exwr () != 57;
            }
            element = element.exws ();
            if (element == null)
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Does not add the element to any container. It raises the top section's counter and stamps
    /// the element with the innermost non-empty section name. With no open section, nothing
    /// happens. The raised counter is what stops EndSection from adding that section to the
    /// container.
    /// </summary>
    protected void AttachToContainer (lbs element)
    {
        if (this.sectionStack.Count > 0)
        {
            spg section = this.sectionStack.Peek ();
            if (section != null)
            {
                section.emam ((int) section.emal () + 1);
                if (this.nameStack.Count > 0)
                {
                    element.cxyw (this.nameStack.Peek ());
                }
            }
        }
    }
    /// <summary>
    /// The glyph gets the same colour for both brushes, its text size measured by font.cyqp, and
    /// the given transform. It is added to the current container and counted in the open section.
    /// </summary>
    protected virtual void AddTextGlyph (lga font, System.Drawing.Color color, System.Drawing.PointF position, string text, krg transform)
    {
        wad glyph = new wad (font, blx.akpf (color), blx.akpf (color), position, text, font.cyqp (text), 0);
        glyph.ffuw (transform);
        this.CurrentContainer ().eqmf (glyph);
        this.AttachToContainer (glyph);
    }
    /// <summary>
    /// Places the run's words and spaces left to right, keeping the running x offset in a decimal
    /// so many small advances add up without float drift. Any item that is neither a word nor a
    /// space throws InvalidOperationException.
    /// </summary>
    public void LayoutTextRun (vpx run, krg transform, lqj fontInfo)
    {
        System.Drawing.Color color = (System.Drawing.Color) run.exwy (ttt.etbt);
        lga font = fontInfo.dbjx ();
        decimal offset = 0m;
        doe < fou > iterator = new ijg < fou > (run.__n2852f9764215667003d992bc ());
        while (iterator.__n6ff4a03c02e12f12f9d85d32 ())
        {
            fou item = iterator.__nd37dc1e05eef1c0ade1d0ccc ();
            if (item is mra)
            {
                mra word = (mra) item;
                string text = word.dhie ();
                int [] kerning = word.dhif ();
                float extraWidth = 0;
                if (kerning != null || run.bglp () != 0 || run.bgln () != 0)
                {
                    PageRenderer.ComputeAdvances (text, fontInfo, run, kerning);
                }
                // When dbkg returns 131, each character is drawn on its own, and lowercase letters
                // are drawn as uppercase shrunk horizontally by lowerWidth/upperWidth and
                // vertically by xHeight/capHeight.
                if (fontInfo.dbkg () == 131)
                {
                    float capHeight = font.cypu ().ddht (font.cypu ().ddhk (), font.cyqb ());
                    float xHeight = font.cypu ().ddht (font.cypu ().ddhm (), font.cyqb ());
                    double position = (double) offset;
                    for (int index = 0; index < text.Length; index++)
                    {
                        char glyph = text [index];
                        float glyphWidth = fontInfo.dbko (glyph);
                        if (char.IsLower (glyph))
                        {
                            glyph = char.ToUpper (glyph);
                            float upperWidth = fontInfo.dbko (glyph);
                            krg glyphTransform = transform.cwck ();
                            glyphTransform.cwbx (glyphWidth / upperWidth, xHeight / capHeight);
                            // The position is divided by the glyph's x scale so it lands where it
                            // should after scaling. Width 400, upper width 500 and position 2.0
                            // give 2.5, which the 0.8 scale brings back to 2.0. The value is
                            // truncated to three decimals.
                            double scaledPosition = upperWidth / glyphWidth;
                            scaledPosition *= position * 1000d;
                            scaledPosition = (int) scaledPosition;
                            scaledPosition /= 1000d;
                            this.AddTextGlyph (font, color, new System.Drawing.PointF ((float) scaledPosition, 0), new string (glyph, 1), glyphTransform);
                        }
                        else
                        {
                            this.AddTextGlyph (font, color, new System.Drawing.PointF ((float) position, 0), new string (glyph, 1), transform);
                        }
                        // The advance uses the lowercase glyph's width, not the uppercase one
                        // drawn.
                        position += glyphWidth / 1000f;
                    }
                }
                else if (run.bglp () != 0)
                {
                    double position = (double) offset;
                    // With letter spacing, each character is placed separately and followed by its
                    // width plus bglp, both in thousandths. The extra width covers every
                    // character: bglp 100 and two characters add 0.2.
                    extraWidth += run.bglp () * text.Length / 1000f;
                    for (int index = 0; index < text.Length; index++)
                    {
                        char glyph = text [index];
                        float glyphWidth = fontInfo.dbko (glyph);
                        this.AddTextGlyph (font, color, new System.Drawing.PointF ((float) position, 0), new string (glyph, 1), transform);
                        position += (glyphWidth + run.bglp ()) / 1000f;
                    }
                }
                else
                {
                    // With no special spacing, the whole word is one glyph at the current offset.
                    this.AddTextGlyph (font, color, new System.Drawing.PointF ((float) offset, 0), text, transform);
                }
                // The word's advance is its measured width plus extra spacing, truncated to three
                // decimals, so 12.34567 becomes 12.345.
                float runWidth = font.cyqp (text).Width + extraWidth;
                runWidth *= 1000f;
                runWidth = (int) runWidth;
                runWidth /= 1000f;
                offset += (decimal) runWidth;
            }
            else if (item is xfd)
            {
                xfd space = (xfd) item;
                string spaceText = space.fqts ();
                char spaceChar = spaceText [0];
                // A space advances by the width of its first character, plus bgln + bglp when fqtt
                // is true. Width 250 with bgln 100 and bglp 20 gives 0.37.
                int spacing = space.fqtt () ? run.bgln () + run.bglp () : 0;
                offset += (decimal) ((fontInfo.dbko (spaceChar) + spacing) / 1000f);
            }
            else
            {
                throw new System.InvalidOperationException (StringTable.xlq (-320222241) + item);
            }
        }
    }
    /// <summary>
    /// Returns one advance per character in thousandths: the mapped glyph width, the kerning at the
    /// next index, letter spacing for every character except the last, and word spacing where
    /// hnl.bsop accepts the mapped character.
    /// </summary>
    private static int [] ComputeAdvances (string text, lqj fontInfo, vpx run, int [] kerning)
    {
        int length = text.Length;
        int [] advances = new int [length];
        for (int index = 0; index < length; index++)
        {
            char ch = text [index];
            char mapped = fontInfo.dbkm (ch);
            int wordSpacing;
            if (hnl.bsop (mapped))
            {
                wordSpacing = run.bgln ();
            }
            else
            {
                wordSpacing = 0;
            }
            int glyphWidth = fontInfo.dbkl (mapped);
            // The kerning at index + 1 applies to the gap after this character. For "ab" with
            // widths 500 and 600, kerning [0, −20] and letter spacing 10, the advances are 490 and
            // 600.
            int kern = kerning != null && index < length - 1 ? kerning [index + 1] : 0;
            int letterSpacing = index < length - 1 ? run.bglp () : 0;
            advances [index] = glyphWidth + kern + letterSpacing + wordSpacing;
        }
        return advances;
    }
    /// <summary>
    /// Draws a rule as one horizontal line, square-capped and as thick as the rule, then lets the
    /// base class finish with it.
    /// </summary>
    protected override void DrawLine (vsg rule)
    {
        this.__n74445cc79e629296a9a004a6 (rule);
        float thickness = rule.feco () / 1000f;
        float y;
        blc path;
        float startX = (this.originX + rule.exwl ()) / 1000f;
        // The line is centred on the rule's thickness. dsqs 10000, bhxn 2000 and feco 1000 give y
        // = 12.5.
        y = (this.metrics.dsqs () + rule.bhxn () + rule.feco () / 2f) / 1000f;
        float endX = (this.originX + rule.exwl () + rule.exvz ()) / 1000f;
        System.Drawing.Color color = (System.Drawing.Color) rule.exwy (ttt.etbt);
        System.Drawing.PointF start = new System.Drawing.PointF (startX, y);
        System.Drawing.PointF end = new System.Drawing.PointF (endX, y);
        path = new blc ();
        ime pen = PageRenderer.CreatePen (color, thickness, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10, null);
        this.AddLineSegment (path, pen, start, end);
        this.CurrentContainer ().eqmf (path);
        base.__n6a87494e5aaa45c9103b6a4f (rule);
    }
    /// <summary>
    /// The link area is computed in units and mapped through the open containers, while the raw
    /// bounds in thousandths go to the drawing call. A section is opened only for a named image,
    /// and the finally block closes it under the same test.
    /// </summary>
    public override void adxn (bix image, RectangleF bounds)
    {
        RectangleF area = this.TransformBounds (new RectangleF ((this.originX + bounds.X) / 1000f, (this.metrics.dsqs () + bounds.Y) / 1000f, bounds.Width / 1000f, bounds.Height / 1000f));
        string name = this.GetNameAttribute (image);
        if (name.Length > 0)
        {
            this.BeginSection (name, area);
        }
        try
        {
            string uri = image.ajwd ();
            this.__ne73774ddc120d6391effe8b7 (uri, bounds, false, 0);
            this.RegisterLinks (image, area);
        }
        finally
        {
            if (name.Length > 0)
            {
                this.EndSection ();
            }
        }
    }
    /// <summary>
    /// Draws an external file, either as a vector graphic when the normalised uri ends with the
    /// string table suffix, or as a raster image.
    /// </summary>
    protected override void DrawEmbeddedFile (string uri, System.Drawing.RectangleF bounds, System.Collections.Generic.IDictionary <string, string> attributes, bool track, float resolution)
    {
        uri = vwq.ffek (uri);
        bool isVector = uri.EndsWith (StringTable.xlq (-319895073));
        lqg context = this.GetDocument ().davf ();
        if (isVector)
        {
            cjn converter = this.GetDocument ().datz ().cxvs ();
            // Without a converter the vector file is skipped silently.
            if (converter == null)
            {
                return ;
            }
            string content = converter.apox (uri, context);
            ozf reader = new ozf (this.GetDocument ().dauy ().__ne88a26f08f741e3b72fd6c6b ());
            // The vector bounds are offset by the current position while still in thousandths, and
            // the reader receives them together with the resolution.
            bounds.X += this.originX;
            bounds.Y += this.metrics.dsqs ();
            jrz graphic = reader.dttk (content, bounds, resolution);
            this.CurrentContainer ().eqmf (graphic);
            this.AttachToContainer (graphic);
            return ;
        }
        lvj images = this.GetDocument ().datz ().cxvr ();
        try
        {
            fyi source = images.dcng (uri, context);
            // A file the image source cannot resolve is skipped without drawing anything.
            if (source == null)
            {
                return ;
            }
            System.Drawing.Image picture = images.dcnh (source, context);
            using (MemoryStream buffer = new MemoryStream ())
            {
                // The picture is re-encoded in its own raw format, and those bytes become the
                // image element's data.
                picture.Save (buffer, picture.RawFormat);
                this.BeginContainer ();
                // A negative top is shifted by overflowOffset only when that offset is nonzero.
                if (this.overflowOffset != 0 && bounds.Y < 0)
                {
                    bounds.Y += this.overflowOffset;
                }
                sry imageElement = new sry (new System.Drawing.PointF ((this.originX + bounds.X) / 1000f, (this.metrics.dsqs () + bounds.Y) / 1000f), new System.Drawing.SizeF (bounds.Width / 1000f, bounds.Height / 1000f), buffer.ToArray ());
                // Tracked images are flagged in elementFlags, which FinishOutput passes to the
                // fitter.
                if (track)
                {
                    this.elementFlags.Add (imageElement, true);
                }
                jrz group = new jrz ();
                group.eqmf (imageElement);
                this.CurrentContainer ().eqmf (group);
                this.AttachToContainer (imageElement);
                this.EndContainer ();
            }
        }
        catch (IOException)
        {
        }
    }
    protected override wib CreateRegion (int left, int top, int width, int height, System.Collections.Generic.Dictionary <hwg, string> names)
    {
        wib region = base.CreateRegion (left, top, width, height, names);
        return region;
    }
    protected override void OnStartBody ()
    {
    }
    protected override void OnEndBody ()
    {
    }
    public void SetUseCaching (bool value)
    {
        this.useCaching = value;
    }
    /// <summary>
    /// Copies a prepared group's children into a new container, translated to the current position
    /// and given the current style, and adds it under the current container. The container is not
    /// pushed, so later drawing does not go into it, and currentStyle is not reset here.
    /// </summary>
    public override void DrawGroup (wrw group, System.Drawing.RectangleF bounds)
    {
        this.__nb2135682756474ca70667b64 ();
        gaw content = group.fjll as gaw;
        if (content == null)
        {
            return ;
        }
        int x = this.originX;
        int y = this.metrics.dsqs ();
        krg transform = new krg ();
        transform.cwby (x / 1000f, y / 1000f);
        htt container = new htt ();
        container.ceqb (transform);
        container.bueh (this.currentStyle);
        for (int index = 0; index < content.blcd.eqml (); index++)
        {
            container.eqmf (content.blcd [index]);
        }
        this.CurrentContainer ().eqmf (container);
    }
    /// <summary>
    /// Maps a rectangle through the matrices of the current container and all its ancestors. Unlike
    /// GetAbsoluteTransform, it adds no page offset.
    /// </summary>
    protected System.Drawing.RectangleF TransformBounds (System.Drawing.RectangleF bounds)
    {
        jrz container = this.CurrentContainer ();
        System.Collections.Generic.List<krg> transforms = new System.Collections.Generic.List<krg>();
        do
        {
            if (container.__na27215ed361d5c3148a3238c () != null)
            {
                transforms.Add (container.__na27215ed361d5c3148a3238c ());
            }
            container = container.cxyx () as jrz;
        }
        while (container != null);
        krg combined = new krg ();
        // After reversing, the root's matrix is composed first. With a root translated by (0, 0)
        // and a child by (10, 5), bounds (1, 1, 2, 2) become (11, 6, 2, 2).
        transforms.Reverse ();
        foreach (krg transform in transforms)
        {
            combined.cwbz (transform);
        }
        return combined.cwbw (bounds);
    }
    /// <summary>
    /// Queues a link region for the next BeginPage. A region is queued only when an external link
    /// with a non-empty target is found. That link is passed through resourceMapper.bhvs and given
    /// the element's etct action before being paired with the bounds.
    /// </summary>
    protected void RegisterLinks (una element, System.Drawing.RectangleF bounds)
    {
        lwy link = null;
        bool hasLink = false;
        ttt.ttx internalLink = (ttt.ttx) element.exwy (ttt.etbp);
        if (internalLink != null)
        {
            hasLink = true;
        }
        if (!hasLink)
        {
            ttt.ttv externalLink = (ttt.ttv) element.exwy (ttt.etbq);
            if (externalLink != null)
            {
                string target = externalLink.etfo ();
                if (!string.IsNullOrEmpty (target))
                {
                    hasLink = true;
                    link = new whp (target, externalLink.etfp ());
                    link = this.resourceMapper.bhvs (link);
                }
            }
        }
        if (hasLink && link != null)
        {
            wlt action = (wlt) element.exwy (ttt.etct);
            link.dcyq (action);
            eqq region = new eqq (link, bounds);
            this.pendingRegions.Add (region);
        }
    }
    /// <summary>
    /// Opens a temporary container so whatever base.BeginElement draws is grouped, and computes the
    /// link area before the base call, using the bhxn offset.
    /// </summary>
    protected override void BeginElement (bfn element)
    {
        this.BeginContainer ();
        RectangleF bounds = new RectangleF (this.originX / 1000f, this.metrics.dsqs () / 1000f + element.bhxn () / 1000f, element.exvz () / 1000f, element.__n18abe8779386321acd85ce8a () / 1000f);
        bounds = this.TransformBounds (bounds);
        base.BeginElement (element);
        this.RegisterLinks (element, bounds);
        this.EndContainer ();
    }
    internal sealed partial class LayerNode
    {
        /// <summary>
        /// depth holds the node's original position among the page's children. DepthComparer uses
        /// it as the tie-breaker, so equal layers keep their order.
        /// </summary>
        internal LayerNode (lbs element, int depth)
        {
            this.children = new List<PageRenderer.LayerNode>();
            this.element = element;
            this.depth = depth;
        }
        public List<PageRenderer.LayerNode> GetChildren ()
        {
            return this.children;
        }
        public void SetChildren (List<PageRenderer.LayerNode> value)
        {
            this.children = value;
        }
        public int GetDepth ()
        {
            return this.depth;
        }
        public lbs GetElement ()
        {
            return this.element;
        }
    }
    private sealed class OverlapComparer : IComparer<eqq>
    {
        /// <summary>
        /// Returns 1 when the first rectangle lies inside the second, −1 when the second lies
        /// inside the first, and 0 for disjoint or partly overlapping rectangles. Identical
        /// rectangles count as the first inside the second.
        /// </summary>
        public int Compare (eqq first, eqq second)
        {
            System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect (first.bceq (), second.bceq ());
            if (overlap.IsEmpty)
            {
                return 0;
            }
            if (overlap == first.bceq ())
            {
                return 1;
            }
            if (overlap == second.bceq ())
            {
                return -1;
            }
            return 0;
        }
    }
    private sealed class OverlapSorter
    {
        /// <summary>
        /// A pairwise pass that swaps a region behind any later region enclosing it. [A, B] with A
        /// inside B becomes [B, A]. Identical rectangles are also swapped.
        /// </summary>
        internal static void SortByContainment (List < eqq > regions)
        {
            for (int outer = 0; outer < regions.Count; outer++)
            {
                for (int inner = outer + 1; inner < regions.Count; inner++)
                {
                    System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect (regions [outer].bceq (), regions [inner].bceq ());
                    if (overlap == regions [outer].bceq ())
                    {
                        eqq swap = regions [outer];
                        regions [outer] = regions [inner];
                        regions [inner] = swap;
                    }
                }
            }
        }
    }
    internal sealed partial class RenderTreeBuilder : FieldContainerBase
    {
        /// <summary>
        /// Rebuilds a page while walking its groups. EnterGroup builds a node reflecting every open
        /// group's clip and transform, content callbacks append to the newest node, and leaving the
        /// outermost group moves the queued nodes into result.
        /// </summary>
        public RenderTreeBuilder ()
        {
            this.openGroups = new Stack < jrz > ();
            this.openNodes = new Stack < object > ();
            this.pendingNodes = new Queue < htt > ();
            this.nodeOrder = new Dictionary<htt, int>();
        }
        public exs GetResult ()
        {
            return this.result;
        }
        private thi CurrentNode ()
        {
            return (thi) this.openNodes.Peek ();
        }
        /// <summary>
        /// Must run before any group is entered, since the exit handler adds to result.
        /// </summary>
        public override void Start (exs page)
        {
            this.result = new exs (page.bdua (), page.bdub ());
        }
        /// <summary>
        /// Builds the node for the group just entered. It walks the open groups from outermost to
        /// innermost, nests a container for each group that has a value from
        /// __n06b395aefb04938a77071e77, and folds the matrices of the other groups into one pending
        /// transform.
        /// </summary>
        private htt BuildNode ()
        {
            htt node;
            krg pending = new krg ();
            wcy style = wpd.fivf;
            htt layered = null;
            int order = 0;
            node = null;
            // Stack.ToArray lists the innermost group first, so index 0 is the group just pushed
            // and the loop runs from the outermost inward.
            jrz [] groups = this.openGroups.ToArray ();
            akf clip = null;
            for
            (
                int index = groups.Length - 1;
                index >= 0;
                index--
            )
            {
                htt container = groups [index] as htt;
                // The innermost group that has a ceqd value overrides the outer ones, because it
                // is met last.
                if (container != null && container.ceqd () != null)
                {
                    clip = container.ceqd ();
                }
                // layered ends up as the innermost enclosing container, other than the new one,
                // whose style value is not 9. Its number is read below.
                if (index != 0 && container != null && container.bueg ().__n8109c2df24c9b25b1d1dfe43 () != 9)
                {
                    layered = container;
                }
                if (index == 0)
                {
                    if (container != null)
                    {
                        // A container whose style value is not 9 is numbered once, on entry. That
                        // guarantees any enclosing container picked as layered already has an
                        // entry in nodeOrder.
                        if (container.bueg ().__n8109c2df24c9b25b1d1dfe43 () != 9 && !this.nodeOrder.ContainsKey (container))
                        {
                            this.nodeCounter++;
                            this.nodeOrder [container] = this.nodeCounter;
                        }
                        style = container.bueg ();
                    }
                    if (layered != null)
                    {
                        order = this.nodeOrder [layered];
                    }
                }
                jrz group = groups [index];
                if (group.__n06b395aefb04938a77071e77 () != null)
                {
                    htt clipped = new htt ();
                    if (group.__n06b395aefb04938a77071e77 () != null)
                    {
                        clipped.ceqc (group.__n06b395aefb04938a77071e77 ().aknp ());
                    }
                    if (group.__na27215ed361d5c3148a3238c () != null)
                    {
                        clipped.ceqb (group.__na27215ed361d5c3148a3238c ().cwck ());
                    }
                    // When the outer groups left transforms pending, a wrapper carrying them is
                    // placed above the clipped container, and pending starts over.
                    if (!pending.cwbq ())
                    {
                        htt wrapper = new htt ();
                        wrapper.ceqb (pending);
                        pending = new krg ();
                        wrapper.eqmf (clipped);
                        if (node != null)
                        {
                            node.eqmf (wrapper);
                        }
                    }
                    else
                    {
                        if (node != null)
                        {
                            node.eqmf (clipped);
                        }
                    }
                    node = clipped;
                    // A group handled here skips the matrix step below, because the clipped
                    // container already has a copy of its matrix.
                    continue;
                }
                if (group.__na27215ed361d5c3148a3238c () != null)
                {
                    // Prepending puts the inner group's matrix ahead of the outer ones gathered so
                    // far.
                    pending.cwbz (group.__na27215ed361d5c3148a3238c ().cwck (), MatrixOrder.Prepend);
                }
            }
            if (node == null)
            {
                node = new htt ();
                node.ceqb (pending);
            }
            else if (!pending.cwbq ())
            {
                htt inner = new htt ();
                inner.ceqb (pending);
                node.eqmf (inner);
                node = inner;
            }
            node.bueh (style);
            node.buej (order);
            if (clip != null)
            {
                node.ceqe (clip);
            }
            return node;
        }
        /// <summary>
        /// The node is pushed as the target for content. When it sits inside a chain of wrappers,
        /// the chain's root takes its style and order and is queued instead, so the whole chain
        /// reaches result.
        /// </summary>
        public override void EnterGroup (jrz group)
        {
            this.openGroups.Push (group);
            htt node = this.BuildNode ();
            this.openNodes.Push (node);
            if (node.cxyx () != null)
            {
                wcy style = node.bueg ();
                int order = node.buei ();
                node = this.FindRoot (node.cxyx ());
                node.bueh (style);
                node.buej (order);
            }
            this.pendingNodes.Enqueue (node);
        }
        private htt FindRoot (lbs element)
        {
            if (element.cxyx () == null)
            {
                return (htt) element;
            }
            return this.FindRoot (element.cxyx ());
        }
        /// <summary>
        /// Only when the outermost group closes is the queue flushed into result, in the order
        /// groups were entered. Nodes with no children and the default style wpd.fivf are dropped.
        /// </summary>
        public override void __nbec421cb39f542a98fa2f5e6 (jrz group)
        {
            this.openGroups.Pop ();
            this.openNodes.Pop ();
            if (this.openGroups.Count == 0)
            {
                while (this.pendingNodes.Count != 0)
                {
                    htt node = this.pendingNodes.Dequeue ();
                    if (node.eqml () > 0 || !node.bueg ().Equals (wpd.fivf))
                    {
                        this.result.eqmf (node);
                    }
                }
            }
        }
        public override void AddText (wad text)
        {
            this.CurrentNode ().eqmf (text);
        }
        public override void AddPath (blc path)
        {
            this.CurrentNode ().eqmf (path);
        }
        public override void AddImage (sry image)
        {
            this.CurrentNode ().eqmf (image);
        }
        public override void __nefd01c081a6f2966e897bbf4 (sgm element)
        {
            this.CurrentNode ().eqmf (element);
        }
        public override void AddLine (qpq line)
        {
            this.CurrentNode ().eqmf (line);
        }
        public override void AddRule (pss rule)
        {
            this.CurrentNode ().eqmf (rule);
        }
        public override void AddBox (oqt box)
        {
            this.CurrentNode ().eqmf (box);
        }
        public override void AddLink (txq link)
        {
            this.CurrentNode ().eqmf (link);
        }
        public override void AddSpan (oej span)
        {
            this.CurrentNode ().eqmf (span);
        }
        public override void AddFrame (qbx frame)
        {
            this.CurrentNode ().eqmf (frame);
        }
        public override bool __ne73774ddc120d6391effe8b7 (spg section)
        {
            this.CurrentNode ().eqmf (section);
            return true;
        }
    }
    internal sealed class DepthComparer : IComparer<PageRenderer.LayerNode>
    {
        /// <summary>
        /// Orders two nodes by their style's layer value when both are containers, and otherwise by
        /// original position. Equal values fall back to position. A node with value 1 at position 3
        /// sorts before one with value 2 at position 0.
        /// </summary>
        public int Compare (PageRenderer.LayerNode first, PageRenderer.LayerNode second)
        {
            htt firstContainer = first.GetElement () as htt;
            htt secondContainer = second.GetElement () as htt;
            int firstOrder = firstContainer != null && secondContainer != null ? (int) firstContainer.bueg ().__n57ba1fc7cdcf8aa5e6a0ecb1 () : first.GetDepth ();
            int secondOrder = firstContainer != null && secondContainer != null ? (int) secondContainer.bueg ().__n57ba1fc7cdcf8aa5e6a0ecb1 () : second.GetDepth ();
            if (firstOrder == secondOrder)
            {
                firstOrder = first.GetDepth ();
                secondOrder = second.GetDepth ();
            }
            return firstOrder.CompareTo (secondOrder);
        }
    }
}
#pragma warning restore 0108
