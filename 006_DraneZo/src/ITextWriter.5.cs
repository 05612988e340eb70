/// <summary>
/// Text writer with Write, WriteNewLine, Indent, a char-range write and Flush; WriteLine takes
/// three strings.
/// </summary>
internal interface ITextWriter {
	void WriteLine(string first, string second, string third);
	void Flush();
	void Write(string text);
	void WriteNewLine();
	void Indent();
	void WriteChars(char[] buffer, int index, int count);
}
