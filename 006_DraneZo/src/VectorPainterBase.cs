/*
 * Base for painters that turn page drawing operators into device output through abstract hooks
 * that subclasses implement. It holds a graphics state (IDocumentNode5) and a text state
 * (ITextState), and a stack of pending path segments that MoveTo and AddRectangle fill. The
 * Render* methods drain that stack into one merged path. RenderSegment and RenderSingle transform
 * a clone of it by the graphics-state matrix before passing it to RenderScope or EmitOperation,
 * while PaintSegment hands it to PaintSegmentCore without that transform. SaveState and
 * RestoreState swap in duplicates of both states, and message handlers are added and removed
 * without locks.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Threading;

internal abstract class VectorPainterBase : IPageContext2, IRangeSetter, IDisposable {
    /// <summary>
    /// Operator name checked by RenderImage and RenderImageEvenOdd; when it is a path-paint
    /// operator, those methods return without draining the segments.
    /// </summary>
    private string label;
    private ITextState textState;
    private IDocumentNode5 state;
    private readonly RenderFlags2 resources;
    private int height;
    private int width;
    /// <summary>
    /// True only while RenderAll, RenderAllStroked, RenderFillOnly or RenderStrokeOnly emit their
    /// merged path; a finally block resets it even if rendering throws.
    /// </summary>
    protected bool isRendering;
    private bool isBusy;
    /// <summary>
    /// Multicast delegate changed by SetStart and SetEnd and invoked by RaiseMessage.
    /// </summary>
    private StringHandler messageHandler;
    /// <summary>
    /// Not created by the constructor; it must be assigned through TransformStack before BeginGroup
    /// pushes onto it.
    /// </summary>
    private Stack<IMatrix> transformStack;
    /// <summary>
    /// Open subpaths: MoveTo pushes a new one, CurrentSegment peeks at the latest, and the Render*
    /// methods pop until Pop yields null.
    /// </summary>
    private readonly ObjectStack3 segments = new ObjectStack3();
    /// <summary>
    /// Passed to SetFillRule by RenderPending when its flag is true.
    /// </summary>
    protected int flatness = 3;
    /// <summary>
    /// Ids pushed by BeginGroup; PeekGroupId returns -1 when it is empty.
    /// </summary>
    private Stack<int> groupIds = new Stack<int>();

    public abstract IAttributeStore Device { get; }
    protected abstract void EmitOperation(IFloatSetting operation, IPathBuilder7 path);
    protected abstract void RenderScope(IOperationScope scope, IPathBuilder7 path);
    protected abstract IPathBuilder7 BuildSegment(IFontMetrics3 metrics, SelectionBatch batch);
    public abstract void LineTo(float x, float y);
    public abstract void DrawImage2(IImageSource2 image);
    public abstract void DrawImageStyled(IImageSource2 image, IByteCursor cursor);
    public abstract void FillPath2(ITransaction transaction);
    protected abstract void PaintSegmentCore(IPathBuilder7 path, FillRule5 fillRule);
    public abstract void Dispose();

    /// <summary>
    /// Reads the page size from the device and rejects a zero or negative side. For example, a
    /// width of 0 with a height of 792 throws ArgumentOutOfRangeException before any state is
    /// created.
    /// </summary>
    protected VectorPainterBase(RenderFlags2 resources, IAttributeStore device, IMatrix matrix) {
        IntPoint2 size = (IntPoint2)device.GetAttribute(OptionKey.PageSize);
        int pageWidth = size.X;
        int pageHeight = size.Y;
        if (pageWidth <= 0 || pageHeight <= 0) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581141337), string.Format(StringDecoder2.GetString(1581117545), pageWidth, pageHeight));
        }
        this.resources = resources;
        // Both states must exist before the matrix step below, which reads State.
        this.state = ObjectFactory6.CreateLayer(this.resources);
        this.textState = ObjectFactory6.CreateSurface(this.resources);
        this.SetWidth(pageWidth);
        this.SetHeight(pageHeight);
        // Folds the caller's matrix into the graphics-state matrix, so every later RenderSegment
        // and RenderSingle applies it.
        this.State.GetMatrix().Multiply(matrix);
        this.IsBusy = false;
    }
    public string Label {
        get {
            return this.label;
        }
        set {
            this.label = value;
        }
    }
    public bool IsBusy {
        get {
            return this.isBusy;
        }
        set {
            this.isBusy = value;
        }
    }
    public virtual IImageSource2 CurrentImage {
        get {
            return null;
        }
    }
    public virtual bool IsClipped {
        get {
            return false;
        }
    }
    public int Height {
        get {
            return this.height;
        }
    }
    protected void SetHeight(int a) {
        this.height = a;
    }
    public int Width {
        get {
            return this.width;
        }
    }
    protected void SetWidth(int a) {
        this.width = a;
    }
    /// <summary>
    /// Drops every pending segment without painting; unlike ClearSegments, it cannot be overridden.
    /// </summary>
    public void FlushSegments() {
        this.segments.Clear();
    }
    public ITextState CurrentMatrix {
        get {
            return this.textState;
        }
    }
    public IDocumentNode5 State {
        get {
            return this.state;
        }
    }
    /// <summary>
    /// EndSegment and FlushPendingSegments treat a null from Peek as no pending segment.
    /// </summary>
    public IPathBuilder7 CurrentSegment {
        get {
            return this.segments.Peek();
        }
    }
    public RenderFlags2 Resources {
        get {
            return this.resources;
        }
    }
    /// <summary>
    /// Makes duplicates of the text state and then the graphics state current; RestoreState
    /// reverses this by calling Normalize on each.
    /// </summary>
    public virtual void SaveState() {
        this.CloneMatrix();
        this.state = (IDocumentNode5)this.state.Duplicate();
    }
    /// <summary>
    /// Restores the text state first, then the graphics state. Refresh is skipped while IsClipped
    /// is true, and a null from Normalize leaves the current state in place.
    /// </summary>
    public virtual void RestoreState() {
        this.RefreshMatrix();
        if (!this.IsClipped) {
            this.state.Refresh();
        }
        IDocumentNode5 restored = (IDocumentNode5)this.state.Normalize();
        if (restored != null) {
            this.state = restored;
        }
    }
    public void CloneMatrix() {
        this.textState = (ITextState)this.CurrentMatrix.Duplicate();
    }
    public void RefreshMatrix() {
        ICloneableHandle restored = this.CurrentMatrix.Normalize();
        if (restored != null) {
            this.textState = (ITextState)restored;
        }
    }
    /// <summary>
    /// Closes the latest figure; does nothing when no segment is pending.
    /// </summary>
    public void EndSegment() {
        IPathBuilder7 current = this.segments.Peek();
        if (current != null) {
            current.CloseFigure();
        }
    }
    /// <summary>
    /// Closes only the latest figure, then renders each popped segment separately through
    /// RenderSingle. Each segment gets its own operation, whereas RenderAll merges them first.
    /// Returns early when nothing is pending.
    /// </summary>
    public void FlushPendingSegments() {
        IPathBuilder7 current = this.segments.Peek();
        if (current == null) {
            return;
        }
        current.CloseFigure();
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            this.RenderSingle(segment);
        }
    }
    /// <summary>
    /// Closes the latest figure and merges clones of all pending segments into one new path, in the
    /// order Pop returns them, leaving the stack empty. The merged path is then emitted twice:
    /// through RenderSegment with the winding rule and through RenderSingle.
    /// </summary>
    public void RenderAll() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        this.segments.Peek().CloseFigure();
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        try {
            this.isRendering = true;
            this.RenderSegment(path, FillRule5.Winding);
            this.RenderSingle(path);
        } finally {
            this.isRendering = false;
        }
    }
    /// <summary>
    /// Same as RenderAll, except that RenderSegment receives the alternate rule.
    /// </summary>
    public void RenderAllStroked() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        this.segments.Peek().CloseFigure();
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        try {
            this.isRendering = true;
            this.RenderSegment(path, FillRule5.Alternate);
            this.RenderSingle(path);
        } finally {
            this.isRendering = false;
        }
    }
    public virtual void ClearSegments() {
        this.segments.Clear();
    }
    /// <summary>
    /// Like RenderAll, but the latest figure is not closed before merging.
    /// </summary>
    public void RenderFillOnly() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        try {
            this.isRendering = true;
            this.RenderSegment(path, FillRule5.Winding);
            this.RenderSingle(path);
        } finally {
            this.isRendering = false;
        }
    }
    /// <summary>
    /// Like RenderAllStroked, but the latest figure is not closed before merging.
    /// </summary>
    public void RenderStrokeOnly() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        try {
            this.isRendering = true;
            this.RenderSegment(path, FillRule5.Alternate);
            this.RenderSingle(path);
        } finally {
            this.isRendering = false;
        }
    }
    /// <summary>
    /// Merges the pending segments and sends them only through RenderSegment with the winding rule,
    /// without RenderSingle and without setting isRendering. When flag is true, the path first gets
    /// SetFillRule with flatness, which is 3 unless a subclass changes it.
    /// </summary>
    public void RenderPending(bool flag) {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        this.segments.ItemCount();
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        if (flag) {
            path.SetFillRule(this.flatness);
        }
        this.RenderSegment(path, FillRule5.Winding);
    }
    /// <summary>
    /// Merges the pending segments and sends them only through RenderSingle.
    /// </summary>
    public void RenderRemaining() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        this.RenderSingle(path);
    }
    /// <summary>
    /// Requires a color space in the graphics state, otherwise it throws InvalidOperationException.
    /// It builds an operation from the color space and padding and transforms a clone, so the
    /// caller's path keeps its coordinates. A null clone emits nothing.
    /// </summary>
    public void RenderSingle(IPathBuilder7 path) {
        if (this.State.GetColorSpace() == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1581117478));
        }
        IFloatSetting operation = ObjectFactory6.CreateTransform(this.State.GetColorSpace(), this.State.GetPadding(), this.Resources, this);
        IPathBuilder7 copy = path.Clone();
        if (copy != null) {
            IMatrix matrix = this.State.GetMatrix();
            copy.Transform(matrix);
            this.EmitOperation(operation, copy);
        }
    }
    /// <summary>
    /// Merges the pending segments and sends them only through RenderSegment with the alternate
    /// rule.
    /// </summary>
    public void RenderPendingEvenOdd() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        this.RenderSegment(path, FillRule5.Alternate);
    }
    /// <summary>
    /// Returns before popping when Label is a path-paint operator, so the segments stay pending for
    /// that operator. Otherwise it merges them and passes them to PaintSegment with the winding
    /// rule, without the state-matrix transform that RenderSegment and RenderSingle apply.
    /// </summary>
    public void RenderImage() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        if (this.Label != null && DraneZo.Vector.GraphicsAbsorber.IsPathPaintOperator(this.Label)) {
            return;
        }
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        this.PaintSegment(path, FillRule5.Winding);
    }
    /// <summary>
    /// Same as RenderImage, with the alternate rule.
    /// </summary>
    public void RenderImageEvenOdd() {
        IPathBuilder7 path = ObjectFactory6.CreateBorder(this.resources);
        if (this.Label != null && DraneZo.Vector.GraphicsAbsorber.IsPathPaintOperator(this.Label)) {
            return;
        }
        for (IPathBuilder7 segment; (segment = this.segments.Pop()) != null; ) {
            path.AddPath(segment.Clone());
        }
        this.PaintSegment(path, FillRule5.Alternate);
    }
    /// <summary>
    /// A null path is ignored rather than passed to PaintSegmentCore.
    /// </summary>
    protected void PaintSegment(IPathBuilder7 a, FillRule5 b) {
        IPathBuilder7 path = a;
        if (path != null) {
            this.PaintSegmentCore(path, b);
        }
    }
    /// <summary>
    /// Builds a matrix from the six values and multiplies it into the graphics-state matrix; no
    /// path or segment is touched.
    /// </summary>
    public virtual void AppendCurve(float a, float b, float c, float d, float e, float f) {
        IMatrix matrix = ObjectFactory6.CreateStyleFromBounds(a, b, c, d, e, f, this.Resources);
        this.State.GetMatrix().Multiply(matrix);
    }
    /// <summary>
    /// Calls Invert on both the line matrix and the text matrix of the text state; pending segments
    /// are left alone.
    /// </summary>
    public void ResetPaths() {
        this.CurrentMatrix.GetLineMatrix().Invert();
        this.CurrentMatrix.GetTextMatrix().Invert();
    }
    /// <summary>
    /// Paints the stroke path that AddTextSegment appends to, with the winding rule, only while it
    /// is not closed. It then makes the same two Invert calls as ResetPaths.
    /// </summary>
    public void FlushAndReset() {
        if (!this.State.GetStroke().IsClosed()) {
            this.PaintSegment(this.State.GetStroke(), FillRule5.Winding);
        }
        this.CurrentMatrix.GetLineMatrix().Invert();
        this.CurrentMatrix.GetTextMatrix().Invert();
    }
    public virtual void OnBeforePaint(IPaintEventArgs a) {
    }
    public virtual void OnAfterPaint(IPaintEventArgs a) {
    }
    public void Translate(float a, float b) {
        IMatrix matrix = ObjectFactory6.CreateStyle(this.Resources);
        // The new matrix starts from the line matrix and then adds the offset, so both the line
        // and text matrices end up equal, moved by (a, b).
        matrix.MultiplyWithOrder(this.CurrentMatrix.GetLineMatrix(), MatrixOrder.Append);
        matrix.Translate(a, b);
        // Both matrices receive the same value, so any earlier difference between the text matrix
        // and the line matrix is lost.
        this.CurrentMatrix.GetLineMatrix().Assign(matrix);
        this.CurrentMatrix.GetTextMatrix().Assign(matrix);
    }
    /// <summary>
    /// Overwrites both the line matrix and the text matrix with the six elements rather than
    /// multiplying them in, so a later Translate starts from exactly these values.
    /// </summary>
    public void ConcatMatrix(float a, float b, float c, float d, float e, float f) {
        ObjectFactory6.CreateStyleFromBounds(a, b, c, d, e, f, this.Resources);
        this.CurrentMatrix.GetLineMatrix().SetElements(a, b, c, d, e, f);
        this.CurrentMatrix.GetTextMatrix().SetElements(a, b, c, d, e, f);
    }
    /// <summary>
    /// Starts a new segment at (a, b) and makes it current; earlier segments stay pending beneath
    /// it.
    /// </summary>
    public void MoveTo(float a, float b) {
        IPathBuilder7 path = ObjectFactory6.CreateBorderWithSize(this.Resources, a, b);
        this.segments.Push(path);
    }
    /// <summary>
    /// The rectangle gets its own segment, which EndSegment closes at once, so later MoveTo or
    /// LineTo calls never extend it.
    /// </summary>
    public void AddRectangle(float a, float b, float c, float d) {
        this.MoveTo(a, b);
        this.CurrentSegment.AddRect(a, b, c, d);
        this.EndSegment();
    }
    /// <summary>
    /// Opens a scope from the end cap and line width and disposes it on every path out. A clone is
    /// transformed by the state matrix and given the fill rule through SetBounds before RenderScope
    /// sees it. A null clone produces no output but still disposes the scope.
    /// </summary>
    protected void RenderSegment(IPathBuilder7 a, FillRule5 b) {
        using (IOperationScope scope = ObjectFactory6.CreateGradientWithStops(this.State.GetEndCap(), (double)this.State.GetLineWidth(), this.Resources, this)) {
            IPathBuilder7 path = a.Clone();
            if (path != null) {
                IMatrix matrix = this.State.GetMatrix();
                path.Transform(matrix);
                path.SetBounds(b);
                this.RenderScope(scope, path);
            }
        }
    }
    public virtual void OnPaintStyled(IPaintEventArgs a, IByteCursor b) {
    }
    public virtual void OnPaint(IPaintEventArgs a) {
    }
    public virtual void OnBegin() {
    }
    public virtual void OnEnd() {
    }
    /// <summary>
    /// Builds a path for the glyphs and keeps it only when the rendering mode, cast to int, is 4 or
    /// more and the path is non-null and not closed. In that case it is appended to the stroke path
    /// that FlushAndReset paints. For example, mode 2 discards the path and mode 7 keeps it.
    /// </summary>
    public void AddTextSegment(IFontMetrics3 a, SelectionBatch b) {
        IPathBuilder7 path = this.BuildSegment(a, b);
        if ((int)this.CurrentMatrix.GetRenderingMode() >= 4) {
            if (path != null && !path.IsClosed()) {
                this.State.GetStroke().AddPath(path);
            }
        }
    }
    public virtual void OnMessage(string a) {
    }
    public virtual void OnReset() {
    }
    /// <summary>
    /// Adds a handler without a lock: when another thread changes the field between the read and
    /// CompareExchange, the loop retries with the newer value, so neither subscription is lost.
    /// </summary>
    public void SetStart(StringHandler value) {
        StringHandler handler = this.messageHandler;
        StringHandler previous;
        do {
            previous = handler;
            StringHandler combined = (StringHandler)Delegate.Combine(previous, value);
            handler = Interlocked.CompareExchange<StringHandler>(ref this.messageHandler, combined, previous);
        }
        while (handler != previous);
    }
    /// <summary>
    /// Mirror of SetStart using Delegate.Remove; removing a handler that was never added leaves the
    /// field unchanged.
    /// </summary>
    public void SetEnd(StringHandler value) {
        StringHandler handler = this.messageHandler;
        StringHandler previous;
        do {
            previous = handler;
            StringHandler remaining = (StringHandler)Delegate.Remove(previous, value);
            handler = Interlocked.CompareExchange<StringHandler>(ref this.messageHandler, remaining, previous);
        }
        while (handler != previous);
    }
    /// <summary>
    /// Invokes every combined handler with a; does nothing when no handler is set.
    /// </summary>
    protected void RaiseMessage(string a) {
        if (this.messageHandler != null) {
            this.messageHandler(a);
        }
    }
    /// <summary>
    /// Length of a horizontal vector after the current matrix, e.g. a = 2 under a uniform scale of
    /// 3 gives 6; the matrix's translation is excluded.
    /// </summary>
    protected double MeasureLength(double a) {
        float x = 0f;
        float y = 0f;
        float ox = 0f;
        float oy = 0f;
        this.State.GetMatrix().TransformPoint((float)a, y, out x, out y);
        this.State.GetMatrix().TransformPoint(0f, 0f, out ox, out oy);
        // Subtracting the transformed origin removes the translation, leaving only scale, rotation
        // and skew.
        x -= ox;
        y -= oy;
        return Math.Sqrt(x * x + y * y);
    }
    public Stack<IMatrix> TransformStack {
        get {
            return this.transformStack;
        }
        set {
            this.transformStack = value;
        }
    }
    /// <summary>
    /// Marks the graphics state as inside a group, pushes a clone of its matrix onto TransformStack
    /// and records the id for PeekGroupId.
    /// </summary>
    public virtual void BeginGroup(int a) {
        this.State.SetInGroup(true);
        Stack<IMatrix> stack = this.TransformStack;
        stack.Push(this.State.GetMatrix().Clone());
        this.groupIds.Push(a);
    }
    /// <summary>
    /// Removes only the id; TransformStack is left unchanged. With no ids, Stack.Pop throws
    /// InvalidOperationException.
    /// </summary>
    public virtual void EndGroup() {
        this.groupIds.Pop();
    }
    public int PeekGroupId() {
        if (this.groupIds.Count == 0) {
            return -1;
        }
        return this.groupIds.Peek();
    }
    /// <summary>
    /// Returns null for a null map, otherwise a profile whose flags stay at their defaults unless
    /// the first key is present. With that key, apply-blend is set. When the key's name matches one
    /// constant, color blend is set and an optional second key supplies the curve. IsOpaque is set
    /// when the name matches another constant.
    /// </summary>
    public LayerCompositor.BlendProfile ReadFillOptions(INamedValueMap a) {
        IDoubleSeries function = null;
        LayerCompositor.BlendProfile profile = null;
        if (a != null) {
            profile = new LayerCompositor.BlendProfile();
            if (a.ContainsKey(StringDecoder2.GetString(1580566002))) {
                profile.SetApplyBlend(true);
                if (a[StringDecoder2.GetString(1580566002)].GetYuv().ToString() == StringDecoder2.GetString(1581165207)) {
                    profile.SetUsesColorBlend(true);
                    if (a.ContainsKey(StringDecoder2.GetString(1580449318))) {
                        IStreamObject entry = a[StringDecoder2.GetString(1580449318)];
                        // A second key with the matching name gives no curve. Otherwise a function
                        // is built from GetDictionary when HasOsu is true, or from GetWav when it
                        // is not, and its Evaluate becomes the curve.
                        if (entry.HasYuv() && entry.GetYuv().GetName() == StringDecoder2.GetString(1580293211)) {
                            function = null;
                        }
                        else if (entry.HasOsu()) {
                            function = PdfObjectFactory.CreateFunction(entry.GetDictionary());
                            profile.SetCurve(new Func<double, double>(function.Evaluate));
                        }
                        else {
                            function = PdfObjectFactory.CreateFunction(entry.GetWav());
                            profile.SetCurve(new Func<double, double>(function.Evaluate));
                        }
                    }
                }
                profile.SetIsOpaque(a[StringDecoder2.GetString(1580566002)].GetYuv().ToString() == StringDecoder2.GetString(1580593946));
            }
        }
        return profile;
    }
}
