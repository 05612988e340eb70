/*
 * A style sheet list that enumerates CSS style sheets, reports whether it is read-only, and adds
 * or removes sheets.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection4 : IStyleSheetList, IEnumerable<ICssStyleSheet>, IEnumerable
{
	bool IsReadOnly();

	void Add(ICssStyleSheet sheet);

	void Remove(ICssStyleSheet sheet);
}
