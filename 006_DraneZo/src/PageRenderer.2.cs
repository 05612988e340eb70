/// <summary>
/// Draws visited document elements into a graphics sink that writes into a resource pack, and in
/// Reset drains a page queue into an output stream. Reset dequeues pages, visits each one and
/// reports it to the frame sink. It then flushes the sink, writes the resources out and completes
/// the frame sink. Groups, marked content and scaled nodes use three stacks, which the begin and
/// end callbacks must keep balanced: paths deferred to the end of a group, elements whose canvas
/// group is still open, and cumulative scale factors. A counter guarded by a lock limits how many
/// Reset runs can proceed at once.
/// </summary>
internal sealed class PageRenderer : ElementVisitor, IRepository2<ResizableBox>, IBoundedCounter<ResizableBox>, System.IDisposable {
    private readonly ContentRenderer contentRenderer = new ContentRenderer();

    private readonly ResourcePack resources;

    private readonly GraphicsSink graphics;

    /// <summary>
    /// Holds the element recorded after marked content closed. Its canvas group is popped when that
    /// same element finishes drawing.
    /// </summary>
    private readonly System.Collections.Generic.Stack<Element4> openElements = new System.Collections.Generic.Stack<Element4>();

    private string title;

    private IconRenderer iconRenderer;

    /// <summary>
    /// Holds one list per open group. Paths collected under marked nodes are replayed when that
    /// group ends.
    /// </summary>
    private System.Collections.Generic.Stack<System.Collections.Generic.IList<PathElement>> deferredPaths = new System.Collections.Generic.Stack<System.Collections.Generic.IList<PathElement>>();

    private bool emitFrames;

    /// <summary>
    /// Set when marked content closes, so the next element that begins drawing is recorded in
    /// openElements.
    /// </summary>
    private bool elementPending;

    private readonly System.IO.Stream output;

    /// <summary>
    /// Counts Reset runs in progress. TryAcquire increments it and Reset's finally block decrements
    /// it.
    /// </summary>
    private volatile int activeCount;

    private object syncRoot = new object();

    private IndexedPageQueue<ResizableBox> store;

    /// <summary>
    /// Holds cumulative scale factors of nested scaled nodes. The top value is passed to every path
    /// drawn.
    /// </summary>
    private readonly System.Collections.Generic.Stack<float> factors = new System.Collections.Generic.Stack<float>();

    private IFrameSink<ResizableBox> cache;

    /// <summary>
    /// An instance built by this constructor has no output stream, so Reset throws for it.
    /// </summary>
    public PageRenderer(DocumentInfo3 info, LayoutState5 state, bool flag = false) {
        this.resources = new ResourcePack();
        this.graphics = new GraphicsSink(this.resources, flag);
        this.graphics.SetDocumentInfo(info);
        this.graphics.SetLayoutState(state);
        this.iconRenderer = new IconRenderer(state);
    }

    public PageRenderer(System.IO.Stream output, DocumentInfo3 info, LayoutState5 state, bool emitFrames, bool flag = false) : this(info, state, flag) {
        this.output = output;
        this.emitFrames = emitFrames;
    }

    public IndexedPageQueue<ResizableBox> GetStore() {
        return this.store;
    }

    public void SetStore(IndexedPageQueue<ResizableBox> value) {
        this.store = value;
    }

    public IFrameSink<ResizableBox> GetCache() {
        return this.cache;
    }

    public void SetCache(IFrameSink<ResizableBox> value) {
        this.cache = value;
    }

    /// <summary>
    /// The value is fixed at 1, and SetCount ignores what it is given.
    /// </summary>
    public int GetCount() {
        return 1;
    }

    public void SetCount(int value) {
    }

