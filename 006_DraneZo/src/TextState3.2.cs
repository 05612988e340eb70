/// <summary>
/// Mutable struct of text drawing state: spacing, scale, leading, render mode, rise, font index and
/// size, text and line matrices, and advance; assignments copy it whole.
/// </summary>
internal struct TextState3
{
	internal float CharSpacing;

	internal float WordSpacing;

	internal float HorizontalScale;

	internal float Leading;

	internal int RenderMode;

	internal float Rise;

	internal DraneZo.Matrix TextMatrix;

	internal int FontIndex;

	internal float FontSize;

	internal DraneZo.Matrix LineMatrix;

	internal float Advance;
}
