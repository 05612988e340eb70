/*
 * Culture-aware lookup of named formats in a string table, with default resolution, forgetting
 * single names, and Flush.
 */
using System.Globalization;

internal interface IFormatResolver
{
    void SetCulture(CultureInfo culture);
    cik Find(string name, IStringTable table);
    void Forget(string name);
    cik Resolve(string name, IStringTable table);
    cik ResolveDefault(string name, IStringTable table);
    void Flush();
}
