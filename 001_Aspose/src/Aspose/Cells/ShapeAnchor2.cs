/*
 * Pairs a control-shape info object with its Shape, and adds a name, a text and a z-order that
 * starts at 1.
 */
using Aspose.Cells.Drawing;
namespace Aspose.Cells;
internal sealed class ShapeAnchor2
{
	[FieldFlag]
	internal ControlShapeInfo sheet;

	[FieldFlag]
	internal Shape shape;

	internal string name;

	internal string text;

	internal int zOrder = 1;

	internal ShapeAnchor2(ControlShapeInfo info, Shape shapeValue)
	{
		sheet = info;
		shape = shapeValue;
	}
}
