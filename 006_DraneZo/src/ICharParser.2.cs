/// <summary>
/// Contract that turns a string into a single char.
/// </summary>
internal interface ICharParser
{
	char ParseChar(string text);
}
