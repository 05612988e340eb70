/// <summary>
/// Navigates page contexts by index, to children and parent, and reads a numeric value.
/// </summary>
internal interface ITreeNavigator
{
	IPageContext GetNode(int index);

	IPageContext GetChild(int index);

	bool HasChild(int index);

	IPageContext GetParent();

	INumericValue GetValue();
}
