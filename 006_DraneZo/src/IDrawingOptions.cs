/// <summary>
/// Cloneable drawing settings with get/set pairs for line style, brush, antialiasing and transform;
/// fill can only be read.
/// </summary>
internal interface IDrawingOptions : IBorderStyle
{
	mth GetLineStyle();

	void SetLineStyle(mth lineStyle);

	bdu GetFill();

	sdx GetBrush();

	void SetBrush(sdx brush);

	bool IsAntialiased();

	void SetAntialiased(bool antialiased);

	aalh GetTransform();

	void SetTransform(aalh transform);

	IDrawingOptions Clone();
}
