/// <summary>
/// Declares writing strings and char ranges, plus replace, flush, reset and close.
/// </summary>
internal interface ITextWriter
{
	void Replace(string pi, string data, string location);

	void Flush();

	void Write(string str);

	void Close();

	void Reset();

	void WriteChars(char[] cbuf, int off, int len);
}
