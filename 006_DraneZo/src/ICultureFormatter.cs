/*
 * Formats a value for a given culture and parses text back, returning a Boolean result.
 */
using System.Globalization;

internal interface ICultureFormatter {
    string Format(CultureInfo cultureInfo);
    bool Parse(string text);
}
