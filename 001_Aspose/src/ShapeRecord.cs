/*
 * Carries a caption, a description and an initially empty ArrayList of items for a drawing shape
 * that is handed to the base class.
 */
using System.Collections;

internal sealed class ShapeRecord : DrawingEntry2
{
	internal string Caption;
	internal string Description;
	internal ArrayList Items = new ArrayList();
	internal ShapeRecord(Aspose.Cells.Drawing.Shape c) : base(c)
	{
	}
}
