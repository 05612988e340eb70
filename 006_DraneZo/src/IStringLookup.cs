/*
 * String-keyed lookup of qng items against an ITextTable, with culture setting, removal and reset.
 */
using System.Globalization;

internal interface IStringLookup
{
	void SetCulture(CultureInfo p0);

	qng LookupItem(string p0, ITextTable p1);

	void RemoveItem(string p0);

	qng ResolveItem(string p0, ITextTable p1);

	qng SearchItem(string p0, ITextTable p1);

	void Reset();
}
