/// <summary>
/// Formats any object as a string and exposes the formatting options.
/// </summary>
internal interface IValueFormatter2
{
    string Format(object value);

    xrx GetOptions();
}
