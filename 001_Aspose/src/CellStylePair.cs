/*
 * Holds a cell Style together with the StyleKind it applies to.
 */
using Aspose.Cells;
internal sealed class CellStylePair
{
	internal StyleKind Target;

	internal Style CellStyle;

	internal CellStylePair(StyleKind target, Style style)
	{
		Target = target;
		CellStyle = style;
	}
}
