/*
 * Indexed, enumerable list of PDF elements with add, insert, remove, search and copy-out
 * operations. Node-value accessors get and set its contents as a List.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IValueList : IPdfElement, IEnumerable<IPdfElement>, IEnumerable, IDrawableNode
{
	[IndexerName("Item")]
	IPdfElement this[int index] { get; set; }

	int GetCount();

	void Add(IPdfElement item);

	void AddRange(IPdfElement[] items);

	/// <summary>
	/// Takes the item first and the index second, the reverse of List&lt;T&gt;.Insert.
	/// </summary>
	void Insert(IPdfElement item, int index);

	void Remove(IPdfElement item);

	void RemoveAt(int index);

	void Clear();

	int IndexOf(IPdfElement item);

	List<IPdfElement> ToList();

	List<IPdfElement> GetNodeValue();

	void SetNodeValue(List<IPdfElement> value);
}
