/// <summary>
/// Formats an object as a string and exposes an axt culture value.
/// </summary>
internal interface IValueFormatter
{
    string Format(object value);
    axt GetCulture();
}
