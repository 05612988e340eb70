/*
 * Style setter contract in which every setter except SetSmooth ends with an apply flag, covering
 * text style, font name, border, alignment, wrap, line width, pattern, dashes, rounding, miter
 * limit, cap style and opacity; GetFont builds a font handle from family, size and style.
 */
using System.Drawing;

internal interface IStrokeStyle
{
	void SetSmooth(bool value);

	void SetTextStyle(string fontName, bool bold, bool italic, float size, bool underline, bool apply);

	void SetFontName(string name, bool apply);

	void SetBorder(bool visible, bool inset, float width, bool apply);

	void SetAlignment(bool left, bool center, bool apply);

	void SetAlignmentPair(bool horizontal, bool apply);

	void SetWrap(bool value, bool apply);

	void SetLineWidth(float width, bool apply);

	void SetPattern(DrawCommand pattern, bool apply);

	void SetDashed(bool value, bool apply);

	void SetRounded(bool value, bool apply);

	void SetMiterLimit(float limit, bool apply);

	/// <summary>
	/// The cap style is a plain int, so the implementer decides which values are valid.
	/// </summary>
	void SetCapStyle(int style, bool apply);

	void SetOpacityValue(float opacity, bool apply);

	FontHandle GetFont(string family, float size, FontStyle style);
}
