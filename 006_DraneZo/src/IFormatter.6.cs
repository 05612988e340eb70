/// <summary>
/// Formats any object as a string and exposes a ValueSource.
/// </summary>
internal interface IFormatter
{
    string Format(object value);

    ValueSource GetSource();
}
