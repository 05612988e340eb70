/*
 * Indexed, mutable collection of dictionary items that is itself a dictionary item and a scene
 * node; it offers list operations and enumeration, and reads or replaces the whole list through
 * GetItems and SetItems.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IBatchCollection : IDictionaryItem, IEnumerable<IDictionaryItem>, IEnumerable, ISceneNode
{
	IDictionaryItem this[int index] { get; set; }

	int GetCount();

	void Add(IDictionaryItem item);

	void AddRange(IDictionaryItem[] items);

	void InsertAt(IDictionaryItem item, int index);

	void Remove(IDictionaryItem item);

	void RemoveAt(int index);

	void Clear();

	int IndexOf(IDictionaryItem item);

	List<IDictionaryItem> ToList();

	List<IDictionaryItem> GetItems();

	void SetItems(List<IDictionaryItem> items);
}
