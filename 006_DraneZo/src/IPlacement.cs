/// <summary>
/// Integer left, top, right and bottom edges plus a depth and a string tag, all settable.
/// </summary>
internal interface IPlacement
{
	int GetLeft();

	void SetLeft(int value);

	int GetTop();

	void SetTop(int value);

	int GetRight();

	void SetRight(int value);

	int GetBottom();

	void SetBottom(int value);

	int GetDepth();

	void SetDepth(int value);

	string GetTag();

	void SetTag(string value);
}
