/// <summary>
/// Parses text into T using a format spec, and also inherits a stream-related interface.
/// </summary>
internal interface IValueParser<T> : IWorkingWithStreams
{
    T ParseValue(FormatSpec format, string text);
}
