internal partial class SceneBuilder : DocumentRenderer5 {
    protected int depthLevel;
    protected int saveCount;
    /// <summary>
    /// Incremented once per page in RemovePage and reset by ClearItems. Save throws while it is
    /// still zero, so at least one page must have been started before saving.
    /// </summary>
    private int elementCount;
    /// <summary>
    /// Read from the document's feature flags under StateKey in the constructor, and can be
    /// overwritten through SetHasLinks. It stays false when the key is absent.
    /// </summary>
    protected bool hasDestination;
    /// <summary>
    /// Set by Save after all post-processing and before the element-count check. It is therefore
    /// already true when Save throws for a document without pages.
    /// </summary>
    private bool finished;
    /// <summary>
    /// Path being built by MoveTo and LineTo. StrokePath hands it to the current container and
    /// resets it to null, so the next MoveTo or LineTo starts a new path.
    /// </summary>
    private GraphicsPath2 currentPath;
    private System.IO.Stream outputStream;
    /// <summary>
    /// Constructor flag. When true, Save runs LayoutTreeBuilder over the finished pages.
    /// </summary>
    private bool buildLayout;
    /// <summary>
    /// Set by RemovePage once any gathered link annotations were processed. Save then runs an
    /// AnnotationCollector over every page.
    /// </summary>
    private bool hasAnnotations;
    private ContentGroup rootGroup;
    /// <summary>
    /// Corner data from the first border key that has a context, chosen by OnBordersResolved. While
    /// it is non-null, DrawSegment holds back single-line edges and stores their strokes in
    /// edgeStrokes. OnRectangleEnded draws them and sets this back to null.
    /// </summary>
    private ColorRangeSet cornerRanges;
    protected double scaleFactor = 1d;
    /// <summary>
    /// Items registered through AddItem and read back by index through GetItem.
    /// </summary>
    protected System.Collections.Generic.List<LayoutNode9> pageItems = new System.Collections.Generic.List<LayoutNode9>();
    protected bool fillEnabled = true;
    protected bool strokeEnabled = true;
    /// <summary>
    /// Pen position. Each LineTo draws from this point to the new point and then moves the pen
    /// there.
    /// </summary>
    private System.Drawing.PointF currentPoint = System.Drawing.PointF.Empty;
    /// <summary>
    /// One SizedItem per started page. Save replaces each entry with a rebuilt, reordered copy of
    /// that page.
    /// </summary>
    private System.Collections.Generic.List<SizedItem> pages = new System.Collections.Generic.List<SizedItem>();
    /// <summary>
    /// False when the caller supplied the page list to the constructor.
    /// </summary>
    private bool ownsPages = true;
    /// <summary>
    /// Stack of content groups. CurrentContainer reads its top and PopState pops it. The base class
    /// takes and replaces the whole stack through CreateStateStack and RestoreStateStack.
    /// </summary>
    private System.Collections.Generic.Stack<ContentGroup> containerStack = new System.Collections.Generic.Stack<ContentGroup>();
    /// <summary>
    /// Names of the open named element groups, innermost on top. RegisterElement stamps the top
    /// name onto each newly registered element.
    /// </summary>
    protected System.Collections.Generic.Stack<string> nameStack = new System.Collections.Generic.Stack<string>();
    /// <summary>
    /// Content box of the first page node that carries page info, divided by 1000. Save uses it as
    /// the layout area and falls back to the first page's size while it is empty.
    /// </summary>
    private System.Drawing.RectangleF pageBox = System.Drawing.RectangleF.Empty;
    /// <summary>
    /// Open element nodes. Each node's tag is an int counting the elements registered while that
    /// node was on top; PopGroup reads this count.
    /// </summary>
    private System.Collections.Generic.Stack<ElementNode6> elementStack = new System.Collections.Generic.Stack<ElementNode6>();
    /// <summary>
    /// Link boxes gathered by RecordLink while a page renders. RemovePage turns them into outline
    /// paths and clears the list.
    /// </summary>
    private System.Collections.Generic.List<ElementBounds> annotations = new System.Collections.Generic.List<ElementBounds>();
    private SymbolTable6 symbolTable = new SymbolTable6();
    private PathBuilder13 pathBuilder = new PathBuilder13();
    /// <summary>
    /// One stroke array per box edge, indexed 0 top, 1 right, 2 bottom, 3 left, as
    /// OnRectangleEnded's inset arithmetic shows. DrawSegment fills a slot only while cornerRanges
    /// is set.
    /// </summary>
    private StrokeStyle5[][] edgeStrokes = new StrokeStyle5[4][];
    /// <summary>
    /// Images drawn with DrawText's flag argument set to true. The dictionary is handed to
    /// LayoutTreeBuilder in Save.
    /// </summary>
    private System.Collections.Generic.Dictionary<Node5, bool> imageFlags = new System.Collections.Generic.Dictionary<Node5, bool>();
    /// <summary>
    /// A null page list keeps the builder's own list. The renderer registers itself with the
    /// document through SetRenderOptions before the feature flags are read.
    /// </summary>
    public SceneBuilder(DocumentContext2 a, System.Collections.Generic.List<SizedItem> b, bool c) : base(a) {
        if (b != null) {
            pages = b;
            ownsPages = false;
        }
        buildLayout = c;
        a.SetRenderOptions(this);
        if (a.GetFeatureFlags().ContainsKey(StateKey)) {
            hasDestination = a.GetFeatureFlags()[StateKey];
        }
    }
    public static string StateKey = StringDecoder2.GetString(1579535611);
    public static string RendererName = StringDecoder2.GetString(1579535509);
    /// <summary>
    /// Opens an element node named a and nests it under the current top node. A non-empty name is
    /// pushed on nameStack. When the document keeps pageBounds, the rectangle is also stored there
    /// under that name after conversion by dnlb().ffse. The tag starts at 0 so RegisterElement can
    /// count into it. Every call must be matched by PopGroup.
    /// </summary>
    protected void PushGroup(string a, System.Drawing.RectangleF b) {
        ElementNode6 c = new ElementNode6(System.Array.Empty<Node5>());
        c.SetName(a);
        if (c.GetName().Length > 0) {
            nameStack.Push(a);
        }
        if (document.pageBounds != null && a.Length > 0) {
            document.pageBounds[c.GetName()] = dnlb().ffse(b);
        }
        c.SetTag((object)0);
        if (elementStack.Count > 0) {
            elementStack.Peek().AddChild(c);
        }
        elementStack.Push(c);
    }
    /// <summary>
    /// Closes the innermost element node and drops its name from nameStack when it had one,
    /// mirroring PushGroup. A node whose tag count plus child count is 0 (nothing registered under
    /// it, no nested nodes) is attached directly to the current content container.
    /// </summary>
    protected ElementNode6 PopGroup() {
        ElementNode6 a = elementStack.Pop();
        if (a.GetName().Length > 0) {
            nameStack.Pop();
        }
        if (a != null && (int)a.GetTag() + a.GetChildCount() == 0) {
            CurrentContainer().AddChild(a);
        }
        return a;
    }
    /// <summary>
    /// Stack.Peek throws InvalidOperationException when no container is open, so every drawing call
    /// needs an open container.
    /// </summary>
    internal ContentGroup CurrentContainer() {
        return containerStack.Peek();
    }
    private void PopContainer() {
        containerStack.Pop();
    }
    /// <summary>
    /// Returns the Slot8 property as a string, or an empty string when the property is absent.
    /// Callers test Length for emptiness.
    /// </summary>
    protected string ReadLinkTarget(LayoutBox7 a) {
        if (a.HasProperty(TypeRegistry5.Slot8)) {
            return (string)a.GetProperty(TypeRegistry5.Slot8);
        }
        return string.Empty;
    }
    /// <summary>
    /// Uses Slot54 when present and otherwise falls back to the Slot8 value from ReadLinkTarget.
    /// </summary>
    protected string ReadAltText(LayoutBox7 a) {
        if (a.HasProperty(TypeRegistry5.Slot54)) {
            return (string)a.GetProperty(TypeRegistry5.Slot54);
        }
        return ReadLinkTarget(a);
    }
    public override DocumentContext2 GetSettings() {
        return document;
    }
    public override string GetTitle() {
        return RendererName;
    }
    /// <summary>
    /// Stores the font registry as Host, then builds a BindingRegistrar from the engine. The
    /// registrar is switched to the alternate layout while the document reports busy. It is then
    /// passed to dgzs as the single offset calculator, together with the host.
    /// </summary>
    public override void SetSettings(FontRegistry3 a) {
        Host = a;
        BindingRegistrar b = new BindingRegistrar(document.GetEngine().bqfs().dgzi());
        b.SetAlternateLayout(document.GetIsBusy());
        IOffsetCalculator[] c = new IOffsetCalculator[]{b};
        document.GetEngine().bqfs().dgzs(GetHost(), c);
    }
    public void SetScale(double a) {
        scaleFactor = a;
    }
    public double GetScale() {
        return scaleFactor;
    }
    /// <summary>
    /// Keeps the stream in outputStream before the base class writes to it, so the field is already
    /// set during that write.
    /// </summary>
    public override void WriteTo(System.IO.Stream a) {
        outputStream = a;
        base.WriteTo(a);
    }
    /// <summary>
    /// Post-processes the pages in order. Each page is re-recorded by TreeRecorder into a new
    /// SizedItem, reordered by SortPage and stored back at the same index. After that, the optional
    /// layout-tree pass and annotation pass run. Pages must already have been started through
    /// RemovePage.
    /// </summary>
    public override void Save() {
        int a = 0;
        while (a < pages.Count) {
            SceneBuilder.TreeRecorder b = new SceneBuilder.TreeRecorder();
            pages[a].__n8434553e4cedd6c23429b2a2((NodeVisitor8)b);
            SortPage(b.GetPage());
            pages[a] = b.GetPage();
            a++;
        }
        if (buildLayout) {
            LayoutTreeBuilder f = new LayoutTreeBuilder(imageFlags);
            // Without a recorded page box, the layout area is the first page's size, so pages[0]
            // must exist when buildLayout is set.
            System.Drawing.RectangleF c = !pageBox.IsEmpty ? pageBox : new System.Drawing.RectangleF(0f, 0f, pages[0].GetWidth(), pages[0].GetHeight());
            f.fzjr(pages, c);
        }
        if (hasAnnotations) {
            AnnotationCollector d = new AnnotationCollector();
            foreach (SizedItem h in pages) {
                h.__n8434553e4cedd6c23429b2a2((NodeVisitor8)d);
            }
        }
        finished = true;
        // A document that never started a page is reported as an error, after finished has already
        // been set to true.
        if (elementCount == 0) {
            throw new LocatedException(StringDecoder2.GetString(1579535545));
        }
    }
    public bool IsFinished() {
        return finished;
    }
    public int GetElementCount() {
        return elementCount;
    }
    public void SetElementCount(int a) {
        elementCount = a;
    }
    public int GetItemCount() {
        return pageItems.Count;
    }
    /// <summary>
    /// Empties pageItems and resets the page counter to 0 in one step.
    /// </summary>
    public void ClearItems() {
        pageItems.Clear();
        SetElementCount(0);
    }
    /// <summary>
    /// Starts a page from a layout node. It records the page size, creates the page and its top
    /// content group, and lets the base class render the node. It then converts the link
    /// annotations gathered during rendering into outlined rectangles on the page. Sizes are
    /// divided by 1000, so bounds of 595000 by 842000 give a 595 by 842 page.
    /// </summary>
    public override void RemovePage(LayoutNode9 a) {
        ContentGroup b;
        ElementNode6 c;
        GraphicsPath2 e;
        ClosedPath f;
        ContainerNode7 g;
        SizedItem h;
        ContentGroup i;
        TaggedValue j;
        System.Drawing.RectangleF l;
        // Only the first node that carries page info sets pageBox; later pages keep that box.
        if (pageBox.IsEmpty) {
            g = a.GetPageInfo();
            if (g != null) {
                l = g.GetContent().fkcl();
                pageBox = new System.Drawing.RectangleF(l.X / 1000f, l.Y / 1000f, l.Width / 1000f, l.Height / 1000f);
            }
        }
        System.Drawing.RectangleF k = a.GetBounds();
        float q = k.Width / 1000f;
        k = a.GetBounds();
        System.Drawing.SizeF n = new System.Drawing.SizeF(q, k.Height / 1000f);
        h = new SizedItem(n.Width, n.Height);
        pages.Add(h);
        i = new ContentGroup();
        // On the first page a root element node is pushed. It is not popped here, so it stays at
        // the bottom of elementStack. rootGroup keeps this first page's top group.
        if (pages.Count == 1) {
            c = new ElementNode6(System.Array.Empty<Node5>());
            c.SetTag((object)0);
            c.SetName(StringDecoder2.GetString(1580665988));
            elementStack.Push(c);
            rootGroup = i;
        }
        // Containers left over from the previous page are discarded before the new top group is
        // passed to dnlf.
        containerStack.Clear();
        dnlf(i);
        base.RemovePage(a);
        b = new ContentGroup();
        b.crjx(CutWrapper.Wrap(InternedKey.Create(9, StringDecoder2.GetString(1579517090))));
        // Annotations are reordered so that a box lying inside another comes after it. Each
        // annotation whose element is a TaggedValue becomes a red outline whose clip is keyed by
        // its bounds and its name.
        if (annotations.Count > 0) {
            hasAnnotations = true;
            SceneBuilder.AnnotationSorter.SortAnnotations(annotations);
            foreach (ElementBounds d in annotations) {
                j = (object)d.GetElement() as TaggedValue;
                if (j != null) {
                    e = new GraphicsPath2(new StrokeStyle5(ColorValue9.Red));
                    e.SetClipPath(new ElementKey(d.GetBounds(), j.GetName()));
                    f = new ClosedPath();
                    f.AddRectangle(d.GetBounds());
                    f.SetClosed(true);
                    e.AddChild(f);
                    b.AddChild(e);
                }
            }
            annotations.Clear();
            // The annotation group is attached only when at least one TaggedValue produced an
            // outline.
            if (b.GetChildCount() > 0) {
                h.AddChild(b);
            }
        }
        elementCount++;
    }
    protected void AddItem(LayoutNode9 a) {
        pageItems.Add(a);
    }
    /// <summary>
    /// Valid indexes run from 0 to Count - 1. Any other index throws LocatedException with a
    /// message that includes the index and the current count.
    /// </summary>
    public LayoutNode9 GetItem(int a) {
        if (a < 0 || a >= pageItems.Count) {
            string[] c = new string[5];
            c[0] = StringDecoder2.GetString(1579536217);
            c[1] = a.ToString();
            c[2] = StringDecoder2.GetString(1579536143);
            c[3] = pageItems.Count.ToString();
            c[4] = StringDecoder2.GetString(1579536157);
            throw new LocatedException(string.Concat(c));
        }
        return pageItems[a];
    }
    /// <summary>
    /// Reorders a page's top-level children by nesting level. Each child is wrapped with its
    /// original index, grouped into a tree by BuildHierarchy, and written back depth first by
    /// Flatten. A null page is ignored.
    /// </summary>
    private static void SortPage(SizedItem a) {
        if (a == null) {
            return;
        }
        System.Collections.Generic.List<SceneBuilder.LayoutNode> b = new System.Collections.Generic.List<SceneBuilder.LayoutNode>();
        // Each top-level child must be a ContentGroup, because BuildHierarchy casts every item to
        // that type.
        for (int c = 0; c < a.GetChildCount(); c++) {
            b.Add(new SceneBuilder.LayoutNode(a[c], c));
        }
        b = BuildHierarchy(b, 0, 0);
        a.ClearChildren();
        Flatten(b, a);
    }
    /// <summary>
    /// Collects, from index b onward, the consecutive nodes whose level (crjy) equals c. A deeper
    /// node starts a recursive call whose result becomes the children of the last collected node,
    /// so a deeper node must not come first in a run. A shallower node ends the level. Each call
    /// removes the nodes it collected from a, so the caller's list shrinks underneath it.
    /// </summary>
    private static System.Collections.Generic.List<SceneBuilder.LayoutNode> BuildHierarchy(System.Collections.Generic.List<SceneBuilder.LayoutNode> a, int b, int c) {
        System.Collections.Generic.List<SceneBuilder.LayoutNode> d = new System.Collections.Generic.List<SceneBuilder.LayoutNode>();
        for (int e = b; e < a.Count; e++) {
            if (((ContentGroup)a[e].GetItem()).crjy() != c) {
                if (((ContentGroup)a[e].GetItem()).crjy() <= c) {
                    break;
                }
                // The recursive call removes the nested run from a, so a[e] now holds the first
                // node after that run. The e-- makes the loop's increment land on that node again.
                // Example: levels [0,1,1,0] give n0 with children n1 and n2, followed by n3 at
                // level 0.
                d[d.Count - 1].SetChildren(BuildHierarchy(a, e, ((ContentGroup)a[e].GetItem()).crjy()));
                if (e == a.Count || ((ContentGroup)a[e].GetItem()).crjy() != c) {
                    break;
                }
                e--;
            } else {
                d.Add(a[e]);
            }
        }
        // Sorting happens within this level only, using LayoutNodeComparer. Nested runs were
        // already removed, so this level's nodes sit at b to b + d.Count - 1, and RemoveRange
        // takes exactly those.
        d.Sort(new SceneBuilder.LayoutNodeComparer());
        a.RemoveRange(b, d.Count);
        return d;
    }
    /// <summary>
    /// Writes nodes back in order, each parent before its children. An empty content group is
    /// dropped, but its children are still written.
    /// </summary>
    private static void Flatten(System.Collections.Generic.List<SceneBuilder.LayoutNode> a, SizedItem b) {
        foreach (SceneBuilder.LayoutNode d in a) {
            ContentGroup e = (ContentGroup)d.GetItem();
            if (e == null || e.GetChildCount() != 0) {
                b.AddChild(d.GetItem());
            }
            if (d.GetChildren().Count != 0) {
                Flatten(d.GetChildren(), b);
            }
        }
    }
    /// <summary>
    /// Opens a new empty content group through dnlf. The callers in this class end such a group
    /// with PopState.
    /// </summary>
    protected override void BeginPath() {
        dnlf(new ContentGroup());
    }
    /// <summary>
    /// Pops the current content group from containerStack. EndRender does the same through this
    /// method.
    /// </summary>
    protected override void PopState() {
        PopContainer();
    }
    /// <summary>
    /// Builds a System.Drawing matrix from the six values of the affine array. The first four
    /// values are used as they are; only the two translation values are divided by 1000. For
    /// example, {1,0,0,1,72000,36000} gives a translation of 72, 36. A null argument throws
    /// NullReferenceException.
    /// </summary>
    public static System.Drawing.Drawing2D.Matrix ToMatrix(AffineMatrix5 a) {
        if (a == null) {
            throw new System.NullReferenceException(StringDecoder2.GetString(1579536167));
        }
        double[] b = a.ToArray();
        return new System.Drawing.Drawing2D.Matrix((float)b[0], (float)b[1], (float)b[2], (float)b[3], (float)b[4] / 1000f, (float)b[5] / 1000f);
    }
    protected override void EndRender() {
        PopState();
    }
    /// <summary>
    /// Hands the live container stack to the base class. RestoreStateStack swaps in whatever stack
    /// it receives, so saving and restoring pass the stack object itself.
    /// </summary>
    protected override System.Collections.Generic.Stack<ContentGroup> CreateStateStack() {
        return containerStack;
    }
    protected override void RestoreStateStack(System.Collections.Generic.Stack<ContentGroup> a) {
        containerStack = a;
    }
    /// <summary>
    /// The flag b selects between crkb and crkd on the current container.
    /// </summary>
    protected override void SetBrushColor(System.Drawing.Color a, bool b) {
        if (b) {
            CurrentContainer().crkb(a);
            return;
        }
        CurrentContainer().crkd(a);
    }
    /// <summary>
    /// Requires a path built by MoveTo or LineTo; without one it throws InvalidOperationException.
    /// </summary>
    protected override void StrokePath() {
        if (currentPath == null) {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579536325));
        }
        CurrentContainer().SetNode(currentPath);
        currentPath = null;
    }
    /// <summary>
    /// Marks the last subpath closed only if it already has segments, so closing right after a
    /// MoveTo does nothing. A MoveTo or LineTo must have run since the last StrokePath so that
    /// currentPath exists.
    /// </summary>
    protected override void CloseFigure() {
        if (currentPath.GetChildCount() != 0 && ((ClosedPath)(object)currentPath[currentPath.GetChildCount() - 1]).GetChildCount() != 0) {
            ((ClosedPath)(object)currentPath[currentPath.GetChildCount() - 1]).SetClosed(true);
        }
    }
    /// <summary>
    /// Creates and registers the path on first use and moves the pen. A new subpath is added only
    /// when the last one already has segments, so repeated MoveTo calls reuse one empty subpath.
    /// When the path has no subpath yet, LineTo creates the first one.
    /// </summary>
    protected override void MoveTo(float a, float b) {
        if (currentPath == null) {
            currentPath = new GraphicsPath2();
            RegisterElement(currentPath);
        }
        currentPoint = new System.Drawing.PointF(a, b);
        if (currentPath.GetChildCount() != 0) {
            if (((ClosedPath)(object)currentPath[currentPath.GetChildCount() - 1]).GetChildCount() != 0) {
                ClosedPath c = new ClosedPath();
                RegisterElement(c);
                currentPath.AddChild(c);
            }
        }
    }
    /// <summary>
    /// Adds a segment from the pen to (a, b) and moves the pen. With no subpath, it creates one
    /// holding a new PointPath. With an empty last subpath, it adds a new PointPath. Otherwise it
    /// appends the point to the last PointPath. Example: MoveTo(0,0), LineTo(10,0), LineTo(10,5)
    /// gives one subpath whose single PointPath holds (0,0), (10,0), (10,5).
    /// </summary>
    protected override void LineTo(float a, float b) {
        if (currentPath == null) {
            currentPath = new GraphicsPath2();
            RegisterElement(currentPath);
        }
        ClosedPath c;
        System.Drawing.PointF d = currentPoint;
        currentPoint = new System.Drawing.PointF(a, b);
        PointPath e, f;
        if (currentPath.GetChildCount() == 0) {
            ClosedPath g = new ClosedPath();
            RegisterElement(g);
            currentPath.AddChild(g);
            e = new PointPath(d, currentPoint);
            RegisterElement(e);
            ((ClosedPath)(object)currentPath[currentPath.GetChildCount() - 1]).AddChild(e);
            return;
        }
        c = (ClosedPath)(object)currentPath[currentPath.GetChildCount() - 1];
        if (c.GetChildCount() == 0) {
            f = new PointPath(d, currentPoint);
            RegisterElement(f);
            c.AddChild(f);
            return;
        }
        ((object)c[c.GetChildCount() - 1] as PointPath).GetPoints().Add(currentPoint);
    }
    /// <summary>
    /// Builds a one-rectangle closed path at (a, b) with width c and height d. It sets the path on
    /// the current container through SetNode, the same call StrokePath uses. Both the path and its
    /// subpath are registered.
    /// </summary>
    protected override void ClipRect(float a, float b, float c, float d) {
        ClosedPath e = new ClosedPath();
        RegisterElement(e);
        GraphicsPath2 f = new GraphicsPath2();
        RegisterElement(f);
        e.AddRectangle(new System.Drawing.RectangleF(a, b, c, d));
        e.SetClosed(true);
        f.AddChild(e);
        CurrentContainer().SetNode(f);
    }
    /// <summary>
    /// Uses the container's crka color, when set, as a solid brush for the outline and delegates to
    /// the overload below. Nothing happens without a container.
    /// </summary>
    protected override void DrawBoxEdges(float a, float b, float c, float d, TextStyleKey e, TextStyleKey f, TextStyleKey g, TextStyleKey h) {
        if (CurrentContainer() != null) {
            SolidFillBrush y = null;
            if (CurrentContainer().crka() != System.Drawing.Color.Empty) {
                y = new SolidFillBrush(ArgbColorConverter.FromColor(CurrentContainer().crka()));
            }
            DrawBoxEdges(a, b, c, d, e, f, g, h, y);
        }
    }
    /// <summary>
    /// Draws a box outline into the current container. The outline is filled with crkc when that
    /// color is set and stroked with i when i is given. If all four keys carry corner contexts, the
    /// outline is built from four corner pieces; otherwise it is a plain rectangle.
    /// </summary>
    protected override void DrawBoxEdges(float a, float b, float c, float d, TextStyleKey e, TextStyleKey f, TextStyleKey g, TextStyleKey h, ScaledSource i) {
        if (CurrentContainer() != null) {
            ClosedPath j, k;
            GraphicsPath2 l, m;
            int n, p, q, r;
            ClosedPath s;
            // Each corner builder receives two radius points from its key's context, and
            // neighbouring corners share one pair. For example, the top-left piece ends with the
            // Secondary pair that the top-right piece starts with. The pieces are copied one after
            // another into a single closed subpath filled with the winding rule. These paths are
            // not passed to RegisterElement, so they do not raise the open element's count.
            if (e != null && e.Context != null && f != null && f.Context != null && g != null && g.Context != null && h != null && h.Context != null) {
                m = new GraphicsPath2();
                if (CurrentContainer().crkc() != System.Drawing.Color.Empty) {
                    m.SetFillPaint(new StrokeStyle5(ArgbColorConverter.FromColor(CurrentContainer().crkc())));
                }
                if (i != null) {
                    m.SetStrokePaint(i);
                }
                System.Drawing.RectangleF v = new System.Drawing.RectangleF(a, b, c, d);
                k = new ClosedPath();
                j = pathBuilder.BuildTopLeftPath(v, new System.Drawing.PointF(e.Context.cbke, e.Context.PrimaryHigh), new System.Drawing.PointF(e.Context.SecondaryLow, e.Context.SecondaryHigh));
                for (n = 0; n < j.GetChildCount(); n++) {
                    k.AddChild(j[n]);
                }
                j = pathBuilder.BuildTopRightPath(v, new System.Drawing.PointF(h.Context.SecondaryLow, h.Context.SecondaryHigh), new System.Drawing.PointF(h.Context.TertiaryLow, h.Context.TertiaryHigh));
                for (p = 0; p < j.GetChildCount(); p++) {
                    k.AddChild(j[p]);
                }
                j = pathBuilder.BuildBottomLeftPath(v, new System.Drawing.PointF(f.Context.TertiaryLow, f.Context.TertiaryHigh), new System.Drawing.PointF(f.Context.QuaternaryLow, f.Context.QuaternaryHigh));
                for (q = 0; q < j.GetChildCount(); q++) {
                    k.AddChild(j[q]);
                }
                j = pathBuilder.BuildBottomRightPath(v, new System.Drawing.PointF(g.Context.QuaternaryLow, g.Context.QuaternaryHigh), new System.Drawing.PointF(g.Context.cbke, g.Context.PrimaryHigh));
                for (r = 0; r < j.GetChildCount(); r++) {
                    k.AddChild(j[r]);
                }
                k.SetClosed(true);
                m.AddChild(k);
                m.SetFillRule(System.Drawing.Drawing2D.FillMode.Winding);
                CurrentContainer().AddChild(m);
                return;
            }
            // Fallback: a single registered rectangle using the alternate fill rule.
            l = new GraphicsPath2();
            RegisterElement(l);
            if (CurrentContainer().crkc() != System.Drawing.Color.Empty) {
                l.SetFillPaint(new StrokeStyle5(ArgbColorConverter.FromColor(CurrentContainer().crkc())));
            }
            if (i != null) {
                l.SetStrokePaint(i);
            }
            s = new ClosedPath();
            RegisterElement(s);
            s.AddRectangle(new System.Drawing.RectangleF(a, b, c, d));
            s.SetClosed(true);
            l.AddChild(s);
            l.SetFillRule(System.Drawing.Drawing2D.FillMode.Alternate);
            CurrentContainer().AddChild(l);
        }
    }
    protected void ReserveBorderSlots(double[][] a, int[] b) {
    }
    /// <summary>
    /// Takes the corner context of the first key, in order a, b, c, d, that has one. If none has a
    /// context, cornerRanges keeps its current value.
    /// </summary>
    protected override void OnBordersResolved(TextStyleKey a, TextStyleKey b, TextStyleKey c, TextStyleKey d) {
        if (a != null && a.Context != null) {
            cornerRanges = a.Context;
            return;
        }
        if (b != null && b.Context != null) {
            cornerRanges = b.Context;
            return;
        }
        if (c != null && c.Context != null) {
            cornerRanges = c.Context;
            return;
        }
        if (d != null && d.Context != null) {
            cornerRanges = d.Context;
        }
    }
    /// <summary>
    /// Wraps the points in a closed polygon path and sets it on a through SetNode. OnRectangleEnded
    /// uses this to limit each edge's stroke to its own sector of the box.
    /// </summary>
    private static void ApplyClip(GraphicsPath2 a, System.Drawing.PointF[] b) {
        GraphicsPath2 c = new GraphicsPath2();
        ClosedPath d = new ClosedPath();
        d.AddPointArray(b);
        d.SetClosed(true);
        c.AddChild(d);
        a.SetNode(c);
    }
    /// <summary>
    /// Draws the edges held back by DrawSegment once the box is known. Rect a is shrunk and l is
    /// grown by half of each stored edge's stroke width, so the stroke centerline runs inside the
    /// box and the limiting polygons reach past its outer edge. Example: a at (0,0,100,50) with a
    /// top stroke of width 4 becomes a at Y 2, height 48, and l at Y -2, height 52.
    /// </summary>
    protected override void OnRectangleEnded(System.Drawing.RectangleF a) {
        float b, c;
        GraphicsPath2 d, e, f, g;
        float h, i;
        System.Drawing.PointF j, k;
        System.Drawing.RectangleF l = a;
        if (cornerRanges != null) {
            if (edgeStrokes[0] != null) {
                b = edgeStrokes[0][0].Width() / 2f;
                a.Y += b;
                a.Height -= b;
                l.Y -= b;
                l.Height += b;
            }
            if (edgeStrokes[1] != null) {
                h = edgeStrokes[1][0].Width() / 2f;
                a.Width -= h;
                l.Width += h;
            }
            if (edgeStrokes[2] != null) {
                i = edgeStrokes[2][0].Width() / 2f;
                a.Height -= i;
                l.Height += i;
            }
            if (edgeStrokes[3] != null) {
                c = edgeStrokes[3][0].Width() / 2f;
                a.X += c;
                a.Width -= c;
                l.X -= c;
                l.Width += c;
            }
            // Points j and k lie on the horizontal midline, inset by half the height from each
            // side. For a at (0,0,100,40) they are (20,20) and (80,20). The top and bottom sectors
            // are quadrilaterals through j and k; the left and right sectors are triangles meeting
            // at j or k.
            j = new System.Drawing.PointF(a.X + a.Height / 2f, a.Y + a.Height / 2f);
            k = new System.Drawing.PointF(a.Right - a.Height / 2f, a.Y + a.Height / 2f);
            // Only the first stroke of each edge is used. The edge-to-corner mapping matches
            // DrawBoxEdges: top uses the top-left builder, right the top-right, bottom the
            // bottom-left, and left the bottom-right.
            if (edgeStrokes[0] != null) {
                d = new GraphicsPath2(edgeStrokes[0][0]);
                d.AddChild(pathBuilder.BuildTopLeftPath(a, new System.Drawing.PointF(cornerRanges.cbke, cornerRanges.PrimaryHigh), new System.Drawing.PointF(cornerRanges.SecondaryLow, cornerRanges.SecondaryHigh)));
                ApplyClip(d, new System.Drawing.PointF[]{j, new System.Drawing.PointF(l.Left, l.Top), new System.Drawing.PointF(l.Right, l.Top), k});
                CurrentContainer().AddChild(d);
            }
            if (edgeStrokes[1] != null) {
                e = new GraphicsPath2(edgeStrokes[1][0]);
                e.AddChild(pathBuilder.BuildTopRightPath(a, new System.Drawing.PointF(cornerRanges.SecondaryLow, cornerRanges.SecondaryHigh), new System.Drawing.PointF(cornerRanges.TertiaryLow, cornerRanges.TertiaryHigh)));
                ApplyClip(e, new System.Drawing.PointF[]{k, new System.Drawing.PointF(l.Right, l.Top), new System.Drawing.PointF(l.Right, l.Bottom)});
                CurrentContainer().AddChild(e);
            }
            if (edgeStrokes[2] != null) {
                f = new GraphicsPath2(edgeStrokes[2][0]);
                f.AddChild(pathBuilder.BuildBottomLeftPath(a, new System.Drawing.PointF(cornerRanges.TertiaryLow, cornerRanges.TertiaryHigh), new System.Drawing.PointF(cornerRanges.QuaternaryLow, cornerRanges.QuaternaryHigh)));
                ApplyClip(f, new System.Drawing.PointF[]{k, new System.Drawing.PointF(l.Right, l.Bottom), new System.Drawing.PointF(l.Left, l.Bottom), j});
                CurrentContainer().AddChild(f);
            }
            if (edgeStrokes[3] != null) {
                g = new GraphicsPath2(edgeStrokes[3][0]);
                g.AddChild(pathBuilder.BuildBottomRightPath(a, new System.Drawing.PointF(cornerRanges.QuaternaryLow, cornerRanges.QuaternaryHigh), new System.Drawing.PointF(cornerRanges.cbke, cornerRanges.PrimaryHigh)));
                ApplyClip(g, new System.Drawing.PointF[]{j, new System.Drawing.PointF(l.Left, l.Bottom), new System.Drawing.PointF(l.Left, l.Top)});
                CurrentContainer().AddChild(g);
            }
            // Both are reset so the next rectangle starts without stored edges or corner data.
            edgeStrokes = new StrokeStyle5[4][];
            cornerRanges = null;
        }
    }
    /// <summary>
    /// Draws one edge, where i is the edge index 0 to 3. The strokes are kept for OnRectangleEnded
    /// only while corner data is set and the style returned at least one stroke.
    /// </summary>
    protected override void DrawSegment(float a, float b, float c, float d, bool e, bool f, int g, System.Drawing.Color h, int i) {
        StrokeStyle5[] j = DrawSegment(System.Drawing.RectangleF.FromLTRB(a, b, c, d), e, f, g, h);
        if (cornerRanges != null && j.Length > 0) {
            edgeStrokes[i] = j;
        }
    }
    /// <summary>
    /// Round line caps give round dash caps; every other cap gives flat dash caps.
    /// </summary>
    internal static System.Drawing.Drawing2D.DashCap ToDashCap(System.Drawing.Drawing2D.LineCap a) {
        if (a == System.Drawing.Drawing2D.LineCap.Round) {
            return System.Drawing.Drawing2D.DashCap.Round;
        }
        return System.Drawing.Drawing2D.DashCap.Flat;
    }
    /// <summary>
    /// Adds a registered one-line subpath from c to d and sets b as the path's fill paint. Repeated
    /// calls on the same path add more lines and set the paint again.
    /// </summary>
    private void AddStrokeLine(GraphicsPath2 a, StrokeStyle5 b, System.Drawing.PointF c, System.Drawing.PointF d) {
        a.SetFillPaint(b);
        ClosedPath e = new ClosedPath();
        RegisterElement(e);
        e.AddLine(c, d);
        a.AddChild(e);
    }
    /// <summary>
    /// Start and end caps are the same. A dash pattern is applied only when f is not null, with the
    /// dash cap derived from the line cap.
    /// </summary>
    private static StrokeStyle5 CreateStroke(System.Drawing.Color a, float b, System.Drawing.Drawing2D.LineCap c, System.Drawing.Drawing2D.LineJoin d, float e, float[] f) {
        StrokeStyle5 g = new StrokeStyle5(ArgbColorConverter.FromColor(a));
        g.Width(b);
        g.StartCap(c);
        g.EndCap(c);
        g.LineJoin(d);
        g.MiterLimit(e);
        if (f != null) {
            g.DashPattern(f);
            g.DashCap(ToDashCap(c));
        }
        return g;
    }
    /// <summary>
    /// Draws one border edge inside rectangle a, in color e, with style id d. When b is true the
    /// line runs along the width and uses the height as its thickness; when false it runs along the
    /// height and uses the width. A negative width or height returns an empty array and adds
    /// nothing. Otherwise the path is always added to the current container, even when empty.
    /// </summary>
    public StrokeStyle5[] DrawSegment(System.Drawing.RectangleF a, bool b, bool c, int d, System.Drawing.Color e) {
        GraphicsPath2 f;
        StrokeStyle5[] g;
        float h, i;
        float j = a.X;
        float k = a.Y;
        float m, n;
        float p = j + a.Width;
        float q = k + a.Height;
        h = a.Width;
        i = a.Height;
        g = new StrokeStyle5[0];
        if (h < 0f || i < 0f) {
            return g;
        }
        f = new GraphicsPath2();
        RegisterElement(f);
        float r, s, v;
        int w, x, y, z;
        float ac, @as, at, aw;
        StrokeStyle5[] by, ca;
        float ch, cm, cs, @do, dx, dy, ff, gs, id;
        StrokeStyle5[] @if;
        float @in;
        StrokeStyle5[] @is;
        float on, op;
        float @or, re;
        System.Drawing.Color rg, ri;
        switch ((PropertyId)d) {
        // Dashed style: pattern {3, 2} with flat caps along the centerline. It is drawn
        // immediately only when no corner data is set.
        case PropertyId.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR:
            if (b) {
                ch = System.Math.Abs(2f * i);
                w = (int)(h / ch);
                if (w % 2 == 0) {
                    w++;
                }
                ch = h / w;
                cm = k + i / 2f;
                g = new StrokeStyle5[]{CreateStroke(e, i, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineJoin.Miter, 10f, new float[]{3f, 2f})};
                if (cornerRanges == null) {
                    AddStrokeLine(f, g[0], new System.Drawing.PointF(j, cm), new System.Drawing.PointF(p, cm));
                }
                break;
            }
            cs = System.Math.Abs(2f * h);
            x = (int)(i / cs);
            if (x % 2 == 0) {
                x++;
            }
            cs = i / x;
            @do = j + h / 2f;
            g = new StrokeStyle5[]{CreateStroke(e, h, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineJoin.Miter, 10f, new float[]{3f, 2f})};
            if (cornerRanges == null) {
                AddStrokeLine(f, g[0], new System.Drawing.PointF(@do, k), new System.Drawing.PointF(@do, q));
            }
            break;
        // Same layout as the dashed style, but with pattern {0, 2} and round caps, which ToDashCap
        // turns into round dash caps.
        case PropertyId.FO_INLINE_CONTAINER:
            if (b) {
                dx = System.Math.Abs(2f * i);
                y = (int)(h / dx);
                if (y % 2 == 0) {
                    y++;
                }
                dx = h / y;
                dy = k + i / 2f;
                g = new StrokeStyle5[]{CreateStroke(e, i, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineJoin.Miter, 10f, new float[]{0f, 2f})};
                if (cornerRanges == null) {
                    AddStrokeLine(f, g[0], new System.Drawing.PointF(j, dy), new System.Drawing.PointF(p, dy));
                }
                break;
            }
            ff = System.Math.Abs(2f * h);
            z = (int)(i / ff);
            if (z % 2 == 0) {
                z++;
            }
            ff = i / z;
            gs = j + h / 2f;
            g = new StrokeStyle5[]{CreateStroke(e, h, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineJoin.Miter, 10f, new float[]{0f, 2f})};
            if (cornerRanges == null) {
                AddStrokeLine(f, g[0], new System.Drawing.PointF(gs, k), new System.Drawing.PointF(gs, q));
            }
            break;
        // Two lines, each a third of the thickness, in the first and last thirds. A height of 6
        // gives 2-wide lines at y + 1 and y + 5 with a gap between them. These lines are always
        // drawn immediately, and since g stays empty they are never held back.
        case PropertyId.FO_INSTREAM_FOREIGN_OBJECT:
            if (b) {
                ac = i / 3f;
                at = k + ac / 2f;
                id = at + ac + ac;
                @if = new StrokeStyle5[]{CreateStroke(e, ac, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
                AddStrokeLine(f, @if[0], new System.Drawing.PointF(j, at), new System.Drawing.PointF(p, at));
                AddStrokeLine(f, @if[0], new System.Drawing.PointF(j, id), new System.Drawing.PointF(p, id));
                break;
            }
            @as = h / 3f;
            aw = j + @as / 2f;
            @in = aw + @as + @as;
            @is = new StrokeStyle5[]{CreateStroke(e, @as, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
            AddStrokeLine(f, @is[0], new System.Drawing.PointF(aw, k), new System.Drawing.PointF(aw, q));
            AddStrokeLine(f, @is[0], new System.Drawing.PointF(@in, k), new System.Drawing.PointF(@in, q));
            break;
        // Three bands a third thick each. The first band's brightness is shifted by -r and the
        // third band's by r around the unchanged middle color. An id equal to 55 gives r = 0.4,
        // and the other id in this case gives -0.4. For a height of 9, the bands are 3 thick at y
        // + 1.5, 4.5 and 7.5. The returned array is empty, so these bands are always drawn
        // immediately.
        case PropertyId.FO_PAGE_SEQUENCE_WRAPPER:
        case PropertyId.PR_HYPHENATION_LADDER_COUNT:
            r = d == 55 ? 0.4f : -0.4f;
            if (b) {
                rg = ColorParser3.AdjustBrightness(e, -r);
                ri = ColorParser3.AdjustBrightness(e, r);
                m = i / 3f;
                s = k + m / 2f;
                by = new StrokeStyle5[]{CreateStroke(rg, m, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null), CreateStroke(e, m, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null), CreateStroke(ri, m, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
                AddStrokeLine(f, by[0], new System.Drawing.PointF(j, s), new System.Drawing.PointF(p, s));
                AddStrokeLine(f, by[1], new System.Drawing.PointF(j, s + m), new System.Drawing.PointF(p, s + m));
                AddStrokeLine(f, by[2], new System.Drawing.PointF(j, s + m + m), new System.Drawing.PointF(p, s + m + m));
                break;
            }
            System.Drawing.Color sc = ColorParser3.AdjustBrightness(e, -r);
            System.Drawing.Color sh = ColorParser3.AdjustBrightness(e, r);
            n = h / 3f;
            v = j + n / 2f;
            ca = new StrokeStyle5[]{CreateStroke(sc, n, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null), CreateStroke(e, n, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null), CreateStroke(sh, n, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
            AddStrokeLine(f, ca[0], new System.Drawing.PointF(v, k), new System.Drawing.PointF(v, q));
            AddStrokeLine(f, ca[1], new System.Drawing.PointF(v + n, k), new System.Drawing.PointF(v + n, q));
            AddStrokeLine(f, ca[2], new System.Drawing.PointF(v + n + n, k), new System.Drawing.PointF(v + n + n, q));
            break;
        // A single solid line whose brightness shifts by r, with the sign flipped when c is false.
        // For example, d equal to 101 with c false shifts by -0.4.
        case PropertyId.FO_SCALING_VALUE_CITATION:
        case PropertyId.PR_FONT_FAMILY:
            r = d == 101 ? 0.4f : -0.4f;
            if (b) {
                e = ColorParser3.AdjustBrightness(e, (c ? 1 : -1) * r);
                on = k + i / 2f;
                g = new StrokeStyle5[]{CreateStroke(e, i, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
                if (cornerRanges == null) {
                    AddStrokeLine(f, g[0], new System.Drawing.PointF(j, on), new System.Drawing.PointF(p, on));
                }
                break;
            }
            e = ColorParser3.AdjustBrightness(e, (c ? 1 : -1) * r);
            op = j + h / 2f;
            g = new StrokeStyle5[]{CreateStroke(e, h, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
            if (cornerRanges == null) {
                AddStrokeLine(f, g[0], new System.Drawing.PointF(op, k), new System.Drawing.PointF(op, q));
            }
            break;
        // Draws no line and returns an empty array, though the empty path is still added below.
        case PropertyId.FO_REGION_BEFORE:
            break;
        // Solid square-capped line along the centerline, held back while corner data is set.
        default:
            if (b) {
                @or = k + i / 2f;
                g = new StrokeStyle5[]{CreateStroke(e, i, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
                if (cornerRanges == null) {
                    AddStrokeLine(f, g[0], new System.Drawing.PointF(j, @or), new System.Drawing.PointF(p, @or));
                }
            } else {
                re = j + h / 2f;
                g = new StrokeStyle5[]{CreateStroke(e, h, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null)};
                if (cornerRanges == null) {
                    AddStrokeLine(f, g[0], new System.Drawing.PointF(re, k), new System.Drawing.PointF(re, q));
                }
            }
            break;
        }
        CurrentContainer().AddChild(f);
        return g;
    }
    /// <summary>
    /// Renders a text box when ShouldRender allows it. Text runs go into a new content group
    /// positioned by the start offset and baseline. Then the list marker is drawn, and the box
    /// bounds, mapped through dnmg, are recorded for links. Afterwards gted is restored and
    /// advanced by the box's total width, whether or not anything was drawn.
    /// </summary>
    protected override void ProcessGroup(CommandBuilder a) {
        int b, c;
        GlyphMetrics d;
        TransformMatrix4 e;
        System.Drawing.RectangleF f;
        int g = gted;
        if (ShouldRender(a)) {
            BeginNode(a);
            b = gted + a.GetStartSpacing();
            c = gtec.gfad() + a.GetLevel() + a.GetSpacing();
            d = CreateChartContext(a);
            BeginPath();
            e = new TransformMatrix4();
            // The offset (b, c) is divided by 1000; for example, 72000 and 144000 give 72 and 144.
            e.ffsg(b / 1000f, c / 1000f);
            ProcessGroup(a, e, d);
            PopState();
            GuessGame h = Host.GetLoadedFonts()[d.GetFontName()];
            int i = a.GetIntProperty(TypeRegistry5.Slot4);
            DrawListMarker(h, i, a, c, b);
            f = new System.Drawing.RectangleF(gted / 1000f, gtec.gfad() / 1000f, a.GetWidth() / 1000f, a.GetHeight() / 1000f);
            f = dnmg(f);
            RecordLink(a, f);
        }
        gted = g + a.ComputeTotalWidth();
    }
    /// <summary>
    /// Walks up from a to the nearest box with a non-zero frame count. The box renders unless that
    /// count is 57, and it renders when no ancestor has a count.
    /// </summary>
    private static bool ShouldRender(LayoutBox7 a) {
        do {
            if (a.GetFrameCount() != 0) {
                return !(a.GetFrameCount() == 57);
            }
            a = a.GetParent();
        } while (a != null);
        return true;
    }
    /// <summary>
    /// Increments the top element node's count and names the element after the innermost open named
    /// group. With no open element node it does nothing, so the element is neither counted nor
    /// named.
    /// </summary>
    protected void RegisterElement(Node5 a) {
        if (elementStack.Count > 0) {
            ElementNode6 b = elementStack.Peek();
            if (b != null) {
                b.SetTag((object)((int)b.GetTag() + 1));
                if (nameStack.Count > 0) {
                    a.SetName(nameStack.Peek());
                }
            }
        }
    }
    /// <summary>
    /// Creates a text block with the given color, a transparent background and the measured size of
    /// d. Transform e is kept on it through SetAnnotation. The block is added to the current
    /// container and registered.
    /// </summary>
    protected virtual void AddTextRun(TextFont a, System.Drawing.Color b, System.Drawing.PointF c, string d, TransformMatrix4 e) {
        TextBlock2 f = new TextBlock2(a, ArgbColorConverter.FromColor(b), ColorValue9.Transparent, c, d, a.GetTextSize(d), 0f);
        f.SetAnnotation(e);
        CurrentContainer().AddChild(f);
        RegisterElement(f);
    }
    /// <summary>
    /// Walks the box's children, keeping the running x offset i, divided by 1000, as a decimal.
    /// Text children are drawn as runs and advance i by their width. Glyph children only advance i.
    /// Any other child throws InvalidOperationException with the child's text in the message.
    /// </summary>
    public void ProcessGroup(CommandBuilder a, TransformMatrix4 b, GlyphMetrics c) {
        System.Drawing.Color k = (System.Drawing.Color)a.GetProperty(TypeRegistry5.eual);
        TextFont d = c.GetFont();
        decimal i = default(decimal);
        int l;
        double m;
        int n, p;
        float q, r;
        double s;
        ICursor2<CounterNode> v = new ListCursor3<CounterNode>(a.GetChildren());
        while (v.MoveNext()) {
            CounterNode j = v.Next();
            if (j is ValueSink) {
                ValueSink cs = (ValueSink)j;
                string e = cs.efdt();
                int[] w = cs.efdu();
                q = 0f;
                if (w != null || (a.GetExtent() != 0 || a.GetPosition() != 0)) {
                    int[] x = ComputeAdvances(e, c, a, w);
                    float y = 0f;
                    for (l = 0; l < x.Length; l++) {
                        y += x[l] / 1000f;
                    }
                }
                // In baseline mode 131, each character is drawn on its own. Lowercase letters are
                // drawn as uppercase, using a copied transform that ffsf sets with the width ratio
                // r / z and the ratio of two font metrics.
                if (c.GetBaseline() == 131) {
                    float at = d.GetFont().fvam(d.GetFont().fvad(), d.GetSize());
                    float aw = d.GetFont().fvam(d.GetFont().fvaf(), d.GetSize());
                    m = (double)i;
                    for (n = 0; n < e.Length; n++) {
                        char f = e[n];
                        r = c.MeasureChar(f);
                        if (char.IsLower(f)) {
                            f = char.ToUpper(f);
                            float z = c.MeasureChar(f);
                            TransformMatrix4 ac = b.ffsu();
                            ac.ffsf(r / z, aw / at);
                            // The x position is multiplied by z / r, the inverse of the first
                            // factor given to ffsf, and cut to three decimals. Example: r = 400, z
                            // = 600 and m = 2.5 give 3.75, and 3.75 times 400/600 is 2.5 again.
                            double g = z / r;
                            g *= m * 1000d;
                            g = (int)g;
                            g /= 1000d;
                            AddTextRun(d, k, new System.Drawing.PointF((float)g, 0f), new string(f, 1), ac);
                        } else {
                            AddTextRun(d, k, new System.Drawing.PointF((float)m, 0f), new string(f, 1), b);
                        }
                        m += r / 1000f;
                    }
                } else if (a.GetExtent() != 0) {
                    // With a non-zero extent, each character is placed on its own, and the pen
                    // moves by its width plus the extent. Widths of 600 with extent 500 give x
                    // positions 0, 1.1 and 2.2. q adds extent × length / 1000 to the advance
                    // below.
                    s = (double)i;
                    q += a.GetExtent() * e.Length / 1000f;
                    for (p = 0; p < e.Length; p++) {
                        char @as = e[p];
                        float by = c.MeasureChar(@as);
                        AddTextRun(d, k, new System.Drawing.PointF((float)s, 0f), new string(@as, 1), b);
                        s += (by + a.GetExtent()) / 1000f;
                    }
                } else {
                    AddTextRun(d, k, new System.Drawing.PointF((float)i, 0f), e, b);
                }
                // The advance is the run width plus q, truncated rather than rounded to three
                // decimals; for example, 12.34567 becomes 12.345.
                float h = d.GetTextSize(e).Width + q;
                h *= 1000f;
                h = (int)h;
                h /= 1000f;
                i += (decimal)h;
            } else if (j is Glyph) {
                Glyph dy = (Glyph)j;
                char ca = dy.GetSymbol()[0];
                // A visible glyph adds position plus extent to its measured width; an invisible
                // glyph adds only its width.
                int ch = dy.IsVisible() ? a.GetPosition() + a.GetExtent() : 0;
                i += (decimal)((c.MeasureChar(ca) + ch) / 1000f);
            } else {
                string gs = StringDecoder2.GetString(1579536356);
                CounterNode id = j;
                string @if;
                if (j == null) {
                    @if = null;
                } else {
                    @if = id.ToString();
                }
                throw new System.InvalidOperationException(gs + @if);
            }
        }
    }
    /// <summary>
    /// For each character, sums the mapped glyph width, the following character's adjustment from
    /// d, the extent, and the position value when the glyph is a basic space. The last character
    /// gets neither adjustment nor extent. Example: "ab" with widths 500 and 600, d = {0, 30} and
    /// extent 20 gives {550, 600}.
    /// </summary>
    private static int[] ComputeAdvances(string a, GlyphMetrics b, CommandBuilder c, int[] d) {
        int e;
        int f = a.Length;
        int[] g = new int[f];
        for (e = 0; e < f; e++) {
            char h;
            int i;
            char j = a[e];
            h = b.MapGlyph(j);
            if (CharacterClassifier3.IsBasicSpace(h)) {
                i = c.GetPosition();
            } else {
                i = 0;
            }
            int k = b.ToWidth(h);
            int l = d != null && e < f - 1 ? d[e + 1] : 0;
            int m = e < f - 1 ? c.GetExtent() : 0;
            g[e] = k + l + m + i;
        }
        return g;
    }
    /// <summary>
    /// Draws a rule from the box start to start plus width, with a stroke width of the max width
    /// divided by 1000. The base class then continues with the spacer.
    /// </summary>
    protected override void ProcessSpacer(PrintSettings a) {
        BeginNode(a);
        float b = a.GetMaxWidth() / 1000f;
        float c;
        GraphicsPath2 d;
        float e = (gted + a.GetStartSpacing()) / 1000f;
        c = (gtec.gfad() + a.GetLevel() + b / 2f) / 1000f;
        float f = (gted + a.GetStartSpacing() + a.GetWidth()) / 1000f;
        System.Drawing.Color j = (System.Drawing.Color)a.GetProperty(TypeRegistry5.eual);
        StrokeStyle5 g;
        System.Drawing.PointF h = new System.Drawing.PointF(e, c);
        System.Drawing.PointF i = new System.Drawing.PointF(f, c);
        d = new GraphicsPath2();
        g = CreateStroke(j, b, System.Drawing.Drawing2D.LineCap.Square, System.Drawing.Drawing2D.LineJoin.Miter, 10f, null);
        AddStrokeLine(d, g, h, i);
        CurrentContainer().AddChild(d);
        base.ProcessSpacer(a);
    }
    /// <summary>
    /// Maps the box into page coordinates through dnmg and opens a named element group when the box
    /// has a link target. It draws the box value and records the link. The finally block closes the
    /// group even when drawing throws, keeping PushGroup and PopGroup paired.
    /// </summary>
    public override void DrawImage(vid a, System.Drawing.RectangleF b) {
        System.Drawing.RectangleF c = dnmg(new System.Drawing.RectangleF((gted + b.X) / 1000f, (gtec.gfad() + b.Y) / 1000f, b.Width / 1000f, b.Height / 1000f));
        string d = ReadLinkTarget(a);
        if (d.Length > 0) {
            PushGroup(d, c);
        }
        try {
            string e = a.GetValue();
            DrawText(e, b, false, 0f);
            RecordLink(a, c);
        } finally {
            if (d.Length > 0) {
                PopGroup();
            }
        }
    }
    /// <summary>
    /// Normalizes a with Formatter.avsr. When a ends with a fixed suffix, it lays out a text
    /// resource; otherwise it loads a as an image. A missing resource cache or a missing image
    /// returns without drawing anything.
    /// </summary>
    protected override void DrawText(string a, System.Drawing.RectangleF b, System.Collections.Generic.IDictionary<string, string> c, bool d, float e) {
        a = Formatter.avsr(a);
        bool p = a.EndsWith(StringDecoder2.GetString(1580695706));
        IFontSource g = GetSettings().GetServices();
        EditableImage f;
        if (p) {
            TextResourceCache h = GetSettings().GetEngine().bqeh();
            if (h == null) {
                return;
            }
            StyledElement3 i;
            string n = h.LoadText(a, g);
            DocumentLayout r = new DocumentLayout(GetSettings().GetEngineLoader().__nd0147e41760a9a1212bc6e3c());
            // In this branch the bounds are offset by the current position but are not divided by
            // 1000 before gomd.
            b.X += gted;
            b.Y += gtec.gfad();
            i = r.gomd(n, b, e);
            CurrentContainer().AddChild(i);
            RegisterElement(i);
            return;
        }
        ImageCache3 j;
        ImageCacheEntry k;
        System.Drawing.Image l;
        StyledElement3 m;
        j = GetSettings().GetEngine().bqeg();
        // IOExceptions thrown anywhere in this block are caught and ignored, so that image is not
        // drawn.
        try {
            k = j.GetImage(a, g);
            if (k == null) {
                return;
            }
            l = j.ToBitmap(k, g);
            BeginPath();
            // With a non-zero depth, a negative y is shifted by depth.
            if (depth != 0 && b.Y < 0f) {
                b.Y += depth;
            }
            f = new EditableImage(new System.Drawing.PointF((gted + b.X) / 1000f, (gtec.gfad() + b.Y) / 1000f), new System.Drawing.SizeF(b.Width / 1000f, b.Height / 1000f), l);
            f.SetImageFormat(l.RawFormat);
            // Dictionary.Add throws on a repeated key; f is a new object here, so its key is
            // always new.
            if (d) {
                imageFlags.Add((Node5)f, true);
            }
            m = new StyledElement3();
            m.AddChild(f);
            CurrentContainer().AddChild(m);
            RegisterElement(f);
            PopState();
        } catch (System.IO.IOException) {
        }
    }
    protected override ContextBag BuildExportRequest(int a, int b, int c, int d, System.Collections.Generic.Dictionary<EndpointAddress, string> e) {
        return base.BuildExportRequest(a, b, c, d, e);
    }
    protected override void EndPath() {
    }
    protected override void PushState() {
    }
    public void SetHasLinks(bool a) {
        hasDestination = a;
    }
    /// <summary>
    /// Queues link rectangle b for the current page. A Slot1 name pair marks the box as linked but
    /// leaves c null, so such a box records nothing and also skips the Slot2 lookup. Otherwise, a
    /// Slot2 flag with a non-empty label becomes a TaggedValue. That value is passed through
    /// symbolTable.Canonicalize, given the eubl scope, and added to annotations.
    /// </summary>
    protected void RecordLink(LayoutBox7 a, System.Drawing.RectangleF b) {
        LabeledNode2 c = null;
        bool d = false;
        TypeRegistry5.NamePair e = (TypeRegistry5.NamePair)a.GetProperty(TypeRegistry5.Slot1);
        TypeRegistry5.NamedFlag f;
        if (e != null) {
            d = true;
            string g = e.GetFirst();
            string h = e.GetSecond();
            if (g != null) {
                _ = g.Length;
            }
            if (h != null) {
                _ = h.Length;
            }
        }
        if (!d) {
            f = (TypeRegistry5.NamedFlag)a.GetProperty(TypeRegistry5.Slot2);
            if (f != null) {
                string i = f.GetLabel();
                if (!string.IsNullOrEmpty(i)) {
                    d = true;
                    c = new TaggedValue(i, f.IsActive());
                    c = symbolTable.Canonicalize(c);
                }
            }
        }
        if (d && c != null) {
            ElementScope j = (ElementScope)a.GetProperty(TypeRegistry5.eubl);
            c.SetScope(j);
            ElementBounds k = new ElementBounds(c, b);
            annotations.Add(k);
        }
    }
    /// <summary>
    /// Opens a content group and computes the box rectangle, offset by its level and mapped through
    /// dnmg. It lets the base class render, records the link, then closes the group.
    /// </summary>
    protected override void __n178ff60e3b859f093f6caceb(ChildGroup a) {
        BeginPath();
        System.Drawing.RectangleF b = new System.Drawing.RectangleF(gted / 1000f, gtec.gfad() / 1000f + a.GetLevel() / 1000f, a.GetWidth() / 1000f, a.GetHeight() / 1000f);
        b = dnmg(b);
        base.__n178ff60e3b859f093f6caceb(a);
        RecordLink(a, b);
        PopState();
    }
    /// <summary>
    /// Tree node used by SortPage. It holds a page child, the child's original position, and the
    /// deeper-level nodes that follow it.
    /// </summary>
    internal sealed class LayoutNode {
        private Node5 item;
        private int index;
        private System.Collections.Generic.List<SceneBuilder.LayoutNode> children = new System.Collections.Generic.List<SceneBuilder.LayoutNode>();
        internal LayoutNode(Node5 a, int b) {
            item = a;
            index = b;
        }
        public System.Collections.Generic.List<SceneBuilder.LayoutNode> GetChildren() {
            return children;
        }
        public void SetChildren(System.Collections.Generic.List<SceneBuilder.LayoutNode> a) {
            children = a;
        }
        public int GetIndex() {
            return index;
        }
        public Node5 GetItem() {
            return item;
        }
    }
    /// <summary>
    /// Makes one pairwise pass: whenever a[b] lies entirely inside a later a[c], the two swap, so a
    /// containing box moves ahead of the box it contains. Example: [inner, outer] becomes [outer,
    /// inner]. Identical boxes also swap.
    /// </summary>
    private sealed class AnnotationSorter {
        internal static void SortAnnotations(System.Collections.Generic.List<ElementBounds> a) {
            for (int b = 0; b < a.Count; b++) {
                for (int c = b + 1; c < a.Count; c++) {
                    if (System.Drawing.RectangleF.Intersect(a[b].GetBounds(), a[c].GetBounds()) == a[b].GetBounds()) {
                        ElementBounds d = a[b];
                        a[b] = a[c];
                        a[c] = d;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Two content groups compare by the integer part of crjw().MeasureScale(). Ties, and any pair
    /// that is not two content groups, fall back to the original index, which keeps equal keys in
    /// their page order.
    /// </summary>
    internal sealed class LayoutNodeComparer : System.Collections.Generic.IComparer<SceneBuilder.LayoutNode> {
        public int Compare(SceneBuilder.LayoutNode a, SceneBuilder.LayoutNode b) {
            ContentGroup c = (object)a.GetItem() as ContentGroup;
            ContentGroup d = (object)b.GetItem() as ContentGroup;
            int e = c != null && d != null ? (int)c.crjw().MeasureScale() : a.GetIndex();
            int f = c != null && d != null ? (int)d.crjw().MeasureScale() : b.GetIndex();
            if (e == f) {
                e = a.GetIndex();
                f = b.GetIndex();
            }
            return e.CompareTo(f);
        }
    }
    internal sealed partial class TreeRecorder : NodeVisitor8 {
        /// <summary>
        /// The rebuilt page, created in EnterEos with the visited page's size. GetPage returns null
        /// until then.
        /// </summary>
        private SizedItem page;
        private int nestingLevel;
        /// <summary>
        /// Open style elements. When the outermost one is left, pendingGroups is flushed to the
        /// page.
        /// </summary>
        private System.Collections.Generic.Stack<StyledElement3> styleStack = new System.Collections.Generic.Stack<StyledElement3>();
        /// <summary>
        /// Composites that receive leaf nodes. CurrentComposite casts the top entry to
        /// CompositeNode4.
        /// </summary>
        private System.Collections.Generic.Stack<object> compositeStack = new System.Collections.Generic.Stack<object>();
        /// <summary>
        /// Groups in the order their style elements were entered. They are added to the page when
        /// the outermost style element closes.
        /// </summary>
        private System.Collections.Generic.Queue<ContentGroup> pendingGroups = new System.Collections.Generic.Queue<ContentGroup>();
        private System.Collections.Generic.Dictionary<ContentGroup, int> groupIndexes = new System.Collections.Generic.Dictionary<ContentGroup, int>();
        public TreeRecorder() {
        }
        public SizedItem GetPage() {
            return page;
        }
        private CompositeNode4 CurrentComposite() {
            return (CompositeNode4)compositeStack.Peek();
        }
        public override void EnterEos(SizedItem a) {
            page = new SizedItem(a.GetWidth(), a.GetHeight());
        }
        /// <summary>
        /// Pushes the style, and pushes the group from dnmy as the target for leaves. When that
        /// group has a parent, its crjw and crjy values are copied onto the top of its parent
        /// chain. That root, not the group itself, is then queued for the page.
        /// </summary>
        public override void EnterRwd(StyledElement3 a) {
            styleStack.Push(a);
            ContentGroup b = dnmy();
            compositeStack.Push((object)b);
            if (b.GetParent() != null) {
                ITimingValues c = b.crjw();
                int d = b.crjy();
                b = FindRoot(b.GetParent());
                b.crjx(c);
                b.crjz(d);
            }
            pendingGroups.Enqueue(b);
        }
        /// <summary>
        /// Follows parents upward; the topmost node must be a ContentGroup.
        /// </summary>
        private ContentGroup FindRoot(Node5 a) {
            if (a.GetParent() != null) {
                return FindRoot(a.GetParent());
            }
            return (ContentGroup)(object)a;
        }
        /// <summary>
        /// Queued groups are added only after the outermost style closes. Only groups with
        /// children, or with a crjw value different from RendererBase.defaultStyle, are added;
        /// empty groups with the default value are dropped.
        /// </summary>
        public override void LeaveRwd(StyledElement3 a) {
            styleStack.Pop();
            compositeStack.Pop();
            if (styleStack.Count == 0) {
                while (pendingGroups.Count != 0) {
                    ContentGroup b = pendingGroups.Dequeue();
                    if (b.GetChildCount() > 0 || !b.crjw().Equals((object)RendererBase.defaultStyle)) {
                        page.AddChild(b);
                    }
                }
            }
        }
        /// <summary>
        /// These leaf visits each add the node unchanged to the innermost composite.
        /// </summary>
        public override void VisitZkg(TextBlock2 a) {
            CurrentComposite().AddChild(a);
        }
        public override void LeaveAajf(GraphicsPath2 a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitHk(EditableImage a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitPty(LabeledPoint a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitVqw(PositionedLabel a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitMzu(TextBlock a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitWfc(TextLabel a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitXhb(MultiLineLabel a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitVem(VisitorAcceptor2 a) {
            CurrentComposite().AddChild(a);
        }
        public override void VisitYt(LabelShape2 a) {
            CurrentComposite().AddChild(a);
        }
        /// <summary>
        /// Element nodes are added like leaves, and the method returns true for each of them.
        /// </summary>
        public override bool ShouldVisitUrh(ElementNode6 a) {
            CurrentComposite().AddChild(a);
            return true;
        }
    }
    /// <summary>
    /// Returns 1 when a's box lies inside b's, -1 when b's lies inside a's, and 0 when the boxes
    /// are disjoint or only partly overlap. Identical boxes give 1.
    /// </summary>
    private sealed class AnnotationComparer : System.Collections.Generic.IComparer<ElementBounds> {
        public int Compare(ElementBounds a, ElementBounds b) {
            System.Drawing.RectangleF c = System.Drawing.RectangleF.Intersect(a.GetBounds(), b.GetBounds());
            if (c.IsEmpty) {
                return 0;
            }
            if (c == a.GetBounds()) {
                return 1;
            }
            if (c == b.GetBounds()) {
                return -1;
            }
            return 0;
        }
    }
}
