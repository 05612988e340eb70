/*
 * Resolves names to npc values under a set culture, through lookup, create and find variants that
 * take ijb options, with a per-name reset and a flush.
 */
using System.Globalization;

internal interface ILocaleResolver
{
	void SetCulture(CultureInfo culture);

	npc LookupName(string name, ijb options);

	void Reset(string name);

	npc CreateName(string name, ijb options);

	npc FindName(string name, ijb options);

	void Flush();
}
