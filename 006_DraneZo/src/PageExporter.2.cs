/*
 * Collects drawing calls by passing nearly every one straight to a PageRenderer2, then, once
 * drawing ends, renders the collected pages through an SvgExporter and writes them out as UTF-8
 * text. Open must come before the drawing calls, and End triggers the export. In last-page mode,
 * only the final page is written, into an in-memory stream that GetOutputStream returns. Otherwise
 * each page becomes its own entry created through GetAnchor().
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

internal sealed class PageExporter : GraphicElement3, ITextPlacement, ISuspendable, IColorSink
{
  /// <summary>
  /// Holds all drawn state; a copy made with the copy constructor gets its own renderer built from
  /// this one.
  /// </summary>
  private PageRenderer2 renderer;
  /// <summary>
  /// Stays null unless last-page export ran; this class never disposes it, so it stays readable
  /// afterwards.
  /// </summary>
  private Stream outputStream;
  private bool lastPageOnly;
  /// <summary>
  /// Overwritten by WritePage for each page written to an anchor entry, so after a multi-page
  /// export it reflects the last page written.
  /// </summary>
  private string labelText = StringTable5.Lookup(-843644104);

  public PageExporter()
  {
    renderer = new PageRenderer2();
    // The exporter takes on the renderer's slot so both start with the same one.
    SetSlot(renderer.GetSlot());
  }

  internal PageExporter(bool lastPageOnly) : this()
  {
    this.lastPageOnly = lastPageOnly;
  }

  protected internal PageExporter(PageExporter other) : base(other)
  {
    renderer = new PageRenderer2(other.renderer);
    lastPageOnly = other.lastPageOnly;
  }

  internal Stream GetOutputStream()
  {
    return outputStream;
  }

  internal override void Begin()
  {
    renderer.Begin();
  }

  public override int GetDepth()
  {
    return renderer.GetDepth();
  }

  internal override bool IsVisible()
  {
    return true;
  }

  internal override string GetLabelText()
  {
    return labelText;
  }

  internal override GraphicElement3 GetOwner()
  {
    // The copy is made before the reset so it keeps the current renderer state; this instance's
    // renderer is then cleared.
    PageExporter copy = new PageExporter(this);
    renderer.Reset();
    return copy;
  }

  internal override void OnChanged()
  {
    renderer.OnChanged();
  }

  internal override void Open()
  {
    // The renderer needs the source before Open runs.
    renderer.SetSource(GetSource());
    renderer.Open();
  }

  internal override void End()
  {
    renderer.End();
    // The renderer is ended before export so that all shapes are complete when pages are read from
    // it.
    ExportPages();
  }

  internal override void MoveTo(float x, float y)
  {
    renderer.MoveTo(x, y);
  }

  internal override void Commit()
  {
    renderer.Commit();
  }

  internal override void UpdateLabel(string label)
  {
    renderer.UpdateLabel(label);
  }

  internal override void DrawBox(RectangleF bounds, Pen pen, string label)
  {
    renderer.DrawBox(bounds, pen, label);
  }

  public void AddAnnotation(string text, PointF location)
  {
    renderer.AddAnnotation(text, location);
  }

  public void AddPageBounds(int pageIndex, RectangleF bounds)
  {
    renderer.AddPageBounds(pageIndex, bounds);
  }

  public IDictionary<int, List<RectangleF>> PageBounds()
  {
    return renderer.PageBounds();
  }

  internal override void ApplyTransform(Matrix matrix)
  {
    renderer.ApplyTransform(matrix);
  }

  internal override void AddPath(GraphicsPath path)
  {
    renderer.AddPath(path);
  }

  internal override Pen GetOutlinePen()
  {
    return renderer.GetOutlinePen();
  }

  internal override void SetOutlinePen(Pen pen)
  {
    renderer.SetOutlinePen(pen);
  }

  internal override Brush GetFillBrush()
  {
    return renderer.GetFillBrush();
  }

  internal override void SetFillBrush(Brush brush)
  {
    renderer.SetFillBrush(brush);
  }

  internal override float GetScaleX()
  {
    return renderer.GetScaleX();
  }

  internal override void SetScaleX(float scale)
  {
    renderer.SetScaleX(scale);
  }

  internal override float GetScaleY()
  {
    return renderer.GetScaleY();
  }

  internal override void SetScaleY(float scale)
  {
    renderer.SetScaleY(scale);
  }

  internal override void AddTextRun(string text, float x, float y, List<GlyphRun> runs)
  {
    // Syncs this element's current slot into the renderer before each text run, because the slot
    // may have changed since construction.
    renderer.SetSlot(GetSlot());
    renderer.AddTextRun(text, x, y, runs);
  }

  internal override void FillPath(GraphicsPath path)
  {
    renderer.FillPath(path);
  }

  internal override void DrawPath(GraphicsPath path)
  {
    renderer.DrawPath(path);
  }

  internal override void DrawImageBytes(PointF location, SizeF size, byte[] data)
  {
    renderer.DrawImageBytes(location, size, data);
  }

  internal void DrawImage(PointF location, SizeF size, byte[] data, RectangleF clip)
  {
    renderer.DrawImageClipped(location, size, data, clip);
  }

  internal override void DrawCached(PointF location, SizeF size, string key, List<ResizableBox> boxes, int index)
  {
    renderer.DrawCached(location, size, key, boxes, index);
  }

  public void Suspend()
  {
    renderer.Suspend();
  }

  public void Resume()
  {
    renderer.Resume();
  }

  void IColorSink.ApplyOutline(int index, Color color, float width)
  {
    renderer.ApplyOutline(index, color, width);
  }

  private void ExportPages()
  {
    SvgExporter exporter = new SvgExporter(renderer.GetShapes(), GetKey() + StringTable5.Lookup(-844750343), false, RectangleF.Empty, true);
    
    if (lastPageOnly)
    {
      // With depth 0, last-page mode falls through to the loop below and writes every page to
      // anchor entries.
      if (renderer.GetDepth() > 0)
      {
        outputStream = new MemoryStream();
        // Index is depth minus one, e.g. depth 3 writes page index 2.
        WritePage(exporter, renderer.GetDepth() - 1, outputStream);
        return;
      }
    }

    for (int i = 0; i < renderer.GetShapes().Count; i++)
    {
      WritePage(exporter, i, null);
    }
  }

  private void PreparePage(ResizableBox page)
  {
    var group = new GroupElement2();
    group.CopyFrom(page);
    page.Clear();
    page.Add(group);
  }

  private void WritePage(SvgExporter exporter, int pageIndex, Stream target)
  {
    // Without a caller stream, the anchor is the only place to open an output entry.
    if (target == null && GetAnchor() == null)
    {
      throw new IOException(StringTable5.Lookup(-843644036));
    }

    ExportOptions3 options = (ExportOptions3)GetSource();

    if (target == null)
    {
      // Inside this branch target is always null, so the choice depends only on whether depth
      // exceeds 1.
      labelText = renderer.GetDepth() > 1 && target == null
              ? string.Format(StringTable5.Lookup(-843643945), GetKey())
              : string.Format(StringTable5.Lookup(-844173543), GetKey());
    }

    ResizableBox page = renderer.GetShapes()[pageIndex];
    PreparePage(page);
    string html = exporter.RenderPage(pageIndex);
    byte[] bytes = Encoding.UTF8.GetBytes(html);

    int offset;
    // File names use a one-based page number when there are several pages, e.g. index 0 becomes 1.
    string fileName = renderer.GetDepth() > 1
        ? string.Format(StringTable5.Lookup(-843643931), GetKey(), pageIndex + 1) : string.Format(StringTable5.Lookup(-844173543), GetKey());
    Stream stream = target != null ? target : GetAnchor().CreateEntry(fileName).OpenStream();
    try
    {
      // Writes in blocks of at most 4096 bytes; 10000 bytes go out as 4096, 4096 and 1808.
      for (offset = 0; offset < bytes.Length; offset += 4096)
      {
        stream.Write(bytes, offset, Math.Min(4096, bytes.Length - offset));
      }
      stream.Flush();
    }
    finally
    {
      // Only a stream opened here is disposed; a caller-supplied target, such as the last-page
      // MemoryStream, stays open.
      if (target == null)
      {
        stream.Dispose();
      }
    }
  }
}
