/// <summary>
/// Turns a string into a double.
/// </summary>
internal interface INumberParser
{
    double ParseNumber(string name);
}
