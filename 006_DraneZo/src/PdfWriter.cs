/// <summary>
/// Forwards drawing, state and transform calls to a GraphicsRecorder2, and when a group ends it
/// renders each recorded page to text and writes that text as UTF-8. Pages come from the recorder's
/// point list, and one PageDescriptor renders all of them after each page's content is wrapped in a
/// StyledElement3. Output goes either to a single in-memory stream that holds the last page and is
/// read back through GetOutputStream, or to one entry per page created in the clip region.
/// BeginGroup hands the recorder its container, and EndGroup triggers the write.
/// </summary>
internal sealed class PdfWriter : GraphicsElement2, IRectangleRegistry, IBlockScope, IColorSetter {
    private GraphicsRecorder2 recorder;
    private System.IO.Stream outputStream;
    /// <summary>
    /// Starts with a value from the string table; WritePage replaces it whenever pages are written
    /// to entries.
    /// </summary>
    private string name = StringDecoder2.GetString(1579586814);
    /// <summary>
    /// When true and the recorder's stack depth is positive, WritePages writes only the page at
    /// index depth minus one to a MemoryStream and creates no entries.
    /// </summary>
    private bool writeLastPageToStream = false;
    public PdfWriter() {
        recorder = new GraphicsRecorder2();
        // Gives this element the recorder's segment, so both start on the same one.
        SetSegment(recorder.GetSegment());
    }
    internal PdfWriter(bool writeLastPageToStream) : this() {
        this.writeLastPageToStream = writeLastPageToStream;
    }
    /// <summary>
    /// Copies the base state, builds a recorder from the other writer's recorder and keeps its
    /// last-page flag; outputStream is not carried over, and name starts again from its initial
    /// value.
    /// </summary>
    protected internal PdfWriter(PdfWriter other) : base(other) {
        recorder = new GraphicsRecorder2(other.recorder);
        writeLastPageToStream = other.writeLastPageToStream;
    }
    internal System.IO.Stream GetOutputStream() {
        return outputStream;
    }
    internal override void Reset() {
        recorder.Reset();
    }
    public override int GetStackDepth() {
        return recorder.GetStackDepth();
    }
    internal override bool IsDocumentWriter() {
        return true;
    }
    internal override string GetName() {
        return name;
    }
    internal override GraphicsElement2 CreateCopy() {
        PdfWriter copy = new PdfWriter(this);
        // The copy is built first, so it is made from the recording before this writer's own
        // recording is cleared.
        recorder.ClearRecording();
        return copy;
    }
    internal override void OnAttached() {
        recorder.OnAttached();
    }
    internal override void BeginGroup() {
        // The recorder gets the current container before the group begins.
        recorder.SetContainer(GetContainer());
        recorder.BeginGroup();
    }
    internal override void EndGroup() {
        recorder.EndGroup();
        // Ending a group is the step that writes the pages out.
        WritePages();
    }
    internal override void MoveTo(float x, float y) {
        recorder.MoveTo(x, y);
    }
    internal override void ClosePath() {
        recorder.ClosePath();
    }
    internal override void FinishSubpath(string id) {
        recorder.FinishSubpath(id);
    }
    internal override void DrawTextBox(System.Drawing.RectangleF bounds, System.Drawing.Pen pen, string text) {
        recorder.DrawTextBox(bounds, pen, text);
    }
    public void DrawTextAt(string text, System.Drawing.PointF location) {
        recorder.DrawTextAt(text, location);
    }
    public void AddPageRegion(int page, System.Drawing.RectangleF region) {
        recorder.AddPageRegion(page, region);
    }
    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> PageRegions() {
        return recorder.PageRegions();
    }
    internal override void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix) {
        recorder.ApplyTransform(matrix);
    }
    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path) {
        recorder.FillPath(path);
    }
    internal override System.Drawing.Pen GetPen() {
        return recorder.GetPen();
    }
    internal override void SetPen(System.Drawing.Pen pen) {
        recorder.SetPen(pen);
    }
    internal override System.Drawing.Brush GetBrush() {
        return recorder.GetBrush();
    }
    internal override void SetBrush(System.Drawing.Brush brush) {
        recorder.SetBrush(brush);
    }
    internal override float GetScaleX() {
        return recorder.GetScaleX();
    }
    internal override void SetScaleX(float value) {
        recorder.SetScaleX(value);
    }
    internal override float GetScaleY() {
        return recorder.GetScaleY();
    }
    internal override void SetScaleY(float value) {
        recorder.SetScaleY(value);
    }
    internal override void DrawText(string text, float x, float y, System.Collections.Generic.List<AffineMatrix3> transforms) {
        // Syncs the recorder to this element's current segment, so the text is recorded against
        // it.
        recorder.SetSegment(GetSegment());
        recorder.DrawText(text, x, y, transforms);
    }
    internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path) {
        recorder.DrawPath(path);
    }
    internal override void ClipToPath(System.Drawing.Drawing2D.GraphicsPath path) {
        recorder.ClipToPath(path);
    }
    internal override void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data) {
        recorder.DrawImage(location, size, data);
    }
    internal void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, System.Drawing.RectangleF clip) {
        recorder.DrawImage(location, size, data, clip);
    }
    internal override void DrawCachedImage(System.Drawing.PointF location, System.Drawing.SizeF size, string key, System.Collections.Generic.List<SizedItem> items, int index) {
        recorder.DrawCachedImage(location, size, key, items, index);
    }
    public void Enter() {
        recorder.Enter();
    }
    public void Exit() {
        recorder.Exit();
    }
    void IColorSetter.SetColor(int index, System.Drawing.Color color, float alpha) {
        recorder.SetColor(index, color, alpha);
    }
    private void WritePages() {
        // A single descriptor serves every page; its label is this element's label followed by a
        // fixed suffix from the string table.
        PageDescriptor descriptor = new PageDescriptor(recorder.GetPoints(), GetLabel() + StringDecoder2.GetString(1580695706), false, System.Drawing.RectangleF.Empty, true);
        // For example, a depth of 3 writes only index 2 into a new MemoryStream, which replaces
        // any stream made earlier.
        if (writeLastPageToStream && recorder.GetStackDepth() > 0) {
            outputStream = new System.IO.MemoryStream();
            WritePage(descriptor, recorder.GetStackDepth() - 1, outputStream);
        } else {
            // Each recorded page is written to its own entry, with no target stream given.
            for (int i = 0; i < recorder.GetPoints().Count; i++) {
                WritePage(descriptor, i, null);
            }
        }
    }
    private void WrapPageContent(SizedItem page) {
        StyledElement3 wrapper = new StyledElement3();
        // The page's children are moved into the wrapper, then the page is cleared and the wrapper
        // becomes its only child.
        wrapper.AddChildrenFrom(page);
        page.ClearChildren();
        page.AddChild(wrapper);
    }
    private void WritePage(PageDescriptor descriptor, int pageIndex, System.IO.Stream target) {
        // Entries need a clip region, so with neither a region nor a target stream an IOException
        // is thrown before anything is written.
        if (target == null && GetClipRegion() == null) {
            throw new System.IO.IOException(StringDecoder2.GetString(1579586594));
        }
        // The result is discarded, but the cast throws InvalidCastException when the container is
        // non-null and not an ImageSource3.
        _ = (ImageSource3)(object)GetContainer();
        // Only writes to entries update name, and the format is chosen by whether the stack depth
        // is above one.
        if (target == null) {
            name = recorder.GetStackDepth() > 1 ? string.Format(StringDecoder2.GetString(1579586697), GetLabel()) : string.Format(StringDecoder2.GetString(1581167856), GetLabel());
        }
        SizedItem page = recorder.GetPoints()[pageIndex];
        WrapPageContent(page);
        string content = descriptor.Render(pageIndex);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
        // Above depth one the name carries the one-based page number, so index 0 is named page 1;
        // otherwise every page gets the same name built from the label.
        string entryName = recorder.GetStackDepth() > 1 ? string.Format(StringDecoder2.GetString(1579586715), GetLabel(), pageIndex + 1) : string.Format(StringDecoder2.GetString(1581167856), GetLabel());
        // A stream passed by the caller is used as it is; otherwise a new entry is created and
        // opened.
        System.IO.Stream stream = target != null ? target : GetClipRegion().CreateEntry(entryName).Open();
        try {
            // Writes in blocks of at most 4096 bytes, so 10000 bytes go out as 4096, 4096 and
            // 1808.
            for (int offset = 0; offset < bytes.Length; offset += 4096) {
                stream.Write(bytes, offset, System.Math.Min(4096, bytes.Length - offset));
            }
            stream.Flush();
        } finally {
            // Only an entry stream opened here is disposed; a caller's target stays open so that
            // GetOutputStream can return it.
            if (target == null) {
                stream.Dispose();
            }
        }
    }
}
