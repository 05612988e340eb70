/*
 * Enumerable generic collection that adds and removes single items.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IItemCollection<T> : IEnumerable<T>, System.Collections.IEnumerable
{
	void Add(T item);

	void Remove(T item);
}
#pragma warning restore CS1591
