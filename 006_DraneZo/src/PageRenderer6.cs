/*
 * Converts a document into a tree of vector elements (boxes, groups, paths, text, images and link
 * annotations), page by page and shape by shape, and hands each page's box to a frame sink. Reset
 * drives a run. BeginDocument first runs a pre-pass that assigns IDs, records where anchors and
 * link destinations are, and numbers the output pages. Visiting each shape then calls back into
 * BeginPageSurface, BeginVisual/EndVisual, DrawPath and DrawGlyphs, which add elements to the
 * group on top of the groups stack while the opacities stack carries the combined opacity.
 * Geometry is built by a separate instance that follows the figure and segment callbacks, tracking
 * fillPoint and strokePoint into fill and stroke paths. Opacity masks are rasterized into PNG
 * images, with colour taken from the content and alpha from the mask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class PageRenderer6 : RendererBase, IGenericProvider<ResizableBox>, IBoundedCounter<ResizableBox>
{
    /// <summary>
    /// Full rendering instance bound to a document. The layers, groups and opacities stacks are not
    /// created here; BeginDocument creates them, so Reset must run before any drawing callback.
    /// </summary>
    internal PageRenderer6(Document6 document, ShapeSettings2 options) : base(document)
    {
        this.syncRoot = new object();
        this.brushFactory = new BrushFactory3();
        this.textsByFont = new Dictionary<FontData2, List<TextElement>>();
        this.documentItemCache = new Dictionary<string, ConfigItemBase>();
        this.pageItemCache = new Dictionary<string, Dictionary<int, ConfigItemBase>>();
        this.outputPageNumbers = new Dictionary<int, int>();
        this.valueIds = new Dictionary<PackageManifest2, IDictionary<string, string>>();
        this.anchorPageIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.anchorShapeIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.pageShapeNumbers = new Dictionary<int, int>();
        this.pageLinks = new Dictionary<int, List<Annotation7>>();
        this.namedLinks = new Dictionary<string, List<Annotation7>>();
        this.linkTargets = new Stack<BindingFactory>();
        this.headItems = new Dictionary<ItemKind4, IList<BuildItem>>();
        this.boundsCalculator = new BoundsCalculator4();
        this.pageRegions = new Dictionary<int, List<RectangleF>>();
        this.options = options;
    }
    /// <summary>
    /// Instance with no document. dpiScale is pushed as the bottom of the opacity stack, so every
    /// opacity later computed as Peek() times an element opacity is also multiplied by it. Unlike
    /// the document constructor, the groups stack exists from the start.
    /// </summary>
    internal PageRenderer6(float dpiScale, ShapeSettings2 options) : base(null)
    {
        this.syncRoot = new object();
        this.brushFactory = new BrushFactory3();
        this.textsByFont = new Dictionary<FontData2, List<TextElement>>();
        this.documentItemCache = new Dictionary<string, ConfigItemBase>();
        this.pageItemCache = new Dictionary<string, Dictionary<int, ConfigItemBase>>();
        this.outputPageNumbers = new Dictionary<int, int>();
        this.valueIds = new Dictionary<PackageManifest2, IDictionary<string, string>>();
        this.anchorPageIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.anchorShapeIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.pageShapeNumbers = new Dictionary<int, int>();
        this.pageLinks = new Dictionary<int, List<Annotation7>>();
        this.namedLinks = new Dictionary<string, List<Annotation7>>();
        this.linkTargets = new Stack<BindingFactory>();
        this.headItems = new Dictionary<ItemKind4, IList<BuildItem>>();
        this.boundsCalculator = new BoundsCalculator4();
        this.pageRegions = new Dictionary<int, List<RectangleF>>();
        this.options = options;
        this.groups = new Stack<GroupElement2>();
        this.opacities = new Stack<float>();
        this.opacities.Push(dpiScale);
    }
    /// <summary>
    /// Geometry-only instance created by BuildGeometry. clipOnly sends every figure into the fill
    /// path, whether or not it is filled, and suppresses stroke paths. hasDashes keeps a single
    /// closed stroke figure from being marked closed in EndFigure.
    /// </summary>
    internal PageRenderer6(bool clipOnly, bool hasDashes) : base(null)
    {
        this.syncRoot = new object();
        this.brushFactory = new BrushFactory3();
        this.textsByFont = new Dictionary<FontData2, List<TextElement>>();
        this.documentItemCache = new Dictionary<string, ConfigItemBase>();
        this.pageItemCache = new Dictionary<string, Dictionary<int, ConfigItemBase>>();
        this.outputPageNumbers = new Dictionary<int, int>();
        this.valueIds = new Dictionary<PackageManifest2, IDictionary<string, string>>();
        this.anchorPageIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.anchorShapeIndices = new Dictionary<PackageManifest2, Dictionary<string, int>>();
        this.pageShapeNumbers = new Dictionary<int, int>();
        this.pageLinks = new Dictionary<int, List<Annotation7>>();
        this.namedLinks = new Dictionary<string, List<Annotation7>>();
        this.linkTargets = new Stack<BindingFactory>();
        this.headItems = new Dictionary<ItemKind4, IList<BuildItem>>();
        this.boundsCalculator = new BoundsCalculator4();
        this.pageRegions = new Dictionary<int, List<RectangleF>>();
        this.clipOnly = clipOnly;
        this.hasDashes = hasDashes;
    }
    /// <summary>
    /// Sink that receives each finished page box and the completion or failure notice. Reset
    /// dereferences it without a null check, so it must be set before a run.
    /// </summary>
    public IFrameSink<ResizableBox> Target
    {
        get
        {
            return this.target;
        }

        set
        {
            this.target = value;
        }
    }
    /// <summary>
    /// Upper bound checked by TryStart. A constant 1 lets runCount take the values 0 and 1 before
    /// refusing, so two calls to Reset start a run.
    /// </summary>
    public int GetCount()
    {
        return 1;
    }
    /// <summary>
    /// Ignores its argument, so the bound reported by GetCount stays 1.
    /// </summary>
    public void SetCount(int count)
    {
    }
    /// <summary>
    /// Runs the whole conversion. It walks pages and, within each page, shapes in document order.
    /// It emits at most one box per shape, then reports completion to the sink. Cancellation or
    /// reaching the depth limit ends the walk early, but the finally block still runs.
    /// </summary>
    public void Reset()
    {
        DateTime time;
        int outputNumber;
        int pageIndex;
        // Refuses the run once TryStart says the start limit is used up. In that case it only
        // writes a trace line, and neither RenderingCompleted nor RenderingFailed reaches the
        // sink.
        if (!this.TryStart())
        {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }
        try
        {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            if (this.GetContext().GetLoaded())
            {
                time = DateTime.Now;
                TraceLog.Write(time.ToString() + StringTable5.Lookup(-844223773), this);
            }

            // BeginDocument runs the pre-pass over every page and shape. It fills the link, anchor
            // and output-number tables that the drawing callbacks below read.
            this.BeginDocument();
            // The pre-pass advanced the depth counter, so it is reset here. Otherwise the limit
            // would be hit early in the real pass.
            this.GetContext().ResetDepth();
            outputNumber = 1;
            pageIndex = 0;
            while (pageIndex < this.Document.GetPageCount())
            {
                if (this.target.IsCancelled())
                {
                    break;
                }
                // Pages and shapes are selected with 1-based numbers, while the loops count from
                // 0.
                this.Document.SetCurrentPage(pageIndex + 1);
                // BeginPage appends a new layer list for this page.
                this.BeginPage();
                // From the second page on, the previous page's layer is dropped. The list then
                // holds only the current page, so GetLayers()[0] and layers[Count - 1] name the
                // same list.
                if (pageIndex > 0)
                {
                    this.GetLayers().RemoveAt(0);
                }
                for (int shapeIndex = 0; shapeIndex < this.Document.GetCurrentShapeCount(); shapeIndex++)
                {
                    if (this.target.IsCancelled())
                    {
                        break;
                    }
                    // Selecting the shape makes it the context's current state. Visiting its value
                    // with this renderer triggers BeginPageSurface and the element callbacks,
                    // which fill layer 0.
                    this.Document.SelectShape(shapeIndex + 1);
                    this.GetContext().GetCurrentState().Value.Accept(this);
                    // An empty layer means BeginPageSurface rejected the surface through the page
                    // filter. No page is emitted and outputNumber does not advance, so emitted
                    // numbers stay contiguous. For example, if shape 2 of page 1 is filtered,
                    // shape 3 becomes output 2. Only the first box in the layer is forwarded.
                    if (this.GetLayers()[0].Count > 0)
                    {
                        // Tags the box with the zero-based page index as text before it leaves the
                        // renderer.
                        this.GetLayers()[0][0].GetProperties().SetValue(StringTable5.Lookup(-844223748), pageIndex.ToString());
                        this.target.AddPage(new IntPair(outputNumber), this.GetLayers()[0][0], string.Format(StringTable5.Lookup(-844223849), pageIndex + 1, shapeIndex + 1, outputNumber), this);
                        outputNumber++;
                    }
                    // The layer is cleared after every shape, so the next shape starts from an
                    // empty list whether or not a page was emitted.
                    this.GetLayers()[0].Clear();
                    if (this.GetContext().GetLoaded())
                    {
                        TraceLog.Write(string.Format(StringTable5.Lookup(-844223668), DateTime.Now, pageIndex, shapeIndex), this);
                    }
                    // The context counts processed shapes. Once IsTooDeep reports the limit, both
                    // the shape loop and the page loop stop, but the current page is still closed
                    // with EndPage.
                    this.GetContext().IncrementDepth();
                    if (this.GetContext().IsTooDeep())
                    {
                        break;
                    }
                }
                this.EndPage();
                if (this.GetContext().IsTooDeep())
                {
                    break;
                }
                pageIndex++;
            }
            // EndDocument runs only when the loop ends normally or is cancelled. An exception
            // skips it and is forwarded to the sink through RenderingFailed instead of being
            // rethrown.
            this.EndDocument();
            return;
        }
        catch (Exception ex)
        {
            this.target.RenderingFailed(ex);
            return;
        }
        finally
        {
            // Runs on every exit path after a successful TryStart. The context's thread state is
            // released, and RenderingCompleted is sent even after a failure, so a sink sees both
            // calls when rendering throws.
            this.GetContext().InheritThreadState();
            this.GetContext().ReleaseThreadState();
            if (this.GetContext().GetLoaded())
            {
                time = DateTime.Now;
                TraceLog.Write(time.ToString() + StringTable5.Lookup(-844223637), this);
            }
            this.target.RenderingCompleted();
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }
    /// <summary>
    /// Increments runCount under syncRoot and reports whether a run may start. The first check,
    /// outside the lock, is a quick refusal. The same check is repeated inside the lock so that
    /// concurrent callers cannot both pass on a stale value.
    /// </summary>
    private bool TryStart()
    {
        if (this.runCount > this.GetCount())
        {
            return false;
        }
        // If the thread is interrupted while waiting for the lock, the ThreadInterruptedException
        // is swallowed and the lock is requested again. The loop ends only by returning true or
        // false.
        while (true)
        {
            try
            {
                lock (this.syncRoot)
                {
                    if (this.runCount > this.GetCount())
                    {
                        return false;
                    }
                    this.runCount++;
                    return true;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }
    /// <summary>
    /// Per-page lists of boxes. While Reset is running this holds only the current page's list.
    /// </summary>
    internal List<List<ResizableBox>> GetLayers()
    {
        return this.layers;
    }
    /// <summary>
    /// Prepares per-document state in a fixed order. The page filter must be loaded before
    /// PreparePages, because the pre-pass uses it to number output pages. valueIds must be copied
    /// before PreparePages, because AssignIds writes generated IDs into it.
    /// </summary>
    internal override void BeginDocument()
    {
        this.LoadPageFilter();
        this.outputPageNumbers.Clear();
        this.valueIds.Clear();
        // Each scope's name-to-ID map is copied into a new Dictionary. IDs generated during this
        // run change only the copy, not the context's scope values. A scope is added only once
        // even if it is reported again.
        foreach (KeyValuePair<PackageManifest2, IDictionary<string, string>> keyValuePair in this.GetContext().GetScopeValues())
        {
            if (!this.valueIds.ContainsKey(keyValuePair.Key))
            {
                this.valueIds.Add(keyValuePair.Key, new Dictionary<string, string>(this.GetContext().GetScopeValues()[keyValuePair.Key]));
            }
        }
        this.anchorPageIndices.Clear();
        this.anchorShapeIndices.Clear();
        this.pageShapeNumbers.Clear();
        this.pageLinks.Clear();
        this.linkTargets.Clear();
        this.headItems.Clear();
        // Pre-pass. It fills outputPageNumbers, pageLinks, anchorPageIndices, anchorShapeIndices,
        // headItems and pageRegions before anything is drawn.
        this.PreparePages();
        // Fresh element stacks for this document. The opacity stack starts empty, and
        // BeginPageSurface pushes its base value of 1.
        this.layers = new List<List<ResizableBox>>();
        this.groups = new Stack<GroupElement2>();
        this.opacities = new Stack<float>();
    }
    /// <summary>
    /// Clears the shared glyph-subset cache filled while the document's text was rendered.
    /// </summary>
    internal override void EndDocument()
    {
        GlyphSubsetCache.GetInstance().ClearCaches();
    }
    /// <summary>
    /// Starts a page. It resets surfaceInPage, which FindPageItem uses with pageNumber to find
    /// page-level settings. It also rebuilds the named-link table for the current scope, because
    /// those links are only valid within the page being drawn.
    /// </summary>
    internal override void BeginPage()
    {
        this.layers.Add(new List<ResizableBox>());
        this.surfaceInPage = 0;
        this.pageNumber++;
        this.namedLinks.Clear();
        this.CollectNamedLinks();
    }
    internal override void EndPage()
    {
    }
    /// <summary>
    /// Creates the box for one page surface and makes its root group current. It returns false,
    /// adding nothing, when the page filter excludes the surface. surfaceIndex is a 1-based running
    /// count over the whole document and is the number compared with the filter.
    /// </summary>
    internal override bool BeginPageSurface(PageContext4 page)
    {
        this.surfaceIndex++;
        this.surfaceInPage++;
        if (this.pageFilter != null)
        {
            if (!this.pageFilter.Contains(this.surfaceIndex))
            {
                return false;
            }
        }
        // Counts only surfaces that pass the filter. This count limits the script call below to
        // the first four rendered surfaces.
        this.renderedSurfaceCount++;
        this.GetContext().PublishSelf();
        double scale;
        GroupElement2 group;
        float width;
        float height;
        ResizableBox box;
        try
        {
            // For the first four rendered surfaces, a function from the script engine is called
            // with the context and options. When it returns false, the document is switched to use
            // the actual page size. PublishSelf and RetractSelf bracket the call, and the finally
            // block retracts even if the call throws.
            if (this.renderedSurfaceCount <= 4)
            {
                object[] args = new object[] { this.GetContext(), this.options };
                if (!(bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "gVC_D`PfgP", args))
                {
                    this.Document.ToUseActualPageSize();
                }
            }
        }
        finally
        {
            this.GetContext().RetractSelf();
        }
        width = page.GetWidth();
        height = page.GetHeight();
        // The paper size comes back in micrometres. Multiplying by 72/25400 gives points, for
        // example 210000 becomes about 595.3.
        Size size = this.GetPaperSize(page);
        double paperWidth = (double)size.Width * 72.0 / 25400.0;
        double paperHeight = (double)size.Height * 72.0 / 25400.0;
        double scaleX = paperWidth / (double)width;
        double scaleY = paperHeight / (double)height;
        // Uses the smaller ratio so the page fits the paper and keeps its aspect ratio. For
        // example, a 816 x 1056 page on 595.3 x 841.9 paper gives scaleX 0.7295 and scaleY 0.7973,
        // so scale 0.7295 and a box of about 595.3 x 770.4.
        scale = Math.Min(scaleX, scaleY);
        width = (float)((double)page.GetWidth() * scale);
        height = (float)((double)page.GetHeight() * scale);
        // Base opacity for this surface. EndPageSurface pops it together with the root group.
        this.opacities.Push(1f);
        box = new ResizableBox(width, height);
        group = new GroupElement2();
        // The root group scales the page content into the box. Later elements are added to it
        // through AddToCurrentGroup because it is pushed onto the groups stack.
        group.SetTransform(new TransformMatrix2((float)scale, 0f, 0f, (float)scale, 0f, 0f));
        this.groups.Push(group);
        box.Add(group);
        if (this.options.GetEnabled())
        {
            // When the option is enabled, the root transform is combined with a vertical flip
            // about the unscaled page height (y becomes height - y).
            group.GetTransform().Multiply(new TransformMatrix2(1f, 0f, 0f, -1f, 0f, page.GetHeight()));
        }
        this.layers[this.layers.Count - 1].Add(box);
        // Destination links aimed at this surface are added at the origin, and then any named
        // links whose ID matches the page ID.
        this.AddPageLinks();
        this.AddNamedLinks(box, page.Id);
        return true;
    }
    /// <summary>
    /// Ends a surface. It pops the group and opacity pushed in BeginPageSurface. It then replaces
    /// each recorded TextElement whose font has a subset replacement with a copy using the
    /// replacement font, at the same index in the same parent. The copy keeps transform, clip,
    /// rendering mode and glyph info. textsByFont is cleared on both paths so texts are never
    /// carried to the next surface.
    /// </summary>
    internal override void EndPageSurface(PageContext4 page)
    {
        this.groups.Pop();
        this.opacities.Pop();
        Dictionary<FontData2, FontData2> replacements = GlyphSubsetCache.GetInstance().BuildSubsets();
        if (replacements == null)
        {
            this.textsByFont.Clear();
            return;
        }
        foreach (KeyValuePair<FontData2, List<TextElement>> entry in this.textsByFont)
        {
            FontData2 replacement;
            if (!replacements.TryGetValue(entry.Key, out replacement))
            {
                continue;
            }
            foreach (TextElement text in entry.Value)
            {
                // Every recorded text is expected to sit in a Container3 parent. The cast throws
                // InvalidCastException otherwise.
                Container3 parent = (Container3)(object)text.GetParent();
                int index = parent.IndexOf(text);
                parent.RemoveAt(index);
                TextElement copy = new TextElement(new StyledFont(text.GetFont().Size(), text.GetFont().Style(), replacement), text.GetFill(), text.GetStroke(), text.GetLocation(), text.GetText(), text.GetSize(), text.GetLineSpacing());
                copy.SetTransform(text.GetTransform());
                copy.SetClip(text.GetClip());
                copy.SetRenderingMode(text.GetRenderingMode());
                copy.SetGlyphInfo(text.GetGlyphInfo());
                parent.Insert(index, copy);
            }
        }
        this.textsByFont.Clear();
        if (this.GetContext().GetLoaded())
        {
            XpsParsingHelpers.ReportInvalidValue(string.Format(StringTable5.Lookup(-844223623), DateTime.Now, this.surfaceIndex));
        }
    }
    /// <summary>
    /// Opens a visual container. Its opacity is multiplied into the stack, for example 0.8 times
    /// 0.5 pushes 0.4. The render transform is cloned so that later changes to the group do not
    /// change the source. The clip comes from the clip-only geometry builder and is null when there
    /// is no clip geometry.
    /// </summary>
    internal override void BeginVisual(Container container)
    {
        this.opacities.Push(this.opacities.Peek() * container.GetOpacity());
        GroupElement2 group = new GroupElement2();
        if (container.GetRenderTransform() != null)
        {
            if (!container.GetRenderTransform().IsIdentity())
            {
                group.SetTransform(container.GetRenderTransform().GetValue().Clone());
            }
        }
        group.SetClip(this.BuildGeometry(container.GetClip(), true, false)[0]);
        // A container's link target is pushed so that descendants without their own target inherit
        // it through CreateLinkAction. EndVisual pops it under the same condition.
        if (container.GetTarget() != null)
        {
            this.linkTargets.Push(container.GetTarget());
        }
        group.SetAction(this.CreateLinkAction(group, container.GetTarget()));
        this.AddNamedLinks(group, container.Id);
        // The group is attached to its parent before it is pushed, so it becomes the parent of
        // everything drawn until EndVisual.
        this.AddToCurrentGroup(group);
        this.groups.Push(group);
    }
    /// <summary>
    /// Closes a container in the reverse order of BeginVisual. When the container has an opacity
    /// mask, the finished group is taken out of its parent and replaced by two elements: the mask
    /// applied to a rasterized copy, and then a copy whose fills and strokes are painted solid
    /// white.
    /// </summary>
    internal override void EndVisual(Container container)
    {
        GroupElement2 group = this.groups.Pop();
        this.opacities.Pop();
        if (container.GetTarget() != null)
        {
            this.linkTargets.Pop();
        }
        BrushBase3 mask;
        // The mask brush is sized from the bounds of the finished group, so it can only be created
        // once all children are present.
        this.CreateOpacityMask(container, this.boundsCalculator.Calculate(group), out mask);
        if (mask == null)
        {
            return;
        }
        this.groups.Peek().Remove(group);
        GroupElement2 maskedGroup = this.CloneWithMask(group, new ContextBinding(ColorValue6.White));
        this.AddToCurrentGroup(this.RenderMasked(group, mask));
        this.AddToCurrentGroup(maskedGroup);
    }
    /// <summary>
    /// Converts a path into up to two elements: the filled outline and the stroked outline. It
    /// returns false, pushing no opacity, when the path has no data. EndPath pops only under the
    /// opposite condition, which keeps the opacity stack balanced.
    /// </summary>
    internal override bool DrawPath(BrushedShape path)
    {
        if (path.GetData() == null)
        {
            return false;
        }
        this.opacities.Push(this.opacities.Peek() * path.GetOpacity());
        TransformMatrix2 transform = null;
        if (path.GetRenderTransform() != null)
        {
            if (!path.GetRenderTransform().IsIdentity())
            {
                transform = path.GetRenderTransform().GetValue().Clone();
            }
        }
        // Element 0 is the fill path and element 1 the stroke path. Either can be null, for
        // example when no figure is filled or no segment is stroked. The dash flag keeps a single
        // closed figure from being marked closed, so dashes start at the figure's start point.
        PathElement[] geometry = this.BuildGeometry(path.GetData(), false, path.GetDashArray() != null && path.GetDashArray().Length != 0);
        PathElement fillPath = geometry[0];
        PathElement strokePath = geometry[1];
        PathElement clipPath = this.BuildGeometry(path.GetClip(), true, false)[0];
        // Parsed as (fill has a non-identity transform) or (stroke has one). When either does, the
        // geometry transforms are baked into the points and cleared, so that only the path's
        // render transform is applied later.
        bool transformed = fillPath != null && (fillPath.GetTransform() != null && !fillPath.GetTransform().IsIdentity()) || (strokePath != null && strokePath.GetTransform() != null && !strokePath.GetTransform().IsIdentity());
        if (transformed)
        {
            if (fillPath != null)
            {
                fillPath.TransformPoints(fillPath.GetTransform());
                fillPath.SetTransform(null);
            }
            if (strokePath != null)
            {
                strokePath.TransformPoints(strokePath.GetTransform());
                strokePath.SetTransform(null);
            }
        }
        if (clipPath != null)
        {
            // The clip's own transform is baked in only when the paths were baked, so clip and
            // paths stay in the same coordinate space. Fill and stroke each get a separate clone
            // of the clip.
            if (transformed && clipPath.GetTransform() != null && !clipPath.GetTransform().IsIdentity())
            {
                clipPath.TransformPoints(clipPath.GetTransform());
                clipPath.SetTransform(null);
            }
            if (fillPath != null)
            {
                fillPath.SetClip(clipPath.Clone());
            }
            if (strokePath != null)
            {
                strokePath.SetClip(clipPath.Clone());
            }
        }
        BrushBase3 fill;
        BrushBase3 stroke;
        BrushBase3 mask;
        this.CreateBrushes(path, out fill, out stroke, out mask);
        if (fillPath != null)
        {
            fillPath.SetFillBrush(fill);
        }
        // A pen is built only when there is a stroke brush, a stroke path and a positive
        // thickness. Cap and join values are mapped by enum name, so Enum.Parse throws
        // ArgumentException for any name without a same-named GDI+ member.
        if (stroke != null && strokePath != null && path.GetStrokeThickness() > 0f)
        {
            strokePath.SetPen(new PenSettings(ColorValue6.Black));
            strokePath.GetPen().SetStartCap((LineCap)Enum.Parse(typeof(LineCap), path.GetStartLineCap().ToString()));
            strokePath.GetPen().SetEndCap((LineCap)Enum.Parse(typeof(LineCap), path.GetEndLineCap().ToString()));
            // A square dash cap becomes a flat cap with the dash start moved by 0.5. For example,
            // an offset of 1 becomes 1.5. Other caps keep the offset unchanged.
            strokePath.GetPen().SetDashCap((path.GetDashCap() != Aspose.Page.XPS.XpsModel.XpsDashCap.Square) ? ((DashCap)Enum.Parse(typeof(DashCap), path.GetDashCap().ToString())) : DashCap.Flat);
            strokePath.GetPen().SetStartOffset(path.GetDashOffset() + ((path.GetDashCap() != Aspose.Page.XPS.XpsModel.XpsDashCap.Square) ? 0f : 0.5f));
            strokePath.GetPen().SetLineJoin((LineJoin)Enum.Parse(typeof(LineJoin), path.GetLineJoin().ToString()));
            strokePath.GetPen().SetMiterLimit(path.GetMiterLimit());
            // A null pattern (no dash array, or every pair has a zero entry) gives a solid line.
            // The offset and dash cap set above are then reset so they have no effect.
            float[] pattern = GetDashPattern(path.GetDashArray(), path.GetDashCap());
            if (pattern != null)
            {
                strokePath.GetPen().SetDashPattern(pattern);
            }
            else
            {
                strokePath.GetPen().SetDashStyle(DashStyle.Solid);
                strokePath.GetPen().SetStartOffset(0f);
                strokePath.GetPen().SetDashCap(DashCap.Flat);
            }
            strokePath.GetPen().SetWidth(path.GetStrokeThickness());
            // The black colour set above is only a placeholder. The stroke brush becomes the pen's
            // paint source.
            strokePath.GetPen().SetSource(stroke);
        }
        if (fillPath != null)
        {
            // A fill path is emitted when it has a brush or when a link target applies, its own or
            // inherited. This lets an unpainted shape still carry a clickable action. With a mask,
            // the path is replaced by a rasterized image.
            if (fillPath.GetFillBrush() != null || path.GetTarget() != null || this.linkTargets.Count > 0)
            {
                fillPath.SetTransform(transform);
                Element4 element;
                if (mask == null)
                {
                    element = fillPath;
                }
                else
                {
                    element = this.RenderMasked(fillPath, mask);
                }
                this.AddToCurrentGroup(element);
                fillPath.SetAction(this.CreateLinkAction(fillPath, path.GetTarget()));
                this.AddNamedLinks(fillPath, path.Id);
            }
        }
        if (strokePath != null)
        {
            // The stroke path follows the same rule as the fill path, but a stroke only counts as
            // painted when a stroke brush exists and the thickness is positive.
            if ((stroke != null && path.GetStrokeThickness() > 0f) || (path.GetTarget() != null || this.linkTargets.Count > 0))
            {
                strokePath.SetTransform(transform);
                Element4 element2;
                if (mask == null)
                {
                    element2 = strokePath;
                }
                else
                {
                    element2 = this.RenderMasked(strokePath, mask);
                }
                this.AddToCurrentGroup(element2);
                strokePath.SetAction(this.CreateLinkAction(strokePath, path.GetTarget()));
                this.AddNamedLinks(strokePath, path.Id);
            }
        }
        return true;
    }
    internal override void EndPath(BrushedShape path)
    {
        if (path.GetData() != null)
        {
            this.opacities.Pop();
        }
    }
    /// <summary>
    /// Converts a glyph run into TextElements, one per laid-out run. The opacity is pushed before
    /// the early return for an empty layout, and EndGlyphs always pops, so the stack stays balanced
    /// in both cases.
    /// </summary>
    internal override void DrawGlyphs(GlyphElement glyphs)
    {
        this.opacities.Push(this.opacities.Peek() * glyphs.GetOpacity());
        PathElement clipPath = this.BuildGeometry(glyphs.GetClip(), true, false)[0];
        // An odd bidi level means right-to-left text, for example level 1; levels 0 and 2 are
        // left-to-right.
        bool rightToLeft = glyphs.GetBidiLevel() % 2 == 1;
        string text = glyphs.GetUnicodeString();
        // When the text starts with the prefix from the string table, the first two characters are
        // removed. Text that is exactly two characters long becomes empty.
        if (text.StartsWith(StringTable5.Lookup(-844223716)))
        {
            text = ((text.Length != 2) ? text.Substring(2) : string.Empty);
        }
        text = XpsParsingHelpers.NormalizePathData(text);
        FontStyle fontStyle = FontStyle.Regular;
        // Style simulations map to the matching FontStyle flags. Any other value leaves the font
        // Regular.
        switch (glyphs.GetStyleSimulations())
        {
            case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.ItalicSimulation:
                fontStyle = FontStyle.Italic;
                break;
            case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.BoldSimulation:
                fontStyle = FontStyle.Bold;
                break;
            case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.BoldItalicSimulation:
                fontStyle = (FontStyle.Bold | FontStyle.Italic);
                break;
        }
        // Sideways right-to-left text is not supported and is rejected with an ArgumentException
        // before any element is created.
        if (glyphs.IsSideways() & rightToLeft)
        {
            throw new ArgumentException(StringTable5.Lookup(-844223709));
        }
        StyledFont font = new StyledFont(glyphs.GetFontSize(), fontStyle, glyphs.GetFont().GetFontData());
        TextLayout layout = new TextLayout(text, glyphs.GetIndices(), new PointF(glyphs.GetOriginX(), glyphs.GetOriginY()), font, glyphs.IsSideways(), rightToLeft, this.options.GetActive(), this.options.GetHighlighted());
        layout.Layout();
        IList<GlyphRun> runs = layout.GetRuns();
        if (runs.Count == 0)
        {
            return;
        }
        // Horizontal text. All runs go into one new group attached to the current parent, so a
        // link action and named links can be set once for the whole run set.
        if (!glyphs.IsSideways())
        {
            GroupElement2 group = new GroupElement2();
            this.AddToCurrentGroup(group);
            for (int i = 0; i < runs.Count; i++)
            {
                GlyphRun run = runs[i];
                SizeF size = new SizeF(run.GetWidth(), run.GetFont().Ascent() + run.GetFont().Descent());
                TextElement textElement = new TextElement(run.GetFont(), ColorValue6.Transparent, ColorValue6.Transparent, run.GetLocation(), run.GetText() ?? string.Empty, size, 0f);
                // Full glyph info is requested only when the options are neither highlighted nor
                // active. Substitution mode 1 is set only in Outline mode for substituted glyphs.
                // Empty glyph info is not attached.
                GlyphInfo info = run.GetGlyphInfo(!this.options.GetHighlighted() && !this.options.GetActive());
                bool substituted = (info == null) ? false : info.IsSubstituted();
                textElement.SetSubstitutionMode(((this.options.GetMode() == CoordinateMode.Outline) & substituted) ? 1 : 0);
                textElement.SetStroke(null);
                if (info == null || !info.IsEmpty())
                {
                    textElement.SetGlyphInfo(info);
                }
                if (rightToLeft)
                {
                    textElement = new TextLayoutBuilder(textElement).GetResource();
                }
                if (clipPath != null)
                {
                    textElement.SetClip(clipPath.Clone());
                }
                BrushBase3 fill;
                BrushBase3 mask;
                // The brush area starts at the glyph origin, with its top at originY minus the
                // ascent, and uses the run's width and ascent-plus-descent height. For example,
                // origin (10, 50), ascent 8, descent 2 and width 40 give the rectangle (10, 42,
                // 40, 10).
                this.CreateBrushes(glyphs, new RectangleF(glyphs.GetOriginX(), glyphs.GetOriginY() - run.GetFont().Ascent(), size.Width, size.Height), out fill, out mask);
                textElement.SetFill(fill);
                textElement.SetTransform((glyphs.GetRenderTransform() == null || glyphs.GetRenderTransform().IsIdentity()) ? null : glyphs.GetRenderTransform().GetValue().Clone());
                group.Add(textElement);
                // With a mask, the group is replaced by a masked image plus a white copy, as in
                // EndVisual. The group variable then points at the white copy, so later runs and
                // the link action go into that copy.
                if (mask != null)
                {
                    this.groups.Peek().Remove(group);
                    GroupElement2 maskedGroup = this.CloneWithMask(group, new ContextBinding(ColorValue6.White));
                    this.AddToCurrentGroup(this.RenderMasked(group, mask));
                    this.AddToCurrentGroup(maskedGroup);
                    group = maskedGroup;
                }
                List<TextElement> texts;
                // Every TextElement is recorded under its font so that EndPageSurface can swap in
                // subset fonts once the whole surface is known.
                if (!this.textsByFont.TryGetValue(run.GetFont().Font(), out texts))
                {
                    this.textsByFont.Add(run.GetFont().Font(), texts = new List<TextElement>());
                }
                texts.Add(textElement);
            }
            group.SetAction(this.CreateLinkAction(group, glyphs.GetTarget()));
            this.AddNamedLinks(group, glyphs.Id);
        }
        else
        {
            // Sideways text. The group carries the render transform, or identity when there is
            // none, moved to the glyph origin. The clip is shifted by minus the origin so it stays
            // aligned inside the moved group.
            GroupElement2 group = new GroupElement2();
            this.AddToCurrentGroup(group);
            group.SetTransform((glyphs.GetRenderTransform() == null) ? new TransformMatrix2() : glyphs.GetRenderTransform().GetValue().Clone());
            group.GetTransform().Translate(glyphs.GetOriginX(), glyphs.GetOriginY());
            if (clipPath != null)
            {
                clipPath.TransformPoints(new TransformMatrix2(1f, 0f, 0f, 1f, -glyphs.GetOriginX(), -glyphs.GetOriginY()));
            }
            group.SetClip(clipPath);
            for (int j = 0; j < runs.Count; j++)
            {
                GlyphRun run = runs[j];
                SizeF size = new SizeF(run.GetWidth(), run.GetFont().Ascent() + run.GetFont().Descent());
                TextElement textElement = new TextElement(run.GetFont(), ColorValue6.Transparent, ColorValue6.Transparent, PointF.Empty, run.GetText() ?? string.Empty, size, 0f);
                textElement.SetStroke(null);
                PointF location = run.GetLocation();
                // Each run is placed at the origin of its own element and turned a quarter turn by
                // this matrix, with the run's location as the translation.
                textElement.SetTransform(new TransformMatrix2(0f, -1f, 1f, 0f, location.X, location.Y));
                GlyphInfo info = run.GetGlyphInfo(false);
                bool substituted = (info == null) ? false : info.IsSubstituted();
                textElement.SetSubstitutionMode(((this.options.GetMode() == CoordinateMode.Outline) & substituted) ? 1 : 0);
                textElement.SetStroke(null);
                if (info == null || !info.IsEmpty())
                {
                    textElement.SetGlyphInfo(info);
                }
                BrushBase3 fill;
                BrushBase3 mask;
                this.CreateBrushes(glyphs, new RectangleF(glyphs.GetOriginX(), glyphs.GetOriginY() - run.GetFont().Ascent(), size.Width, size.Height), out fill, out mask);
                textElement.SetFill(fill);
                group.Add(textElement);
                if (mask != null)
                {
                    this.groups.Peek().Remove(group);
                    GroupElement2 maskedGroup = this.CloneWithMask(group, new ContextBinding(ColorValue6.White));
                    this.AddToCurrentGroup(this.RenderMasked(group, mask));
                    this.AddToCurrentGroup(maskedGroup);
                    group = maskedGroup;
                }
                List<TextElement> texts;
                if (!this.textsByFont.TryGetValue(run.GetFont().Font(), out texts))
                {
                    this.textsByFont.Add(run.GetFont().Font(), texts = new List<TextElement>());
                }
                texts.Add(textElement);
            }
            group.SetAction(this.CreateLinkAction(group, glyphs.GetTarget()));
            this.AddNamedLinks(group, glyphs.Id);
        }
    }
    internal override void EndGlyphs(GlyphElement glyphs)
    {
        this.opacities.Pop();
    }
    /// <summary>
    /// Records state that later figure callbacks need. The figure count lets EndFigure close only
    /// single-figure geometry. Fill rule 0 selects Alternate (even-odd), and any other value
    /// selects Winding. The fill mode is applied when StartFillFigure first creates the fill path.
    /// </summary>
    internal override void BeginGeometry(ClipElement geometry)
    {
        this.figureCount = geometry.GetFigures().Count;
        this.fillMode = (geometry.GetFillRule() == 0) ? FillMode.Alternate : FillMode.Winding;
    }
    /// <summary>
    /// Copies a non-identity geometry transform onto whichever of the fill and stroke paths already
    /// exist. DrawPath later bakes it into the points.
    /// </summary>
    internal override void ApplyClip(ClipElement geometry)
    {
        if (geometry.GetTransform() == null || geometry.GetTransform().IsIdentity())
        {
            return;
        }
        if (this.fillPath != null)
        {
            this.fillPath.SetTransform(geometry.GetTransform().GetValue().Clone());
        }
        if (this.strokePath != null)
        {
            this.strokePath.SetTransform(geometry.GetTransform().GetValue().Clone());
        }
    }
    /// <summary>
    /// Starts a figure. A fill subpath is opened only when the figure is filled or the instance is
    /// clip-only. A figure with no segments still gets its start point, so the subpath is not
    /// empty. Stroke subpaths are opened lazily by the first stroked segment, which starts from
    /// strokePoint.
    /// </summary>
    internal override bool BeginFigure(MoveSegment figure)
    {
        this.figureFilled = figure.IsFilled();
        if (this.figureFilled || this.clipOnly)
        {
            PathBuilder7 builder = this.StartFillFigure(figure.GetStartPoint());
            if (figure.GetChildCount() == 0)
            {
                builder.AddLines(new PointF[] {
                    this.fillPoint
                });
            }
        }
        this.strokePoint = figure.GetStartPoint();
        return true;
    }
    /// <summary>
    /// For a closed figure whose stroke has moved away from its start, a line back to the start
    /// point is appended. The subpath is marked closed only when the geometry has a single figure
    /// and is not dashed. Resetting strokeStarted makes the next figure open a new stroke subpath.
    /// </summary>
    internal override void EndFigure(MoveSegment figure)
    {
        if (figure.IsClosed() && this.strokeStarted && this.strokePath != null && this.strokePoint != figure.GetStartPoint())
        {
            PathBuilder7 builder = (PathBuilder7)this.strokePath[this.strokePath.Count() - 1];
            builder.AddLines(new PointF[] {
                figure.GetStartPoint()
            });
            if (this.figureCount == 1)
            {
                if (!this.hasDashes)
                {
                    builder.SetClosed(true);
                }
            }
        }
        this.strokeStarted = false;
    }
    /// <summary>
    /// Adds an arc to the fill subpath when filling, and to the stroke when the segment is stroked.
    /// An unstroked segment still moves strokePoint and sets strokeStarted to false, so the next
    /// stroked segment opens a new subpath there. This leaves a gap in the stroke.
    /// </summary>
    internal override void ArcTo(ArcSegment segment)
    {
        if (this.clipOnly || this.figureFilled)
        {
            PathBuilder7 builder = (PathBuilder7)this.fillPath[this.fillPath.Count() - 1];
            AddArc(this.fillPoint, segment.GetPoint(), segment.GetSize(), segment.GetRotationAngle(), segment.IsLargeArc(), segment.GetSweepDirection() == Aspose.Page.XPS.XpsModel.XpsSweepDirection.Clockwise, builder);
            this.fillPoint = segment.GetPoint();
        }
        if (!this.clipOnly && segment.IsStroked())
        {
            PathBuilder7 builder2 = (!this.strokeStarted) ? this.StartStrokeFigure(this.strokePoint) : (PathBuilder7)this.strokePath[this.strokePath.Count() - 1];
            AddArc(this.strokePoint, segment.GetPoint(), segment.GetSize(), segment.GetRotationAngle(), segment.IsLargeArc(), segment.GetSweepDirection() == Aspose.Page.XPS.XpsModel.XpsSweepDirection.Clockwise, builder2);
        }
        this.strokePoint = segment.GetPoint();
        this.strokeStarted = segment.IsStroked();
    }
    /// <summary>
    /// Appends a polyline. An empty point array changes nothing, not even the current points. The
    /// start point is added only when the subpath is still empty. Consecutive duplicates are then
    /// removed. For example, from (0,0) the points (0,0),(5,0),(5,0),(5,5) become
    /// (0,0),(5,0),(5,5).
    /// </summary>
    internal override void LineTo(PolyLineSegment segment)
    {
        if (segment.GetPoints().Length == 0)
        {
            return;
        }
        if (this.clipOnly || this.figureFilled)
        {
            PathBuilder7 builder = (PathBuilder7)this.fillPath[this.fillPath.Count() - 1];
            List<PointF> list = new List<PointF>();
            if (builder.Count() == 0)
            {
                list.Add(this.fillPoint);
            }
            list.AddRange(segment.GetPoints());
            RemoveDuplicatePoints(list);
            PointF lastPoint = list[list.Count - 1];
            this.fillPoint = lastPoint;
            builder.AddLines(list.ToArray());
        }
        if (!this.clipOnly && segment.IsStroked())
        {
            PathBuilder7 builder2 = (!this.strokeStarted) ? this.StartStrokeFigure(this.strokePoint) : (PathBuilder7)this.strokePath[this.strokePath.Count() - 1];
            List<PointF> list2 = new List<PointF>();
            if (builder2.Count() == 0)
            {
                list2.Add(this.strokePoint);
            }
            list2.AddRange(segment.GetPoints());
            RemoveDuplicatePoints(list2);
            builder2.AddLines(list2.ToArray());
        }
        this.strokePoint = segment.GetPoints()[segment.GetPoints().Length - 1];
        this.strokeStarted = segment.IsStroked();
    }
    /// <summary>
    /// Appends cubic Béziers read as triples (control 1, control 2, end) from the current point. A
    /// triple whose points all coincide to two decimals becomes a straight line inside IsCurve. A
    /// point count that is not a multiple of 3 throws IndexOutOfRangeException.
    /// </summary>
    internal override void CubicTo(CubicSegment segment)
    {
        if (segment.GetPoints().Length == 0)
        {
            return;
        }
        if (this.clipOnly || this.figureFilled)
        {
            PathBuilder7 builder = (PathBuilder7)this.fillPath[this.fillPath.Count() - 1];
            for (int i = 0; i < segment.GetPoints().Length; i += 3)
            {
                PointF control1 = segment.GetPoints()[i];
                PointF control2 = segment.GetPoints()[i + 1];
                PointF end = segment.GetPoints()[i + 2];
                if (IsCurve(this.fillPoint, control1, control2, end, builder))
                {
                    builder.AddBezier(new PointF[] {
                        this.fillPoint,
                        control1,
                        control2,
                        end
                    });
                    this.fillPoint = end;
                }
            }
        }
        if (!this.clipOnly && segment.IsStroked())
        {
            PathBuilder7 builder2 = (!this.strokeStarted) ? this.StartStrokeFigure(this.strokePoint) : (PathBuilder7)this.strokePath[this.strokePath.Count() - 1];
            for (int j = 0; j < segment.GetPoints().Length; j += 3)
            {
                PointF control1 = segment.GetPoints()[j];
                PointF control2 = segment.GetPoints()[j + 1];
                PointF end = segment.GetPoints()[j + 2];
                if (IsCurve(this.strokePoint, control1, control2, end, builder2))
                {
                    builder2.AddBezier(new PointF[] {
                        this.strokePoint,
                        control1,
                        control2,
                        end
                    });
                    this.strokePoint = end;
                }
            }
        }
        else
        {
            this.strokePoint = segment.GetPoints()[segment.GetPoints().Length - 1];
        }
        this.strokeStarted = segment.IsStroked();
    }
    /// <summary>
    /// Appends quadratic curves read as pairs (control, end), each raised to a cubic. For example,
    /// start (0,0), control (3,6) and end (6,0) give cubic controls (2,4) and (4,4).
    /// </summary>
    internal override void QuadraticTo(QuadraticSegment segment)
    {
        if (segment.GetPoints().Length == 0)
        {
            return;
        }
        if (this.clipOnly || this.figureFilled)
        {
            for (int i = 0; i < segment.GetPoints().Length; i += 2)
            {
                PathBuilder7 builder = (PathBuilder7)this.fillPath[this.fillPath.Count() - 1];
                PointF end = segment.GetPoints()[i + 1];
                PointF control1 = new PointF(ControlPoint(this.fillPoint.X, segment.GetPoints()[i].X), ControlPoint(this.fillPoint.Y, segment.GetPoints()[i].Y));
                PointF control2 = new PointF(ControlPoint(end.X, segment.GetPoints()[i].X), ControlPoint(end.Y, segment.GetPoints()[i].Y));
                if (IsCurve(this.fillPoint, control1, control2, end, builder))
                {
                    builder.AddBezier(new PointF[] {
                        this.fillPoint,
                        control1,
                        control2,
                        end
                    });
                    this.fillPoint = end;
                }
            }
        }
        if (!this.clipOnly && segment.IsStroked())
        {
            PathBuilder7 builder2 = (!this.strokeStarted) ? this.StartStrokeFigure(this.strokePoint) : (PathBuilder7)this.strokePath[this.strokePath.Count() - 1];
            for (int j = 0; j < segment.GetPoints().Length; j += 2)
            {
                PointF end = segment.GetPoints()[j + 1];
                PointF control1 = new PointF(ControlPoint(this.strokePoint.X, segment.GetPoints()[j].X), ControlPoint(this.strokePoint.Y, segment.GetPoints()[j].Y));
                PointF control2 = new PointF(ControlPoint(end.X, segment.GetPoints()[j].X), ControlPoint(end.Y, segment.GetPoints()[j].Y));
                if (IsCurve(this.strokePoint, control1, control2, end, builder2))
                {
                    builder2.AddBezier(new PointF[] {
                        this.strokePoint,
                        control1,
                        control2,
                        end
                    });
                    this.strokePoint = end;
                }
            }
        }
        else
        {
            this.strokePoint = segment.GetPoints()[segment.GetPoints().Length - 1];
        }
        this.strokeStarted = segment.IsStroked();
    }
    internal override bool SkipImage(INameProvider image)
    {
        return false;
    }
    internal override void RenderImage(INameProvider image)
    {
    }
    /// <summary>
    /// Elements are added to the group on top of the stack. When the stack is empty, for example
    /// before any surface has begun, the element is dropped without an error.
    /// </summary>
    private void AddToCurrentGroup(Element4 element)
    {
        if (this.groups.Count > 0)
        {
            this.groups.Peek().Add(element);
        }
    }
    /// <summary>
    /// Visits the item with this renderer so that everything it draws lands in the new group, which
    /// is returned to the caller.
    /// </summary>
    internal Element4 BuildGroup(BuildItem item)
    {
        GroupElement2 group = new GroupElement2();
        this.groups.Push(group);
        item.Accept(this);
        return group;
    }
    /// <summary>
    /// Visiting the geometry runs the figure and segment callbacks. These fill fillPath and
    /// strokePath, either of which may still be null afterwards.
    /// </summary>
    internal PathElement[] BuildClipShapes(ClipElement geometry)
    {
        geometry.Accept(this);
        return new PathElement[] { this.fillPath, this.strokePath };
    }
    /// <summary>
    /// Without configured values the filter is left unset, and every surface is rendered. Otherwise
    /// the values become the list of 1-based surface indices to keep.
    /// </summary>
    private void LoadPageFilter()
    {
        if (this.options.GetValues() == null)
        {
            return;
        }
        this.pageFilter = new List<int>(this.options.GetValues());
    }
    /// <summary>
    /// Groups the current scope's link annotations by the ID they point to. That is the anchor's ID
    /// when the link has an anchor, otherwise the link name resolved through valueIds. Targets that
    /// are not ItemNode2 links, and links whose ID is empty or unresolved, are skipped.
    /// AddNamedLinks reads this table while the page is drawn.
    /// </summary>
    private void CollectNamedLinks()
    {
        Dictionary<PackageManifest2, IList<Annotation7>> bindings = this.GetContext().GetScopeBindings();
        KeyValuePair<int, PackageManifest2> scope = this.GetContext().GetCurrentScope();
        IList<Annotation7> list;
        if (!bindings.TryGetValue(scope.Value, out list))
        {
            return;
        }
        foreach (Annotation7 annotation in list)
        {
            ItemNode2 link = annotation.GetTarget() as ItemNode2;
            if (link == null)
            {
                continue;
            }
            string text = (link.GetAnchor() != null) ? link.GetAnchor().Id : this.ResolveId(link.GetName());
            if (!string.IsNullOrEmpty(text))
            {
                List<Annotation7> list2 = null;
                if (!this.namedLinks.TryGetValue(text, out list2))
                {
                    this.namedLinks.Add(text, list2 = new List<Annotation7>());
                }
                list2.Add(annotation);
            }
        }
    }
    /// <summary>
    /// Maps a name to its ID in the current scope's copy of the scope values. It returns null when
    /// the scope or the name is unknown. It can also return null for a known name whose ID
    /// AssignIds has not filled yet.
    /// </summary>
    private string ResolveId(string id)
    {
        KeyValuePair<int, PackageManifest2> scope = this.GetContext().GetCurrentScope();
        if (!this.valueIds.ContainsKey(scope.Value))
        {
            return null;
        }
        scope = this.GetContext().GetCurrentScope();
        if (!this.valueIds[scope.Value].ContainsKey(id))
        {
            return null;
        }
        scope = this.GetContext().GetCurrentScope();
        return this.valueIds[scope.Value][id];
    }
    /// <summary>
    /// Pre-pass over the same page and shape order that Reset uses. index counts every shape from
    /// 1. outputIndex counts only shapes kept by the filter. For example, with filter {2, 3}, shape
    /// 1 is skipped, shape 2 maps to output 1 and shape 3 to output 2. PreparePage runs for every
    /// shape, so link and anchor tables also cover filtered shapes.
    /// </summary>
    private void PreparePages()
    {
        int index = 1;
        int outputIndex = 1;
        this.GetContext().ResetDepth();
        for (int pageIndex = 0; pageIndex < this.Document.GetPageCount(); pageIndex++)
        {
            this.Document.SetCurrentPage(pageIndex + 1);
            for (int shapeIndex = 0; shapeIndex < this.Document.GetCurrentShapeCount(); shapeIndex++)
            {
                this.Document.SelectShape(shapeIndex + 1);
                if (this.pageFilter == null || this.pageFilter.Contains(index))
                {
                    // When the options also act as a zone collection, each zone sink is told about
                    // every kept shape with its page, shape, global and output numbers.
                    IZoneCollection zones = this.options as IZoneCollection;
                    if (zones != null)
                    {
                        foreach (ResultSinkBase sink in zones.GetZones())
                        {
                            sink.OnResult(new SegmentInfo<DrawingAdapter>(new DrawingAdapter(this.Document), pageIndex + 1, shapeIndex + 1, index, outputIndex));
                        }
                    }
                    this.outputPageNumbers.Add(index, outputIndex);
                    outputIndex++;
                }
                // The second argument is the zero-based global shape index, not the page index, so
                // each call receives a distinct value.
                this.PreparePage(shapeIndex, index - 1);
                index++;
                // Uses the same depth limit as Reset, so the pre-pass never prepares more shapes
                // than the drawing pass will visit.
                this.GetContext().IncrementDepth();
                if (this.GetContext().IsTooDeep())
                {
                    break;
                }
            }
            // Collects destination links once per page, after that page's shapes have been
            // prepared.
            this.CollectPageLinks();
            if (this.GetContext().IsTooDeep())
            {
                break;
            }
        }
        // Once the pre-pass is done the context's source is disposed. Finalizers are forced to run
        // between two full collections so the memory it held is released before drawing starts.
        this.GetContext().DisposeSource();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }
    /// <summary>
    /// Groups the current scope's destination annotations by the page number they point to. The
    /// same scope list can be seen once per page, so the Contains check keeps each annotation from
    /// being added twice. AddPageLinks later adds these annotations to the surface whose index
    /// matches.
    /// </summary>
    private void CollectPageLinks()
    {
        Dictionary<PackageManifest2, IList<Annotation7>> bindings = this.GetContext().GetScopeBindings();
        KeyValuePair<int, PackageManifest2> scope = this.GetContext().GetCurrentScope();
        IList<Annotation7> list;
        if (!bindings.TryGetValue(scope.Value, out list))
        {
            return;
        }
        foreach (Annotation7 annotation in list)
        {
            if (!(annotation.GetTarget() is DestinationAnnotation))
            {
                continue;
            }
            int key = ((DestinationAnnotation)annotation.GetTarget()).GetPageNumber();
            List<Annotation7> list2;
            if (!this.pageLinks.TryGetValue(key, out list2))
            {
                this.pageLinks.Add(key, list2 = new List<Annotation7>());
            }
            if (!list2.Contains(annotation))
            {
                list2.Add(annotation);
            }
        }
    }
    /// <summary>
    /// Prepares one shape. IDs are assigned before the head items are registered, so anchor keys
    /// are recorded under their generated IDs. A shape that is referenced, or that has anchors,
    /// gets a 10 x 10 region at the origin keyed by its 1-based global number.
    /// </summary>
    private void PreparePage(int shapeIndex, int pageIndex)
    {
        this.AssignIds(ItemKind4.Link);
        this.AssignIds(ItemKind4.Anchor);
        this.RegisterHeadItems(pageIndex, shapeIndex);
        if (this.GetContext().HasReference(pageIndex + 1))
        {
            this.AddPageRegion(pageIndex + 1, new RectangleF(0f, 0f, 10f, 10f));
        }
        if (this.GetContext().GetCurrentState().Value.GetResources().GetItemsByKind().ContainsKey(ItemKind4.Anchor))
        {
            this.AddPageRegion(pageIndex + 1, new RectangleF(0f, 0f, 10f, 10f));
        }
        // Dictionary.Add throws on a repeated key. Each shape gets a distinct global number, so
        // this does not happen within one pre-pass.
        this.pageShapeNumbers.Add(pageIndex + 1, shapeIndex + 1);
    }
    /// <summary>
    /// Fills in missing IDs for links or anchors of the current state. A name already present in
    /// valueIds with a null ID gets a generated one in place. A link anchor or anchor item with an
    /// empty ID gets one directly. Names that already have an ID are left unchanged.
    /// </summary>
    private void AssignIds(ItemKind4 kind)
    {
        KeyValuePair<int, PageDocument2> state = this.GetContext().GetCurrentState();
        IList<BuildItem> list;
        if (!state.Value.GetResources().GetItemsByKind().TryGetValue(kind, out list))
        {
            return;
        }
        foreach (BuildItem item in list)
        {
            IDictionary<string, string> dictionary;
            string text;
            switch (kind)
            {
                case ItemKind4.Link:
                    {
                        ItemNode2 link = ((BoundElement)item).GetTarget() as ItemNode2;
                        if (link == null)
                        {
                            break;
                        }
                        if (link.GetAnchor() == null && this.valueIds.TryGetValue(this.GetContext().GetCurrentScope().Value, out dictionary) && dictionary.TryGetValue(link.GetName(), out text))
                        {
                            if (text == null)
                            {
                                dictionary[link.GetName()] = this.CreateUniqueId();
                            }
                        }
                        else if (link.GetAnchor() != null && string.IsNullOrEmpty(link.GetAnchor().Id))
                        {
                            link.GetAnchor().Id = this.CreateUniqueId();
                        }
                        break;
                    }
                case ItemKind4.Anchor:
                    {
                        if (!string.IsNullOrEmpty(item.Id) && this.valueIds.TryGetValue(this.GetContext().GetCurrentScope().Value, out dictionary) && dictionary.TryGetValue(item.Id, out text))
                        {
                            if (text == null)
                            {
                                dictionary[item.Id] = this.CreateUniqueId();
                            }
                        }
                        else if (string.IsNullOrEmpty(item.Id))
                        {
                            item.Id = this.CreateUniqueId();
                        }
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Builds prefix-plus-sequence IDs from the context counter and repeats until the result is not
    /// already a key in the current scope's map. Without that scope, the first value is used.
    /// </summary>
    private string CreateUniqueId()
    {
        string text;
        do
        {
            text = StringTable5.Lookup(-844883899) + this.GetContext().NextSequence(StringTable5.Lookup(-844883899));
        }
        while (this.valueIds.ContainsKey(this.GetContext().GetCurrentScope().Value) && this.valueIds[this.GetContext().GetCurrentScope().Value].ContainsKey(text));
        return text;
    }
    /// <summary>
    /// Adds each distinct item of every kind to headItems across the whole document. For anchors it
    /// also records the global index and shape index of the first shape that holds them, keyed by
    /// the resolved ID within the scope. A later repeat of the same ID keeps the first location.
    /// </summary>
    private void RegisterHeadItems(int pageIndex, int shapeIndex)
    {
        KeyValuePair<int, PageDocument2> state = this.GetContext().GetCurrentState();
        foreach (ItemKind4 kind in state.Value.GetResources().GetItemsByKind().Keys)
        {
            IList<BuildItem> list;
            if (!this.headItems.TryGetValue(kind, out list))
            {
                this.headItems.Add(kind, list = new List<BuildItem>());
            }
            foreach (BuildItem item in this.GetContext().GetCurrentState().Value.GetResources().GetItemsByKind()[kind])
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
                if (kind == ItemKind4.Anchor)
                {
                    string key = this.ResolveId(item.Id) ?? item.Id;
                    PackageManifest2 value = this.GetContext().GetCurrentScope().Value;
                    Dictionary<string, int> dictionary;
                    if (!this.anchorPageIndices.TryGetValue(value, out dictionary))
                    {
                        this.anchorPageIndices.Add(value, dictionary = new Dictionary<string, int>());
                    }
                    if (!dictionary.ContainsKey(key))
                    {
                        dictionary.Add(key, pageIndex);
                    }
                    if (!this.anchorShapeIndices.TryGetValue(value, out dictionary))
                    {
                        this.anchorShapeIndices.Add(value, dictionary = new Dictionary<string, int>());
                    }
                    if (!dictionary.ContainsKey(key))
                    {
                        dictionary.Add(key, shapeIndex);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only the first region registered for a page is kept; later calls for the same page are
    /// ignored.
    /// </summary>
    private void AddPageRegion(int pageNumber, RectangleF region)
    {
        if (!this.pageRegions.ContainsKey(pageNumber))
        {
            this.pageRegions.Add(pageNumber, new List<RectangleF>
            {
                region
            });
        }
    }
    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see regions added by later runs.
    /// </summary>
    public IDictionary<int, List<RectangleF>> GetPageRegions()
    {
        return this.pageRegions;
    }
    /// <summary>
    /// Most specific settings level: the nested element for the current page number and surface
    /// within the page. It returns null when that element is absent.
    /// </summary>
    private ConfigItemBase FindPageItem(string name)
    {
        XmlConfigCollection collection = this.Document.GetNestedElementAt(this.pageNumber, this.surfaceInPage);
        if (collection == null)
        {
            return null;
        }
        return collection.FindItem(name);
    }
    /// <summary>
    /// A chain counts as found only when it exists and has children. An empty chain returns null so
    /// the caller falls back to the next level.
    /// </summary>
    private ChainBase FindPageChain(string name)
    {
        ChainBase chain = this.FindPageItem(name) as ChainBase;
        if (chain == null)
        {
            return null;
        }
        if (chain.ChildCount() == 0)
        {
            return null;
        }
        return chain;
    }
    /// <summary>
    /// Page-level settings lookup. It consults pageItemCache for this name and page number first,
    /// then searches the page's element collection. It returns null when the collection or the item
    /// is missing.
    /// </summary>
    private ConfigItemBase FindElementItem(string name)
    {
        Dictionary<int, ConfigItemBase> dictionary = null;
        bool cached = this.pageItemCache.TryGetValue(name, out dictionary);
        ConfigItemBase item;
        if (cached)
        {
            if (dictionary.TryGetValue(this.pageNumber, out item))
            {
                return item;
            }
        }
        XmlConfigCollection collection = this.Document.GetElementAt(this.pageNumber);
        if (collection == null)
        {
            return null;
        }
        item = collection.FindItem(name);
        if (item == null)
        {
            return null;
        }
        if (!cached)
        {
            dictionary = new Dictionary<int, ConfigItemBase>();
        }
        dictionary.Add(this.pageNumber, item);
        return item;
    }
    private ChainBase FindElementChain(string name)
    {
        ChainBase chain = this.FindElementItem(name) as ChainBase;
        if (chain == null)
        {
            return null;
        }
        if (chain.ChildCount() == 0)
        {
            return null;
        }
        return chain;
    }
    /// <summary>
    /// Document-level settings lookup. Found items are cached by name. Misses are not cached, so an
    /// absent name is searched again on every call.
    /// </summary>
    private ConfigItemBase FindDocumentItem(string name)
    {
        ConfigItemBase item;
        if (this.documentItemCache.TryGetValue(name, out item))
        {
            return item;
        }
        XmlConfigCollection collection = this.Document.GetSelectedItem();
        if (collection == null)
        {
            return null;
        }
        item = collection.FindItem(name);
        if (item == null)
        {
            return null;
        }
        this.documentItemCache.Add(name, item);
        return collection.FindItem(name);
    }
    private ChainBase FindDocumentChain(string name)
    {
        ChainBase chain = this.FindDocumentItem(name) as ChainBase;
        if (chain == null)
        {
            return null;
        }
        if (chain.ChildCount() == 0)
        {
            return null;
        }
        return chain;
    }
    /// <summary>
    /// Chooses the paper size in micrometres, searching page, then element, then document settings
    /// for the first rule. Without a usable rule, the page size is scaled by 0.75 (72/96),
    /// converted from points to micrometres and matched to the closest standard size. The result is
    /// turned to match the page's orientation.
    /// </summary>
    private Size GetPaperSize(PageContext4 page)
    {
        ChainBase chain = this.FindPageChain(StringTable5.Lookup(-845075892));
        if (chain == null)
        {
            chain = this.FindElementChain(StringTable5.Lookup(-845075892));
            if (chain == null)
            {
                chain = this.FindDocumentChain(StringTable5.Lookup(-845075892));
            }
        }
        int width = 0;
        int height = 0;
        XmlElementRule rule = (chain != null) ? this.FindElementRule(chain) : null;
        if (rule == null || rule.ChildCount() == 0)
        {
            width = (int)UnitConverter2.PointsToMicrometers(page.GetWidth() * 0.75f);
            height = (int)UnitConverter2.PointsToMicrometers(page.GetHeight() * 0.75f);
            rule = PaperSizes.PaperSize2.FindClosest(new Size(width, height));
        }
        if (object.ReferenceEquals(rule, PaperSizes.PaperSize2.Custom))
        {
            // A product of zero or less means page and paper orientations differ, or one of them
            // is square, and width and height are swapped. For example, a 1056 x 816 page with
            // 210000 x 297000 paper gives 240 x -87000 < 0, so 297000 x 210000 is returned.
            if ((page.GetWidth() - page.GetHeight()) * (float)(width - height) <= 0f)
            {
                return new Size(height, width);
            }
            return new Size(width, height);
        }
        else
        {
            width = this.GetDimension(rule, StringTable5.Lookup(-845075868));
            height = this.GetDimension(rule, StringTable5.Lookup(-845075959));
            // When the rule gives no usable width or height, the size is looked up by the chain's
            // name. If that fails, the named default size is used.
            if (width != 0 && height != 0)
            {
                if ((page.GetWidth() - page.GetHeight()) * (float)(width - height) <= 0f)
                {
                    return new Size(height, width);
                }
                return new Size(width, height);
            }
            else
            {
                rule = PaperSizes.PaperSize2.FindByName(chain.GetName());
                if (rule == null)
                {
                    rule = PaperSizes.PaperSize2.PaperSize210000x297000;
                }
                width = this.GetDimension(rule, StringTable5.Lookup(-845075868));
                height = this.GetDimension(rule, StringTable5.Lookup(-845075959));
                if ((page.GetWidth() - page.GetHeight()) * (float)(width - height) <= 0f)
                {
                    return new Size(height, width);
                }
                return new Size(width, height);
            }
        }
    }
    /// <summary>
    /// Reads the first child of the named property as an integer. A literal number is parsed
    /// directly. A reference is resolved through page, element, then document settings. Any other
    /// shape or a non-numeric value gives 0, which GetPaperSize treats as missing.
    /// </summary>
    private int GetDimension(XmlElementRule rule, string propertyName)
    {
        NodeGroup values = rule.FindChild(propertyName) as NodeGroup;
        if (values == null)
        {
            return 0;
        }
        if (values.ChildCount() == 0)
        {
            return 0;
        }
        XmlValueNode value = values[0] as XmlValueNode;
        if (value != null)
        {
            if (value.GetKind() != ContentKind.Number)
            {
                return 0;
            }
            return int.Parse(value.GetContent());
        }
        else
        {
            XmlElementItem reference = values[0] as XmlElementItem;
            if (reference == null)
            {
                return 0;
            }
            ItemLoaderB loader = this.FindPageItem(reference.GetName()) as ItemLoaderB;
            if (loader == null)
            {
                loader = (this.FindElementItem(reference.GetName()) as ItemLoaderB);
                if (loader == null)
                {
                    loader = (this.FindDocumentItem(reference.GetName()) as ItemLoaderB);
                }
            }
            if (loader == null)
            {
                return 0;
            }
            if (loader.GetValue().GetKind() != ContentKind.Number)
            {
                return 0;
            }
            return int.Parse(loader.GetValue().GetContent());
        }
    }
    /// <summary>
    /// Returns the first child that is a rule, or null when the chain has none.
    /// </summary>
    private XmlElementRule FindElementRule(ChainBase chain)
    {
        for (int i = 0; i < chain.ChildCount(); i++)
        {
            if (chain[i] is XmlElementRule)
            {
                return (XmlElementRule)chain[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Uses a solid mask when the mask brush is a solid colour. Otherwise it renders the mask brush
    /// over the group's bounds into an image brush. mask stays null when the container has no
    /// opacity mask.
    /// </summary>
    private void CreateOpacityMask(Container container, RectangleF bounds, out BrushBase3 mask)
    {
        mask = this.CreateSolidBrush(container.GetOpacityMask());
        if (container.GetOpacityMask() != null && mask == null)
        {
            mask = this.CreateImageBrush(this.brushFactory.CreateBrush(container.GetOpacityMask(), bounds), container.GetOpacityMask().GetOpacity(), bounds);
        }
    }
    /// <summary>
    /// Builds the glyph fill and mask brushes. Solid colours become colour bindings. Other brushes
    /// are painted over the given run rectangle by the brush factory and turned into images.
    /// </summary>
    private void CreateBrushes(GlyphElement glyphs, RectangleF bounds, out BrushBase3 fill, out BrushBase3 mask)
    {
        fill = this.CreateSolidBrush(glyphs.GetFill());
        mask = this.CreateSolidBrush(glyphs.GetOpacityMask());
        if (glyphs.GetFill() != null && fill == null)
        {
            fill = this.CreateImageBrush(this.brushFactory.CreateBrush(glyphs.GetFill(), bounds), glyphs.GetFill().GetOpacity(), bounds);
        }
        if (glyphs.GetOpacityMask() != null && mask == null)
        {
            mask = this.CreateImageBrush(this.brushFactory.CreateBrush(glyphs.GetOpacityMask(), bounds), glyphs.GetOpacityMask().GetOpacity(), bounds);
        }
    }
    /// <summary>
    /// Builds the fill, stroke and mask brushes for a path. The path bounds are computed at most
    /// once and shared by every non-solid brush. RectangleF.Empty marks the bounds as not yet
    /// computed, so a path whose real bounds are empty is measured again. A stroke brush is built
    /// only for positive thickness.
    /// </summary>
    private void CreateBrushes(BrushedShape path, out BrushBase3 fill, out BrushBase3 stroke, out BrushBase3 mask)
    {
        fill = this.CreateSolidBrush(path.GetFill());
        stroke = this.CreateSolidBrush(path.GetStroke());
        mask = this.CreateSolidBrush(path.GetOpacityMask());
        RectangleF bounds = RectangleF.Empty;
        if (path.GetFill() != null)
        {
            if (fill == null)
            {
                bounds = this.GetPathBounds(path);
                fill = this.CreateImageBrush(this.brushFactory.CreateBrush(path.GetFill(), bounds), path.GetFill().GetOpacity(), bounds);
            }
        }
        if (path.GetStroke() != null && path.GetStrokeThickness() > 0f && stroke == null)
        {
            if (bounds == RectangleF.Empty)
            {
                bounds = this.GetPathBounds(path);
            }
            stroke = this.CreateImageBrush(this.brushFactory.CreateBrush(path.GetStroke(), bounds), path.GetStroke().GetOpacity(), bounds);
        }
        if (path.GetOpacityMask() != null && mask == null)
        {
            if (bounds == RectangleF.Empty)
            {
                bounds = this.GetPathBounds(path);
            }
            mask = this.CreateImageBrush(this.brushFactory.CreateBrush(path.GetOpacityMask(), bounds), path.GetOpacityMask().GetOpacity(), bounds);
        }
    }
    /// <summary>
    /// Measures the path by building it with GDI+ with the same dash setting. It measures the
    /// stroke path when there is one, otherwise the fill path. The pen width is the stroke
    /// thickness (0 without a stroke), so the bounds include the stroke's width.
    /// </summary>
    private RectangleF GetPathBounds(BrushedShape path)
    {
        RectangleF bounds;
        using (PathGeometryBuilder builder = new PathGeometryBuilder(false, path.GetDashArray() != null && path.GetDashArray().Length != 0))
        {
            path.GetData().Accept(builder);
            GraphicsPath graphicsPath = (builder.GetStrokePath() == null) ? builder.GetFillPath() : builder.GetStrokePath();
            using (Pen pen = new Pen(new SolidBrush(Color.Empty), (path.GetStroke() == null) ? 0f : path.GetStrokeThickness()))
            {
                bounds = graphicsPath.GetBounds(builder.GetTransform(), pen);
            }
        }
        return bounds;
    }
    /// <summary>
    /// Returns null for any brush that is not a solid colour, which tells the caller to build an
    /// image brush. The alpha combines the current opacity stack and the brush opacity and is
    /// truncated. For example, A 255, stack 0.5 and brush 0.8 give alpha 102.
    /// </summary>
    private ContextBinding CreateSolidBrush(OpacityElement brush)
    {
        if (!(brush is Brush3))
        {
            return null;
        }
        Color color = ((Brush3)brush).GetColor().ToColor();
        return new ContextBinding(ColorValue6.FromArgb((int)((float)color.A * this.opacities.Peek() * brush.GetOpacity()), (int)color.R, (int)color.G, (int)color.B));
    }
    /// <summary>
    /// Texture brushes are passed through as images. Other brushes are painted into a bitmap the
    /// size of rect at 96 dpi, shifted so rect's top-left corner is pixel (0, 0). The image is then
    /// placed back at rect's position. The size is truncated to int and kept at least 1, since
    /// Bitmap rejects zero.
    /// </summary>
    private BrushBase3 CreateImageBrush(Brush brush, float brushOpacity, RectangleF rect)
    {
        // Texture brushes keep their own image and tiling instead of being rasterized. They still
        // receive the combined opacity.
        if (brush is TextureBrush)
        {
            return this.CreateTextureBrush((TextureBrush)brush, this.opacities.Peek() * brushOpacity);
        }
        Bitmap bitmap = new Bitmap(Math.Max(1, (int)rect.Width), Math.Max(1, (int)rect.Height));
        bitmap.SetResolution(96f, 96f);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.Transform = new Matrix(1f, 0f, 0f, 1f, -rect.Left, -rect.Top);
            graphics.FillRectangle(brush, rect);
            // The brush is disposed once it has been painted, so callers must not use a
            // non-texture brush after passing it here. The texture branch does not dispose it.
            brush.Dispose();
            ImageAsset image = new ImageAsset(bitmap);
            image.SetFormat(ImageFormat.Png);
            image.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, rect.Left, rect.Top));
            image.SetOpacity(this.opacities.Peek() * brushOpacity);
            return image;
        }
    }
    /// <summary>
    /// Wraps the texture's image with the brush's transform and wrap mode, so tiling is preserved
    /// in the output.
    /// </summary>
    private ImageAsset CreateTextureBrush(TextureBrush brush, float brushOpacity)
    {
        ImageAsset image = new ImageAsset(brush.Image);
        image.SetFormat(ImageFormat.Png);
        image.SetTransform(MatrixConverter.FromMatrix(brush.Transform));
        image.SetWrapMode(brush.WrapMode);
        image.SetOpacity(brushOpacity);
        return image;
    }
    /// <summary>
    /// Converts a dash array of (dash, gap) pairs into a pen pattern. A pair with either entry zero
    /// is dropped. Non-flat caps lengthen each dash by 0.9999 and shorten the gap by the same
    /// amount, never below 0.0001. For example, [2, 2] with a round cap gives [2.9999, 1.0001]. It
    /// returns null when nothing is left, which gives a solid line.
    /// </summary>
    private static float[] GetDashPattern(float[] dashes, Aspose.Page.XPS.XpsModel.XpsDashCap dashCap)
    {
        if (dashes == null)
        {
            return null;
        }
        float capLength = (dashCap == Aspose.Page.XPS.XpsModel.XpsDashCap.Flat) ? 0f : 0.9999f;
        List<float> list = new List<float>();
        for (int i = 0; i < dashes.Length; i += 2)
        {
            if (!dashes[i].Equals(0f) && !dashes[i + 1].Equals(0f))
            {
                list.Add(dashes[i] + capLength);
                list.Add(Math.Max(dashes[i + 1] - capLength, 0.0001f));
            }
        }
        if (list.Count == 0)
        {
            return null;
        }
        return list.ToArray();
    }
    /// <summary>
    /// Builds a new bitmap with the colour bytes of bitmap and the alpha byte of maskBitmap. In
    /// 32bpp ARGB memory each pixel is stored B, G, R, A, so offset +3 is alpha. Both inputs must
    /// be at least the size of bitmap. They share its pixel format and width, so one stride works
    /// for all three buffers. The caller owns and disposes the result.
    /// </summary>
    private static Bitmap ApplyAlphaMask(Bitmap bitmap, Bitmap maskBitmap)
    {
        Rectangle rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        BitmapData maskData = maskBitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        BitmapData sourceData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte[] maskBytes = new byte[maskData.Stride * bitmap.Height];
        byte[] sourceBytes = new byte[sourceData.Stride * bitmap.Height];
        Marshal.Copy(maskData.Scan0, maskBytes, 0, maskBytes.Length);
        Marshal.Copy(sourceData.Scan0, sourceBytes, 0, sourceBytes.Length);
        Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);
        BitmapData resultData = result.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        byte[] resultBytes = new byte[resultData.Stride * bitmap.Height];
        for (int y = 0; y < bitmap.Height; y++)
        {
            int rowOffset = y * resultData.Stride;
            for (int x = 0; x < bitmap.Width; x++)
            {
                resultBytes[rowOffset + 4 * x] = sourceBytes[rowOffset + 4 * x];
                resultBytes[rowOffset + 4 * x + 1] = sourceBytes[rowOffset + 4 * x + 1];
                resultBytes[rowOffset + 4 * x + 2] = sourceBytes[rowOffset + 4 * x + 2];
                resultBytes[rowOffset + 4 * x + 3] = maskBytes[rowOffset + 4 * x + 3];
            }
        }
        maskBitmap.UnlockBits(maskData);
        bitmap.UnlockBits(sourceData);
        Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);
        result.UnlockBits(resultData);
        return result;
    }
    /// <summary>
    /// Rasterizes a path through an opacity mask at 200 dpi; 2.0833333 is 200/96, so bounds 96
    /// units wide give 200 pixels. The content is drawn by PageRenderer5 with its origin moved to
    /// the bounds corner. The mask brush fills the path outline. The combined PNG is placed back at
    /// the original bounds.
    /// </summary>
    private ImageElement5 RenderMasked(PathElement path, BrushBase3 opacityMask)
    {
        BoundsCalculator3 calculator = new BoundsCalculator3();
        path.Accept((ElementVisitor)calculator);
        RectangleF bounds = calculator.GetPath().GetBounds();
        int width = (int)Math.Ceiling((double)(bounds.Width * 2.0833333f));
        int height = (int)Math.Ceiling((double)(bounds.Height * 2.0833333f));
        ImageElement5 result;
        using (Bitmap content = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            content.SetResolution(200f, 200f);
            using (Bitmap mask = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                mask.SetResolution(200f, 200f);
                PageRenderer5 renderer = new PageRenderer5(null);
                using (Graphics graphics = Graphics.FromImage(content))
                {
                    graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
                    renderer.Render(path, graphics, null);
                }
                using (Graphics graphics = Graphics.FromImage(mask))
                {
                    graphics.ScaleTransform(2.0833333f, 2.0833333f);
                    graphics.TranslateTransform(-bounds.X, -bounds.Y);
                    graphics.FillPath(BrushFactory.CreateBrush(opacityMask, true), calculator.GetPath());
                }
                using (Bitmap masked = ApplyAlphaMask(content, mask))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        masked.Save(memoryStream, ImageFormat.Png);
                        result = new ImageElement5(bounds.Location, bounds.Size, memoryStream.ToArray());
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Rasterizes a group the same way. The mask image comes from rendering a copy of the group
    /// whose fills and strokes are replaced by the mask brush, so the mask covers exactly the
    /// group's painted area.
    /// </summary>
    private ImageElement5 RenderMasked(GroupElement2 group, BrushBase3 opacityMask)
    {
        RectangleF bounds = this.boundsCalculator.Calculate(group);
        int width = (int)Math.Ceiling((double)(bounds.Width * 2.0833333f));
        int height = (int)Math.Ceiling((double)(bounds.Height * 2.0833333f));
        ImageElement5 result;
        using (Bitmap content = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            content.SetResolution(200f, 200f);
            using (Bitmap mask = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                mask.SetResolution(200f, 200f);
                PageRenderer5 renderer = new PageRenderer5(null);
                using (Graphics graphics = Graphics.FromImage(content))
                {
                    graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
                    renderer.Render(group, graphics, null);
                }
                using (Graphics graphics = Graphics.FromImage(mask))
                {
                    graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
                    GroupElement2 maskGroup = this.CloneWithMask(group, opacityMask);
                    renderer.Render(maskGroup, graphics, null);
                }
                using (Bitmap masked = ApplyAlphaMask(content, mask))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        masked.Save(memoryStream, ImageFormat.Png);
                        result = new ImageElement5(bounds.Location, bounds.Size, memoryStream.ToArray());
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// The copy shares the group's transform, clip and action objects. Only its children are
    /// rebuilt, with every fill and stroke replaced by opacityMask.
    /// </summary>
    private GroupElement2 CloneWithMask(GroupElement2 group, BrushBase3 opacityMask)
    {
        GroupElement2 copy = new GroupElement2();
        copy.SetTransform(group.GetTransform());
        copy.SetClip(group.GetClip());
        copy.SetAction(group.GetAction());
        this.CopyWithMask(copy, group, opacityMask);
        return copy;
    }
    /// <summary>
    /// Copies children recursively. Texts and paths are cloned with their paints replaced only
    /// where a paint exists. Nested groups are rebuilt with their transform, clip and action.
    /// Children of any other kind, such as images or annotations, are left out of the copy.
    /// </summary>
    private void CopyWithMask(GroupElement2 target, GroupElement2 source, BrushBase3 opacityMask)
    {
        for (int i = 0; i < source.Count(); i++)
        {
            TextElement text = source[i] as TextElement;
            if (text != null)
            {
                TextElement textCopy = text.Clone();
                if (textCopy.GetFill() != null)
                {
                    textCopy.SetFill(opacityMask);
                }
                target.Add(textCopy);
                continue;
            }
            PathElement path = source[i] as PathElement;
            if (path != null)
            {
                PathElement pathCopy = path.Clone();
                pathCopy.SetAction(path.GetAction());
                if (pathCopy.GetFillBrush() != null)
                {
                    pathCopy.SetFillBrush(opacityMask);
                }
                if (pathCopy.GetPen() != null)
                {
                    pathCopy.GetPen().SetSource(opacityMask);
                }
                target.Add(pathCopy);
            }
            else
            {
                GroupElement2 group = source[i] as GroupElement2;
                if (group != null)
                {
                    GroupElement2 groupCopy = new GroupElement2();
                    groupCopy.SetTransform(group.GetTransform());
                    groupCopy.SetClip(group.GetClip());
                    groupCopy.SetAction(group.GetAction());
                    target.Add(groupCopy);
                    this.CopyWithMask(groupCopy, group, opacityMask);
                }
            }
        }
    }
    /// <summary>
    /// Returns two nulls for missing or empty geometry. Otherwise it builds through a new
    /// geometry-only instance, so the figure-tracking fields of this renderer are not touched.
    /// </summary>
    private PathElement[] BuildGeometry(ClipElement geometry, bool clipOnly, bool hasDashes)
    {
        if (geometry == null || geometry.GetChildCount() == 0)
        {
            return new PathElement[2];
        }
        return new PageRenderer6(clipOnly, hasDashes).BuildClipShapes(geometry);
    }
    /// <summary>
    /// The fill path is created on first use with the fill mode recorded by BeginGeometry. Every
    /// figure then adds its own subpath and resets the current fill point.
    /// </summary>
    private PathBuilder7 StartFillFigure(PointF startPoint)
    {
        if (this.fillPath == null)
        {
            this.fillPath = new PathElement();
            this.fillPath.SetFillMode(this.fillMode);
        }
        PathBuilder7 builder = new PathBuilder7();
        this.fillPath.Add(builder);
        this.fillPoint = startPoint;
        return builder;
    }
    /// <summary>
    /// The stroke path is created on first use. Each stroked run of segments gets its own subpath
    /// starting at the given point.
    /// </summary>
    private PathBuilder7 StartStrokeFigure(PointF startPoint)
    {
        if (this.strokePath == null)
        {
            this.strokePath = new PathElement();
        }
        PathBuilder7 builder = new PathBuilder7();
        this.strokePath.Add(builder);
        this.strokePoint = startPoint;
        return builder;
    }
    /// <summary>
    /// Removes only consecutive repeats in place. The list must not be empty, because the first
    /// element is read unconditionally; the callers always add at least one point.
    /// </summary>
    private static void RemoveDuplicatePoints(List<PointF> points)
    {
        PointF previous = points[0];
        int index = 1;
        while (index < points.Count)
        {
            if (previous == points[index])
            {
                points.RemoveAt(index);
            }
            else
            {
                previous = points[index];
                index++;
            }
        }
    }
    /// <summary>
    /// Treats a cubic as a point when all four points coincide after rounding to two decimals. For
    /// example, 1.001 and 1.004 both round to 1.00. In that case a straight line from p0 to p3 is
    /// added instead and false is returned, so the caller skips the Bézier.
    /// </summary>
    private static bool IsCurve(PointF p0, PointF p1, PointF p2, PointF p3, PathBuilder7 builder)
    {
        if (Math.Round((double)p0.X, 2) == Math.Round((double)p1.X, 2) && Math.Round((double)p0.Y, 2) == Math.Round((double)p1.Y, 2) && Math.Round((double)p1.X, 2) == Math.Round((double)p2.X, 2) && Math.Round((double)p1.Y, 2) == Math.Round((double)p2.Y, 2) && Math.Round((double)p2.X, 2) == Math.Round((double)p3.X, 2) && Math.Round((double)p2.Y, 2) == Math.Round((double)p3.Y, 2))
        {
            builder.AddLine(p0, p3);
            return false;
        }
        return true;
    }
    /// <summary>
    /// One third of the way from the quadratic control to the end point, which is how a quadratic
    /// curve is raised to an equivalent cubic: (end + 2 * control) / 3.
    /// </summary>
    private static float ControlPoint(float endValue, float controlValue)
    {
        return (endValue + 2f * controlValue) / 3f;
    }
    /// <summary>
    /// A segmentCount of -1 means start and end coincide, and a zero-length element is added. A
    /// count of 0 means a radius is too small, and a straight element from start to end is added.
    /// Otherwise the points come in triples; the first curve starts at start and each later one at
    /// the previous triple's end point.
    /// </summary>
    private static void AddArc(PointF start, PointF end, SizeF size, float rotationAngle, bool largeArc, bool clockwise, PathBuilder7 builder)
    {
        int segmentCount;
        List<PointF> list = ArcToBeziers(start.X, start.Y, size.Width, size.Height, rotationAngle, largeArc, clockwise, end.X, end.Y, out segmentCount);
        if (segmentCount == -1)
        {
            builder.Add(new BitmapElement(start, start));
            return;
        }
        if (segmentCount == 0)
        {
            builder.Add(new BitmapElement(start, end));
            return;
        }
        for (int i = 0; i < list.Count; i += 3)
        {
            QuadShape curve = new QuadShape((i == 0) ? start : list[i - 1], list[i], list[i + 1], list[i + 2]);
            builder.Add(curve);
        }
    }
    /// <summary>
    /// Converts an endpoint-form elliptical arc into cubic Béziers. The half chord is rotated into
    /// the ellipse's frame and divided by the radii. The centre is found in that unit-circle space,
    /// and the matrix maps the unit circle back to the ellipse. For example, (0,0) to (10,0) with
    /// radii 5 gives the centre at the midpoint and two 90-degree segments.
    /// </summary>
    private static List<PointF> ArcToBeziers(float startX, float startY, float radiusX, float radiusY, float angle, bool largeArc, bool sweep, float endX, float endY, out int segmentCount)
    {
        bool scaled = false;
        float halfDx = (endX - startX) / 2f;
        float halfDy = (endY - startY) / 2f;
        float lengthSquared = halfDx * halfDx + halfDy * halfDy;
        segmentCount = -1;
        // A chord shorter than about 1e-6 means start equals end, and segmentCount stays -1.
        if (lengthSquared < 1E-12f)
        {
            return null;
        }
        if (!CheckRadius(lengthSquared, 1E-12f, ref radiusX) || !CheckRadius(lengthSquared, 1E-12f, ref radiusY))
        {
            segmentCount = 0;
            return null;
        }
        if (radiusX == 0f || radiusY == 0f)
        {
            segmentCount = 0;
            return null;
        }
        angle = -angle * 0.017453292f;
        float cos = (float)Math.Cos((double)angle);
        float sin = (float)Math.Sin((double)angle);
        float rotatedX = halfDx * cos - halfDy * sin;
        float rotatedY = halfDx * sin + halfDy * cos;
        halfDx = rotatedX;
        halfDx /= radiusX;
        halfDy = rotatedY / radiusY;
        lengthSquared = halfDx * halfDx + halfDy * halfDy;
        float centerX;
        float centerY;
        // When the normalized half chord lies outside the unit circle, the radii cannot reach both
        // endpoints. They are scaled up by its length until the arc just fits, and the centre
        // falls on the chord midpoint.
        if (lengthSquared > 1f)
        {
            float scale = (float)Math.Sqrt((double)lengthSquared);
            radiusX *= scale;
            radiusY *= scale;
            centerX = (centerY = 0f);
            scaled = true;
            halfDx /= scale;
            halfDy /= scale;
        }
        else
        {
            // The centre is moved perpendicular to the chord by sqrt((1 - l) / l). It goes to one
            // side when largeArc differs from sweep and to the other side when they match.
            float factor = (float)Math.Sqrt((double)((1f - lengthSquared) / lengthSquared));
            if (largeArc != sweep)
            {
                centerX = -factor * halfDy;
                centerY = factor * halfDx;
            }
            else
            {
                centerX = factor * halfDy;
                centerY = -factor * halfDx;
            }
        }
        PointF current = new PointF(-halfDx - centerX, -halfDy - centerY);
        PointF end = new PointF(halfDx - centerX, halfDy - centerY);
        // The linear part scales the unit circle by the radii and rotates it; the translation is
        // the chord midpoint. When the radii were not scaled, the centre offset is mapped through
        // the linear part and appended.
        TransformMatrix2 matrix = new TransformMatrix2(cos * radiusX, -sin * radiusX, sin * radiusY, cos * radiusY, (endX + startX) / 2f, (endY + startY) / 2f);
        if (!scaled)
        {
            matrix.Translate(matrix.GetM11() * centerX + matrix.GetM21() * centerY, matrix.GetM12() * centerX + matrix.GetM22() * centerY, MatrixOrder.Append);
        }
        float stepCos;
        float stepSin;
        GetArcStep(current, end, largeArc, sweep, out stepCos, out stepSin, out segmentCount);
        // The handle length makes each Bézier follow a unit-circle arc of the step angle. It is
        // negated for counter-clockwise sweeps so the control points point along the direction of
        // travel.
        float handle = GetBezierFactor(stepCos, 1f);
        if (!sweep)
        {
            handle = -handle;
        }
        float handleX = -handle * current.Y;
        float handleY = handle * current.X;
        List<PointF> list = new List<PointF>();
        for (int i = 1; i < segmentCount; i++)
        {
            PointF next = new PointF(current.X * stepCos - current.Y * stepSin, current.X * stepSin + current.Y * stepCos);
            float nextHandleX = -handle * next.Y;
            float nextHandleY = handle * next.X;
            list.Add(matrix.TransformPoint(new PointF(current.X + handleX, current.Y + handleY)));
            list.Add(matrix.TransformPoint(new PointF(next.X - nextHandleX, next.Y - nextHandleY)));
            list.Add(matrix.TransformPoint(next));
            current = next;
            handleX = nextHandleX;
            handleY = nextHandleY;
        }
        float endHandleX = -handle * end.Y;
        float endHandleY = handle * end.X;
        list.Add(matrix.TransformPoint(new PointF(current.X + handleX, current.Y + handleY)));
        list.Add(matrix.TransformPoint(new PointF(end.X - endHandleX, end.Y - endHandleY)));
        // The last point is the exact requested endpoint rather than a transformed one, so
        // rounding error cannot leave a gap before the next segment.
        list.Add(new PointF(endX, endY));
        return list;
    }
    /// <summary>
    /// A radius is usable when its square exceeds the squared half chord times eps. A negative
    /// usable radius is set to 0, and the caller's zero check then turns it into a straight line.
    /// </summary>
    private static bool CheckRadius(float lengthSquared, float eps, ref float radius)
    {
        bool valid = radius * radius > lengthSquared * eps;
        if (valid)
        {
            if (radius < 0f)
            {
                radius = 0f;
            }
        }
        return valid;
    }
    /// <summary>
    /// The dot and cross products of the unit start and end vectors give the cosine and sine of the
    /// angle between them. A small arc up to 90 degrees uses one segment and keeps those values.
    /// Otherwise it uses 2 segments, or 3 or 4 for large arcs. The angle is wrapped to match the
    /// sweep direction and divided evenly between the segments.
    /// </summary>
    private static void GetArcStep(PointF u, PointF v, bool largeArc, bool sweep, out float stepCos, out float stepSin, out int segmentCount)
    {
        stepCos = u.X * v.X + u.Y * v.Y;
        stepSin = u.X * v.Y - u.Y * v.X;
        if (stepCos >= 0f)
        {
            if (largeArc)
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
            segmentCount = (largeArc ? 3 : 2);
        }
        float angle = (float)Math.Atan2((double)stepSin, (double)stepCos);
        if (sweep)
        {
            if (angle < 0f)
            {
                angle += 6.2831855f;
            }
        }
        else if (angle > 0f)
        {
            angle -= 6.2831855f;
        }
        angle /= (float)segmentCount;
        stepCos = (float)Math.Cos((double)angle);
        stepSin = (float)Math.Sin((double)angle);
    }
    /// <summary>
    /// Returns the Bézier handle length for an arc whose cosine is given, equal to 4/3 * tan(angle
    /// / 4). For 90 degrees, halfCos and halfSin are both about 0.7071 and the result is about
    /// 0.5523. It returns 0 for degenerate angles or handles that are negligibly small.
    /// </summary>
    private static float GetBezierFactor(float cosine, float radius)
    {
        float radiusSquared = radius * radius;
        float factor = 0f;
        float halfCos = (radiusSquared + cosine) / 2f;
        if (halfCos < 0f)
        {
            return factor;
        }
        float halfSin = radiusSquared - halfCos;
        if (halfSin <= 0f)
        {
            return factor;
        }
        halfSin = (float)Math.Sqrt((double)halfSin);
        halfCos = (float)Math.Sqrt((double)halfCos);
        factor = 4f * (radius - halfCos) / 3f;
        if (factor <= halfSin * 1E-06f)
        {
            factor = 0f;
        }
        else
        {
            factor = 4f * (radius - halfCos) / halfSin / 3f;
        }
        return factor;
    }
    /// <summary>
    /// Uses the element's own target, or else the innermost inherited container target. A named
    /// target links by its text. A destination maps to the output page number and returns null when
    /// that page was filtered out. An anchor link returns the page index where the anchor was first
    /// registered.
    /// </summary>
    private ActionReader CreateLinkAction(Element4 element, BindingFactory linkTarget)
    {
        BindingFactory target = (linkTarget == null && this.linkTargets.Count > 0) ? this.linkTargets.Peek() : linkTarget;
        if (target == null)
        {
            return null;
        }
        NameProvider3 named = target as NameProvider3;
        if (named != null)
        {
            return new ActionReader(this.GetUntransformedBounds(element), named.GetText());
        }
        DestinationAnnotation destination = target as DestinationAnnotation;
        if (destination != null)
        {
            int outputPage;
            if (!this.outputPageNumbers.TryGetValue(destination.GetPageNumber(), out outputPage))
            {
                return null;
            }
            // When the selected option is on, the action uses a fixed 10 x 10 rectangle and the
            // 1-based output page. Otherwise it uses the element's untransformed bounds and the
            // zero-based output page.
            return new ActionReader(this.options.GetSelected() ? new RectangleF(0f, 0f, 10f, 10f) : this.GetUntransformedBounds(element), this.options.GetSelected() ? outputPage : outputPage - 1);
        }
        else
        {
            ItemNode2 link = target as ItemNode2;
            if (link == null || !this.HasAnchor(link))
            {
                return null;
            }
            Dictionary<string, int> dictionary;
            if (!this.anchorPageIndices.TryGetValue(this.GetContext().GetCurrentScope().Value, out dictionary))
            {
                return null;
            }
            string text = (link.GetAnchor() != null) ? link.GetAnchor().Id : this.ResolveId(link.GetName());
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return new ActionReader(this.GetUntransformedBounds(element), dictionary[text]);
        }
    }
    /// <summary>
    /// A link with an anchor object counts only when that exact anchor was registered during the
    /// pre-pass. A link by name counts when its name resolves to an ID in the current scope.
    /// </summary>
    private bool HasAnchor(ItemNode2 link)
    {
        if (link.GetAnchor() != null)
        {
            return this.headItems.ContainsKey(ItemKind4.Anchor) && this.headItems[ItemKind4.Anchor].Contains(link.GetAnchor());
        }
        return this.ResolveId(link.GetName()) != null;
    }
    /// <summary>
    /// Adds, at the origin of the current group, every annotation whose destination page number
    /// equals the running surface index.
    /// </summary>
    private void AddPageLinks()
    {
        List<Annotation7> list;
        if (!this.pageLinks.TryGetValue(this.surfaceIndex, out list))
        {
            return;
        }
        foreach (Annotation7 annotation in list)
        {
            this.AddToCurrentGroup(new BlendMode3(PointF.Empty, annotation.GetAnnotation(), annotation.GetAppearance()));
        }
    }
    /// <summary>
    /// Adds each annotation registered for this element's ID at the element's untransformed
    /// top-left corner. It matches the resolved ID, falling back to the raw ID. BeginVisual calls
    /// this before pushing the group, so the annotations land in the parent.
    /// </summary>
    private void AddNamedLinks(Element4 element, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        List<Annotation7> list;
        if (!this.namedLinks.TryGetValue(this.ResolveId(id) ?? id, out list))
        {
            return;
        }
        foreach (Annotation7 annotation in list)
        {
            RectangleF bounds = this.GetUntransformedBounds(element);
            this.AddToCurrentGroup(new BlendMode3(bounds.Location, annotation.GetAnnotation(), annotation.GetAppearance()));
        }
    }
    /// <summary>
    /// Measures the element without its own transform by clearing it for the calculation. The
    /// finally block restores the transform even if the calculation throws.
    /// </summary>
    private RectangleF GetUntransformedBounds(Element4 element)
    {
        TransformedElement transformed = element as TransformedElement;
        if (transformed == null)
        {
            return this.boundsCalculator.Calculate(element);
        }
        TransformMatrix2 transform = transformed.GetTransform();
        RectangleF result;
        try
        {
            transformed.SetTransform(null);
            result = this.boundsCalculator.Calculate(element);
        }
        finally
        {
            transformed.SetTransform(transform);
        }
        return result;
    }
}
