/// <summary>
/// Reads a single char out of a given string.
/// </summary>
internal interface ICharReader
{
	char ReadChar(string text);
}
