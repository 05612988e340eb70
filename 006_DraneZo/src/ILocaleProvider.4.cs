/*
 * Formats oy values into zuj results through three entry points: general, date and number, each
 * taking a format string. A CultureInfo and a pattern can be set, and Reset takes no arguments.
 */
using System.Globalization;

internal interface ILocaleProvider
{
    void SetCulture(CultureInfo culture);

    zuj Format(string format, oy value);

    void SetPattern(string pattern);

    zuj FormatDate(string format, oy value);

    zuj FormatNumber(string format, oy value);

    void Reset();
}
