/*
 * Visitor that writes a page tree into a binary stream. The constructor sends all output through
 * PageBuilder2 into a MemoryStream and writes the preamble first. Each visit adds entries to the
 * table on top of a stack. Finish patches the header and then copies the buffer, or deflates it,
 * into the target stream. EnterEos pushes a page table and a content table and LeaveEos pops both,
 * so page content must be visited between those two calls. Nothing reaches the output stream until
 * Finish runs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

sealed internal class PageStreamWriter : NodeVisitor8
{
    private readonly Stream output;
    private PageBuilder2 builder;
    /// <summary>
    /// Visits add entries to the top table here. EnterEos pushes two tables and LeaveEos pops two.
    /// </summary>
    private Stack<TableWriter2> tables = new Stack<TableWriter2>();
    /// <summary>
    /// Scales by 20 on both axes and is used for the page outline and the content table entry,
    /// while VisitZkg scales text by the inverse factor of 0.05.
    /// </summary>
    private TransformMatrix4 baseTransform = new TransformMatrix4();
    private ResultCache resultCache = new ResultCache();
    private RecordMetadata metadata = new RecordMetadata();
    public PageStreamWriter(Stream stream, RecordMetadata properties, RenderOptions2 options)
    {
        output = stream;
        // Output is buffered in memory because Finish must seek back to patch the length and count
        // fields.
        builder = new PageBuilder2(new MemoryStream(), options);
        metadata = properties;
        // Runs after metadata is assigned, because Initialize writes the document properties from
        // it.
        Initialize();
        baseTransform.Scale(20f, 20f, MatrixOrder.Prepend);
    }
    public void Visit(Node5 node)
    {
        node.Accept(this);
    }
    private void Initialize()
    {
        PrinterCommandSender sender = new PrinterCommandSender(builder);
        sender.SendPrintMode(builder.GetOptions().GetIsEnabled());
        SampleDrawing sample = new SampleDrawing(builder);
        sample.RunSample();
        DocumentPropertiesWriter propertiesWriter = new DocumentPropertiesWriter(builder);
        propertiesWriter.WriteDocumentProperties(metadata);
        if (builder.GetOptions().GetIsVisible())
        {
            builder.GetWriter().WriteBytes(EmbeddedResources.GetHeaderedPayload());
            builder.InitializeFonts();
        }
    }
    public void Finish()
    {
        builder.Finish(builder.GetOptions().GetIsVisible());
        builder.GetWriter().WriteEnumAndIndex(ContentType2.End, 0);
        System.IO.Stream buffer = builder.GetWriter().GetWriter().BaseStream;
        // Writes the total buffer length as a 32-bit value at byte offset 4, so a 1000-byte buffer
        // stores 1000 there.
        buffer.Position = 4;
        builder.GetWriter().WriteInt32((int)buffer.Length);
        // Offset 19 gets a 16-bit count: the number of pages, plus 2 when the options are visible.
        // Three pages with visible options give 5.
        buffer.Position = 19;
        builder.GetWriter().WriteInt16((short)(builder.GetPages().Count + (builder.GetOptions().GetIsVisible() ? 2 : 0)));
        // Rewinds the buffer so that the copy or the compression reads it from the start.
        buffer.Position = 0;
        if (builder.GetOptions().GetIsEnabled())
        {
            WriteCompressed(buffer);
        }
        else
        {
            UtilityHelpers.CopyStream(buffer, output);
        }
    }
    public override void EnterEos(SizedItem item)
    {
        // This first handle names both the page and its outer table; the content table takes the
        // next handle.
        short handle = builder.NextHandle();
        builder.BeginPage(handle, item.GetSize());
        TableWriter2 pageTable = new TableWriter2(builder, handle);
        PushTable(pageTable);
        TableWriter2 contentTable = new TableWriter2(builder, builder.NextHandle());
        PushTable(contentTable);
        GraphicsPath2 path = new GraphicsPath2();
        ClosedPath outline = new ClosedPath();
        outline.AddRectangle(new RectangleF(0, 0, item.GetWidth(), item.GetHeight()));
        outline.SetClosed(true);
        path.AddChild(outline);
        // The copy is registered as a plain entry. The original then goes through AddPath, which
        // registers it again with baseTransform combined into its own transform.
        GraphicsPath2 pathCopy = path.DeepCopy();
        short pathId = builder.GetCurrentPage().RegisterAnnotation(pathCopy);
        pageTable.AddEntry(pathId, baseTransform, string.Empty, false);
        AddPath(path, baseTransform, pageTable);
        // Links the content table into the page table by its index, the same way ApplyStyle links
        // style tables.
        pageTable.AddEntry(contentTable.GetTableIndex(), baseTransform, null);
    }
    public override void LeaveEos(SizedItem item)
    {
        // Pops in the reverse order of EnterEos: the content table is stored as a form first, then
        // the page table is completed.
        builder.GetCurrentPage().AddForm(PopTable());
        TableWriter2 pageTable = PopTable();
        // In read-only mode, a rectangle the size of the page is added as the last page-table
        // entry before the page is completed.
        if (builder.GetOptions().GetIsReadOnly())
        {
            GraphicsPath2 frame = new GraphicsPath2();
            ClosedPath outline = new ClosedPath();
            outline.AddRectangle(new RectangleF(0, 0, item.GetWidth(), item.GetHeight()));
            outline.SetClosed(true);
            frame.AddChild(outline);
            frame.SetStrokePaint(new SolidFillBrush(ColorValue9.Transparent));
            frame.SetFillPaint(new StrokeStyle5(new SolidFillBrush(ColorValue9.Black), 1f));
            short frameId = builder.GetCurrentPage().RegisterAnnotation(frame);
            pageTable.AddEntry(frameId, baseTransform, string.Empty, false);
        }
        builder.CompletePage(pageTable);
    }
    public override void LeaveRwd(StyledElement3 element)
    {
        // Stack.Pop throws InvalidOperationException if no table is open at this point.
        builder.GetCurrentPage().AddForm(PopTable());
    }
    public override void VisitZkg(TextBlock2 block)
    {
        TableWriter2 table = PeekTable();
        short textId = builder.GetCurrentPage().RegisterXObject(block);
        if (block.GetBorder() != null)
        {
            // When the block has a border, its entries go into a new style table nested in the
            // current one.
            table = ApplyStyle(block.GetBorder(), table);
        }
        TransformMatrix4 transform = block.GetTree() != null ? block.GetTree().Clone() : new TransformMatrix4();
        // Prepending the scale applies it first, so text coordinates shrink by 20: a point at 100
        // becomes 5 before the block's own transform is applied.
        transform.Scale(0.05f, 0.05f, MatrixOrder.Prepend);
        GraphicsPath2 bounds = new GraphicsPath2();
        ClosedPath outline = new ClosedPath();
        // The top edge is the baseline Y minus the font ascent, so a baseline at 50 with an ascent
        // of 12 puts the top at 38.
        outline.AddRectangle(new RectangleF(block.GetLocation().X, block.GetLocation().Y - block.GetFont().GetAscent(), block.GetSize().Width, block.GetSize().Height));
        outline.SetClosed(true);
        bounds.AddChild(outline);
        short boundsId = builder.GetCurrentPage().RegisterAnnotation(bounds);
        // The bounds entry uses an identity transform, while the text entry below uses the scaled
        // one.
        table.AddEntry(boundsId, new TransformMatrix4(), string.Empty, false);
        if (block.GetBackgroundPath() != null)
        {
            AddPath(block.GetBackgroundPath(), block.GetTree(), table);
        }
        table.AddEntry(textId, transform, string.Empty);
    }
    public override void VisitPath(GraphicsPath2 path)
    {
        TableWriter2 table = PeekTable();
        if (path.GetBackgroundPath() != null)
        {
            AddPath(path.GetBackgroundPath(), path.GetTree(), table);
        }
        short pathId = builder.GetCurrentPage().RegisterAnnotation(path);
        table.AddEntry(pathId, path.GetTree(), string.Empty);
    }
    public override void VisitHk(EditableImage image)
    {
        // Transform can return null, and in that case nothing is drawn.
        image = image.Transform(this, resultCache, false, false);
        if (image != null)
        {
            DrawImage(image);
        }
    }
    public override void VisitPty(LabeledPoint point)
    {
        builder.RegisterFieldValue(point);
    }
    public override void VisitVqw(PositionedLabel label)
    {
        builder.RegisterValue(label);
    }
    /// <summary>
    /// The first 8 bytes, which include the length patched at offset 4, stay uncompressed;
    /// everything after them is deflated.
    /// </summary>
    private void WriteCompressed(Stream buffer)
    {
        BitWriter5 writer = new BitWriter5(output);
        byte[] header = new byte[8];
        buffer.Read(header, 0, header.Length);
        writer.WriteBytes(header);
        byte[] body = new byte[(int)(buffer.Length - header.Length)];
        buffer.Read(body, 0, body.Length);
        byte[] compressed = CompressionHelper2.Compress(body, CompressionAlgorithm.Deflate);
        writer.WriteBytes(compressed);
    }
    private void DrawImage(EditableImage image)
    {
        GraphicsPath2 path = new GraphicsPath2();
        ClosedPath outline = new ClosedPath();
        outline.AddRectangle(new RectangleF(0, 0, image.GetSize().Width, image.GetSize().Height));
        outline.SetClosed(true);
        path.AddChild(outline);
        // Draws a rectangle the size of the image and fills it through its stroke paint with the
        // image, then moves it to the image's location with a translation.
        path.SetStrokePaint(CreateImageFill(image));
        TableWriter2 table;
        TransformMatrix4 transform = new TransformMatrix4();
        transform.Translate(image.GetLocation().X, image.GetLocation().Y, MatrixOrder.Prepend);
        table = PeekTable();
        if (image.GetAttributes() != null)
        { table = ApplyStyle(image.GetAttributes(), table); }
        short pathId = builder.GetCurrentPage().RegisterAnnotation(path);
        table.AddEntry(pathId, transform, string.Empty);
    }
    private static ImageFill2 CreateImageFill(EditableImage image)
    {
        ImageFill2 fill = new ImageFill2(image.GetBytes());
        fill.SetWrapMode(WrapMode.Clamp);
        TransformMatrix4 transform = new TransformMatrix4();
        ScaledBounds bounds = ImageUtilities.LoadImage(image.GetBytes());
        SizeF size = image.GetSize();
        // Maps the image's own bounds onto the drawn size, so a 200-wide image drawn 100 wide gets
        // scaleX 0.5.
        float scaleX = size.Width / bounds.GetWidth();
        size = image.GetSize();
        float scaleY = size.Height / bounds.GetHeight();
        transform.Scale(scaleX, scaleY, MatrixOrder.Prepend);
        fill.SetTransform(transform);
        return fill;
    }
    private TableWriter2 ApplyStyle(ElementKey key, TableWriter2 table)
    {
        TableWriter2 styleTable = new TableWriter2(builder, builder.NextHandle());
        // The parent table refers to the new style table by its index, with a label formatted from
        // that same index.
        table.AddEntry(styleTable.GetTableIndex(), new TransformMatrix4(), string.Format(StringDecoder2.GetString(1580883979), styleTable.GetTableIndex()));
        builder.GetCurrentPage().SetPaint(styleTable.GetTableIndex(), key);
        table = styleTable;
        // The style table is stored as a form straight away and never pushed, so later sibling
        // entries still go into the parent table.
        builder.GetCurrentPage().AddForm(styleTable);
        return table;
    }
    private void AddPath(GraphicsPath2 path, TransformMatrix4 parent, TableWriter2 table)
    {
        short pathId = builder.GetCurrentPage().RegisterAnnotation(path);
        // A path without its own transform starts from identity, and a null parent leaves that
        // transform as it is.
        TransformMatrix4 transform = path.GetTree() != null ? path.GetTree().Clone() : new TransformMatrix4();
        if (parent != null)
        {
            transform.Multiply(parent, MatrixOrder.Prepend);
        }
        table.AddEntry(pathId, transform, string.Empty, true);
    }
    private void PushTable(TableWriter2 table)
    {
        tables.Push(table);
    }
    private TableWriter2 PopTable()
    {
        return tables.Pop();
    }
    private TableWriter2 PeekTable()
    {
        return tables.Peek();
    }
}
