/*
 * A canvas that forwards drawing and state calls to an inner GraphicsCanvas and, on Finish, writes
 * the commands that canvas recorded through a PDF writer. Most overrides simply delegate. The
 * constructor adopts the inner canvas's internal handler, and DrawGlyphs pushes this canvas's
 * handler back before drawing. Output goes either to a stream given at construction, which stays
 * open, or to a resource created from the output provider, which WriteDocument disposes. Restore
 * and Finish read the document from the base class, so it must be set before either is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class RecordingCanvas : CanvasBase, IDocumentSink, IScopeHandler
{
    private const string ConstructorDeprecatedMessage = "This constructor has been deprecated starting from version 24.7 and will be hidden in version 24.10.";
    private const string MethodDeprecatedMessage = "This method has been deprecated starting from version 24.7 and will be hidden in version 24.10.";

    /// <summary>
    /// Receives the forwarded calls and holds the drawing state and recorded commands.
    /// </summary>
    private GraphicsCanvas _canvas;
    /// <summary>
    /// Caller-supplied output; when null, WriteDocument creates and disposes its own stream.
    /// </summary>
    private Stream _stream;
    /// <summary>
    /// Keeps its table default unless WriteDocument takes the output-provider path, which replaces
    /// it with the base name plus a suffix.
    /// </summary>
    private string _outputName = StringTable2.GetString(735841475);

    public RecordingCanvas()
    {
        _canvas = new GraphicsCanvas();
        // Both canvases start with the inner canvas's handler.
        SetInternalHandler(_canvas.GetInternalHandler());
    }

    public RecordingCanvas(System.IO.Stream file) : this()
    {
        _stream = file;
    }

    [Obsolete(ConstructorDeprecatedMessage, false)]
    protected internal RecordingCanvas(RecordingCanvas rhs) : base(rhs)
    {
        // The copy gets a new inner canvas built from the source's but refers to the same output
        // stream.
        _canvas = new GraphicsCanvas(rhs._canvas);
        _stream = rhs._stream;
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void Flush()
    {
        _canvas.Flush();
    }

    public override int GetLayerCount()
    {
        int count = _canvas.GetLayerCount();
        return count;
    }

    public override bool IsBound()
    {
        return true;
    }

    public override string GetOutputName()
    {
        string str = _outputName;
        return str;
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override CanvasBase Clone()
    {
        RecordingCanvas clone = new RecordingCanvas(this);
        _canvas.Invalidate();
        CanvasBase baseModel = clone;
        return baseModel;
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void Close()
    {
        _canvas.Close();
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void Restore()
    {
        // Passes this canvas's document to the inner canvas before the restore runs.
        _canvas.SetDocument(GetDocument());
        _canvas.Restore();
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void Finish()
    {
        _canvas.Finish();
        // Writing runs after the inner canvas finishes, so it sees the full command list.
        WriteDocument();
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void DrawLayout(float x, float y)
    {
        _canvas.DrawLayout(x, y);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void Save()
    {
        _canvas.Save();
    }

    internal override void SetMetadata(string info)
    {
        _canvas.SetMetadata(info);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void DrawRectangle(System.Drawing.RectangleF rect, System.Drawing.Pen pen, string info)
    {
        _canvas.DrawRectangle(rect, pen, info);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public void AddGlyph(string text, System.Drawing.PointF location)
    {
        _canvas.AddGlyph(text, location);
    }

    public void AddBox(int index, System.Drawing.RectangleF box)
    {
        _canvas.AddBox(index, box);
    }

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetBoxes()
    {
        return _canvas.GetBoxes();
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void SetMatrix(System.Drawing.Drawing2D.Matrix matrix)
    {
        _canvas.SetMatrix(matrix);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void ClipToPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        _canvas.ClipToPath(path);
    }

    public override System.Drawing.Pen GetStrokePen()
    {
        return _canvas.GetStrokePen();
    }

    public override void SetStrokePen(System.Drawing.Pen pen)
    {
        _canvas.SetStrokePen(pen);
    }

    public override Brush GetFillBrush()
    {
        return _canvas.GetFillBrush();
    }

    public override void SetFillBrush(Brush brush)
    {
        _canvas.SetFillBrush(brush);
    }

    public override float GetLineWidth()
    {
        return _canvas.GetLineWidth();
    }

    public override void SetLineWidth(float width)
    {
        _canvas.SetLineWidth(width);
    }

    public override float GetFontSize()
    {
        return _canvas.GetFontSize();
    }

    public override void SetFontSize(float size)
    {
        _canvas.SetFontSize(size);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void DrawGlyphs(string fontStr, float x, float y, List<GlyphInfo> glyphs)
    {
        // Copies this canvas's current handler to the inner canvas before each glyph draw.
        _canvas.SetInternalHandler(GetInternalHandler());
        _canvas.DrawGlyphs(fontStr, x, y, glyphs);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void BeginPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        // Runs this canvas's state preparation before the inner canvas begins the path.
        PrepareState();
        _canvas.BeginPath(path);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        _canvas.FillPath(path);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public override void DrawImage(System.Drawing.PointF pos, System.Drawing.SizeF defSize, byte[] image)
    {
        _canvas.DrawImage(pos, defSize, image);
    }

    internal void DrawImage(System.Drawing.PointF pos, System.Drawing.SizeF defSize, byte[] image, System.Drawing.RectangleF clip)
    {
        _canvas.DrawImage(pos, defSize, image, clip);
    }

    internal override void DrawCommands(System.Drawing.PointF pos, System.Drawing.SizeF defSize, string fileName, List<DrawCommand> commands, int currentPage)
    {
        _canvas.DrawCommands(pos, defSize, fileName, commands, currentPage);
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public void Begin()
    {
        _canvas.Begin();
    }

    [Obsolete(MethodDeprecatedMessage, false)]
    public void End()
    {
        _canvas.End();
    }

    private void WriteDocument()
    {
        Stream output;
        // A stream is created and disposed here only when none was supplied at construction.
        bool ownsStream = _stream == null;
        if (ownsStream)
        {
            // With neither a supplied stream nor an output provider there is nowhere to write, so
            // an IOException is thrown.
            if (GetOutputProvider() == null)
            {
                throw new IOException(StringTable2.GetString(735841522));
            }
            output = GetOutputProvider().CreateResource(GetBaseName() + StringTable2.GetString(734709422)).OpenStream();
            // Stores the same name used for the created resource, so GetOutputName reports it
            // afterwards.
            _outputName = GetBaseName() + StringTable2.GetString(734709422);
        }
        else
        {
            output = _stream;
        }

        try
        {
            // The cast requires the document to be an ExportDocument; any other type throws
            // InvalidCastException.
            DocumentInfo info = ((ExportDocument)GetDocument()).GetDocumentInfo();
            // The writer receives the recorded command count up front.
            PdfDocumentWriter writer = new PdfDocumentWriter(output, info, _canvas.GetCommands().Count);
            writer.GetInfo().SetProducer(StringTable2.GetString(735841519));
            writer.GetInfo().SetCreationDate(DateTime.Now);
            // Commands are written in recorded order; the using block disposes the content writer
            // after Close.
            using (PdfContentWriter contentWriter = new PdfContentWriter(writer))
            {
                foreach (DrawCommand command in _canvas.GetCommands())
                {
                    contentWriter.Write(command);
                }
                contentWriter.Close();
            }
        }
        finally
        {
            // An owned stream is disposed even when writing throws.
            if (ownsStream)
            {
                output.Dispose();
            }
        }
    }
}
