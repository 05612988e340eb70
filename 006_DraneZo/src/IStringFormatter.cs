/// <summary>
/// Formats an object into a string under the given IFormatOptions.
/// </summary>
internal interface IStringFormatter
{
    string Format(object p0, IFormatOptions p1);
}
