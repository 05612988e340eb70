/*
 * Three drawing-object display modes numbered 0 to 2 by declaration order.
 */
namespace Aspose.Cells
{
	public enum DisplayDrawingObjects
	{
		DisplayShapes,
		Placeholders,
		Hide
	}
}
