/*
 * Style sheet list that also enumerates obh items and supports add, remove and a read-only check.
 */
using System.Collections.Generic;

internal interface IObservableList : IStyleSheetList, System.Collections.Generic.IEnumerable<obh>, System.Collections.IEnumerable
{
	bool IsReadOnly();

	void Add(obh p0);

	void Remove(obh p0);
}
