/*
 * Forwards nearly every drawing and state call to an inner GraphicsCanvas, then turns the draw
 * commands it gathered into text pages. Export runs the inner canvas's export first, and
 * WriteOutput then renders each command to a UTF-8 string through ExportOptions. In single-stream
 * mode only the last page is written, into a MemoryStream that GetOutputStream exposes. Otherwise
 * each page goes to its own resource from dics(), and outputName is rewritten as that happens.
 * AttachSource must hand dico() to the inner canvas before the inner canvas attaches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class MarkupCanvas : CanvasBase, IDocumentSink, IScopeHandler, IColorSetter
{
    /// <summary>
    /// Receives all drawing calls; each instance owns its own, created new or copied from a source
    /// canvas.
    /// </summary>
    private GraphicsCanvas canvas;

    /// <summary>
    /// Stays null until WriteOutput runs in single-stream mode with at least one slide.
    /// </summary>
    private Stream outputStream;

    private string outputName = StringTable2.eqpa(735841462);

    /// <summary>
    /// When true and a slide exists, only the last page is written, into memory instead of a
    /// resource.
    /// </summary>
    private bool singleStream = false;

    public MarkupCanvas()
    {
        canvas = new GraphicsCanvas();
        // Copies the inner canvas's dicu() value onto this instance so both start with the same
        // value.
        dicv(canvas.dicu());
    }

    internal MarkupCanvas(bool singleStream)
        : this()
    {
        this.singleStream = singleStream;
    }

    [Obsolete("This constructor has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    protected internal MarkupCanvas(MarkupCanvas source)
        : base(source)
    {
        // Only the inner canvas is copied here, so singleStream stays false and outputStream null
        // in the copy.
        canvas = new GraphicsCanvas(source.canvas);
    }

    internal Stream GetOutputStream()
    {
        return outputStream;
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void Close()
    {
        canvas.Close();
    }

    [SpecialName]
    public override int GetSlideCount()
    {
        return canvas.GetSlideCount();
    }

    [SpecialName]
    public override bool __nb8bdf05f66ec87edcc7035ca()
    {
        return true;
    }

    [SpecialName]
    public override string __nefe64748a58106e1d3aedb41()
    {
        return outputName;
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override CanvasBase CloneDocument()
    {
        MarkupCanvas clone = new MarkupCanvas(this);
        // This call goes to this instance's inner canvas after the clone is built, not to the
        // clone's.
        canvas.__n2fbd8949ffb7a51c5abcacb3();
        return clone;
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __na8584c53fdea384dd450a5a6()
    {
        canvas.__na8584c53fdea384dd450a5a6();
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void AttachSource()
    {
        // The inner canvas needs dico() before its own AttachSource runs.
        canvas.dicp(dico());
        canvas.AttachSource();
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void Export()
    {
        // The inner export must come first, because WriteOutput reads the commands from cquf().
        canvas.Export();
        WriteOutput();
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __nbd94d13ffeee8ed9e5e5348e(float x, float y)
    {
        canvas.__nbd94d13ffeee8ed9e5e5348e(x, y);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __n182b386b81992698401dbced()
    {
        canvas.__n182b386b81992698401dbced();
    }

    internal override void SetExportName(string name)
    {
        canvas.SetExportName(name);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __n0cf0abedaacdb67e5a50ae1c(RectangleF rect, Pen pen, string text)
    {
        canvas.__n0cf0abedaacdb67e5a50ae1c(rect, pen, text);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public void AddGlyph(string text, PointF position)
    {
        canvas.AddGlyph(text, position);
    }

    public void AddBox(int page, RectangleF box)
    {
        canvas.AddBox(page, box);
    }

    [SpecialName]
    public IDictionary<int, List<RectangleF>> GetBoxes()
    {
        return canvas.GetBoxes();
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __nefa9818c57a085afbd837005(Matrix matrix)
    {
        canvas.__nefa9818c57a085afbd837005(matrix);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void FillPath(GraphicsPath path)
    {
        canvas.FillPath(path);
    }

    [SpecialName]
    public override Pen __nbb4f1ff9b50bd46e9e5beec9()
    {
        return canvas.__nbb4f1ff9b50bd46e9e5beec9();
    }

    [SpecialName]
    public override void OutlinePen(Pen pen)
    {
        canvas.OutlinePen(pen);
    }

    [SpecialName]
    public override Brush FillBrush()
    {
        return canvas.FillBrush();
    }

    [SpecialName]
    public override void FillBrush(Brush brush)
    {
        canvas.FillBrush(brush);
    }

    [SpecialName]
    public override float LineWidth()
    {
        return canvas.LineWidth();
    }

    [SpecialName]
    public override void LineWidth(float width)
    {
        canvas.LineWidth(width);
    }

    [SpecialName]
    public override float Opacity()
    {
        return canvas.Opacity();
    }

    [SpecialName]
    public override void __nf589fe5dea7dec1cac37330b(float value)
    {
        canvas.__nf589fe5dea7dec1cac37330b(value);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void DrawTextRun(string text, float x, float y, List<GlyphInfo> glyphs)
    {
        // Pushes this instance's current dicu() value down before every run, so the inner canvas
        // draws with it.
        canvas.dicv(dicu());
        canvas.DrawTextRun(text, x, y, glyphs);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void ClipPath(GraphicsPath path)
    {
        canvas.ClipPath(path);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void AddPath(GraphicsPath path)
    {
        canvas.AddPath(path);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public override void __nbab4be60b8451912dcd0efd6(PointF position, SizeF size, byte[] data)
    {
        canvas.__nbab4be60b8451912dcd0efd6(position, size, data);
    }

    internal void __nbab4be60b8451912dcd0efd6(PointF position, SizeF size, byte[] data, RectangleF bounds)
    {
        canvas.__nbab4be60b8451912dcd0efd6(position, size, data, bounds);
    }

    internal override void DrawTextBlock(PointF position, SizeF size, string text, List<DrawCommand> commands, int flags)
    {
        canvas.DrawTextBlock(position, size, text, commands, flags);
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public void Begin()
    {
        canvas.Begin();
    }

    [Obsolete("This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.", false)]
    public void End()
    {
        canvas.End();
    }

    void IColorSetter.SetColorStop(int index, Color color, float position)
    {
        canvas.cqum(index, color, position);
    }

    private void WriteOutput()
    {
        // The options hold the command list and a name made from dicq() plus a fixed suffix.
        ExportOptions options = new ExportOptions(canvas.cquf(), dicq() + StringTable2.eqpa(734830369), false, RectangleF.Empty, true);
        // With zero slides the per-page loop runs instead; with 3 slides in single-stream mode
        // only index 2 is written.
        if (singleStream && canvas.GetSlideCount() > 0)
        {
            outputStream = new MemoryStream();
            WritePage(options, canvas.GetSlideCount() - 1, outputStream);
        }
        else
        {
            for (int i = 0; i < canvas.cquf().Count; i++)
            {
                // A null target makes WritePage open a resource for this page.
                WritePage(options, i, null);
            }
        }
    }

    private void PrepareCommand(DrawCommand command)
    {
        RenderContext context = new RenderContext();
        // The context is bound to the command before the command's two calls, which run in this
        // order.
        context.bwht(command);
        command.__n83beb8a23d66884a97cccc7e();
        command.__n5771c6a38c2051f38a9720b2(context);
    }

    private void WritePage(ExportOptions options, int index, Stream target)
    {
        // Writing to resources needs dics(); an explicit target skips this check.
        if (target == null && dics() == null)
        {
            throw new IOException(StringTable2.eqpa(735841522));
        }
        // The cast result is discarded, but it throws InvalidCastException if dico() holds a
        // non-null object of another type.
        _ = (DocumentHandle)dico();
        if (target == null)
        {
            // The multi-page pattern is used when there is more than one slide, otherwise the
            // single pattern; both are formatted with dicq().
            outputName = ((canvas.GetSlideCount() > 1 && target == null) ? string.Format(StringTable2.eqpa(735841449), dicq()) : string.Format(StringTable2.eqpa(734293962), dicq()));
        }
        DrawCommand command = canvas.cquf()[index];
        PrepareCommand(command);
        // epmw(index) yields the page's text, which is then encoded as UTF-8.
        string s = options.epmw(index);
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        // Resource names are 1-based, so index 0 is numbered 1; a single slide gets the plain name
        // with no number.
        string result = ((canvas.GetSlideCount() > 1) ? string.Format(StringTable2.eqpa(735841371), dicq(), index + 1) : string.Format(StringTable2.eqpa(734293962), dicq()));
        Stream resource = ((target == null) ? dics().__nec288e629ac4045ef6eb09f9(result).ergk() : target);
        try
        {
            // Writes in 4096-byte chunks; 10000 bytes go out as 4096, 4096 and 1808.
            for (int i = 0; i < bytes.Length; i += 4096)
            {
                resource.Write(bytes, i, Math.Min(4096, bytes.Length - i));
            }
            resource.Flush();
        }
        finally
        {
            // Only streams opened here are disposed; a caller's target stays open so
            // GetOutputStream can return it, with its position left at the end.
            if (target == null)
            {
                resource.Dispose();
            }
        }
    }
}
