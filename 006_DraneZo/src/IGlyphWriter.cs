/*
 * Writes an ncc glyph from one ResourceMap to another at a PointF location and a SizeF size.
 */
using System.Drawing;

internal interface IGlyphWriter
{
	void WriteGlyph(ResourceMap source, ResourceMap target, ncc glyph, PointF location, SizeF size);
}
