/*
 * Font and text measurement contract covering family, bold and italic flags, alignment, ascent,
 * descent, leading and baseline. It gives width and height with minimum and maximum bounds, and
 * optional size and line height. It measures characters, strings, substrings, sizes, glyph kerning
 * pairs, ranges and lists of layout nodes.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextMetrics

{

	public abstract IFontMetrics GetFontFamily();

	public abstract FontStyle3 GetLineSpacing();

	public abstract bool GetIsBold();

	public abstract bool GetIsItalic();

	public abstract Capitalization GetAlignment();

	public abstract float GetAscent();

	public abstract string GetFontName();

	public abstract float GetDescent();

	/// <summary>
	/// Descent is the only metric here with a setter.
	/// </summary>
	public abstract void SetDescent(float value);

	public abstract float GetLeading();

	public abstract float GetWidth();

	public abstract float GetHeight();

	public abstract float GetMinWidth();

	public abstract float GetMaxWidth();

	public abstract float GetMinHeight();

	public abstract float GetMaxHeight();

	/// <summary>
	/// This and the optional line height are nullable and may return null, so check HasValue before
	/// using the value.
	/// </summary>
	public abstract float? GetOptionalSize();

	public abstract float? GetOptionalLineHeight();

	public abstract float GetBaseline();

	public abstract float MeasureChar(char character);

	public abstract float MeasureString(string text);

	public abstract float MeasureSubstring(string text, int start, int length);

	public abstract SizeF MeasureSize(string text);

	/// <summary>
	/// Kerning is measured between two glyphs given as ushort values.
	/// </summary>
	public abstract float MeasureKerning(ushort first, ushort second);

	public abstract float MeasureRange(int start, int end);

	public abstract List<ILayoutNode> MeasureAll(List<ILayoutNode> nodes);
}
