/// <summary>
/// Formats any object as a string and exposes its xcb settings.
/// </summary>
internal interface IFormatter
{
    string Format(object p0);
    xcb GetFormatterSettings();
}
