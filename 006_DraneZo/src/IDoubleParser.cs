/// <summary>
/// Converts a text value into a double-precision number.
/// </summary>
internal interface IDoubleParser
{
    double Parse(string text);
}
