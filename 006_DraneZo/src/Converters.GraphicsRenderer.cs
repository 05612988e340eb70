/*
 * Wraps an inner PageRenderer2 and forwards nearly all drawing, state and page calls to it, so the
 * inner renderer does the collecting. When rendering ends, the inner renderer finishes first, and
 * then its collected shapes are written page by page through an ArchiveWriter3 and a
 * DrawingVisitor. The output goes to a stream supplied at construction, or else to a part stream
 * opened from the anchor under the key plus a suffix. StartRenderProcInternal hands the source to
 * the child before the child starts, and the same source supplies the export options when writing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class PageRenderer4 : GraphicElement3, ITextPlacement, ISuspendable
{
    /// <summary>
    /// Receives every forwarded call; its GetShapes list is what WriteDocument counts and walks.
    /// </summary>
    private PageRenderer2 m_Child;
    /// <summary>
    /// Null means WriteDocument opens its own part stream and disposes it; a supplied stream
    /// belongs to the caller and is left open.
    /// </summary>
    private Stream m_mainStream;
    /// <summary>
    /// Label reported by GetLabelText; replaced by the key plus suffix after writing to an anchor
    /// part.
    /// </summary>
    private string m_ext = StringTable5.Lookup(-843644051);
    public PageRenderer4()
    {
        m_Child = new PageRenderer2();
        this.SetSlot(m_Child.GetSlot());
    }

    public PageRenderer4(Stream aStream) : this()
    {
        this.m_mainStream = aStream;
    }
    protected internal PageRenderer4(PageRenderer4 that) : base(that) 
    {
        this.m_Child = new PageRenderer2(that.m_Child);
        this.m_mainStream = that.m_mainStream;
    }

    internal override void Begin()
    {
        m_Child.Begin();
    }

    public override int GetDepth()
    {
        return m_Child.GetDepth();
    }
    
    internal override Boolean IsVisible()
    {
        return true;
    }
    
    internal override String GetLabelText()
    {
        return m_ext;
    }

    /// <summary>
    /// The copy is built from the child before Reset runs, so it takes the accumulated state while
    /// this renderer's child is cleared for further use.
    /// </summary>
    internal override GraphicElement3 GetOwner() 
    {
        var res = new PageRenderer4(this);
        this.m_Child.Reset();
        return res;
    }

    internal override void OnChanged()
    {
        m_Child.OnChanged();
    }

    internal override void StartRenderProcInternal()
    {
        m_Child.SetSource(GetSource());
        m_Child.StartRenderProcInternal();
    }

    internal override void EndRenderProcInternal()
    {
        // The child finishes first so its shape list is complete before it is counted and written.
        m_Child.EndRenderProcInternal();
        WriteDocument();
    }

    internal override void MoveTo(float x, float y)
    {
        m_Child.MoveTo(x, y);
    }

    internal override void Commit()
    {
        m_Child.Commit();
    }

    internal override void UpdateLabel(string text)
    {
        m_Child.UpdateLabel(text);
    }

    internal override void DrawBox(RectangleF rect, Pen pen, string text)
    {
        m_Child.DrawBox(rect, pen, text);
    }

    public void AddAnnotation(string text, PointF loc) 
    {
        m_Child.AddAnnotation(text, loc);
    }

    public void AddPageBounds(int page, RectangleF bounds) 
    {
        m_Child.AddPageBounds(page, bounds);
    }

    public IDictionary<int, List<RectangleF>> PageBounds()
    {
        return m_Child.PageBounds();
    }

    internal override void ApplyTransform(Matrix matrix)
    {
        m_Child.ApplyTransform(matrix);
    }

    internal override void AddPath(GraphicsPath path)
    {
        m_Child.AddPath(path);
    }

    internal override Pen GetOutlinePen()
    {
        return m_Child.GetOutlinePen();
    }

    internal override void SetOutlinePen(Pen pen)
    {
        m_Child.SetOutlinePen(pen);
    }

    internal override Brush GetFillBrush()
    {
        return m_Child.GetFillBrush();
    }

    internal override void SetFillBrush(Brush brush)
    {
        m_Child.SetFillBrush(brush);
    }

    internal override float GetScaleX()
    {
        return m_Child.GetScaleX();
    }

    internal override void SetScaleX(float value)
    {
        m_Child.SetScaleX(value);
    }

    internal override float GetScaleY()
    {
        return m_Child.GetScaleY();
    }

    internal override void SetScaleY(float value)
    {
        m_Child.SetScaleY(value);
    }

    internal override void AddTextRun(string text, float x, float y, List<GlyphRun> runs)
    {
        // The wrapper's slot is pushed to the child on every text run, since it may have changed
        // after the constructor copied it the other way.
        m_Child.SetSlot(GetSlot());
        m_Child.AddTextRun(text, x, y, runs);
    }

    internal override void FillPath(GraphicsPath path)
    {
        // Only filling adjusts the dash pattern first; DrawPath forwards unchanged.
        EnsureEvenDashPattern();
        m_Child.FillPath(path);
    }

    internal override void DrawPath(GraphicsPath path)
    {
        m_Child.DrawPath(path);
    }

    internal override void DrawImageBytes(PointF loc, SizeF size, byte[] bmpData)
    {
        m_Child.DrawImageBytes(loc, size, bmpData);
    }

    internal void DrawImage(PointF loc, SizeF size, byte[] bmpData, RectangleF region)
    {
        m_Child.DrawImageClipped(loc, size, bmpData, region);
    }

    internal override void DrawCached(PointF loc, SizeF sz, string text, List<ResizableBox> boxes, int footnoteTextBoxId)
    {
        m_Child.DrawCached(loc, sz, text, boxes, footnoteTextBoxId);
    }

    public void Suspend() 
    {
        m_Child.Suspend();
    }

    public void Resume() 
    {
        m_Child.Resume();
    }

    private void WriteDocument()
    {
        bool ownsStream = m_mainStream == null;
        Stream main;
        if (ownsStream)
        {
            // With no caller stream an anchor is required; without one this throws before any
            // output is written.
            if (GetAnchor() == null)
                throw new IOException(StringTable5.Lookup(-843644036));
            main = GetAnchor().GetStreamForPart(GetKey() + StringTable5.Lookup(-845115977)).ToStream();
            m_ext = GetKey() + StringTable5.Lookup(-845115977);
        }
        else
        {
            main = m_mainStream;
        }
        try
        {

        // Casting through object means a source of any other type throws InvalidCastException; the
        // outer finally still disposes an owned stream.
        PdfSaveOptions2 options = ((PdfExportOptions2)(object)GetSource()).ToCore();
        ArchiveWriter3 document = new ArchiveWriter3(main, options, this.m_Child.GetShapes().Count);
        document.GetInfo().SetCreator(StringTable5.Lookup(-843644143));
        document.GetInfo().SetCreationDate(System.DateTime.Now);
        DrawingVisitor writer = new DrawingVisitor(document);
        try
        {
            foreach (ResizableBox page in this.m_Child.GetShapes())
                writer.Accept(page);
            // Flush runs only after every page is visited; the inner finally disposes the visitor
            // even if a page throws.
            writer.Flush();
        }
        finally
        {
            ((System.IDisposable)writer).Dispose();
        }
        }
        finally
        {
            if (ownsStream)
                main.Dispose();
        }
    }
}
