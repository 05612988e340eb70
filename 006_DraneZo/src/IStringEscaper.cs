/*
 * Escapes a string, with a bool quote flag as the second argument.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IStringEscaper
{
  string Escape(string value, bool quote);
}
