/// <summary>
/// Contract that exposes text, transforms single characters, splits the text into strings and
/// returns it as a character array.
/// </summary>
internal interface ITextProcessor
{
	string GetText();

	char Transform(char value);

	string[] Split();

	char[] ToChars();
}
