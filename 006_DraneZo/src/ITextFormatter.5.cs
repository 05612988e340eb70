/*
 * Formats a text string, with one boolean option, and returns a string.
 */
using Aspose;
using DraneZo.Facades;

internal interface ITextFormatter
{
  string Format(string text, bool flag);
}
