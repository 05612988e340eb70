/*
 * Records drawing and state calls and, when the canvas is saved, writes the recorded pages to a
 * stream. The canvas forwards almost every getter, setter, transform, path, brush and text call
 * unchanged to one RecordingGraphics instance. That recorder collects the drawing as lists of
 * SizedItem, one list per page. SaveAndClose then flattens those lists in page order, wraps them
 * in an ElementNode6 root and hands that root to a PostScriptDocument over the output stream.
 * After writing, it empties the recorded lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Through GraphicsElement overrides and the public ICanvas and IState members, callers reach the
/// same recorder. A call made through either route affects the same recorded state.
/// </summary>
internal sealed class StreamGraphicsCanvas : GraphicsElement, ICanvas, IState
{
    /// <summary>
    /// Holds all drawing state and recorded items. Every forwarding method below reads or changes
    /// this one object.
    /// </summary>
    private RecordingGraphics recorder;
    /// <summary>
    /// Target of the final write. It is set only by the public constructor, so clones built with
    /// the copy constructor leave it null.
    /// </summary>
    private Stream output;
    /// <summary>
    /// The stream is stored without any check. Nothing is written to it until SaveAndClose runs.
    /// </summary>
    public StreamGraphicsCanvas(Stream stream)
    {
        this.output = stream;
        this.recorder = new RecordingGraphics();
    }

    /// <summary>
    /// Copies base state and builds a new recorder from the source's recorder. The output stream is
    /// not copied, so this canvas reports a stream length of 0.
    /// </summary>
    internal StreamGraphicsCanvas(StreamGraphicsCanvas source) : base(source)
    {
        this.recorder = new RecordingGraphics(source.recorder);
    }

    internal override void Flush3()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Flush3();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void Context(ConversionSettings settings)
    {
        // Base context is applied before the recorder's so that both hold the same settings.
        base.Context(settings);
        this.recorder.Context(settings);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Size GetPageSize()
    {
        Size result = this.recorder.GetPageSize();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetPageSize(Size size)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetPageSize(size);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Color GetStrokeColor()
    {
        Color result = this.recorder.GetStrokeColor();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetStrokeColor(Color color)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetStrokeColor(color);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override float GetLineWidth()
    {
        float result = this.recorder.GetLineWidth();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetLineWidth(float width)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetLineWidth(width);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Pen GetOutlinePen()
    {
        Pen result = this.recorder.GetOutlinePen();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetOutlinePen(Pen pen)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetOutlinePen(pen);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Brush GetDefaultBrush()
    {
        Brush result = this.recorder.GetDefaultBrush();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetFillBrush(Brush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetFillBrush(brush);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Brush GetFillBrush()
    {
        Brush result = this.recorder.GetFillBrush();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetAltFillBrush(Brush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetAltFillBrush(brush);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override FontBase3 GetTransformState()
    {
        FontBase3 result = this.recorder.GetTransformState();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetTransformState(FontBase3 state)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetTransformState(state);
    }

    internal override void FillBackground()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.FillBackground();
    }

    internal override void SaveAndClose()
    {
        // The recorder is finalized first, so its page list is complete before the code checks it
        // for null and writes it.
        this.recorder.SaveAndClose();
        // A null page list means there is nothing to emit, and the stream is left untouched.
        bool flag = this.recorder.GetPages() == null;
        if (flag)
        {
        }
        else
        {
            // Passes the inherited style field as the encoder that PostScriptDocument writes with.
            StreamGraphicsCanvas.WritePostScript(this.recorder.GetPages(), this.output, this.style);
            // Each page list is cleared after writing, and then the outer list is cleared. This
            // releases the items once they are in the stream.
            foreach (List<SizedItem> list in this.recorder.GetPages())
            {
                list.Clear();
            }

            this.recorder.GetPages().Clear();
        }
    }

    internal override void Reset4()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Reset4();
    }

    public void Reset()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Reset();
    }

    public bool Validate(string value)
    {
        bool result = this.recorder.Validate(value);
        return result;
    }

    public bool Validate(float x, float y)
    {
        bool result = this.recorder.Validate(x, y);
        return result;
    }

    public void Commit()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Commit();
    }

    /// <summary>
    /// The argument is cast directly to StreamGraphicsCanvas, so any other IState implementation
    /// throws InvalidCastException. Only the argument's recorder is merged into this one.
    /// </summary>
    public void Merge(IState state)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Merge(((StreamGraphicsCanvas)state).recorder);
    }

    /// <summary>
    /// Count and GetCount forward to two different recorder methods, so they are not
    /// interchangeable.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public int Count()
    {
        int result = this.recorder.Count();
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
        int result = this.recorder.GetCount();
        return result;
    }

    public void Discard()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Discard();
    }

    public void Flush()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Flush();
    }

    internal void SetMarker(string marker)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetMarker(marker);
    }

    internal void SetMarker(int marker)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetMarker(marker);
    }

    /// <summary>
    /// Forwards to AddAnchoredText, keyed by id. The overload below also passes an explicit point.
    /// </summary>
    internal void WriteTextAt(int id, string text)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.AddAnchoredText(id, text);
    }

    internal void WriteTextAt(PointF point, int id, string text)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.AddAnchoredTextAt(point, id, text);
    }

    /// <summary>
    /// Records a rectangle against the given page number. These rectangles are what GetPages later
    /// returns.
    /// </summary>
    public void DrawRect(int page, RectangleF rect)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.AddRect(page, rect);
    }

    /// <summary>
    /// Returns the recorder's PageBounds map of page number to rectangles. This is not the
    /// SizedItem page lists that SaveAndClose writes.
    /// </summary>
    public IDictionary<int, List<RectangleF>> GetPages()
    {
        IDictionary<int, List<RectangleF>> result = this.recorder.PageBounds();
        return result;
    }

    /// <summary>
    /// The copy is built from the recorder's current state before PushState runs on this canvas's
    /// recorder, so the pushed state belongs to the original only.
    /// </summary>
    internal override GraphicsElement Clone4()
    {
        StreamGraphicsCanvas copy = new StreamGraphicsCanvas(this);
        this.recorder.PushState();
        return copy;
    }

    internal override void Release()
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Release();
    }

    internal override void DrawPath(Matrix matrix, GraphicsPath path)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.DrawPath(matrix, path);
    }

    internal override Matrix GetTransform()
    {
        Matrix result = this.recorder.GetTransform();
        return result;
    }

    internal override void SetTransform(Matrix matrix)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetTransform(matrix);
    }

    internal override void MultiplyTransform(Matrix matrix)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.MultiplyTransform(matrix);
    }

    internal override void Translate(double dx, double dy)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Translate(dx, dy);
    }

    internal override void Rotate(double angle)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Rotate(angle);
    }

    internal override void Scale(double sx, double sy)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Scale(sx, sy);
    }

    internal override void Shear(double shx, double shy)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.Shear(shx, shy);
    }

    internal override void SetClip(GraphicsPath path)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetClip(path);
    }

    internal override void SetWidthChanged(float width)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetWidthChanged(width);
    }

    internal override void SetLineCap(LineCap cap)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetLineCap(cap);
    }

    internal override void SetLineJoin(LineJoin join)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetLineJoin(join);
    }

    internal override void SetMiterLimit(float limit)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetMiterLimit(limit);
    }

    internal override void ApplyDashStyle(double[] pattern, double offset, DashCap cap, float width)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.ApplyDashStyle(pattern, offset, cap, width);
    }

    internal override void ApplySolidBrush(SolidBrush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.ApplySolidBrush(brush);
    }

    internal override void SetBrush(LinearGradientBrush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetBrush(brush);
    }

    internal override void SetBrush(TextureBrush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SetBrush(brush);
    }

    internal override void ApplyBrush(Brush brush)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.ApplyBrush(brush);
    }

    internal override void DrawOutline(GraphicsPath path)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.DrawOutline(path);
    }

    internal override void FillOutline(GraphicsPath path)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.FillOutline(path);
    }

    internal override void DrawText(string text, double x, double y)
    {
        StreamGraphicsCanvas canvas = this;
        // When no width is given, it is measured from the current transform state's glyph metrics.
        // The call then goes to the full overload with no channel data and the flag false.
        canvas.DrawText(text, x, y, (double)canvas.GetTransformState().GetGlyphMetrics().MeasureWidth(text), null, false);
    }

    internal override void DrawText(string text, double x, double y, double width, ChannelData channel, bool flag = false)
    {
        StreamGraphicsCanvas canvas = this;
        // Every text draw ends here and is recorded with its width, channel and flag.
        canvas.recorder.DrawText(text, x, y, width, channel, flag);
    }

    /// <summary>
    /// The length comes from the output stream itself, so it reflects bytes the stream holds rather
    /// than recorded items. It returns 0 when there is no stream.
    /// </summary>
    internal override long GetStreamLength()
    {
        bool flag = this.output != null;
        long result;
        if (flag)
        {
            result = this.output.Length;
        }
        else
        {
            result = 0L;
        }
        return result;
    }

    /// <summary>
    /// Flattens the per-page item lists into one array and builds one ElementNode6 tree over it.
    /// All pages are then added to a single PostScriptDocument sized by that tree's child count.
    /// </summary>
    private static void WritePostScript(List<List<SizedItem>> pages, Stream stream, IStreamEncoder encoder)
    {
        List<SizedItem> list = default;
        int num = 0;
        // The first pass only totals the item count so the array can be allocated once. For
        // example, pages of 3 and 2 items give an array of 5.
        foreach (List<SizedItem> list2 in pages)
        {
            list = list2;
            num += list.Count;
        }

        int num2 = 0;
        SizedItem[] array = new SizedItem[num];
        // The second pass copies items in page order, then in list order. With the 3-and-2
        // example, indexes 0 to 2 hold page one and indexes 3 and 4 hold page two.
        foreach (List<SizedItem> list3 in pages)
        {
            foreach (SizedItem item in list3)
            {
                array[num2] = item;
                num2++;
            }
        }

        // The root sees every item from every page in one array. Its child count, not the number
        // of page lists, sizes the document.
        ElementNode6 root = new ElementNode6(array);
        PostScriptDocument document = new PostScriptDocument(stream, encoder, root.GetChildCount());
        ProgressHandler progress = new ProgressHandler();
        // The progress level is set to byte.MaxValue before any page is added.
        progress.SetLevel(byte.MaxValue);
        document.AddPages(root, progress);
        // Drops the local reference to the flattened array once the pages are written.
        array = null;
    }

    /// <summary>
    /// Forwards the label to the recorder's SaveAllPages. Unlike SaveAndClose, this writes nothing
    /// to the output stream here.
    /// </summary>
    internal void SetLabel3(string label)
    {
        StreamGraphicsCanvas canvas = this;
        canvas.recorder.SaveAllPages(label);
    }
}
