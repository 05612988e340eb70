/// <summary>
/// Formats any value into a string using a jys format.
/// </summary>
internal interface IValueFormatter
{
    string Format(object value, jys format);
}
