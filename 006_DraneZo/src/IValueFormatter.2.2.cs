/// <summary>
/// Formats from a StringBuilder and returns a string.
/// </summary>
internal interface IValueFormatter
{
    global::System.String Format(global::System.Text.StringBuilder builder);
}
