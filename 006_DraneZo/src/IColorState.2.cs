/// <summary>
/// Element state contract: an alignment setter, the color space, top and left as doubles, bounds,
/// and visibility.
/// </summary>
internal interface IColorState
{
	void SetAlignment(TextAlignment2 alignment);

	ColorSpaceInfo GetColorSpace();

	double GetTop();

	void SetTop(double top);

	double GetLeft();

	void SetLeft(double left);

	IRectangle GetBounds();

	bool IsVisible();

	void SetVisible(bool visible);
}
