/*
 * Holds a text string with its size, offset, font, colour, paddings and indent as plain fields.
 */
using System.Drawing;

internal sealed class TextStyleSettings
{
	internal string Text = null;

	internal float Width;
	internal float Height;

	internal float OffsetX, OffsetY;

	internal Font Font;
	internal Color Color;

	internal float LeftPadding;
	internal float RightPadding;
	internal float Indent;
}
