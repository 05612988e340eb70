/// <summary>
/// Returns a formatted form of a string, given one boolean option.
/// </summary>
internal interface ITextFormatter2
{
    string Format(string text, bool flag);
}
