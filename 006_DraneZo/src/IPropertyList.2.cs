/// <summary>
/// Generic list with a head and next-item walk through HasNext and GetNext, plus size, capacity,
/// clear, add and remove.
/// </summary>
internal interface IPropertyList<T>
{
	bool IsEmpty();

	T GetHead();

	bool HasNext();

	T GetNext();

	int GetCapacity();

	int GetSize();

	void Clear();

	void Add(T item);

	void Remove(T item);
}
