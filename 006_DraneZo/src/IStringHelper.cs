/// <summary>
/// Named character mapper that also lists names and characters.
/// </summary>
internal interface IStringHelper
{
	string GetName();

	char Map(char value);

	string[] GetNames();

	char[] GetChars();
}
