/*
 * Translates a key into a string, with an overload that takes an explicit CultureInfo.
 */
using System.Globalization;

internal interface ILocalizer
{
    string Translate(string key);

    string Translate(string key, CultureInfo culture);
}
