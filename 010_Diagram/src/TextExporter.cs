/*
 * Writes a diagram's shape text to a stream as UTF-8 by walking the renderer's nodes with this
 * visitor. Export sets up the writer and diagram, calls renderer.Apply(this), then flushes without
 * closing the stream. Text nodes write their text, and leaving a drawing writes closing Plane and
 * Path tags from the depth counts of its shape; the other hooks do nothing.
 */
using System;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using System.IO;
using System.Text;

internal sealed class TextExporter : NodeVisitor
{
	private Shape currentShape;
	private int pathDepth;
	private int planeDepth;
	private TxtSaveOptions options;
	private StreamWriter writer;
	private Diagram diagram;

	public TextExporter(TxtSaveOptions txtOptions)
	{
		options = txtOptions;
	}

	public void Export(Diagram diagram, GeometrySegment renderer, Stream stream)
	{
		writer = new StreamWriter(stream, Encoding.UTF8);
		this.diagram = diagram;
		renderer.Apply(this);
		writer.Flush();
	}

	public override void Visit(PageSetup page)
	{
	}

	public override void Leave(PageSetup page)
	{
	}

	public override void Visit(Drawing2 drawing)
	{
	}

	public override void Leave(Drawing2 drawing)
	{
		currentShape = drawing.acot();
		if (currentShape != null && currentShape.ID >= 0)
		{
			// One closing tag is written for each level from the stored depth up to the shape's
			// count: planeDepth 1 and afot() 3 write two "</Plane>" tags. The stored depths then
			// take the shape's counts.
			for (int i = planeDepth; i < currentShape.afot(); i++)
			{
				writer.Write("</Plane>");
			}
			for (int j = pathDepth; j < currentShape.afos(); j++)
			{
				writer.Write("</Path>");
			}
			planeDepth = currentShape.afot();
			pathDepth = currentShape.afos();
		}
		currentShape = null;
	}

	public override void Visit(TextShape textShape)
	{
		// Each "&#xa;" becomes a literal backslash followed by n, so line breaks stay visible in
		// the output text.
		string str = textShape.GetText().Replace("&#xa;", "\\n");
		WriteText(textShape, str);
	}

	private void WriteText(TextShape textShape, string text)
	{
		// Empty text writes nothing.
		if (text == null || text.Length == 0)
		{
			return;
		}
		writer.Write(text);
	}

	public override void Visit(EmbeddedImage image)
	{
	}

	public override void Visit(ShapeGeometry geometry)
	{
	}

	public override void Leave(ShapeGeometry geometry)
	{
	}
}
