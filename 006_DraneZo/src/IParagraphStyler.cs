/*
 * Reads a MarkupParagraph's level, font size and FontStyles through a Try call, and accepts a
 * read-only collection of bdp styles.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal interface IParagraphStyler
{
	bool TryGetStyle(MarkupParagraph paragraph, out int level, out double fontSize, out FontStyles fontStyle);

	void ApplyStyles(IReadOnlyCollection<bdp> styles);
}
