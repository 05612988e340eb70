/// <summary>
/// Produces a string from a supplied StringBuilder.
/// </summary>
internal interface ITextFormatter2
{
    string Format(System.Text.StringBuilder builder);
}
