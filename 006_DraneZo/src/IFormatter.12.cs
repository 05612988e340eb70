/// <summary>
/// Formats any value to a string, optionally with a FormatProvider, and hands out typed value
/// factories.
/// </summary>
internal interface IFormatter
{
    IValueFactory<T> GetFactory<T>();
    string Format<T>(T value);
    string Format<T>(T value, FormatProvider provider);
}
