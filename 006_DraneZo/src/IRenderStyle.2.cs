/// <summary>
/// Render style with brush, pen and font getters, and a scale and an opacity that can be set as
/// doubles.
/// </summary>
internal interface IRenderStyle
{
	IBrush2 GetBrush();

	double GetScale();

	void SetScale(double scale);

	double GetLineWidth();

	IPen GetPen();

	IBoundsProvider2 GetFont();

	double GetOpacity();

	void SetOpacity(double opacity);

	string ToString();
}
