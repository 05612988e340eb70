/// <summary>
/// Formats the contents of a StringBuilder into a string.
/// </summary>
internal interface ITextFormatter
{
    string Format(System.Text.StringBuilder builder);
}
