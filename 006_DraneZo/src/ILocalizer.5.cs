/*
 * Formats for a given CultureInfo and checks whether a string value is valid.
 */
using System.Globalization;

internal interface ILocalizer
{
    string Format(CultureInfo culture);
    bool IsValid(string value);
}
