/*
 * Sets a culture and a key, and formats, parses or converts a key against a string table into an
 * ElementScope; Reset takes no arguments.
 */
using System.Globalization;

internal interface ILocalizer
{
    void SetCulture(CultureInfo culture);

    ElementScope Format(string key, IStringTable table);

    void SetKey(string key);

    ElementScope Parse(string key, IStringTable table);

    ElementScope Convert(string key, IStringTable table);

    void Reset();
}
