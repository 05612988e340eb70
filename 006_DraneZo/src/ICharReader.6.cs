/// <summary>
/// Reads a single char from the given text string.
/// </summary>
internal interface ICharReader
{
    char ReadChar(string text);
}
