/*
 * Turns any object into a string under the given FormatOptions.
 */
#nullable disable
internal interface IFormatter
{
  string Format(object p0, FormatOptions p1);
}
