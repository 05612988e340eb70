/// <summary>
/// Declares int width, height, left, top and depth, each with a matching setter, plus a string
/// label.
/// </summary>
internal interface IPropertySet
{
	int GetWidth();

	void SetWidth(int width);

	int GetHeight();

	void SetHeight(int height);

	int GetLeft();

	void SetLeft(int left);

	int GetTop();

	void SetTop(int top);

	int GetDepth();

	void SetDepth(int depth);

	string GetLabel();

	void SetLabel(string label);
}
