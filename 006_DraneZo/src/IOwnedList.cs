/*
 * Declares a list of document objects that is itself a document object and a DOM node. It offers
 * indexed get and set, add, range add, insert at an index, remove, clear and index search, plus
 * export as a list or snapshot and wholesale replacement.
 */
using System.Collections.Generic;

internal interface IOwnedList : IDocumentObject, System.Collections.Generic.IEnumerable<IDocumentObject>, System.Collections.IEnumerable, IDomNode
{
	IDocumentObject this[int index] { get; set; }

	int Count();

	void Add(IDocumentObject newChild);

	void AddRange(IDocumentObject[] newChildren);

	void Insert(IDocumentObject node, int index);

	void Remove(IDocumentObject node);

	void RemoveAt(int index);

	void Clear();

	int IndexOf(IDocumentObject node);

	System.Collections.Generic.List<IDocumentObject> ToList();

	System.Collections.Generic.List<IDocumentObject> GetSnapshot();

	void SetItems(System.Collections.Generic.List<IDocumentObject> children);
}
