/*
 * Splits glyph text into segments, optionally within a given size.
 */
using System.Drawing;

internal interface IGlyphSplitter
{
	GlyphSegment[] Split(GlyphText text);

	GlyphSegment[] Split(GlyphText text, SizeF size);
}
