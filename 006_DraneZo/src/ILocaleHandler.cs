/*
 * Sets a culture, resolves, finds or removes named resource handles against an INameTable2, and
 * clears all entries.
 */
using System.Globalization;

internal interface ILocaleHandler
{
    void SetCulture(CultureInfo culture);
    ResourceHandle Resolve2(string name, INameTable2 table);
    void RemoveEntry(string name);
    ResourceHandle Resolve(string name, INameTable2 table);
    ResourceHandle Find(string name, INameTable2 table);
    void Clear();
}
