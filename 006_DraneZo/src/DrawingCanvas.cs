/*
 * Turns drawing, state and hyperlink calls into PDF output by passing almost every call straight
 * on to a RecordingGraphics recorder, which stores the drawn items page by page. SaveAndClose is
 * the step that writes: it closes the recorder and, if the recorder holds pages, puts every stored
 * item in page order into a PdfSigner through a ForwardingRenderer on the output stream, then
 * empties those pages. Clone4 makes copies that get their own recorder built from this one but
 * write to the same stream. Getters and setters for stroke, fill, transform and clip read and
 * change the recorder's state, not anything kept here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class DrawingCanvas : GraphicsElement, ICanvas, IState, HyperlinkCanvas
{
    /// <summary>
    /// Receives every drawing and state call; created in each constructor and never replaced, so
    /// all canvas state lives here.
    /// </summary>
    private readonly RecordingGraphics recorder;

    /// <summary>
    /// Stream the finished PDF is written to; copies made by Clone4 share it. It may be null, which
    /// GetOutputLength allows for.
    /// </summary>
    private readonly System.IO.Stream output;

    public DrawingCanvas(Stream stream)
    {
        output = stream;
        recorder = new RecordingGraphics();
    }

    /// <summary>
    /// Builds the recorder from the inherited pageSize, which the base constructor has set from
    /// size by the time this line runs.
    /// </summary>
    public DrawingCanvas(Stream stream, Size size) : base(size)
    {
        output = stream;
        recorder = new RecordingGraphics(pageSize);
    }

    /// <summary>
    /// The copy gets a recorder built from the source canvas's recorder but the same output stream,
    /// so both write to one destination.
    /// </summary>
    internal DrawingCanvas(DrawingCanvas canvas) : base(canvas)
    {
        recorder = new RecordingGraphics(canvas.recorder);
        output = canvas.output;
    }

    internal override void Flush3()
    {
        recorder.Flush3();
    }

    internal override void Context(ConversionSettings settings)
    {
        base.Context(settings);
        recorder.Context(settings);
    }

    internal override Size GetPageSize()
    {
        Size result = recorder.GetPageSize();
        return result;
    }

    internal override void SetPageSize(Size value)
    {
        recorder.SetPageSize(value);
    }

    internal override Color GetStrokeColor()
    {
        Color result = recorder.GetStrokeColor();
        return result;
    }

    internal override void SetStrokeColor(Color value)
    {
        recorder.SetStrokeColor(value);
    }

    internal override float GetLineWidth()
    {
        float result = recorder.GetLineWidth();
        return result;
    }

    internal override void SetLineWidth(float value)
    {
        recorder.SetLineWidth(value);
    }

    internal override Pen GetOutlinePen()
    {
        Pen result = recorder.GetOutlinePen();
        return result;
    }

    internal override void SetOutlinePen(Pen value)
    {
        recorder.SetOutlinePen(value);
    }

    internal override Brush GetDefaultBrush()
    {
        Brush result = recorder.GetDefaultBrush();
        return result;
    }

    internal override void SetFillBrush(Brush value)
    {
        recorder.SetFillBrush(value);
    }

    internal override Brush GetFillBrush()
    {
        Brush result = recorder.GetFillBrush();
        return result;
    }

    internal override void SetAltFillBrush(Brush value)
    {
        recorder.SetAltFillBrush(value);
    }

    internal override FontBase3 GetTransformState()
    {
        FontBase3 result = recorder.GetTransformState();
        return result;
    }

    internal override void SetTransformState(FontBase3 value)
    {
        recorder.SetTransformState(value);
    }

    internal override void FillBackground()
    {
        recorder.FillBackground();
    }

    /// <summary>
    /// Nothing is written when the recorder reports no pages. After writing, each page list and
    /// then the outer list are cleared, so a later call does not write the same items again. The
    /// inherited style must be an ExportOptions2, or the cast throws.
    /// </summary>
    internal override void SaveAndClose()
    {
        recorder.SaveAndClose();
        if (recorder.GetPages() != null)
        {
            WritePages(recorder.GetPages(), output, (ExportOptions2)style);
            foreach (List<SizedItem> current in recorder.GetPages())
            {
                current.Clear();
            }
            recorder.GetPages().Clear();
        }
    }

    internal override void Reset4()
    {
        recorder.Reset4();
    }

    public void Reset()
    {
        recorder.Reset();
    }

    public bool Validate(string text)
    {
        bool result = recorder.Validate(text);
        return result;
    }

    public bool Validate(float x, float y)
    {
        bool result = recorder.Validate(x, y);
        return result;
    }

    public void Commit()
    {
        recorder.Commit();
    }

    /// <summary>
    /// The other state must be a DrawingCanvas: it is cast directly, and any other IState throws
    /// InvalidCastException.
    /// </summary>
    public void Merge(IState otherState)
    {
        recorder.Merge(((DrawingCanvas)otherState).recorder);
    }

    public int Count()
    {
        int result = recorder.Count();
        return result;
    }

    public int GetCount()
    {
        int result = recorder.GetCount();
        return result;
    }

    public void EndLink()
    {
        recorder.EndLink();
    }

    public void Flush()
    {
        recorder.Flush();
    }

    public void AddLink(string target)
    {
        recorder.AddLink(target);
    }

    public void AddLink(int pageNumber)
    {
        recorder.AddLink(pageNumber);
    }

    /// <summary>
    /// Passed on to the recorder's AddAnchoredText; the name differs but the arguments are the
    /// same.
    /// </summary>
    public void DrawIndexedText(int pageNumber, string text)
    {
        recorder.AddAnchoredText(pageNumber, text);
    }

    public void DrawTextAtPoint(PointF point, int pageNumber, string text)
    {
        recorder.AddAnchoredTextAt(point, pageNumber, text);
    }

    public void AddRegion(int pageNumber, RectangleF rect)
    {
        recorder.AddRegion(pageNumber, rect);
    }

    /// <summary>
    /// Returns whatever the recorder's PageBounds gives, a map from an int key to that key's
    /// rectangles.
    /// </summary>
    public IDictionary<int, List<RectangleF>> GetRegionMap()
    {
        IDictionary<int, List<RectangleF>> regionMap = recorder.PageBounds();
        return regionMap;
    }

    /// <summary>
    /// The copy is built first, so its recorder copies the state before PushState runs on this
    /// canvas's recorder.
    /// </summary>
    internal override GraphicsElement Clone4()
    {
        DrawingCanvas canvas = new DrawingCanvas(this);
        recorder.PushState();
        GraphicsElement result = canvas;
        return result;
    }

    internal override void Release()
    {
        recorder.Release();
    }

    internal override void DrawPath(Matrix matrix, GraphicsPath graphicsPath)
    {
        recorder.DrawPath(matrix, graphicsPath);
    }

    internal override Matrix GetTransform()
    {
        Matrix result = recorder.GetTransform();
        return result;
    }

    internal override void SetTransform(Matrix value)
    {
        recorder.SetTransform(value);
    }

    internal override void MultiplyTransform(Matrix value)
    {
        recorder.MultiplyTransform(value);
    }

    internal override void Translate(double dx, double dy)
    {
        recorder.Translate(dx, dy);
    }

    internal override void Rotate(double angle)
    {
        recorder.Rotate(angle);
    }

    internal override void Scale(double sx, double sy)
    {
        recorder.Scale(sx, sy);
    }

    internal override void Shear(double shx, double shy)
    {
        recorder.Shear(shx, shy);
    }

    internal override void SetClip(GraphicsPath value)
    {
        recorder.SetClip(value);
    }

    internal override void SetWidthChanged(float value)
    {
        recorder.SetWidthChanged(value);
    }

    internal override void SetLineCap(LineCap value)
    {
        recorder.SetLineCap(value);
    }

    internal override void SetLineJoin(LineJoin value)
    {
        recorder.SetLineJoin(value);
    }

    internal override void SetMiterLimit(float value)
    {
        recorder.SetMiterLimit(value);
    }

    internal override void ApplyDashStyle(double[] dashes, double gap, DashCap dashCap, float dashOffset)
    {
        recorder.ApplyDashStyle(dashes, gap, dashCap, dashOffset);
    }

    internal override void ApplySolidBrush(SolidBrush brush)
    {
        recorder.ApplySolidBrush(brush);
    }

    internal override void SetBrush(LinearGradientBrush brush)
    {
        recorder.SetBrush(brush);
    }

    internal override void SetBrush(TextureBrush brush)
    {
        recorder.SetBrush(brush);
    }

    internal override void ApplyBrush(Brush brush)
    {
        recorder.ApplyBrush(brush);
    }

    internal override void DrawOutline(GraphicsPath path)
    {
        recorder.DrawOutline(path);
    }

    internal override void FillOutline(GraphicsPath path)
    {
        recorder.FillOutline(path);
    }

    /// <summary>
    /// Measures the text with the glyph metrics of the current transform state, then draws with no
    /// channel data and a relative position. For example, DrawString("ab", 10, 20) measures "ab"
    /// and calls the full overload with that width.
    /// </summary>
    internal override void DrawString(string value, double x, double y)
    {
        DrawString(value, x, y, GetTransformState().GetGlyphMetrics().MeasureWidth(value), null);
    }

    internal override void DrawString(string text, double x, double y, double wordWidth, ChannelData channelData, bool isAbsolutePosition = false)
    {
        recorder.DrawString(text, x, y, wordWidth, channelData, isAbsolutePosition);
    }

    /// <summary>
    /// Reports 0 when no stream was given. Otherwise it reports the stream's current Length.
    /// </summary>
    internal override long GetOutputLength()
    {
        bool flag = output != null;
        long result;
        if (flag)
        {
            result = output.Length;
        }
        else
        {
            result = 0L;
        }
        return result;
    }

    /// <summary>
    /// Puts all pages into one array in page order, then sends each item to the renderer. For pages
    /// holding 3 and 2 items, the array has 5 slots, the first page fills 0–2 and the second fills
    /// 3–4, and the total 5 is passed to PdfSigner.
    /// </summary>
    private static void WritePages(List<List<SizedItem>> pages, System.IO.Stream pdfStream, ExportOptions2 options)
    {
        // Counts every item first so the array below is sized exactly and needs no resizing.
        int num = 0;
        foreach (List<SizedItem> current in pages)
        {
            num += current.Count;
        }
        int num2 = 0;
        SizedItem[] array = new SizedItem[num];
        foreach (List<SizedItem> current2 in pages)
        {
            foreach (SizedItem current3 in current2)
            {
                array[num2] = current3;
                num2++;
            }
        }
        PdfSigner signer = new PdfSigner(pdfStream, options.CreateConfig(), num);
        // Sets the document producer and sets the creation date to the current local time.
        signer.GetDocumentInfo().SetProducer(StringDecoder2.DecodeString(1580205475));
        signer.GetDocumentInfo().SetCreationDate(DateTime.Now);
        ForwardingRenderer renderer = new ForwardingRenderer(signer);
        // If any Dispatch throws, Flush is skipped, but the finally block still disposes the
        // renderer.
        try
        {
            foreach (SizedItem item in array)
            {
                renderer.Dispatch(item);
            }
            renderer.Flush();
        }
        finally
        {
            ((IDisposable)renderer).Dispose();
        }
    }

    /// <summary>
    /// Hands the title to the recorder's SaveAllPages; the canvas keeps no title of its own.
    /// </summary>
    internal void SetTitle(string title)
    {
        recorder.SaveAllPages(title);
    }
}
