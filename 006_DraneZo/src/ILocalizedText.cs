/*
 * Text chosen per culture, plus a test for whether a key is present.
 */
using System.Globalization;

internal interface ILocalizedText
{
    string GetText(CultureInfo culture);

    bool Contains(string key);
}
