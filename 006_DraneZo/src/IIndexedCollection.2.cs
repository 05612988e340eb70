/// <summary>
/// Indexed store with a count and capacity, a getter, and bool-returning set, insert and remove.
/// </summary>
internal interface IIndexedCollection {
	// Метаданные: Методы
	int GetCount();
	int GetCapacity();
	gfb GetAt(int p0);
	bool TrySet(int p0, gfb p1);
	bool TryInsert(int p0, gfb p1);
	bool RemoveAt(int p0);
	IDocumentObject[] ToArray();
}
