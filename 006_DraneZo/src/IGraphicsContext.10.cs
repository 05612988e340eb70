/// <summary>
/// Getters for pattern, fill and stroke brushes, fill color, font family and stroke.
/// </summary>
internal interface IGraphicsContext
{
	bzp GetPattern();

	IHasType GetFillBrush();

	IHasType GetStrokeBrush();

	coj GetFillColor();

	Brush2 GetFontFamily();

	Brush2 GetStrokeStyle();

	float GetStrokeWidth();
}
