/*
 * Tries to read an int, a double and FontStyles from a MarkupParagraph, returning whether it
 * succeeded.
 */
using DraneZo.Text;

interface ITextMarkupParser
{
	bool TryReadStyle(MarkupParagraph p0, out int p1, out double p2, out FontStyles p3);
}
