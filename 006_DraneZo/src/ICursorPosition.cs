/// <summary>
/// Extends ICursor with settable line and column numbers, lookup of where a given line starts, and
/// extraction of text by start and length.
/// </summary>
internal interface ICursorPosition : ICursor
{
	int GetLine();
	void SetLine(int line);
	int GetColumn();
	void SetColumn(int column);
	int GetLineStart(int line);
	string GetText(int start, int length);
}
