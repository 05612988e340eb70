/// <summary>
/// Format turns any object into a string under the given FormatOptions.
/// </summary>
internal interface IFormatter
{
    string Format(object p0, FormatOptions p1);
}
