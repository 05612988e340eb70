/*
 * Holds a CultureInfo and a format, and builds sma results from a format string plus an
 * IIndexedTextProvider.
 */
using System.Globalization;

interface ICultureFormatter2
{
    void SetCulture(CultureInfo culture);

    sma FormatA(string format, IIndexedTextProvider provider);

    void SetFormat(string format);

    sma FormatB(string format, IIndexedTextProvider provider);

    sma FormatC(string format, IIndexedTextProvider provider);

    void ResetCulture();
}
