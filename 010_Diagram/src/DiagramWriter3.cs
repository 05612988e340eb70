/*
 * Visitor that renders a node tree onto pages of a PageStreamWriter. Visiting a PageSetup opens a
 * page with its width and height, and leaving it closes that page. Drawings, text shapes,
 * geometries and images visited in between go to the writer's current page, so they must be
 * visited while a page is open. Flush finishes the writer, and GetResult returns the resources it
 * collected.
 */
using System.IO;
using Aspose.Diagram.Saving;

internal sealed class DiagramWriter3 : NodeVisitor

{
    private readonly PageStreamWriter writer;
    private string outputName;
    /// <summary>
    /// One settings instance is reused for every image conversion.
    /// </summary>
    private readonly RenderSettings renderSettings = new RenderSettings();
    public DiagramWriter3(Stream stream, string first, string second)
    {
        writer = new PageStreamWriter(stream, first, second);
    }

    public DiagramWriter3(Stream stream, Aspose.Diagram.StreamProviderOptions options, Aspose.Diagram.Saving.IStreamProvider provider, string name)
    {
        writer = new PageStreamWriter(stream, options, provider, name);
    }

    /// <summary>
    /// Entry point: the segment drives the traversal by calling back into this visitor.
    /// </summary>
    public void Accept(GeometrySegment segment)
    {
        segment.Apply((NodeVisitor)this);
    }

    /// <summary>
    /// Call once traversal is complete.
    /// </summary>
    public void Flush()
    {
        writer.Finish();
    }

    public override void Visit(PageSetup page)
    {
        writer.BeginPage((page).GetWidth(), (page).GetHeight());
    }

    public override void Leave(PageSetup page)
    {
        writer.EndPage();
    }

    public override void Visit(Drawing2D drawing)
    {
        (writer.GetCurrentPage()).ppj(drawing);
    }

    public override void Leave(Drawing2 drawing)
    {
        (writer.GetCurrentPage()).ppk();
    }

    public override void Visit(TextShape shape)
    {
        (writer.GetCurrentPage()).ppj(shape, true);
    }

    public override void Visit(ShapeGeometry geometry)
    {
        (writer.GetCurrentPage()).ppj(geometry);
    }

    public override void Leave(ShapeGeometry geometry)
    {
        (writer.GetCurrentPage()).ppl();
    }

    public override void Visit(EmbeddedImage image)
    {
        // The conversion receives this visitor; a null result means nothing is added to the page.
        image = image.ConvertImage((NodeVisitor)this, renderSettings, false, false, false, (Aspose.Diagram.IWarningCallback)null);
        if (image != null)
        {
            (writer.GetCurrentPage()).ppj(image);
        }
    }

    public override void Enter(cbz image)
    {
        // Images reported through Enter go to the writer itself rather than to the current page.
        writer.AddImage(image);
    }

    public RecordInfo GetResult()
    {
        return writer.GetResources();
    }

    /// <summary>
    /// Plain stored value; this class only reads and sets it through these accessors.
    /// </summary>
    public string OutputName()
    {
        return outputName;
    }

    public void OutputName(string value)
    {
        outputName = value;
    }
}
