/// <summary>
/// Converts text to a double through a single Parse method.
/// </summary>
internal interface INumberParser
{
    double Parse(string text);
}
