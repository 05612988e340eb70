/*
 * Reset runs five writers in a fixed order over the same diagram, each built from a different part
 * of the document context and dropped once its own Reset returns.
 */
using Aspose.Diagram;

internal sealed class DiagramSerializer
    : ShapeGeometryBase
{
    private Diagram diagram;
    private DocumentContext context;

    public DiagramSerializer(Diagram diagram, DocumentContext collection)
    {
        this.diagram = diagram;
        context = collection;
    }

    public override void Reset()
    {
        new DocumentPropsWriter3(diagram, context.GetStyles()).Reset();
        new StyleWriter(diagram, context.GetMasters()).Reset();
        new LayerWriter(diagram, context.GetLayers()).Reset();
        new DiagramPageExporter(diagram, context.GetLinks()).Reset();
        new PageWriter(diagram, context).Reset();
    }
}
