/*
 * Walks a diagram's node tree and turns each page into a movie frame, buffering everything in an
 * in-memory writer that Finish later patches and writes to the output stream. The constructor
 * writes the preamble through Init. Each page visit pushes two entry tables onto a stack, drawings
 * push more, and text, geometry and images add entries to whichever table is on top. Leave calls
 * pop in reverse order and register each finished table, and the page table is handed over as the
 * frame's content; Finish must run once after all pages.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class SwfDocumentWriter : NodeVisitor
{
    /// <summary>
    /// Final destination; nothing reaches it until Finish copies or compresses the buffered movie
    /// into it.
    /// </summary>
    private Stream m_outStream;
    /// <summary>
    /// Buffers the whole movie in its own MemoryStream, so header fields can be patched once all
    /// pages are known.
    /// </summary>
    private PageWriter2 m_oleWriter;
    /// <summary>
    /// Holds EntryTable objects; the top one is the table that shapes, text and images currently
    /// add their entries to.
    /// </summary>
    private Stack m_groupIndexStack = new Stack();
    private TransformMatrix m_matrix = new TransformMatrix();
    /// <summary>
    /// Passed unchanged to every image conversion.
    /// </summary>
    private RenderSettings m_renderSettings = new RenderSettings();
    private RecordInfo m_recordInfo = new RecordInfo();

    public SwfDocumentWriter(Stream stream, RecordInfo recordInfo, SwfSettings settings)
    {
        this.m_outStream = stream;
        this.m_oleWriter = new PageWriter2(new MemoryStream(), settings);
        this.m_recordInfo = recordInfo;
        Init();

        // The factor of 20 turns points into SWF twips, e.g. a value of 612 becomes 12240; the
        // text matrix later undoes it with 0.05.
        m_matrix.Scale(20f, 20f, MatrixOrder.Prepend);
    }

    public void Accept(GeometrySegment segment)
    {
        segment.Apply(this);
    }

    private void Init()
    {
        // Order matters: device commands, records and document properties come before any page,
        // and the background record and fonts follow only when FlagB is set.
        PrinterCommands commands = new PrinterCommands(m_oleWriter);
        commands.WriteDeviceCommands(m_oleWriter.GetDocument().GetFlagA());

        RecordWriter recordWriter = new RecordWriter(m_oleWriter);
        recordWriter.WriteRecords();

        DocumentPropertiesExporter propertiesExporter = new DocumentPropertiesExporter(m_oleWriter);
        propertiesExporter.WriteDocumentProperties(m_recordInfo);

        if (m_oleWriter.GetDocument().GetFlagB())
        {
            m_oleWriter.GetReader().Write(SwfDefaults.GetBackgroundRecord());
            m_oleWriter.LoadFonts();
        }
    }

    public void Finish()
    {
        // Pending document output is closed and the end record, with zero length, is appended, so
        // the stream is complete before its length is read.
        m_oleWriter.Finish(m_oleWriter.GetDocument().GetFlagB());
        m_oleWriter.GetReader().WriteRecordType(EntryFlag2.End, 0);

        Stream baseStream = m_oleWriter.GetReader().Writer().BaseStream;
        // Patches the header: offset 4 gets the total length, offset 19 the page count plus two
        // when FlagB is set, e.g. 3 pages with FlagB give 5.
        baseStream.Position = 4L;
        m_oleWriter.GetReader().WriteInt((int) baseStream.Length);
        baseStream.Position = 19L;
        m_oleWriter.GetReader().WriteShort((short) (m_oleWriter.GetPages().Count + ((m_oleWriter.GetDocument().GetFlagB()) ? 2 : 0)));
        // Rewound so that the copy or the compression reads from the start.
        baseStream.Position = 0L;

        // With FlagA the body is compressed; otherwise the buffer is copied byte for byte.
        if (m_oleWriter.GetDocument().GetFlagA())
        {
            WriteWithHeader(baseStream);
            return;
        }
        DataConversionHelper.CopyStream(baseStream, m_outStream);
    }

    public override void Visit(PageSetup page)
    {
        short pageId = m_oleWriter.NextId();
        m_oleWriter.BeginPage(pageId, page.GetSize());

        // The page table sits below the content table on the stack, and the content table receives
        // every shape visited until Leave.
        EntryTable pageTable = new EntryTable(m_oleWriter, pageId);
        PushGroupingShape(pageTable);

        EntryTable contentTable = new EntryTable(m_oleWriter, m_oleWriter.NextId());
        PushGroupingShape(contentTable);

        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        // Sides are divided by 72, e.g. a 720-wide page gives a rectangle 10 wide before any
        // matrix is applied.
        path.AppendRectangle(new RectangleF(0f, 0f, page.GetWidth() / 72f, page.GetHeight() / 72f));
        path.Closed(true);
        geometry.AddSegment(path);

        // The rectangle goes in twice: a registered clone as a plain entry, then the original
        // through WriteGeometry with m_matrix combined into its transform.
        ShapeGeometry clone = geometry.Clone();
        short cloneId = m_oleWriter.GetCurrentPage().Register(clone);
        pageTable.AddEntry(cloneId, m_matrix, string.Empty, false);

        WriteGeometry(geometry, m_matrix, pageTable);

        // The content table's id is added after both rectangle entries.
        pageTable.AddEntry(contentTable.Kind(), m_matrix, null);
    }

    public override void Leave(PageSetup page)
    {
        // Pops in reverse push order: the content table is registered first, then the page table
        // is taken off to receive the optional border.
        m_oleWriter.GetCurrentPage().Register(PopGroupingShape());
        EntryTable pageTable = PopGroupingShape();

        if (m_oleWriter.GetDocument().GetFlagC())
        {
            // The border is a full-page rectangle with an empty fill and a black line of width 1.
            ShapeGeometry border = new ShapeGeometry();
            GeometryPath path = new GeometryPath();
            path.AppendRectangle(new RectangleF(0f, 0f, page.GetWidth(), page.GetHeight()));
            path.Closed(true);
            border.AddSegment(path);
            border.SetGeometryTarget(new SolidFillShape(ArgbColor.Empty));
            border.SetOwner(new LineStyle2(new SolidFillShape(ArgbColor.Black), 1f));

            short borderId = m_oleWriter.GetCurrentPage().Register(border);
            pageTable.AddEntry(borderId, m_matrix, string.Empty, false);
        }

        m_oleWriter.AddPageContent(pageTable);
    }

    public override void Visit(Drawing2 drawing)
    {
        // The drawing's format geometry goes into the parent table before the entry for the
        // drawing's own table.
        EntryTable parent = PeekGroupingShape();
        EntryTable table = new EntryTable(m_oleWriter, m_oleWriter.NextId());

        if (drawing.GetFormat() != null)
        {
            WriteGeometry(drawing.GetFormat(), drawing.GetDocument(), parent);
        }

        string name = string.Empty;
        // Only drawings with text get a name, built from the string table and the table id, and
        // the text is registered under that id.
        if (drawing.Text() != null)
        {
            name = string.Format(StringTable.GetString2(-231347246), table.Kind());
            m_oleWriter.GetCurrentPage().Register(table.Kind(), drawing.Text());
        }

        parent.AddEntry(table.Kind(), drawing.GetDocument(), name);
        // Pushed last, so child nodes visited before Leave land in this drawing's table; Leave
        // pops and registers it.
        PushGroupingShape(table);
    }

    public override void Leave(Drawing2 drawing)
    {
        m_oleWriter.GetCurrentPage().Register(PopGroupingShape());
    }

    public override void Visit(TextShape text)
    {
        EntryTable table = PeekGroupingShape();
        short textId = m_oleWriter.GetCurrentPage().Register(text);

        // With a parent set, the rectangle, format and text entries go into a new table nested in
        // the current one.
        if (text.GetParent() != null)
        {
            table = AddHyperlinkTable(text.GetParent(), table);
        }

        TransformMatrix matrix = text.GetDocument() != null ? text.GetDocument().Clone() : new TransformMatrix();
        matrix.Scale(0.05f, 0.05f, MatrixOrder.Prepend);

        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        // The top edge is moved up by the ascent, e.g. Y 100 with ascent 12 gives a top of 88/72.
        path.AppendRectangle(new RectangleF(
            text.GetLocation().X / 72f,
            (text.GetLocation().Y - text.GetTextStyle().GetAscent()) / 72f,
            text.GetBounds().Width / 72f,
            text.GetBounds().Height / 72f));
        path.Closed(true);
        geometry.AddSegment(path);

        short geometryId = m_oleWriter.GetCurrentPage().Register(geometry);
        // Added with an identity matrix, unlike the text entry, which carries the scaled matrix.
        table.AddEntry(geometryId, new TransformMatrix(), string.Empty, false);

        if (text.GetFormat() != null)
        {
            WriteGeometry(text.GetFormat(), text.GetDocument(), table);
        }

        // Entries in the table thus run rectangle, format geometry, then text.
        table.AddEntry(textId, matrix, string.Empty);
    }

    public override void Visit(ShapeGeometry geometry)
    {
        EntryTable table = PeekGroupingShape();

        if (geometry.GetFormat() != null)
        {
            WriteGeometry(geometry.GetFormat(), geometry.GetDocument(), table);
        }

        short geometryId = m_oleWriter.GetCurrentPage().Register(geometry);
        table.AddEntry(geometryId, geometry.GetDocument(), string.Empty);
    }

    public override void Visit(EmbeddedImage image)
    {
        // Conversion may return null, and then the image adds nothing.
        image = image.ConvertImage(this, m_renderSettings, false, false, false, null);
        if (image != null)
        {
            WriteImage(image);
        }
    }

    public override void Enter(PointLabel label)
    {
        m_oleWriter.RegisterLabel(label);
    }

    public override void Enter(ControlPoint2 point)
    {
        m_oleWriter.RegisterShape(point);
    }

    #region Private Methods
    private void WriteWithHeader(Stream drawing)
    {
        SumHelper header = new SumHelper(m_outStream);
        byte[] headerBytes = new byte[8];
        // The first eight bytes are written as they are and only the rest is zlib-compressed, e.g.
        // a 1000-byte buffer leaves a 992-byte body to compress.
        drawing.Read(headerBytes, 0, headerBytes.Length);
        header.Write(headerBytes);

        byte[] bodyBytes = new byte[(int) (drawing.Length - headerBytes.Length)];
        drawing.Read(bodyBytes, 0, bodyBytes.Length);
        byte[] compressed = StreamCompression.Compress(bodyBytes, CompressionMethod.Zlib);
        header.Write(compressed);
    }

    private void WriteImage(EmbeddedImage image)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        // The rectangle sits at the origin and is filled with the texture; the translation below
        // moves it to the image's location.
        path.AppendRectangle(new RectangleF(0f, 0f, image.GetSize().Width, image.GetSize().Height));
        path.Closed(true);
        geometry.AddSegment(path);
        geometry.SetGeometryTarget(CreateTextureBrush(image));

        TransformMatrix matrix = new TransformMatrix();
        matrix.Translate(image.GetLocation().X, image.GetLocation().Y, MatrixOrder.Prepend);

        EntryTable table = PeekGroupingShape();
        if (image.GetOptions() != null)
        {
            table = AddHyperlinkTable(image.GetOptions(), table);
        }

        short geometryId = m_oleWriter.GetCurrentPage().Register(geometry);
        table.AddEntry(geometryId, matrix, string.Empty);
    }

    private TextureBrushSettings CreateTextureBrush(EmbeddedImage image)
    {
        TextureBrushSettings brush = new TextureBrushSettings(image.GetImageData());
        brush.SetWrapMode(WrapMode.Clamp);

        TransformMatrix matrix = new TransformMatrix();
        ShapeBounds bounds = ImageFormatDetector.GetImageInfo(image.GetImageData());
        float scaleX, scaleY;
        SizeF size = image.GetSize();
        // Maps image pixels onto the drawn size, e.g. 200 by 100 drawn from 400 by 400 data gives
        // 0.5 and 0.25; Clamp keeps the texture from repeating past its edge.
        scaleX = size.Width / bounds.GetWidth();
        scaleY = image.GetSize().Height / bounds.GetHeight();
        matrix.Scale(scaleX, scaleY, MatrixOrder.Prepend);

        brush.SetTransform(matrix);
        return brush;
    }

    private EntryTable AddHyperlinkTable(ShapeHyperlink hyperlink, EntryTable parent)
    {
        // Creates a child table, names its entry in the parent, registers the hyperlink under the
        // child's id and registers the child; the child is returned but never pushed, so it
        // collects entries only for the current element.
        EntryTable table = new EntryTable(m_oleWriter, m_oleWriter.NextId());
        parent.AddEntry(table.Kind(), new TransformMatrix(), string.Format(StringTable.GetString2(-231347246), table.Kind()));
        m_oleWriter.GetCurrentPage().Register(table.Kind(), hyperlink);
        parent = table;
        m_oleWriter.GetCurrentPage().Register(table);
        return parent;
    }

    private void WriteGeometry(ShapeGeometry geometry, TransformMatrix transform, EntryTable table)
    {
        short geometryId = m_oleWriter.GetCurrentPage().Register(geometry);
        // Starts from the geometry's own transform, or identity when it has none, and combines the
        // given transform in prepend order; a null transform leaves the geometry's own.
        TransformMatrix matrix = geometry.GetDocument() != null ? geometry.GetDocument().Clone() : new TransformMatrix();
        if (transform != null)
        {
            matrix.Multiply(transform, MatrixOrder.Prepend);
        }
        table.AddEntry(geometryId, matrix, string.Empty, true);
    }

    private void PushGroupingShape(EntryTable table)
    {
        this.m_groupIndexStack.Push(table);
    }

    private EntryTable PopGroupingShape()
    {
        // Pop and Peek throw InvalidOperationException on an empty stack, so shapes can only be
        // visited inside a page.
        return (EntryTable) this.m_groupIndexStack.Pop();
    }

    private EntryTable PeekGroupingShape()
    {
        return (EntryTable) this.m_groupIndexStack.Peek();
    }

    #endregion
}
