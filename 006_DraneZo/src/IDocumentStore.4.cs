/*
 * Registers yym items, adds or removes lists of IStreamSource3, and holds an int order that can be
 * read and set.
 */
using System.Collections.Generic;

internal interface IDocumentStore
{
	void Register(yym item);

	void Add(List<IStreamSource3> currentList);

	void Remove(List<IStreamSource3> currentList);

	int GetOrder();

	void SetOrder(int value);
}
