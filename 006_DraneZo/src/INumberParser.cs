/// <summary>
/// Parses a number from text and returns it as a double.
/// </summary>
internal interface INumberParser {
    double ParseNumber(string text);
}
