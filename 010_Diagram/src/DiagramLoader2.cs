/*
 * Reads a canvas description from the stream with CanvasReader. Only when that returns a result
 * does it export the result into the given Diagram through DiagramExporter2.
 */
using System.IO;
using Aspose.Diagram;

internal sealed class DiagramLoader2 : Operation
{
	private Diagram diagram;

	private Stream stream;

	public DiagramLoader2(Diagram diagram, Stream stream)
	{
		this.diagram = diagram;
		this.stream = stream;
	}

	public override void Execute()
	{
		CanvasReader reader = new CanvasReader();
		CanvasTransform transform = reader.Read(this.stream);
		if (transform != null)
		{
			DiagramExporter2 exporter = new DiagramExporter2();
			exporter.ExportTo(transform, this.diagram);
		}
	}
}
