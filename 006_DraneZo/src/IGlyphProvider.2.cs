/*
 * Returns Item arrays for a paper value, with an overload that also takes a SizeF.
 */
using System.Drawing;

internal interface IGlyphProvider
{
	Item[] getPageSize(fpi paper);

	Item[] getPageSize(fpi paper, SizeF size);
}
