/*
 * Groups a cell alignment and a font into one mutable style holder.
 */
using Aspose.Cells;

internal sealed class TextStyle
{
	internal CellAlignment Style;

	internal Font Font;
}
