/*
 * Returns text for a CultureInfo and checks whether a string is defined.
 */
using System.Globalization;

internal interface ILocalizedText
{
    string GetText(CultureInfo p0);
    bool IsDefined(string p0);
}
