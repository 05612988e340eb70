/// <summary>
/// Declares double getters and setters for left, right, bottom, depth and opacity, but only a
/// setter for top, plus Bind and Attach taking an ICoordinateTransform.
/// </summary>
internal interface IBoundsAccessor
{
	void Bind(ICoordinateTransform transform, mic mode);

	void SetLeft(double value);

	void SetTop(double value);

	void Attach(ICoordinateTransform transform);

	double GetLeft();

	void SetRight(double value);

	double GetRight();

	void SetBottom(double value);

	double GetBottom();

	void SetDepth(double value);

	double GetDepth();

	void SetOpacity(double value);

	double GetOpacity();
}