    /// <summary>
    /// Output, store and cache must all be set, or Reset throws before acquiring.
    /// </summary>
    public void Reset() {
        if (this.output == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844391788));
        }

        if (this.store == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221309));
        }

        if (this.cache == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221277));
        }

        // When the acquire fails, Reset returns before the try block, so the counter is not
        // decremented for a run that never started.
        if (!this.TryAcquire()) {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            // The loop ends on a key of -1 or a null page, on cancellation before a page is
            // visited, or when the cache is full after a page is visited.
            while (true) {
                System.Collections.Generic.KeyValuePair<int, ResizableBox> entry = this.store.Dequeue();
                if (entry.Key == -1 || entry.Value == null) {
                    break;
                }

                if (this.cache.IsCancelled()) {
                    break;
                }

                entry.Value.Accept(this);
                if (this.emitFrames) {
                    this.cache.Add(new IntPair(entry.Key), entry.Value, StringTable5.Lookup(-844391758) + entry.Key + StringTable5.Lookup(-844391608), this);
                } else {
                    TraceLog.Write(StringTable5.Lookup(-844391758) + entry.Key + StringTable5.Lookup(-844391673), this);
                }

                if (this.cache.IsFull()) {
                    break;
                }
            }
        } catch (System.Exception ex) {
            this.cache.OnError(ex);
        } finally {
            this.graphics.Flush();
            this.resources.WriteTo(this.output);
            this.cache.Complete();
            lock (this.syncRoot) {
                this.activeCount--;
            }

            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }

    /// <summary>
    /// The check made without the lock returns early. The check under the lock decides. Acquiring
    /// fails only when the count already exceeds GetCount(), which is 1, so it succeeds with 0 or 1
    /// runs active. An interrupt while taking the lock retries the loop.
    /// </summary>
    private bool TryAcquire() {
        if (this.activeCount > this.GetCount()) {
            return false;
        }

        while (true) {
            try {
                lock (this.syncRoot) {
                    if (this.activeCount > this.GetCount()) {
                        return false;
                    }

                    this.activeCount++;
                    return true;
                }
            } catch (System.Threading.ThreadInterruptedException) {
            }
        }
    }

    public void EnqueueOperation(Element4 element) {
        element.Accept(this);
    }

    public void FlushRenderer() {
        this.graphics.Flush();
    }

    /// <summary>
    /// Each page starts a new page in the graphics sink, sized from the page.
    /// </summary>
    public override void HandlePoint(ResizableBox page) {
        this.graphics.BeginPage(page.GetWidth(), page.GetHeight());
        this.graphics.SetPageSize(page.GetSize());
    }

    public override void EndPoint(ResizableBox page) {
        this.graphics.EndPage();
    }

    /// <summary>
    /// An empty group with non-empty clip bounds gets a transparent, zero-width closed rectangle
    /// drawn along those bounds. Three edges are added, and closing the figure gives the fourth.
    /// The deferred list is pushed after this drawing.
    /// </summary>
    public override void BeginGroup(GroupElement2 group) {
        this.BeginPending(group);
        this.graphics.GetCanvas().PushGroup(group);
        if (group.GetChildCount() == 0) {
            if (group.GetClip() != null) {
                if (!group.GetClip().GetBounds().IsEmpty) {
                    PathElement outline = new PathElement(new PenSettings(ColorValue6.FromArgb(0, 0, 0, 0), 0f));
                    PathBuilder7 figure = new PathBuilder7();
                    figure.SetClosed(true);
                    outline.Add(figure);
                    System.Drawing.RectangleF bounds = group.GetClip().GetBounds();
                    figure.Add(new BitmapElement(new System.Drawing.PointF(bounds.X, bounds.Y), new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y)));
                    figure.Add(new BitmapElement(new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y), new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height)));
                    figure.Add(new BitmapElement(new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height)));
                    this.RenderGroup(outline);
                    this.FinishGroup(outline);
                }
            }
        }

        this.deferredPaths.Push(new System.Collections.Generic.List<PathElement>());
    }

    /// <summary>
    /// Deferred paths are drawn while the group is still open on the canvas, before the group is
    /// popped.
    /// </summary>
    public override void EndGroup(GroupElement2 group) {
        foreach (PathElement path in this.deferredPaths.Peek()) {
            path.Accept(this);
        }

        this.deferredPaths.Pop();
        this.graphics.GetCanvas().PopGroup();
        this.EndPending(group);
    }

    public override void DrawText(TextElement text) {
        // An odd mode moves the text position past the text's own advance. Each character's width
        // comes from the width table, or from the font when the table gives -1. For example, "ab"
        // at x 10 with widths 5 and 6 ends at x 21.
        if (text.GetMode() % 2 == 1) {
            MeshChannelMap widths = null;
            if (text.GetWidths() != null) {
                widths = new MeshChannelMap(text.GetWidths(), text.GetText().Length, null);
            }

            float x = text.GetPosition().X;
            for (int i = 0; i < text.GetText().Length; i++) {
                float width = widths != null ? widths.GetWeight(i) : -1f;
                if (width.Equals(-1f)) {
                    width = text.GetFont().MeasureChar(text.GetText()[i]);
                }

                x += width;
            }

            text.SetPosition(new System.Drawing.PointF(x, text.GetPosition().Y));
        }

        // The fast path draws the text directly when the brush and pen are absent or solid and
        // there are no effects.
        if (text.GetBrush() == null || text.GetBrush().GetKind() == BrushKind.Solid) {
            if (text.GetPen() == null || text.GetPen().GetSource() == null || text.GetPen().GetSource().GetKind() == BrushKind.Solid) {
                if (!text.HasEffects()) {
                    this.BeginPending(text);
                    this.graphics.GetCanvas().DrawText(text, !this.graphics.GetLayoutState().GetIsVisible(), false);
                    this.EndPending(text);
                    return;
                }
            }
        }

        PenSettings savedPen = text.GetPen();
        float savedWidth = savedPen != null ? savedPen.GetWidth() : 0f;
        try {
            // Bold is simulated by widening the stroke. With no pen, a pen is made from the brush
            // with width 0.4 + 0.01 × size, so size 12 gives 0.52. An existing pen grows by 0.01 ×
            // size.
            if ((text.GetFont().GetStyle() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) {
                if (text.GetPen() != null || text.GetBrush() != null) {
                    if (text.GetPen() == null && text.GetBrush() != null) {
                        text.SetPen(text.GetBrush() != null ? new PenSettings(text.GetBrush(), 0.4f + 0.01f * text.GetFont().GetSize()) : null);
                    } else if (text.GetPen() != null) {
                        PenSettings pen = text.GetPen();
                        pen.SetWidth(pen.GetWidth() + 0.01f * text.GetFont().GetSize());
                    }
                }
            }

            // The path gets a clone of the text's clip. The text's transform is appended to any
            // transform the path already has.
            PathElement path = text.ToPath(true);
            path.SetClipPath(text.GetClipPath() == null ? null : text.GetClipPath().Clone());
            if (text.GetTransform() != null && !text.GetTransform().IsIdentity()) {
                TransformMatrix2 matrix = path.GetTransform() ?? new TransformMatrix2();
                path.SetTransform(matrix);
                matrix.Multiply(text.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            path.Accept(this);
            if (string.IsNullOrEmpty(text.GetText())) {
                this.EndPending(text);
                return;
            }
        } finally {
            text.SetPen(savedPen);
            if (savedPen != null) {
                savedPen.SetWidth(savedWidth);
            }
        }

        // After the path is drawn, a transparent copy of the text with the same font, position,
        // mode, clip, spacing, scale, rise and transform is drawn too.
        TextElement invisible = new TextElement(text.GetFont(), new ContextBinding(ColorValue6.Transparent), null, text.GetPosition(), text.GetText(), text.GetFormat(), text.GetSpacing());
        invisible.SetMode(text.GetMode());
        invisible.SetClipPath(text.GetClipPath() == null ? null : text.GetClipPath().Clone());
        invisible.SetWordSpacing(text.GetWordSpacing());
        invisible.SetScale(text.GetScale());
        invisible.SetRise(text.GetRise());
        invisible.SetTransform(text.GetTransform() == null ? null : text.GetTransform().Clone());
        this.BeginPending(text);
        this.graphics.GetCanvas().DrawText(invisible, false, true);
        this.EndPending(text);
    }

    /// <summary>
    /// Paths drawn outside any scaled node get a null factor.
    /// </summary>
    public override void RenderGroup(PathElement path) {
        this.BeginPending(path);
        DrawingCanvas canvas = this.graphics.GetCanvas();
        float? factor;
        if (this.factors.Count == 0) {
            factor = null;
        } else {
            factor = this.factors.Peek();
        }

        canvas.DrawPath(path, factor);
    }

    public override void FinishGroup(PathElement path) {
        this.graphics.GetCanvas().EndPath();
        this.EndPending(path);
    }

    /// <summary>
    /// Only the first element to begin drawing after marked content closes is recorded, and the
    /// flag is cleared at once.
    /// </summary>
    private void BeginPending(Element4 element) {
        if (this.elementPending) {
            this.openElements.Push(element);
            this.elementPending = false;
        }
    }

    /// <summary>
    /// A canvas group is popped only when the finishing element is, by reference, the one recorded.
    /// This closes the group that OnElementStart pushed for marked content.
    /// </summary>
    private void EndPending(Element4 element) {
        if (this.openElements.Count > 0 && object.ReferenceEquals(this.openElements.Peek(), element)) {
            this.graphics.GetCanvas().PopGroup();
            this.openElements.Pop();
        }
    }

    public override void ApplyFilter(ImageElement5 image) {
        // Resolving can yield null, and then nothing is drawn.
        image = image.ResolveForRender(this, this.contentRenderer, false, this.graphics.GetLayoutState().GetIsEnabled());
        if (image != null) {
            this.graphics.GetCanvas().DrawImage(image);
        }
    }

    public override void SetTextStyle(AttributeElement attribute) {
        this.graphics.ApplyAttribute(attribute);
    }

    public override void SetBlendMode(BlendMode3 mode) {
        this.graphics.SetBlendMode(mode);
    }

    public override void DrawStroke(AnnotationElement annotation) {
        // This and the four methods below draw nothing when forms are hidden. Otherwise they build
        // an icon element and visit it with this renderer.
        if (!this.graphics.GetLayoutState().GetInnerState().ShowsForms()) {
            return;
        }

        this.iconRenderer.BuildAnnotationIcon(annotation).Accept(this);
    }

    public override void DrawCheckbox(CheckboxState checkbox) {
        if (!this.graphics.GetLayoutState().GetInnerState().ShowsForms()) {
            return;
        }

        this.iconRenderer.BuildCheckIcon(checkbox).Accept(this);
    }

    public override void DrawCurve(LabelShape shape) {
        if (!this.graphics.GetLayoutState().GetInnerState().ShowsForms()) {
            return;
        }

        this.iconRenderer.BuildComboIcon(shape).Accept(this);
    }

    public override void DrawRadio(VisitableNode2 node) {
        if (!this.graphics.GetLayoutState().GetInnerState().ShowsForms()) {
            return;
        }

        this.iconRenderer.BuildRadioIcon(node).Accept(this);
    }

    public override void DrawPolygon(TextElement3 element) {
        if (!this.graphics.GetLayoutState().GetInnerState().ShowsForms()) {
            return;
        }

        this.iconRenderer.BuildPanelIcon(element).Accept(this);
    }

    [ElementTag(true)]
    public override bool OnElementStart(AncestorNode node) {
        // The group pushed here stays open after OnElementEnd. It is popped when the next element
        // that begins drawing finishes.
        if (node.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)) && node.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower() == StringTable5.Lookup(-844711913)) {
            this.graphics.GetCanvas().PushGroup(new GroupElement2());
            this.graphics.GetCanvas().BeginMarkedContent(node);
        }

        // The node's path children are queued on the innermost group's list, and false is
        // returned. Peek throws if no group is open, because the stack starts empty.
        if (node.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)) && node.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower() == StringTable5.Lookup(-844714341)) {
            for (int i = 0; i < node.GetChildCount(); i++) {
                if (node[i] is PathElement) {
                    this.deferredPaths.Peek().Add((PathElement)node[i]);
                }
            }

            return false;
        }

        // Factors multiply cumulatively. An outer 2 and an inner 0.5 leave 2 and then 1 on the
        // stack. A factor of exactly 1 pushes nothing.
        if (node.GetAlignment() == Alignment3.Scaled) {
            float? factor = node.GetFactor();
            if (factor.HasValue && factor.Value != 1f) {
                if (this.factors.Count == 0) {
                    this.factors.Push(factor.Value);
                } else {
                    this.factors.Push(this.factors.Peek() * factor.Value);
                }
            }
        }

        return true;
    }

    [ElementTag(true)]
    public override void OnElementEnd(AncestorNode node) {
        if (node.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)) && node.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower() == StringTable5.Lookup(-844711913)) {
            this.graphics.GetCanvas().EndMarkedContent();
            // The flag makes BeginPending record the next element, which ties the still-open group
            // to it.
            this.elementPending = true;
        }

        // The factor is popped under the same condition that pushed it in OnElementStart.
        if (node.GetAlignment() == Alignment3.Scaled) {
            float? factor = node.GetFactor();
            if (factor.HasValue && factor.Value != 1f) {
                this.factors.Pop();
            }
        }
    }

    public ResourcePack GetResources() {
        return this.resources;
    }

    public string GetTitle() {
        return this.title;
    }

    public void SetTitle(string value) {
        this.title = value;
    }

    public System.Collections.Generic.IList<ResourceHandle> GetPageList() {
        return this.graphics.GetPages();
    }

    /// <summary>
    /// The output stream exists only for the second constructor. Disposing the renderer disposes
    /// that stream.
    /// </summary>
    public override void Dispose() {
        if (this.output != null) {
            this.output.Dispose();
        }
    }
}
