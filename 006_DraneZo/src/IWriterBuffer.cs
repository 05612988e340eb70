/// <summary>
/// Text sink with length, capacity, write, flush, clear and trim members.
/// </summary>
internal interface IWriterBuffer
{
	int GetLength();

	int GetCapacity();

	void Flush();

	void Clear();

	void WriteLine(string text);

	void Write(string text);

	void Write(char value);

	void Trim();
}
