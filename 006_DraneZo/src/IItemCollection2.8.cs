/*
 * Enumerable IStyleSheet collection with a count, an int indexer, an array form from GetAll, and
 * add, remove and remove-at operations.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection2 : IEnumerable<IStyleSheet>, IEnumerable
{
	int ItemCount();

	IStyleSheet this[int p0] { get; }

	IStyleSheet[] GetAll();

	void AddItem(IStyleSheet p0);

	void RemoveItem(IStyleSheet p0);

	void RemoveAt(int p0);
}
