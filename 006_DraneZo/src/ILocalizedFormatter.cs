/*
 * Formats for a given CultureInfo and checks whether a format string is valid.
 */
using System.Globalization;

internal interface ILocalizedFormatter
{
    string FormatForCulture(CultureInfo culture);

    bool IsValidFormat(string format);
}
