using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class PageCanvas2 : DrawingElement, IPlayable, IBorderSettings, ITextDrawer
{
    /// <summary>
    /// Holds all of the drawing state and the collected pages; the getters and setters below read
    /// and write it rather than any field of this class.
    /// </summary>
    private GraphicsRecorder2 _recorder;

    /// <summary>
    /// Destination for written pages, shared by reference with every copy made by the copy
    /// constructor; GetVersion tolerates it being null.
    /// </summary>
    private Stream _stream;

    public PageCanvas2(Stream stream)
    {
        _stream = stream;
        _recorder = new GraphicsRecorder2();
    }

    /// <summary>
    /// The recorder is sized from Dimensions only after base(size) has run.
    /// </summary>
    public PageCanvas2(Stream stream, Size size)
        : base(size)
    {
        _stream = stream;
        _recorder = new GraphicsRecorder2(Dimensions);
    }

    /// <summary>
    /// The copy gets its own recorder built from the source's recorder, but the same Stream
    /// instance, so both canvases write to one output.
    /// </summary>
    internal PageCanvas2(PageCanvas2 other)
        : base(other)
    {
        _recorder = new GraphicsRecorder2(other._recorder);
        _stream = other._stream;
    }

    internal override void __nff1dafe098f851bdc1d5db5a()
    {
        _recorder.__nff1dafe098f851bdc1d5db5a();
    }

    internal override void SetClip(CanvasState state)
    {
        // The base class is updated first, then the recorder, so both keep the same clip state.
        base.SetClip(state);
        _recorder.SetClip(state);
    }

    internal override Size GetDimensions()
    {
        return _recorder.GetDimensions();
    }

    internal override void SetDimensions(Size size)
    {
        _recorder.SetDimensions(size);
    }

    internal override Color GetTint()
    {
        return _recorder.GetTint();
    }

    internal override void SetTint(Color color)
    {
        _recorder.SetTint(color);
    }

    internal override float GetScale()
    {
        return _recorder.GetScale();
    }

    internal override void SetScale(float scale)
    {
        _recorder.SetScale(scale);
    }

    internal override Pen GetOutlinePen()
    {
        return _recorder.GetOutlinePen();
    }

    internal override void SetOutlinePen(Pen pen)
    {
        _recorder.SetOutlinePen(pen);
    }

    internal override Brush GetFill()
    {
        return _recorder.GetFill();
    }

    internal override void SetFill(Brush brush)
    {
        _recorder.SetFill(brush);
    }

    internal override Brush __nb3b4ec4d9fead441bf245f9b()
    {
        return _recorder.__nb3b4ec4d9fead441bf245f9b();
    }

    internal override void SetBackground(Brush brush)
    {
        _recorder.SetBackground(brush);
    }

    internal override ClipRegion2 __nfdba9b1932336ea9e0d8addd()
    {
        return _recorder.__nfdba9b1932336ea9e0d8addd();
    }

    internal override void SetEffect(ClipRegion2 region)
    {
        _recorder.SetEffect(region);
    }

    internal override void __n7004888a0b82becbe74731e0()
    {
        _recorder.__n7004888a0b82becbe74731e0();
    }

    internal override void __nfea8e18d0146ec296a91d26f()
    {
        _recorder.__nfea8e18d0146ec296a91d26f();
        // With no pages there is nothing to write, and the stream is left untouched.
        if (_recorder.GetPages() == null)
        {
            return;
        }
        // Clip is cast through object to PdfExportOptions, and those options decide the render
        // settings the writer is built with.
        WritePages(_recorder.GetPages(), _stream, (PdfExportOptions)(object)Clip);
        // Each page list is cleared and then the outer list, so a later call finds no pages and
        // the same boxes are not written a second time.
        foreach (List<ResizableBox> item in _recorder.GetPages())
        {
            item.Clear();
        }
        _recorder.GetPages().Clear();
    }

    internal override void EndClip()
    {
        _recorder.EndClip();
    }

    public void Finish()
    {
        _recorder.Finish();
    }

    public bool StartRun(string text)
    {
        return _recorder.StartRun(text);
    }

    public bool StartRun(float x, float y)
    {
        return _recorder.StartRun(x, y);
    }

    public void FinishLine()
    {
        _recorder.FinishLine();
    }

    public void CopyStateFrom(IBorderSettings other)
    {
        // The argument is cast to PageCanvas2, so any other IBorderSettings implementation throws
        // InvalidCastException here.
        _recorder.CopyStateFrom(((PageCanvas2)other)._recorder);
    }

    public int GetDepth()
    {
        return _recorder.GetDepth();
    }

    public int GetCount()
    {
        return _recorder.GetCount();
    }

    public void Rewind()
    {
        _recorder.Rewind();
    }

    public void Advance()
    {
        _recorder.Advance();
    }

    public void DrawText(string text)
    {
        _recorder.DrawText(text);
    }

    public void DrawText(int value)
    {
        _recorder.DrawText(value);
    }

    public void DrawTextAt(int index, string text)
    {
        _recorder.DrawTextAt(index, text);
    }

    public void DrawTextAt(PointF point, int index, string text)
    {
        _recorder.DrawTextAt(point, index, text);
    }

    public void DrawTextInRect(int index, RectangleF rect)
    {
        _recorder.DrawTextInRect(index, rect);
    }

    public IDictionary<int, List<RectangleF>> GetTextBoxes()
    {
        return _recorder.GetTextBoxes();
    }

    internal override DrawingElement Duplicate()
    {
        // The copy is built from the recorder before PushState runs on this canvas's recorder;
        // swapping the two lines would change the state the copy starts from.
        PageCanvas2 copy = new PageCanvas2(this);
        _recorder.PushState();
        return copy;
    }

    internal override void BeginClip()
    {
        _recorder.BeginClip();
    }

    internal override void ApplyPath(Matrix matrix, GraphicsPath path)
    {
        _recorder.ApplyPath(matrix, path);
    }

    internal override Matrix CreateMatrix()
    {
        return _recorder.CreateMatrix();
    }

    internal override void ApplyMatrix(Matrix matrix)
    {
        _recorder.ApplyMatrix(matrix);
    }

    internal override void __n892fece9082bb4022bf7ac5d(Matrix matrix)
    {
        _recorder.__n892fece9082bb4022bf7ac5d(matrix);
    }

    internal override void MoveTo(double x, double y)
    {
        _recorder.MoveTo(x, y);
    }

    internal override void Rotate(double angle)
    {
        _recorder.Rotate(angle);
    }

    internal override void LineTo(double x, double y)
    {
        _recorder.LineTo(x, y);
    }

    internal override void __ndea07b7c8f9a6679f0b19589(double x, double y)
    {
        _recorder.__ndea07b7c8f9a6679f0b19589(x, y);
    }

    internal override void AddPath(GraphicsPath path)
    {
        _recorder.AddPath(path);
    }

    internal override void SetPenWidth(float width)
    {
        _recorder.SetPenWidth(width);
    }

    internal override void SetLineCap(LineCap cap)
    {
        _recorder.SetLineCap(cap);
    }

    internal override void SetLineJoin(LineJoin join)
    {
        _recorder.SetLineJoin(join);
    }

    internal override void SetMiterLimit(float limit)
    {
        _recorder.SetMiterLimit(limit);
    }

    internal override void SetDashPattern(double[] dashes, double offset, DashCap cap, float width)
    {
        _recorder.SetDashPattern(dashes, offset, cap, width);
    }

    internal override void ApplyBrush(SolidBrush brush)
    {
        _recorder.ApplyBrush(brush);
    }

    internal override void ApplyBrush(LinearGradientBrush brush)
    {
        _recorder.ApplyBrush(brush);
    }

    internal override void ApplyBrush(TextureBrush brush)
    {
        _recorder.ApplyBrush(brush);
    }

    internal override void ApplyBrush(Brush brush)
    {
        _recorder.ApplyBrush(brush);
    }

    internal override void DrawPath(GraphicsPath path)
    {
        _recorder.DrawPath(path);
    }

    internal override void FillPath(GraphicsPath path)
    {
        _recorder.FillPath(path);
    }

    internal override void DrawText(string text, double x, double y)
    {
        DrawText(text, x, y, (double)__nfdba9b1932336ea9e0d8addd().__nfdba9b1932336ea9e0d8addd().bijb(text), null, false);
    }

    internal override void DrawText(string text, double x, double y, double maxWidth, MeshData mesh, bool flag = false)
    {
        _recorder.DrawText(text, x, y, maxWidth, mesh, flag);
    }

    internal override long GetVersion()
    {
        // Reports the stream's current length, or 0 when there is no stream, so the value grows as
        // pages are written; after 2048 bytes it returns 2048.
        return (_stream != null) ? _stream.Length : 0L;
    }

    private static void WritePages(List<List<ResizableBox>> pages, Stream stream, PdfExportOptions options)
    {
        // The first pass only counts boxes, so the array can be sized exactly and the same total
        // can be given to the writer.
        int count = 0;
        foreach (List<ResizableBox> page in pages)
        {
            count += page.Count;
        }
        int i = 0;
        ResizableBox[] boxes = new ResizableBox[count];
        // The second pass flattens the pages in order; with pages of 3 and 2 boxes, count is 5,
        // the first page fills boxes[0] to boxes[2] and the second fills boxes[3] and boxes[4].
        foreach (List<ResizableBox> page2 in pages)
        {
            foreach (ResizableBox box in page2)
            {
                boxes[i] = box;
                i++;
            }
        }
        ArchiveWriter3 writer = new ArchiveWriter3(stream, options.BuildRenderSettings(), count);
        // Two header values are set on the writer before any box is drawn: a string from
        // StringTable5 and the current local time.
        writer.exru().ejws(StringTable5.Lookup(-845045961));
        writer.exru().ejxo(DateTime.Now);
        // Every box goes through the visitor in array order, then Flush runs while the visitor is
        // still open; the using block disposes it afterwards.
        using (DrawingVisitor visitor = new DrawingVisitor(writer))
        {
            for (int j = 0; j < boxes.Length; j++)
            {
                visitor.Accept(boxes[j]);
            }
            visitor.Flush();
        }
    }

    internal void SetTitle(string title)
    {
        // The title is handed straight to the recorder's ExportElements, and nothing is kept on
        // the canvas.
        _recorder.ExportElements(title);
    }
}
