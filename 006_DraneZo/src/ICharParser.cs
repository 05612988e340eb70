/// <summary>
/// Contract that converts a text string into a single char value.
/// </summary>
interface ICharParser
{
    char ParseChar(string text);
}
