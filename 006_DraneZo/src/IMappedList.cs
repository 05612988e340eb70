/// <summary>
/// Key-indexed collection of IContainer values with a long indexer, int keys, and replace, remove
/// and clear operations.
/// </summary>
internal interface IMappedList
{
	int Count();

	IContainer this[long key] { get; }

	int[] GetKeys();

	IContainer GetFirst();

	void Replace(IContainer container);

	void Remove(int key);

	void Clear();
}
