/// <summary>
/// Produces a string from the StringBuilder passed in.
/// </summary>
internal interface ITextFormatter
{
    string Format(System.Text.StringBuilder sb);
}
