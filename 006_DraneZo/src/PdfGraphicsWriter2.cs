/*
 * Draws into a PageRenderer2 and, when finished, writes the collected shapes out as a PDF. Almost
 * every drawing and state call is forwarded unchanged to the renderer, and the writer itself adds
 * only output handling. The destination is either a stream given to the constructor or, without
 * one, an entry named after the element's key, opened from its anchor. Saving happens only inside
 * Finish, after the renderer has finished.
 */
using System.IO;

internal sealed class PdfGraphicsWriter2 : GraphicElement3, ITextPlacement, ISuspendable
{
    private PageRenderer2 _renderer;
    private System.IO.Stream _stream;
    private string _resultFitleName = StringTable5.Lookup(-843641478);

    public PdfGraphicsWriter2()
    {
        _renderer = new PageRenderer2();
        // The writer takes its slot from the new renderer, so both begin with the same one.
        SetSlot(_renderer.GetSlot());
    }

    public PdfGraphicsWriter2(Stream stream) : this() { this._stream = stream; }

    /// <summary>
    /// Used by GetOwner: a new PageRenderer2 is built from the source's renderer, while the same
    /// stream reference is reused.
    /// </summary>
    protected internal PdfGraphicsWriter2(PdfGraphicsWriter2 dest) : base(dest)
    {
        _renderer = new PageRenderer2(dest._renderer);
        _stream = dest._stream;
    }

    internal override void Begin() { _renderer.Begin(); }

    public override int GetDepth() { return _renderer.GetDepth(); }

    internal override bool IsVisible() { return true; }

    /// <summary>
    /// Returns the string-table name until a save through the anchor replaces it with the key-based
    /// entry name.
    /// </summary>
    internal override string GetLabelText() { return _resultFitleName; }

    internal override GraphicElement3 GetOwner()
    {
        // Order matters here: the clone is built from the current renderer first, and only
        // afterwards is this writer's renderer reset.
        var clone = new PdfGraphicsWriter2(this);
        _renderer.Reset();
        return clone;
    }

    internal override void OnChanged() { _renderer.OnChanged(); }

    internal override void Start()
    {
        _renderer.SetSource(GetSource());
        _renderer.Start();
    }

    internal override void Finish()
    {
        _renderer.Finish();
        // SaveCore runs after the renderer's Finish, so it reads the shapes as they stand once
        // finishing is done.
        SaveCore();
    }

    internal override void MoveTo(float x, float y) { _renderer.MoveTo(x, y); }

    internal override void Commit() { _renderer.Commit(); }

    internal override void UpdateLabel(string label) { _renderer.UpdateLabel(label); }

    internal override void DrawBox(System.Drawing.RectangleF rect, System.Drawing.Pen pen, string text)
    {
        _renderer.DrawBox(rect, pen, text);
    }

    public void AddAnnotation(string text, System.Drawing.PointF pt)
    {
        _renderer.AddAnnotation(text, pt);
    }

    public void AddPageBounds(int pageIndex, System.Drawing.RectangleF bounds)
    {
        _renderer.AddPageBounds(pageIndex, bounds);
    }

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> PageBounds()
    {
        return _renderer.PageBounds();
    }

    internal override void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix) { _renderer.ApplyTransform(matrix); }

    internal override void AddPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        _renderer.AddPath(path);
    }

    internal override System.Drawing.Pen GetOutlinePen() { return _renderer.GetOutlinePen(); }

    internal override void SetOutlinePen(System.Drawing.Pen pen) { _renderer.SetOutlinePen(pen); }

    internal override System.Drawing.Brush GetFillBrush() { return _renderer.GetFillBrush(); }

    internal override void SetFillBrush(System.Drawing.Brush brush) { _renderer.SetFillBrush(brush); }

    internal override float GetScaleX() { return _renderer.GetScaleX(); }

    internal override void SetScaleX(float scale) { _renderer.SetScaleX(scale); }

    internal override float GetScaleY() { return _renderer.GetScaleY(); }

    internal override void SetScaleY(float scale) { _renderer.SetScaleY(scale); }

    internal override void AddTextRun(string value, float x, float y, System.Collections.Generic.List<GlyphRun> glyphs)
    {
        // Each text run first copies the writer's current slot to the renderer, which keeps them
        // in step if the slot changed after construction.
        _renderer.SetSlot(GetSlot());
        _renderer.AddTextRun(value, x, y, glyphs);
    }

    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path) 
    { 
        EnsureEvenDashPattern();
        _renderer.FillPath(path); 
    }

    internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path) { _renderer.DrawPath(path); }

    internal override void DrawImageBytes(System.Drawing.PointF pt, System.Drawing.SizeF size, byte[] image)
    {
        _renderer.DrawImageBytes(pt, size, image);
    }

    internal void DrawImage(System.Drawing.PointF pt, System.Drawing.SizeF size, byte[] image, System.Drawing.RectangleF clip)
    {
        _renderer.DrawImageClipped(pt, size, image, clip);
    }

    internal override void DrawCached(System.Drawing.PointF pt, System.Drawing.SizeF size, string text, System.Collections.Generic.List<ResizableBox> boxes, int styleSimulations)
    {
        _renderer.DrawCached(pt, size, text, boxes, styleSimulations);
    }

    public void Suspend()
    {
        _renderer.Suspend();
    }

    public void Resume()
    {
        _renderer.Resume();
    }

    private void SaveCore()
    {
        // True when no stream was supplied. The output then comes from the anchor and is also
        // disposed here.
        var filePath = _stream == null;
        Stream outFile;
 
        if (filePath)
        {
            if (GetAnchor() == null)
            {
                // With neither a supplied stream nor an anchor there is nowhere to write, so
                // saving fails with an IOException.
                throw new System.IO.IOException(StringTable5.Lookup(-843644036));
            }

            // The entry name is the key plus a fixed suffix, and the same name is kept as the
            // label text.
            outFile = GetAnchor().GetEntry(GetKey() + StringTable5.Lookup(-845079231)).GetDataStream();
            _resultFitleName = GetKey() + StringTable5.Lookup(-845079231);
        }
        else
        {
            outFile = _stream;
        }
        try
        {

        var documentInfo = new DocumentInfo3();
        documentInfo.Producer = StringTable5.Lookup(-843644143);
        documentInfo.CreationDate = System.DateTime.Now;

        var options = new LayoutState5();
        options.SetIsVisible(false);
        using (var pdfRenderer = new PageRenderer(documentInfo, options, true))
        {
            // Every recorded shape is queued in order, then flushed, and only then are the
            // resources written to the output.
            foreach (ResizableBox item in _renderer.GetShapes())
            {
                pdfRenderer.EnqueueOperation(item);
            }

            pdfRenderer.FlushRenderer();
            pdfRenderer.GetResources().SaveToStream(outFile);
        }
        }
        finally
        {
            // Only a stream opened here from the anchor is disposed; a stream passed to the
            // constructor stays open for its owner.
            if (filePath)
            {
                outFile.Dispose();
            }
        }
    }
}
