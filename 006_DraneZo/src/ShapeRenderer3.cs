/*
 * Turns each shape of a paged document into a tree of drawable nodes and hands one result per
 * shape to a BoundedCache listener. Refresh drives the run: BeginRun indexes pages, names and
 * images across the whole document, and then each shape is visited with this object as the
 * visitor. The visitor's callbacks build fill and stroke paths, brushes, soft-mask images and link
 * labels into the group on top of groupStack. Nested instances made by BuildPaths only collect
 * geometry, sharing fillPath and strokePath across the segment callbacks through the fillPoint and
 * strokePoint cursors. The opacity, group and clip stacks must be pushed and popped by matching
 * enter and leave callbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class ShapeRenderer3 : TimedRunner, IGenericStore<SizedItem>, IBufferPool<SizedItem>
{
    /// <summary>
    /// Receives every finished item. Refresh polls it through CanWrite to stop early, passes errors
    /// to it through OnError and closes it at the end of every run that passed TryAcquire.
    /// </summary>
    private BoundedCache<SizedItem> listener;
    /// <summary>
    /// Number of successful TryAcquire calls. It is read outside runLock for a quick refusal and
    /// changed only inside the lock.
    /// </summary>
    private volatile int runCount = 0;
    private readonly object runLock = new object();

    public BoundedCache<SizedItem> GetListener()
    {
        return this.listener;
    }

    public void SetListener(BoundedCache<SizedItem> a)
    {
        this.listener = a;
    }

    /// <summary>
    /// Serves as the cap in TryAcquire: acquisition is refused once runCount exceeds this value.
    /// </summary>
    public int Order() { return 1; }

    public void OnPageSaved(int a)
    {
    }

    /// <summary>
    /// Renders every shape in page order and writes each non-empty result to the listener with a
    /// running sequence number. Whether the loop finishes, is cancelled or throws, the finally
    /// block resets the tracer and closes the listener. Exceptions go to listener.OnError and are
    /// not rethrown.
    /// </summary>
    public void Refresh()
    {
        // A refused acquisition logs and returns before the try, so the listener is neither
        // written to nor closed.
        if (!TryAcquire())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }

        // Starts at 1 and rises only when an item is written, so empty shapes leave no gaps.
        // Example: if only shapes 1 and 3 of page 1 produce items, they get sequence 1 and 2.
        int sequence = 1;

        try
        {
            try
            {
                TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
                var isDebug = GetTracer().IsDebug();
                if (isDebug)
                {
                    var started = DateTime.Now;
                    TraceLog.WriteEntry(started.ToString() + StringDecoder2.GetString(1581224301), this);
                }

                // BeginRun must run before the loop because it creates elementGroups and the
                // stacks that BeginGroup and the visitor callbacks use.
                BeginRun();

                // PrepareDocument inside BeginRun advanced and finished the tracer's progress
                // while indexing, so progress is reset here before the rendering pass counts
                // shapes again.
                GetTracer().ResetProgress();

                // Pages and shapes are selected with 1-based numbers while a and b stay 0-based.
                // The page count is reread on each pass.
                for (int a = 0; a < DocumentPages.GetPageCount(); a++)
                {
                    // A true CanWrite ends the page loop, and the same check in the shape loop
                    // ends the current page.
                    if (listener.CanWrite())
                    {
                        break;
                    }

                    DocumentPages.SelectPage(a + 1);
                    BeginGroup();
                    // BeginGroup appends a new list, so from the second page on the previous
                    // page's list at index 0 is dropped. elementGroups then holds one list, and
                    // index 0 is always the current page. Example: on page 2 the lists are [p1,
                    // p2] after BeginGroup and [p2] after RemoveAt.
                    if (a > 0)
                    {
                        GetElementGroups().RemoveAt(0);
                    }

                    for (int b = 0; b < DocumentPages.GetShapeCount(); b++)
                    {
                        if (listener.CanWrite())
                        {
                            break;
                        }

                        DocumentPages.SelectShape(b + 1);

                        // Visiting the selected shape's entry fires the On and ShouldVisit
                        // callbacks below, which add the shape's nodes to the current page list.
                        GetTracer().CurrentEntry().Value.Accept(this);

                        // Only the first item of the list is written. Any others are discarded by
                        // the Clear that follows.
                        if (GetElementGroups()[0].Count > 0)
                        {
                            // The page is stored 0-based in the item's resources, while the
                            // formatted label gets the 1-based page and shape numbers plus the
                            // sequence.
                            GetElementGroups()[0][0].GetResources().SetProperty(StringDecoder2.GetString(1581224314), a.ToString());
                            listener.Write(new AnnotationId(sequence), GetElementGroups()[0][0], string.Format(StringDecoder2.GetString(1581224193), a + 1, b + 1, sequence), this);
                            sequence++;
                        }
                        // Clearing after every shape means the check above sees only the shape
                        // just visited.
                        GetElementGroups()[0].Clear();

                        if (GetTracer().IsDebug()) TraceLog.WriteEntry(string.Format(StringDecoder2.GetString(1581224394), System.DateTime.Now, a, b), this);

                        // Advance is called for every visited shape, written or not, so progress
                        // follows the shape count.
                        GetTracer().Advance();
                        if (GetTracer().IsCancelled())
                        {
                            break;
                        }
                    }

                    EndGroup();

                    // A cancellation seen in the shape loop only ends that loop. This second check
                    // stops the page loop too, after EndGroup has run for the page.
                    if (GetTracer().IsCancelled())
                    {
                        break;
                    }
                }

                // EndRun is skipped when an exception escapes the loop, so the font cache is
                // cleared only after a loop that ends without one.
                EndRun();
            }
            catch (Exception ex)
            {
                // Errors are handed to the listener instead of propagating to the caller of
                // Refresh.
                listener.OnError(ex);
            }
        }
        finally
        {
            GetTracer().ResetPages();
            GetTracer().ResetMetrics();
            var isDebugFinal = GetTracer().IsDebug();
            if (isDebugFinal)
            {
                var now = DateTime.Now;
                TraceLog.WriteEntry(now.ToString() + StringDecoder2.GetString(1581224421), this);
            }
            // Closing comes after both tracer resets, even when the run was cancelled or failed.
            listener.Close();

            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    /// <summary>
    /// Increments runCount under runLock unless the count already exceeds Order(). With Order() at
    /// 1 and runCount starting at 0, the first two calls return true and a third finds 2 &gt; 1 and
    /// returns false.
    /// </summary>
    private bool TryAcquire()
    {
        // Unlocked fast path. The volatile read can be stale, so the same test is repeated inside
        // the lock before the count changes.
        if (runCount > Order())
            return false;

        for (; ; )
        {
            // An interrupt while waiting for runLock is swallowed and the loop takes the lock
            // again, so the method returns only with a definite answer.
            try
            {
                lock (runLock)
                {
                    if (runCount > Order())
                        return false;

                    runCount++;
                    return true;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    /// <summary>
    /// True while the current figure's anchor item is visible. Together with clipOnly, it decides
    /// whether segments go into fillPath.
    /// </summary>
    private bool fillCurrent = false;
    /// <summary>
    /// Set only by the path-collecting constructor. clipOnly sends geometry to fillPath alone and
    /// skips stroking. hasDashPattern stops single-path stroke figures from being closed in
    /// OnAnnotation.
    /// </summary>
    private bool clipOnly, hasDashPattern;
    /// <summary>
    /// Number of paths in the form being visited, set by OnEnterForm. OnAnnotation closes a stroke
    /// figure only when it is 1.
    /// </summary>
    private int pathCount;
    /// <summary>
    /// Read by StartFillFigure only when it first creates fillPath, so OnEnterForm must set it
    /// before the first figure.
    /// </summary>
    private FillMode fillMode;
    /// <summary>
    /// Created lazily by the first StartFillFigure or StartStrokeFigure and returned by
    /// CollectPaths. Each figure is a ClosedPath child, and the segment callbacks always extend the
    /// last child.
    /// </summary>
    private GraphicsPath2 fillPath;
    private GraphicsPath2 strokePath;
    /// <summary>
    /// True when the previous segment was stroked. The next enabled segment then continues the last
    /// stroke figure instead of starting a new one at strokePoint.
    /// </summary>
    private bool strokeOpen = false;
    /// <summary>
    /// Current points of the fill and stroke figures. Each segment callback starts from them and
    /// moves them to its end point.
    /// </summary>
    private PointF fillPoint, strokePoint;
    /// <summary>
    /// Per-page item lists. Refresh keeps a single list at index 0 for the current page.
    /// </summary>
    private List<List<SizedItem>> elementGroups;
    private RenderState8 renderState;
    private readonly CodecLocator codecLocator = new CodecLocator();
    /// <summary>
    /// The top group receives nodes through AddToCurrentGroup. BuildGroup pushes groups and the
    /// leave callbacks pop them.
    /// </summary>
    private Stack<StyledElement3> groupStack;
    /// <summary>
    /// Effective opacity for nested content. Each push multiplies the parent value by the child's
    /// scale, and brush alpha uses the top value.
    /// </summary>
    private Stack<float> opacityStack;
    /// <summary>
    /// groupIndex is raised by each BeginGroup and, with shapeIndex, selects which raw picture and
    /// chart data the resource lookups read.
    /// </summary>
    private int groupIndex = 0, currentPage = 0, shapeIndex = 0;
    /// <summary>
    /// Global shape numbers to include. Null means all shapes, as tested in PrepareDocument.
    /// </summary>
    private List<int> selectedPages;
    private int reservedCount = 0;
    /// <summary>
    /// Text blocks grouped by font settings, waiting for OnText to swap their fonts. The map is
    /// cleared after each OnText.
    /// </summary>
    private readonly Dictionary<ItemSettings, List<TextBlock2>> textBlocks = new Dictionary<ItemSettings, List<TextBlock2>>();
    /// <summary>
    /// Lookup caches: global entries keyed by name, group entries keyed by name and then
    /// groupIndex. Only successful lookups are stored.
    /// </summary>
    private Dictionary<string, IRenderable> globalResources = new Dictionary<string, IRenderable>();
    private Dictionary<string, Dictionary<int, IRenderable>> groupResources = new Dictionary<string, Dictionary<int, IRenderable>>();
    /// <summary>
    /// Maps a selected global shape number to its 1-based position among the selected shapes. It is
    /// built in PrepareDocument.
    /// </summary>
    private readonly Dictionary<int, int> pageObjectIndex = new Dictionary<int, int>();
    /// <summary>
    /// Per-config copy of the tracer's name table. Names generated during the run go into the copy,
    /// not into the tracer's own dictionaries.
    /// </summary>
    private IDictionary<ConfigDocument, IDictionary<string, string>> namesByConfig = new Dictionary<ConfigDocument, IDictionary<string, string>>();
    /// <summary>
    /// For each config and resolved image name, these hold the 0-based global shape number and the
    /// 0-based in-page shape index where the image was first met.
    /// </summary>
    private readonly Dictionary<ConfigDocument, Dictionary<string, int>> imagePageByConfig = new Dictionary<ConfigDocument, Dictionary<string, int>>();
    private readonly Dictionary<ConfigDocument, Dictionary<string, int>> imageShapeByConfig = new Dictionary<ConfigDocument, Dictionary<string, int>>();
    /// <summary>
    /// Maps a 1-based global shape number to the 1-based shape index within its page.
    /// </summary>
    private readonly Dictionary<int, int> pageShapeMap = new Dictionary<int, int>();
    /// <summary>
    /// Tagged shape entries grouped by tag. AddImageLabels reads them for the current page.
    /// </summary>
    private readonly Dictionary<int, List<LabeledPriorityNode>> imagesByPage = new Dictionary<int, List<LabeledPriorityNode>>();
    /// <summary>
    /// Entries of the current config grouped by link name. The map is rebuilt for each page in
    /// BeginGroup.
    /// </summary>
    private readonly Dictionary<string, List<LabeledPriorityNode>> linksByName = new Dictionary<string, List<LabeledPriorityNode>>();
    /// <summary>
    /// Clip targets of enclosing paths. CreateElementKey uses the top entry when a node has no
    /// target of its own, and OnLeavePath pops one entry for each path that has a target.
    /// </summary>
    private Stack<ReferenceBase> clipStack = new Stack<ReferenceBase>();
    /// <summary>
    /// Every distinct container seen in any shape, grouped by kind. IsKnownImage checks membership
    /// in the image list.
    /// </summary>
    private readonly IDictionary<ElementKind5, IList<ItemContainer>> objectsByKind = new Dictionary<ElementKind5, IList<ItemContainer>>();
    private readonly BoundsCalculator2 boundsCalculator = new BoundsCalculator2();
    /// <summary>
    /// At most one marker rectangle per 1-based page, filled by RegisterPage and exposed through
    /// GetRects.
    /// </summary>
    private IDictionary<int, List<RectangleF>> pageRects = new Dictionary<int, List<RectangleF>>();

    /// <summary>
    /// Full renderer bound to a document. BeginRun creates its stacks and element lists.
    /// </summary>
    internal ShapeRenderer3(PresentationDocument a, RenderState8 b) : base(a)
    {
        renderState = b;
    }

    /// <summary>
    /// Renderer with no document whose opacity stack starts at the given value, so brush creation
    /// can Peek before any image pushes its own factor.
    /// </summary>
    internal ShapeRenderer3(float a, RenderState8 b) : base(null)
    {
        this.renderState = b;
        this.groupStack = new Stack<StyledElement3>();
        this.opacityStack = new Stack<float>();
        this.opacityStack.Push(a);
    }

    /// <summary>
    /// Path-only instance created by BuildPaths. It has no stacks and is driven through
    /// CollectPaths, whose form and segment callbacks touch only the path fields.
    /// </summary>
    internal ShapeRenderer3(bool a, bool b) : base(null)
    {
        this.clipOnly = a;
        this.hasDashPattern = b;
    }

    internal List<List<SizedItem>> GetElementGroups()
    {
        return this.elementGroups;
    }

    /// <summary>
    /// Rebuilds the per-run indexes. LoadSelectedPages has to come before PrepareDocument, which
    /// filters by selectedPages. The name copies must also exist before PrepareDocument generates
    /// names into them.
    /// </summary>
    internal override void BeginRun()
    {
        this.LoadSelectedPages();
        this.pageObjectIndex.Clear();
        this.namesByConfig.Clear();

        // Only the first entry per config is copied. Each copy is a new dictionary built from the
        // tracer's table for that key.
        foreach (var temp in GetTracer().GetNames())
        {
            if (!this.namesByConfig.ContainsKey(temp.Key))
            {
                this.namesByConfig.Add(temp.Key, new Dictionary<string, string>(GetTracer().GetNames()[temp.Key]));
            }
        }

        this.imagePageByConfig.Clear();
        this.imageShapeByConfig.Clear();
        this.pageShapeMap.Clear();
        this.imagesByPage.Clear();
        this.clipStack.Clear();
        this.objectsByKind.Clear();

        // PrepareDocument walks every page and shape once, filling pageObjectIndex, the image and
        // object maps, and pageRects.
        this.PrepareDocument();

        // Fresh lists and stacks are made each run, so no group or opacity from an earlier run
        // survives.
        this.elementGroups = new List<List<SizedItem>>();
        this.groupStack = new Stack<StyledElement3>();
        this.opacityStack = new Stack<float>();
    }

    internal override void EndRun()
    {
        // Clears the font cache that text rendering built up, once the loop completes.
        FontCache6.GetInstance().Clear();
    }

    /// <summary>
    /// Opens the list for the next page and resets the per-page shape index. It then indexes the
    /// current config's links by name for AddLinkLabels.
    /// </summary>
    internal override void BeginGroup()
    {
        this.elementGroups.Add(new List<SizedItem>());
        this.shapeIndex = 0;
        this.groupIndex++;
        this.linksByName.Clear();

        this.CollectLinks();
    }

    internal override void EndGroup()
    {
    }

    /// <summary>
    /// Ends a text group by popping the group and opacity pushed for it. It then rewrites the
    /// collected text blocks to use the fonts returned by BuildDocuments. A null mapping drops the
    /// collected blocks without changing them.
    /// </summary>
    internal override void OnText(SizedElement a)
    {
        this.groupStack.Pop();
        this.opacityStack.Pop();

        var mapping = FontCache6.GetInstance().BuildDocuments();

        if (mapping == null)
        {
            textBlocks.Clear();
        }
        else
        {
            foreach (var par in textBlocks)
            {
                // Blocks whose font settings have no mapped replacement are left as they are.
                if (!mapping.TryGetValue(par.Key, out ItemSettings temp))
                    continue;

                foreach (var cg in par.Value)
                {
                    // Each block is replaced in place: the copy is inserted at the removed block's
                    // index, so sibling order in the parent is unchanged.
                    var container = (CompositeNode4)cg.GetParent();
                    var index = container.IndexOfChild(cg);
                    container.RemoveChildAt(index);

                    // The copy keeps the old font's size and style but uses the mapped settings.
                    // It also carries over the annotation, frame, border and resource.
                    var copy = new TextBlock2(new TextFont(cg.GetFont().GetSize(), cg.GetFont().GetStyle(), temp), cg.GetStyleSource(), cg.GetTextRun(), cg.GetLocation(), cg.GetText(), cg.GetSize(), cg.GetTolerance());
                    copy.SetAnnotation(cg.GetTree());
                    copy.SetFrame(cg.GetFrame());
                    copy.SetBorder(cg.GetBorder());
                    copy.SetResource(cg.GetResource());
                    container.InsertChild(index, copy);
                }
            }

            textBlocks.Clear();

            {
                if (GetTracer().IsDebug())
                {
                    SvgParser.LogMessage(string.Format(StringDecoder2.GetString(1581224439), System.DateTime.Now, this.currentPage));
                }
            }
        }
    }

    /// <summary>
    /// Ends a path group. When the group has a soft mask, it is taken out of its parent and
    /// replaced by a masked image of the group, followed by a clone filled with an opaque solid
    /// brush. Without a mask the group stays as built.
    /// </summary>
    internal override void OnLeavePath(ConstraintCarrier a)
    {
        var group = this.groupStack.Pop();
        this.opacityStack.Pop();
        // A path with a target has a clip entry, so exactly one is popped here to keep clipStack
        // matched.
        if (a.GetTarget() != null)
        {
            this.clipStack.Pop();
        }

        // The mask brush is measured over the group's own bounds, so an image brush is rasterized
        // to that rectangle.
        this.CreatePathBrush(a, this.boundsCalculator.MeasureBounds(group), out var brush);
        if (brush != null)
        {
            this.groupStack.Peek().RemoveChild(group);
            var masked = this.CloneWithBrush(group, new SolidFillBrush(ColorValue9.Opaque));
            this.AddToCurrentGroup(this.CreateMaskedImage(group, brush));
            this.AddToCurrentGroup(masked);
        }
    }

    /// <summary>
    /// Builds the fill and stroke nodes of one shape layer and adds them to the current group. With
    /// no path it returns false without pushing opacity, and OnImage mirrors this by not popping.
    /// Otherwise it pushes the parent opacity times the layer's scale and returns true. Example:
    /// parent 0.5 and scale 0.8 push 0.4.
    /// </summary>
    internal override bool ShouldVisitImage(ShapeLayer2 a)
    {
        if (a.GetPath() == null)
            return false;

        this.opacityStack.Push(this.opacityStack.Peek() * a.GetScale());

        TransformMatrix4 b = null;

        // The layer's matrix is kept for the nodes only when it exists and IsInvertible is false.
        // Otherwise b stays null and the nodes get no matrix.
        if (a.GetMatrix() != null && !a.GetMatrix().IsInvertible())
        {
            b = a.GetMatrix().AsNativeMatrix().ToTransform();
        }

        GraphicsPath2 c, d, e;
        {
            // A nested path collector returns [fill, stroke]. The dash flag keeps single-path
            // stroke figures open when the layer has a non-empty dash array.
            var tmp = this.BuildPaths(a.GetPath(), false, null == a.DashPattern() ? false : a.DashPattern().Length > 0);
            c = tmp[0];
            d = tmp[1];
        }

        // The clip outline is collected in clip-only mode, where all geometry lands in the fill
        // slot.
        e = this.BuildPaths(a.GetClipPath(), true, false)[0];

        // If either path carries a non-identity matrix, that matrix is baked into the points and
        // removed. The clip is baked only in that case, and only if its own matrix is also
        // non-identity.
        bool transformed = (c != null && c.GetTree() != null && !c.GetTree().IsIdentity()) ||
            (d != null && d.GetTree() != null && !d.GetTree().IsIdentity());
        if (transformed)
        {
            if (c != null)
            {
                c.ApplyMatrix(c.GetTree());
                c.SetMatrix(null);
            }
            if (d != null)
            {
                d.ApplyMatrix(d.GetTree());
                d.SetMatrix(null);
            }
        }

        if (e != null)
        {
            if (transformed && e.GetTree() != null && !e.GetTree().IsIdentity())
            {
                e.ApplyMatrix(e.GetTree());
                e.SetMatrix(null);
            }

            // Each path gets its own deep copy of the clip, so a change to one path's clip does
            // not reach the other.
            if (c != null)
            {
                c.SetNode(e.DeepCopy());
            }
            if (d != null)
            {
                d.SetNode(e.DeepCopy());
            }
        }

        // Returns three brushes, built from the fill brush, the stroke brush and the soft mask.
        // Each is solid when its source is an ObjectHandle and rasterized otherwise.
        this.CreateBrushes(a, out var visualObject, out var newVisualObject, out var brushFill);

        if (c != null)
        {
            c.SetStrokePaint(visualObject);
        }

        // The stroke is configured only when a stroke brush exists and the width is positive. Its
        // fill paint is transparent so only the outline shows.
        if (d != null && newVisualObject != null && a.LineWidth() > 0)
        {
            d.SetFillPaint(new StrokeStyle5(ColorValue9.Transparent));
            // Caps and join are mapped by enum name, so the source enum names must match the
            // LineCap, DashCap and LineJoin names. Otherwise Enum.Parse throws ArgumentException,
            // which Refresh hands to listener.OnError.
            d.GetStroke().StartCap((LineCap)Enum.Parse(typeof(LineCap), a.InnerPaint().ToString()));
            d.GetStroke().EndCap((LineCap)Enum.Parse(typeof(LineCap), a.OuterPaint().ToString()));
            // A Square line cap becomes a Flat dash cap, and the dash offset moves by 0.5. Other
            // caps are mapped by name.
            d.GetStroke().DashCap(a.Transform() == LineCapStyle2.Square ? System.Drawing.Drawing2D.DashCap.Flat : (System.Drawing.Drawing2D.DashCap)Enum.Parse(typeof(System.Drawing.Drawing2D.DashCap), a.Transform().ToString()));
            d.GetStroke().DashOffset(a.Opacity() + (a.Transform() == LineCapStyle2.Square ? 0.5f : 0.0f));
            d.GetStroke().LineJoin((LineJoin)Enum.Parse(typeof(LineJoin), a.ClipSettings().ToString()));
            d.GetStroke().MiterLimit(a.MiterLimit());

            float[] dashPattern = BuildDashPattern(a.DashPattern(), a.Transform());
            // BuildDashPattern returns null when there are no dashes. The stroke is then reset to
            // solid with zero offset and flat caps, undoing the values set above.
            if (dashPattern != null)
            {
                d.GetStroke().DashPattern(dashPattern);
            }
            else
            {
                d.GetStroke().DashStyle(System.Drawing.Drawing2D.DashStyle.Solid);
                d.GetStroke().DashOffset(0);
                d.GetStroke().DashCap(System.Drawing.Drawing2D.DashCap.Flat);
            }
            d.GetStroke().Width(a.LineWidth());
            d.GetStroke().Brush(newVisualObject);
        }

        // The fill node is added when it has paint, a target or an enclosing clip. With a soft
        // mask, a masked image of the node is added instead of the node itself.
        if (c != null && (c.GetStrokePaint() != null || a.GetTarget() != null || this.clipStack.Count > 0))
        {
            c.SetMatrix(b);
            this.AddToCurrentGroup(brushFill == null ? (Node5)c : this.CreateMaskedImage(c, brushFill));
            // The clip key comes from the node's own target or, without one, from the innermost
            // enclosing clip. Link labels are placed at the node's untransformed bounds.
            c.SetClipPath(this.CreateElementKey(c, a.GetTarget()));
            this.AddLinkLabels(c, a.name);
        }
        // The stroke node follows the same rule, with paint meaning a stroke brush and a positive
        // width.
        if (d != null && ((newVisualObject != null && a.LineWidth() > 0) || a.GetTarget() != null || this.clipStack.Count > 0))
        {
            d.SetMatrix(b);
            this.AddToCurrentGroup(brushFill == null ? (Node5)d : this.CreateMaskedImage(d, brushFill));
            d.SetClipPath(this.CreateElementKey(d, a.GetTarget()));
            this.AddLinkLabels(d, a.name);
        }
        return true;
    }

    /// <summary>
    /// Pops the opacity pushed by ShouldVisitImage. The null-path test matches the early return
    /// there, which pushed nothing.
    /// </summary>
    internal override void OnImage(ShapeLayer2 a)
    {
        if (a.GetPath() == null)
            return;

        this.opacityStack.Pop();
    }

    /// <summary>
    /// Pops the item's opacity level, so the stack must hold one for it.
    /// </summary>
    internal override void OnPositionedItem(PositionedItem a)
    {
        this.opacityStack.Pop();
    }

    /// <summary>
    /// Records how many paths the form has and its fill rule before any segment is visited. Rule 0
    /// maps to Alternate (even-odd) and any other value to Winding.
    /// </summary>
    internal override void OnEnterForm(PathElement2 a)
    {
        this.pathCount = a.GetPathList().Count;
        this.fillMode = (int)a.GetFillRule() == 0 ? FillMode.Alternate : FillMode.Winding;
    }

    /// <summary>
    /// After the form's segments, applies the form's matrix to both collected paths. It does
    /// nothing when the matrix is missing or IsInvertible reports true.
    /// </summary>
    internal override void OnLeaveForm(PathElement2 a)
    {
        if (a.GetMatrix() == null || a.GetMatrix().IsInvertible())
            return;

        if (fillPath != null)
        {
            fillPath.SetMatrix(a.GetMatrix().AsNativeMatrix().ToTransform());
        }

        if (strokePath != null)
        {
            strokePath.SetMatrix(a.GetMatrix().AsNativeMatrix().ToTransform());
        }
    }

    /// <summary>
    /// Starts a figure at the item's anchor. The fill figure opens at once when the item is visible
    /// or in clip-only mode, and an item with no segments gets a single point so the figure is not
    /// empty. The stroke figure only opens with the first enabled segment.
    /// </summary>
    internal override bool ShouldVisitAnnotation(ShapeGroup a)
    {
        fillCurrent = a.IsVisible();
        if (fillCurrent || clipOnly)
        {
            var op = StartFillFigure(a.GetAnchorPoint());
            if (a.ItemCount() == 0)
                op.AddPointArray(new PointF[] { fillPoint });
        }
        strokePoint = a.GetAnchorPoint();
        return true;
    }

    /// <summary>
    /// For a collapsed item whose stroke did not end at the anchor, closes the stroke figure by
    /// adding the anchor as a last point. The figure is marked closed only in a single-path form
    /// without dashes, so dashed or multi-path outlines stay open.
    /// </summary>
    internal override void OnAnnotation(ShapeGroup a)
    {
        if (a.IsCollapsed() && strokePath != null && strokePoint != a.GetAnchorPoint())
        {
            var op = (ClosedPath)strokePath[strokePath.GetChildCount() - 1];
            op.AddPointArray(new PointF[] { a.GetAnchorPoint() });

            if (pathCount == 1 && !hasDashPattern)
            {
                op.SetClosed(true);
            }
        }
        // Resetting strokeOpen makes the next item's first stroked segment start a new figure.
        strokeOpen = false;
    }

    /// <summary>
    /// Adds an elliptical arc from the current point to the item's position. Fill geometry always
    /// follows the arc. The stroke gets it only when the segment is enabled, continuing the open
    /// figure or starting a new one at strokePoint.
    /// </summary>
    internal override void OnShading(RotatedStamp a)
    {
        if (clipOnly || fillCurrent)
        {
            var op = (ClosedPath)fillPath[fillPath.GetChildCount() - 1];
            AddArc(fillPoint, a.GetPosition(), a.GetSize(), a.GetRotation(), a.GetVisible(), a.GetDirection() == TextDirection.Clockwise, op);
            fillPoint = a.GetPosition();
        }

        if (!clipOnly && a.GetEnabled())
        {
            var op = strokeOpen ? (ClosedPath)strokePath[strokePath.GetChildCount() - 1] : this.StartStrokeFigure(strokePoint);
            AddArc(strokePoint, a.GetPosition(), a.GetSize(), a.GetRotation(), a.GetVisible(), a.GetDirection() == TextDirection.Clockwise, op);
        }
        // strokePoint advances even for a disabled segment, so a later stroked segment starts
        // where this one ended.
        strokePoint = a.GetPosition();
        strokeOpen = a.GetEnabled();
    }

    /// <summary>
    /// Adds a polyline; an empty point list is ignored. In a new figure the first segment is
    /// prefixed with the current point, and repeated consecutive points are dropped. Example:
    /// fillPoint (0,0) and points [(0,0),(5,0),(5,0),(5,5)] in an empty figure give
    /// [(0,0),(5,0),(5,5)].
    /// </summary>
    internal override void OnPattern(ExpressionNode a)
    {
        if (a.GetPoints().Length == 0) return;

        if (clipOnly || fillCurrent)
        {
            var op = (ClosedPath)fillPath[fillPath.GetChildCount() - 1];

            var pts = new List<PointF>();
            if (op.GetChildCount() == 0)
            {
                pts.Add(fillPoint);
            }

            pts.AddRange(a.GetPoints());
            RemoveDuplicates(pts);

            // The list holds at least one point because of the length check above. Its last point
            // becomes fillPoint.
            fillPoint = pts[pts.Count - 1];
            op.AddPointArray(pts.ToArray());
        }

        if (!clipOnly && a.GetEnabled())
        {
            var op = strokeOpen ? (ClosedPath)strokePath[strokePath.GetChildCount() - 1] : this.StartStrokeFigure(strokePoint);

            var pts = new List<PointF>();
            if (op.GetChildCount() == 0)
            {
                pts.Add(strokePoint);
            }

            pts.AddRange(a.GetPoints());
            RemoveDuplicates(pts);

            op.AddPointArray(pts.ToArray());
        }

        // The stroke cursor moves to the last point even when the segment was not stroked.
        strokePoint = a.GetPoints()[a.GetPoints().Length - 1];
        strokeOpen = a.GetEnabled();
    }

    /// <summary>
    /// Adds cubic segments, reading the points in triples of control, control and end relative to
    /// the running point. The point count is therefore expected to be a multiple of 3.
    /// </summary>
    internal override void OnBezier(ExpressionNode6 a)
    {
        if (a.GetPoints().Length == 0) return;

        if (clipOnly || fillCurrent)
        {
            var op = (ClosedPath)fillPath[fillPath.GetChildCount() - 1];
            for (int i = 0; i < a.GetPoints().Length; i += 3)
            {
                PointF leftCtrl = a.GetPoints()[i];
                PointF rightCtrl = a.GetPoints()[i + 1];
                PointF next = a.GetPoints()[i + 2];

                // A curve whose four points all round to the same value at two decimals is added
                // as a straight line and skipped here, leaving fillPoint unchanged.
                if (!AddBezierOrLine(fillPoint, leftCtrl, rightCtrl, next, op))
                    continue;

                op.AddBeziers(new PointF[] { fillPoint, leftCtrl, rightCtrl, next });
                fillPoint = next;
            }
        }

        if (!clipOnly && a.GetEnabled())
        {
            var op = strokeOpen ? (ClosedPath)strokePath[strokePath.GetChildCount() - 1] : this.StartStrokeFigure(strokePoint);
            for (int i = 0; i < a.GetPoints().Length; i += 3)
            {
                PointF leftCtrl = a.GetPoints()[i];
                PointF rightCtrl = a.GetPoints()[i + 1];
                PointF next = a.GetPoints()[i + 2];

                if (!AddBezierOrLine(strokePoint, leftCtrl, rightCtrl, next, op))
                    continue;

                op.AddBeziers(new PointF[] { strokePoint, leftCtrl, rightCtrl, next });
                strokePoint = next;
            }
        }
        // After the loop strokePoint becomes the last point whether or not the stroke was drawn,
        // so the next segment starts there.
        strokePoint = a.GetPoints()[a.GetPoints().Length - 1];
        strokeOpen = a.GetEnabled();
    }

    /// <summary>
    /// Adds quadratic segments from pairs of control and end points. Each pair becomes a cubic
    /// whose controls lie two thirds of the way from the ends toward the quadratic control.
    /// Example: start (0,0), control (3,3) and end (6,0) give cubic controls (2,2) and (4,2).
    /// </summary>
    internal override void OnQuadratic(LeafHandle a)
    {
        if (a.GetPoints().Length == 0) return;

        if (clipOnly || fillCurrent)
        {
            for (int i = 0; i < a.GetPoints().Length; i += 2)
            {
                var op = (ClosedPath)fillPath[fillPath.GetChildCount() - 1];
                var next = a.GetPoints()[i + 1];

                PointF leftCtrl = new PointF(QuadraticControl(fillPoint.X, a.GetPoints()[i].X), QuadraticControl(fillPoint.Y, a.GetPoints()[i].Y));
                PointF rightCtrl = new PointF(QuadraticControl(next.X, a.GetPoints()[i].X), QuadraticControl(next.Y, a.GetPoints()[i].Y));

                if (!AddBezierOrLine(fillPoint, leftCtrl, rightCtrl, next, op))
                    continue;

                op.AddBeziers(new PointF[] { fillPoint, leftCtrl, rightCtrl, next });
                fillPoint = next;
            }
        }

        if (!clipOnly && a.GetEnabled())
        {
            var op = strokeOpen ? (ClosedPath)strokePath[strokePath.GetChildCount() - 1] : this.StartStrokeFigure(strokePoint);
            for (int i = 0; i < a.GetPoints().Length; i += 2)
            {
                var next = a.GetPoints()[i + 1];
                PointF leftCtrl = new PointF(QuadraticControl(strokePoint.X, a.GetPoints()[i].X), QuadraticControl(strokePoint.Y, a.GetPoints()[i].Y));
                PointF rightCtrl = new PointF(QuadraticControl(next.X, a.GetPoints()[i].X), QuadraticControl(next.Y, a.GetPoints()[i].Y));

                if (!AddBezierOrLine(strokePoint, leftCtrl, rightCtrl, next, op))
                    continue;

                op.AddBeziers(new PointF[] { strokePoint, leftCtrl, rightCtrl, next });
                strokePoint = next;
            }
        }
        strokePoint = a.GetPoints()[a.GetPoints().Length - 1];
        strokeOpen = a.GetEnabled();
    }

    /// <summary>
    /// Shadow subtrees are never entered, so OnShadow has nothing to do.
    /// </summary>
    internal override bool ShouldVisitShadow(IDisplayNamed a)
    {
        return false;
    }

    internal override void OnShadow(IDisplayNamed a)
    {
    }

    /// <summary>
    /// Adds a node to the top group. With no group on the stack, the node is dropped.
    /// </summary>
    private void AddToCurrentGroup(Node5 a)
    {
        if (this.groupStack.Count > 0)
        {
            this.groupStack.Peek().AddChild(a);
        }
    }

    /// <summary>
    /// Pushes a new empty group so every node added while visiting the container goes into it, then
    /// returns that group. The leave callbacks, such as OnLeavePath and OnText, do the pop.
    /// </summary>
    internal Node5 BuildGroup(ItemContainer a)
    {
        var gcPath = new StyledElement3();
        this.groupStack.Push(gcPath);
        a.Accept(this);

        return gcPath;
    }

    /// <summary>
    /// Visits the form and returns its fill and stroke paths. Either entry is null when no figure
    /// of that kind was started.
    /// </summary>
    internal GraphicsPath2[] CollectPaths(PathElement2 a)
    {
        a.Accept(this);
        return new[] { this.fillPath, this.strokePath };
    }

    /// <summary>
    /// A null value list leaves selectedPages unchanged. PrepareDocument treats a null
    /// selectedPages as all shapes.
    /// </summary>
    private void LoadSelectedPages()
    {
        if (this.renderState.GetValues() == null)
            return;

        this.selectedPages = new List<int>((IEnumerable<int>)this.renderState.GetValues());
    }

    /// <summary>
    /// Indexes the current config's shape entries whose target is a NamedExpression by image name.
    /// The name is the expression's own name, or the resolved mapping for the bare name. Entries
    /// without a usable name are skipped.
    /// </summary>
    private void CollectLinks()
    {
        List<LabeledPriorityNode> shapes;
        if (!GetTracer().GetShapesByConfig().TryGetValue(GetTracer().CurrentConfig().Value, out var items))
            return;

        foreach (var k in items)
        {
            var stack = k.GetTarget() as NamedExpression;
            if (stack == null)
                continue;

            string imageName;
            if (stack.GetExpression() != null)
            {
                imageName = stack.GetExpression().name;
            }
            else
            {
                imageName = this.ResolveName(stack.GetName());
            }

            if (string.IsNullOrEmpty(imageName))
                continue;

            if (!this.linksByName.TryGetValue(imageName, out shapes))
            {
                this.linksByName.Add(imageName, shapes = new List<LabeledPriorityNode>());
            }

            shapes.Add(k);
        }
    }

    /// <summary>
    /// Looks the name up in the current config's copy. It returns null when the config or the name
    /// is unknown, and also when the name is mapped to null.
    /// </summary>
    private string ResolveName(string a)
    {
        if (!this.namesByConfig.ContainsKey(GetTracer().CurrentConfig().Value))
            return null;

        return this.namesByConfig[GetTracer().CurrentConfig().Value].ContainsKey(a) ? this.namesByConfig[GetTracer().CurrentConfig().Value][a] : null;
    }

    /// <summary>
    /// Walks every page and shape once to assign numbers and names. pg is a running 1-based number
    /// over all shapes of all pages, while obj counts only selected shapes. Example: with
    /// selectedPages {2, 4}, shape 2 maps to 1 and shape 4 to 2 in pageObjectIndex.
    /// </summary>
    private void PrepareDocument()
    {
        int pg = 1, obj = 1;
        GetTracer().ResetProgress();
        for (int j = 0; j < DocumentPages.GetPageCount(); j++)
        {
            DocumentPages.SelectPage(j + 1);

            for (int i = 0; i < DocumentPages.GetShapeCount(); i++)
            {
                DocumentPages.SelectShape(i + 1);

                if (this.selectedPages == null || this.selectedPages.Contains(pg))
                {
                    // When the render state also supplies columns, each column is given the page,
                    // shape, global number and selected position of the shape.
                    var flex = renderState as IColumnSource;
                    if (flex != null)
                    {
                        foreach (ElementListener temp in flex.GetColumns())
                        {
                            temp.SetPlacement(new Placement3<GraphicsWrapper>(new GraphicsWrapper(DocumentPages), j + 1, i + 1, pg, obj));
                        }
                    }

                    this.pageObjectIndex.Add(pg, obj);
                    obj++;
                }

                // Names and objects are registered for every shape, selected or not, using the
                // 0-based shape index and global number.
                this.RegisterPage(i, pg - 1);
                pg++;

                GetTracer().Advance();
                if (GetTracer().IsCancelled())
                {
                    break;
                }
            }

            // Images are collected after each page. Entries already present are ignored, so
            // repeated passes over the same config add nothing.
            CollectImages();

            if (GetTracer().IsCancelled())
            {
                break;
            }
        }

        GetTracer().FinishProgress();

        // Runs a collection, waits for finalizers and collects again, so objects released by
        // finalizers are reclaimed before rendering begins.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    /// <summary>
    /// Groups the current config's entries whose target is a TaggedNode by tag in imagesByPage,
    /// keeping each entry once per tag.
    /// </summary>
    private void CollectImages()
    {
        List<LabeledPriorityNode> shapes;
        if (!GetTracer().GetShapesByConfig().TryGetValue(GetTracer().CurrentConfig().Value, out var items))
            return;

        foreach (var k in items)
        {
            if (!(k.GetTarget() is TaggedNode))
            {
                continue;
            }

            var hc = ((TaggedNode)k.GetTarget()).GetTag();
            if (!this.imagesByPage.TryGetValue(hc, out shapes))
            {
                this.imagesByPage.Add(hc, shapes = new List<LabeledPriorityNode>());
            }

            if (!shapes.Contains(k))
            {
                shapes.Add(k);
            }
        }
    }

    /// <summary>
    /// Registers one shape. It first makes sure references and images have names, then records the
    /// shape's objects under those names. pg is the 0-based global shape number, stored 1-based in
    /// pageRects and pageShapeMap.
    /// </summary>
    private void RegisterPage(int u, int pg)
    {
        this.AssignNames(ElementKind5.Reference);
        this.AssignNames(ElementKind5.Image);
        this.RegisterObjects(pg, u);
        // Both conditions add the same 10 by 10 rectangle, and AddRect keeps only the first per
        // page, so a page gets one marker if either condition holds.
        if (GetTracer().HasPageContent(pg + 1))
        {
            this.AddRect(pg + 1, new RectangleF(0, 0, 10, 10));
        }
        if (GetTracer().CurrentEntry().Value.GetResources().GetObjectsByKind().ContainsKey(ElementKind5.Image))
        {
            this.AddRect(pg + 1, new RectangleF(0, 0, 10, 10));
        }

        // Add throws on a repeated key. Keys stay unique because pg rises by one per shape and the
        // map is cleared in BeginRun.
        this.pageShapeMap.Add(pg + 1, u + 1);
    }

    /// <summary>
    /// Gives names to unnamed objects of one kind in the current shape. A name listed for the
    /// config but mapped to null gets a generated name in the copy, and other listed names stay as
    /// they are. An unlisted object with an empty name gets a generated name written onto the
    /// object.
    /// </summary>
    private void AssignNames(ElementKind5 a)
    {
        if (!GetTracer().CurrentEntry().Value.GetResources().GetObjectsByKind().TryGetValue(a, out var temp))
        {
            return;
        }

        IDictionary<string, string> names;
        string existing;

        foreach (ItemContainer k in temp)
        {
            switch (a)
            {
                case ElementKind5.Reference:
                    var expression = ((ElementWrapper)(object)k).GetTarget() as NamedExpression;

                    if (expression == null)
                        continue;

                    // A bare name already present in the copy is handled there, and the object
                    // itself is not renamed.
                    if (expression.GetExpression() == null)
                    {
                        if (this.namesByConfig.TryGetValue(GetTracer().CurrentConfig().Value, out names)
                            && names.TryGetValue(expression.GetName(), out existing))
                        {
                            if (existing == null)
                            {
                                names[expression.GetName()] = this.CreateUniqueName();
                            }
                            continue;
                        }
                    }

                    if (expression.GetExpression() != null && string.IsNullOrEmpty(expression.GetExpression().name))
                    {
                        expression.GetExpression().name = this.CreateUniqueName();
                    }

                    break;

                case ElementKind5.Image:
                    if (!string.IsNullOrEmpty(k.name) && this.namesByConfig.TryGetValue(GetTracer().CurrentConfig().Value, out names)
                        && names.TryGetValue(k.name, out existing))
                    {
                        if (existing == null)
                        {
                            names[k.name] = this.CreateUniqueName();
                        }
                    }
                    else if (string.IsNullOrEmpty(k.name))
                    {
                        k.name = this.CreateUniqueName();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Draws ids from the tracer with a fixed prefix until the name is not a key of the current
    /// config's name copy. Each collision calls NextId again.
    /// </summary>
    private string CreateUniqueName()
    {
        string name;
        do
        {
            name = StringDecoder2.GetString(1580565994) + GetTracer().NextId(StringDecoder2.GetString(1580565994));
        }
        while (this.namesByConfig.ContainsKey(GetTracer().CurrentConfig().Value)
              && this.namesByConfig[GetTracer().CurrentConfig().Value].ContainsKey(name));

        return name;
    }

    /// <summary>
    /// Adds each object of the current shape to objectsByKind once per kind. For images it also
    /// records, under the resolved or raw name, the first global shape number and in-page shape
    /// index seen. Later occurrences keep those first values.
    /// </summary>
    private void RegisterObjects(int a, int b)
    {
        foreach (ElementKind5 temp in GetTracer().CurrentEntry().Value.GetResources().GetObjectsByKind().Keys)
        {
            IList<ItemContainer> objectsByGroup;
            if (!this.objectsByKind.TryGetValue(temp, out objectsByGroup))
            {
                this.objectsByKind.Add(temp, objectsByGroup = new List<ItemContainer>());
            }

            foreach (ItemContainer k in GetTracer().CurrentEntry().Value.GetResources().GetObjectsByKind()[temp])
            {
                if (!objectsByGroup.Contains(k))
                {
                    objectsByGroup.Add(k);
                }

                if (temp != ElementKind5.Image)
                {
                    continue;
                }

                string imgName = this.ResolveName(k.name) ?? k.name;

                Dictionary<string, int> dict;
                if (!this.imagePageByConfig.TryGetValue(GetTracer().CurrentConfig().Value, out dict))
                {
                    this.imagePageByConfig.Add(GetTracer().CurrentConfig().Value, dict = new Dictionary<string, int>());
                }

                if (!dict.ContainsKey(imgName))
                {
                    dict.Add(imgName, a);
                }

                if (!this.imageShapeByConfig.TryGetValue(GetTracer().CurrentConfig().Value, out dict))
                {
                    this.imageShapeByConfig.Add(GetTracer().CurrentConfig().Value, dict = new Dictionary<string, int>());
                }

                if (!dict.ContainsKey(imgName))
                {
                    dict.Add(imgName, b);
                }
            }
        }
    }

    /// <summary>
    /// Keeps only the first rectangle recorded for a page.
    /// </summary>
    private void AddRect(int a, RectangleF b)
    {
        if (!this.pageRects.ContainsKey(a))
        {
            this.pageRects.Add(a, new List<RectangleF>() { b });
        }
    }

    public IDictionary<int, List<RectangleF>> GetRects()
    {
        return this.pageRects;
    }

    /// <summary>
    /// Shape-level lookup in the raw picture data for the current group and shape. Unlike the group
    /// and global lookups, it is not cached.
    /// </summary>
    private IRenderable FindShapeResource(string a)
    {
        var objC = DocumentPages.GetPictureRaw(this.groupIndex, this.shapeIndex);
        return objC == null ? null : objC.Find(a);
    }

    /// <summary>
    /// Treats a non-array or an empty array as absent.
    /// </summary>
    private GroupNode3 FindShapeArray(string a)
    {
        var oArr = this.FindShapeResource(a) as GroupNode3;
        return oArr == null || oArr.GetChildCount() == 0 ? null : oArr;
    }

    /// <summary>
    /// Group-level lookup, cached per name and groupIndex. Failed lookups are not stored, so they
    /// are retried on every call.
    /// </summary>
    private IRenderable FindGroupResource(string a)
    {
        IRenderable oJ;
        bool known = groupResources.TryGetValue(a, out var objC);
        if (known && objC.TryGetValue(this.groupIndex, out oJ))
        {
            return oJ;
        }

        var entries = DocumentPages.GetChartRaw(this.groupIndex);
        if (null == entries)
        {
            return null;
        }

        if (null == (oJ = entries.Find(a)))
        {
            return null;
        }

        if (!known)
        {
            objC = new Dictionary<int, IRenderable>();
            this.groupResources[a] = objC;
        }

        objC.Add(this.groupIndex, oJ);
        return oJ;
    }

    private GroupNode3 FindGroupArray(string a)
    {
        var oArr = this.FindGroupResource(a) as GroupNode3;
        return oArr == null || oArr.GetChildCount() == 0 ? null : oArr;
    }

    /// <summary>
    /// Global lookup in the raw text-box data, cached by name on success.
    /// </summary>
    private IRenderable FindGlobalResource(string a)
    {
        IRenderable objs;
        if (this.globalResources.TryGetValue(a, out objs))
        {
            return objs;
        }

        var objC = DocumentPages.GetTextBoxRaw();
        if (null == objC)
        {
            return null;
        }

        objs = objC.Find(a);
        if (null == objs)
        {
            return null;
        }

        this.globalResources.Add(a, objs);
        return objC.Find(a);
    }

    private GroupNode3 FindGlobalArray(string a)
    {
        var oArr = this.FindGlobalResource(a) as GroupNode3;
        return oArr == null || oArr.GetChildCount() == 0 ? null : oArr;
    }

    /// <summary>
    /// Works out a page size for the element. The size entry is searched in shape, group and global
    /// scope in that order. Without a dictionary in that entry, the size is estimated from the
    /// element and matched to the closest known paper size. In every branch, the final width and
    /// height order is chosen by comparing orientations.
    /// </summary>
    private Size GetPageSize(SizedElement a)
    {
        Size size;
        var arr = this.FindShapeArray(StringDecoder2.GetString(1580242939));
        if (arr == null)
        {
            arr = this.FindGroupArray(StringDecoder2.GetString(1580242939));
            if (arr == null)
            {
                arr = this.FindGlobalArray(StringDecoder2.GetString(1580242939));
            }
        }

        var width = 0;
        var height = 0;
        EnumBase pageSize = arr != null ? this.FindDictionary(arr) : null;
        if (pageSize == null || pageSize.GetChildCount() == 0)
        {
            // The estimate takes its width from the element's height and its height from the
            // element's width, each scaled by 0.75 before conversion.
            width = (int)UnitConversion.PointsToHundredthsOfMillimeter(a.GetHeight() * 0.75f);
            height = (int)UnitConversion.PointsToHundredthsOfMillimeter(a.GetWidth() * 0.75f);
            pageSize = PageSizeRegistry.PaperSize.FindClosest(new Size(width, height));
        }

        // Compared by reference with the registry's Unknown entry.
        if ((object)pageSize == PageSizeRegistry.PaperSize.Unknown)
        {
            // The sign of the product picks the order. Example: an element with height minus width
            // positive and a candidate 300 wide and 200 high give a positive product, so the size
            // stays 300 by 200; a negative or zero product swaps it.
            size = ((a.GetHeight() - a.GetWidth()) * (width - height) > 0) ? new Size(width, height) : new Size(height, width);
        }
        else
        {
            width = this.GetIntValue(pageSize, StringDecoder2.GetString(1580242819));
            height = this.GetIntValue(pageSize, StringDecoder2.GetString(1580242868));
            if (width != 0 && height != 0)
            {
                size = ((a.GetHeight() - a.GetWidth()) * (width - height) > 0) ? new Size(width, height) : new Size(height, width);
            }
            else
            {
                // When the dictionary lacks usable numbers, the paper is looked up by the array's
                // name, with A4 as the fallback.
                pageSize = PageSizeRegistry.PaperSize.FromName(arr.Name());
                if (pageSize == null)
                {
                    pageSize = PageSizeRegistry.PaperSize.A4;
                }

                width = this.GetIntValue(pageSize, StringDecoder2.GetString(1580242819));
                height = this.GetIntValue(pageSize, StringDecoder2.GetString(1580242868));
                size = ((a.GetHeight() - a.GetWidth()) * (width - height) > 0) ? new Size(width, height) : new Size(height, width);
            }
        }
        return size;
    }

    /// <summary>
    /// Reads a named integer from the dictionary. A literal value is parsed only if its kind is
    /// Default. A reference is resolved through shape, group and global scope and parsed under the
    /// same rule. Missing entries, other kinds and other value types give 0, and int.Parse throws
    /// on text that is not an integer.
    /// </summary>
    private int GetIntValue(EnumBase a, string b)
    {
        var i = a.FindChildByName(b) as NodeGroup3;
        int num = 0;
        if (i == null || i.GetChildCount() == 0)
        {
            num = 0;
        }
        else if (i[0] is ConfigItem)
        {
            if ((object)((ConfigItem)i[0]).GetKind() != ConfigKind.Default)
            {
                num = 0;
            }
            else
            {
                num = int.Parse(((ConfigItem)i[0]).GetText());
            }
        }
        else if (i[0] is XmlWrapper)
        {
            var op = this.FindShapeResource(((XmlWrapper)i[0]).Name()) as FontObject;
            if (op == null)
            {
                op = this.FindGroupResource(((XmlWrapper)i[0]).Name()) as FontObject;
                if (op == null)
                {
                    op = this.FindGlobalResource(((XmlWrapper)i[0]).Name()) as FontObject;
                }
            }

            if (op == null)
            {
                num = 0;
            }
            else if ((object)op.GetChildContent().GetKind() != ConfigKind.Default)
            {
                num = 0;
            }
            else
            {
                num = int.Parse(op.GetChildContent().GetText());
            }
        }
        return num;
    }

    /// <summary>
    /// Returns the first child that is an EnumBase, or null.
    /// </summary>
    private EnumBase FindDictionary(GroupNode3 a)
    {
        for (int i = 0; i < a.GetChildCount(); i++)
        {
            if (a[i] is EnumBase)
            {
                return (EnumBase)a[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gives a solid brush when the soft mask is an ObjectHandle. Otherwise a non-null mask gets an
    /// image brush rasterized over the given bounds, and a null mask gives null.
    /// </summary>
    private void CreatePathBrush(ConstraintCarrier a, RectangleF b, out ScaledSource c)
    {
        c = this.CreateSolidBrush(a.GetSoftMask());
        if (a.GetSoftMask() != null && c == null)
        {
            c = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetSoftMask(), b), a.GetSoftMask().GetValue(), b);
        }
    }

    /// <summary>
    /// Applies the same rule to a positioned item's background and soft mask.
    /// </summary>
    private void CreateBrushes(PositionedItem a, RectangleF b, out ScaledSource c, out ScaledSource d)
    {
        c = this.CreateSolidBrush(a.GetBackground());
        d = this.CreateSolidBrush(a.GetSoftMask());
        if (a.GetBackground() != null && c == null)
        {
            c = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetBackground(), b), a.GetBackground().GetValue(), b);
        }
        if (a.GetSoftMask() != null && d == null)
        {
            d = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetSoftMask(), b), a.GetSoftMask().GetValue(), b);
        }
    }

    /// <summary>
    /// Builds brushes for a shape layer's fill, stroke and soft mask. Bounds are measured at most
    /// once, when the first non-solid brush needs them. A stroke image brush is built only for a
    /// positive line width.
    /// </summary>
    private void CreateBrushes(ShapeLayer2 a, out ScaledSource b, out ScaledSource c, out ScaledSource d)
    {
        b = this.CreateSolidBrush(a.GetFillBrush());
        c = this.CreateSolidBrush(a.GetStrokeBrush());
        d = this.CreateSolidBrush(a.GetSoftMask());

        RectangleF boundingBox = RectangleF.Empty;
        if (a.GetFillBrush() != null && b == null)
        {
            boundingBox = this.MeasureImageBounds(a);
            b = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetFillBrush(), boundingBox), a.GetFillBrush().GetValue(), boundingBox);
        }
        if (a.GetStrokeBrush() != null && a.LineWidth() > 0 && c == null)
        {
            if (boundingBox == Rectangle.Empty)
            {
                boundingBox = this.MeasureImageBounds(a);
            }
            c = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetStrokeBrush(), boundingBox), a.GetStrokeBrush().GetValue(), boundingBox);
        }
        if (a.GetSoftMask() != null && d == null)
        {
            if (boundingBox == Rectangle.Empty)
            {
                boundingBox = this.MeasureImageBounds(a);
            }
            d = this.CreateImageBrush(this.codecLocator.CreateBrush(a.GetSoftMask(), boundingBox), a.GetSoftMask().GetValue(), boundingBox);
        }
    }

    /// <summary>
    /// Measures the layer's outline the way it is drawn. The stroked path is used when one exists,
    /// otherwise the primary path. The pen has the line width when there is a stroke brush and zero
    /// width otherwise.
    /// </summary>
    private RectangleF MeasureImageBounds(ShapeLayer2 a)
    {
        RectangleF boundingBox;
        using (GraphicsPathBuilder callback = new GraphicsPathBuilder(false, null != a.DashPattern() && (a.DashPattern().Length > 0)))
        {
            a.GetPath().Accept(callback);
            GraphicsPath path = callback.GetSecondaryPath() != null ? callback.GetSecondaryPath() : callback.GetPrimaryPath();
            using (var brush = new SolidBrush(Color.Empty))
            using (var pen = new Pen(brush, a.GetStrokeBrush() != null ? a.LineWidth() : 0))
            {
                boundingBox = path.GetBounds(callback.GetTransform(), pen);
            }
        }
        return boundingBox;
    }

    /// <summary>
    /// Only ObjectHandle values give a solid brush. Its alpha is the colour's alpha times the
    /// current opacity and the value, truncated, while the other channels are kept. Example: 255
    /// with opacity 0.5 and value 0.8 gives 102.
    /// </summary>
    private SolidFillBrush CreateSolidBrush(Fraction a)
    {
        if (!(a is ObjectHandle))
        {
            return null;
        }

        var clr = ((ObjectHandle)a).GetValue2().ToColor();
        return new SolidFillBrush(ColorValue9.FromArgb((int)(clr.A * this.opacityStack.Peek() * a.GetValue()), (int)clr.R, (int)clr.G, (int)clr.B));
    }

    /// <summary>
    /// Texture brushes are wrapped directly. Any other brush is painted into a bitmap the size of
    /// the bounds, with the bounds' corner shifted to the origin, and the fill is placed back at
    /// that corner. Example: bounds (10, 20, 50, 30) give a 50 by 30 bitmap drawn with offset -10,
    /// -20 and a fill translated by 10, 20.
    /// </summary>
    private ScaledSource CreateImageBrush(Brush a, float b, RectangleF c)
    {
        if (a is TextureBrush)
        {
            return this.CreateTextureBrush((TextureBrush)a, this.opacityStack.Peek() * b);
        }

        // Width and height are truncated to int, so bounds less than one unit wide or high give a
        // zero size, which the Bitmap constructor rejects with ArgumentException.
        var bitmap = new Bitmap((int)c.Width, (int)c.Height);
        bitmap.SetResolution(96, 96);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.Transform = new Matrix(1f, 0, 0f, 1f, -c.Left, -c.Top);

            g.FillRectangle(a, c);

            var bMap = new ImageFill2(bitmap);
            bMap.SetImageFormat(ImageFormat.Png);

            bMap.SetTransform(new TransformMatrix4(1f, 0, 0f, 1f, c.Left, c.Top));
            bMap.SetScale(this.opacityStack.Peek() * b);
            return bMap;
        }
    }

    /// <summary>
    /// Keeps the texture's image, transform and wrap mode and stores the opacity as the scale.
    /// </summary>
    private ImageFill2 CreateTextureBrush(TextureBrush a, float b)
    {
        ImageFill2 rv = new ImageFill2(a.Image);
        rv.SetImageFormat(ImageFormat.Png);
        rv.SetTransform(MatrixConverter.FromMatrix(a.Transform));
        rv.SetWrapMode(a.WrapMode);
        rv.SetScale(b);

        return rv;
    }

    /// <summary>
    /// Turns a dash array into dash and gap pairs. For a cap style other than 0, each dash gains
    /// 0.9999 and each gap loses it, never going below 0.0001. Pairs with a zero entry and an odd
    /// last value are dropped. Example: [3, 2] with a non-zero style gives [3.9999, 1.0001]. If no
    /// pairs remain it returns null, which the caller treats as a solid line.
    /// </summary>
    private static float[] BuildDashPattern(float[] a, LineCapStyle2 b)
    {
        if (a == null)
        {
            return null;
        }

        var offset = (int)b == 0 ? 0.0f : 0.9999f;

        var dash = new List<float>();
        for (int i = 0; i + 1 < a.Length; i += 2)
        {
            if (a[i].Equals(0f) || a[i + 1].Equals(0f))
            {
                continue;
            }
            dash.Add(a[i] + offset);
            dash.Add(Math.Max(a[i + 1] - offset, 0.0001f));
        }
        return dash.Count == 0 ? null : dash.ToArray();
    }

    /// <summary>
    /// Builds a new 32-bit ARGB bitmap that takes blue, green and red from a and alpha from b,
    /// pixel by pixel. All three buffers share the same format and width, so the output's stride is
    /// used for each, and b must be at least as large as a. In memory each pixel is stored as blue,
    /// green, red, alpha, so byte 3 is alpha.
    /// </summary>
    private static Bitmap CombineAlpha(Bitmap a, Bitmap b)
    {
        var rect = new Rectangle(0, 0, a.Width, a.Height);

        var data2 = b.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        var data1 = a.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

        var bytes2 = new byte[data2.Stride * a.Height];
        var bytes1 = new byte[data1.Stride * a.Height];

        Marshal.Copy(data2.Scan0, bytes2, 0, bytes2.Length);
        Marshal.Copy(data1.Scan0, bytes1, 0, bytes1.Length);

        var rv = new Bitmap(a.Width, a.Height, PixelFormat.Format32bppArgb);
        BitmapData data3 = rv.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        var bytes3 = new byte[data3.Stride * a.Height];

        for (int y = 0; y < a.Height; ++y)
        {
            var off = y * data3.Stride;
            for (int x = 0; x < a.Width; ++x)
            {
                bytes3[off + 4 * x + 0] = bytes1[off + 4 * x + 0];
                bytes3[off + 4 * x + 1] = bytes1[off + 4 * x + 1];
                bytes3[off + 4 * x + 2] = bytes1[off + 4 * x + 2];
                bytes3[off + 4 * x + 3] = bytes2[off + 4 * x + 3];
            }
        }

        // The source bitmaps are unlocked before the result bytes are copied back and the result
        // is unlocked.
        b.UnlockBits(data2);
        a.UnlockBits(data1);
        Marshal.Copy(bytes3, 0, data3.Scan0, bytes3.Length);
        rv.UnlockBits(data3);
        return rv;
    }

    /// <summary>
    /// Renders a path with a soft mask to a PNG image placed at the outline's bounds. The colours
    /// come from rendering the node normally and the alpha from filling its outline with the mask
    /// brush; CombineAlpha joins the two. 2.0833333 is 200/96, matching the 200 dpi bitmaps.
    /// </summary>
    private EditableImage CreateMaskedImage(GraphicsPath2 a, ScaledSource b)
    {
        var pathCopy = new PathRecorder3();
        a.Accept(pathCopy);
        var path = pathCopy.GetPath();
        var pathData = path.GetBounds();
        int w = (int)Math.Ceiling(pathData.Width * 2.0833333f);
        int h = (int)Math.Ceiling(pathData.Height * 2.0833333f);

        using (var img1 = new Bitmap(w, h, PixelFormat.Format32bppArgb))
        {
            img1.SetResolution(200f, 200f);
            using (var img2 = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                img2.SetResolution(200f, 200f);
                var visitor = new ElementRenderer4(null);
                using (var g = Graphics.FromImage(img1))
                {
                    // The node render and the mask fill use different transforms, a 0.75 scale
                    // here and 2.0833333 below. Each moves the bounds' corner to the origin.
                    g.Transform = new Matrix(0.75f, 0, 0, 0.75f, -pathData.X * 0.75f, -pathData.Y * 0.75f);
                    visitor.Render(a, g, null);
                }
                using (var g = Graphics.FromImage(img2))
                {
                    g.ScaleTransform(2.0833333f, 2.0833333f);
                    g.TranslateTransform(-pathData.X, -pathData.Y);
                    g.FillPath(BrushFactory.ToBrush(b, true), path);
                }
                using (var res = CombineAlpha(img1, img2))
                using (var ms = new MemoryStream())
                {
                    res.Save(ms, ImageFormat.Png);
                    return new EditableImage(pathData.Location, pathData.Size, ms.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Works like the path overload, but for a group. The mask is a clone of the group drawn with
    /// the mask brush, under the same transform as the group render.
    /// </summary>
    private EditableImage CreateMaskedImage(StyledElement3 a, ScaledSource b)
    {
        var bounds = this.boundsCalculator.MeasureBounds(a);
        int w = (int)Math.Ceiling(bounds.Width * 2.0833333f);
        int h = (int)Math.Ceiling(bounds.Height * 2.0833333f);

        using (var img1 = new Bitmap(w, h, PixelFormat.Format32bppArgb))
        {
            img1.SetResolution(200f, 200f);
            using (var img2 = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                img2.SetResolution(200f, 200f);
                var visitor = new ElementRenderer4(null);
                using (var g = Graphics.FromImage(img1))
                {
                    g.Transform = new Matrix(0.75f, 0, 0, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
                    visitor.Render(a, g, null);
                }
                using (var g = Graphics.FromImage(img2))
                {
                    g.Transform = new Matrix(0.75f, 0, 0, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
                    var clone = this.CloneWithBrush(a, b);
                    visitor.Render(clone, g, null);
                }

                using (var res = CombineAlpha(img1, img2))
                using (var ms = new MemoryStream())
                {
                    res.Save(ms, ImageFormat.Png);
                    return new EditableImage(bounds.Location, bounds.Size, ms.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Returns two nulls for a missing or empty form, so callers test each entry. Otherwise a fresh
    /// path-only renderer collects the geometry.
    /// </summary>
    private GraphicsPath2[] BuildPaths(PathElement2 a, bool b, bool c)
    {
        if (a == null || a.ItemCount() == 0)
        {
            return new GraphicsPath2[2];
        }
        else
        {
            return new ShapeRenderer3(b, c).CollectPaths(a);
        }
    }

    /// <summary>
    /// Opens a new fill figure at the point, creating fillPath with the current fill mode on first
    /// use.
    /// </summary>
    private ClosedPath StartFillFigure(PointF a)
    {
        if (this.fillPath == null)
        {
            this.fillPath = new GraphicsPath2();
            this.fillPath.SetFillRule(this.fillMode);
        }
        var op = new ClosedPath();
        this.fillPath.AddChild(op);
        fillPoint = a;
        return op;
    }

    /// <summary>
    /// Opens a new stroke figure at the point, creating strokePath on first use.
    /// </summary>
    private ClosedPath StartStrokeFigure(PointF a)
    {
        if (this.strokePath == null)
        {
            this.strokePath = new GraphicsPath2();
        }
        var op = new ClosedPath();
        this.strokePath.AddChild(op);
        strokePoint = a;
        return op;
    }

    /// <summary>
    /// Removes, in place, each point equal to the one kept before it. The list must not be empty.
    /// Example: [p, p, q, q, p] becomes [p, q, p].
    /// </summary>
    private static void RemoveDuplicates(List<PointF> a)
    {
        PointF oldPt = a[0];
        int i = 1;
        while (i < a.Count)
        {
            if (oldPt == a[i])
            {
                a.RemoveAt(i);
            }
            else
            {
                oldPt = a[i++];
            }
        }
    }

    /// <summary>
    /// When all four points agree after rounding to two decimals, adds a line from a to d and
    /// returns false. Otherwise it adds nothing and returns true, leaving the curve to the caller.
    /// </summary>
    private static bool AddBezierOrLine(PointF a, PointF b, PointF c, PointF d, ClosedPath e)
    {
        bool rv;
        if (Math.Round(a.X, 2) == Math.Round(b.X, 2) &&
            Math.Round(a.Y, 2) == Math.Round(b.Y, 2) &&
            Math.Round(b.X, 2) == Math.Round(c.X, 2) &&
            Math.Round(b.Y, 2) == Math.Round(c.Y, 2) &&
            Math.Round(c.X, 2) == Math.Round(d.X, 2) &&
            Math.Round(c.Y, 2) == Math.Round(d.Y, 2))
        {
            e.AddLine(a, d);
            rv = false;
        }
        else
        {
            rv = true;
        }

        return rv;
    }

    /// <summary>
    /// Returns the control point one third of the way from the quadratic control b toward the end
    /// a.
    /// </summary>
    private static float QuadraticControl(float a, float b)
    {
        var lIteration = (a + 2 * b) / 3;
        return lIteration;
    }

    /// <summary>
    /// Adds an arc to the figure from ComputeArc's result: a single point for coincident ends (npts
    /// -1), or a straight line when a radius is too small (npts 0). Otherwise it adds one cubic per
    /// three returned points, the first starting at a and each later one at the previous end.
    /// </summary>
    private static void AddArc(PointF a, PointF b, SizeF c, float d, bool e, bool f, ClosedPath g)
    {
        var pts = ComputeArc(a.X, a.Y, c.Width, c.Height, d, e, f, b.X, b.Y, out var npts);
        if (npts == -1)
        {
            g.AddChild(new PointPath(a, a));
        }
        else if (npts == 0)
        {
            g.AddChild(new PointPath(a, b));
        }
        else
        {
            for (var i = 0; i < pts.Count; i += 3)
            {
                var bCurve = new PathShape3(i == 0 ? a : pts[i - 1], pts[i], pts[i + 1], pts[i + 2]);
                g.AddChild(bCurve);
            }
        }
    }

    /// <summary>
    /// Converts an endpoint arc into cubic Bezier points. The half chord is rotated by the negated
    /// angle and divided by the radii so the ellipse becomes a unit circle. The sweep on that
    /// circle is split into npts segments, each mapped back through a matrix that scales, rotates
    /// and moves it to the ellipse.
    /// </summary>
    private static List<PointF> ComputeArc(float x1, float y1, float rx, float ry, float twist, bool flag2, bool shouldExtenstion, float x2, float y2, out int npts)
    {
        bool adjusted = false;
        npts = -1;

        var xcp = (x2 - x1) / 2;
        var ycp = (y2 - y1) / 2;

        var d = xcp * xcp + ycp * ycp;

        // Ends closer together than about 1e-6 count as the same point, and npts stays -1.
        if (d < 1e-12f)
        {
            return null;
        }

        if (!ClampRadius(d, 1e-12f, ref rx) || !ClampRadius(d, 1e-12f, ref ry))
        {
            npts = 0;
            return null;
        }

        if (rx == 0.0f || ry == 0.0f)
        {
            npts = 0;
            return null;
        }

        float x;
        // Converts degrees to radians with the sign flipped.
        twist = -twist * 0.017453292f;
        var cos_twist = (float)Math.Cos(twist);
        var sin_twist = (float)Math.Sin(twist);
        x = xcp * cos_twist - ycp * sin_twist;
        ycp = xcp * sin_twist + ycp * cos_twist;
        xcp = x;

        xcp /= rx;
        ycp /= ry;
        d = xcp * xcp + ycp * ycp;

        float xc;
        float yc;
        // d > 1 means the chord does not fit. Both radii grow by sqrt(d), the centre is the chord
        // midpoint and no offset translation is needed. Example: a half chord of 2 on a radius of
        // 1 gives d = 4, so the radius becomes 2.
        if (d > 1.0f)
        {
            x = (float)Math.Sqrt(d);
            rx *= x;
            ry *= x;
            xc = yc = 0.0f;
            adjusted = true;
            xcp /= x;
            ycp /= x;
        }
        else
        {
            // Otherwise the centre lies at distance sqrt((1 - d) / d) along the chord's normal, on
            // the side picked by whether the two flags differ. In both branches the start and end
            // points lie on the unit circle.
            x = (float)Math.Sqrt((1.0f - d) / d);
            if (flag2 != shouldExtenstion)
            {
                xc = -x * ycp;
                yc = x * xcp;
            }
            else
            {
                xc = x * ycp;
                yc = -x * xcp;
            }
        }

        PointF sp = new PointF(-xcp - xc, -ycp - yc);
        PointF ep = new PointF(xcp - xc, ycp - yc);

        var matrix = new TransformMatrix4(cos_twist * rx, -sin_twist * rx, sin_twist * ry, cos_twist * ry, (x2 + x1) / 2, (y2 + y1) / 2);
        if (!adjusted)
        {
            // Shifts the origin by the centre offset mapped through the scale and rotation, so the
            // unit circle's centre lands on the ellipse centre.
            matrix.Translate(matrix.GetM11() * xc + matrix.GetM21() * yc, matrix.GetM12() * xc + matrix.GetM22() * yc, MatrixOrder.Append);
        }

        // angle and angleSin come back as the cosine and sine of one segment's sweep.
        ComputeArcStep(sp, ep, flag2, shouldExtenstion, out var angle, out var angleSin, out npts);

        // w is the handle length for one segment on the unit circle, negated for the opposite
        // sweep direction.
        var w = ComputeBezierFactor(angle, 1.0f);
        if (!shouldExtenstion)
        {
            w = -w;
        }

        float yy = -w * sp.Y;
        float xx = w * sp.X;

        var ret = new List<PointF>();
        float y, xNext;
        // Each pass rotates sp by one segment step and emits two handles and the new point, with
        // the handles along the tangents at each end.
        for (var i = 1; i < npts; ++i)
        {
            var p = new PointF(sp.X * angle - sp.Y * angleSin, sp.X * angleSin + sp.Y * angle);
            y = -w * p.Y;
            xNext = w * p.X;
            ret.Add(matrix.TransformPoint(new PointF(sp.X + yy, sp.Y + xx)));
            ret.Add(matrix.TransformPoint(new PointF(p.X - y, p.Y - xNext)));
            ret.Add(matrix.TransformPoint(p));
            sp = p;
            yy = y;
            xx = xNext;
        }
        y = -w * ep.Y;
        xNext = w * ep.X;

        ret.Add(matrix.TransformPoint(new PointF(sp.X + yy, sp.Y + xx)));
        ret.Add(matrix.TransformPoint(new PointF(ep.X - y, ep.Y - xNext)));
        // The last point is the exact target rather than the mapped ep, so rounding in the
        // rotation chain cannot leave the arc short of its end.
        ret.Add(new PointF(x2, y2));
        return ret;
    }

    /// <summary>
    /// Returns true when r squared exceeds d times the tolerance, and only then makes a negative
    /// radius positive.
    /// </summary>
    private static bool ClampRadius(float d, float minim, ref float r)
    {
        bool isLarge = r * r > d * minim;
        if (isLarge && r < 0.0f)
        {
            r = -r;
        }
        return isLarge;
    }

    /// <summary>
    /// Starts from the dot and cross products of the unit start and end vectors, which are the
    /// cosine and sine of the whole sweep. With a non-negative dot product and c false, the arc is
    /// one segment and those values are kept. Otherwise there are 4 or 3 segments when c is true
    /// and 2 when it is false, and the Atan2 angle is divided by that count.
    /// </summary>
    private static void ComputeArcStep(PointF a, PointF b, bool c, bool d, out float e, out float f, out int g)
    {
        e = a.X * b.X + a.Y * b.Y;
        f = a.X * b.Y - a.Y * b.X;

        if (e >= 0)
        {
            if (c)
            {
                g = 4;
            }
            else
            {
                g = 1;
                return;
            }
        }
        else
        {
            g = c ? 3 : 2;
        }

        var angle = (float)Math.Atan2(f, e);

        // With d set the angle is made positive, otherwise negative, by adding or removing a full
        // turn.
        if (d)
        {
            if (angle < 0)
                angle += 6.2831855f;
        }
        else
        {
            if (angle > 0)
                angle -= 6.2831855f;
        }

        angle /= g;

        e = (float)Math.Cos(angle);
        f = (float)Math.Sin(angle);
    }

    /// <summary>
    /// Returns the Bezier handle length for an arc segment whose cosine is a. With b = 1, as called
    /// here, the result is 4/3 times the tangent of a quarter of the segment angle. Example: a = 0,
    /// a 90 degree segment, gives about 0.5523. Degenerate or near-zero segments return 0.
    /// </summary>
    private static float ComputeBezierFactor(float a, float b)
    {
        float num = 0;
        float num2 = b * b;
        float num3 = (num2 + a) / 2;
        if (num3 < 0)
        {
            return num;
        }

        float num4 = num2 - num3;
        if (num4 <= 0)
        {
            return num;
        }

        num4 = (float)Math.Sqrt(num4); float num5 = (float)Math.Sqrt(num3);
        num = (4 * (b - num5)) / 3;
        if (num <= num4 * 1E-06f)
        {
            num = 0;
        }
        else
        {
            num = (4 * (b - num5)) / num4 / 3;
        }

        return num;
    }

    /// <summary>
    /// Picks the clip target and turns it into a key. A text target gives the node's bounds and the
    /// text. A tagged target gives the shape's selected position: with FlagD a fixed 10 by 10
    /// rectangle and the 1-based position, otherwise the bounds and the 0-based position;
    /// unselected shapes give null. A known named image gives the first global shape number
    /// recorded for it.
    /// </summary>
    private ElementKey CreateElementKey(Node5 a, ReferenceBase b)
    {
        StringOperand tf;

        var lb = b == null && this.clipStack.Count > 0 ? this.clipStack.Peek() : b;
        if (lb == null)
        {
            return null;
        }
        else if ((tf = lb as StringOperand) != null)
        {
            return new ElementKey(this.MeasureBounds(a), tf.GetText());
        }
        if (lb is TaggedNode tagged)
        {
            if (!this.pageObjectIndex.TryGetValue(tagged.GetTag(), out var index))
            {
                return null;
            }

            var coordinates = this.renderState.GetFlagD() ? new RectangleF(0f, 0f, 10f, 10f) : this.MeasureBounds(a);
            return new ElementKey(coordinates, this.renderState.GetFlagD() ? index : index - 1);
        }

        NamedExpression expression = lb as NamedExpression;

        if (expression == null || !this.IsKnownImage(expression))
        {
            return null;
        }

        if (!this.imagePageByConfig.TryGetValue(GetTracer().CurrentConfig().Value, out var images))
        {
            return null;
        }

        string imgName = expression.GetExpression() != null ? expression.GetExpression().name : this.ResolveName(expression.GetName());
        if (string.IsNullOrEmpty(imgName))
        {
            return null;
        }

        return new ElementKey(this.MeasureBounds(a), images[imgName]);
    }

    /// <summary>
    /// With an expression, the image counts as known when objectsByKind lists it among images. With
    /// only a bare name, it counts as known when the name resolves in the current config.
    /// </summary>
    private bool IsKnownImage(NamedExpression a)
    {
        return a.GetExpression() != null ? ((!this.objectsByKind.ContainsKey(ElementKind5.Image)) ? false : this.objectsByKind[ElementKind5.Image].Contains(a.GetExpression())) : (this.ResolveName(a.GetName()) != null);
    }

    /// <summary>
    /// Adds a label at the origin for each tagged entry of currentPage.
    /// </summary>
    private void AddImageLabels()
    {
        List<LabeledPriorityNode> shapes;
        if (!this.imagesByPage.TryGetValue(this.currentPage, out shapes))
        {
            return;
        }

        foreach (var k in shapes)
        {
            this.AddToCurrentGroup(new PositionedLabel(PointF.Empty, k.GetPriority(), k.GetLabel()));
        }
    }

    /// <summary>
    /// Adds the labels linked to the name at the top-left of the node's untransformed bounds. The
    /// name is resolved through the config copy when possible, otherwise used as given.
    /// </summary>
    private void AddLinkLabels(Node5 a, string b)
    {
        if (string.IsNullOrEmpty(b))
            return;

        if (!this.linksByName.TryGetValue(this.ResolveName(b) ?? b, out var ls))
            return;

        foreach (var k in ls)
        {
            this.AddToCurrentGroup(new PositionedLabel(MeasureBounds(a).Location, k.GetPriority(), k.GetLabel()));
        }
    }

    /// <summary>
    /// Measures a transformable node without its matrix, restoring the matrix in finally even when
    /// measuring throws.
    /// </summary>
    private RectangleF MeasureBounds(Node5 a)
    {
        if (!(a is TransformableNode node))
        {
            return boundsCalculator.MeasureBounds(a);
        }

        var p0 = node.GetTree();
        try
        {
            node.SetMatrix(null);
            return boundsCalculator.MeasureBounds(a);
        }
        finally
        {
            node.SetMatrix(p0);
        }
    }
}
