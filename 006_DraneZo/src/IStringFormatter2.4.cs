/// <summary>
/// Formats any T as a string, optionally with FormatOptions, and creates typed value holders.
/// </summary>
interface IStringFormatter2
{
    IValueReader2<T> CreateHolder<T>();
    string Format<T>(T value);
    string Format<T>(T value, FormatOptions options);
}
