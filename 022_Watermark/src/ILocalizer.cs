/*
 * Localizes a string, either with or without an explicit CultureInfo argument.
 */
using System.Globalization;

internal interface ILocalizer
{
    string Localize(string p0);
    string LocalizeWithCulture(string p0, CultureInfo p1);
}
