/// <summary>
/// Cursor contract over text with a position, length and limit that can each be set, plus rewind
/// and advance.
/// </summary>
internal interface ITextCursor
{
	void Rewind();

	int Advance(int count);

	int GetPosition();

	int GetLength();

	void SetPosition(int position);

	void SetDefault();

	void SetLength(int length);

	void SetLimit(int limit);

	int GetLimit();

	string GetText();
}
