/// <summary>
/// Formats any object as a string and exposes a kii context.
/// </summary>
internal interface IMessageFormatter
{
    string Format(object value);
    kii GetContext();
}
