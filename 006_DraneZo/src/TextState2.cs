/*
 * Holds text drawing state: character and word spacing, horizontal scale, leading, render mode,
 * rise, text and line matrices, font index, line width and angle.
 */
using DraneZo;

internal struct TextState2
{
	internal float CharSpacing;

	internal float WordSpacing;

	internal float HorizontalScale;

	internal float Leading;

	internal int RenderMode;

	internal float Rise;

	internal Matrix TextMatrix;

	internal int FontIndex;

	internal float LineWidth;

	internal Matrix LineMatrix;

	internal float Angle;
}
