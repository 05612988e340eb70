/// <summary>
/// Text writer contract with position, length, append, write, line end, flush and close.
/// </summary>
internal interface IStringWriter
{
	int GetPosition();

	int GetLength();

	void Flush();

	void Close();

	void Append(string text);

	void Write(string text);

	void Write(char value);

	void WriteLine();
}
