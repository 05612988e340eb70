/// <summary>
/// Formats typed values to strings, optionally with a LengthContext, and hands out typed value
/// readers.
/// </summary>
internal interface IFormatter2
{
    IValueReader<T> GetReader<T>();

    string Format<T>(T value);

    string Format<T>(T value, LengthContext context);
}
