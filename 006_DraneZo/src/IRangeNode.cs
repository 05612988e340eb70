/// <summary>
/// Node with int start, end, left, right and top values that can be set, plus a title string; it
/// has no bottom value.
/// </summary>
internal interface IRangeNode
{
	int GetStart();

	void SetStart(int value);

	int GetEnd();

	void SetEnd(int value);

	int GetLeft();

	void SetLeft(int value);

	int GetRight();

	void SetRight(int value);

	int GetTop();

	void SetTop(int value);

	string GetTitle();

	void SetTitle(string value);
}
