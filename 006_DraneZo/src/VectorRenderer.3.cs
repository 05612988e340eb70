/*
 * Builds a tree of vector nodes for each page by acting as a render visitor. The nodes are groups,
 * paths, text and raster images. stateStack holds the open containers: each Begin method pushes a
 * node, AddToCurrent attaches new nodes to the top, and each End method pops it into
 * currentResult. scaleStack runs in parallel and carries a cumulative opacity that every brush
 * multiplies into its alpha. Reset first walks the whole document to index page links, named
 * targets and element numbers; BeginGroup and the End methods then attach link nodes. Clip
 * geometry, stroke paths and visual brushes are rendered by fresh nested renderers built with the
 * second constructor. Text is laid out either from glyph outlines through TextLayouter and
 * GlyphRun, or as a measured font string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class VectorRenderer : RenderVisitor
{
    /// <summary>
    /// When true, RenderOrDefault never builds a second, stroke-only path, and the segment handlers
    /// never set hasUnstrokedSegments.
    /// </summary>
    private bool suppressStrokeSplit;
    /// <summary>
    /// When false, unstroked segments are not drawn: each segment handler pops the open figure and
    /// starts a new one at the segment's end point. The result is a path that holds only the
    /// stroked parts.
    /// </summary>
    private bool includeUnstroked;
    /// <summary>
    /// Set by the first unstroked segment, but only while includeUnstroked is true and splitting is
    /// allowed. RenderOrDefault reads it to decide whether a separate stroke path is needed.
    /// </summary>
    private bool hasUnstrokedSegments;
    private VectorRenderSettings context;
    private List<List<PageCanvas>> pages;
    /// <summary>
    /// Open containers; the top one receives every node passed to AddToCurrent. Begin and End calls
    /// must pair up so that pops match pushes.
    /// </summary>
    private Stack<ContainerNode> stateStack;
    /// <summary>
    /// Cumulative opacity factor. Each level multiplies its parent's value by its own opacity: an
    /// element at 0.5 inside a page pushed at 1 and a parent at 0.8 pushes 0.4, which
    /// CreateSolidBrush then folds into colour alpha.
    /// </summary>
    private Stack<float> scaleStack;
    /// <summary>
    /// Link groups of the enclosing elements; ResolveLink falls back to the top entry when a node
    /// has no owner link. It stays null in nested renderers, which turns off every link and
    /// named-link step.
    /// </summary>
    private Stack<Group> linkStack;
    private PointF currentPoint;
    private PointF figureStart;
    /// <summary>
    /// Last node popped by an End method; RenderElement and RenderOrDefault return it to their
    /// callers.
    /// </summary>
    private RenderNode currentResult;
    /// <summary>
    /// Maps the transparent placeholder brush made by PatternPaint to the vector group it stands
    /// for. BeginImage looks up a path's fill here and draws that group clipped to the path instead
    /// of painting the fill.
    /// </summary>
    private Dictionary<PaintBrush, GroupNode> clipCache = new Dictionary<PaintBrush, GroupNode>();
    private RenderCache renderCache = new RenderCache();
    /// <summary>
    /// One-based page numbers to render; when null or empty, every page is rendered.
    /// </summary>
    private List<int> selectedPages;
    /// <summary>
    /// Counts every BeginGroup call, skipped pages included, so it follows document numbering; page
    /// selection and annotationsByKey both use it.
    /// </summary>
    private int pageNumber;
    private int localPageNumber;
    private Dictionary<RenderNode, string> imageNames = new Dictionary<RenderNode, string>();
    /// <summary>
    /// Per page, maps a resolved target name to the zero-based global element number where that
    /// name first appears; ResolveLink returns this number as a named link's target index.
    /// </summary>
    private Dictionary<PageItem, Dictionary<string, int>> firstLayerIndices = new Dictionary<PageItem, Dictionary<string, int>>();
    /// <summary>
    /// Per page, maps a resolved target name to the zero-based element index within that page where
    /// it first appears.
    /// </summary>
    private Dictionary<PageItem, Dictionary<string, int>> secondLayerIndices = new Dictionary<PageItem, Dictionary<string, int>>();
    /// <summary>
    /// Maps a one-based global element number to the one-based element index within its page; it is
    /// filled once per element while indexing.
    /// </summary>
    private Dictionary<int, int> pageMap = new Dictionary<int, int>();
    /// <summary>
    /// Hyperlinks whose destination is a page, grouped by target page number and gathered over the
    /// whole document; AddPageLinks looks them up by pageNumber.
    /// </summary>
    private Dictionary<int, List<Hyperlink>> annotationsByKey = new Dictionary<int, List<Hyperlink>>();
    /// <summary>
    /// Hyperlinks on the current page that have a named destination, keyed by resolved name;
    /// BeginPage rebuilds it for each page.
    /// </summary>
    private Dictionary<string, List<Hyperlink>> annotationsByName = new Dictionary<string, List<Hyperlink>>();
    /// <summary>
    /// Per category, the distinct elements collected from every indexed element; IsTargetKnown
    /// checks the NamedElements entry.
    /// </summary>
    private Dictionary<ElementCategory, IList<IElement>> fontGlyphs = new Dictionary<ElementCategory, IList<IElement>>();
    private NodeBoundsResolver pageResolver = new NodeBoundsResolver();

    /// <summary>
    /// Top-level constructor; it throws ArgumentException unless the settings are
    /// VectorRenderSettings. The stacks are left for Reset to create, so Reset must run before any
    /// page is visited.
    /// </summary>
    internal VectorRenderer(PageNavigator navigator, RenderSettings settings) : base(navigator)
    {
        if (!(settings is VectorRenderSettings))
            throw new ArgumentException(StringPool.Get(-969186958));
        context = (VectorRenderSettings)settings;
        // The page list is copied, so later changes to the settings' list do not affect page
        // selection.
        if (context.GetPageNumbers() != null)
            selectedPages = new List<int>(context.GetPageNumbers());
    }

    /// <summary>
    /// Nested-renderer constructor: it has no navigator, it creates the stacks at once, and it
    /// seeds the opacity with the given scale. linkStack and pages stay null, so links are ignored
    /// and only currentResult carries output.
    /// </summary>
    internal VectorRenderer(float scale, VectorRenderSettings settings, bool suppressStrokeSplit = false, bool includeUnstroked = true) : base(null)
    {
        this.suppressStrokeSplit = suppressStrokeSplit;
        this.includeUnstroked = includeUnstroked;
        context = settings;
        stateStack = new Stack<ContainerNode>();
        scaleStack = new Stack<float>();
        scaleStack.Push(scale);
    }

    internal List<List<PageCanvas>> GetPages()
    {
        return pages;
    }

    /// <summary>
    /// Visits the element; the result is whatever the matching End method popped into
    /// currentResult. If no End method ran, the value left from an earlier call is returned.
    /// </summary>
    internal RenderNode RenderElement(IElement element)
    {
        element.Accept(this);
        return currentResult;
    }

    /// <summary>
    /// Returns two paths: [0] holds every segment and is used for fill and clip, [1] is the path to
    /// stroke. Without unstroked segments, both entries are the same object. For example, if a
    /// rectangle's last edge is unstroked, [0] keeps all four edges while [1] keeps only three.
    /// </summary>
    internal PathNode[] RenderOrDefault(PathShape shape)
    {
        shape.Accept(this);
        PathNode stroke = (PathNode)currentResult;
        // The second renderer runs with includeUnstroked false, so it drops unstroked segments and
        // never sets its own flag; its [0] is therefore its stroke-only path.
        if (!suppressStrokeSplit && hasUnstrokedSegments)
            stroke = new VectorRenderer(scaleStack.Peek(), context, false, false).RenderOrDefault(shape)[0];
        return new PathNode[] { (PathNode)currentResult, stroke };
    }

    /// <summary>
    /// Does nothing when no container is open. That is why the root PathNode of a nested renderer
    /// is reachable only through currentResult.
    /// </summary>
    private void AddToCurrent(RenderNode node)
    {
        if (stateStack.Count > 0)
            stateStack.Peek().Add(node);
    }

    /// <summary>
    /// Rebuilds the stacks and the link tables, then indexes the whole document. linkStack is
    /// created only here, so only a renderer that has been reset resolves links. Reset must run
    /// before BeginPage, because BeginPage appends to pages.
    /// </summary>
    internal override void Reset()
    {
        pages = new List<List<PageCanvas>>();
        stateStack = new Stack<ContainerNode>();
        scaleStack = new Stack<float>();
        linkStack = new Stack<Group>();
        firstLayerIndices.Clear();
        secondLayerIndices.Clear();
        pageMap.Clear();
        linkStack.Clear();
        fontGlyphs.Clear();
        annotationsByKey.Clear();
        IndexPages();
    }

    internal override void Finish()
    {
    }

    /// <summary>
    /// Starts a new list of canvases for this page; each accepted BeginGroup appends a canvas to
    /// it. The per-page name index is rebuilt so that named links resolve against this page's
    /// hyperlinks.
    /// </summary>
    internal override void BeginPage()
    {
        pages.Add(new List<PageCanvas>());
        localPageNumber = 0;
        imageNames.Clear();
        annotationsByName.Clear();
        IndexNamedAnnotations();
    }

    /// <summary>
    /// Groups this page's hyperlinks that have named destinations by target name. The key is the
    /// target element's own Name when an element is attached, otherwise the name the document
    /// resolves. Several links may share one key. A page with no hyperlinks returns without adding
    /// anything.
    /// </summary>
    private void IndexNamedAnnotations()
    {
        Dictionary<PageItem, IList<Hyperlink>> linksByPage = GetDocument().GetLinksByPage();
        KeyValuePair<int, PageItem> currentPage = GetDocument().GetCurrentPage();
        IList<Hyperlink> links;
        if (!linksByPage.TryGetValue(currentPage.Value, out links))
            return;
        foreach (Hyperlink link in links)
        {
            NamedTargetLink named = link.Destination as NamedTargetLink;
            if (named != null)
            {
                string name = named.GetTargetElement() != null ? named.GetTargetElement().Name : GetDocument().ResolveName(named.GetTargetName());
                List<Hyperlink> list;
                if (!annotationsByName.TryGetValue(name, out list))
                    annotationsByName.Add(name, list = new List<Hyperlink>());
                list.Add(link);
            }
        }
    }

    internal override void EndPage()
    {
    }

    /// <summary>
    /// Walks every page and element through the navigator, which selects by one-based number, so
    /// that GetDocument reports the current page and element. For each element it records links,
    /// categories and numbering. elementNumber counts from 1 across all pages: with three elements
    /// on page 1, page 2's first element calls AddPageMapping(0, 3) and sets pageMap[4] = 1.
    /// </summary>
    protected void IndexPages()
    {
        int elementNumber = 1;
        GetDocument().BeginIndexing();
        for (int page = 0; page < navigator.GetPageCount(); page++)
        {
            navigator.SelectPage(page + 1);
            IndexPageAnnotations();
            int element = 0;
            while (element < GetDocument().GetCurrentPage().Value.GetElements().Count)
            {
                navigator.SelectElement(element + 1);
                AddPageMapping(element, elementNumber - 1);
                elementNumber++;
                // The element is advanced before the cancel check, so a cancelled run still counts
                // the element it stopped on; the outer check then ends the page loop too, and
                // EndIndexing still runs.
                GetDocument().AdvanceElement();
                if (GetDocument().IsCancelled())
                    break;
                element++;
            }
            if (GetDocument().IsCancelled())
                break;
        }
        GetDocument().EndIndexing();
        // Forces two collections with pending finalizers between them, so objects finalized in the
        // first pass are reclaimed before rendering starts.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    /// <summary>
    /// Gathers page-target hyperlinks of the current page by target page number. The Contains check
    /// stops the same link from being listed twice if a page is indexed again.
    /// </summary>
    internal void IndexPageAnnotations()
    {
        Dictionary<PageItem, IList<Hyperlink>> linksByPage = GetDocument().GetLinksByPage();
        KeyValuePair<int, PageItem> currentPage = GetDocument().GetCurrentPage();
        IList<Hyperlink> links;
        if (!linksByPage.TryGetValue(currentPage.Value, out links))
            return;
        foreach (Hyperlink link in links)
        {
            if (link.Destination is PageTargetLink)
            {
                int key = ((PageTargetLink)link.Destination).GetPageNumber();
                List<Hyperlink> list;
                if (!annotationsByKey.TryGetValue(key, out list))
                    annotationsByKey.Add(key, list = new List<Hyperlink>());
                if (!list.Contains(link))
                    list.Add(link);
            }
        }
    }

    /// <summary>
    /// For each element this registers the hyperlink and named-element categories, then collects
    /// categories and records the page mapping. Dictionary.Add throws on a repeated key, so each
    /// global number must be mapped only once per Reset.
    /// </summary>
    internal void AddPageMapping(int element, int elementNumber)
    {
        GetDocument().RegisterCategory(ElementCategory.Hyperlinks);
        GetDocument().RegisterCategory(ElementCategory.NamedElements);
        CollectCategories(elementNumber, element);
        pageMap.Add(elementNumber + 1, element + 1);
    }

    /// <summary>
    /// Each page view becomes a canvas whose root group scales content by 0.75: an 800 by 600 page
    /// gives a 600 by 450 canvas. Pages outside the selection return false after counting, without
    /// pushing anything. The opacity restarts at 1 for each page. Page links and named links are
    /// attached to the new root, which is now on top.
    /// </summary>
    internal override bool BeginGroup(PageView page)
    {
        pageNumber++;
        localPageNumber++;
        if (selectedPages != null && selectedPages.Count > 0 && !selectedPages.Contains(pageNumber))
            return false;
        GroupNode root = new GroupNode();
        root.SetTransform(new Matrix2D(0.75f, 0f, 0f, 0.75f, 0f, 0f));
        stateStack.Push(root);
        scaleStack.Push(1f);
        PageCanvas canvas = new PageCanvas(page.GetWidth() * 0.75f, page.GetHeight() * 0.75f);
        canvas.Add(root);
        pages[pages.Count - 1].Add(canvas);
        AddPageLinks();
        AddNamedLinks(canvas, page.Name);
        return true;
    }

    /// <summary>
    /// Pops the root and its opacity entry; the root is not stored in currentResult.
    /// </summary>
    internal override void EndGroup(PageView page)
    {
        stateStack.Pop();
        scaleStack.Pop();
    }

    /// <summary>
    /// Opens a group for the element. Its opacity is multiplied onto the stack, its clip is the
    /// first path of the rendered clip geometry (null when there is none), and its mask transform
    /// is used only when that transform is not the identity. The group is attached to its parent
    /// before it is pushed, so children land inside it.
    /// </summary>
    internal override void BeginElement(CanvasElement element)
    {
        scaleStack.Push(scaleStack.Peek() * element.GetOpacity());
        GroupNode group = new GroupNode();
        group.SetClip(RenderGeometry(element.GetClipGeometry(), true, true)[0]);
        if (element.GetMask() != null && !element.GetMask().IsIdentity())
            group.SetTransform(element.GetMask().GetMatrix().ToMatrix2D());
        if (!string.IsNullOrEmpty(element.Name))
            group.SetName(element.Name);
        // The link is pushed only when this renderer tracks links; EndElement pops under the same
        // condition, which keeps linkStack balanced.
        if (linkStack != null && element.GetLink() != null)
            linkStack.Push(element.GetLink());
        AddToCurrent(group);
        stateStack.Push(group);
    }

    /// <summary>
    /// Pops in reverse order of BeginElement. Named links are then added to the container now on
    /// top, the element's parent, placed at the element's bounds.
    /// </summary>
    internal override void EndElement(CanvasElement element)
    {
        currentResult = stateStack.Pop();
        scaleStack.Pop();
        if (linkStack != null && element.GetLink() != null)
            linkStack.Pop();
        AddNamedLinks(currentResult, element.Name);
    }

    /// <summary>
    /// Draws a shape: geometry becomes a fill path ([0]) and a stroke path ([1]). Background, Fill
    /// and Stroke supply the fill brush, the pen brush and an opacity mask. With no geometry it
    /// returns false and pushes nothing, which EndImage checks as well. Otherwise paths[0] is
    /// pushed so nested content attaches to it.
    /// </summary>
    internal override bool BeginImage(StrokeStyle style)
    {
        if (style.GetGeometry() == null)
            return false;
        scaleStack.Push(scaleStack.Peek() * style.GetOpacity());
        Matrix2D transform = null;
        if (style.GetMask() != null && !style.GetMask().IsIdentity())
            transform = style.GetMask().GetMatrix().ToMatrix2D();
        PathNode[] paths = RenderGeometry(style.GetGeometry(), false, true);
        // The geometry's own transform is taken off the path and appended after the mask
        // transform, so a point is first moved by the mask matrix and then by the geometry matrix.
        // The combined matrix is applied later to the group or to the path.
        if (paths[0].GetTransform() != null && !paths[0].GetTransform().IsIdentity())
        {
            transform = transform != null ? transform : new Matrix2D();
            transform.Multiply(paths[0].GetTransform(), MatrixOrder.Append);
        }
        paths[0].SetTransform(null);
        paths[0].SetClip(RenderGeometry(style.GetClipGeometry(), true, true)[0]);
        // The stroke path gets its own clone of the fill path's clip, so the two nodes never share
        // one clip object.
        if (paths[1] != null && paths[0].GetClip() != null)
            paths[1].SetClip(paths[0].GetClip().Clone());
        // Relative gradients are fitted to this fill path, with a zero origin.
        BrushContext brushContext = new BrushContext(paths[0], PointF.Empty);
        if (!string.IsNullOrEmpty(style.Name))
            paths[0].SetName(style.Name);
        // The fill gradient takes the current cumulative opacity when it is not made relative; the
        // pen and mask brushes pass 1.
        paths[0].SetFill(AdaptBrush(CreateBrush(style.GetBackground()), brushContext, scaleStack.Peek()));
        PaintBrush strokeBrush = CreateBrush(style.GetFill());
        PathNode strokePath = paths[1];
        if (strokeBrush != null)
        {
            // Caps and joins are converted by enum member name with Enum.Parse, so a source name
            // that has no matching LineCap, DashCap or LineJoin member throws ArgumentException.
            // Shadow.Square is skipped because DashCap has no Square member, so the pen keeps its
            // default dash cap.
            StrokePen pen = new StrokePen(ArgbColor.Black);
            pen.SetEndCap((LineCap)Enum.Parse(typeof(LineCap), style.GetEndMarker().ToString()));
            pen.SetStartCap((LineCap)Enum.Parse(typeof(LineCap), style.GetStartMarker().ToString()));
            if (style.GetShadow() != Shadow.Square)
                pen.SetDashCap((DashCap)Enum.Parse(typeof(DashCap), style.GetShadow().ToString()));
            pen.SetDashOffset(style.GetFlatness());
            pen.SetLineJoin((LineJoin)Enum.Parse(typeof(LineJoin), style.GetTexture().ToString()));
            pen.SetMiterLimit(style.GetMiterLimit());
            // GetAlpha supplies the pen width and GetFlatness the dash offset.
            pen.SetWidth(style.GetAlpha());
            if (style.GetDashPattern() != null)
            {
                // When every dash pair contains a zero, no pattern is set: the offset resets to 0
                // and the cap to Flat, so the line draws solid.
                float[] dashes = NormalizeDashes(style.GetDashPattern());
                if (dashes != null)
                {
                    pen.SetDashPattern(dashes);
                }
                else
                {
                    pen.SetDashOffset(0f);
                    pen.SetDashCap(DashCap.Flat);
                }
            }
            strokePath.SetPen(pen);
            pen.SetBrush(AdaptBrush(strokeBrush, brushContext, 1f));
        }
        PaintBrush maskBrush = CreateBrush(style.GetStroke());
        maskBrush = AdaptBrush(maskBrush, brushContext, 1f);
        GroupNode cached = null;
        // The fill is a placeholder from PatternPaint: the cached vector group, clipped to this
        // path, is drawn inside a new group that carries the transform. The path (or its masked
        // image) follows without a fill, so the placeholder itself is never painted. The cached
        // group is shared, so its clip is set again by each path that uses the same brush.
        if (paths[0].GetFill() != null && clipCache.TryGetValue(paths[0].GetFill(), out cached))
        {
            GroupNode group = new GroupNode();
            cached.SetClip(paths[0]);
            group.SetTransform(transform);
            group.Add(cached);
            if (maskBrush != null)
                group.Add(ApplyOpacityMask(paths[0], maskBrush));
            else
                group.Add(paths[0]);
            paths[0].SetFill(null);
            AddToCurrent(group);
        }
        else
        {
            paths[0].SetTransform(transform);
            RenderNode node;
            if (maskBrush != null)
                node = ApplyOpacityMask(paths[0], maskBrush);
            else
                node = paths[0];
            AddToCurrent(node);
        }
        // A separate stroke path is added after the fill so it paints on top; it is skipped when
        // it is the fill path itself, so one node is never added twice.
        if (!ReferenceEquals(strokePath, paths[0]))
            AddToCurrent(strokePath);
        stateStack.Push(paths[0]);
        return true;
    }

    /// <summary>
    /// Pops what BeginImage pushed, so the cast to PathNode holds. The link comes from the style's
    /// owner, or from the nearest enclosing element link, and named links are added to the parent.
    /// </summary>
    internal override void EndImage(StrokeStyle style)
    {
        if (style.GetGeometry() == null)
            return;
        currentResult = stateStack.Pop();
        scaleStack.Pop();
        ((PathNode)currentResult).SetLink(ResolveLink(currentResult, style.GetOwner()));
        AddNamedLinks(currentResult, style.Name);
    }

    /// <summary>
    /// Emits text in one of three ways. With glyph outlines and GetVisible false, each glyph run
    /// becomes a TextNode. With outlines and GetVisible true, runs are turned sideways inside a
    /// translated group. Without outlines, one measured TextNode is emitted. The opacity is always
    /// pushed, and the outline branches push a group, for EndText to pop.
    /// </summary>
    internal override void DrawText(SceneNode glyphs)
    {
        scaleStack.Push(scaleStack.Peek() * glyphs.GetScale());
        PathNode clip = RenderGeometry(glyphs.GetClipGeometry(), true, true)[0];
        BrushContext brushContext = null;
        // Odd depth means right-to-left: depth 1 is RTL, depth 2 is not.
        bool isRightToLeft = glyphs.GetDepth() % 2 == 1;
        string text = glyphs.GetPartSpec();
        // When the text starts with the pooled prefix, its first two characters are dropped; a
        // two-character text becomes empty.
        if (text.StartsWith(StringPool.Get(-969241100)))
            text = text.Length == 2 ? string.Empty : text.Substring(2);
        text = AttributeReader.Unescape(text);
        FontStyle fontStyle = FontStyle.Regular;
        // Only the three simulation values change the style; any other value stays Regular.
        switch (glyphs.GetKind())
        {
            case StyleSimulation.ItalicSimulation:
                fontStyle = FontStyle.Italic;
                break;
            case StyleSimulation.BoldSimulation:
                fontStyle = FontStyle.Bold;
                break;
            case StyleSimulation.BoldItalicSimulation:
                fontStyle = FontStyle.Bold | FontStyle.Italic;
                break;
        }
        // Text that is both GetVisible (laid out vertically) and right-to-left is rejected with
        // ArgumentException.
        if (glyphs.GetVisible() & isRightToLeft)
            throw new ArgumentException(StringPool.Get(-969187043));
        FontInfo font = new FontInfo(glyphs.GetWeight(), fontStyle, glyphs.GetLocation().GetFont());
        if (context.UseGlyphOutlines())
        {
            // The layouter's origin is (GetMinScale, GetMaxScale), and it shares renderCache so
            // that parsed fonts and glyph outlines are reused across calls.
            TextLayouter layouter = new TextLayouter(renderCache, text, glyphs.GetParts(), new PointF(glyphs.GetMinScale(), glyphs.GetMaxScale()), font, glyphs.GetVisible(), isRightToLeft, context.GetGlyphOrderMode());
            layouter.Layout();
            IList<GlyphRun> runs = layouter.GetGlyphRuns();
            // An empty group is pushed so that EndText has a matching entry to pop.
            if (runs.Count == 0)
            {
                stateStack.Push(new GroupNode());
                return;
            }
            if (!glyphs.GetVisible())
            {
                GroupNode group = new GroupNode();
                AddToCurrent(group);
                stateStack.Push(group);
                for (int index = 0; index < runs.Count; index++)
                {
                    GlyphRun run = runs[index];
                    SizeF size = new SizeF(run.GetWidth(), run.GetMetrics().GetAscent() + run.GetMetrics().GetDescent());
                    // The brush box for a run starts at the origin x and at y minus the run's
                    // ascent, with the run width and ascent plus descent as height; for example,
                    // origin (10, 50) and ascent 9 start it at (10, 41).
                    brushContext = new BrushContext(PathNode.FromRectangle(new RectangleF(glyphs.GetMinScale(), glyphs.GetMaxScale() - run.GetMetrics().GetAscent(), size.Width, size.Height)), new PointF(glyphs.GetMinScale(), glyphs.GetMaxScale() - run.GetMetrics().GetAscent()));
                    TextNode node = new TextNode(run.GetMetrics(), ArgbColor.Empty, ArgbColor.Empty, run.GetPosition(), run.GetText() != null ? run.GetText() : string.Empty, size, 0f);
                    int direction;
                    // Direction 1 is set only in Reverse glyph-order mode for a right-to-left run;
                    // every other case uses 0.
                    if (context.GetGlyphOrderMode() != GlyphOrderMode.Reverse || !run.IsRightToLeft())
                        direction = 0;
                    else
                        direction = 1;
                    node.SetDirection(direction);
                    node.SetOutline(null);
                    node.SetGlyphMapping(run.ToPathData());
                    // Right-to-left nodes are rebuilt by SpacedGlyphRun, which produces reversed
                    // text and advances and a start point moved to the left.
                    if (isRightToLeft)
                        node = new SpacedGlyphRun(node).Build();
                    if (clip != null)
                        node.SetClip(clip.Clone());
                    node.SetBrush(AdaptBrush(CreateBrush(glyphs.GetChildren()), brushContext, 1f));
                    // The node transform comes from GetClip's matrix; an identity result is
                    // replaced by null.
                    node.SetTransform(glyphs.GetClip() == null ? new Matrix2D() : glyphs.GetClip().GetMatrix().ToMatrix2D());
                    if (node.GetTransform().IsIdentity())
                        node.SetTransform(null);
                    if (!string.IsNullOrEmpty(glyphs.Name))
                        node.SetName(glyphs.Name);
                    AddToCurrent(node);
                }
                // The link and named links are attached to the group rather than to each run; the
                // group stays pushed until EndText.
                group.SetLink(ResolveLink(group, glyphs.GetParent()));
                AddNamedLinks(group, glyphs.Name);
                return;
            }
            // The sideways group is translated to the origin, so the clip is shifted back by the
            // origin to stay in the group's local space.
            GroupNode sideways = new GroupNode();
            AddToCurrent(sideways);
            stateStack.Push(sideways);
            sideways.SetTransform(glyphs.GetClip() == null ? new Matrix2D() : glyphs.GetClip().GetMatrix().ToMatrix2D());
            sideways.GetTransform().Translate(glyphs.GetMinScale(), glyphs.GetMaxScale());
            if (clip != null)
                clip.TransformBy(new Matrix2D(1f, 0f, 0f, 1f, -glyphs.GetMinScale(), -glyphs.GetMaxScale()));
            sideways.SetClip(clip);
            for (int index = 0; index < runs.Count; index++)
            {
                GlyphRun run = runs[index];
                SizeF size = new SizeF(run.GetWidth(), run.GetMetrics().GetAscent() + run.GetMetrics().GetDescent());
                brushContext = new BrushContext(PathNode.FromRectangle(new RectangleF(glyphs.GetMinScale(), glyphs.GetMaxScale() - glyphs.GetWeight(), size.Width, size.Height)), new PointF(glyphs.GetMinScale(), glyphs.GetMaxScale() - glyphs.GetWeight()));
                TextNode node = new TextNode(run.GetMetrics(), ArgbColor.Empty, ArgbColor.Empty, PointF.Empty, run.GetText() != null ? run.GetText() : string.Empty, size, 0f);
                node.SetOutline(null);
                PointF position = run.GetPosition();
                // This matrix turns each run on its side: a point one unit along the run, (1, 0),
                // lands at (px, py − 1) for run position (px, py).
                node.SetTransform(new Matrix2D(0f, -1f, 1f, 0f, position.X, position.Y));
                node.SetGlyphMapping(run.ToPathData());
                node.SetBrush(AdaptBrush(CreateBrush(glyphs.GetChildren()), brushContext, 1f));
                if (!string.IsNullOrEmpty(glyphs.Name))
                    node.SetName(glyphs.Name);
                AddToCurrent(node);
            }
            sideways.SetLink(ResolveLink(sideways, glyphs.GetParent()));
            AddNamedLinks(sideways, glyphs.Name);
            return;
        }
        // Without glyph outlines, the whole string is measured with the font and emitted as one
        // node.
        SizeF textSize = font.MeasureString(text);
        brushContext = new BrushContext(PathNode.FromRectangle(new RectangleF(glyphs.GetMinScale(), glyphs.GetMaxScale() - glyphs.GetWeight(), textSize.Width, textSize.Height)), new PointF(glyphs.GetMinScale(), glyphs.GetMaxScale() - glyphs.GetWeight()));
        // The node sits at (0, GetWeight) locally, and the transform prepends a shift of (min, max
        // − GetWeight). With min 10, max 50 and weight 12 the shift is (10, 38), so the node's y
        // of 12 lands at 50.
        TextNode textNode = new TextNode(font, ArgbColor.Empty, ArgbColor.Empty, new PointF(0f, glyphs.GetWeight()), text != null ? text : string.Empty, textSize, 0f);
        textNode.SetOutline(null);
        if (glyphs.GetParts() != null && glyphs.GetParts().Count > 0)
        {
            GlyphMapping.Builder builder = new GlyphMapping.Builder();
            // Parts are keyed by position and SortedList keeps keys ordered, so the last key is
            // the largest. Missing positions get a placeholder entry with no cluster and advance
            // −1, so indices stay aligned: keys {0, 2} produce entries 0, 1 (placeholder) and 2.
            for (int index = 0; index <= glyphs.GetParts().Keys[glyphs.GetParts().Keys.Count - 1]; index++)
            {
                if (!glyphs.GetParts().ContainsKey(index))
                {
                    builder.Add(null, -1f, 0f, 0f);
                }
                else
                {
                    GlyphMapping.Cluster cluster = null;
                    if (glyphs.GetParts()[index].GetCluster() != null)
                    {
                        cluster = new GlyphMapping.Cluster();
                        cluster.SetCodeUnitCount(glyphs.GetParts()[index].GetCluster().GetCodeUnitCount());
                        cluster.SetGlyphCount(glyphs.GetParts()[index].GetCluster().GetGlyphCount());
                        cluster.SetGlyphIndex(glyphs.GetParts()[index].GetCluster().GetGlyphIndex());
                    }
                    builder.Add(cluster, glyphs.GetParts()[index].GetAdvance(), glyphs.GetParts()[index].GetOffsetX(), glyphs.GetParts()[index].GetOffsetY());
                }
            }
            textNode.SetGlyphMapping(builder.Build());
        }
        if (clip != null)
            clip.TransformBy(new Matrix2D(1f, 0f, 0f, 1f, -glyphs.GetMinScale(), -glyphs.GetMaxScale() + glyphs.GetWeight()));
        textNode.SetClip(clip);
        textNode.SetBrush(AdaptBrush(CreateBrush(glyphs.GetChildren()), brushContext, 1f));
        textNode.SetTransform(glyphs.GetClip() == null ? new Matrix2D() : glyphs.GetClip().GetMatrix().ToMatrix2D());
        textNode.GetTransform().Translate(glyphs.GetMinScale(), glyphs.GetMaxScale() - glyphs.GetWeight(), MatrixOrder.Prepend);
        if (textNode.GetTransform().IsIdentity())
            textNode.SetTransform(null);
        textNode.SetLink(ResolveLink(textNode, glyphs.GetParent()));
        AddNamedLinks(textNode, glyphs.Name);
        if (!string.IsNullOrEmpty(glyphs.Name))
            textNode.SetName(glyphs.Name);
        AddToCurrent(textNode);
    }

    /// <summary>
    /// Pops the container and the opacity pushed by DrawText.
    /// </summary>
    internal override void EndText(SceneNode glyphs)
    {
        currentResult = stateStack.Pop();
        scaleStack.Pop();
    }

    /// <summary>
    /// Opens a new figure at the given point, attached to the current container and pushed so that
    /// segments go into it. Callers that split a figure pop the old one first.
    /// </summary>
    private FigureNode StartFigure(PointF point)
    {
        FigureNode figure = new FigureNode();
        currentPoint = point;
        AddToCurrent(figure);
        stateStack.Push(figure);
        return figure;
    }

    /// <summary>
    /// Empty or missing geometry gives two nulls, which callers use as "no clip". Otherwise a
    /// nested renderer, starting at the current opacity, returns the fill and stroke paths.
    /// </summary>
    private PathNode[] RenderGeometry(PathShape geometry, bool isClip, bool includeStroke)
    {
        if (geometry == null || geometry.GetChildCount() == 0)
            return new PathNode[2];
        return new VectorRenderer(scaleStack.Peek(), context, false, true).RenderOrDefault(geometry);
    }

    /// <summary>
    /// The path is pushed but not attached to a parent; EndPath pops it into currentResult, where
    /// RenderOrDefault picks it up. EvenOdd maps to Alternate, and every other rule maps to
    /// Winding.
    /// </summary>
    internal override void BeginPath(PathShape shape)
    {
        PathNode path = new PathNode();
        path.SetFillMode(shape.GetFillRule() == FillRule.EvenOdd ? FillMode.Alternate : FillMode.Winding);
        if (shape.Paint != null && !shape.Paint.IsIdentity())
            path.SetTransform(shape.Paint.GetMatrix().ToMatrix2D());
        stateStack.Push(path);
    }

    internal override void EndPath(PathShape shape)
    {
        currentResult = stateStack.Pop();
    }

    /// <summary>
    /// Starts a figure at its location and records the start point for EndClip. A figure with no
    /// segments still gets a single-point polyline, so the figure is not empty.
    /// </summary>
    internal override bool BeginClip(PositionedElement figure)
    {
        FigureNode node = StartFigure(figure.GetLocation());
        node.SetClosed(figure.IsVisible());
        figureStart = currentPoint;
        if (figure.GetChildCount() == 0)
            node.Add(new PolylineNode(new PointF[] { currentPoint }, ArgbColor.DarkGray));
        return true;
    }

    internal override void EndClip(PositionedElement figure)
    {
        // Only in a stroke-only renderer, for a closed figure whose last segment is unstroked: a
        // straight polyline from the current point back to the recorded start is added to the
        // current container before the figure is popped.
        if (!includeUnstroked && figure.GetChildCount() > 0 && !figure.GetChildren()[figure.GetChildren().GetCount() - 1].IsStroked() && figure.IsVisible())
            AddToCurrent(new PolylineNode(currentPoint, figureStart));
        stateStack.Pop();
    }

    /// <summary>
    /// Unstroked arcs either set the split flag (full renderer) or end the figure and restart at
    /// the arc's end (stroke-only renderer). Otherwise the arc becomes Béziers from the current
    /// point: GetSize gives the radii, GetRadius the rotation in degrees, and IsFilled the
    /// large-arc flag.
    /// </summary>
    internal override void AddArcSegment(ArcElement arc)
    {
        if (!suppressStrokeSplit && includeUnstroked && !hasUnstrokedSegments && !arc.IsStroked())
            hasUnstrokedSegments = true;
        if (!includeUnstroked && !arc.IsStroked())
        {
            stateStack.Pop();
            StartFigure(arc.GetPosition());
            return;
        }
        AddArc(currentPoint, arc.GetPosition(), arc.GetSize(), arc.GetRadius(), arc.IsFilled(), arc.GetDirection() == SweepDirection.Clockwise, (FigureNode)stateStack.Peek());
        currentPoint = arc.GetPosition();
    }

    /// <summary>
    /// All points join one PolylineNode that starts at the current point: from (0,0), points (1,0)
    /// and (1,1) give the polyline (0,0), (1,0), (1,1). An empty list returns before any flag
    /// changes.
    /// </summary>
    internal override void AddLineSegments(PathSegment segment)
    {
        IList<PointF> points = segment.GetPoints();
        if (points.Count == 0)
            return;
        if (!suppressStrokeSplit && includeUnstroked && !hasUnstrokedSegments && !segment.IsStroked())
            hasUnstrokedSegments = true;
        if (!includeUnstroked && !segment.IsStroked())
        {
            stateStack.Pop();
            StartFigure(points[points.Count - 1]);
            return;
        }
        PolylineNode line = null;
        for (int index = 0; index < points.Count; index++)
        {
            PointF point = points[index];
            if (line == null)
            {
                line = new PolylineNode(currentPoint, point);
                AddToCurrent(line);
            }
            else
            {
                line.GetPoints().Add(point);
            }
            currentPoint = point;
        }
    }

    /// <summary>
    /// Points come in complete triples of (control 1, control 2, end), and each cubic starts where
    /// the previous one ended; six points give two curves.
    /// </summary>
    internal override void AddCubicSegments(ElementWrapper segment)
    {
        IList<PointF> points = segment.GetPoints();
        if (points.Count == 0)
            return;
        if (!suppressStrokeSplit && includeUnstroked && !hasUnstrokedSegments && !segment.IsStroked())
            hasUnstrokedSegments = true;
        if (!includeUnstroked && !segment.IsStroked())
        {
            stateStack.Pop();
            StartFigure(points[points.Count - 1]);
            return;
        }
        for (int index = 0; index < points.Count; index += 3)
        {
            PointF end = points[index + 2];
            BezierNode curve = new BezierNode(currentPoint, points[index], points[index + 1], end);
            AddToCurrent(curve);
            currentPoint = end;
        }
    }

    /// <summary>
    /// Points come in pairs of (control, end), and each quadratic starts at the current point; four
    /// points give two curves.
    /// </summary>
    internal override void AddQuadraticSegments(QuadraticSegment segment)
    {
        IList<PointF> points = segment.GetPoints();
        if (points.Count == 0)
            return;
        if (!suppressStrokeSplit && includeUnstroked && !hasUnstrokedSegments && !segment.IsStroked())
            hasUnstrokedSegments = true;
        if (!includeUnstroked && !segment.IsStroked())
        {
            stateStack.Pop();
            StartFigure(points[points.Count - 1]);
            return;
        }
        for (int index = 0; index < points.Count; index += 2)
        {
            PointF end = points[index + 1];
            BezierNode curve = new BezierNode(currentPoint, points[index], end);
            AddToCurrent(curve);
            currentPoint = end;
        }
    }

    /// <summary>
    /// Dash and gap values come in pairs, and any pair with a zero is dropped: [3, 0, 2, 1] becomes
    /// [2, 1], and [0, 4] becomes null. The pattern length must be even.
    /// </summary>
    private static float[] NormalizeDashes(float[] pattern)
    {
        List<float> dashes = new List<float>();
        for (int index = 0; index < pattern.Length; index += 2)
        {
            if (!pattern[index].Equals(0f) && !pattern[index + 1].Equals(0f))
            {
                dashes.Add(pattern[index]);
                dashes.Add(pattern[index + 1]);
            }
        }
        if (dashes.Count == 0)
            return null;
        return dashes.ToArray();
    }

    /// <summary>
    /// Both bitmaps must be the same size. Each output pixel takes its blue, green and red bytes
    /// from content and its alpha byte from mask; in 32bpp ARGB memory the bytes run B, G, R, A.
    /// All three buffers share one format and width, so a single row offset indexes each of them.
    /// </summary>
    private static Bitmap CombineAlpha(Bitmap content, Bitmap mask)
    {
        Rectangle area = new Rectangle(0, 0, content.Width, content.Height);
        BitmapData maskData = mask.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        BitmapData contentData = content.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte[] maskBytes = new byte[maskData.Stride * content.Height];
        byte[] contentBytes = new byte[contentData.Stride * content.Height];
        Marshal.Copy(maskData.Scan0, maskBytes, 0, maskBytes.Length);
        Marshal.Copy(contentData.Scan0, contentBytes, 0, contentBytes.Length);
        Bitmap result = new Bitmap(content.Width, content.Height, PixelFormat.Format32bppArgb);
        BitmapData resultData = result.LockBits(area, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        byte[] resultBytes = new byte[resultData.Stride * content.Height];
        for (int y = 0; y < content.Height; y++)
        {
            int row = y * resultData.Stride;
            for (int x = 0; x < content.Width; x++)
            {
                resultBytes[row + 4 * x] = contentBytes[row + 4 * x];
                resultBytes[row + 4 * x + 1] = contentBytes[row + 4 * x + 1];
                resultBytes[row + 4 * x + 2] = contentBytes[row + 4 * x + 2];
                resultBytes[row + 4 * x + 3] = maskBytes[row + 4 * x + 3];
            }
        }
        mask.UnlockBits(maskData);
        content.UnlockBits(contentData);
        Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);
        result.UnlockBits(resultData);
        return result;
    }

    /// <summary>
    /// Rasterizes the path and combines it with the mask's alpha into a PNG ImageNode placed at the
    /// path bounds. The factor 2.0833333 equals 200/96, matching the 200 dpi set on both bitmaps:
    /// bounds of 96 by 48 give a 200 by 100 bitmap. The mask brush fills the bounding path, which
    /// is translated so the bounds' corner lands at the bitmap origin.
    /// </summary>
    private ImageNode ApplyOpacityMask(PathNode path, PaintBrush maskBrush)
    {
        BoundsVisitor bounds = new BoundsVisitor();
        path.Accept(bounds);
        RectangleF rect = bounds.GetPath().GetBounds();
        int width = (int)Math.Ceiling((double)(rect.Width * 2.0833333f));
        int height = (int)Math.Ceiling((double)(rect.Height * 2.0833333f));
        using (Bitmap content = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            content.SetResolution(200f, 200f);
            using (Bitmap mask = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                mask.SetResolution(200f, 200f);
                NodePainter painter = new NodePainter(null);
                using (Graphics graphics = Graphics.FromImage(content))
                {
                    graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -rect.X * 0.75f, -rect.Y * 0.75f);
                    painter.Paint(path, graphics);
                }
                using (Graphics graphics = Graphics.FromImage(mask))
                {
                    graphics.ScaleTransform(2.0833333f, 2.0833333f);
                    graphics.TranslateTransform(-rect.X, -rect.Y);
                    using (var maskFill = BrushFactory.Create(maskBrush, true))
                        graphics.FillPath(maskFill, bounds.GetPath());
                }
                using (Bitmap combined = CombineAlpha(content, mask))
                using (MemoryStream stream = new MemoryStream())
                {
                    combined.Save(stream, ImageFormat.Png);
                    return new ImageNode(rect.Location, rect.Size, stream.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Gradient brushes are either fitted to the shape's box, when the settings ask for that and a
    /// context exists, or given the opacity. Every other brush, null included, is returned
    /// unchanged.
    /// </summary>
    private PaintBrush AdaptBrush(PaintBrush brush, BrushContext brushContext, float opacity)
    {
        if (brush is LinearGradientFill)
        {
            LinearGradientFill linear = brush as LinearGradientFill;
            if (brushContext != null && context.UseRelativeLinearGradients())
                return linear.ForContext(brushContext);
            return linear.WithOpacity(opacity);
        }
        if (brush is RadialGradientFill)
        {
            RadialGradientFill radial = brush as RadialGradientFill;
            if (brushContext != null && context.UseRelativeRadialGradients())
                return radial.ForContext(brushContext);
            return radial.WithOpacity(opacity);
        }
        return brush;
    }

    /// <summary>
    /// Picks a builder by paint type; any other paint is cast to SolidColorPaint, so an unexpected
    /// type throws InvalidCastException.
    /// </summary>
    private PaintBrush CreateBrush(Paint paint)
    {
        if (paint == null)
            return null;
        if (paint is LinearGradientPaint)
            return CreateLinearGradient(paint);
        if (paint is RadialGradientPaint)
            return CreateRadialGradient(paint);
        if (paint is ImageElement)
            return CreateImageBrush(paint);
        if (paint is VisualPaint)
            return PatternPaint(paint);
        return CreateSolidBrush(paint);
    }

    private PaintBrush CreateSolidBrush(Paint paint)
    {
        Color color = ((SolidColorPaint)paint).GetColor().ToColor();
        // Alpha is the colour's alpha × cumulative opacity × paint opacity, truncated: 255 × 0.5 ×
        // 0.8 gives 102.
        return new SolidFill(new ArgbColor((int)(color.A * scaleStack.Peek() * paint.GetOpacity()), color.R, color.G, color.B));
    }

    private PaintBrush CreateLinearGradient(Paint paint)
    {
        LinearGradientPaint gradient = (LinearGradientPaint)paint;
        LinearGradientFill brush = new LinearGradientFill(gradient.GetStartPoint(), gradient.GetEndPoint(), ArgbColor.White, ArgbColor.Gray);
        // The spread is converted by enum name. Pad clamps, Repeat tiles and Reflect flips on X;
        // any other value keeps the initial Tile.
        brush.SetSpread((SpreadMethod)Enum.Parse(typeof(SpreadMethod), gradient.GetSpreadMethod().ToString()));
        brush.SetWrapMode(WrapMode.Tile);
        switch (brush.GetSpread())
        {
            case SpreadMethod.Pad:
                brush.SetWrapMode(WrapMode.Clamp);
                break;
            case SpreadMethod.Repeat:
                brush.SetWrapMode(WrapMode.Tile);
                break;
            case SpreadMethod.Reflect:
                brush.SetWrapMode(WrapMode.TileFlipX);
                break;
        }
        // Opacity reaches the brush here and also reaches each stop's alpha through ConvertStops.
        // White and Gray are placeholders that the stops replace.
        brush.SetOpacity(scaleStack.Peek() * gradient.GetOpacity());
        // Gamma correction is turned on only for linear scRGB colour interpolation.
        brush.SetGammaCorrection(gradient.GetColorInterpolation() == GradientColorMode.ScRgbLinearInterpolation);
        if (gradient.GetStops() != null)
            brush.SetStops(ConvertStops(gradient.GetStops(), gradient.GetOpacity(), false));
        if (gradient.Transform != null && !gradient.Transform.IsIdentity())
            brush.SetTransform(gradient.Transform.GetMatrix().ToMatrix2D());
        return brush;
    }

    private PaintBrush CreateRadialGradient(Paint paint)
    {
        RadialGradientPaint gradient = (RadialGradientPaint)paint;
        SpreadMethod spread = (SpreadMethod)Enum.Parse(typeof(SpreadMethod), gradient.GetSpreadMethod().ToString());
        WrapMode wrapMode = WrapMode.Tile;
        switch (gradient.GetSpreadMethod())
        {
            case GradientSpread.Pad:
                wrapMode = WrapMode.Clamp;
                break;
            case GradientSpread.Repeat:
                wrapMode = WrapMode.Tile;
                break;
            case GradientSpread.Reflect:
                wrapMode = WrapMode.TileFlipX;
                break;
        }
        // The spread is read from the source enum for the wrap mode and by name for SpreadMethod.
        // The stops are converted with reverse set, so their offsets are mirrored.
        RadialGradientFill brush = new RadialGradientFill(gradient.GetCenter(), gradient.GetOrigin(), gradient.GetRadiusX(), gradient.GetRadiusY(), ArgbColor.Transparent, ArgbColor.Empty);
        brush.SetSpread(spread);
        brush.SetOpacity(scaleStack.Peek() * gradient.GetOpacity());
        if (gradient.GetStops() != null)
            brush.SetStops(ConvertStops(gradient.GetStops(), gradient.GetOpacity(), true));
        if (gradient.Transform != null && !gradient.Transform.IsIdentity())
            brush.SetTransform(gradient.Transform.GetMatrix().ToMatrix2D());
        brush.SetWrapMode(wrapMode);
        return brush;
    }

    /// <summary>
    /// Each stop's alpha is scaled by the cumulative opacity and the given opacity. Stops are
    /// sorted by offset, normalized to cover exactly 0 to 1, and then mirrored when reverse is set.
    /// </summary>
    private GradientStop[] ConvertStops(List<GradientStopElement> elements, float opacity, bool reverse)
    {
        List<GradientStop> stops = new List<GradientStop>();
        foreach (GradientStopElement element in elements)
        {
            Color color = element.GetColor().ToColor();
            ArgbColor argb = new ArgbColor((int)(color.A * scaleStack.Peek() * opacity), color.R, color.G, color.B);
            stops.Add(new GradientStop(argb, element.GetOffset()));
        }
        stops.Sort(new GradientStopOrderComparer());
        GradientStop[] result = NormalizeStops(stops);
        if (reverse)
            result = ReverseStops(result);
        return result;
    }

    /// <summary>
    /// Reverses the order and mirrors each offset: (red, 0.2) and (blue, 1) become (blue, 0) and
    /// (red, 0.8).
    /// </summary>
    private GradientStop[] ReverseStops(GradientStop[] stops)
    {
        GradientStop[] result = new GradientStop[stops.Length];
        for (int index = stops.Length - 1; index >= 0; index--)
            result[stops.Length - 1 - index] = new GradientStop(stops[index].GetColor(), 1f - stops[index].GetOffset());
        return result;
    }

    /// <summary>
    /// Needs stops sorted by offset, and guarantees stops at offsets 0 and 1. A missing end stop is
    /// copied from the only neighbour on one side, or interpolated when neighbours exist on both
    /// sides. Example: red at −0.5 and blue at 0.5 give the red–blue midpoint at 0, blue at 0.5,
    /// and blue again at 1.
    /// </summary>
    private static GradientStop[] NormalizeStops(List<GradientStop> stops)
    {
        bool hasStart = false;
        bool hasEnd = false;
        float beforeStart = float.MinValue;
        ArgbColor beforeStartColor = null;
        float afterStart = float.MaxValue;
        ArgbColor afterStartColor = null;
        float beforeEnd = float.MinValue;
        ArgbColor beforeEndColor = null;
        float afterEnd = float.MaxValue;
        ArgbColor afterEndColor = null;
        List<GradientStop> inRange = new List<GradientStop>();
        foreach (GradientStop stop in stops)
        {
            if (stop.GetOffset() == 0f)
                hasStart = true;
            if (stop.GetOffset() == 1f)
                hasEnd = true;
            if (stop.GetOffset() < 0f && stop.GetOffset() > beforeStart)
            {
                beforeStart = stop.GetOffset();
                beforeStartColor = stop.GetColor();
            }
            if (stop.GetOffset() > 0f)
            {
                if (stop.GetOffset() < afterStart)
                {
                    afterStart = stop.GetOffset();
                    afterStartColor = stop.GetColor();
                }
                if (stop.GetOffset() < 1f && stop.GetOffset() > beforeEnd)
                {
                    beforeEnd = stop.GetOffset();
                    beforeEndColor = stop.GetColor();
                }
                if (stop.GetOffset() > 1f && stop.GetOffset() < afterEnd)
                {
                    afterEnd = stop.GetOffset();
                    afterEndColor = stop.GetColor();
                }
            }
            // Only stops with offsets within 0..1 are kept here.
            if (stop.GetOffset() >= 0f && stop.GetOffset() <= 1f)
                inRange.Add(stop);
        }
        if (!hasStart || !hasEnd)
        {
            List<GradientStop> result = new List<GradientStop>();
            if (!hasStart)
            {
                // Start cases: only a later stop means its colour is copied; stops on both sides
                // mean interpolation at 0; only an earlier stop means its colour is copied.
                if (beforeStartColor == null && afterStartColor != null)
                    result.Add(new GradientStop(afterStartColor, 0f));
                else if (beforeStartColor != null && afterStartColor != null)
                    result.Add(new GradientStop(InterpolateColor(beforeStartColor, afterStartColor, RelativePosition(0f, beforeStart, afterStart)), 0f));
                else if (beforeStartColor != null)
                    result.Add(new GradientStop(beforeStartColor, 0f));
            }
            result.AddRange(inRange);
            // The added start stop at 0 is sorted in front of the in-range stops; negative offsets
            // are then filtered out.
            result.Sort(new GradientStopComparer());
            List<GradientStop> sorted = new List<GradientStop>();
            sorted.AddRange(result);
            result.Clear();
            foreach (GradientStop stop in sorted)
            {
                if (!(stop.GetOffset() < 0f))
                    result.Add(stop);
            }
            if (!hasEnd)
            {
                // End cases mirror the start: only an earlier stop copies its colour, stops on
                // both sides interpolate at 1, and otherwise the later stop's colour is used.
                if (beforeEndColor != null && afterEndColor == null)
                    result.Add(new GradientStop(beforeEndColor, 1f));
                else if (beforeEndColor != null)
                    result.Add(new GradientStop(InterpolateColor(beforeEndColor, afterEndColor, RelativePosition(1f, beforeEnd, afterEnd)), 1f));
                else
                    result.Add(new GradientStop(afterEndColor, 1f));
            }
            return result.ToArray();
        }
        return inRange.ToArray();
    }

    /// <summary>
    /// Linear blend per channel, truncated and capped at 255. At exactly 0 or 1 the input colour
    /// object itself is returned. For example, red from 0 to 200 at 0.25 gives 50.
    /// </summary>
    private static ArgbColor InterpolateColor(ArgbColor from, ArgbColor to, float position)
    {
        if (position == 1f)
            return to;
        if (position == 0f)
            return from;
        float red = (to.GetR() - from.GetR()) * position + from.GetR();
        float green = (to.GetG() - from.GetG()) * position + from.GetG();
        float blue = (to.GetB() - from.GetB()) * position + from.GetB();
        float alpha = (to.GetA() - from.GetA()) * position + from.GetA();
        if (red > 255f)
            red = 255f;
        if (green > 255f)
            green = 255f;
        if (blue > 255f)
            blue = 255f;
        if (alpha > 255f)
            alpha = 255f;
        return ArgbColor.FromArgb((int)alpha, (int)red, (int)green, (int)blue);
    }

    /// <summary>
    /// Fraction of the way from lower to upper, clamped to 0..1: value 0 between −0.5 and 0.5 gives
    /// 0.5.
    /// </summary>
    private static float RelativePosition(float value, float lower, float upper)
    {
        if (value < lower)
            return 0f;
        if (value > upper)
            return 1f;
        return (value - lower) / (upper - lower);
    }

    /// <summary>
    /// Turns an image paint into an ImageFill. JPEG data, and PNG data with 32-bit alpha, are kept
    /// as they are. Any other image is re-encoded as JPEG at the configured quality, or as PNG if
    /// GDI+ throws ExternalException. The source stream is read whole and rewound, so its position
    /// ends at 0.
    /// </summary>
    private PaintBrush CreateImageBrush(Paint paint)
    {
        ImageElement image = (ImageElement)paint;
        WrapMode wrapMode = ToWrapMode(image.GetTileMode());
        Matrix2D transform = null;
        if (image.Transform != null && !image.Transform.IsIdentity())
            transform = image.Transform.GetMatrix().ToMatrix2D();
        image.GetViewbox();
        RectangleF viewport = image.GetViewport();
        // One pooled format name is rejected with ArgumentException, and the message starts with
        // that format name in upper case.
        if (image.GetImage().GetFormat() == StringPool.Get(-969187101))
            throw new ArgumentException(string.Concat(image.GetImage().GetFormat().ToUpperInvariant(), StringPool.Get(-969187084)));
        Stream source = image.GetImage().GetStream();
        source.Seek(0L, SeekOrigin.Begin);
        byte[] data = new byte[source.Length];
        source.Read(data, 0, data.Length);
        source.Seek(0L, SeekOrigin.Begin);
        using (MemoryStream original = new MemoryStream(data))
        {
            byte[] encoded = null;
            SizeF size;
            using (Bitmap bitmap = new Bitmap(original))
            {
                size = new SizeF(bitmap.Width, bitmap.Height);
                if (!ImageFormat.Jpeg.Equals(bitmap.RawFormat))
                {
                    if (!ImageFormat.Png.Equals(bitmap.RawFormat) || ImageFormat.Png.Equals(bitmap.RawFormat) && bitmap.PixelFormat != PixelFormat.Format32bppArgb && bitmap.PixelFormat != PixelFormat.Format32bppPArgb)
                    {
                        try
                        {
                            using (MemoryStream jpeg = new MemoryStream())
                            {
                                ImageCodecInfo codec = FindCodec(ImageFormat.Jpeg);
                                EncoderParameters parameters = new EncoderParameters(1);
                                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)context.GetJpegQuality());
                                bitmap.Save(jpeg, codec, parameters);
                                encoded = jpeg.ToArray();
                            }
                        }
                        catch (ExternalException)
                        {
                            using (MemoryStream png = new MemoryStream())
                            {
                                bitmap.Save(png, ImageFormat.Png);
                                encoded = png.ToArray();
                            }
                        }
                    }
                }
            }
            ImageFill brush = new ImageFill(encoded != null ? encoded : original.ToArray(), wrapMode);
            // Scales the image's pixel size onto the viewport and moves it to the viewport origin:
            // a 200 by 100 image in viewport (10, 20, 100, 50) gets scale 0.5 by 0.5 and offset
            // (10, 20).
            Matrix2D placement = new Matrix2D(viewport.Width / size.Width, 0f, 0f, viewport.Height / size.Height, viewport.X, viewport.Y);
            if (transform != null)
            {
                brush.SetTransform(transform);
                transform.Multiply(placement);
            }
            else
            {
                brush.SetTransform(placement);
            }
            brush.SetOpacity(scaleStack.Peek() * image.GetOpacity());
            return brush;
        }
    }

    /// <summary>
    /// Turns a visual paint into a brush. The visual is rendered as vector content by a nested
    /// renderer. A non-tiled, fully opaque visual stays vector: a transparent placeholder is
    /// returned and registered in clipCache, and BeginImage later swaps in the clipped, mapped
    /// group. Any other case is rasterized into an ImageFill. A missing visual throws
    /// ArgumentException.
    /// </summary>
    public PaintBrush PatternPaint(Paint paint)
    {
        VisualPaint visual = (VisualPaint)paint;
        PaintBrush result;
        WrapMode wrapMode = ToWrapMode(visual.GetTileMode());
        Matrix2D transform = null;
        if (visual.Transform != null && !visual.Transform.IsIdentity())
            transform = visual.Transform.GetMatrix().ToMatrix2D();
        RectangleF viewbox = visual.GetViewbox();
        RectangleF viewport = visual.GetViewport();
        float opacity = scaleStack.Peek() * visual.GetOpacity();
        if (visual.GetVisual() == null)
            throw new ArgumentException(StringPool.Get(-969187177));
        ContainerNode content = RenderVisual(visual.GetVisual(), opacity);
        if (wrapMode == WrapMode.Clamp && opacity.Equals(1f))
        {
            GroupNode outer = new GroupNode();
            GroupNode inner = new GroupNode();
            outer.Add(inner);
            PathNode clip = new PathNode();
            FigureNode figure = new FigureNode();
            // The clip is the viewbox itself, in the content's own coordinates; for example,
            // viewbox (0, 0, 10, 10) onto viewport (5, 5, 20, 20) gives scale 2 and translation
            // (5, 5).
            figure.AddRectangle(viewbox);
            figure.SetClosed(true);
            clip.Add(figure);
            inner.SetClip(clip);
            inner.Add(content);
            // Maps the viewbox onto the viewport by scaling each axis, then translating by the
            // viewport origin minus the scaled viewbox origin.
            inner.SetTransform(new Matrix2D(viewport.Width / viewbox.Width, 0f, 0f, viewport.Height / viewbox.Height, viewport.X - viewbox.X * (viewport.Width / viewbox.Width), viewport.Y - viewbox.Y * (viewport.Height / viewbox.Height)));
            result = new SolidFill(ArgbColor.Transparent);
            clipCache[result] = outer;
        }
        else
        {
            result = RasterizeVisual(content, viewbox, viewport, wrapMode, transform, opacity);
        }
        return result;
    }

    /// <summary>
    /// Searches the decoder list for the format's GUID and returns null when none matches.
    /// </summary>
    private static ImageCodecInfo FindCodec(ImageFormat format)
    {
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
        {
            if (codec.FormatID == format.Guid)
                return codec;
        }
        return null;
    }

    /// <summary>
    /// Renders the element with a nested renderer whose starting opacity is the current level times
    /// the given opacity, and wraps the result in a group.
    /// </summary>
    private ContainerNode RenderVisual(IElement element, float opacity)
    {
        GroupNode group = new GroupNode();
        group.Add(new VectorRenderer(scaleStack.Peek() * opacity, context, false, true).RenderElement(element));
        return group;
    }

    /// <summary>
    /// Draws content into a bitmap the size of the viewport, rounded up, at 96 dpi. Content is
    /// scaled by viewport/viewbox × 0.75 and shifted so the viewbox corner lands at the origin:
    /// viewbox 50 by 50 into viewport 100 by 100 gives a 100 by 100 bitmap and scale 1.5. The brush
    /// is offset to the viewport origin minus half a pixel, after any given transform.
    /// </summary>
    private static ImageFill RasterizeVisual(ContainerNode content, RectangleF viewbox, RectangleF viewport, WrapMode wrapMode, Matrix2D transform, float opacity)
    {
        using (Bitmap bitmap = new Bitmap((int)Math.Ceiling((double)viewport.Width), (int)Math.Ceiling((double)viewport.Height), PixelFormat.Format32bppArgb))
        {
            bitmap.SetResolution(96f, 96f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (MemoryStream stream = new MemoryStream())
            {
                float scaleX = viewport.Width / viewbox.Width * 0.75f;
                float scaleY = viewport.Height / viewbox.Height * 0.75f;
                graphics.Transform = new Matrix(scaleX, 0f, 0f, scaleY, -viewbox.X * scaleX, -viewbox.Y * scaleY);
                new NodePainter(null).Paint(content, graphics);
                bitmap.Save(stream, ImageFormat.Png);
                ImageFill brush = new ImageFill(stream.ToArray(), wrapMode);
                Matrix2D offset = new Matrix2D(1f, 0f, 0f, 1f, viewport.X - 0.5f, viewport.Y - 0.5f);
                if (transform != null)
                {
                    brush.SetTransform(transform);
                    brush.GetTransform().Multiply(offset);
                }
                else
                {
                    brush.SetTransform(offset);
                }
                brush.SetOpacity(opacity);
                return brush;
            }
        }
    }

    /// <summary>
    /// None and any unlisted tile mode map to Clamp.
    /// </summary>
    private static WrapMode ToWrapMode(TileMode tileMode)
    {
        WrapMode wrapMode = WrapMode.Clamp;
        switch (tileMode)
        {
            case TileMode.FlipX:
                wrapMode = WrapMode.TileFlipX;
                break;
            case TileMode.FlipY:
                wrapMode = WrapMode.TileFlipY;
                break;
            case TileMode.FlipXY:
                wrapMode = WrapMode.TileFlipXY;
                break;
            case TileMode.None:
                wrapMode = WrapMode.Clamp;
                break;
            case TileMode.Tile:
                wrapMode = WrapMode.Tile;
                break;
        }
        return wrapMode;
    }

    /// <summary>
    /// Merges the current element's categorized items into fontGlyphs without duplicates. For named
    /// elements it also records, per page and per resolved name, the first global element number
    /// and the first in-page index; later repeats of a name keep the first values. A name the
    /// document cannot resolve is used as written.
    /// </summary>
    private void CollectCategories(int elementNumber, int element)
    {
        KeyValuePair<int, ElementEntry> entry = GetDocument().GetCurrentElement();
        foreach (ElementCategory category in entry.Value.GetContent().GetCategories().Keys)
        {
            IList<IElement> elements = null;
            if (!fontGlyphs.TryGetValue(category, out elements))
            {
                List<IElement> created = new List<IElement>();
                elements = created;
                fontGlyphs.Add(category, created);
            }
            foreach (IElement item in GetDocument().GetCurrentElement().Value.GetContent().GetCategories()[category])
            {
                if (!elements.Contains(item))
                    elements.Add(item);
                if (category == ElementCategory.NamedElements)
                {
                    string name = GetDocument().ResolveName(item.Name);
                    if (name == null)
                        name = item.Name;
                    PageItem page = GetDocument().GetCurrentPage().Value;
                    Dictionary<string, int> indices = null;
                    if (!firstLayerIndices.TryGetValue(page, out indices))
                        firstLayerIndices.Add(page, indices = new Dictionary<string, int>());
                    if (!indices.ContainsKey(name))
                        indices.Add(name, elementNumber);
                    if (!secondLayerIndices.TryGetValue(page, out indices))
                        secondLayerIndices.Add(page, indices = new Dictionary<string, int>());
                    if (!indices.ContainsKey(name))
                        indices.Add(name, element);
                }
            }
        }
    }

    /// <summary>
    /// A by-name target counts as known when the document resolves the name; an element target
    /// counts only if it was collected as a named element while indexing.
    /// </summary>
    private bool IsTargetKnown(NamedTargetLink link)
    {
        if (link.GetTargetElement() == null)
            return GetDocument().ResolveName(link.GetTargetName()) != null;
        if (!fontGlyphs.ContainsKey(ElementCategory.NamedElements))
            return false;
        return fontGlyphs[ElementCategory.NamedElements].Contains(link.GetTargetElement());
    }

    /// <summary>
    /// Returns null when links are off or no link applies. An owner link wins over the nearest
    /// enclosing element link. Index targets pass their index through, and page targets become
    /// zero-based (page 3 gives 2). Named targets resolve only through the current page's
    /// firstLayerIndices. Bounds come from pageResolver.
    /// </summary>
    private LinkTarget ResolveLink(RenderNode node, Group owner)
    {
        if (linkStack == null)
            return null;
        Group group = owner == null && linkStack.Count > 0 ? linkStack.Peek() : owner;
        if (group == null)
            return null;
        if (group is IndexTargetLink)
            return new LinkTarget(pageResolver.GetBounds(node), ((IndexTargetLink)group).GetIndex());
        if (group is PageTargetLink)
            return new LinkTarget(pageResolver.GetBounds(node), ((PageTargetLink)group).GetPageNumber() - 1);
        if (group is NamedTargetLink)
        {
            NamedTargetLink named = (NamedTargetLink)group;
            if (!IsTargetKnown(named))
                return null;
            Dictionary<string, int> indices = null;
            if (!firstLayerIndices.TryGetValue(GetDocument().GetCurrentPage().Value, out indices))
                return null;
            int targetIndex;
            if (!indices.TryGetValue(named.GetTargetElement() != null ? named.GetTargetElement().Name : GetDocument().ResolveName(named.GetTargetName()), out targetIndex))
                return null;
            return new LinkTarget(pageResolver.GetBounds(node), targetIndex);
        }
        return null;
    }

    /// <summary>
    /// Adds a link node at the origin, with the link's size and address, for each page-target
    /// hyperlink whose target page number equals pageNumber.
    /// </summary>
    private void AddPageLinks()
    {
        List<Hyperlink> links = null;
        if (!annotationsByKey.TryGetValue(pageNumber, out links))
            return;
        foreach (Hyperlink link in links)
            AddToCurrent(new LinkNode(PointF.Empty, link.GetSize(), link.GetAddress()));
    }

    /// <summary>
    /// Adds a link node at the top-left of the node's bounds for each hyperlink whose destination
    /// resolves to this name. Callers run this after popping, so the nodes land in the parent
    /// container.
    /// </summary>
    private void AddNamedLinks(RenderNode node, string name)
    {
        if (linkStack == null || string.IsNullOrEmpty(name))
            return;
        List<Hyperlink> links = null;
        if (!annotationsByName.TryGetValue(GetDocument().ResolveName(name) ?? name, out links))
            return;
        foreach (Hyperlink link in links)
            AddToCurrent(new LinkNode(pageResolver.GetBounds(node).Location, link.GetSize(), link.GetAddress()));
    }

    internal override bool ShouldSkipShading(ShadingItem shading)
    {
        return false;
    }

    internal override void DrawShading(ShadingItem shading)
    {
    }

    /// <summary>
    /// ArcToBeziers signals coincident endpoints with −1, which becomes a zero-length line, and
    /// unusable radii with 0, which becomes a straight line. Otherwise the points come in triples,
    /// and each cubic starts at the previous triple's last point.
    /// </summary>
    private static void AddArc(PointF start, PointF end, SizeF size, float rotation, bool isLargeArc, bool clockwise, FigureNode figure)
    {
        int segmentCount;
        List<PointF> points = ArcToBeziers(start.X, start.Y, size.Width, size.Height, rotation, isLargeArc, clockwise, end.X, end.Y, out segmentCount);
        if (segmentCount == -1)
        {
            figure.Add(new PolylineNode(start, start));
            return;
        }
        if (segmentCount == 0)
        {
            figure.Add(new PolylineNode(start, end));
            return;
        }
        for (int index = 0; index < points.Count; index += 3)
        {
            BezierNode curve = new BezierNode(index == 0 ? start : points[index - 1], points[index], points[index + 1], points[index + 2]);
            figure.Add(curve);
        }
    }

    /// <summary>
    /// Converts an endpoint arc to cubics. The half-chord is rotated by −rotation and divided by
    /// the radii, which puts it in unit-circle space. There the centre is found, the swept angle is
    /// split into segments, and control points come from the tangents. A matrix maps each point
    /// back, and the last point is set exactly to the end.
    /// </summary>
    private static List<PointF> ArcToBeziers(float startX, float startY, float radiusX, float radiusY, float rotation, bool isLargeArc, bool clockwise, float endX, float endY, out int segmentCount)
    {
        bool scaledUp = false;
        segmentCount = -1;
        float dx = (endX - startX) / 2f;
        float dy = (endY - startY) / 2f;
        float lengthSquared = dx * dx + dy * dy;
        // Endpoints closer than the threshold leave segmentCount at −1 and return null.
        if (lengthSquared < 1e-12f)
            return null;
        if (!ClampRadius(lengthSquared, 1e-12f, ref radiusX) || !ClampRadius(lengthSquared, 1e-12f, ref radiusY))
        {
            segmentCount = 0;
            return null;
        }
        if (radiusX == 0f || radiusY == 0f)
        {
            segmentCount = 0;
            return null;
        }
        rotation = -rotation * 0.017453292f;
        float cos = (float)Math.Cos((double)rotation);
        float sin = (float)Math.Sin((double)rotation);
        float temp = dx * cos - dy * sin;
        dy = dx * sin + dy * cos;
        dx = temp;
        dx /= radiusX;
        dy /= radiusY;
        lengthSquared = dx * dx + dy * dy;
        float centerX;
        float centerY;
        // The chord is too long for the radii, so they grow until it fits exactly and the centre
        // sits at the midpoint. With radius 1 and half-chord 2, the squared length 4 gives scale 2
        // and a semicircle.
        if (lengthSquared > 1f)
        {
            temp = (float)Math.Sqrt((double)lengthSquared);
            radiusX *= temp;
            radiusY *= temp;
            centerX = centerY = 0f;
            scaledUp = true;
            dx /= temp;
            dy /= temp;
        }
        else
        {
            // The centre lies off the chord's midpoint, perpendicular to it, and the flags pick
            // the side. Radius 1 with half-chord (0.6, 0) gives temp = √(0.64/0.36) ≈ 1.333, so
            // the centre is offset (0, ±0.8).
            temp = (float)Math.Sqrt((double)((1f - lengthSquared) / lengthSquared));
            if (isLargeArc != clockwise)
            {
                centerX = -temp * dy;
                centerY = temp * dx;
            }
            else
            {
                centerX = temp * dy;
                centerY = -temp * dx;
            }
        }
        // Start and end positions measured from the centre, in unit-circle space.
        PointF current = new PointF(-dx - centerX, -dy - centerY);
        PointF last = new PointF(dx - centerX, dy - centerY);
        Matrix2D matrix = new Matrix2D(cos * radiusX, -sin * radiusX, sin * radiusY, cos * radiusY, (endX + startX) / 2f, (endY + startY) / 2f);
        // When the centre is not the midpoint, the matrix is shifted by the mapped centre offset,
        // so unit-space points land around the true centre.
        if (!scaledUp)
            matrix.Translate(matrix.GetM11() * centerX + matrix.GetM21() * centerY, matrix.GetM12() * centerX + matrix.GetM22() * centerY, MatrixOrder.Append);
        float stepCos;
        float stepSin;
        ComputeArcStep(current, last, isLargeArc, clockwise, out stepCos, out stepSin, out segmentCount);
        float factor = ComputeControlFactor(stepCos, 1f);
        // The factor is negated for counterclockwise sweeps so that control points follow the
        // direction of travel.
        if (!clockwise)
            factor = -factor;
        // The tangent at a unit-circle point (x, y) is (−y, x); scaling it by the factor gives the
        // control-point offset.
        float controlX = -factor * current.Y;
        float controlY = factor * current.X;
        float nextControlX;
        float nextControlY;
        List<PointF> points = new List<PointF>();
        // Each pass rotates the current point by one step and adds its two control points and the
        // new point; the final segment is added after the loop.
        for (int index = 1; index < segmentCount; index++)
        {
            PointF next = new PointF(current.X * stepCos - current.Y * stepSin, current.X * stepSin + current.Y * stepCos);
            nextControlX = -factor * next.Y;
            nextControlY = factor * next.X;
            points.Add(matrix.TransformPoint(new PointF(current.X + controlX, current.Y + controlY)));
            points.Add(matrix.TransformPoint(new PointF(next.X - nextControlX, next.Y - nextControlY)));
            points.Add(matrix.TransformPoint(next));
            current = next;
            controlX = nextControlX;
            controlY = nextControlY;
        }
        nextControlX = -factor * last.Y;
        nextControlY = factor * last.X;
        points.Add(matrix.TransformPoint(new PointF(current.X + controlX, current.Y + controlY)));
        points.Add(matrix.TransformPoint(new PointF(last.X - nextControlX, last.Y - nextControlY)));
        // The final point is the exact requested end, so rounding in the rotations cannot shift
        // where the arc finishes.
        points.Add(new PointF(endX, endY));
        return points;
    }

    private static bool ClampRadius(float lengthSquared, float epsilon, ref float radius)
    {
        // A radius counts as usable only if r² is greater than lengthSquared·epsilon. Only then is
        // a negative radius made positive; otherwise the caller draws a straight line.
        bool result = radius * radius > lengthSquared * epsilon;
        if (result)
        {
            if (radius < 0f)
                radius = -radius;
        }
        return result;
    }

    /// <summary>
    /// Takes the dot and cross products of the start and end vectors. A small arc with a
    /// non-negative dot uses one segment and keeps those products as its step. Otherwise the count
    /// is 2, 3 or 4 and the step is an equal share of the signed sweep. Start (1, 0) to end (−0.6,
    /// 0.8), clockwise, not large: two steps of about 63.4°.
    /// </summary>
    private static void ComputeArcStep(PointF from, PointF to, bool isLargeArc, bool clockwise, out float stepCos, out float stepSin, out int segmentCount)
    {
        stepCos = from.X * to.X + from.Y * to.Y;
        stepSin = from.X * to.Y - from.Y * to.X;
        if (stepCos >= 0f)
        {
            if (isLargeArc)
            {
                segmentCount = 4;
            }
            else
            {
                segmentCount = 1;
                return;
            }
        }
        else
        {
            segmentCount = isLargeArc ? 3 : 2;
        }
        float angle = (float)Math.Atan2((double)stepSin, (double)stepCos);
        if (clockwise)
        {
            if (angle < 0f)
                angle += 6.2831855f;
        }
        else if (angle > 0f)
        {
            angle -= 6.2831855f;
        }
        angle /= segmentCount;
        stepCos = (float)Math.Cos((double)angle);
        stepSin = (float)Math.Sin((double)angle);
    }

    /// <summary>
    /// Returns the cubic control length for a unit arc whose step has the given cosine: 4/3 × (1 −
    /// cos(θ/2)) / sin(θ/2). For a 90° step, halfCos = √0.5 ≈ 0.7071 and the factor ≈ 0.5523; tiny
    /// results become 0.
    /// </summary>
    private static float ComputeControlFactor(float cosine, float radius)
    {
        float radiusSquared = radius * radius;
        float factor = 0f;
        float halfCos = (radiusSquared + cosine) / 2f;
        if (halfCos < 0f)
            return factor;
        float halfSin = radiusSquared - halfCos;
        if (halfSin <= 0f)
            return factor;
        halfSin = (float)Math.Sqrt((double)halfSin);
        halfCos = (float)Math.Sqrt((double)halfCos);
        factor = 4f * (radius - halfCos) / 3f;
        if (factor <= halfSin * 1e-06f)
            factor = 0f;
        else
            factor = 4f * (radius - halfCos) / halfSin / 3f;
        return factor;
    }

    private sealed class GradientStopComparer : IComparer<GradientStop>
    {
        public int Compare(GradientStop x, GradientStop y)
        {
            return x.GetOffset().CompareTo(y.GetOffset());
        }
    }

    private sealed class GradientStopOrderComparer : IComparer<GradientStop>
    {
        public int Compare(GradientStop x, GradientStop y)
        {
            return x.GetOffset().CompareTo(y.GetOffset());
        }
    }

    /// <summary>
    /// Rebuilds a right-to-left TextNode. Each glyph's width is walked leftward from the origin,
    /// and advances are stored only where they differ from the natural width. Advances, clusters,
    /// outlines and text are then reversed, and the run starts at the leftmost point reached.
    /// </summary>
    private sealed class SpacedGlyphRun : GlyphRunBase
    {
        /// <summary>
        /// Null when the node has no glyph mapping; the accessors then return −1 for the advance
        /// (none given) and 0 for the offsets.
        /// </summary>
        private GlyphMapping.Reader glyphLayout;

        internal SpacedGlyphRun(TextNode node) : base(node)
        {
            if (textNode.GetGlyphMapping() != null)
                glyphLayout = new GlyphMapping.Reader(textNode.GetGlyphMapping(), textNode.GetText().Length, null);
        }

        private GlyphMapping.Cluster GetCluster(int index)
        {
            if (glyphLayout == null)
                return null;
            return glyphLayout.GetCluster(index);
        }

        private GlyphOutline GetGlyphOutline(int index)
        {
            if (glyphLayout == null)
                return null;
            return glyphLayout.GetGlyphOutline(index);
        }

        private float GetAdvance(int index)
        {
            if (glyphLayout == null)
                return -1f;
            return glyphLayout.GetAdvance(index);
        }

        private float GetOffsetX(int index)
        {
            if (glyphLayout == null)
                return 0f;
            return glyphLayout.GetOffsetX(index);
        }

        private float GetOffsetY(int index)
        {
            if (glyphLayout == null)
                return 0f;
            return glyphLayout.GetOffsetY(index);
        }

        /// <summary>
        /// The first glyph is handled before the loop. From then on, the gap between a glyph's
        /// spacing and its width (delta) is added to the next glyph's advance. Widths 10 and 8 with
        /// spacing 12 on the first give advances 12 and 10, and x ends 20 to the left of the
        /// origin.
        /// </summary>
        internal override TextNode Build()
        {
            string text = textNode.GetText();
            FontInfo font = textNode.GetFont();
            float totalWidth = 0f;
            IList<float> advances = new List<float>();
            int charIndex = 0;
            int glyphIndex = 0;
            PointF origin = textNode.GetOrigin();
            float x = origin.X;
            float offsetX = GetOffsetX(glyphIndex);
            float offsetY = GetOffsetY(glyphIndex);
            GlyphOutline outline = GetGlyphOutline(glyphIndex);
            float width = outline != null && outline.GetPath() != null ? GetAdvance(glyphIndex) : font.MeasureChar(text[charIndex]);
            float advance = GetAdvance(glyphIndex);
            float spacing = !advance.Equals(-1f) ? GetAdvance(glyphIndex) : width;
            advances.Add(width.Equals(spacing) ? -1f : spacing);
            totalWidth += width;
            GlyphMapping.Cluster cluster = GetCluster(glyphIndex);
            if (cluster != null)
                charIndex += cluster.GetCodeUnitCount() - cluster.GetGlyphCount();
            charIndex++;
            glyphIndex++;
            x -= width;
            while (glyphLayout != null && glyphIndex < glyphLayout.GetCount())
            {
                outline = GetGlyphOutline(glyphIndex);
                float delta = spacing - width;
                float current = outline != null && outline.GetPath() != null ? GetAdvance(glyphIndex) : font.MeasureChar(text[charIndex]);
                x -= delta + current;
                width = current;
                advance = GetAdvance(glyphIndex);
                spacing = !advance.Equals(-1f) ? GetAdvance(glyphIndex) : current;
                float adjusted = current + delta;
                advances.Add((outline == null || outline.GetPath() == null) && current.Equals(adjusted) ? -1f : adjusted);
                totalWidth += adjusted;
                cluster = GetCluster(glyphIndex);
                if (cluster != null)
                    charIndex += cluster.GetCodeUnitCount() - cluster.GetGlyphCount();
                charIndex++;
                glyphIndex++;
            }
            // Characters beyond the glyph mapping are measured with the font, and their advances
            // are looked up by character index.
            while (charIndex < text.Length)
            {
                float delta = spacing - width;
                float current = font.MeasureChar(text[charIndex]);
                x -= delta + current;
                width = current;
                advance = GetAdvance(charIndex);
                spacing = !advance.Equals(-1f) ? GetAdvance(charIndex) : current;
                float adjusted = current + delta;
                advances.Add(current.Equals(adjusted) ? -1f : adjusted);
                totalWidth += adjusted;
                charIndex++;
            }
            origin = textNode.GetOrigin();
            // The run starts at the leftmost x, pulled back by the first glyph's offsets.
            PointF start = new PointF(x - offsetX, origin.Y - offsetY);
            IList<GlyphMapping.Cluster> clusters = new List<GlyphMapping.Cluster>();
            IList<float> reversedAdvances = new List<float>();
            IList<GlyphOutline> outlines = new List<GlyphOutline>();
            for (int index = advances.Count - 1; index >= 0; index--)
            {
                clusters.Add(GetCluster(index));
                reversedAdvances.Add(advances[index]);
                outlines.Add(GetGlyphOutline(index));
            }
            advances = reversedAdvances;
            string reversedText = string.Empty;
            for (int index = text.Length - 1; index >= 0; index--)
                reversedText = string.Concat(reversedText, text[index].ToString());
            GlyphMapping.Builder builder = new GlyphMapping.Builder();
            for (int index = 0; index < advances.Count; index++)
                builder.Add(clusters[index], advances[index], 0f, 0f, outlines[index]);
            SizeF measured = font.MeasureString(reversedText);
            TextNode result = new TextNode(font, textNode.GetBrush(), textNode.GetPen(), start, reversedText, new SizeF(totalWidth, measured.Height), 0f);
            result.SetGlyphMapping(builder.Build());
            return result;
        }
    }

    /// <summary>
    /// Holds parsed font programs per typeface and glyph outlines per program and glyph index;
    /// LoadFont adds both entries together. One cache is shared by every layout this renderer runs,
    /// and nothing is ever removed from it.
    /// </summary>
    private sealed class RenderCache
    {
        private Dictionary<Typeface, FontProgram> glyphCache;
        private Dictionary<FontProgram, Dictionary<int, PathNode>> glyphPaths;

        public RenderCache()
        {
            glyphCache = new Dictionary<Typeface, FontProgram>();
            glyphPaths = new Dictionary<FontProgram, Dictionary<int, PathNode>>();
        }

        internal Dictionary<Typeface, FontProgram> GetGlyphCache()
        {
            return glyphCache;
        }

        internal Dictionary<FontProgram, Dictionary<int, PathNode>> GetGlyphPaths()
        {
            return glyphPaths;
        }
    }

    /// <summary>
    /// Receives outline commands from the glyph reader and adds closed figures to the target path.
    /// lastPoint holds the pen position, so each line or curve starts where the previous one ended.
    /// </summary>
    internal sealed class PathBuilder : OutlineSinkBase, IOutlineSink
    {
        private PathNode target;
        private PointF lastPoint;
        private FigureNode currentSubpath;

        public PathBuilder(PathNode target)
        {
            lastPoint = PointF.Empty;
            this.target = target;
        }

        public void MoveTo(MoveCommand command)
        {
            currentSubpath = CreateFigure();
            lastPoint = new PointF((float)command.GetX(), (float)command.GetY());
        }

        public void LineTo(LineCommand command)
        {
            // A line or curve with no open figure creates one, so a missing MoveTo still yields a
            // figure.
            currentSubpath = currentSubpath ?? CreateFigure();
            PointF point = new PointF((float)command.GetX(), (float)command.GetY());
            currentSubpath.AddLine(lastPoint, point);
            lastPoint = point;
        }

        public void CurveTo(CurveCommand command)
        {
            currentSubpath = currentSubpath ?? CreateFigure();
            PointF first = new PointF((float)command.GetX1(), (float)command.GetY1());
            PointF second = new PointF((float)command.GetX2(), (float)command.GetY2());
            PointF end = new PointF((float)command.GetX3(), (float)command.GetY3());
            currentSubpath.Add(new BezierNode(lastPoint, first, second, end));
            lastPoint = end;
        }

        /// <summary>
        /// Closing starts a new figure at once, so any later segments before a MoveTo go into a
        /// fresh subpath.
        /// </summary>
        public void ClosePath()
        {
            if (currentSubpath != null)
                currentSubpath = CreateFigure();
        }

        private FigureNode CreateFigure()
        {
            FigureNode figure = new FigureNode();
            figure.SetClosed(true);
            target.Add(figure);
            return figure;
        }
    }

    /// <summary>
    /// Walks glyph spans, keyed by position, alongside the text and groups glyphs into GlyphRuns. A
    /// new run starts when the offsets change, for every glyph in vertical mode, or when the
    /// direction changes. Layout then places the runs end to end and adjusts them for vertical or
    /// right-to-left text. When the typeface has a character map, characters without a span get
    /// their glyph index from it.
    /// </summary>
    private sealed class TextLayouter
    {
        private RenderCache cache;
        private IList<GlyphRun> glyphs;
        private string text;
        private SortedList<int, GlyphSpan> spans;
        private PointF origin;
        private FontInfo font;
        private bool vertical;
        private bool rightToLeft;
        private GlyphOrderMode writingMode;

        internal TextLayouter(RenderCache cache, string text, SortedList<int, GlyphSpan> spans, PointF origin, FontInfo font, bool vertical, bool rightToLeft, GlyphOrderMode writingMode)
        {
            this.cache = cache;
            glyphs = new List<GlyphRun>();
            this.text = text;
            this.spans = spans;
            this.origin = origin;
            this.font = font;
            this.vertical = vertical;
            this.rightToLeft = rightToLeft;
            this.writingMode = writingMode;
        }

        internal IList<GlyphRun> GetGlyphRuns()
        {
            return glyphs;
        }

        internal void Layout()
        {
            bool useCharacterMap = font.GetTypeface().HasCharacterMap();
            int charIndex = 0;
            int pendingGlyphs = 0;
            int pendingChars = 0;
            bool isRightToLeft = rightToLeft;
            int spanIndex = 0;
            // The loop runs up to the largest span key, so gaps between keys are visited too.
            while (spans != null && spans.Count > 0 && spanIndex <= spans.Keys[spans.Keys.Count - 1])
            {
                // A position with no span and no character map becomes a plain measured character.
                // A multi-glyph cluster still waiting for glyphs at this point is a mismatch.
                if (!spans.ContainsKey(spanIndex) && !useCharacterMap)
                {
                    if (pendingGlyphs > 0)
                        ThrowMismatch();
                    isRightToLeft = !string.IsNullOrEmpty(text) && BidiHelper.IsRightToLeft(text[charIndex]);
                    if (text.Length > 0)
                        AppendChar(text[charIndex].ToString(), -1f, font.MeasureChar(text[charIndex]), isRightToLeft);
                    charIndex++;
                }
                else
                {
                    // pendingGlyphs counts the glyphs left in the current cluster. A 3-glyph
                    // cluster sets it to 2, and the next two spans use it up; only a span that
                    // starts a cluster appends text.
                    pendingChars = 0;
                    bool startsCluster = text.Length > 0 && pendingGlyphs == 0;
                    if (startsCluster)
                        isRightToLeft = BidiHelper.IsRightToLeft(text[charIndex]);
                    if (pendingGlyphs > 0 && !useCharacterMap && spans[spanIndex].GetCluster() == null)
                        ThrowMismatch();
                    if (pendingGlyphs > 0)
                        pendingGlyphs--;
                    float advance;
                    // Span advances and offsets are in hundredths of the font size: an advance of
                    // 50 at size 12 gives 6. An advance of −1 means none was given.
                    if (spans.ContainsKey(spanIndex) && !spans[spanIndex].GetAdvance().Equals(-1f))
                        advance = spans[spanIndex].GetAdvance() * font.GetSize() / 100f;
                    else
                        advance = -1f;
                    float offsetX = spans.ContainsKey(spanIndex) ? spans[spanIndex].GetOffsetX() * font.GetSize() / 100f : 0f;
                    float offsetY = spans.ContainsKey(spanIndex) ? spans[spanIndex].GetOffsetY() * font.GetSize() / 100f : 0f;
                    int codeUnitCount;
                    if (spans.ContainsKey(spanIndex) && spans[spanIndex].GetCluster() != null)
                        codeUnitCount = spans[spanIndex].GetCluster().GetCodeUnitCount();
                    else
                        codeUnitCount = 1;
                    int glyphCount;
                    if (spans.ContainsKey(spanIndex) && spans[spanIndex].GetCluster() != null)
                        glyphCount = spans[spanIndex].GetCluster().GetGlyphCount();
                    else
                        glyphCount = 1;
                    int glyphIndex = !spans.ContainsKey(spanIndex) || spans[spanIndex].GetCluster() == null ? -1 : spans[spanIndex].GetCluster().GetGlyphIndex();
                    if (glyphIndex == -1 & useCharacterMap && text.Length > 0)
                        glyphIndex = font.GetTypeface().GetCharacterMap().Lookup(text[charIndex]).GetIndex();
                    float glyphAdvance = -1f;
                    PathNode outline = !useCharacterMap && spans[spanIndex].GetCluster() == null ? null : GetGlyphOutline(glyphIndex, out glyphAdvance);
                    if (outline == null && !useCharacterMap && spans[spanIndex].GetCluster() != null)
                        ThrowMismatch();
                    if (outline == null & startsCluster)
                        glyphAdvance = font.MeasureChar(text[charIndex]);
                    // When the span gives no advance but an outline exists, the glyph's font
                    // advance is used. The default advance keeps the glyph advance only when the
                    // span gave none.
                    AddGlyph(codeUnitCount, glyphCount, glyphIndex, outline != null && advance.Equals(-1f) ? glyphAdvance : advance, !advance.Equals(-1f) ? -1f : glyphAdvance, offsetX, offsetY, outline, isRightToLeft);
                    pendingChars += codeUnitCount - 1;
                    pendingGlyphs += glyphCount - 1;
                    // Appends the cluster's code units to the text: pendingChars starts at count −
                    // 1 and the loop runs while it is at least 0, so a 2-unit cluster appends 2
                    // characters.
                    while (startsCluster && pendingChars >= 0)
                    {
                        AppendText(text[charIndex].ToString(), isRightToLeft);
                        pendingChars--;
                        charIndex++;
                    }
                }
                spanIndex++;
            }
            // Characters after the last span are added one by one, as plain text or through the
            // character map.
            while (charIndex < text.Length)
            {
                char character = text[charIndex];
                isRightToLeft = BidiHelper.IsRightToLeft(character);
                float width = font.MeasureChar(character);
                if (!useCharacterMap)
                {
                    AppendChar(character.ToString(), -1f, width, isRightToLeft);
                }
                else
                {
                    int glyphIndex = font.GetTypeface().GetCharacterMap().Lookup(text[charIndex]).GetIndex();
                    float unusedAdvance = -1f;
                    AddGlyph(1, 1, glyphIndex, width, -1f, 0f, 0f, GetGlyphOutline(glyphIndex, out unusedAdvance), isRightToLeft);
                    AppendText(character.ToString(), isRightToLeft);
                }
                charIndex++;
            }
            PositionRuns();
            AdjustRuns();
        }

        private void ThrowMismatch()
        {
            throw new ArgumentException(string.Concat(new object[] { StringPool.Get(-969186927), text, StringPool.Get(-969186998), spans, StringPool.Get(-969096411) }));
        }

        /// <summary>
        /// The typeface's data is read in full and parsed as TrueType on first use; later calls for
        /// the same typeface reuse the cached program.
        /// </summary>
        private FontProgram LoadFont()
        {
            FontProgram program = null;
            if (cache.GetGlyphCache().TryGetValue(font.GetTypeface(), out program))
                return program;
            using (Stream stream = font.GetTypeface().GetFontData().OpenStream())
            {
                program = FontProgram.Load(new FontSource(FontFormat.TTF, new ByteBuffer(new BinaryReader(stream).ReadBytes((int)stream.Length))));
                cache.GetGlyphCache().Add(font.GetTypeface(), program);
                cache.GetGlyphPaths().Add(program, new Dictionary<int, PathNode>());
            }
            return program;
        }

        /// <summary>
        /// Builds and caches a glyph's outline on first use, with a transform whose negative fourth
        /// entry flips the y axis. The advance scales the glyph's advance width by size over units
        /// per em: 1000 units at size 12 with 2048 units per em gives about 5.86.
        /// </summary>
        private PathNode GetGlyphOutline(int glyphIndex, out float advance)
        {
            FontProgram program = LoadFont();
            PathNode outline;
            if (!cache.GetGlyphPaths()[program].TryGetValue(glyphIndex, out outline))
            {
                outline = new PathNode();
                outline.SetFillMode(FillMode.Winding);
                new GlyphOutlineReader(new PathBuilder(outline)).ReadGlyph(program, glyphIndex, new TransformArray(new double[] { font.GetTypeface().GetUnitsPerEm() * 10d, 0d, 0d, -font.GetTypeface().GetUnitsPerEm() * 10d, 0d, (font.GetTypeface().GetAscender() - font.GetTypeface().GetUnitsPerEm()) * 10d }));
                cache.GetGlyphPaths()[program].Add(glyphIndex, outline);
            }
            GlyphMetrics metrics = program.GetGlyphMetrics(new GlyphId(glyphIndex));
            advance = (float)(metrics.GetAdvanceWidth() * font.GetSize() / font.GetTypeface().GetUnitsPerEm());
            return outline;
        }

        private bool NeedsNewRun(float offsetX, float offsetY, PathNode outline)
        {
            // Vertical text gets a run for every glyph, and the first glyph always opens a run.
            if (vertical || glyphs.Count == 0)
                return true;
            return !glyphs[glyphs.Count - 1].CanAppend(offsetX, offsetY, outline);
        }

        /// <summary>
        /// Reads the last run, so there must be at least one; AddGlyph and AppendChar check
        /// NeedsNewRun first, which short-circuits on an empty list.
        /// </summary>
        private bool DirectionChanged(bool isRightToLeft)
        {
            return glyphs[glyphs.Count - 1].IsRightToLeft() != isRightToLeft;
        }

        private void AddGlyph(int codeUnitCount, int glyphCount, int glyphIndex, float advance, float defaultAdvance, float offsetX, float offsetY, PathNode outline, bool isRightToLeft)
        {
            if (NeedsNewRun(offsetX, offsetY, outline) || DirectionChanged(isRightToLeft))
                glyphs.Add(new GlyphRun(font, rightToLeft));
            glyphs[glyphs.Count - 1].AddGlyph(codeUnitCount, glyphCount, glyphIndex, advance, defaultAdvance, offsetX, offsetY, outline, isRightToLeft);
        }

        private void AppendText(string value, bool isRightToLeft)
        {
            if (DirectionChanged(isRightToLeft))
                glyphs.Add(new GlyphRun(font, rightToLeft));
            glyphs[glyphs.Count - 1].AppendText(value, isRightToLeft);
        }

        private void AppendChar(string value, float advance, float defaultAdvance, bool isRightToLeft)
        {
            if (NeedsNewRun(0f, 0f, null) || DirectionChanged(isRightToLeft))
                glyphs.Add(new GlyphRun(font, rightToLeft));
            glyphs[glyphs.Count - 1].AppendText(value, advance, defaultAdvance, isRightToLeft);
        }

        /// <summary>
        /// Places runs end to end from the origin, moving left for right-to-left text: widths 20
        /// and 30 from x 5 give positions 5 and 25 left to right.
        /// </summary>
        private void PositionRuns()
        {
            float x = origin.X;
            float direction = rightToLeft ? -1 : 1;
            for (int index = 0; index < glyphs.Count; index++)
            {
                GlyphRun run = glyphs[index];
                run.SetPosition(new PointF(x, origin.Y));
                x += direction * run.GetWidth();
            }
        }

        /// <summary>
        /// Vertical runs are stacked from the font ascent, each step being the run's first advance
        /// or the font size. The first advance and the offsets are then zeroed, because they are
        /// now part of the position. Right-to-left text only reverses the run order. Otherwise each
        /// run's run-level offsets are folded into its position.
        /// </summary>
        private void AdjustRuns()
        {
            if (vertical)
            {
                float position = (float)LoadFont().GetVerticalMetrics().GetAscent(font.GetSize());
                for (int index = 0; index < glyphs.Count; index++)
                {
                    GlyphRun run = glyphs[index];
                    run.SetPosition(new PointF(position + run.GetOffsetsX()[0] + run.GetOffsetX(), font.MeasureHeight(run.GetText()) / 2f - run.GetOffsetsY()[0] - run.GetOffsetY()));
                    position += !run.HasAdvances() ? font.GetSize() : run.GetAdvances()[0];
                    run.GetAdvances()[0] = 0f;
                    run.SetOffsetX(0f);
                    run.SetOffsetY(0f);
                    run.GetOffsetsX()[0] = 0f;
                    run.GetOffsetsY()[0] = 0f;
                }
                return;
            }
            if (rightToLeft)
            {
                IList<GlyphRun> reversed = new List<GlyphRun>();
                for (int index = glyphs.Count - 1; index >= 0; index--)
                    reversed.Add(glyphs[index]);
                glyphs = reversed;
                return;
            }
            for (int index = 0; index < glyphs.Count; index++)
            {
                GlyphRun run = glyphs[index];
                run.SetPosition(new PointF(run.GetPosition().X + (rightToLeft ? -1 : 1) * run.GetOffsetX(), run.GetPosition().Y - run.GetOffsetY()));
                run.SetOffsetX(0f);
                run.SetOffsetY(0f);
            }
        }
    }

    /// <summary>
    /// Parallel lists with one entry per glyph. Glyph index −1 marks a plain character with no
    /// glyph; its offsets are stored at run level, replacing earlier ones, and 0 is stored in the
    /// per-glyph lists. reversed comes from the layout direction, while rightToLeft follows the
    /// most recently added glyph.
    /// </summary>
    private sealed class GlyphRun
    {
        private FontInfo fontMetrics;
        private string textValue;
        private IList<int> clusterCodeUnits;
        private IList<int> clusterGlyphs;
        private IList<int> glyphIndices;
        private IList<PathNode> glyphOutlines;
        private IList<float> advances;
        private IList<float> defaultAdvances;
        private IList<float> offsetsX;
        private IList<float> offsetsY;
        private bool reversed;
        private bool rightToLeft;
        private IList<float> glyphPositions;
        private float width;
        private float offsetX;
        private float offsetY;
        private PointF position;

        internal GlyphRun(FontInfo font, bool reversed)
        {
            clusterCodeUnits = new List<int>();
            clusterGlyphs = new List<int>();
            glyphIndices = new List<int>();
            glyphOutlines = new List<PathNode>();
            advances = new List<float>();
            defaultAdvances = new List<float>();
            offsetsX = new List<float>();
            offsetsY = new List<float>();
            glyphPositions = new List<float>();
            fontMetrics = font;
            this.reversed = reversed;
        }

        internal string GetText()
        {
            return textValue;
        }

        internal FontInfo GetMetrics()
        {
            return fontMetrics;
        }

        internal IList<int> GetGlyphIndices()
        {
            return glyphIndices;
        }

        internal IList<float> GetAdvances()
        {
            return advances;
        }

        internal float GetOffsetX()
        {
            return offsetX;
        }

        internal void SetOffsetX(float value)
        {
            offsetX = value;
        }

        internal IList<float> GetOffsetsX()
        {
            return offsetsX;
        }

        internal float GetOffsetY()
        {
            return offsetY;
        }

        internal void SetOffsetY(float value)
        {
            offsetY = value;
        }

        internal IList<float> GetOffsetsY()
        {
            return offsetsY;
        }

        internal bool IsRightToLeft()
        {
            return rightToLeft;
        }

        internal PointF GetPosition()
        {
            return position;
        }

        internal void SetPosition(PointF value)
        {
            position = value;
        }

        internal void AddGlyph(int codeUnitCount, int glyphCount, int glyphIndex, float advance, float defaultAdvance, float glyphOffsetX, float glyphOffsetY, PathNode outline, bool isRightToLeft)
        {
            clusterCodeUnits.Add(codeUnitCount);
            clusterGlyphs.Add(glyphCount);
            glyphIndices.Add(glyphIndex);
            advances.Add(advance);
            defaultAdvances.Add(defaultAdvance);
            offsetsX.Add(glyphIndex == -1 ? 0f : glyphOffsetX);
            if (glyphIndex == -1)
                SetOffsetX(glyphOffsetX);
            offsetsY.Add(glyphIndex == -1 ? 0f : glyphOffsetY);
            if (glyphIndex == -1)
                SetOffsetY(glyphOffsetY);
            glyphOutlines.Add(outline);
            rightToLeft = isRightToLeft;
        }

        internal void AppendText(string value, bool isRightToLeft)
        {
            textValue += value;
            rightToLeft = isRightToLeft;
        }

        internal void AppendText(string value, float advance, float defaultAdvance, bool isRightToLeft)
        {
            textValue += value;
            AddGlyph(1, 1, -1, advance, defaultAdvance, 0f, 0f, null, isRightToLeft);
            rightToLeft = isRightToLeft;
        }

        /// <summary>
        /// Matching run-level offsets allow the glyph to join this run. Different offsets are
        /// allowed only when the last glyph had an outline and the new one has one too.
        /// </summary>
        internal bool CanAppend(float glyphOffsetX, float glyphOffsetY, PathNode outline)
        {
            if (!GetOffsetX().Equals(glyphOffsetX) || !GetOffsetY().Equals(glyphOffsetY))
            {
                if (glyphOutlines.Count > 0 && glyphOutlines[glyphOutlines.Count - 1] != null)
                    return outline != null;
                return false;
            }
            return true;
        }

        internal bool HasAdvances()
        {
            foreach (float advance in advances)
            {
                if (advance >= 0f)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when any entry has a glyph index, an explicit advance or a non-zero offset;
        /// otherwise ToPathData returns null and the text is drawn from the font alone.
        /// </summary>
        internal bool HasCustomLayout()
        {
            for (int index = 0; index < advances.Count; index++)
            {
                if (glyphIndices[index] < 0 && advances[index].Equals(-1f) && offsetsX[index].Equals(0f) && offsetsY[index].Equals(0f))
                    continue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the glyphs from the run position, using each explicit advance or else its default,
        /// backward for reversed runs. The width is the farthest extent minus the start: advances 5
        /// and −1 with a default of 7 give width 12.
        /// </summary>
        internal void ComputeWidth()
        {
            float x = GetPosition().X;
            float direction = reversed ? -1 : 1;
            float extent = x;
            for (int index = 0; index < advances.Count; index++)
            {
                float advance = advances[index].Equals(-1f) ? defaultAdvances[index] : advances[index];
                extent = reversed ? Math.Min(extent, x - advance) : Math.Max(extent, x + advance);
                glyphPositions.Add(x);
                x += direction * advance;
            }
            width = extent - GetPosition().X;
        }

        /// <summary>
        /// glyphPositions serves as a computed-once marker: the width is calculated on the first
        /// call, and the absolute value covers reversed runs.
        /// </summary>
        internal float GetWidth()
        {
            if (glyphPositions.Count == 0)
                ComputeWidth();
            return Math.Abs(width);
        }

        /// <summary>
        /// Emits one mapping entry per glyph, with a cluster only where a glyph index exists and
        /// any outline wrapped as a GlyphOutline.
        /// </summary>
        internal GlyphMapping ToPathData()
        {
            if (!HasCustomLayout())
                return null;
            GlyphMapping.Builder builder = new GlyphMapping.Builder();
            for (int index = 0; index < advances.Count; index++)
            {
                GlyphMapping.Cluster cluster;
                if (glyphIndices[index] != -1)
                {
                    cluster = new GlyphMapping.Cluster();
                    cluster.SetCodeUnitCount(clusterCodeUnits[index]);
                    cluster.SetGlyphCount(clusterGlyphs[index]);
                    cluster.SetGlyphIndex(glyphIndices[index]);
                }
                else
                {
                    cluster = null;
                }
                GlyphOutline outline = glyphOutlines[index] == null ? null : new GlyphOutline(glyphOutlines[index]);
                builder.Add(cluster, advances[index], offsetsX[index], offsetsY[index], outline);
            }
            return builder.Build();
        }
    }

    /// <summary>
    /// Holds the TextNode being rebuilt; Build returns the replacement node.
    /// </summary>
    private abstract class GlyphRunBase
    {
        protected TextNode textNode;

        protected GlyphRunBase(TextNode node)
        {
            textNode = node;
        }

        internal abstract TextNode Build();
    }
}
