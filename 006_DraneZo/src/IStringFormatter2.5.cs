/// <summary>
/// Formats one string into another.
/// </summary>
internal interface IStringFormatter2
{
    string Format(string value);
}
