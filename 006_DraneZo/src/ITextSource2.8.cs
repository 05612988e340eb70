/// <summary>
/// Gives its text as one string, as lines or as chars, plus a translation of single characters.
/// </summary>
internal interface ITextSource2
{
	string GetText();

	char Translate(char character);

	string[] GetLines();

	char[] GetChars();
}
