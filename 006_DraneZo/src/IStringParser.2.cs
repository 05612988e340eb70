/*
 * Checks whether text can be parsed and formats its value for a given culture.
 */
using System.Globalization;

internal interface IStringParser
    {
        string FormatValue(CultureInfo culture);

        bool CanParse(string text);
    }
