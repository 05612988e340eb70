/*
 * Acts as a list of IStreamObject items that is itself an IStreamObject and enumerable. It offers
 * indexed access, editing and search, and can also get, snapshot or replace the whole backing
 * List.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using DraneZo;

internal interface IMutableNodeList : IStreamObject, System.Collections.Generic.IEnumerable<IStreamObject>, System.Collections.IEnumerable, DocumentContext
{
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IStreamObject this[int index] { get; set; }

	int GetCount();
	void Add(IStreamObject item);
	void AddRange(IStreamObject[] items);
	/// <summary>
	/// The item comes before the position here, the reverse of the argument order in
	/// List&lt;T&gt;.Insert.
	/// </summary>
	void Insert(IStreamObject item, int pos);
	void Remove(IStreamObject item);
	void RemoveAt(int pos);
	void Clear();
	int IndexOf(IStreamObject item);
	System.Collections.Generic.List<IStreamObject> GetItems();
	System.Collections.Generic.List<IStreamObject> GetSnapshot();
	void SetItems(System.Collections.Generic.List<IStreamObject> value);
}
