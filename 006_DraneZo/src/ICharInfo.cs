/// <summary>
/// Reports a single character together with its integer width, height and advance.
/// </summary>
internal interface ICharInfo
{
	char GetChar();

	int GetWidth();

	int GetHeight();

	int GetAdvance();
}
