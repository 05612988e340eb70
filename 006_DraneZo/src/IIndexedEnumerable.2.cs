/*
 * Enumerable sequence that also reports its element count through GetCount.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IIndexedEnumerable<T> : IEnumerable<T>, IEnumerable
{
	int GetCount();
}
