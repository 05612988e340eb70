/*
 * Enumerable contract that adds Push and Pop for items of type T.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResettableList<T> : IEnumerable<T>, IEnumerable
{
	void Push(T item);

	T Pop();
}
