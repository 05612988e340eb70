/// <summary>
/// Formats any object value into a string, guided by cmc options.
/// </summary>
internal interface IFormatter
{
    string Format(object value, cmc options);
}
