/*
 * Font metrics contract covering style flags, alignment and vertical measures such as ascender,
 * descender, cap height and x-height. It also gives underline data, average and missing widths,
 * per-character widths, string measuring and kerning. Leading is the only metric that has a
 * setter.
 */
using System.Drawing;

interface IGlyphMetrics2
{
	IStyleData GetFont();

	ncr GetTextStyle();

	bool IsBold();

	bool IsItalic();

	ehe GetAlignment();

	float GetAscender();

	string GetFontName();

	float GetLeading();

	void SetLeading(float p0);

	float GetDescender();

	float GetCapHeight();

	float GetXHeight();

	float GetUnderlinePosition();

	float GetItalicAngle();

	float GetUnderlineThickness();

	float GetAverageWidth();

	float GetMissingWidth();

	float GetCharWidth(char p0);

	float MeasureString(string p0);

	float MeasureSubstring(string p0, int p1, int p2);

	SizeF MeasureSize(string p0);

	/// <summary>
	/// Kerning is offered both for a pair of ushort codes and, below, for an int together with a
	/// char.
	/// </summary>
	float GetKerning(ushort p0, ushort p1);

	float GetGlyphKerning(int p0, char p1);

	System.Collections.Generic.List<INodeState> ApplyKerning(System.Collections.Generic.List<INodeState> p0);
}
