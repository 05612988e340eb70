/*
 * Indexed list of abdo items that supports insertion and removal by position.
 */
using System.Collections.Generic;

internal interface IItemList
{
	int Count();

	/// <summary>
	/// The indexer is emitted under the property name Element.
	/// </summary>
	[global::System.Runtime.CompilerServices.IndexerName("Element")]
	abdo this[int index]
	{
		get;
		set;
	}

	IEnumerable<abdo> Items();

	void Insert(int index, abdo item);

	void InsertRange(int index, IEnumerable<abdo> items);

	void RemoveAt(int index);
}
