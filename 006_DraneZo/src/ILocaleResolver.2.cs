/*
 * Sets a CultureInfo, finds, resolves or creates czr entries by name in an IStringTable, discards
 * entries by name, and flushes.
 */
using System.Globalization;

internal interface ILocaleResolver
{
	void SetCulture(CultureInfo culture);

	czr FindEntry(string name, IStringTable table);

	void Discard(string name);

	czr Resolve(string name, IStringTable table);

	czr CreateEntry(string name, IStringTable table);

	void Flush();
}
