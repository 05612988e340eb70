/// <summary>
/// Declares a text buffer with position, length, prepend, append, clear, reset and flush.
/// </summary>
internal interface ITextBuffer2
{
	int GetPosition();

	int GetLength();

	void Clear();

	void Reset();

	void Prepend(string str);

	void Append(string str);

	void Append(char ch);

	void Flush();
}
