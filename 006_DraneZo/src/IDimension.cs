/// <summary>
/// Gives a double width and an int depth, each also taking FormatOptions, plus height, visibility
/// and order.
/// </summary>
internal interface IDimension
{
	double GetWidth();

	double GetWidth(FormatOptions options);

	int GetHeight();

	bool IsVisible();

	int GetDepth();

	int GetDepth(FormatOptions options);

	void SetHeight(int height);

	int GetOrder();
}
