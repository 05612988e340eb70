/// <summary>
/// Converts a text string into a double value.
/// </summary>
interface INumberParser
{
    double ParseDouble(string text);
}
