/// <summary>
/// Cursor with reset, position, length, index, advance, limit, offset and depth, plus a text
/// description.
/// </summary>
internal interface IPageCursor
{
	void Reset();

	int GetIndexOf(int value);

	int GetPosition();

	int GetLength();

	void SetIndex(int index);

	void Advance();

	void SetLimit(int limit);

	void SetOffset(int offset);

	int GetDepth();

	string GetDescription();
}
