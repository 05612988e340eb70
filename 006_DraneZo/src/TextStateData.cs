/// <summary>
/// Plain struct of text state, copied on assignment: spacing, scale, leading, rise, font id and
/// size, render mode, line width, and text and line matrices.
/// </summary>
internal struct TextStateData
{
	internal float CharSpacing;

	internal float WordSpacing;

	internal float HorizontalScale;

	internal float Leading;

	internal int FontId;

	internal float Rise;

	internal DraneZo.Matrix LineMatrix;

	internal int RenderMode;

	internal float LineWidth;

	internal DraneZo.Matrix TextMatrix;

	internal float FontSize;
}
