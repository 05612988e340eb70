/*
 * Parses a MarkupParagraph and returns a bool, with line count, height and FontStyles given back
 * as out parameters.
 */
using DraneZo.Text;

internal interface IMarkupParser
{
	bool ParseParagraph(MarkupParagraph paragraph, out int lineCount, out double height, out FontStyles style);
}
