/// <summary>
/// Gives its text as a whole string, as lines or as characters, and maps single characters.
/// </summary>
internal interface ITextConverter
{
	string GetText();

	char MapChar(char character);

	string[] GetLines();

	char[] GetChars();
}
