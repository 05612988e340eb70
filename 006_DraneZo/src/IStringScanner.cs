/// <summary>
/// Peeks a character with a fallback, and returns the value, its split parts or its characters.
/// </summary>
internal interface IStringScanner
{
	char PeekChar(char fallback);

	string GetValue();

	string[] Split();

	char[] ToCharArray();
}
