/// <summary>
/// Moves through text by position, with peek, read, mark, advance, seek and reset operations.
/// </summary>
internal interface ICursor
{
	void Reset();

	int Peek(int offset);

	int Read();

	int Peek();

	void Mark(int position);

	void Mark();

	void Advance(int count);

	void Seek(int position);

	int GetPosition();

	string GetText();
}
