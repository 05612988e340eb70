/*
 * Bundles the shape to render, its renderer, the image or print options and a shape lookup table
 * into one object; Mode starts at FrameState._none.
 */
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal sealed class ShapeRenderContext
{
	public Shape TargetShape;

	public ShapeOptions2 Renderer;

	public ImageOrPrintOptions Options;

	public Hashtable ShapeIndex;

	public FrameState Mode;

	public ShapeRenderContext(Shape shape, ShapeOptions2 renderer, ImageOrPrintOptions options, Hashtable shapeIndex)
	{
		TargetShape = shape;
		Renderer = renderer;
		Options = options;
		ShapeIndex = shapeIndex;
		Mode = FrameState._none;
	}
}
