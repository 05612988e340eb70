/// <summary>
/// Indexed collection of pba items. It reports count and capacity, offers try-style set and insert
/// plus removal by index, and exports to a PdfObject array.
/// </summary>
internal interface IIndexedPathSource
{
	int GetCount();
	int GetCapacity();
	pba GetAt(int index);
	bool TrySet(int index, pba item);
	bool TryInsert(int index, pba item);
	bool Remove(int index);
	PdfObject[] ToArray();
}
