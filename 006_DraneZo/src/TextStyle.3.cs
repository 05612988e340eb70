/*
 * A mutable set of text formatting fields. Defaults are a decoded font name, size 12.001, black
 * fill and stroke colors, and line width 0.001. Every flag and spacing value starts at false or
 * zero, and the mode starts as Default.
 */
using System.Drawing;

internal sealed class TextStyle
{
	internal enum StyleMode
	{
		Default,
		Alternate,
		Other
	}

	internal string FontName = StringDecoder.cnxq(-1297754646);

	internal StyleMode Mode;

	internal float FontSize = 12.001f;

	internal bool Bold;

	internal bool Underline;

	internal bool Italic;

	internal bool Strikeout;

	internal float CharSpacing;

	internal float WordSpacing;

	internal Color ForeColor = Color.Black;

	internal Color StrokeColor = Color.Black;

	internal bool Superscript;

	internal bool Subscript;

	internal bool Hidden;

	internal float LineWidth = 0.001f;
}
