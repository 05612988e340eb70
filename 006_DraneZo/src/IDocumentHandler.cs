/// <summary>
/// Untyped list-handling contract in which every list travels as object, so nothing at compile time
/// ties a call to a particular list type. It covers creating, clearing, cloning, reversing,
/// concatenating two lists or IDateParts with a list, searching, counting, sizing, text access,
/// Skip and Take slicing, inserting, splicing, swapping two parts, merging and copying. Get
/// overloads look up by IDateParts, by index with parts and optional text, or by index and text
/// alone. Replace works on an ITableModel between two IDateParts with options.
/// </summary>
internal interface IDocumentHandler
{
	object Get(IDateParts parts);
	object Clone(object list);
	object Reverse(object list);
	object Create();
	object Replace(ITableModel table, IDateParts from, IDateParts to, IReplaceOptions options);
	bool Contains(object list);
	void CopyTo(object source, object target);
	object Concat(object first, object second);
	object Remove(object list);
	int IndexOf(object list);
	object Concat(IDateParts parts, object list);
	object Get(int index, IDateParts parts);
	object Get(int index, IDateParts parts, string text);
	object Get(int index, string text);
	int GetCount(object list);
	void SetCount(object list, int count);
	string GetText(object list);
	void SetText(object list, string text);
	IDateParts GetFirst(object list);
	void Swap(object list, IDateParts first, IDateParts second);
	int GetDepth(object list);
	int GetLevel(object list);
	object Skip(object list, int count);
	void Insert(object list, int index, object item);
	object Take(object list, int count);
	int GetLength(object list);
	object Clear(object list);
	void Merge(object target, object source);
	int GetSize(object list);
	void SetSize(object list, int size);
	void Splice(object list, int start, int count, object items);
}
