/// <summary>
/// Declares single-element insert, remove, contains, index and move operations, an Add for aif
/// items, and range add and remove.
/// </summary>
internal interface IElementCollection : IContentSource2
{
	void Add(aif item);

	void Insert(gdo element);

	void Remove(gdo element);

	void Contains(gdo element);

	void IndexOf(gdo element);

	void Move(gdo element);

	void AddRange(pee items);

	void RemoveRange(pee items);
}
